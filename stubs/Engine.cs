// Stand-in for the game engine's object model (UnityEngine): objects, GameObjects, components,
// MonoBehaviour messages by name, coroutines, invokes and the player loop that the host drives one
// frame at a time. Written from the game's callers; it renders nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    public class Object
    {
        private string mName = string.Empty;
        internal bool destroyed;

        public virtual string name { get { return mName; } set { mName = value; } }

        internal static bool Alive(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

        public static implicit operator bool(Object o) { return Alive(o); }

        public static bool operator ==(Object a, Object b)
        {
            return ReferenceEquals(a, b) || (!Alive(a) && !Alive(b));
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public override bool Equals(object o) { return o is Object other ? this == other : o == null && !Alive(this); }

        public override int GetHashCode() { return base.GetHashCode(); }

        public override string ToString() { return name; }

        /// <summary>Destroys the object at the end of the frame.</summary>
        public static void Destroy(Object o)
        {
            if (Alive(o)) PlayerLoop.toDestroy.Add(o);
        }

        public static void DontDestroyOnLoad(Object o)
        {
            GameObject go = o as GameObject ?? (o as Component)?.gameObject;
            // Unity applies DontDestroyOnLoad only to a root object or a component on one, and
            // otherwise just warns. This stub instead marks the root of whatever object it is
            // given, so passing a child keeps its whole hierarchy across level loads.
            if (go) go.transform.root.gameObject.keep = true;
        }

        /// <summary>Copies a GameObject with its children and their components' serialized fields.</summary>
        public static Object Instantiate(Object original)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(source, null, map);
            foreach (var pair in map)
                if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
            PlayerLoop.Refresh(copy);
            return original is Component oc ? map[oc] : copy;
        }

        static GameObject CloneTree(GameObject s, Transform parent, Dictionary<Object, Object> map)
        {
            var c = new GameObject(parent == null ? s.name + "(Clone)" : s.name) { tag = s.tag };
            c.activeSelfField = s.activeSelf;
            c.transform.parentField = parent;
            if (parent != null) parent.children.Add(c.transform);
            c.transform.localPosition = s.transform.localPosition;
            c.transform.localRotation = s.transform.localRotation;
            c.transform.localScale = s.transform.localScale;
            map[s] = c;
            map[s.transform] = c.transform;
            foreach (Component comp in s.components)
            {
                if (comp is Transform) continue;
                var n = (Component)Activator.CreateInstance(comp.GetType(), true);
                c.Attach(n);
                map[comp] = n;
            }
            foreach (Transform child in s.transform.children)
                CloneTree(child.gameObject, c.transform, map);
            return c;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            if (from is Behaviour b) ((Behaviour)to).enabledField = b.enabledField;
            // Every public or [SerializeField] field is copied, including types Unity does not
            // serialize, such as a dictionary, which Unity would leave at its field initializer in
            // the clone.
            for (Type t = from.GetType(); t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (f.IsPublic || f.IsDefined(typeof(SerializeField)))
                        f.SetValue(to, Remap(f.GetValue(from), map));
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out Object m) ? m : o;
            if (value is Array a)
            {
                var copy = (Array)a.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(Remap(item, map));
                return copy;
            }
            // Plain [Serializable] class instances, and plain elements inside a copied array or
            // list, come back as the same reference, so a clone shares them with its source. Unity
            // serializes such values by value and gives the clone its own copies.
            return value;
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in PlayerLoop.objects.ToArray())
                if (go.activeInHierarchy && !go.IsAsset)
                    foreach (Component c in go.components)
                        if (type.IsInstanceOfType(c)) return c;
            return null;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfField = true;
        internal bool keep;
        internal bool assetField;

        public string tag = "Untagged";

        public Transform transform { get; private set; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            PlayerLoop.objects.Add(this);
        }

        /// <summary>Host side: a prefab asset, which is never part of a scene and only serves Instantiate.</summary>
        public static GameObject Asset(string name)
        {
            var go = new GameObject(name) { assetField = true };
            PlayerLoop.objects.Remove(go);
            return go;
        }

        internal bool IsAsset { get { return transform.root.gameObject.assetField; } }

        public bool activeSelf { get { return activeSelfField; } }

        public bool activeInHierarchy
        {
            get { return activeSelfField && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (activeSelfField == value) return;
            activeSelfField = value;
            PlayerLoop.Refresh(this);
        }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            InitSerializedFields(c);
            Attach(c);
            PlayerLoop.RefreshComponent(c);
            return c;
        }

        // Serialized strings, arrays and lists start empty rather than null, as the engine gives them.
        static void InitSerializedFields(Component c)
        {
            for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!(f.IsPublic || f.IsDefined(typeof(SerializeField))) || f.GetValue(c) != null) continue;
                    if (f.FieldType == typeof(string)) f.SetValue(c, string.Empty);
                    else if (f.FieldType.IsArray) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
                    else if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>))
                        f.SetValue(c, Activator.CreateInstance(f.FieldType));
                }
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (Component c in components)
                if (c is T t) list.Add(t);
            return list.ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            T[] all = GetComponentsInChildren<T>();
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

        /// <summary>This object and its children, leaving the inactive ones out unless includeInactive.</summary>
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var list = new List<T>();
            Collect(this, list, includeInactive);
            return list.ToArray();
        }

        static void Collect<T>(GameObject go, List<T> list, bool includeInactive)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            foreach (Component c in go.components)
                if (c is T t) list.Add(t);
            foreach (Transform child in go.transform.children)
                Collect(child.gameObject, list, includeInactive);
        }

        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws an
        /// exception for a tag missing from the tag manager.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject go in PlayerLoop.objects)
                if (go.tag == tag && go.activeInHierarchy && go) return go;
            return null;
        }

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            if (!Deliver(methodName, value) && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            for (Transform t = transform; t != null; t = t.parent)
                received |= t.gameObject.Deliver(methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        /// <summary>Calls the method on the components of an active object; an inactive one receives nothing.</summary>
        bool Deliver(string methodName, object value)
        {
            bool received = false;
            if (!activeInHierarchy) return false;
            foreach (Component c in components.ToArray())
                received |= PlayerLoop.Call(c, methodName, value);
            return received;
        }
    }

    public class Component : Object
    {
        internal bool awoken, live, started;

        public GameObject gameObject { get; internal set; }

        public Transform transform { get { return gameObject.transform; } }

        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

        internal virtual bool IsEnabled { get { return true; } }

        public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return gameObject.GetComponentsInChildren<T>(includeInactive); }

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            gameObject.SendMessage(methodName, value, options);
        }

        public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            gameObject.SendMessageUpwards(methodName, value, options);
        }
    }

    public class Behaviour : Component
    {
        internal bool enabledField = true;

        public bool enabled
        {
            get { return enabledField; }
            set
            {
                if (enabledField == value) return;
                enabledField = value;
                PlayerLoop.RefreshComponent(this);
            }
        }

        internal override bool IsEnabled { get { return enabledField; } }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float resumeTime;
        internal AsyncOperation waitFor;
        internal bool done;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var co = new Coroutine { owner = this, routine = routine };
            PlayerLoop.coroutines.Add(co);
            PlayerLoop.Step(co);
            return co;
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine((IEnumerator)PlayerLoop.FindMethod(GetType(), methodName, 0).Invoke(this, null));
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine co in PlayerLoop.coroutines)
                if (co.owner == (object)this) co.done = true;
        }

        public void Invoke(string methodName, float time)
        {
            PlayerLoop.invokes.Add(new KeyValuePair<float, Action>(Time.time + time, () => PlayerLoop.Call(this, methodName, null)));
        }
    }

    /// <summary>
    /// Host side: the engine's player loop. The host registers a builder for each level name, and
    /// advances frames; each frame runs Start, FixedUpdate, Update, coroutines, invokes, LateUpdate
    /// and then the destroys, as the engine does.
    /// </summary>
    public static class PlayerLoop
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> toDestroy = new List<Object>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<KeyValuePair<float, Action>> invokes = new List<KeyValuePair<float, Action>>();
        static readonly Dictionary<string, Action> levels = new Dictionary<string, Action>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        internal static bool building;
        internal static string pendingLevel;
        internal static AsyncOperation pendingOperation;

        /// <summary>Registers the builder that lays out a level's objects, as a scene file would.</summary>
        public static void AddLevel(string name, Action build) { levels[name] = build; }

        /// <summary>Lays out objects as a scene load does: every Awake runs once all are linked.</summary>
        public static void Build(Action build)
        {
            building = true;
            try { build(); }
            finally { building = false; }
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent == null) Refresh(go);
        }

        /// <summary>Destroys every object and forgets levels, time and input: a fresh engine.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent == null) DestroyNow(go);
            objects.Clear(); toDestroy.Clear(); coroutines.Clear(); invokes.Clear(); levels.Clear();
            pendingLevel = null; pendingOperation = null;
            Time.time = 0f; Time.timeScale = 1f; Time.deltaTime = 0f;
            Input.touches = new Touch[0];
            Application.loadedLevelName = string.Empty;
            AudioListener.pause = false;
        }

        /// <summary>Runs frames of dt seconds for the given time, calling perFrame before each.</summary>
        public static void Run(float seconds, float dt = 1f / 30f, Action perFrame = null)
        {
            for (float t = 0f; t < seconds; t += dt)
            {
                perFrame?.Invoke();
                Frame(dt);
            }
        }

        public static void Frame(float dt)
        {
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;
            if (pendingLevel != null) LoadPendingLevel();
            var all = new List<Component>();
            foreach (GameObject go in objects.ToArray())
                all.AddRange(go.components);
            foreach (Component c in all)
                if (c.live && !c.started) { c.started = true; Call(c, "Start", null); }
            // FixedUpdate runs exactly once per frame here, just before Update and with the
            // frame's Time.deltaTime. Unity runs it on its fixed timestep, zero or several times
            // per frame, so fixed-step code advances at the frame rate in this stub.
            foreach (string step in new[] { "FixedUpdate", "Update" })
                foreach (Component c in all)
                    if (c.live && c.started) Call(c, step, null);
            foreach (Coroutine co in coroutines.ToArray()) Step(co);
            coroutines.RemoveAll(co => co.done);
            foreach (var invoke in invokes.ToArray())
                if (invoke.Key <= Time.time) { invokes.Remove(invoke); invoke.Value(); }
            foreach (Component c in all)
                if (c.live && c.started) Call(c, "LateUpdate", null);
            foreach (Object o in toDestroy.ToArray()) DestroyNow(o);
            toDestroy.Clear();
            Input.keysDown.Clear();
        }

        /// <summary>Sends OnApplicationPause to every running behaviour, as the host does when the app is paused.</summary>
        public static void Pause(bool paused)
        {
            foreach (GameObject go in objects.ToArray())
                foreach (Component c in go.components.ToArray())
                    if (c.live) Call(c, "OnApplicationPause", paused);
        }

        internal static void RequestLevel(string name, AsyncOperation operation)
        {
            pendingLevel = name;
            pendingOperation = operation;
        }

        static void LoadPendingLevel()
        {
            string name = pendingLevel;
            AsyncOperation operation = pendingOperation;
            pendingLevel = null;
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent == null && !go.keep) DestroyNow(go);
            Console.WriteLine("[level] " + name);
            Application.loadedLevelName = name;
            if (levels.TryGetValue(name, out Action build)) Build(build);
            else Debug.LogError("Level '" + name + "' is not registered");
            if (operation != null) operation.isDone = true;
        }

        /// <summary>After a change of activity: Awake runs for the whole hierarchy first, then OnEnable or OnDisable.</summary>
        internal static void Refresh(GameObject go)
        {
            var all = new List<Component>(go.GetComponentsInChildren<Component>(true));
            foreach (Component c in all) Awake(c);
            foreach (Component c in all) RefreshComponent(c);
        }

        static void Awake(Component c)
        {
            if (c.destroyed || building || c.gameObject.IsAsset || c.awoken || !c.gameObject.activeInHierarchy) return;
            c.awoken = true;
            Call(c, "Awake", null);
        }

        internal static void RefreshComponent(Component c)
        {
            GameObject go = c.gameObject;
            if (c.destroyed || building || go.IsAsset) return;
            Awake(c);
            bool live = go.activeInHierarchy && c.awoken && c.IsEnabled && !c.destroyed;
            if (live != c.live) { c.live = live; Call(c, live ? "OnEnable" : "OnDisable", null); }
            if (!go.activeInHierarchy)
                foreach (Coroutine co in coroutines)
                    if (co.owner == (object)c) co.done = true;
        }

        static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                foreach (Component c in go.components.ToArray()) DestroyNow(c);
                go.destroyed = true;
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                objects.Remove(go);
                return;
            }
            var comp = (Component)o;
            if (comp.live) { comp.live = false; Call(comp, "OnDisable", null); }
            if (comp.awoken) Call(comp, "OnDestroy", null);
            comp.destroyed = true;
            comp.gameObject.components.Remove(comp);
            foreach (Coroutine co in coroutines)
                if (co.owner == (object)comp) co.done = true;
        }

        internal static void Step(Coroutine co)
        {
            if (co.done) return;
            if (!Object.Alive(co.owner)) { co.done = true; return; }
            if (Time.time < co.resumeTime || (co.waitFor != null && !co.waitFor.isDone)) return;
            co.waitFor = null;
            if (!co.routine.MoveNext()) { co.done = true; return; }
            if (co.routine.Current is WaitForSeconds wait) co.resumeTime = Time.time + wait.seconds;
            // Only WaitForSeconds and AsyncOperation make a coroutine wait. Any other yielded
            // value, including a Coroutine returned by StartCoroutine, resumes it on the next
            // frame, whereas Unity waits for a yielded Coroutine to finish.
            co.waitFor = co.routine.Current as AsyncOperation;
        }

        internal static MethodInfo FindMethod(Type type, string name, int argCount)
        {
            string key = type.FullName + "." + name + "/" + argCount;
            if (methods.TryGetValue(key, out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length == argCount) { found = m; break; }
            return methods[key] = found;
        }

        /// <summary>Calls a method by name, of any visibility, with or without the argument; reports whether one was found.</summary>
        internal static bool Call(Component target, string name, object arg)
        {
            MethodInfo m = FindMethod(target.GetType(), name, 1);
            object[] args = new[] { arg };
            if (m == null || (arg != null && !m.GetParameters()[0].ParameterType.IsInstanceOfType(arg)))
            {
                m = FindMethod(target.GetType(), name, 0);
                args = null;
            }
            if (m == null) return false;
            try { m.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            return true;
        }
    }
}
