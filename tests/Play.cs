using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh start of the game, as the start (example/) runs it, on a PlayerPrefs file of its own that
/// holds what an earlier session saved. Input goes through the start's typed commands.
/// </summary>
public sealed class Play : IDisposable
{
    public readonly List<string> Reports = new List<string>();
    readonly string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");
    static readonly (FieldInfo, object)[] statics = typeof(GameManager).Assembly.GetTypes()
        .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
        .Where(f => !f.IsLiteral && !f.IsInitOnly).Select(f => (f, f.GetValue(null))).ToArray();

    public Play(params (string key, int value)[] saved)
    {
        // A new process: the scripts' static fields as first loaded.
        foreach (var (field, value) in statics) field.SetValue(null, value);
        Engine.Reset();
        Engine.Report = Reports.Add;
        PlayerPrefs.FilePath = file;
        foreach (var (key, value) in saved) PlayerPrefs.SetInt(key, value);
        Scenes.Register();
        SceneManager.LoadScene(0);
        Engine.Step();
        Engine.Step();
    }

    // Runs typed lines; each must be understood.
    public void Do(params string[] lines)
    {
        foreach (var line in lines) Assert.Null(Commands.Execute(line));
    }

    // Starts the level in that slot of map 1 and plays it after the 5 s briefing.
    public void Mission(int slot)
    {
        Do("click MainMenu.ClickLevel " + slot, "wait 6", "click GameManager.GamePlay", "wait 0.1");
    }

    // Falls past the lower floor's open edge into the kill zone.
    public void Jump()
    {
        Hero.transform.position = new Vector3(61, -12.5f, 0);
        Do("wait 3");
    }

    public static T Get<T>() where T : Component
    {
        return Engine.Objects.Select(g => g.GetComponent<T>()).First(c => c != null);
    }

    public static GameObject Find(string path)
    {
        string[] names = path.Split('/');
        return Engine.Objects.First(g => g.name == names[^1] && (names.Length == 1 || g.transform.parent?.name == names[0]));
    }

    public static string Text(string path) { return Find(path).GetComponent<Text>().text; }
    public static bool Shown(string path) { return Find(path).activeInHierarchy; }
    public static int Pref(string key) { return PlayerPrefs.GetInt(key); }
    public static int Coins { get { return MasterCenter_IOS.Instance.gametotalcoin; } }
    public static HeroHealth Hero { get { return Get<HeroHealth>(); } }
    public static string Sprite(string path) { return Find(path).GetComponent<Image>().sprite?.name; }

    // The living enemies' bodies.
    public static GameObject[] Enemies
    {
        get { return UnityEngine.Object.FindObjectsOfType<EnemyHealth>().Where(e => !e.isDie).Select(e => e.gameObject).ToArray(); }
    }

    // Sets an enemy down at a point, as RespawnEnemy places one.
    public static void Place(GameObject body, Vector3 at)
    {
        body.transform.parent.position = at;
        body.transform.position = at;
    }

    public string[] Said(string prefix) { return Reports.Where(r => r.StartsWith(prefix)).ToArray(); }

    public void Dispose()
    {
        Assert.DoesNotContain(Reports, r => r.Contains("Exception:"));
        File.Delete(file);
    }
}
