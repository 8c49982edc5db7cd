// Stand-in for the Unity engine (UnityEngine): objects, game objects and components, with the engine's lifetime
// (Awake, OnEnable, OnDisable, OnDestroy), Instantiate and Destroy. A plain stand-in, not a rebuild of the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        int id = ++nextId;
        internal bool destroyed;
        string _name = string.Empty;

        public virtual string name { get => _name; set => _name = value; }

        /// <summary>A destroyed object reads as null, as in the engine.</summary>
        public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => !a || !b ? !a && !b : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => ReferenceEquals(this, o) || (o == null && !this);
        public override int GetHashCode() => id;
        public override string ToString() => name + " (" + GetType().FullName + ")";

        public static T Instantiate<T>(T original) where T : Object
        {
            if (original is GameObject go) return CloneTree(go) as T;
            // A null original fails here with a NullReferenceException, whereas the engine throws
            // an ArgumentException saying the object to instantiate is null.
            var c = original as Component;
            var map = new Dictionary<object, object>();
            CloneTree(c.gameObject, map);
            return (T)map[c];
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T copy = Instantiate(original);
            Transform t = copy is GameObject g ? g.transform : (copy as Component).transform;
            // Position and rotation are set only after the copy has already run Awake and
            // OnEnable, so those see the original's placement; the engine places the copy before
            // they run.
            t.position = position;
            t.rotation = rotation;
            return copy;
        }

        /// <summary>Copies the hierarchy; references that point inside it are pointed at the copies.</summary>
        static GameObject CloneTree(GameObject root, Dictionary<object, object> map = null)
        {
            map ??= new Dictionary<object, object>();
            var copies = new List<Object>();
            foreach (GameObject go in root.transform.Tree().Select(t => t.gameObject))
            {
                var g = (GameObject)go.MemberwiseClone();
                map[go] = g;
                copies.Add(g);
                foreach (Component c in go.components)
                {
                    var cc = (Component)c.MemberwiseClone();
                    map[c] = cc;
                    copies.Add(cc);
                }
            }
            foreach (Object o in copies)
            {
                o.id = ++nextId;
                o.destroyed = false;
                for (Type t = o.GetType(); t != null; t = t.BaseType)
                {
                    // Every instance field is copied, including private and unserialized ones, and
                    // reference objects other than arrays, generic lists and members of the copied
                    // hierarchy stay shared with the original; the engine carries over only
                    // serialized fields.
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        f.SetValue(o, Remap(f.GetValue(o), map));
                    }
                }
                if (o is Behaviour b) b.ResetLife();
            }
            var clone = (GameObject)map[root];
            clone.asset = false;
            clone.name = root.name + "(Clone)";
            clone.transform.parentTransform = null;
            foreach (Object o in copies)
            {
                if (o is GameObject g) Host.all.Add(g);
            }
            GameObject.Refresh(clone);
            return clone;
        }

        static object Remap(object value, Dictionary<object, object> map)
        {
            if (value == null || value is string || value is Delegate) return value;
            if (map.TryGetValue(value, out object copy)) return copy;
            if (value is Array array)
            {
                var a = (Array)array.Clone();
                for (int i = 0; i < a.Length; i++) a.SetValue(Remap(a.GetValue(i), map), i);
                return a;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var l = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) l.Add(Remap(item, map));
                return l;
            }
            return value;
        }

        /// <summary>
        /// Destruction happens at once, like the engine's DestroyImmediate; the engine's Destroy
        /// waits until the end of the current frame, so the object still reads as live until then.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (!obj) return;
            if (obj is GameObject go)
            {
                List<GameObject> tree = go.transform.Tree().Select(t => t.gameObject).ToList();
                foreach (Behaviour b in tree.SelectMany(g => g.components.OfType<Behaviour>())) b.SetLive(false);
                foreach (Behaviour b in tree.SelectMany(g => g.components.OfType<Behaviour>())) b.Kill();
                go.transform.Detach();
                foreach (GameObject g in tree)
                {
                    g.destroyed = true;
                    foreach (Component c in g.components) c.destroyed = true;
                    Host.all.Remove(g);
                }
            }
            else if (obj is Component c)
            {
                if (c is Behaviour b)
                {
                    b.SetLive(false);
                    b.Kill();
                }
                // A Transform is removed here like any other component, whereas the engine refuses
                // to destroy a transform.
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
        }

        public static Object FindObjectOfType(Type type) =>
            Host.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components).FirstOrDefault(type.IsInstanceOfType);
        public static T FindObjectOfType<T>() where T : Object => FindObjectOfType(typeof(T)) as T;
    }

    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool asset;
        bool _active = true;

        public Transform transform { get; private set; }
        public string tag = "Untagged";
        public GameObject gameObject => this;

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            bool rect = components.Contains(typeof(RectTransform));
            transform = rect ? new RectTransform() : new Transform();
            transform.gameObject = this;
            this.components.Add(transform);
            Host.all.Add(this);
            foreach (Type t in components.Where(t => t != typeof(RectTransform))) AddComponent(t);
        }

        public bool activeSelf => _active;
        public bool activeInHierarchy => _active && !asset && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (_active == value) return;
            _active = value;
            Refresh(this);
        }

        /// <summary>Brings every behaviour in the hierarchy in line with its active and enabled state.</summary>
        internal static void Refresh(GameObject root)
        {
            foreach (Transform t in root.transform.Tree().ToList())
            {
                foreach (Behaviour b in t.gameObject.components.OfType<Behaviour>().ToList()) b.Refresh();
            }
        }

        /// <summary>
        /// Any string is compared, defined as a tag or not; the engine reports an error for a tag
        /// that is not defined.
        /// </summary>
        public bool CompareTag(string tag) => this.tag == tag;

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes<RequireComponent>(true))
            {
                if (GetComponent(r.type) == null) AddComponent(r.type);
            }
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            if (c is Behaviour b) b.Refresh();
            return c;
        }

        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) =>
            transform.Tree().Where(t => includeInactive || t.gameObject.activeInHierarchy)
                .SelectMany(t => t.gameObject.components.OfType<T>()).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public bool CompareTag(string tag) => gameObject.CompareTag(tag);
        public Component GetComponent(Type type) => gameObject.GetComponent(type);
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
    }

    public class Behaviour : Component
    {
        bool _enabled = true;
        internal bool awoken, live, started;

        public bool enabled
        {
            get => _enabled;
            set { _enabled = value; Refresh(); }
        }

        internal void ResetLife() => awoken = live = started = false;

        internal void Refresh()
        {
            bool active = !Host.loading && !destroyed && gameObject.activeInHierarchy;
            if (active && !awoken)
            {
                awoken = true;
                Message("Awake");
                active = !destroyed && gameObject.activeInHierarchy;
            }
            SetLive(active && _enabled);
        }

        internal void SetLive(bool value)
        {
            if (live == value) return;
            live = value;
            Message(value ? "OnEnable" : "OnDisable");
        }

        internal void Kill()
        {
            if (awoken) Message("OnDestroy");
            Host.Forget(this);
        }

        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        /// <summary>Finds a message by name on the script's type and its base types, private or not.</summary>
        internal static MethodInfo Find(Type type, string name, int args)
        {
            if (methods.TryGetValue((type, name, args), out MethodInfo m)) return m;
            for (Type t = type; m == null && t != null && t != typeof(Behaviour); t = t.BaseType)
            {
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args);
            }
            return methods[(type, name, args)] = m;
        }

        internal bool Message(string name, object arg = null)
        {
            MethodInfo m = Find(GetType(), name, arg == null ? 0 : 1);
            if (m == null) return false;
            try
            {
                m.Invoke(this, arg == null ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                // The script's exception is rethrown to the caller with its original stack trace,
                // where the engine logs it and carries on.
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
            return true;
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time) => Host.Schedule(this, methodName, time);
        public void CancelInvoke() => Host.Cancel(this);
        public Coroutine StartCoroutine(IEnumerator routine) => Host.Start(this, routine);
    }
}
