// Stand-in for the Unity engine (UnityEngine): GameObject, Component, Transform/RectTransform, Behaviour, MonoBehaviour.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Game objects hold a component list and a transform tree. Turning objects or components on or
    /// off walks that tree through EngineHost to send Awake, OnEnable and OnDisable, and coroutines
    /// and Invoke calls are queued for EngineHost to run each frame. Transforms here keep only
    /// offsets: positions and angles add up along the parent chain and ignore parent rotation and
    /// scale, unlike Unity's full matrix transforms.
    /// </summary>
    public sealed class GameObject : Object
    {
        internal readonly List<Component> comps = new List<Component>();
        internal Transform tf;
        internal bool self = true, keep;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            // Every new game object gets a RectTransform here, where Unity gives a plain
            // Transform.
            tf = new RectTransform();
            attach(tf);
            EngineHost.created(this);
        }

        public string tag { get; set; } = "Untagged";
        public Transform transform => tf;
        public GameObject gameObject => this;
        public bool activeSelf => self;
        public bool activeInHierarchy => self && (tf.up == null || tf.up.go.activeInHierarchy);
        public bool active { get => activeInHierarchy; set => SetActive(value); }

        public void SetActive(bool value)
        {
            if (self == value) return;
            bool was = activeInHierarchy;
            self = value;
            if (was == activeInHierarchy) return;
            if (value) EngineHost.wakeTree(this);
            else EngineHost.sleepTree(this);
        }

        internal void attach(Component c)
        {
            c.go = this;
            comps.Add(c);
            if (c is MonoBehaviour m && m.GetType().Assembly != typeof(Object).Assembly) EngineHost.behaviours.Add(m);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type componentType)
        {
            Component c = (Component)Activator.CreateInstance(componentType, true);
            attach(c);
            if (c is MonoBehaviour m && activeInHierarchy) EngineHost.wakeOne(m);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in comps) if (c is T t && !c.gone) return t;
            return default;
        }
        public Component GetComponent(Type type)
        {
            foreach (Component c in comps) if (type.IsInstanceOfType(c) && !c.gone) return c;
            return null;
        }
        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            foreach (Component c in comps) if (c is T t && !c.gone) list.Add(t);
            return list.ToArray();
        }
        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default;
        }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> list = new List<T>();
            if (!includeInactive && !activeInHierarchy) return list.ToArray();
            List<GameObject> tree = new List<GameObject>();
            collect(tree, includeInactive);
            foreach (GameObject g in tree) list.AddRange(g.GetComponents<T>());
            return list.ToArray();
        }

        internal void collect(List<GameObject> list, bool includeInactive)
        {
            list.Add(this);
            foreach (Transform k in tf.kids) if (includeInactive || k.go.self) k.go.collect(list, includeInactive);
        }

        static IEnumerable<GameObject> activeObjects()
        {
            List<GameObject> list = new List<GameObject>();
            foreach (GameObject g in EngineHost.roots.ToArray()) if (g.self && !g.dead) g.collect(list, false);
            return list;
        }

        public static GameObject Find(string name)
        {
            string[] parts = name.TrimStart('/').Split('/');
            foreach (GameObject g in activeObjects())
            {
                if (g.name != parts[0] || g.dead || (name.StartsWith("/") && g.tf.up != null)) continue;
                Transform t = g.tf;
                for (int i = 1; i < parts.Length && t != null; i++) t = t.Find(parts[i]);
                if (t != null && t.go.activeInHierarchy && !t.go.dead) return t.go;
            }
            return null;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject g in activeObjects()) if (g.tag == tag && !g.dead) return g;
            return null;
        }

        public void SendMessage(string methodName) => send(methodName, null, false);
        public void SendMessage(string methodName, object value) => send(methodName, value, true);

        void send(string methodName, object value, bool hasValue)
        {
            if (!activeInHierarchy) return;
            bool found = false;
            foreach (Component c in comps.ToArray())
            {
                if (!(c is MonoBehaviour)) continue;
                for (Type t = c.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    MethodInfo m = null;
                    foreach (MethodInfo x in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        int n = x.GetParameters().Length;
                        if (x.Name == methodName && (n == 0 || n == 1 && hasValue && (value == null || x.GetParameters()[0].ParameterType.IsInstanceOfType(value)))) m = x;
                    }
                    if (m == null) continue;
                    EngineHost.invoke(c, m, m.GetParameters().Length == 1 ? new[] { value } : null);
                    found = true;
                    break;
                }
            }
            if (!found) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject => go;
        public Transform transform => go.tf;
        public override string name { get => go.name; set => go.name = value; }
        public string tag { get => go.tag; set => go.tag = value; }
        public T GetComponent<T>() => go.GetComponent<T>();
        public Component GetComponent(Type type) => go.GetComponent(type);
        public T[] GetComponents<T>() => go.GetComponents<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => go.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
        public void SendMessage(string methodName) => go.SendMessage(methodName);
        public void SendMessage(string methodName, object value) => go.SendMessage(methodName, value);
    }

    public class Transform : Component, IEnumerable
    {
        [NonSerialized] internal Transform up;
        [NonSerialized] internal List<Transform> kids = new List<Transform>();
        Vector3 lp, ls = Vector3.one, le;

        public Transform parent { get => up; set => SetParent(value); }
        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (ReferenceEquals(p, up)) return;
            Vector3 w = position;
            bool was = go.activeInHierarchy;
            attach(p);
            // When worldPositionStays is true, only the world position is kept. Unlike Unity,
            // world rotation and scale are not preserved, so the child's world angles shift by the
            // new parent's angles.
            if (worldPositionStays) position = w;
            bool now = go.activeInHierarchy;
            if (was == now) return;
            if (now) EngineHost.wakeTree(go);
            else EngineHost.sleepTree(go);
        }

        internal void attach(Transform p)
        {
            if (up != null) up.kids.Remove(this);
            else EngineHost.roots.Remove(go);
            up = p;
            if (p != null) p.kids.Add(this);
            else EngineHost.roots.Add(go);
        }

        List<Transform> siblings => up != null ? up.kids : EngineHost.roots.ConvertAll(g => g.tf);
        public int childCount => kids.Count;
        public int GetChildCount() => kids.Count;
        public Transform GetChild(int index) => kids[index];
        public int GetSiblingIndex() => siblings.IndexOf(this);

        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                Transform next = null;
                foreach (Transform k in t.kids) if (k.go.name == part) { next = k; break; }
                if (next == null) return null;
                t = next;
            }
            return t;
        }

        public IEnumerator GetEnumerator()
        {
            for (int i = 0; i < kids.Count; i++) yield return kids[i];
        }

        public Vector3 localPosition { get => lp; set => lp = value; }
        public Vector3 position
        {
            // World position is the sum of local positions up the chain. A parent at (10,0,0) with
            // local (1,0,0) gives (11,0,0) however the parent is rotated or scaled, unlike Unity.
            get => up == null ? lp : up.position + lp;
            set => lp = up == null ? value : value - up.position;
        }
        public Vector3 localScale { get => ls; set => ls = value; }
        static float norm(float a) => Mathf.Repeat(a, 360f);
        static Vector3 norm(Vector3 e) => new Vector3(norm(e.x), norm(e.y), norm(e.z));
        public Vector3 eulerAngles
        {
            // Parent and local Euler angles add per axis, then each wraps into [0, 360). Unity
            // composes the rotations as quaternions instead.
            get => norm(up == null ? le : up.eulerAngles + le);
            set => le = up == null ? value : value - up.eulerAngles;
        }
        public Quaternion rotation { get => Quaternion.Euler(eulerAngles); set => eulerAngles = value.eulerAngles; }
        public Vector3 right
        {
            get
            {
                // Only the z angle is used, so right always lies in the XY plane, unlike Unity,
                // where x and y rotations tilt it.
                float z = eulerAngles.z * Mathf.Deg2Rad;
                return new Vector3(Mathf.Cos(z), Mathf.Sin(z), 0);
            }
            set => eulerAngles = new Vector3(0, 0, Mathf.Atan2(value.y, value.x) * Mathf.Rad2Deg);
        }
    }

    public sealed class RectTransform : Transform
    {
        Vector2 sd = new Vector2(100, 100), pv = new Vector2(0.5f, 0.5f);

        public Vector2 anchoredPosition
        {
            // Here anchoredPosition is just the local x and y with anchors ignored, while Unity
            // measures it from the anchor reference point.
            get => localPosition;
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }
        public Vector2 sizeDelta { get => sd; set => sd = value; }
        public Vector2 pivot { get => pv; set => pv = value; }
        /// <summary>
        /// The rect comes from sizeDelta and pivot alone: size (100,100) with pivot (0.5,0.5) gives
        /// x -50 and y -50. Unity also adds the parent's size between the anchors.
        /// </summary>
        public Rect rect => new Rect(-pv.x * sd.x, -pv.y * sd.y, sd.x, sd.y);
    }

    public class Behaviour : Component
    {
        internal bool on = true;
        public bool enabled
        {
            get => on;
            set
            {
                if (on == value) return;
                on = value;
                if (this is MonoBehaviour m) m.enabledChanged();
            }
        }
        public bool isActiveAndEnabled => on && go.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, onEnabled, started;

        internal void wake()
        {
            if (gone || dead || !go.activeInHierarchy) return;
            if (!awoken)
            {
                awoken = true;
                if (GetType().Assembly != typeof(Object).Assembly) EngineHost.toStart.Add(this);
                EngineHost.message(this, "Awake");
            }
            if (on && !onEnabled && !gone && go.activeInHierarchy)
            {
                onEnabled = true;
                EngineHost.message(this, "OnEnable");
            }
        }

        internal void sleep()
        {
            EngineHost.stopRoutines(this, null);
            if (!onEnabled) return;
            onEnabled = false;
            EngineHost.message(this, "OnDisable");
        }

        internal void enabledChanged()
        {
            if (!awoken || !go.activeInHierarchy || gone) return;
            if (on && !onEnabled)
            {
                onEnabled = true;
                EngineHost.message(this, "OnEnable");
            }
            else if (!on && onEnabled)
            {
                onEnabled = false;
                EngineHost.message(this, "OnDisable");
            }
        }

        public Coroutine StartCoroutine(IEnumerator routine) => EngineHost.startRoutine(this, routine, null);
        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = EngineHost.method(GetType(), methodName, value == null ? 0 : 1);
            if (m == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            return EngineHost.startRoutine(this, (IEnumerator)EngineHost.invoke(this, m, value == null ? null : new[] { value }), methodName);
        }
        public void StopAllCoroutines() => EngineHost.stopRoutines(this, null);

        public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, 0);
        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            EngineHost.invokes.Add(new EngineHost.Call { owner = this, method = methodName, at = Time.time + time, rate = repeatRate });
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator root;
        internal string method;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        internal float wakeAt = -1;
        internal Coroutine waitFor;
        internal int frame;

        internal bool ready()
        {
            if (frame == Time.frameCount) return false;
            if (waitFor != null && !waitFor.done) return false;
            return wakeAt < 0 || Time.time >= wakeAt;
        }

        internal void step()
        {
            frame = Time.frameCount;
            waitFor = null;
            wakeAt = -1;
            while (!done)
            {
                IEnumerator e = stack.Peek();
                bool more;
                try { more = e.MoveNext(); }
                catch (Exception x)
                {
                    Debug.LogException(x);
                    done = true;
                    return;
                }
                if (!more)
                {
                    stack.Pop();
                    done = stack.Count == 0;
                    continue;
                }
                object y = e.Current;
                if (y is IEnumerator n) stack.Push(n);
                else
                {
                    if (y is WaitForSeconds w) wakeAt = Time.time + w.seconds;
                    else if (y is Coroutine c) waitFor = c;
                    return;
                }
            }
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public void Reset() { }
    }

    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        float wait, until = -1;
        public WaitForSecondsRealtime(float time) { wait = time; }
        public override bool keepWaiting
        {
            get
            {
                if (until < 0) until = Time.realtimeSinceStartup + wait;
                if (Time.realtimeSinceStartup < until) return true;
                until = -1;
                return false;
            }
        }
    }
}
