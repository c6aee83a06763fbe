/*
 * Drives level 1 through the Play helpers, which restart the program, issue text commands and
 * return what those commands printed. Assertions then read that log alongside shared statics: the
 * helicopter health counters, GameController.score, and the pHealth and other PlayerPrefs values.
 * Each test begins with Play.Start, so it does not depend on the state a previous test left
 * behind. Target places extra collider-bearing objects, and Radius samples a moving object's path
 * over nine seconds.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// Combat in level 1 (src/Bullet.cs and the enemy scripts), then the rules that it rests on.
public class CombatTests
{
    /// <summary>
    /// Marks levels 1 and 2 cleared, taps into level 1 and returns the object named Turret, which
    /// carries the MouseLock aim.
    /// </summary>
    private static GameObject Level1()
    {
        Play.Start();
        Play.Level(1);
        return GameObject.Find("Turret");
    }

    /// <summary>
    /// Gives the object a Collider so bullets can hit it, and places it where the screen listing
    /// can show a turn for it, which Shoot needs.
    /// </summary>
    private static GameObject Target(string name, string tag, Vector3 at)
    {
        var target = new GameObject(name) { tag = tag };
        target.transform.position = at;
        target.AddComponent<Collider>();
        return target;
    }

    [Fact]
    public void ABulletHandlesItsFirstHitByTag()
    {
        Level1();
        // Shoot returns only the log of the drag and fire, so every line asserted here comes from
        // this one shot.
        string hit = Play.Shoot("Apache");
        Assert.Contains("instantiate HitApache(Clone)", hit);
        Assert.Contains("instantiate WoodEffect(Clone)", hit);
        Assert.Contains("destroyed Bullet(Clone)", hit);
        // One hit lowers the counter to 11; the eleven further shots bring it to 0, so twelve hits
        // down the helicopter and only the twelfth spawns Explosion.
        Assert.Equal(11, HeliMainWingSpinMachineGun.heliHealth);
        for (int shot = 0; shot < 11; shot++) hit = Play.Shoot("Apache");
        Assert.Contains("instantiate Explosion(Clone)", hit);
        Assert.DoesNotContain("Explosion", Play.Shoot("Apache"));
        // Destruction of the downed helicopter is deferred, so it only shows up in the log of the
        // next 0.1 s.
        Assert.Contains("destroyed Apache", Play.Run("wait 0.1"));
        // The twelve hits and the downing together leave the score at 150. The soldier kill below
        // adds 10, giving 160.
        Assert.Equal(150, GameController.score);

        Play.Shoot("jahaz");
        // The plane named jahaz keeps its own counter, heliHealth2, apart from the Apache's.
        Assert.Equal(11, HeliMainWingSpinMachineGun.heliHealth2);
        hit = Play.Shoot("Soldier1");
        Assert.Contains("instantiate HitEnemy(Clone)", hit);
        Assert.Contains("Soldier1 plays Die_knocked_backward (layer 12, ClampForever, speed 0.3)", hit);
        // The soldier's collider is disabled on death, so later shots no longer register on it.
        Assert.False(GameObject.Find("Soldier1").collider.enabled);
        Assert.Equal(160, GameController.score);

        GameObject crate = GameObject.Find("Crate");
        // Starting from 250, one bullet takes off 100 (leaving 150) and pushes the crate at speed
        // 50.
        crate.GetComponent<DamageManager>().HP = 250;
        hit = Play.Shoot("Crate");
        Assert.Contains("instantiate HitWood(Clone)", hit);
        Assert.Equal(150, crate.GetComponent<DamageManager>().HP);
        Assert.Equal(50f, Vector3.Distance(crate.GetComponent<Rigidbody>().velocity, Vector3.zero), 3);

        // Dragging by 360 aims the turret at nothing. The bullet is still alive after 2.9 s and
        // gone by 3.1 s, which brackets its lifetime.
        Assert.DoesNotContain("destroyed Bullet(Clone)", Play.Run("drag 360 0", "fire", "wait 2.9"));
        Assert.Contains("destroyed Bullet(Clone)", Play.Run("wait 0.2"));
    }

    [Fact]
    public void DownedHelicoptersAndHitPlanesGetOneVoiceLine()
    {
        Level1();
        string said = Play.Shoot("jahaz");
        // Exactly one of hit1 to hit5 plays for a hit on the plane, and audiobool3 ends up false.
        Assert.Single(Regex.Matches(said, "sound hit[1-5]"));
        Assert.False(Bullet.audiobool3);
        // Non-fatal hits on the Apache are silent; only the downing shot speaks.
        for (int shot = 0; shot < 11; shot++) Assert.DoesNotMatch("sound hit", Play.Shoot("Apache"));
        Assert.Single(Regex.Matches(Play.Shoot("Apache"), "sound hit[1-5]"));
    }

    [Fact]
    public void HelicoptersInRangeFireAtThePlayer()
    {
        Level1();
        // At its start position the Apache is out of range, so a second passes with no enemy fire
        // and full health.
        Assert.DoesNotContain("EnemyFire unmuted", Play.Run("wait 1"));
        Assert.Equal(1000f, PlayerPrefs.GetFloat("pHealth"));
        // At 100 m in front and 30 m up it opens fire within 0.2 s, taking 1 health at once and 1
        // more in the following second.
        GameObject.Find("Apache").transform.position = new Vector3(0, 30, 100);
        Assert.Contains("sound EnemyFire unmuted", Play.Run("wait 0.2"));
        Assert.Equal(999f, PlayerPrefs.GetFloat("pHealth"));
        Play.Run("wait 1");
        Assert.Equal(998f, PlayerPrefs.GetFloat("pHealth"));

        Play.Start();
        Play.Level(3);
        GameObject.Find("apache3").transform.position = new Vector3(0, 30, 100);
        Play.Run("wait 0.2");
        // In level 3 apache3 does half the damage, leaving 999.5 after its first burst.
        Assert.Equal(999.5f, PlayerPrefs.GetFloat("pHealth"));
    }

    [Fact]
    public void SoldiersPatrolUntilThePlayerIsNearThenFire()
    {
        Play.Start();
        Assert.Contains("Soldier2 plays Run", Play.Level(1));
        // The Apache is switched off so that only soldiers can lower the player's health here.
        GameObject.Find("Apache").GetComponent<ApacheAI>().enabled = false;
        GameObject soldier = GameObject.Find("Soldier1"), runner = GameObject.Find("Soldier2");
        Vector3 start = soldier.transform.position, runnerStart = runner.transform.position;
        Play.Run("wait 2");
        // Both soldiers cover 4 m in 2 s, i.e. 2 m/s. Soldier1's SoldierAI stays off while it
        // patrols.
        Assert.Equal(4f, Vector3.Distance(start, soldier.transform.position), 2);
        Assert.Equal(4f, Vector3.Distance(runnerStart, runner.transform.position), 2);
        Assert.False(soldier.GetComponent<SoldierAI>().enabled);

        string blood = "";
        // Polls up to 1000 frames of 0.02 s (20 s of game time) until the blood overlay shows that
        // a soldier hit the player.
        for (int frame = 0; frame < 1000 && !blood.Contains("BloodTexture"); frame++)
            blood = Play.Run("wait 0.02", "screen");
        Assert.True(soldier.GetComponent<SoldierAI>().enabled);
        Assert.False(soldier.GetComponent<PatrolJavaScript>().enabled);
        Assert.Contains("texture BloodTexture", blood);
        Assert.True(PlayerPrefs.GetFloat("pHealth") < 1000f);

        // Once Soldier1 is shot dead, health stays unchanged for the next 2 s.
        Play.Shoot("Soldier1");
        float health = PlayerPrefs.GetFloat("pHealth");
        Play.Run("wait 2");
        Assert.Equal(health, PlayerPrefs.GetFloat("pHealth"));
    }

    [Fact]
    public void DragsTurnTheTurretWithinItsLimits()
    {
        GameObject turret = Level1();
        // The turret turns by half the drag. Yaw 40/2 = 20; pitch 100/2 = 50, clamped to 20.
        // Forward is then (sin20·cos20, sin20, …) ≈ (0.32, 0.34, …).
        Play.Run("drag 40 100");
        Assert.Equal(20f, turret.GetComponent<MouseLock>().rotationX);
        Assert.Equal(20f, turret.GetComponent<MouseLock>().rotationY);
        Assert.Equal(0.32f, turret.transform.forward.x, 2);
        Assert.Equal(0.34f, turret.transform.forward.y, 2);
        // A drag starting at 90% of the screen width leaves rotationX at 20, so drags from that
        // spot do not aim.
        Host.Drag(Screen.width * 0.9f, Screen.height * 0.5f, 40, 0);
        Assert.Equal(20f, turret.GetComponent<MouseLock>().rotationX);

        // Aiming by drag also works in editor mode.
        Play.Start(editor: true);
        Play.Level(1);
        Play.Run("drag 40 0");
        Assert.Equal(20f, GameObject.Find("Turret").GetComponent<MouseLock>().rotationX);
    }

    // The radius of the circle through three points of the object's path, 3 s apart.
    private static float Radius(GameObject o)
    {
        var p = new Vector3[3];
        for (int i = 0; i < 3; i++)
        {
            p[i] = o.transform.position;
            Play.Run("wait 3");
        }
        float ab = Vector3.Distance(p[0], p[1]), bc = Vector3.Distance(p[1], p[2]), ca = Vector3.Distance(p[2], p[0]), s = (ab + bc + ca) / 2;
        // Circumradius abc / (4·area), with the area from Heron's formula. Three collinear points
        // give zero area and an infinite radius.
        return ab * bc * ca / (4 * (float)System.Math.Sqrt(s * (s - ab) * (s - bc) * (s - ca)));
    }

    [Fact]
    public void AircraftCircleRotorsSpinAndAmbienceStarts()
    {
        // Set to 3 beforehand to show that entering the level resets this counter to 12.
        HeliMainWingSpinMachineGun.heliHealth7 = 3;
        Play.Start();
        string level = Play.Level(1);
        Assert.Equal(12, HeliMainWingSpinMachineGun.heliHealth7);
        // Exactly one ambient clip from Wind, Birds or DistantGuns starts with the level.
        Assert.Single(Regex.Matches(level, "sound (Wind|Birds|DistantGuns)"));
        Quaternion rotor = GameObject.Find("ApacheTopRotor").transform.rotation;
        // Radii are compared to whole metres: 86 for the Apache, 95 for jahaz and 143 for jahaz1
        // in level 2.
        Assert.Equal(86f, Radius(GameObject.Find("Apache")), 0);
        Assert.NotEqual(rotor, GameObject.Find("ApacheTopRotor").transform.rotation);
        Assert.Equal(95f, Radius(GameObject.Find("jahaz")), 0);
        Play.Start();
        Play.Level(2);
        Assert.Equal(143f, Radius(GameObject.Find("jahaz1")), 0);

        var quiet = new GameObject("Quiet");
        quiet.AddComponent<AudioSource>();
        // An AudioRandomizer with an empty clip array plays nothing.
        quiet.AddComponent<AudioRandomizer>().sounds = new AudioClip[0];
        Assert.DoesNotContain("sound", Play.Run("wait 0.02"));
    }

    [Fact]
    public void BulletEffectsNeedMatchingListsUnlistedTagsTakeTheFirstOwnTagIsSpared()
    {
        Level1();
        Target("Rock", "Rock", new Vector3(10, 0, 10));
        // A tag the bullet does not list falls back to its first hit effect, HitApache.
        Assert.Contains("instantiate HitApache(Clone)", Play.Shoot("Rock"));

        // A target carrying the bullet's own tag gets no hit effect and no damage (HP stays 100)
        // and adds no score, yet the bullet is still destroyed.
        Target("Spared", Scenes.bullet.tag, new Vector3(-10, 0, 10)).AddComponent<DamageManager>();
        string spared = Play.Shoot("Spared");
        Assert.DoesNotContain("instantiate Hit", spared);
        Assert.Contains("destroyed Bullet(Clone)", spared);
        Assert.Equal(100, GameObject.Find("Spared").GetComponent<DamageManager>().HP);
        Assert.Equal(0, GameController.score);

        // With ParticleHit cut to one entry, the crate shot spawns no Hit effect but still spawns
        // WoodEffect.
        Scenes.bullet.GetComponent<Bullet>().ParticleHit = new GameObject[1];
        string unmatched = Play.Shoot("Crate");
        Assert.DoesNotContain("instantiate Hit", unmatched);
        Assert.Contains("instantiate WoodEffect(Clone)", unmatched);
    }

    [Fact]
    public void ClampAngleShiftsOnceThenClampsAndActivationIsOneWay()
    {
        GameObject turret = Level1();
        MouseLock aim = turret.GetComponent<MouseLock>();
        // 370 exceeds 360, so 360 is subtracted once, giving 10. 25 is above the maximum of 20, so
        // it clamps to 20.
        Assert.Equal(10f, aim.ClampAngle(370, -360, 360));
        Assert.Equal(20f, aim.ClampAngle(25, -20, 20));

        GameObject soldier = GameObject.Find("Soldier1");
        // Bringing the soldier to 30 m switches it from patrol to SoldierAI. Moving it back out to
        // 300 m does not switch it back.
        soldier.transform.position = new Vector3(0, 0, 30);
        Play.Run("wait 0.1");
        soldier.transform.position = new Vector3(0, 0, 300);
        Play.Run("wait 0.1");
        Assert.False(soldier.GetComponent<PatrolJavaScript>().enabled);
        Assert.True(soldier.GetComponent<SoldierAI>().enabled);
    }
}
