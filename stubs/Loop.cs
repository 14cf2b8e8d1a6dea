// Stand-in for Unity's player loop: the scenes by build index, the script callbacks found by name,
// frames of 1/60 s with Invoke, coroutines and a physics pass over box colliders. The start and the
// tests drive it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Loop
    {
        /// <summary>
        /// The build settings: each scene's name and the method that sets it up.
        /// </summary>
        public static (string name, Action setUp)[] Scenes;
        public static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<Component> Components = new List<Component>();
        internal static readonly List<(MonoBehaviour target, string method, float time)> Invokes = new List<(MonoBehaviour, string, float)>();
        internal static readonly List<(MonoBehaviour owner, IEnumerator routine)> Routines = new List<(MonoBehaviour, IEnumerator)>();
        internal const float Step = 1 / 60f;
        internal static int Scene, Pending = -1;
        internal static float Clock;
        internal static AsyncOperation Loading;
        static HashSet<(BoxCollider, BoxCollider)> sPairs = new HashSet<(BoxCollider, BoxCollider)>();
        static readonly Dictionary<(Type, string), MethodInfo> sMethods = new Dictionary<(Type, string), MethodInfo>();
        static bool sHold;

        /// <summary>
        /// Destroys all but DontDestroyOnLoad objects, sets the scene up with callbacks held back,
        /// then wakes and enables its active components in creation order.
        /// </summary>
        public static void Load(int index)
        {
            foreach (var g in Objects)
                if (!g.keep && g.transform.parent == null)
                    g.destroyed = true;
            Sync();
            Objects.RemoveAll(g => !g);
            Components.RemoveAll(c => !c);
            sPairs.Clear();
            Scene = index;
            Pending = -1;
            sHold = true;
            Scenes[index].setUp();
            sHold = false;
            Sync();
            if (Loading != null)
                Loading.isDone = true;
            Loading = null;
        }

        /// <summary>
        /// Starts due, Updates, Invokes due, coroutines, the physics pass, then a load asked for.
        /// </summary>
        public static void Frame()
        {
            for (int i = 0; i < Components.Count; i++) {
                var c = Components[i];
                if (!c.started && c.on) {
                    c.started = true;
                    Call(c, "Start");
                }
            }
            for (int i = 0; i < Components.Count; i++)
                if (Components[i].started && Components[i].on)
                    Call(Components[i], "Update");

            Clock += Time.deltaTime;
            while (true) {
                var due = Invokes.Where(x => x.time <= Clock).OrderBy(x => x.time).FirstOrDefault();
                if (due.target == null)
                    break;
                Invokes.Remove(due);
                if (due.target)
                    Call(due.target, due.method);
            }

            foreach (var r in Routines.ToArray()) {
                if (r.routine.Current is AsyncOperation a && !a.isDone)
                    continue;
                if (!r.owner || !r.routine.MoveNext())
                    Routines.Remove(r);
            }

            Collide();
            if (Pending >= 0)
                Load(Pending);
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / Step); i++)
                Frame();
        }

        /// <summary>
        /// A press at one screen point and a release at another, one frame each.
        /// </summary>
        public static void Touch(Vector3 from, Vector3 to)
        {
            Input.mousePosition = from;
            Input.sDown = true;
            Frame();
            Input.sDown = false;
            Input.mousePosition = to;
            Input.sUp = true;
            Frame();
            Input.sUp = false;
        }

        /// <summary>
        /// The live object of that name, an active one first.
        /// </summary>
        public static GameObject Find(string name) => Objects.Where(g => g && g.name == name).OrderBy(g => !g.activeInHierarchy).FirstOrDefault();

        public static void Quit()
        {
            foreach (var c in Components.ToArray())
                if (c)
                    Call(c, "OnApplicationQuit");
        }

        /// <summary>
        /// Calls Awake at a component's first activation, and OnEnable or OnDisable as it becomes
        /// active and enabled or stops being so.
        /// </summary>
        internal static void Sync()
        {
            if (sHold)
                return;
            for (int i = 0; i < Components.Count; i++) {
                var c = Components[i];
                if (c.awake == 0 && c.gameObject.activeInHierarchy) {
                    c.awake = 1;
                    Call(c, "Awake");
                    c.awake = 2;
                }
                if (c.awake == 1 || c.On == c.on)
                    continue;
                c.on = !c.on;
                Call(c, c.on ? "OnEnable" : "OnDisable");
            }
        }

        internal static GameObject Clone(GameObject source, Transform parent)
        {
            var go = new GameObject(source.name) { tag = source.tag, layer = source.layer, mActive = source.mActive };
            go.transform.position = source.transform.position;
            go.transform.eulerAngles = source.transform.eulerAngles;
            go.transform.SetParent(parent, false);
            foreach (var c in source.components.Skip(1)) {
                var k = c.CloneTo(go);
                go.components.Add(k);
                Components.Add(k);
            }
            foreach (var child in Objects.Where(g => g.transform.parent == source.transform).ToList())
                Clone(child, go.transform);
            return go;
        }

        internal static List<BoxCollider> Colliders() => Components.OfType<BoxCollider>().Where(b => b.On).ToList();

        /// <summary>
        /// Pairs that start to overlap get OnTriggerEnter (one side a trigger) or OnCollisionEnter;
        /// trigger pairs that stop get OnTriggerExit. A pair with a side deactivated is dropped.
        /// </summary>
        static void Collide()
        {
            var live = Colliders();
            var now = new HashSet<(BoxCollider, BoxCollider)>();
            for (int i = 0; i < live.Count; i++)
                for (int j = i + 1; j < live.Count; j++) {
                    BoxCollider a = live[i], b = live[j];
                    if (a.isTrigger && b.isTrigger || !a.On || !b.On || !Overlap(a, b))
                        continue;
                    now.Add((a, b));
                    if (!sPairs.Contains((a, b)))
                        Notify(a, b, a.isTrigger || b.isTrigger ? "OnTriggerEnter" : "OnCollisionEnter");
                }
            foreach (var (a, b) in sPairs)
                if (!now.Contains((a, b)) && a.On && b.On && (a.isTrigger || b.isTrigger))
                    Notify(a, b, "OnTriggerExit");
            sPairs = now;
        }

        static bool Overlap(BoxCollider a, BoxCollider b)
        {
            for (int i = 0; i < 3; i++)
                if (a.Min[i] >= b.Max[i] || b.Min[i] >= a.Max[i])
                    return false;
            return true;
        }

        static void Notify(BoxCollider a, BoxCollider b, string message)
        {
            bool collision = message == "OnCollisionEnter";
            a.gameObject.SendMessage(message, collision ? new Collision { gameObject = b.gameObject } : b);
            b.gameObject.SendMessage(message, collision ? new Collision { gameObject = a.gameObject } : a);
        }

        /// <summary>
        /// Calls a method by name, private ones too, with the value when it takes one.
        /// </summary>
        internal static void Call(object target, string name, object value = null)
        {
            var key = (target.GetType(), name);
            if (!sMethods.TryGetValue(key, out var m))
                sMethods[key] = m = target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null)
                return;
            var p = m.GetParameters();
            object[] args = p.Length == 0 ? null : new[] { value is IConvertible ? Convert.ChangeType(value, p[0].ParameterType, CultureInfo.InvariantCulture) : value };
            m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
        }
    }
}
