// The example host: the part of the Unity player that this game needs, and no more. It builds
// scene 1 (the main menu) and scenes 2 to 4 (levels 1 to 3) in code, with named blank
// placeholders for art and sound, runs the frames and feeds input from commands, one a line.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// Passing "editor" anywhere among the arguments picks the Windows editor platform, where
    /// Host.Drag moves the mouse instead of making a touch. The loop ends at the end of input or
    /// once Command returns false.
    /// </summary>
    public static void Main(string[] args)
    {
        Scenes.Start(args.Contains("editor"));
        string line;
        while ((line = Console.ReadLine()) != null && Scenes.Command(line)) { }
    }
}

public static class Scenes
{
    /// <summary>
    /// The names of the custom styles that every placeholder skin gets, in index order:
    /// customStyles[i] is named styles[i], and GUI prints that name for whatever it draws with the
    /// style.
    /// </summary>
    private static readonly string[] styles = { "Score", "Missions", "Settings", "Share", "MoreApps", "MusicOn", "MusicOff",
        "Style7", "Style8", "Restart", "Pause", "Resume", "SoundOn", "SoundOff", "Help", "Close", "QuitYes", "QuitNo",
        "Level1", "Level2", "Level3", "MainMenu", "NextLevel", "Style23", "ScoreBox", "BestScoreBox" };
    /// <summary>
    /// The bullet prefab of the last level built, which Fire clones; it is not cleared when the
    /// menu loads.
    /// </summary>
    public static GameObject bullet;

    /// <summary>
    /// Scene builders are registered before Host.Load(1), which looks its builder up in
    /// Host.scenes. The frame after it runs Start, Update and OnGUI, so the first output already
    /// shows the menu drawn.
    /// </summary>
    public static void Start(bool editor)
    {
        Application.platform = editor ? RuntimePlatform.WindowsEditor : RuntimePlatform.Android;
        Screen.width = 1280;
        Screen.height = 720;
        Host.quit = false;
        Time.timeScale = 1;
        PlayerPrefs.Load();
        Host.scenes[1] = BuildMenu;
        for (int level = 1; level <= 3; level++)
        {
            // A copy for each pass, because the lambdas would otherwise share the one loop
            // variable, which is 4 after the loop, and all three scenes would build level 4.
            int n = level;
            Host.scenes[n + 1] = () => BuildLevel(n);
        }
        Host.Load(1);
        Host.Frame();
        Host.Flush();
    }

    // Runs one command; false once the program is to end.
    public static bool Command(string line)
    {
        // Empty entries are dropped so that runs of spaces still give the right word indexes.
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Invariant culture makes "0.5" parse the same in every locale. A missing word throws
        // IndexOutOfRangeException and a word that is not a number throws FormatException; the
        // catch turns both into the usage line.
        Func<int, float> number = i => float.Parse(w[i], CultureInfo.InvariantCulture);
        try
        {
            switch (w.Length > 0 ? w[0] : "")
            {
                case "tap": Host.Tap(number(1), number(2)); break;
                // Key names are matched ignoring case, so "key escape" works; an unknown name
                // throws ArgumentException, which also prints the usage line.
                case "key": Host.Key(Enum.Parse<KeyCode>(w[1], true)); break;
                // Every drag starts at the same point: on a 1280 by 720 screen, (512, 360).
                case "drag": Host.Drag(Screen.width * 0.4f, Screen.height * 0.5f, number(1), number(2)); break;
                case "fire": Fire(); break;
                // Runs round(S / step) frames: with a step of 0.02, "wait 1" is 50 frames, and
                // "wait 0.005" rounds to 0 and runs none. It stops early once a frame sets quit.
                case "wait": for (int i = (int)Math.Round(number(1) / Host.step); i > 0 && !Host.quit; i--) Host.Frame(); break;
                case "screen": Show(); break;
                case "quit": Host.quit = true; break;
                case "": break;
                // An unknown command goes to the catch, which prints the usage line.
                default: throw new FormatException();
            }
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
        {
            Host.Log("commands: tap X Y, key NAME, drag DX DY, fire, wait S, screen, quit");
        }
        // A scene loaded at the end of a frame draws in the next one.
        if (GUI.drawn.Count == 0 && !Host.quit) Host.Frame();
        // Prints the count of any repeated log lines now, so it is not carried into the next
        // command's output.
        Host.Flush();
        return !Host.quit;
    }

    /// <summary>
    /// Does nothing without a Turret, as in the menu. Otherwise the clone takes the turret's
    /// position and rotation, and one frame runs so that it starts and updates at once.
    /// </summary>
    private static void Fire()
    {
        GameObject turret = GameObject.Find("Turret");
        if (!turret) return;
        UnityEngine.Object.Instantiate(bullet, turret.transform.position, turret.transform.rotation);
        Host.Frame();
    }

    // What the last frame drew, then, for the renderer, each object with a collider and the turn
    // (yaw, pitch in degrees; a drag turns 0.5 degree a pixel) that faces the turret to it.
    private static void Show()
    {
        GUI.drawn.ForEach(Host.Log);
        GameObject turret = GameObject.Find("Turret");
        if (!turret) return;
        Vector3 f = turret.transform.forward;
        // Prefabs are kept out of Host.scene, so only live objects are listed, and the turret
        // itself is left out.
        foreach (GameObject o in Host.scene.Where(o => o.collider && o != turret))
        {
            Vector3 to = o.transform.position - turret.transform.position;
            // Both headings are measured from +z towards +x. With the turret facing (0, 0, 1), the
            // soldier at (-20, 0, 80) gives atan2(-20, 80), which is a yaw of -14.0.
            double yaw = (Math.Atan2(to.x, to.z) - Math.Atan2(f.x, f.z)) * 180 / Math.PI;
            double pitch = (Math.Atan2(to.y, Math.Sqrt(to.x * to.x + to.z * to.z)) - Math.Asin(f.y)) * 180 / Math.PI;
            // A difference of two headings lies within ±360, so one wrap is enough: 190 becomes
            // -170.
            yaw = yaw > 180 ? yaw - 360 : yaw < -180 ? yaw + 360 : yaw;
            Host.Log(string.Format(CultureInfo.InvariantCulture, "object {0} [{1}] {2:0.0} m, turn {3:0.0} {4:0.0}",
                o.name, o.tag, Vector3.Distance(o.transform.position, turret.transform.position), yaw, pitch));
        }
    }

    // Adds a component whose public textures, clips and skin get named blank placeholders.
    private static T Add<T>(GameObject o) where T : Component
    {
        T c = o.AddComponent<T>();
        // Only public instance fields whose declared type is exactly Texture, AudioClip or GUISkin
        // are filled. Each placeholder is named after its field, so the output shows which field
        // was drawn or played.
        foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
            if (f.FieldType == typeof(Texture)) f.SetValue(c, new Texture2D { name = f.Name });
            else if (f.FieldType == typeof(AudioClip)) f.SetValue(c, new AudioClip { name = f.Name });
            else if (f.FieldType == typeof(GUISkin)) f.SetValue(c, new GUISkin { customStyles = styles.Select(n => new GUIStyle { name = n }).ToArray() });
        return c;
    }

    /// <summary>
    /// Every object made here gets a sphere collider of the given radius. That is what Show lists
    /// and Physics.Raycast hits.
    /// </summary>
    private static GameObject Make(string name, string tag, Vector3 at, float radius)
    {
        var o = new GameObject(name) { tag = tag };
        o.transform.position = at;
        o.AddComponent<Collider>().radius = radius;
        return o;
    }

    private static void BuildMenu()
    {
        new GameObject("GoogleAnalytics").AddComponent<GoogleAnalyticsV3>();
        var menu = new GameObject("Menu");
        menu.AddComponent<AudioSource>();
        Add<Menu>(menu);
    }

    private static void BuildLevel(int level)
    {
        new GameObject("GoogleAnalytics").AddComponent<GoogleAnalyticsV3>();
        GameObject turret = Make("Turret", "Player", Vector3.zero, 2);
        turret.AddComponent<MouseLock>();
        var soldier = new GameObject("PlayerSoldier");
        soldier.AddComponent<Animation>().AddClip("soldierDieFront");
        var controller = new GameObject("GameController");
        controller.AddComponent<AudioSource>();
        Add<GameController>(controller).Soldier = soldier;

        // Taking the object out of the scene keeps the template from updating or being hit.
        // Components added to it below still belong to the prefab and are copied to each clone.
        bullet = Host.Prefab(new GameObject("Bullet") { tag = "Bullet" });
        bullet.AddComponent<Rigidbody>();
        Bullet shot = bullet.AddComponent<Bullet>();
        shot.Raylength = 450;
        // HitTagLists and ParticleHit are matched by index, one hit prefab per tag: "Wood", at
        // index 9, gets "HitWood".
        shot.HitTagLists = new[] { "Apache", "Apache1", "apache2", "apache3", "apache4", "jahaz", "jahaz1", "jahaz2", "Enemy", "Wood" };
        shot.ParticleHit = shot.HitTagLists.Select(t => Host.Prefab(new GameObject("Hit" + t))).ToArray();
        shot.WoodPrefab = Host.Prefab(new GameObject("WoodEffect"));
        shot.explosionPrefab = Host.Prefab(new GameObject("Explosion"));

        // Helicopters circle (radius 86) about points 200 ahead of and behind the turret, planes
        // about a point 200 or 250 to its right (radius 95, or 143 for level 2's).
        string[][] helicopters = { new[] { "Apache" }, new[] { "Apache1", "apache2" }, new[] { "apache3", "apache4" } };
        // The level picks its helicopter tags. The index i sets each helicopter's place in
        // Helicopter: level 2 puts Apache1 ahead of the turret and apache2 behind it.
        var enemies = helicopters[level - 1].Select((tag, i) => Helicopter(tag, i, turret.transform)).ToList();
        // Level 1 gives "jahaz", level 2 "jahaz1" and level 3 "jahaz2", all of which are in
        // HitTagLists.
        string planeTag = level == 1 ? "jahaz" : "jahaz" + (level - 1);
        GameObject plane = Make(planeTag, planeTag, new Vector3(level == 2 ? 393 : 295.5f, 30, 0), 5);
        // Level 2's plane starts farther out and faces -x (yaw 270); the others face +x.
        plane.transform.rotation = Quaternion.Euler(0, level == 2 ? 270 : 90, 0);
        if (level == 2) plane.AddComponent<Airplanemovement1>(); else plane.AddComponent<AirplaneMovement>();
        enemies.Add(plane);

        // One soldier patrols towards the turret, one runs to a point before it.
        GameObject patrol = Soldier("Soldier1", new Vector3(-20, 0, 80), turret.transform);
        // The soldier starts on its second waypoint, so it walks first to (20, 0, 40) and then
        // back, round and round.
        patrol.GetComponent<PatrolJavaScript>().waypoints = new[] { new Vector3(20, 0, 40), new Vector3(-20, 0, 80) };
        GameObject runner = Soldier("Soldier2", new Vector3(30, 0, 100), turret.transform);
        // With no waypoints, PatrolJavaScript.Update returns at once, and only Nav_Script moves
        // this soldier.
        runner.GetComponent<PatrolJavaScript>().waypoints = new Vector3[0];
        runner.AddComponent<NavMeshAgent>().speed = 2;
        runner.AddComponent<Nav_Script>().targetPoint = new GameObject("RunTarget").transform;
        runner.GetComponent<Nav_Script>().targetPoint.position = new Vector3(10, 0, 30);
        enemies.Add(patrol);
        enemies.Add(runner);
        // Level 1 has 4 enemies and levels 2 and 3 have 5. The level counts as cleared once every
        // one of them is destroyed.
        new GameObject("LevelSelection").AddComponent<LevelSelection>().Enemies = enemies.ToArray();

        // The "Wood" tag puts the crate in HitTagLists, and DamageManager gives it 100 HP.
        GameObject crate = Make("Crate", "Wood", new Vector3(-15, 0, 25), 1.5f);
        crate.AddComponent<Rigidbody>();
        crate.AddComponent<DamageManager>();
        var fire = new GameObject("EnemyFireSound").AddComponent<AudioSource>();
        fire.clip = new AudioClip { name = "EnemyFire" };
        fire.mute = true;
        // Play prints the sound as silent because it is muted. Any later change to mute while it
        // plays prints a line.
        fire.Play();
        var ambience = new GameObject("Ambience");
        ambience.AddComponent<AudioSource>();
        ambience.AddComponent<AudioRandomizer>().sounds = new[] { "Wind", "Birds", "DistantGuns" }.Select(n => new AudioClip { name = n }).ToArray();
    }

    private static GameObject Helicopter(string tag, int i, Transform turret)
    {
        // Helicopter 0 sits 286 ahead of the turret at height 30, and helicopter 1 sits 286 behind
        // it at height 35.
        GameObject heli = Make(tag, tag, new Vector3(0, 30 + 5 * i, i == 0 ? 286 : -286), 6);
        heli.transform.rotation = Quaternion.Euler(0, i == 0 ? 90 : 270, 0);
        var rotors = heli.AddComponent<HeliMainWingSpinMachineGun>();
        rotors.backFan = new GameObject(tag + "BackRotor");
        rotors.topfan = new GameObject(tag + "TopRotor");
        var ai = heli.AddComponent<ApacheAI>();
        // The turret serves as both the target and the object whose hits are checked.
        ai.player = ai.checkHitByEnemy = turret;
        ai.model = heli.transform;
        ai.Gun = heli;
        ai.attackDist = 150;
        heli.AddComponent<HeliRotate>();
        return heli;
    }

    private static GameObject Soldier(string name, Vector3 at, Transform turret)
    {
        GameObject soldier = Make(name, "Enemy", at, 1);
        Animation clips = soldier.AddComponent<Animation>();
        clips.AddClip("Die_knocked_backward");
        clips.AddClip("Run");
        var activation = soldier.AddComponent<CodeActivation>();
        activation.patrolScript = soldier.AddComponent<PatrolJavaScript>();
        activation.AIscript = soldier.AddComponent<SoldierAI>();
        // Starts disabled so that it does not fire early; Host calls Update only on enabled
        // behaviours.
        activation.AIscript.enabled = false;
        activation.enemy = soldier.transform;
        activation.player = turret;
        activation.ZombiActivation = 60;
        return soldier;
    }
}
