// Stand-in for Unity, not Unity: the frame loop that runs the game's scripts in Unity's order, and the small
// static services that they call (Time, Input, Random, Debug, Screen). The host drives it: Engine.Run, Input.Hold.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// A frame lasts 1/60 s: first the fixed steps of 0.02 s that are due (Start where due, FixedUpdate, then
    /// trigger overlaps), then Start for behaviours about to run for the first time, Update, the Invoke calls and
    /// coroutine resumptions that are due, and at the end the pending Destroy calls, then a pending LoadScene.
    /// </summary>
    public static class Engine
    {
        internal class Timer
        {
            public MonoBehaviour owner;
            public string name;
            public double due;
            public Action action;
        }

        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Timer> timers = new List<Timer>();
        static readonly List<GameObject> doomed = new List<GameObject>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static string pendingScene;
        static bool inFrame;
        static long ticks, fixedTicks; // in 1/300 s: a frame is 5, a fixed step 6

        static double Now => ticks / 300.0;

        /// <summary>Runs that many seconds of frames.</summary>
        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds * 60); i++) Frame();
        }

        /// <summary>Takes a host-built object out of the scene, to serve as a prefab for Instantiate.</summary>
        public static GameObject Prefab(GameObject original)
        {
            roots.Remove(original);
            return original;
        }

        /// <summary>Runs one frame; a click, if given, runs in its Update phase, as Unity's event system delivers it.</summary>
        public static void Frame(Action click = null)
        {
            inFrame = true;
            ticks += 5;
            Time.deltaTime = 0.02f;
            for (; fixedTicks + 6 <= ticks; fixedTicks += 6)
            {
                Each(null);
                Each("FixedUpdate");
                Triggers();
            }
            Time.deltaTime = 1 / 60f;
            Each(null);
            Each("Update");
            if (click != null) Call(click, "Invoke"); // logged, not thrown, as Unity's event system does
            foreach (Timer t in timers.Where(t => t.due <= Now).OrderBy(t => t.due).ToList())
                if (timers.Remove(t) && t.owner != null) t.action();
            List<GameObject> gone = doomed.ToList();
            doomed.Clear();
            Remove(gone);
            if (pendingScene != null) Load(pendingScene);
            Input.EndFrame();
            inFrame = false;
        }

        internal static List<GameObject> Active()
        {
            var found = new List<GameObject>();
            roots.ToList().ForEach(o => Walk(o, found, true));
            return found;
        }

        /// <summary>Adds the object and its children, depth first; with activeOnly, none under an inactive one.</summary>
        static void Walk(GameObject o, List<GameObject> found, bool activeOnly)
        {
            if (activeOnly && !o.activeSelf) return;
            found.Add(o);
            foreach (Transform child in o.transform.children) Walk(child.gameObject, found, activeOnly);
        }

        /// <summary>Each running behaviour gets Start the first time, then the named message.</summary>
        static void Each(string message)
        {
            foreach (MonoBehaviour b in Active().SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList())
            {
                if (!b.gameObject.Running) continue;
                if (!b.started)
                {
                    b.started = true;
                    Call(b, "Start");
                }
                if (message != null) Call(b, message);
            }
        }

        /// <summary>Calls a method found by name, public or private; as in Unity, what it throws is logged.</summary>
        internal static object Call(object target, string name, params object[] args)
        {
            var key = (target.GetType(), name);
            if (!methods.TryGetValue(key, out MethodInfo method))
                methods[key] = method = key.Item1.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                return method?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
            catch (Exception e)
            {
                Debug.Log(e);
                return null;
            }
        }

        internal static void Schedule(MonoBehaviour owner, string name, float seconds, Action action) =>
            timers.Add(new Timer { owner = owner, name = name, due = Now + seconds, action = action });

        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine != null && routine.MoveNext())
                Schedule(owner, null, routine.Current is WaitForSeconds wait ? wait.seconds : 0, () => Resume(owner, routine));
        }

        /// <summary>When the boxes of two running colliders begin to overlap, each side's behaviours get
        /// OnTriggerEnter2D with the other collider, once, until they part.</summary>
        static void Triggers()
        {
            List<Collider2D> colliders = Active().SelectMany(o => o.components.OfType<Collider2D>()).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    Vector3 pa = a.transform.position, pb = b.transform.position;
                    if (Math.Abs(pa.x - pb.x) * 2 < a.size.x + b.size.x && Math.Abs(pa.y - pb.y) * 2 < a.size.y + b.size.y)
                        now.Add((a, b));
                }
            List<(Collider2D, Collider2D)> entered = now.Where(pair => !touching.Contains(pair)).ToList();
            touching = now;
            foreach ((Collider2D a, Collider2D b) in entered)
            {
                Enter(a.gameObject, b);
                Enter(b.gameObject, a);
            }
        }

        static void Enter(GameObject o, Collider2D other)
        {
            foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().ToList())
                if (o.Running) Call(b, "OnTriggerEnter2D", other);
        }

        internal static void Destroy(GameObject o)
        {
            if (!doomed.Contains(o)) doomed.Add(o);
        }

        /// <summary>The objects and their children leave the scene, all marked destroyed before OnDisable runs
        /// for those that were running; their Invoke calls and coroutines stop.</summary>
        static void Remove(List<GameObject> gone)
        {
            var all = new List<GameObject>();
            gone.Where(o => !o.destroyed).ToList().ForEach(o => Walk(o, all, false));
            List<GameObject> running = all.Where(o => o.Running).ToList();
            foreach (GameObject o in gone)
                if (o.transform.parent == null) roots.Remove(o); else o.transform.parent.children.Remove(o.transform);
            foreach (GameObject o in all)
            {
                o.destroyed = true;
                o.components.ForEach(c => c.destroyed = true);
            }
            foreach (GameObject o in running)
                foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>()) Call(b, "OnDisable");
        }

        /// <summary>At the end of the frame, or at once outside one.</summary>
        internal static void LoadScene(string name)
        {
            pendingScene = name;
            if (!inFrame) Load(name);
        }

        static void Load(string name)
        {
            pendingScene = null;
            Remove(roots.ToList());
            timers.Clear();
            doomed.Clear();
            touching.Clear();
            SceneManagement.SceneManager.active = name;
            SceneManagement.SceneManager.builders[name]();
        }
    }

    public static class Time
    {
        /// <summary>The frame's length; inside FixedUpdate the fixed step.</summary>
        public static float deltaTime { get; internal set; }
    }

    public enum KeyCode { K, LeftShift, LeftArrow, RightArrow }

    /// <summary>A keyboard that the host presses, holds and releases.</summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), tapped = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);

        /// <summary>-1, 0 or 1 from the held LeftArrow and RightArrow.</summary>
        public static float GetAxis(string axisName) =>
            axisName == "Horizontal" ? (GetKey(KeyCode.RightArrow) ? 1 : 0) - (GetKey(KeyCode.LeftArrow) ? 1 : 0) : 0;

        public static void Hold(KeyCode key)
        {
            if (held.Add(key)) down.Add(key);
        }

        public static void Release(KeyCode key) => held.Remove(key);

        /// <summary>Down and held for the next frame only.</summary>
        public static void Press(KeyCode key)
        {
            Hold(key);
            tapped.Add(key);
        }

        internal static void EndFrame()
        {
            down.Clear();
            held.ExceptWith(tapped);
            tapped.Clear();
        }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        /// <summary>The max is excluded.</summary>
        public static int Range(int min, int max) => random.Next(min, max);
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }

    public static class Debug
    {
        /// <summary>To standard error, as Unity writes to its player log.</summary>
        public static void Log(object message) => Console.Error.WriteLine(message);
    }

    public static class Screen
    {
        public static int width => 1920;
    }
}
