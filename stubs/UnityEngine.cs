// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement,
// UnityEngine.EventSystems): only the members that the game's scripts call, doing their work
// plainly. Engine, at the end, is the host's side: the frames, the scene builders and a fresh start.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // As in the engine, a destroyed object counts as null.
        public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || (!a && !b);
        public static bool operator !=(Object a, Object b) => !(a == b);

        public static void Destroy(GameObject obj) => Engine.Destroy(obj);
        public static void DontDestroyOnLoad(Component target) => target.gameObject.kept = true;
    }

    public class GameObject : Object
    {
        public Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public GameObject gameObject => this;
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// The component is woken at the next frame, not here. A RectTransform takes the plain
        /// Transform's place, so add it before any parent or child is set.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            // Unity calls Awake, and OnEnable on an active object, inside AddComponent; here both
            // wait for the next frame's Wake.
            var component = new T { gameObject = this, name = name };
            if (component is Transform t)
            {
                components.Remove(transform);
                transform = t;
            }
            components.Add(component);
            if (component is MonoBehaviour b)
                Engine.behaviours.Add(b);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            if (was != activeInHierarchy)
                Engine.Wake(this);
        }

        /// <summary>
        /// A method that no behaviour has is skipped silently here. Unity's SendMessage with one
        /// argument logs an error when no receiver is found.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (var b in components.OfType<MonoBehaviour>().ToArray())
                Engine.Call(b, methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// Here this is a plain field: turning it off calls no OnDisable, unlike Unity, which does.
        /// Frame only skips the behaviour for Start and Update.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool woken, live, started;

        public void StartCoroutine(IEnumerator routine)
        {
            var r = new Engine.Routine { owner = this, it = routine };
            Engine.routines.Add(r);
            Engine.Step(r);
        }

        public void Invoke(string methodName, float time) =>
            Engine.routines.Add(new Engine.Routine { owner = this, method = methodName, due = Time.time + time, frame = Engine.frame });

        public static void print(object message) => Debug.Log(message);
    }

    public class Transform : Component
    {
        Transform mParent;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get => mParent;
            set
            {
                mParent?.children.Remove(this);
                mParent = value;
                value?.children.Add(this);
            }
        }

        public Vector3 position
        {
            // Only the parents' positions add up here; Unity's Transform also applies each
            // parent's rotation and scale.
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        /// <summary>
        /// This only subtracts the position; Unity also undoes the transform's rotation and scale.
        /// </summary>
        public Vector3 InverseTransformPoint(Vector3 point) => point - position;
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition
        {
            // Here this is simply local x and y; Unity measures anchoredPosition from the anchors'
            // reference point.
            get => localPosition;
            set => localPosition = value;
        }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public override string ToString() => $"({x:0.##}, {y:0.##})";
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
    }

    public static class Mathf
    {
        public static int CeilToInt(float f) => (int)Math.Ceiling(f);
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>
    /// A plain in-memory key store.
    /// </summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static int GetInt(string key, int defaultValue) => values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static string GetString(string key, string defaultValue) => values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static void SetString(string key, string value) => values[key] = value;
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void DeleteAll() => values.Clear();
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public void Play() => PlayOneShot(clip);
        /// <summary>
        /// The sound is only printed by name; nothing plays, and the source's volume is not used.
        /// </summary>
        public void PlayOneShot(AudioClip clip) => Debug.Log("Sound: " + clip?.name + (AudioListener.volume == 0 ? " (muted)" : ""));
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class Material
    {
        public Vector2 mainTextureOffset;
        // The scripts only move "_MainTex".
        public void SetTextureOffset(string propertyName, Vector2 offset) => mainTextureOffset = offset;
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    /// <summary>
    /// No physics runs here. Unlike Unity, overlapping colliders send no trigger messages, so
    /// OnTriggerEnter and OnTriggerExit come only through SendMessage.
    /// </summary>
    public class Collider : Component { }

    public class Rigidbody : Component
    {
        public bool isKinematic;
    }

    public class Sprite : Object { }

    public class Canvas
    {
        // Layout here is always current.
        public static void ForceUpdateCanvases() { }
    }

    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public class SpaceAttribute : Attribute { public SpaceAttribute(float height) { } }
    public class SerializeField : Attribute { }

    /// <summary>
    /// The host's side: it registers a builder for each scene name, runs the frames and starts
    /// afresh. A frame wakes what is pending, starts, updates, resumes the due coroutines and
    /// Invokes, then carries out a scene load.
    /// </summary>
    public static class Engine
    {
        public const float FrameTime = 1f / 30;
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        public static string SceneName { get; private set; }

        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator it;
            public string method;
            public float due;
            public int frame;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static string pendingScene;
        internal static int frame;

        public static IEnumerable<GameObject> Objects => objects.ToArray();

        /// <summary>
        /// A scene load, a coroutine or Invoke, or a behaviour not yet started is pending.
        /// </summary>
        public static bool Busy => pendingScene != null || routines.Count > 0 || behaviours.Any(b => !b.started && b.gameObject.activeInHierarchy);

        /// <summary>
        /// Runs frames for the given seconds of play, and on until nothing is pending.
        /// </summary>
        public static void Run(float seconds = 0)
        {
            float until = Time.time + seconds;
            int last = frame + (int)((seconds + 60) / FrameTime);
            do Frame(); while ((Busy || Time.time < until) && frame < last);
        }

        public static void Frame()
        {
            frame++;
            // Time moves exactly 1/30 s a frame, unlike Unity's measured frame times.
            Time.time = frame * FrameTime;
            Time.deltaTime = FrameTime;
            Wake(null);
            foreach (var b in behaviours.ToArray())
                if (b.live && b.enabled && !b.started)
                {
                    b.started = true;
                    Call(b, "Start");
                }
            foreach (var b in behaviours.ToArray())
                if (b.live && b.enabled)
                    Call(b, "Update");
            foreach (var r in routines.ToArray())
            {
                if (!r.owner || !r.owner.gameObject.activeInHierarchy)
                    routines.Remove(r);
                else if (frame > r.frame && Time.time >= r.due - 0.0001f)
                {
                    if (r.it != null)
                        Step(r);
                    else if (routines.Remove(r))
                        Call(r.owner, r.method);
                }
            }
            if (pendingScene != null)
            {
                SceneName = pendingScene;
                pendingScene = null;
                foreach (var go in objects.ToArray())
                    if (go && go.transform.parent == null && !go.kept)
                        Destroy(go);
                Scenes[SceneName]();
            }
        }

        /// <summary>
        /// A fresh start: every object gone, no routine, no saved key, time at 0.
        /// </summary>
        public static void Reset()
        {
            foreach (var go in objects.ToArray())
                if (go.transform.parent == null)
                    Destroy(go);
            routines.Clear();
            pendingScene = null;
            frame = 0;
            Time.time = 0;
            PlayerPrefs.DeleteAll();
        }

        internal static void Step(Routine r)
        {
            if (!r.it.MoveNext())
            {
                routines.Remove(r);
                return;
            }
            r.due = Time.time + ((r.it.Current as WaitForSeconds)?.seconds ?? 0);
            r.frame = frame;
        }

        internal static void Call(MonoBehaviour b, string method, params object[] args)
        {
            var m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            m?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : args, null);
        }

        /// <summary>
        /// Awake (once) and OnEnable for each behaviour that has come to be active, OnDisable for
        /// each that has stopped being so, in creation order; only below root, when one is given.
        /// </summary>
        internal static void Wake(GameObject root)
        {
            foreach (var b in behaviours.ToArray())
            {
                if (!b || (root != null && !Below(b.transform, root.transform)))
                    continue;
                if (b.gameObject.activeInHierarchy && !b.live)
                {
                    if (!b.woken)
                    {
                        b.woken = true;
                        Call(b, "Awake");
                    }
                    if (!b || !b.gameObject.activeInHierarchy || b.live)
                        continue;
                    b.live = true;
                    Call(b, "OnEnable");
                }
                else if (!b.gameObject.activeInHierarchy && b.live)
                {
                    b.live = false;
                    Call(b, "OnDisable");
                }
            }
        }

        static bool Below(Transform t, Transform root)
        {
            for (; t != null; t = t.parent)
                if (ReferenceEquals(t, root))
                    return true;
            return false;
        }

        internal static void Destroy(GameObject go)
        {
            if (!go)
                return;
            foreach (var child in go.transform.children.ToArray())
                Destroy(child.gameObject);
            foreach (var b in go.components.OfType<MonoBehaviour>())
                if (b.live)
                {
                    b.live = false;
                    Call(b, "OnDisable");
                }
            foreach (var c in go.components)
                c.destroyed = true;
            go.destroyed = true;
            go.transform.parent = null;
            objects.Remove(go);
            behaviours.RemoveAll(b => b.destroyed);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Takes effect at the end of the frame.
        public static void LoadScene(string sceneName) => Engine.pendingScene = sceneName;
    }
}

namespace UnityEngine.EventSystems
{
    // Present so that the namespace the scripts name exists; they call nothing in it.
    public class EventSystem { }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class ScrollRect : Behaviour
    {
        public RectTransform content;
    }
}
