// Stand-in for the share plug-in (SPShareUtility for Facebook and Twitter, SPInstagram). It is not the
// plug-in: nothing is posted; what would be shared (where, the link and the picture's size) is reported
// to the host through Engine.Report.
using UnityEngine;

public static class SPShareUtility
{
    public static void FacebookShare(string url, Texture2D image) { Report("Facebook", url, image); }
    public static void TwitterShare(string url, Texture2D image) { Report("Twitter", url, image); }

    internal static void Report(string where, string url, Texture2D image)
    {
        Engine.Report("[share] " + where + ": " + url + " with a " + image.width + "x" + image.height + " picture");
    }
}

public class SPInstagram
{
    public static readonly SPInstagram instance = new SPInstagram();

    public void Share(Texture2D image, string text) { SPShareUtility.Report("Instagram", text, image); }
}
