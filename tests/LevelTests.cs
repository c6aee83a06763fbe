/*
 * Plays levels 1 to 3, which are scenes 2 to 4, through the Play helpers. The tests check the HUD,
 * the pause and game-over menus, and how cleared levels unlock the next, using the printed log,
 * PlayerPrefs and Time.timeScale. The games that test persistence pass their own settings file to
 * Play.Start, so saved values carry over into a later restart.
 */
using System.IO;
using UnityEngine;
using Xunit;

// A level, scenes 2 to 4 (src/GameController.cs and LevelSelection).
public class LevelTests
{
    [Fact]
    public void HudShowsHealthAndScoresAndLogsTheLevel()
    {
        Play.Start();
        PlayerPrefs.SetInt("BestScore", 70);
        // The HUD shows both the current score (0) and the BestScore saved before the level opened
        // (70).
        string level = Play.Level(1) + Play.Run("screen");
        Assert.Contains("analytics: screen Level1", level);
        Assert.Contains("texture clockFG at 22,25 1068x12", level);
        Assert.Contains("label \"0\" Score", level);
        Assert.Contains("label \"70\" Score", level);
        PlayerPrefs.SetFloat("pHealth", 500);
        // The health bar scales with pHealth: 1068 px at 1000, 534 px at 500, i.e. 1.068 px per
        // point.
        Assert.Contains("texture clockFG at 22,25 534x12", Play.Run("wait 0.02", "screen"));
        Play.Start();
        Assert.Contains("analytics: screen Level3", Play.Level(3));
    }

    [Fact]
    public void PauseStopsTimeUntilResumeRestartOrMenu()
    {
        Play.Start();
        Play.Level(1);
        // Escape shows the pause texture, mutes the listener and stores Pause = 1.
        Assert.Contains("texture pause", Play.Run("key Escape", "screen"));
        Assert.Equal(0f, AudioListener.volume);
        Assert.Equal(1, PlayerPrefs.GetInt("Pause"));
        Vector3 heli = GameObject.Find("Apache").transform.position, soldier = GameObject.Find("Soldier1").transform.position;
        // While paused, 30 s of waiting moves neither enemy and costs no health.
        Play.Run("wait 30");
        Assert.Equal(heli, GameObject.Find("Apache").transform.position);
        Assert.Equal(soldier, GameObject.Find("Soldier1").transform.position);
        Assert.Equal(1000f, PlayerPrefs.GetFloat("pHealth"));

        // Tapping 150,440 on the pause menu resumes, so the Apache moves again.
        Play.Run("tap 150 440", "wait 1");
        Assert.NotEqual(heli, GameObject.Find("Apache").transform.position);
        // The button at 1220,25 pauses through the HUD and sets the time scale to 0.
        Assert.Contains("pause clicked", Play.Run("tap 1220 25"));
        Assert.Equal(0f, Time.timeScale);

        GameController.score = 40;
        PlayerPrefs.SetFloat("pHealth", 300);
        // Tapping 150,490 restarts scene 2, resetting score to 0, health to 1000 and time scale to
        // 1.
        Assert.Contains("scene 2 loaded", Play.Run("tap 150 490"));
        Assert.Equal(0, GameController.score);
        Assert.Equal(1000f, PlayerPrefs.GetFloat("pHealth"));
        Assert.Equal(1f, Time.timeScale);
        // Tapping 150,540 on the pause menu returns to the main menu, scene 1.
        Assert.Contains("scene 1 loaded", Play.Run("key Escape", "tap 150 540"));
    }

    [Fact]
    public void GameOverStopsTimeAndKeepsTheBestScore()
    {
        string prefs = Path.GetTempFileName();
        // A kept settings file lets the last lines check that BestScore survives a restart.
        Play.Start(prefs);
        Play.Level(1);
        Play.Shoot("Soldier1");
        // After one soldier kill (score 10), the 150 s wait lets the remaining enemies kill the
        // player. The game stops and the 10 becomes BestScore.
        string over = Play.Run("wait 150", "screen");
        Assert.Contains("PlayerSoldier plays soldierDieFront", over);
        Assert.Contains("texture gameOver", over);
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(10, PlayerPrefs.GetInt("BestScore"));

        // On the game-over screen 150,440 restarts the level. With pHealth forced to 0 the game
        // ends again, and 150,490 then goes to the menu.
        Assert.Contains("scene 2 loaded", Play.Run("tap 150 440"));
        PlayerPrefs.SetFloat("pHealth", 0);
        Assert.Contains("scene 1 loaded", Play.Run("wait 0.1", "tap 150 490"));
        Play.Start(prefs);
        Assert.Equal(10, PlayerPrefs.GetInt("BestScore"));
    }

    // Shoots every enemy of the level down, soldiers last and one at a time.
    private static void ClearLevel(params string[] enemies)
    {
        foreach (string enemy in enemies)
            for (int shot = 0; shot < 20 && GameObject.Find(enemy) && GameObject.Find(enemy).collider.enabled; shot++)
            {
                Play.Shoot(enemy);
                Play.Run("wait 0.12");
            }
        Play.Run("wait 5.1");
    }

    [Fact]
    public void ClearingALevelOpensTheNext()
    {
        string prefs = Path.GetTempFileName();
        Play.Start(prefs);
        Play.Run("tap 150 440", "tap 300 260");
        Assert.DoesNotContain("SuccessTexture", Play.Run("wait 1", "screen"));
        ClearLevel("Apache", "jahaz", "Soldier1");
        string last = Play.Shoot("Soldier2") + Play.Run("wait 5.1", "screen");
        // The last enemy of a level falls at speed 0.05 instead of the usual 0.3. The success
        // texture follows 5.1 s later.
        Assert.Contains("Soldier2 plays Die_knocked_backward (layer 12, ClampForever, speed 0.05)", last);
        Assert.Contains("texture SuccessTexture", last);
        Assert.Equal("True", PlayerPrefs.GetString("Level1Cleared"));
        Assert.Contains("scene 3 loaded", Play.Run("tap 150 440"));

        Assert.DoesNotContain("SuccessTexture", Play.Run("wait 1", "screen"));
        ClearLevel("Apache1", "apache2", "jahaz1", "Soldier1", "Soldier2");
        Assert.Equal("True", PlayerPrefs.GetString("Level2Cleared"));
        Assert.Contains("scene 4 loaded", Play.Run("tap 150 440"));
        ClearLevel("apache3", "apache4", "jahaz2", "Soldier1", "Soldier2");
        Assert.Contains("texture SuccessTexture", Play.Run("screen"));
        // After the last level, 150,440 dismisses the success screen without loading another
        // scene.
        Assert.DoesNotContain("SuccessTexture", Play.Run("tap 150 440", "screen"));

        Play.Start(prefs);
        // Level1Cleared was saved to the file, so after a restart the Level2 button opens scene 3.
        Assert.Contains("scene 3 loaded", Play.Run("tap 150 440", "tap 300 310"));
    }
}
