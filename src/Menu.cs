/*
 * Draws the main menu with immediate-mode GUI and switches between screens with bool flags: main
 * buttons, help overlay, settings panel, quit dialog and level select. Music and sound settings
 * are stored in PlayerPrefs as the strings "True" and "False". Start normalises them, Update maps
 * MusicOn to the global listener volume, and OnGUI toggles both and plays click sounds only when
 * SoundOn is "True". The level buttons load scenes by offset from the current scene index and set
 * destroy_b to 1 first; Start sets it back to 0. Escape toggles the static isQuit, which swaps the
 * main buttons for a quit dialog.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class Menu : MonoBehaviour
{
    private Texture2D mainMenuBtnBG;

    private Texture missionBtn;

    private Texture helpBtn;

    private Texture helpText;

    private Texture startBtn;

    private Texture instructionBG;

    private Texture backText;

    private Texture musicOnText;

    private Texture musicOffText;

    private Texture texShare;

    private Texture texApp;

    private Texture texSoundOn;

    private Texture texSoundOff;

    private Texture texTitle;

    private Texture texBG;

    public Texture texQuit;

    private Texture sett;

    public Texture SettingBG;

    public Texture SettingBackground;

    private Texture Close_Btn;

    public Texture HelpOverlayTexture;

    public Texture Logo_text;

    private bool SettingBool;

    private bool HelpTextureBool;

    private Texture texTryMe;

    [NonSerialized]
    public static bool isQuit;

    public GUISkin mySkin;

    private float SW;

    private float SH;

    private Rect rectTryMe;

    private bool istexTryMe;

    public GameObject MenuAudio;

    /// <summary>
    /// False while the help overlay is shown, which hides the main buttons.
    /// </summary>
    public bool MenuBool;

    /// <summary>
    /// When true, OnGUI draws the level-select screen instead of the main screen.
    /// </summary>
    public bool playbool;

    public Texture LevelsBackground;

    /// <summary>
    /// Set when a locked level-2 button is pressed; while set, the locked texture flickers over
    /// that button for about 10 seconds, timed by time.
    /// </summary>
    public bool blink;

    public bool blink1;

    public Texture locked;

    /// <summary>
    /// Cleared together with setting blink, which hides the level-2 button while it flickers, so it
    /// cannot be pressed again until the flicker ends.
    /// </summary>
    public bool buttonbool;

    public bool buttonbool1;

    public float time;

    public float time1;

    public Texture StartBackground;

    public Texture StartBackgroundPointer;

    public float move;

    public float move1;

    public float move2;

    public float starttime;

    public AudioClip buttonClick;

    public Texture title;

    public Menu()
    {
        this.istexTryMe = true;
    }

    public virtual void Start()
    {
        // Screen logging is skipped when no analytics instance exists.
        if (GoogleAnalyticsV3.instance)
            GoogleAnalyticsV3.instance.LogScreen("MainMenu");
        // Reset to 0 whenever the menu starts; every level button sets it to 1 just before loading
        // a scene.
        PlayerPrefs.SetInt("destroy_b", 0);
        this.SettingBool = false;
        this.MenuBool = true;
        this.playbool = false;
        this.blink = false;
        this.blink1 = false;
        this.buttonbool = true;
        this.buttonbool1 = true;
        this.move = -0.5f;
        this.move1 = 0.45f;
        this.move2 = -0.2f;
        this.starttime = 0f;
        this.time = 0f;
        this.time1 = 0f;
        // A missing key or any text other than "False" becomes "True", so music is on by default
        // on first run and later checks compare against only two values.
        if (PlayerPrefs.GetString("MusicOn") == "False")
        {
            PlayerPrefs.SetString("MusicOn", "False");
            PlayerPrefs.Save();
        }
        else
        {
            PlayerPrefs.SetString("MusicOn", "True");
            PlayerPrefs.Save();
        }
        if (PlayerPrefs.GetString("SoundOn") == "False")
        {
            PlayerPrefs.SetString("SoundOn", "False");
            PlayerPrefs.Save();
        }
        else
        {
            PlayerPrefs.SetString("SoundOn", "True");
            PlayerPrefs.Save();
        }
    }

    public virtual void onModuleFailedEvent()
    {
    }

    public virtual void Update()
    {
        // GetKeyDown is true only on the frame the key goes down, so each press flips the flag
        // once.
        if (Input.GetKeyDown(KeyCode.Escape))
            Menu.isQuit = !Menu.isQuit;
        // Checked every frame, so a change in the settings panel takes effect on the next frame.
        // AudioListener.volume scales all sound heard, so the click sounds are also silent when
        // MusicOn is "False".
        if (PlayerPrefs.GetString("MusicOn") == "True")
            AudioListener.volume = 1f;
        if (PlayerPrefs.GetString("MusicOn") == "False")
            AudioListener.volume = 0f;
    }

    public virtual void OnGUI()
    {
        GUI.skin = this.mySkin;
        // Screen size is read on every pass. All layout below scales from these values, so the
        // buttons follow a resolution or orientation change.
        this.SW = Screen.width;
        this.SH = Screen.height;
        // A square whose side is 25.6% of the screen height, placed at the bottom-left corner; at
        // a height of 1080 its side is about 276.5 and its top edge is at about 803.5.
        this.rectTryMe = new Rect(0f, Screen.height - Screen.height * 0.256f, Screen.height * 0.256f, Screen.height * 0.256f);
        // This is not paired with an else on the later playbool check, so pressing Missions draws
        // the level screen in the same pass.
        if (!this.playbool)
        {
            GUI.DrawTexture(new Rect(Screen.width * 0, Screen.height * 0, Screen.width * 1, Screen.height * 1), this.StartBackground);
            GUI.DrawTexture(new Rect(Screen.width * 0.01f, Screen.height * 0.13f, Screen.width * 0.695f, Screen.height * 0.12f), this.title);
            // While the quit dialog is up, the main buttons and the settings panel are not drawn
            // at all.
            if (!Menu.isQuit)
            {
                // Every main button needs !SettingBool && MenuBool, so both the settings panel and
                // the help overlay disable them. At 1920x1080 this button sits at (90.2, 712.8)
                // and is 403.2 by 48.6.
                if (!this.SettingBool && this.MenuBool && GUI.Button(new Rect(this.SW * 0.047f, this.SH * 0.66f, this.SW * 0.21f, this.SH * 0.045f), this.sett, this.mySkin.customStyles[2]))
                {
                    this.SettingBool = true;
                    if (PlayerPrefs.GetString("SoundOn") == "True")
                        this.audio.PlayOneShot(this.buttonClick, 2f);
                }
                if (!this.SettingBool && this.MenuBool && GUI.Button(new Rect(this.SW * 0.051f, this.SH * 0.8f, this.SW * 0.21f, this.SH * 0.045f), this.helpBtn, this.mySkin.customStyles[14]))
                {
                    // Clearing MenuBool hides every main button while the overlay is visible.
                    this.HelpTextureBool = true;
                    this.MenuBool = false;
                    if (PlayerPrefs.GetString("SoundOn") == "True")
                        this.audio.PlayOneShot(this.buttonClick, 2f);
                }
                if (!this.SettingBool && this.MenuBool && GUI.Button(new Rect(this.SW * 0.05f, this.SH * 0.59f, this.SW * 0.21f, this.SH * 0.045f), this.missionBtn, this.mySkin.customStyles[1]))
                {
                    if (PlayerPrefs.GetString("SoundOn") == "True")
                        this.audio.PlayOneShot(this.buttonClick, 2f);
                    this.playbool = true;
                }
                if (!this.SettingBool && this.MenuBool && GUI.Button(new Rect(this.SW * 0.047f, this.SH * 0.73f, this.SW * 0.21f, this.SH * 0.045f), this.texApp, this.mySkin.customStyles[4]))
                {
                    if (PlayerPrefs.GetString("SoundOn") == "True")
                        this.audio.PlayOneShot(this.buttonClick, 2f);
                    // The link is skipped only in the Windows editor; other editors and all builds
                    // open it.
                    if (Application.platform != RuntimePlatform.WindowsEditor)
                        Application.OpenURL("https://play.google.com/store/search?q=examplegamestudio&hl=en");
                }
                if (!this.SettingBool && this.MenuBool && GUI.Button(new Rect(this.SW * 0.047f, this.SH * 0.87f, this.SW * 0.21f, this.SH * 0.045f), this.texShare, this.mySkin.customStyles[3]))
                {
                    if (PlayerPrefs.GetString("SoundOn") == "True")
                        this.audio.PlayOneShot(this.buttonClick, 2f);
                    if (Application.platform != RuntimePlatform.WindowsEditor)
                        Application.OpenURL("https://www.facebook.com/sharer/sharer.php?u=https://play.google.com/store/apps/details?id=com.examplegamestudio.heavy.turrets.gunners");
                }
                // Drawn after the buttons, so the overlay sits above everything else on this
                // screen.
                if (this.HelpTextureBool)
                {
                    GUI.DrawTexture(new Rect(this.SW * 0.01f, this.SH * 0.02f, this.SW * 0.97f, this.SH * 0.95f), this.HelpOverlayTexture);
                    // Any key, mouse press or tap closes the overlay and brings the buttons back.
                    if (Input.anyKeyDown)
                    {
                        this.HelpTextureBool = false;
                        this.MenuBool = true;
                        if (PlayerPrefs.GetString("SoundOn") == "True")
                            this.audio.PlayOneShot(this.buttonClick, 2f);
                    }
                }
                // Each setting shows one of two buttons depending on the stored value, and a click
                // writes the opposite value. Only Close plays a click sound.
                if (this.SettingBool)
                {
                    GUI.DrawTexture(new Rect(this.SW * 0f, this.SH * 0f, this.SW * 1f, this.SH * 1f), this.SettingBackground);
                    GUI.DrawTexture(new Rect(-this.SW * 0.0125f, this.SH * 0.42f, this.SW * 0.373f, this.SH * 0.6f), this.SettingBG);
                    if (PlayerPrefs.GetString("MusicOn") == "True")
                    {
                        if (GUI.Button(new Rect(this.SW * 0.051f, this.SH * 0.59f, this.SW * 0.21f, this.SH * 0.045f), this.musicOnText, this.mySkin.customStyles[5]))
                        {
                            PlayerPrefs.SetString("MusicOn", "False");
                            PlayerPrefs.Save();
                        }
                    }
                    else if (GUI.Button(new Rect(this.SW * 0.051f, this.SH * 0.59f, this.SW * 0.21f, this.SH * 0.045f), this.musicOffText, this.mySkin.customStyles[6]))
                    {
                        PlayerPrefs.SetString("MusicOn", "True");
                        PlayerPrefs.Save();
                    }
                    if (PlayerPrefs.GetString("SoundOn") == "True")
                    {
                        if (GUI.Button(new Rect(this.SW * 0.051f, this.SH * 0.66f, this.SW * 0.21f, this.SH * 0.045f), this.texSoundOn, this.mySkin.customStyles[12]))
                        {
                            PlayerPrefs.SetString("SoundOn", "False");
                            PlayerPrefs.Save();
                        }
                    }
                    else if (GUI.Button(new Rect(this.SW * 0.051f, this.SH * 0.66f, this.SW * 0.21f, this.SH * 0.045f), this.texSoundOff, this.mySkin.customStyles[13]))
                    {
                        PlayerPrefs.SetString("SoundOn", "True");
                        PlayerPrefs.Save();
                    }
                    if (GUI.Button(new Rect(this.SW * 0.051f, this.SH * 0.73f, this.SW * 0.21f, this.SH * 0.045f), this.Close_Btn, this.mySkin.customStyles[15]))
                    {
                        this.SettingBool = false;
                        if (PlayerPrefs.GetString("SoundOn") == "True")
                            this.audio.PlayOneShot(this.buttonClick, 2f);
                    }
                }
            }
            else
            {
                // Both quit-dialog buttons have empty labels, so their look comes only from custom
                // styles 16 and 17.
                GUI.DrawTexture(new Rect(this.SW * 0f, this.SH * 0f, this.SW * 1f, this.SH * 1f), this.SettingBackground);
                GUI.DrawTexture(new Rect(-this.SW * 0.0125f, this.SH * 0.42f, this.SW * 0.373f, this.SH * 0.6f), this.texQuit);
                if (GUI.Button(new Rect(this.SW * 0.051f, this.SH * 0.59f, this.SW * 0.22f, this.SH * 0.045f), string.Empty, this.mySkin.customStyles[16]))
                    Application.Quit();
                if (GUI.Button(new Rect(this.SW * 0.054f, this.SH * 0.66f, this.SW * 0.22f, this.SH * 0.045f), string.Empty, this.mySkin.customStyles[17]))
                    Menu.isQuit = false;
            }
        }
        if (this.playbool)
        {
            GUI.DrawTexture(new Rect(this.SW * 0f, this.SH * 0f, this.SW * 1f, this.SH * 1f), this.LevelsBackground);
            // The three level buttons load the current scene index plus 1, 2 or 3; with the menu
            // at index 0 they load scenes 1, 2 and 3. The first level is always open.
            if (GUI.Button(new Rect(this.SW * 0.175f, this.SH * 0.345f, this.SW * 0.19f, this.SH * 0.04f), string.Empty, this.mySkin.customStyles[18]))
            {
                if (PlayerPrefs.GetString("SoundOn") == "True")
                    this.audio.PlayOneShot(this.buttonClick, 2f);
                // StartCoroutine runs Load up to its first yield at once, so the activity
                // indicator is already showing when LoadLevel is called.
                this.StartCoroutine(this.Load());
                // Set before loading so the next scene can read it.
                PlayerPrefs.SetInt("destroy_b", 1);
                Application.LoadLevel(Application.loadedLevel + 1);
            }
            if (this.buttonbool && GUI.Button(new Rect(this.SW * 0.175f, this.SH * 0.413f, this.SW * 0.19f, this.SH * 0.04f), string.Empty, this.mySkin.customStyles[19]))
            {
                if (PlayerPrefs.GetString("SoundOn") == "True")
                    this.audio.PlayOneShot(this.buttonClick, 2f);
                // Level 2 opens only when "Level1Cleared" holds exactly "True"; otherwise the
                // button is hidden and the lock flicker starts.
                if (PlayerPrefs.GetString("Level1Cleared") == "True")
                {
                    this.StartCoroutine(this.Load());
                    PlayerPrefs.SetInt("destroy_b", 1);
                    Application.LoadLevel(Application.loadedLevel + 2);
                }
                else
                {
                    this.buttonbool = false;
                    this.blink = true;
                }
            }
            if (this.buttonbool1 && GUI.Button(new Rect(this.SW * 0.175f, this.SH * 0.481f, this.SW * 0.19f, this.SH * 0.04f), string.Empty, this.mySkin.customStyles[20]))
            {
                if (PlayerPrefs.GetString("SoundOn") == "True")
                    this.audio.PlayOneShot(this.buttonClick, 2f);
                if (PlayerPrefs.GetString("Level2Cleared") == "True")
                {
                    this.StartCoroutine(this.Load());
                    PlayerPrefs.SetInt("destroy_b", 1);
                    Application.LoadLevel(Application.loadedLevel + 3);
                }
                else
                {
                    this.buttonbool1 = false;
                    this.blink1 = true;
                }
            }
            // Back returns to the main screen on the next pass.
            if (GUI.Button(new Rect(this.SW * 0.175f, this.SH * 0.549f, this.SW * 0.19f, this.SH * 0.04f), string.Empty, this.mySkin.customStyles[21]))
            {
                if (PlayerPrefs.GetString("SoundOn") == "True")
                    this.audio.PlayOneShot(this.buttonClick, 2f);
                this.playbool = false;
            }
            // time grows by deltaTime on each pass. When it passes 10 it is reset to 0, the button
            // is restored and the flicker stops.
            if (this.blink)
            {
                this.time += Time.deltaTime;
                if (this.time <= 10f)
                {
                    Debug.Log("time is " + this.time);
                    // The lock is drawn only on frames whose count is a multiple of 10, which
                    // makes it flash; at 60 frames per second that is about six one-frame flashes
                    // a second.
                    if (Time.frameCount % 10 == 0)
                        GUI.DrawTexture(new Rect(this.SW * 0.175f, this.SH * 0.413f, this.SW * 0.19f, this.SH * 0.04f), this.locked);
                }
                else
                {
                    this.time = 0f;
                    this.buttonbool = true;
                    this.blink = false;
                }
            }
            // Does the same for the level-3 button, using time1, buttonbool1 and Level2Cleared.
            if (this.blink1)
            {
                this.time1 += Time.deltaTime;
                if (this.time1 <= 10f)
                {
                    if (Time.frameCount % 10 == 0)
                        GUI.DrawTexture(new Rect(this.SW * 0.175f, this.SH * 0.48f, this.SW * 0.19f, this.SH * 0.04f), this.locked);
                }
                else
                {
                    this.time1 = 0f;
                    this.buttonbool1 = true;
                    this.blink1 = false;
                }
            }
        }
    }

    /// <summary>
    /// Starts the large activity indicator of the mobile platform, then waits zero seconds and
    /// ends.
    /// </summary>
    public virtual IEnumerator Load()
    {
        Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
        Handheld.StartActivityIndicator();
        yield return new WaitForSeconds(0f);
    }
}
