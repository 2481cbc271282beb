using System;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The start, the host's part of the game: it registers the scenes, loads the menu and runs the frame
/// loop on the player's typed lines (see Commands). The saved progress is kept in the file named by
/// the first argument, else in playerprefs.prefs in the working folder.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        PlayerPrefs.FilePath = args.Length > 0 ? args[0] : "playerprefs.prefs";
        Scenes.Register();
        SceneManager.LoadScene(0);
        // One frame loads the menu, the next starts its scripts.
        Engine.Step();
        Engine.Step();
        Console.WriteLine(Commands.Help);
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            string output = Commands.Execute(line);
            if (output != null) Console.WriteLine(output);
        }
        PlayerPrefs.Save();
    }
}
