/*
 * Exercises the main menu, scene 1, by tapping screen points through the Play helpers and reading
 * the printed log. It covers the settings toggles and their persistence in a kept settings file,
 * the help overlay, the level picker's locks, the external links and the quit prompt. Button
 * positions are fixed: menu buttons sit at x 150 and picker buttons at x 300, 50 px apart.
 */
using System.IO;
using UnityEngine;
using Xunit;

// The main menu, scene 1 (src/Menu.cs).
public class MenuTests
{
    [Fact]
    public void MenuOpensWithItsButtonsAndLogsTheScreen()
    {
        string shown = Play.Start() + Play.Run("screen");
        Assert.Contains("analytics: screen MainMenu", shown);
        foreach (string part in new[] { "texture StartBackground", "texture title", "button Missions", "button Settings", "button MoreApps", "button Help", "button Share" })
            Assert.Contains(part, shown);
        // A first start on an empty settings file writes both MusicOn and SoundOn as True.
        Assert.Equal("True", PlayerPrefs.GetString("MusicOn"));
        Assert.Equal("True", PlayerPrefs.GetString("SoundOn"));
    }

    [Fact]
    public void SettingsFlipMusicAndSoundAndLast()
    {
        string prefs = Path.GetTempFileName();
        Play.Start(prefs);
        string opened = Play.Run("tap 150 490", "screen");
        Assert.Contains("button MusicOn", opened);
        // Removing carriage returns lets the check require that the click line ends right after
        // buttonClick.
        Assert.Contains("sound buttonClick\n", opened.Replace("\r", ""));
        Assert.Equal("True", PlayerPrefs.GetString("SoundOn"));

        // In settings, 150,440 toggles music. Off stores False and sets the volume to 0, and a
        // second tap restores 1.
        Play.Run("tap 150 440", "wait 0.1");
        Assert.Equal("False", PlayerPrefs.GetString("MusicOn"));
        Assert.Equal(0f, AudioListener.volume);
        Play.Run("tap 150 440", "wait 0.1");
        Assert.Equal(1f, AudioListener.volume);

        // 150,490 toggles sound off, so closing settings with 150,540 plays no click.
        Play.Run("tap 150 490");
        string closed = Play.Run("tap 150 540", "screen");
        Assert.DoesNotContain("sound", closed);
        Assert.DoesNotContain("button MusicOn", closed);
        Assert.Contains("button Missions", closed);

        Play.Start(prefs);
        // After a restart on the same file, music is back on because it was toggled twice, while
        // sound stays off.
        Assert.Equal("True", PlayerPrefs.GetString("MusicOn"));
        Assert.Equal("False", PlayerPrefs.GetString("SoundOn"));
    }

    [Fact]
    public void HelpStaysUntilTheNextTap()
    {
        Play.Start();
        // Help at 150,590 stays up through a second of waiting, and any tap, here 900,100, closes
        // it.
        Assert.Contains("texture HelpOverlayTexture", Play.Run("tap 150 590", "wait 1", "screen"));
        string back = Play.Run("tap 900 100", "screen");
        Assert.DoesNotContain("HelpOverlayTexture", back);
        Assert.Contains("button Missions", back);
    }

    [Fact]
    public void LevelPickerOpensLevelsThatAreCleared()
    {
        Play.Start();
        Assert.Contains("texture LevelsBackground", Play.Run("tap 150 440", "screen"));
        // Level 2 is locked, so tapping it loads nothing and hides its button. A locked texture
        // flashes within 0.2 s, and the button is back after 10.1 s.
        string locked = Play.Run("tap 300 310", "screen");
        Assert.DoesNotContain("scene", locked);
        Assert.DoesNotContain("button Level2", locked);
        string flashes = "";
        for (int frame = 0; frame < 10; frame++) flashes += Play.Run("wait 0.02", "screen");
        Assert.Contains("texture locked", flashes);
        Assert.Contains("button Level2", Play.Run("wait 10.1", "screen"));
        // 300,410 leaves the picker for the main menu.
        Assert.Contains("button Missions", Play.Run("tap 300 410", "screen"));

        // Level n's button sits at y = 210 + 50n and loads scene n + 1 behind an activity
        // indicator.
        string level1 = Play.Run("tap 150 440", "tap 300 260");
        Assert.Contains("activity indicator started", level1);
        Assert.Contains("scene 2 loaded", level1);

        Play.Start();
        PlayerPrefs.SetString("Level1Cleared", "True");
        Assert.Contains("scene 3 loaded", Play.Run("tap 150 440", "tap 300 310"));
        Play.Start();
        PlayerPrefs.SetString("Level2Cleared", "True");
        Assert.Contains("scene 4 loaded", Play.Run("tap 150 440", "tap 300 360"));
    }

    [Fact]
    public void LinksOpenTheirAddressesButNotInTheEditor()
    {
        Play.Start();
        // 150,540 and 150,640 each open an external page, but in editor mode neither opens
        // anything.
        string links = Play.Run("tap 150 540", "tap 150 640");
        Assert.Contains("open https://play.google.com/store/search", links);
        Assert.Contains("open https://www.facebook.com/sharer/", links);
        Play.Start(editor: true);
        Assert.DoesNotContain("open", Play.Run("tap 150 540", "tap 150 640"));
    }

    [Fact]
    public void EscapeTogglesTheQuitPrompt()
    {
        Play.Start();
        // Escape opens and closes the quit prompt, and 150,490 also dismisses it.
        Assert.Contains("button QuitYes", Play.Run("key Escape", "screen"));
        Assert.Contains("button Missions", Play.Run("key Escape", "screen"));
        Assert.Contains("button Missions", Play.Run("key Escape", "tap 150 490", "screen"));
        Play.Run("key Escape");
        // With the prompt open, 150,440 quits: Command returns false and the log records quit.
        Assert.False(Scenes.Command("tap 150 440"));
        Assert.Contains("quit", Host.output.ToString());
    }
}
