// Stand-in for the Unity engine (UnityEngine): the player loop (EngineHost), Time, PlayerPrefs, Application, Debug, SceneManager.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using System.Threading;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace UnityEngine
{
    /// <summary>
    /// Callers drive the player loop by calling Frame, or RunFor and RunUntil, which pace frames to
    /// about 60 per second. Each frame sends Start and Update, steps coroutines, runs due Invoke
    /// calls, finishes destroyed objects and then loads any scene requested meanwhile. Scenes are
    /// actions registered by name that build objects in code rather than scene files. Waking of
    /// objects created or activated during a build waits until the build ends.
    /// </summary>
    public static class EngineHost
    {
        internal class Call
        {
            internal MonoBehaviour owner;
            internal string method;
            internal float at, rate;
        }

        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<MonoBehaviour> toStart = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static readonly List<Call> invokes = new List<Call>();
        internal static readonly List<Object> doomed = new List<Object>();
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static readonly System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
        static List<GameObject> built = new List<GameObject>(), activated = new List<GameObject>();
        static int building;
        static bool inFrame, loading;
        static string pendingScene;
        static double lastFrame;
        internal static string sceneName = "";
        internal static float realtime => (float)clock.Elapsed.TotalSeconds;

        public static void Reset()
        {
            foreach (GameObject g in roots.ToArray()) Object.finish(g);
            roots.Clear();
            behaviours.Clear();
            toStart.Clear();
            routines.Clear();
            invokes.Clear();
            doomed.Clear();
            Toggle.all.Clear();
            PlayerPrefs.DeleteAll();
            pendingScene = null;
            sceneName = "";
            Time.time = Time.deltaTime = Time.unscaledDeltaTime = 0;
            Time.frameCount = 0;
            lastFrame = clock.Elapsed.TotalSeconds;
        }

        public static void Frame()
        {
            double now = clock.Elapsed.TotalSeconds;
            Time.unscaledDeltaTime = (float)(now - lastFrame);
            // deltaTime is capped at a fixed 0.1 s, whereas Unity caps it at the settable
            // Time.maximumDeltaTime.
            Time.deltaTime = Math.Min(Time.unscaledDeltaTime, 0.1f);
            Time.time += Time.deltaTime;
            Time.frameCount++;
            lastFrame = now;
            inFrame = true;
            try
            {
                // Only Start and Update are sent each frame; FixedUpdate, LateUpdate and Unity's
                // other per-frame messages are never sent.
                foreach (MonoBehaviour m in toStart.ToArray())
                {
                    if (m.gone) toStart.Remove(m);
                    if (m.gone || m.dead || !m.isActiveAndEnabled) continue;
                    toStart.Remove(m);
                    m.started = true;
                    if (message(m, "Start") is IEnumerator e) m.StartCoroutine(e);
                }
                behaviours.RemoveAll(m => m.gone);
                foreach (MonoBehaviour m in behaviours.ToArray())
                    if (m.started && !m.dead && m.isActiveAndEnabled) message(m, "Update");
                foreach (Coroutine c in routines.ToArray())
                {
                    if (c.owner.dead) c.done = true;
                    if (!c.done && c.ready()) c.step();
                }
                routines.RemoveAll(c => c.done);
                foreach (Call c in invokes.ToArray())
                {
                    if (c.owner.dead) invokes.Remove(c);
                    if (c.owner.dead || Time.time < c.at || !invokes.Contains(c)) continue;
                    if (c.rate > 0) c.at += c.rate;
                    else invokes.Remove(c);
                    MethodInfo m = method(c.owner.GetType(), c.method, 0);
                    if (m == null) Debug.LogError("Trying to Invoke method: " + c.owner.GetType().Name + "." + c.method + " couldn't be called.");
                    else invoke(c.owner, m, null);
                }
                flush();
            }
            finally { inFrame = false; }
            if (pendingScene != null) load(null);
        }

        public static void RunFor(float seconds)
        {
            double end = clock.Elapsed.TotalSeconds + seconds;
            while (clock.Elapsed.TotalSeconds < end) pace();
        }

        public static bool RunUntil(Func<bool> done, float timeoutSeconds)
        {
            double end = clock.Elapsed.TotalSeconds + timeoutSeconds;
            while (!done())
            {
                if (clock.Elapsed.TotalSeconds >= end) return false;
                pace();
            }
            return true;
        }

        static void pace()
        {
            Frame();
            int ms = (int)((lastFrame + 1 / 60.0 - clock.Elapsed.TotalSeconds) * 1000);
            if (ms > 0) Thread.Sleep(ms);
        }

        public static string Dump(GameObject root = null)
        {
            StringBuilder sb = new StringBuilder();
            if (root != null) dump(root, 0, sb);
            else foreach (GameObject g in roots.ToArray()) dump(g, 0, sb);
            return sb.ToString();
        }

        static void dump(GameObject g, int depth, StringBuilder sb)
        {
            if (!g.self || g.dead) return;
            sb.Append(' ', depth * 2).Append(g.name);
            Text t = g.GetComponent<Text>();
            if (t != null && t.enabled) sb.Append(": \"").Append(t.text.Replace("\n", "\\n")).Append('"');
            InputField f = g.GetComponent<InputField>();
            if (f != null) sb.Append(": \"").Append(f.text.Replace("\n", "\\n")).Append('"');
            Toggle o = g.GetComponent<Toggle>();
            if (o != null) sb.Append(o.isOn ? " [on]" : " [off]");
            sb.Append('\n');
            foreach (Transform k in g.tf.kids) dump(k.go, depth + 1, sb);
        }

        internal static void created(GameObject g)
        {
            roots.Add(g);
            if (building > 0) built.Add(g);
        }

        internal static void wakeTree(GameObject g)
        {
            if (building > 0) activated.Add(g);
            else wakeAll(g);
        }

        static void wakeAll(GameObject g)
        {
            foreach (Component c in g.comps.ToArray()) if (c is MonoBehaviour m) m.wake();
            foreach (Transform k in g.tf.kids.ToArray()) if (k.go.activeInHierarchy) wakeAll(k.go);
        }

        internal static void wakeOne(MonoBehaviour m)
        {
            if (building > 0) activated.Add(m.go);
            else m.wake();
        }

        internal static void sleepTree(GameObject g)
        {
            foreach (Component c in g.comps.ToArray()) if (c is MonoBehaviour m) m.sleep();
            foreach (Transform k in g.tf.kids.ToArray()) if (k.go.self) sleepTree(k.go);
        }

        internal static MethodInfo method(Type type, string name, int args)
        {
            if (methods.TryGetValue((type, name, args), out MethodInfo m)) return m;
            for (Type t = type; m == null && t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
                foreach (MethodInfo x in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (x.Name == name && x.GetParameters().Length == args) m = x;
            return methods[(type, name, args)] = m;
        }

        internal static object message(MonoBehaviour m, string name)
        {
            MethodInfo mi = method(m.GetType(), name, 0);
            return mi == null ? null : invoke(m, mi, null);
        }

        internal static object invoke(object target, MethodInfo m, object[] args)
        {
            try { return m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null); }
            catch (Exception e)
            {
                Debug.LogException(e);
                return null;
            }
        }

        internal static Coroutine startRoutine(MonoBehaviour owner, IEnumerator routine, string method)
        {
            if (routine == null) return null;
            if (!owner.go.activeInHierarchy || owner.dead)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine { owner = owner, root = routine, method = method };
            c.stack.Push(routine);
            routines.Add(c);
            c.step();
            return c;
        }

        internal static void stopRoutines(MonoBehaviour owner, Predicate<Coroutine> which)
        {
            foreach (Coroutine c in routines) if (c.owner == owner && (which == null || which(c))) c.done = true;
        }

        static void flush()
        {
            while (doomed.Count > 0)
            {
                Object[] list = doomed.ToArray();
                doomed.Clear();
                foreach (Object o in list) Object.finish(o);
            }
        }

        internal static void requestLoad(string name)
        {
            // A load asked for during a frame waits until that frame ends, but one asked for
            // between frames runs at once, whereas Unity always completes LoadScene on the next
            // frame.
            pendingScene = name;
            if (!inFrame && !loading) load(null);
        }

        static void load(string name)
        {
            loading = true;
            try
            {
                while (pendingScene != null)
                {
                    name = pendingScene;
                    pendingScene = null;
                    flush();
                    foreach (GameObject g in roots.ToArray()) if (!g.keep) Object.finish(g);
                    sceneName = name;
                    Console.WriteLine("Loaded scene " + name);
                    // A name with no registered build still destroys the old objects and becomes
                    // the active scene name, while Unity logs an error and keeps the current
                    // scene.
                    if (!scenes.TryGetValue(name, out Action build)) continue;
                    built = new List<GameObject>();
                    activated = new List<GameObject>();
                    building++;
                    try { build(); }
                    catch (Exception e) { Debug.LogException(e); }
                    finally { building--; }
                    foreach (GameObject g in built)
                        if (!g.gone && g.activeInHierarchy)
                            foreach (Component c in g.comps.ToArray()) if (c is MonoBehaviour m) m.wake();
                    foreach (GameObject g in activated) if (!g.gone && g.activeInHierarchy) wakeAll(g);
                }
            }
            finally { loading = false; }
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float realtimeSinceStartup => EngineHost.realtime;
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in memory and are cleared by Reset, where Unity saves them between
        /// runs.
        /// </summary>
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
        public static int GetInt(string key, int defaultValue = 0) => prefs.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static string GetString(string key, string defaultValue = "") => prefs.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        public static void SetInt(string key, int value) => prefs[key] = value;
        public static void SetString(string key, string value) => prefs[key] = value;
        public static void DeleteAll() => prefs.Clear();
    }

    public enum RuntimePlatform { Android = 11 }

    public static class Application
    {
        public static bool runInBackground { get; set; }
        /// <summary>
        /// The version and platform are fixed values, and OpenURL only prints the address, unlike
        /// Unity.
        /// </summary>
        public static string version => "1.0";
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static void OpenURL(string url) => Console.WriteLine("OpenURL: " + url);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message?.ToString() ?? "Null");
        public static void LogError(object message) => Console.WriteLine("Error: " + (message ?? "Null"));
        public static void LogException(Exception exception)
        {
            StringBuilder sb = new StringBuilder(exception.GetType().Name + ": " + exception.Message);
            foreach (string line in (exception.StackTrace ?? "").Split('\n'))
                if (line.Length > 0 && !line.Contains(" System.Reflection.") && !line.Contains("EngineHost.invoke") && !line.Contains(" InvokeStub_")) sb.Append('\n').Append(line.TrimEnd());
            Console.WriteLine(sb);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        /// <summary>
        /// register has no Unity counterpart; it maps a scene name to the code that builds that
        /// scene.
        /// </summary>
        public static void register(string name, Action build) => EngineHost.scenes[name] = build;
        public static void LoadScene(string sceneName) => EngineHost.requestLoad(sceneName);
        public static Scene GetActiveScene() => new Scene { name = EngineHost.sceneName };
    }
}
