using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The game's statics are shared, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Runs the program as the start command does: the example's scenes and commands.
static class Play
{
    // Starts the program afresh, on a new settings file unless one is given; returns what it printed.
    public static string Start(string prefs = null, bool editor = false)
    {
        Menu.isQuit = false;
        PlayerPrefs.path = prefs ?? Path.GetTempFileName();
        Host.output = new StringWriter();
        Scenes.Start(editor);
        return Host.output.ToString();
    }

    public static string Run(params string[] commands)
    {
        Host.output = new StringWriter();
        foreach (string command in commands)
            Scenes.Command(command);
        return Host.output.ToString();
    }

    // From the menu into level 1, 2 or 3, with the levels before it cleared.
    public static string Level(int level)
    {
        PlayerPrefs.SetString("Level1Cleared", "True");
        PlayerPrefs.SetString("Level2Cleared", "True");
        return Run("tap 150 440", "tap 300 " + (210 + 50 * level));
    }

    // Turns the turret onto the object by the turn that the screen shows for it, and fires.
    public static string Shoot(string name)
    {
        Match turn = Regex.Match(Run("screen"), "object " + name + @" \[.*\] .* m, turn (\S+) (\S+)");
        Assert.True(turn.Success, name + " is not on the screen");
        float yaw = float.Parse(turn.Groups[1].Value, CultureInfo.InvariantCulture);
        float pitch = float.Parse(turn.Groups[2].Value, CultureInfo.InvariantCulture);
        return Run(string.Format(CultureInfo.InvariantCulture, "drag {0} {1}", yaw * 2, pitch * 2), "fire");
    }
}
