// Stands in for the Unity engine: the host API (frames, scene loading, input) that the start and the tests drive.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objs = new List<GameObject>();
        internal static readonly List<Component> comps = new List<Component>();
        internal static readonly List<Object> destroyQ = new List<Object>();
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        internal static readonly bool[] mHeld = new bool[3], mDown = new bool[3], mUp = new bool[3];
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static Touch[] touches = new Touch[0];
        internal static bool building;
        internal static string pending;
        static string root, prefs;

        public static TextWriter Out = Console.Out;
        public static RuntimePlatform Platform = RuntimePlatform.WindowsPlayer;
        public static Action<string> SceneBuilder;
        public static Vector3 MousePosition { get; set; }
        public static IEnumerable<GameObject> Objects => objs.ToArray();

        public static string ResourcesRoot
        {
            get
            {
                if (root != null) return root;
                foreach (var s in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
                    for (var d = new DirectoryInfo(s); d != null; d = d.Parent)
                        if (Directory.Exists(Path.Combine(d.FullName, "src", "Assets", "Resources"))) return root = Path.Combine(d.FullName, "src", "Assets", "Resources");
                return null;
            }
            set => root = value;
        }

        public static string PrefsPath
        {
            get => prefs;
            set { prefs = value; PlayerPrefs.Load(value); }
        }

        public static void SetKey(KeyCode key, bool held)
        {
            if (held && Engine.held.Add(key)) down.Add(key);
            else if (!held && Engine.held.Remove(key)) up.Add(key);
        }

        public static void SetMouseButton(int button, bool held)
        {
            if (held && !mHeld[button]) mDown[button] = true;
            else if (!held && mHeld[button]) mUp[button] = true;
            mHeld[button] = held;
        }

        public static void SetAxis(string name, float value) => axes[name] = value;
        // Unity はタッチを左ボタンのクリックにも写す (Input.simulateMouseWithTouches)
        public static void SetTouches(params Vector2[] screenPositions)
        {
            touches = screenPositions.Select(p => new Touch { position = p }).ToArray();
            if (touches.Length > 0) MousePosition = new Vector3(touches[0].position.x, touches[0].position.y, 0f);
            SetMouseButton(0, touches.Length > 0);
        }

        public static void Reset()
        {
            foreach (var g in objs) Kill(g);
            objs.Clear();
            comps.Clear();
            destroyQ.Clear();
            held.Clear();
            Edges();
            Array.Clear(mHeld, 0, 3);
            axes.Clear();
            touches = new Touch[0];
            MousePosition = Vector3.zero;
            pending = null;
            building = false;
            PlayerPrefs.prefs.Clear();
            Camera.cache = null;
        }

        public static void LoadFirst(string scene) => Load(scene);

        /// <summary>
        /// Sends only Start, Update and LateUpdate; Unity also sends FixedUpdate, OnEnable,
        /// OnDisable and other messages, which this stub never calls.
        /// </summary>
        public static void Frame()
        {
            var list = comps.ToArray();
            foreach (var c in list)
                if (c is MonoBehaviour m && m.Runs)
                {
                    if (!m.started)
                    {
                        m.started = true;
                        m.Call("Start");
                    }
                    m.Call("Update");
                }
            foreach (var c in list)
                if (c is MonoBehaviour m && m.Runs && m.started) m.Call("LateUpdate");
            foreach (var o in destroyQ.ToArray()) Kill(o);
            destroyQ.Clear();
            Purge();
            if (pending != null) Load(pending);
            Edges();
        }

        static void Edges()
        {
            down.Clear();
            up.Clear();
            Array.Clear(mDown, 0, 3);
            Array.Clear(mUp, 0, 3);
        }

        static void Load(string scene)
        {
            pending = null;
            foreach (var g in objs.ToArray())
                if (!g.transform.root.gameObject.kept) Kill(g);
            destroyQ.Clear();
            Purge();
            Out.WriteLine("scene " + scene);
            building = true;
            try { SceneBuilder?.Invoke(scene); }
            finally { building = false; }
            Wake();
        }

        internal static void Awake(MonoBehaviour m)
        {
            m.awoken = true;
            m.Call("Awake");
        }

        // 起きていない MonoBehaviour を追加順に Awake する
        internal static void Wake()
        {
            // Unity leaves the Awake order across objects unspecified, while this stub fixes it to
            // the order in which components were added.
            if (building) return;
            foreach (var c in comps.ToArray())
                if (c is MonoBehaviour m && !m.awoken && !m.dead && m.gameObject.activeInHierarchy) Awake(m);
        }

        /// <summary>
        /// Only flags objects dead; unlike Unity's Destroy, it never calls OnDestroy on the scripts
        /// it removes.
        /// </summary>
        static void Kill(Object o)
        {
            if (o == null) return;
            o.dead = true;
            if (o is GameObject g)
            {
                foreach (var t in g.transform.kids.ToArray()) Kill(t.gameObject);
                g.transform.parent?.kids.Remove(g.transform);
                foreach (var c in g.comps) c.dead = true;
            }
            else if (o is Component c) c.gameObject.comps.Remove(c);
        }

        static void Purge()
        {
            objs.RemoveAll(g => g.dead);
            comps.RemoveAll(c => c.dead);
        }
    }
}
