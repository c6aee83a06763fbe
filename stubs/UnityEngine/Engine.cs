// Stand-in for the Unity engine (not Unity's code): time, input, immediate-mode GUI, sound,
// animation, saved settings and the application, as much as src/ uses. Sounds, clips, screens,
// addresses and logs are printed through Host.Log, so a run can read what happened.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float timeScale = 1f;
    }

    public static class Screen
    {
        // Set by the host before a scene is built.
        public static int width = 1280, height = 720;
    }

    public enum KeyCode { Space = 32, Escape = 27 }

    public struct Touch
    {
        public Vector2 position, deltaPosition;
    }

    // Fed by the host for one frame at a time (Host.cs).
    public static class Input
    {
        internal static KeyCode? key;
        internal static bool mouseButton;
        internal static float mouseX, mouseY;
        internal static Touch[] touches = new Touch[0];
        internal static Vector2? click;

        public static bool anyKeyDown { get; internal set; }
        public static Vector3 mousePosition { get; internal set; }
        public static int touchCount { get { return touches.Length; } }
        public static Touch GetTouch(int index) { return touches[index]; }
        /// <summary>
        /// Only the one key that the host set for this frame can be down here; Unity reports every
        /// key pressed in the frame.
        /// </summary>
        public static bool GetKeyDown(KeyCode key) { return Input.key == key; }
        /// <summary>
        /// Only button 0 is ever held here, while Unity also reports buttons 1 and 2.
        /// </summary>
        public static bool GetMouseButton(int button) { return button == 0 && mouseButton; }
        public static float GetAxis(string axisName) { return axisName == "Mouse X" ? mouseX : axisName == "Mouse Y" ? mouseY : 0f; }
    }

    public class Texture : Object { }

    public class Texture2D : Texture { }

    public class AudioClip : Object { }

    public class GUIStyle
    {
        public string name;
        public int fontSize;
    }

    public class GUISkin : Object
    {
        public GUIStyle[] customStyles;
    }

    // Each call is recorded, so the host can show what a frame drew. A button returns true for
    // the click of this frame when its rect holds the point; the click is then used up.
    public static class GUI
    {
        public static GUISkin skin;
        public static readonly List<string> drawn = new List<string>();

        public static void DrawTexture(Rect position, Texture image) { drawn.Add("texture " + Name(image) + " at " + position); }
        public static void Label(Rect position, string text, GUIStyle style) { drawn.Add("label \"" + text + "\" " + style.name + " at " + position); }
        public static bool Button(Rect position, Texture image, GUIStyle style) { return Button(position, image ? image.name : "", style); }

        public static bool Button(Rect position, string text, GUIStyle style)
        {
            drawn.Add("button " + style.name + (text != "" ? " \"" + text + "\"" : "") + " at " + position);
            if (Input.click == null || !position.Contains(Input.click.Value)) return false;
            Input.click = null;
            return true;
        }

        private static string Name(Object o) { return o ? o.name : "(none)"; }
    }

    public static class AudioListener
    {
        public static float volume = 1f;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        private bool muted, playing;

        public bool mute
        {
            get { return muted; }
            set { if (muted != value && playing) Host.Log("sound " + clip.name + (value ? " muted" : " unmuted")); muted = value; }
        }

        public void Play() { playing = true; Say(clip); }
        /// <summary>
        /// volumeScale is ignored here; Unity scales the clip's volume by it.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale) { Say(clip); }

        private void Say(AudioClip sound)
        {
            Host.Log("sound " + (sound ? sound.name : "(none)") + (enabled && !muted && AudioListener.volume > 0 ? "" : " (silent)"));
        }
    }

    public enum WrapMode { Default = 0, ClampForever = 8 }

    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

    public class AnimationState
    {
        public int layer;
        public WrapMode wrapMode;
        public float speed = 1f;
    }

    public class Animation : Behaviour
    {
        private readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        private readonly List<AnimationState> playing = new List<AnimationState>();

        public AnimationState this[string name] { get { return states.TryGetValue(name, out AnimationState state) ? state : null; } }

        // The host's: gives the object a clip.
        public void AddClip(string name) { states[name] = new AnimationState(); }

        public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }

        public bool Play(string animation, PlayMode mode)
        {
            AnimationState state = this[animation];
            if (state == null) return false;
            if (playing.Contains(state)) return true;
            playing.RemoveAll(s => mode == PlayMode.StopAll || s.layer == state.layer);
            playing.Add(state);
            Host.Log(string.Format(CultureInfo.InvariantCulture, "{0} plays {1} (layer {2}, {3}, speed {4})", gameObject.name, animation, state.layer, state.wrapMode, state.speed));
            return true;
        }
    }

    // Kept in a file (path), which Save writes and the next start reads.
    public static class PlayerPrefs
    {
        /// <summary>
        /// This stub keeps prefs in a text file, while Unity uses platform storage, such as the
        /// registry on Windows.
        /// </summary>
        public static string path = "PlayerPrefs.txt";
        private static Dictionary<string, object> values;

        // The host's: reads the file anew.
        public static void Load()
        {
            values = new Dictionary<string, object>();
            if (File.Exists(path))
                foreach (string[] p in File.ReadAllLines(path).Select(line => line.Split('\t', 3)))
                    values[p[0]] = p[1] == "Int32" ? int.Parse(p[2], CultureInfo.InvariantCulture)
                        : p[1] == "Single" ? float.Parse(p[2], CultureInfo.InvariantCulture) : (object)p[2];
        }

        public static void Save()
        {
            File.WriteAllLines(path, values.Select(v => v.Key + "\t" + v.Value.GetType().Name + "\t" + Convert.ToString(v.Value, CultureInfo.InvariantCulture)));
        }

        public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0f) { return values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value; }
    }

    public enum RuntimePlatform { WindowsEditor = 7, Android = 11 }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.Android;
        public static int loadedLevel { get; internal set; }

        // The scene is replaced at the end of the frame.
        public static void LoadLevel(int index) { Host.pendingLevel = index; }
        /// <summary>
        /// This stub only prints the address, while Unity opens it in the browser.
        /// </summary>
        public static void OpenURL(string url) { Host.Log("open " + url); }
        /// <summary>
        /// This stub ends the run on every platform; Unity ignores Quit in the editor.
        /// </summary>
        public static void Quit() { Host.Log("quit"); Host.quit = true; }
    }

    public static class Debug
    {
        public static void Log(object message) { Host.Log(message == null ? "Null" : message.ToString()); }
        /// <summary>
        /// These draw nothing here; Unity draws the lines in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public enum AndroidActivityIndicatorStyle { Large = 0 }

    public static class Handheld
    {
        public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) { }
        public static void StartActivityIndicator() { Host.Log("activity indicator started"); }
    }
}
