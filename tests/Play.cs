using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// A run of the game as example/ plays it, with what it printed.
public class Play
{
    static readonly string dataDir = Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId);
    public readonly Player player;
    readonly StringWriter output = new StringWriter();

    static Play() => Environment.SetEnvironmentVariable("GAME_DATA_DIR", dataDir);

    // A fresh install, past the tutorial unless firstLaunch; prefs are set before the launch.
    public Play(bool firstLaunch = false, params (string key, object value)[] prefs)
    {
        Engine.Reset();
        if (Directory.Exists(dataDir)) Directory.Delete(dataDir, true);
        if (!firstLaunch) PlayerPrefs.SetInt("HTP_Done", 1);
        foreach ((string key, object value) in prefs)
        {
            if (value is int i) PlayerPrefs.SetInt(key, i);
            else PlayerPrefs.SetString(key, (string)value);
        }
        PlayerPrefs.Save();
        Console.SetOut(output);
        player = new Player();
    }

    // The app started again on the same data.
    public Play(Play before)
    {
        Console.SetOut(output);
        player = new Player();
    }

    public string Output => output.ToString();
    public void Do(params string[] lines) { foreach (string line in lines) player.Do(line); }
    public static GameObject Find(string name) => Player.Find(name);
    public static string Text(string name) => Find(name).GetComponent<Text>().text;
    public static bool Shown(string name) => Find(name) != null;

    // Taps the answer of the puzzle on screen, as the hint shows it.
    public void Solve()
    {
        foreach (char c in QuestionManager.instance.refindTheString())
            Do(char.IsDigit(c) ? "tap Number_" + c : "tap Operator_" + c);
        Do("wait 3");
    }
}
