// Stand-in for the Unity player's runtime: the scene list, the frame loop (Awake, OnEnable, Start,
// FixedUpdate, physics, Update, coroutines, OnGUI, end-of-frame Destroy, level loading) and the
// input queue. The host (the example, the tests) registers a builder per scene and drives frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>Game time of one frame, in seconds.</summary>
        public const float FrameTime = 0.02f;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> toDestroy = new List<Object>();
        internal static bool loading;
        private static readonly List<Routine> routines = new List<Routine>();
        private static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        private static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        private static string pendingLoad;
        private static int pendingLoadFrame;
        private static AsyncOperation pendingOperation;

        internal static HashSet<KeyCode> keysUp = new HashSet<KeyCode>(), queuedKeys = new HashSet<KeyCode>();
        internal static List<Touch> touches = new List<Touch>(), queuedTouches = new List<Touch>();
        internal static readonly Dictionary<int, string> typed = new Dictionary<int, string>();
        internal static readonly List<string> pressed = new List<string>();
        internal static List<string> drawing = new List<string>();
        internal static int fieldCount;

        public static string sceneName = string.Empty;
        public static int frameCount;
        public static bool quit;

        /// <summary>The last frame ended by loading a level (whose Start has not run yet).</summary>
        public static bool justLoaded;

        /// <summary>What OnGUI drew in the last frame, one line an element.</summary>
        public static List<string> gui = new List<string>();

        /// <summary>Every line printed through Debug.Log, print and OpenURL.</summary>
        public static readonly List<string> log = new List<string>();

        /// <summary>Exceptions the scripts threw; the player logs them and goes on.</summary>
        public static readonly List<Exception> errors = new List<Exception>();

        public static IEnumerable<GameObject> Objects => objects.Where(o => o);

        public static void Register(string name, Action builder) => scenes.Add(new KeyValuePair<string, Action>(name, builder));

        internal static int SceneIndex(string name) => scenes.FindIndex(s => s.Key == name);

        internal static int SceneCount => scenes.Count;

        /// <summary>Makes an object an asset (a prefab): out of the scene, for Instantiate only.</summary>
        public static GameObject Prefab(GameObject go)
        {
            objects.Remove(go);
            foreach (Transform child in go.transform) Prefab(child.gameObject);
            return go;
        }

        public static void KeyUp(KeyCode key) => queuedKeys.Add(key);

        public static void Touch(float x, float y) => queuedTouches.Add(new Touch { position = new Vector2(x, y) });

        /// <summary>The next frame's n-th IMGUI text field (1-based) returns this text.</summary>
        public static void Type(int field, string text) => typed[field] = text;

        /// <summary>The next IMGUI button with this caption returns true once.</summary>
        public static void Press(string caption) => pressed.Add(caption);

        /// <summary>Unloads everything and forgets the scenes, the input and the saved-data caches.</summary>
        public static void Reset()
        {
            Unload();
            scenes.Clear();
            pendingLoad = null;
            keysUp.Clear(); queuedKeys.Clear(); touches.Clear(); queuedTouches.Clear(); typed.Clear(); pressed.Clear();
            gui = new List<string>();
            log.Clear(); errors.Clear();
            sceneName = string.Empty;
            quit = false;
            Time.timeScale = 1;
            PlayerPrefs.values = null;
            ES2.values = null;
            Physics.ignored.Clear();
        }

        /// <summary>Loads a scene now: what the player does at start.</summary>
        public static void Load(string name)
        {
            int index = SceneIndex(name);
            if (index < 0)
            {
                Debug.Log("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            Unload();
            sceneName = name;
            Time.timeSinceLevelLoad = 0;
            gui = new List<string>();
            loading = true;
            try { scenes[index].Value(); }
            finally { loading = false; }
            foreach (GameObject go in objects.ToList()) Activated(go);
        }

        internal static AsyncOperation RequestLoad(string name, int frames)
        {
            pendingLoad = name;
            pendingLoadFrame = frameCount + frames;
            return pendingOperation = new AsyncOperation();
        }

        private static void Unload()
        {
            foreach (GameObject go in objects) Kill(go);
            objects.Clear();
            routines.Clear();
            toDestroy.Clear();
        }

        public static void Run(float seconds)
        {
            // Unlike Unity, which measures real time between frames, each frame here advances game
            // time by the fixed FrameTime step.
            for (int i = 0, n = (int)Math.Round(seconds / FrameTime); i < n; i++) Frame();
        }

        public static void Frame()
        {
            frameCount++;
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.timeSinceLevelLoad += Time.deltaTime;
            keysUp = queuedKeys; queuedKeys = new HashSet<KeyCode>();
            touches = queuedTouches; queuedTouches = new List<Touch>();

            Each(null);
            if (Time.timeScale > 0)
            {
                // FixedUpdate runs exactly once per frame here, whereas Unity runs it zero or more
                // times a frame to keep a fixed timestep.
                Each("FixedUpdate");
                Physics.Step();
            }
            Each("Update");
            StepRoutines();
            drawing = new List<string>();
            fieldCount = 0;
            Each("OnGUI");
            gui = drawing;

            foreach (Object o in toDestroy.ToList()) Kill(o);
            toDestroy.Clear();
            objects.RemoveAll(o => o.destroyed);
            justLoaded = pendingLoad != null && frameCount >= pendingLoadFrame;
            if (justLoaded)
            {
                string name = pendingLoad;
                AsyncOperation operation = pendingOperation;
                pendingLoad = null;
                Load(name);
                operation.isDone = true;
            }
        }

        /// <summary>Calls the method on every live script, after its Start if that has not run yet.</summary>
        private static void Each(string method)
        {
            foreach (MonoBehaviour mb in Live())
            {
                if (!mb.started && IsLive(mb))
                {
                    mb.started = true;
                    Call(mb, "Start");
                }
                if (method != null && IsLive(mb)) Call(mb, method);
            }
        }

        private static List<MonoBehaviour> Live() => objects.ToList().SelectMany(o => o.components.ToList()).OfType<MonoBehaviour>().Where(IsLive).ToList();

        private static bool IsLive(MonoBehaviour mb) => mb && mb.go && mb.awoken && mb.enabled && mb.go.activeInHierarchy;

        private static void Kill(Object o)
        {
            if (o is GameObject go)
            {
                foreach (Transform child in go.transform) Kill(child.gameObject);
                go.transform.parent?.children.Remove(go.transform);
                foreach (Component c in go.components) c.destroyed = true;
            }
            else if (o is Component c)
            {
                c.go.components.Remove(c);
            }
            o.destroyed = true;
        }

        /// <summary>Wakes the scripts of an object and its children that are now active.</summary>
        internal static void Activated(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
            {
                if (!mb.awoken) Awake(mb);
                else if (mb.enabled) Call(mb, "OnEnable");
            }
            foreach (Transform child in go.transform) Activated(child.gameObject);
        }

        internal static void Awake(MonoBehaviour mb)
        {
            mb.awoken = true;
            Call(mb, "Awake");
            if (mb.enabled) Call(mb, "OnEnable");
        }

        /// <summary>Calls the named method, of any access, on every live script of the object.</summary>
        internal static void Send(GameObject go, string method, params object[] args)
        {
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
            {
                if (IsLive(mb)) Call(mb, method, args);
            }
        }

        internal static void Call(MonoBehaviour mb, string method, params object[] args)
        {
            MethodInfo m = Method(mb.GetType(), method, args.Length);
            if (m == null) return;
            try
            {
                object result = m.Invoke(mb, args);
                if (result is IEnumerator routine) StartCoroutine(mb, routine);
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException);
            }
        }

        internal static MethodInfo Method(Type type, string name, int arity)
        {
            if (!methods.TryGetValue((type, name, arity), out MethodInfo found))
            {
                for (Type t = type; t != null && found == null; t = t.BaseType)
                {
                    found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == arity);
                }
                methods[(type, name, arity)] = found;
            }
            return found;
        }

        private static void Report(Exception e)
        {
            errors.Add(e);
            Console.WriteLine("Exception: " + e);
        }

        private sealed class Routine
        {
            public MonoBehaviour owner;
            public readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
            public object wait;
            public float resumeAt;
            public int frame;
            public readonly Coroutine handle = new Coroutine();
        }

        /// <summary>Runs the routine up to its first yield, as the engine does.</summary>
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Routine r = new Routine { owner = owner };
            r.stack.Push(body);
            Step(r);
            if (!r.handle.finished) routines.Add(r);
            return r.handle;
        }

        private static void Step(Routine r)
        {
            while (r.stack.Count > 0)
            {
                IEnumerator top = r.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Report(e); break; }
                if (!more) { r.stack.Pop(); continue; }
                if (top.Current is IEnumerator inner) { r.stack.Push(inner); continue; }
                r.wait = top.Current;
                r.frame = frameCount;
                if (r.wait is WaitForSeconds w) r.resumeAt = Time.time + w.seconds;
                return;
            }
            r.handle.finished = true;
        }

        private static void StepRoutines()
        {
            foreach (Routine r in routines.ToList())
            {
                if (!r.owner || !r.owner.go.activeInHierarchy) r.handle.finished = true;
                else if (r.frame < frameCount && Ready(r)) Step(r);
                if (r.handle.finished) routines.Remove(r);
            }
        }

        private static bool Ready(Routine r) => r.wait switch
        {
            WaitForSeconds _ => Time.time >= r.resumeAt - 0.0001f,
            YieldInstruction y => !y.keepWaiting,
            _ => true,
        };
    }

    /// <summary>Something a coroutine can wait on.</summary>
    public class YieldInstruction
    {
        internal virtual bool keepWaiting => false;
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal bool finished;
        internal override bool keepWaiting => !finished;
    }

    /// <summary>Waits in scaled game time.</summary>
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class AsyncOperation : YieldInstruction
    {
        public bool isDone;
        internal override bool keepWaiting => !isDone;
    }
}
