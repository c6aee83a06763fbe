// Stand-in for the Unity engine (not Unity's code): the host's side of it, the scene table, the
// frame loop, the input that a frame brings and the output that it prints.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        public static float step = 0.02f;
        public static TextWriter output = Console.Out;
        public static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        public static readonly List<GameObject> scene = new List<GameObject>();
        public static bool quit;
        internal static readonly List<(Object obj, float at)> destroys = new List<(Object, float)>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static int pendingLevel = -1;
        private static string lastLine;
        private static int repeats;

        // A line that repeats the one before is counted, not printed again.
        public static void Log(string line)
        {
            if (line == lastLine) { repeats++; return; }
            Flush();
            output.WriteLine(line);
            lastLine = line;
        }

        public static void Flush()
        {
            if (repeats > 0) output.WriteLine("  (" + repeats + " more)");
            repeats = 0;
            lastLine = null;
        }

        // Keeps a game object out of the scene, as a prefab.
        public static GameObject Prefab(GameObject o) { scene.Remove(o); return o; }

        public static void Load(int index)
        {
            foreach (GameObject o in scene.ToArray()) Remove(o, false);
            destroys.Clear();
            coroutines.Clear();
            GUI.drawn.Clear();
            Application.loadedLevel = index;
            Log("scene " + index + " loaded");
            scenes[index]();
        }

        public static void Frame()
        {
            Time.deltaTime = step * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.frameCount++;
            GameObject[] objects = scene.ToArray();
            foreach (MonoBehaviour b in Behaviours(objects).Where(b => !b.started).ToArray())
            {
                b.started = true;
                Call(b, "Start");
            }
            foreach (MonoBehaviour b in Behaviours(objects)) Call(b, "Update");
            foreach (Component c in objects.Where(o => o).SelectMany(o => o.components).ToArray()) c.Step(Time.deltaTime);
            foreach (Coroutine c in coroutines.ToArray())
                if (!c.owner) coroutines.Remove(c);
                else if (c.resumeAt <= Time.time) c.Resume();
            GUI.drawn.Clear();
            foreach (MonoBehaviour b in Behaviours(objects)) Call(b, "OnGUI");
            foreach (var d in destroys.Where(d => d.at <= Time.time).ToArray())
            {
                destroys.Remove(d);
                Remove(d.obj, true);
            }
            Input.key = null;
            Input.anyKeyDown = Input.mouseButton = false;
            Input.mouseX = Input.mouseY = 0;
            Input.touches = new Touch[0];
            Input.click = null;
            if (pendingLevel >= 0) Load(pendingLevel);
            pendingLevel = -1;
        }

        // Pressed in one frame; a second frame shows what the key did.
        public static void Key(KeyCode key)
        {
            Input.key = key;
            Input.anyKeyDown = true;
            Frame();
            Frame();
        }

        // Pressed in one frame, released in the next, where a button under the point takes it;
        // a third frame shows what the tap did.
        public static void Tap(float x, float y)
        {
            Input.mousePosition = new Vector3(x, Screen.height - y, 0);
            Input.anyKeyDown = Input.mouseButton = true;
            Frame();
            Input.click = new Vector2(x, y);
            Frame();
            Frame();
        }

        // A touch that moves by dx, dy at x, y (origin bottom left); in the Windows editor, the
        // mouse with its first button held.
        public static void Drag(float x, float y, float dx, float dy)
        {
            Input.mousePosition = new Vector3(x, y, 0);
            if (Application.platform == RuntimePlatform.WindowsEditor)
            {
                Input.mouseButton = true;
                Input.mouseX = dx;
                Input.mouseY = dy;
            }
            else
                Input.touches = new[] { new Touch { position = new Vector2(x, y), deltaPosition = new Vector2(dx, dy) } };
            Frame();
        }

        private static IEnumerable<MonoBehaviour> Behaviours(GameObject[] objects)
        {
            foreach (GameObject o in objects)
                foreach (Component c in o.components.ToArray())
                    if (o && c is MonoBehaviour b && b && b.enabled)
                        yield return b;
        }

        private static void Call(MonoBehaviour b, string method)
        {
            MethodInfo m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (m != null && (method == "Start" || b.started))
                try { m.Invoke(b, null); }
                catch (TargetInvocationException e) { Log("exception in " + b.GetType().Name + "." + method + ": " + e.InnerException); }
        }

        private static void Remove(Object obj, bool say)
        {
            if (!obj) return;
            obj.destroyed = true;
            if (obj is GameObject o)
            {
                o.components.ForEach(c => c.destroyed = true);
                scene.Remove(o);
            }
            if (say) Log("destroyed " + obj.name);
        }
    }
}
