// Stand-in for the Unity engine (not Unity's code): the object model that src/ uses, objects,
// game objects and components, written from its callers. The frame loop is in Host.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            if (!a || !b) return !a && !b;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return o is Object other && this == other; }
        public override int GetHashCode() { return base.GetHashCode(); }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t) { if (obj) Host.destroys.Add((obj, Time.time + t)); }

        // Copies a game object and its components' field values into the scene; fields that point
        // at the original or its components point at the copy's.
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // Only a GameObject can be cloned in this stub, and any other original throws
            // InvalidCastException, while Unity's Instantiate also clones components and other
            // objects.
            GameObject source = (GameObject)original, copy = new GameObject(source.name + "(Clone)") { tag = source.tag };
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance) { { source, copy } };
            foreach (Component c in source.components)
                map[c] = copy.AddComponent(c.GetType());
            foreach (Component c in source.components)
                for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                    if (t != typeof(MonoBehaviour))
                        foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        {
                            object v = f.GetValue(c);
                            f.SetValue(map[c], v != null && map.ContainsKey(v) ? map[v] : v);
                        }
            Host.Log("instantiate " + copy.name);
            return copy;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Host.scene.Add(this);
        }

        public static GameObject Find(string name) { return Host.scene.Find(o => o && o.name == name); }

        public Component GetComponent(Type type) { return components.Find(c => type.IsInstanceOfType(c)); }
        public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

        // The host's: builds a scene's objects.
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public Animation animation { get { return GetComponent<Animation>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }
        public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        internal virtual void Step(float deltaTime) { }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public static void print(object message) { Debug.Log(message); }

        // Runs to the first yield at once; the rest runs in later frames (Host.cs).
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine { owner = this, routine = routine };
            c.Resume();
            return c;
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float resumeAt;

        internal void Resume()
        {
            Host.coroutines.Remove(this);
            if (!routine.MoveNext()) return;
            // Every yielded value except WaitForSeconds, including a Coroutine, sets no delay
            // here, whereas Unity waits for a yielded coroutine to finish.
            resumeAt = Time.time + (routine.Current is WaitForSeconds w ? w.seconds : 0f);
            Host.coroutines.Add(this);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        /// <summary>
        /// The type is ignored in this stub, unlike Unity, which adds the required component when
        /// the attributed one is added.
        /// </summary>
        public RequireComponent(Type type) { }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Quaternion localRotation { get { return rotation; } set { rotation = value; } }

        public Vector3 forward
        {
            get { return rotation * Vector3.forward; }
            set { if (value.x != 0 || value.y != 0 || value.z != 0) rotation = Quaternion.LookRotation(value); }
        }

        public void Translate(float x, float y, float z) { position = position + rotation * new Vector3(x, y, z); }
        public void Rotate(float x, float y, float z) { rotation = rotation * Quaternion.Euler(x, y, z); }
    }

    // A sphere around the object's position.
    public class Collider : Component
    {
        public bool enabled = true;
        public float radius = 1f;
    }

    [Flags]
    public enum RigidbodyConstraints { FreezePosition = 14, FreezeRotationZ = 64, FreezeRotation = 112 }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public RigidbodyConstraints constraints;
        public bool freezeRotation;

        /// <summary>
        /// No gravity or collisions are applied, and freezing any one position axis stops movement
        /// on all three, while Unity freezes axes separately.
        /// </summary>
        internal override void Step(float deltaTime)
        {
            if ((constraints & RigidbodyConstraints.FreezePosition) == 0)
                transform.position = transform.position + velocity * deltaTime;
        }
    }

    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        private Vector3? destination;

        /// <summary>
        /// Always returns true and later moves in a straight line at constant speed, unlike Unity's
        /// agent, which follows the navigation mesh.
        /// </summary>
        public bool SetDestination(Vector3 target) { destination = target; return true; }

        internal override void Step(float deltaTime)
        {
            if (!enabled || destination == null) return;
            Vector3 way = destination.Value - transform.position;
            float step = speed * deltaTime;
            transform.position = Vector3.Distance(destination.Value, transform.position) <= step
                ? destination.Value : transform.position + Vector3.Normalize(way) * step;
        }
    }
}
