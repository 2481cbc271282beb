// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api) and the AppLovin plug-in. It is not
// either SDK: there is no network, a request loads at once, and each show or hide is reported to the
// host (network and unit id) through Engine.Report.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public enum Gender
    {
        Unknown,
        Male,
        Female
    }

    public enum AdPosition
    {
        Top,
        Bottom
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public class AdRequest
    {
        public class Builder
        {
            /// <summary>
            /// Each setter here ignores its argument and Build gives an empty request, unlike the
            /// real AdMob builder, whose request carries the test devices, keywords, gender,
            /// birthday, child-directed tag and extras.
            /// </summary>
            public Builder AddTestDevice(string deviceId) { return this; }
            public Builder AddKeyword(string keyword) { return this; }
            public Builder SetGender(Gender gender) { return this; }
            public Builder SetBirthday(DateTime birthday) { return this; }
            public Builder TagForChildDirectedTreatment(bool tagForChildDirectedTreatment) { return this; }
            public Builder AddExtra(string key, string value) { return this; }
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class InterstitialAd
    {
        private readonly string adUnitId;
        private bool loaded;

        public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }

        public void LoadAd(AdRequest request) { loaded = true; }
        public bool IsLoaded() { return loaded; }

        public void Show()
        {
            Engine.Report("[ad] AdMob interstitial " + adUnitId);
            loaded = false;
        }

        public void Destroy() { loaded = false; }
    }

    public class BannerView
    {
        private readonly string adUnitId;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { this.adUnitId = adUnitId; }

        public void LoadAd(AdRequest request) { }
        public void Show() { Engine.Report("[ad] AdMob banner shown " + adUnitId); }
        public void Hide() { Engine.Report("[ad] AdMob banner hidden " + adUnitId); }
    }
}

public static class AppLovin
{
    public static void InitializeSdk() { }
    public static void PreloadInterstitial() { }
    public static void ShowInterstitial() { Engine.Report("[ad] AppLovin interstitial"); }
}
