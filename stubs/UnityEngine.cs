// Stand-in for the Unity engine (UnityEngine and its UI, Audio, SceneManagement and SocialPlatforms
// namespaces): only the members that the scripts, start/ and tests/ call. Nothing is drawn or heard;
// Loop (Loop.cs) runs the frames that Unity's player loop would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string mName;

        public virtual string name { get => mName; set => mName = value; }

        internal virtual bool Alive => !destroyed;

        /// <summary>
        /// False for null and for destroyed objects, as Unity's is.
        /// </summary>
        public static implicit operator bool(Object o) => o != null && o.Alive;

        /// <summary>
        /// Clones the GameObject with its components (field copies) and children, and returns the
        /// clone's matching component.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject source = (original as Component).gameObject;
            GameObject clone = Loop.Clone(source, null);
            Loop.Sync();
            return (T)(Object)clone.components[source.components.IndexOf(original as Component)];
        }

        public static void Destroy(Object o)
        {
            // Marks the object dead at once, so it fails bool checks straight away; Unity delays
            // the actual destruction until after the current Update loop.
            o.destroyed = true;
            Loop.Sync();
        }

        public static void DontDestroyOnLoad(Object o)
        {
            (o as GameObject ?? ((Component)o).gameObject).keep = true;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool keep;
        internal bool mActive = true;
        public string tag = "Untagged";
        public int layer;
        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Loop.Objects.Add(this);
        }

        // A child dies with its parent.
        internal override bool Alive => !destroyed && (transform.parent == null || transform.parent.gameObject.Alive);

        public bool activeSelf => mActive;

        public bool activeInHierarchy => mActive && Alive && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            mActive = value;
            Loop.Sync();
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// Public array fields start empty rather than null, as Unity's serialised fields do.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this };
            foreach (var f in typeof(T).GetFields())
                if (f.FieldType.IsArray && f.GetValue(c) == null)
                    f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
            components.Add(c);
            Loop.Components.Add(c);
            Loop.Sync();
            return c;
        }

        /// <summary>
        /// An unknown tag just yields an empty array here, whereas Unity throws for a tag that is
        /// not defined.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) => Loop.Objects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();

        public void SendMessage(string methodName, object value = null)
        {
            foreach (var c in components.ToArray())
                Loop.Call(c, methodName, value);
        }
    }

    public class Component : Object
    {
        internal int awake;
        internal bool on, started;

        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public override string name { get => gameObject.name; set => gameObject.name = value; }

        internal override bool Alive => !destroyed && gameObject.Alive;

        // Active (and enabled, for a Behaviour): Update runs and OnEnable has been called.
        internal virtual bool On => gameObject.activeInHierarchy;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal Component CloneTo(GameObject go)
        {
            var c = (Component)MemberwiseClone();
            c.gameObject = go;
            c.awake = 0;
            c.on = c.started = false;
            return c;
        }
    }

    public class Behaviour : Component
    {
        bool mEnabled = true;

        public bool enabled { get => mEnabled; set { mEnabled = value; Loop.Sync(); } }

        internal override bool On => mEnabled && base.On;
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// Calls the method by name after the given seconds of scaled time, even if the object is
        /// deactivated meanwhile, but not once it is destroyed.
        /// </summary>
        public void Invoke(string methodName, float time) => Loop.Invokes.Add((this, methodName, Loop.Clock + time));

        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
                Loop.Routines.Add((this, routine));
        }
    }

    /// <summary>
    /// Positions are world positions; a parent carries only activity.
    /// </summary>
    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 eulerAngles;

        public Transform parent { get; private set; }

        // The facing on the ground, from the turn about y.
        public Vector3 forward => new Vector3((float)Math.Sin(eulerAngles.y * Math.PI / 180), 0, (float)Math.Cos(eulerAngles.y * Math.PI / 180));

        public void Rotate(Vector3 eulers) => eulerAngles += eulers;

        /// <summary>
        /// worldPositionStays is ignored and no position changes here; in Unity, false keeps the
        /// local position, so the world position moves with the new parent.
        /// </summary>
        public void SetParent(Transform p, bool worldPositionStays)
        {
            parent = p;
            Loop.Sync();
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 forward => new Vector3(0, 0, 1);

        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);

        public Vector3 normalized => magnitude > 0 ? this * (1 / magnitude) : this;

        public float this[int i] => i == 0 ? x : i == 1 ? y : z;

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction;
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);

        public static float Min(float a, float b) => Math.Min(a, b);
    }

    public static class Random
    {
        static System.Random sRandom = new System.Random();

        public static void InitState(int seed) => sRandom = new System.Random(seed);

        public static int Range(int min, int max) => sRandom.Next(min, max);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Time
    {
        public static float timeScale = 1;

        /// <summary>
        /// Every frame lasts exactly 1/60 s times timeScale here, unlike Unity, where deltaTime is
        /// the measured length of the last frame.
        /// </summary>
        public static float deltaTime => Loop.Step * timeScale;
    }

    public static class Screen
    {
        public static int width = 1334, height = 750;
    }

    public static class Application
    {
        public static int targetFrameRate;

        public static int loadedLevel => Loop.Scene;

        // Unity loads at the end of the frame.
        public static void LoadLevel(int index) => Loop.Pending = index;

        public static void LoadLevel(string name) => LoadLevel(Array.FindIndex(Loop.Scenes, s => s.name == name));
    }

    public struct LayerMask
    {
        // Unity's built-in layers, then the project's own from layer 8 on.
        static readonly string[] Names = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null, "Ground", "Items", "Cars", "Tutorial", "Limited" };

        public static int NameToLayer(string layerName) => Array.IndexOf(Names, layerName);
    }

    /// <summary>
    /// Kept in a text file, written on every Set: the path in PLAYERPREFS, else PlayerPrefs.txt.
    /// </summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> sValues;

        static string FilePath => Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "PlayerPrefs.txt";

        static Dictionary<string, string> Values => sValues ??= File.Exists(FilePath)
            ? File.ReadAllLines(FilePath).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1])
            : new Dictionary<string, string>();

        static void Set(string key, string value)
        {
            Values[key] = value;
            File.WriteAllLines(FilePath, Values.Select(p => p.Key + "\t" + p.Value));
        }

        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out var v) ? int.Parse(v) : defaultValue;

        public static float GetFloat(string key, float defaultValue = 0) => Values.TryGetValue(key, out var v) ? float.Parse(v, CultureInfo.InvariantCulture) : defaultValue;

        public static void SetInt(string key, int value) => Set(key, value.ToString());

        public static void SetFloat(string key, float value) => Set(key, value.ToString(CultureInfo.InvariantCulture));

        public static bool HasKey(string key) => Values.ContainsKey(key);

        public static void DeleteAll()
        {
            Values.Clear();
            File.Delete(FilePath);
        }
    }

    /// <summary>
    /// An orthographic camera looking straight down, screen up being world +z.
    /// </summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public Rect rect = new Rect(0, 0, 1, 1);

        public static Camera main => Loop.Components.OfType<Camera>().FirstOrDefault(c => c.On && c.gameObject.tag == "MainCamera");

        // World units per screen pixel, and the viewport's centre in pixels.
        float Scale => 2 * orthographicSize / (rect.height * Screen.height);

        Vector3 Centre => new Vector3((rect.x + rect.width / 2) * Screen.width, (rect.y + rect.height / 2) * Screen.height, 0);

        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 d = (position - Centre) * Scale;
            return new Ray(transform.position + new Vector3(d.x, 0, d.y), new Vector3(0, -1, 0));
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 d = position - transform.position;
            return Centre + new Vector3(d.x / Scale, d.z / Scale, -d.y);
        }
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    /// <summary>
    /// An axis-aligned box at its object's position; rotation is ignored.
    /// </summary>
    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);

        internal Vector3 Min => transform.position + center - size * 0.5f;

        internal Vector3 Max => transform.position + center + size * 0.5f;
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public static class Physics
    {
        /// <summary>
        /// The nearest active non-trigger box along the ray.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = default;
            float best = float.MaxValue;
            // Triggers are never hit here, while Unity's default query, with
            // Physics.queriesHitTriggers true, does hit them.
            foreach (var b in Loop.Colliders().Where(b => !b.isTrigger)) {
                float near = 0, far = best;
                for (int i = 0; i < 3; i++) {
                    float lo = b.Min[i] - ray.origin[i], hi = b.Max[i] - ray.origin[i], d = ray.direction[i];
                    if (d == 0) {
                        if (lo > 0 || hi < 0)
                            far = -1;
                        continue;
                    }
                    near = Math.Max(near, Math.Min(lo / d, hi / d));
                    far = Math.Min(far, Math.Max(lo / d, hi / d));
                }
                if (near <= far) {
                    best = near;
                    hitInfo.collider = b;
                }
            }
            return hitInfo.collider != null;
        }
    }

    /// <summary>
    /// The left button (the touch); the start and the tests press and release it through Loop.Touch.
    /// </summary>
    public static class Input
    {
        internal static bool sDown, sUp;
        public static Vector3 mousePosition;

        public static bool GetMouseButtonDown(int button) => button == 0 && sDown;

        public static bool GetMouseButtonUp(int button) => button == 0 && sUp;
    }

    public class Animator : Behaviour
    {
        /// <summary>
        /// Does nothing here; Unity sets the named trigger parameter on the controller.
        /// </summary>
        public void SetTrigger(string name) { }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        /// <summary>
        /// Plays nothing here; Unity starts playing the assigned clip.
        /// </summary>
        public void Play() { }
    }

    public class AudioClip : Object { }

    public class Material : Object { }

    public class HideInInspector : Attribute { }

    public class AsyncOperation
    {
        public bool isDone { get; internal set; }
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public class Button : MonoBehaviour { }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> mValues = new Dictionary<string, float>();

        public bool SetFloat(string name, float value)
        {
            mValues[name] = value;
            // Accepts any name and always reports success, unlike Unity, which returns false when
            // no exposed parameter has that name.
            return true;
        }

        public bool GetFloat(string name, out float value) => mValues.TryGetValue(name, out value);
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            Application.LoadLevel(sceneName);
            return Loop.Loading = new AsyncOperation();
        }
    }
}

namespace UnityEngine.SocialPlatforms.GameCenter { }

namespace UnityEngine.SocialPlatforms.Impl { }
