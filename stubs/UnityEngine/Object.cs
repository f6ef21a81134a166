// Stand-in for the Unity engine (UnityEngine.Object): identity, destroyed objects equal to null, Instantiate's deep copy, Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.Events;

namespace UnityEngine
{
    public class Object
    {
        static int ids;
        int id = ++ids;
        string objName = "";
        internal bool dead, gone;

        public virtual string name { get => objName; set => objName = value; }
        public override string ToString() => name + " (" + GetType().FullName + ")";
        public override bool Equals(object other) => (other == null || other is Object) && this == other as Object;
        public override int GetHashCode() => id;
        public static bool operator ==(Object a, Object b)
        {
            bool an = a is null || a.dead, bn = b is null || b.dead;
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !(o is null) && !o.dead;

        public static T Instantiate<T>(T original) where T : Object => (T)copy(original, null, false, null, default);
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object => (T)copy(original, parent, worldPositionStays, null, default);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)copy(original, null, false, position, rotation);

        public static void Destroy(Object obj)
        {
            if (!obj) return;
            if (obj is Transform) { Debug.LogError("Destroying the transform component is not permitted."); return; }
            // The object and, for a game object, its components and child objects are marked dead
            // at once, so they compare equal to null straight away. Unity instead keeps a
            // destroyed object non-null until the end of the frame.
            markDead(obj);
            EngineHost.doomed.Add(obj);
        }

        public static void DestroyImmediate(Object obj)
        {
            if (obj is null || obj.gone) return;
            if (obj is Transform) { Debug.LogError("Destroying the transform component is not permitted."); return; }
            finish(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            Transform t = target is GameObject g ? g.transform : ((Component)target).transform;
            while (t.up != null) t = t.up;
            t.go.keep = true;
        }

        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
        public static Object FindObjectOfType(Type type)
        {
            Object[] all = FindObjectsOfType(type);
            return all.Length > 0 ? all[0] : null;
        }
        public static Object[] FindObjectsOfType(Type type)
        {
            List<Object> list = new List<Object>();
            // Only components under root game objects are gathered here. Asking for
            // typeof(GameObject) therefore gives an empty array, while Unity returns the matching
            // game objects.
            foreach (GameObject g in EngineHost.roots.ToArray())
                foreach (Component c in g.GetComponentsInChildren<Component>())
                    if (type.IsInstanceOfType(c) && !c.dead) list.Add(c);
            return list.ToArray();
        }

        static void markDead(Object o)
        {
            o.dead = true;
            if (o is GameObject g)
            {
                foreach (Component c in g.comps) c.dead = true;
                foreach (Transform k in g.tf.kids) markDead(k.go);
            }
        }

        internal static void finish(Object o)
        {
            if (o.gone) return;
            if (o is GameObject g)
            {
                List<GameObject> tree = new List<GameObject>();
                g.collect(tree, true);
                foreach (GameObject x in tree) x.gone = true;
                foreach (GameObject x in tree)
                    foreach (Component c in x.comps.ToArray()) bury(c);
                g.tf.attach(null);
                EngineHost.roots.Remove(g);
                foreach (GameObject x in tree) x.dead = true;
            }
            else if (o is Component c)
            {
                bury(c);
                c.go.comps.Remove(c);
            }
            o.dead = o.gone = true;
        }

        static void bury(Component c)
        {
            c.gone = true;
            if (c is MonoBehaviour m)
            {
                m.sleep();
                if (m.awoken) EngineHost.message(m, "OnDestroy");
            }
            c.dead = true;
        }

        static Object copy(Object original, Transform parent, bool stays, Vector3? position, Quaternion rotation)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?.go;
            if (src is null)
            {
                // An object that is neither a game object nor a component gets a shallow
                // memberwise clone, so its reference fields stay shared with the original. Unity
                // instead copies the object's serialized data.
                Object o = (Object)original.MemberwiseClone();
                o.id = ++ids;
                o.name = original.name + "(Clone)";
                return o;
            }
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            List<Component> pairs = new List<Component>();
            GameObject g = copyTree(src, map, pairs);
            for (int i = 0; i < pairs.Count; i++) copyFields(pairs[i], map[pairs[i]], map);
            g.name = src.name + "(Clone)";
            Vector3 world = src.tf.position;
            g.tf.attach(parent);
            if (position != null)
            {
                g.tf.position = position.Value;
                g.tf.rotation = rotation;
            }
            else if (parent is null || stays) g.tf.position = world;
            if (g.activeInHierarchy) EngineHost.wakeTree(g);
            return (Object)map[original];
        }

        static GameObject copyTree(GameObject src, Dictionary<object, object> map, List<Component> pairs)
        {
            GameObject g = new GameObject(src.name);
            g.self = src.self;
            g.tag = src.tag;
            map[src] = g;
            map[src.tf] = g.tf;
            pairs.Add(src.tf);
            foreach (Component c in src.comps)
            {
                if (c is Transform || c.gone) continue;
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                g.attach(n);
                map[c] = n;
                pairs.Add(c);
            }
            foreach (Transform k in src.tf.kids)
                if (!k.go.gone) copyTree(k.go, map, pairs).tf.attach(g.tf);
            return g;
        }

        static readonly Func<object, object> memberwise = (Func<object, object>)Delegate.CreateDelegate(typeof(Func<object, object>),
            typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic));
        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

        static FieldInfo[] fields(Type type)
        {
            if (fieldCache.TryGetValue(type, out FieldInfo[] found)) return found;
            List<FieldInfo> list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.Attributes & FieldAttributes.NotSerialized) == 0 && !f.IsInitOnly && serializable(f.FieldType)
                        && (f.IsPublic || f.DeclaringType.Assembly == typeof(Object).Assembly || f.IsDefined(typeof(SerializeField))))
                        list.Add(f);
            return fieldCache[type] = list.ToArray();
        }

        static bool serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || typeof(UnityEventBase).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && serializable(t.GetElementType());
            if (t.IsGenericType) return t.GetGenericTypeDefinition() == typeof(List<>) && serializable(t.GetGenericArguments()[0]);
            if (t.IsValueType && t.Namespace == "UnityEngine") return true;
            return (t.Attributes & TypeAttributes.Serializable) != 0 && !typeof(Delegate).IsAssignableFrom(t) && t.Namespace?.StartsWith("System") != true;
        }

        static void copyFields(object src, object dst, Dictionary<object, object> map)
        {
            foreach (FieldInfo f in fields(src.GetType())) f.SetValue(dst, remap(f.GetValue(src), map));
            if (src is Behaviour b) ((Behaviour)dst).on = b.on;
        }

        static object remap(object v, Dictionary<object, object> map)
        {
            switch (v)
            {
                case null: return null;
                case string: return v;
                case Object o: return map.TryGetValue(o, out object c) ? c : o;
                case UnityEventBase e: return e.copy(map);
                case Array a:
                    Array r = (Array)a.Clone();
                    if (!a.GetType().GetElementType().IsPrimitive)
                        for (int i = 0; i < a.Length; i++) r.SetValue(remap(a.GetValue(i), map), i);
                    return r;
                case IList l:
                    IList n = (IList)Activator.CreateInstance(v.GetType());
                    foreach (object x in l) n.Add(remap(x, map));
                    return n;
            }
            if (v.GetType().IsValueType) return v;
            object copy = memberwise(v);
            copyFields(v, copy, map);
            return copy;
        }

        internal static Delegate rebind(Delegate d, Dictionary<object, object> map)
        {
            object t = d.Target;
            if (t is Object && map.TryGetValue(t, out object to)) return Delegate.CreateDelegate(d.GetType(), to, d.Method);
            if (t == null || !t.GetType().IsDefined(typeof(CompilerGeneratedAttribute))) return d;
            object n = memberwise(t);
            bool changed = false;
            foreach (FieldInfo f in t.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                if (f.GetValue(t) is Object fo && map.TryGetValue(fo, out object fc))
                {
                    f.SetValue(n, fc);
                    changed = true;
                }
            return changed ? Delegate.CreateDelegate(d.GetType(), n, d.Method) : d;
        }
    }
}
