// Stand-in for the Unity engine (not Unity's code): objects, the scene graph, the lifecycle and coroutines,
// written from what the scripts and the start call, behaving as Unity does where the scripts rely on it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed;

        public virtual string name { get => objectName; set => objectName = value; }

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override bool Equals(object o) => o is Object u ? this == u : o == null && destroyed;
        public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);

        /// <summary>
        /// The delay t is ignored here: the object is queued and destroyed at the end of the
        /// current Frame, unlike Unity, which waits t seconds before destroying it.
        /// </summary>
        public static void Destroy(Object obj, float t = 0) { if (obj) PlayerLoop.pendingDestroy.Add(obj); }
        public static void DestroyImmediate(Object obj) => PlayerLoop.DestroyNow(obj);
        public static void DestroyObject(Object obj) => Destroy(obj);
        /// <summary>
        /// This is an empty body here, while Unity moves the object into a scene that outlives
        /// scene loads; NewSession still clears every object.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { }

        public static Object FindObjectOfType(Type type) => FindObjectsOfType(type).FirstOrDefault();
        /// <summary>
        /// Only the components of active objects are searched, so asking for the GameObject type
        /// gives an empty array here, unlike Unity, which returns the active GameObjects.
        /// </summary>
        public static Object[] FindObjectsOfType(Type type) =>
            PlayerLoop.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).Where(type.IsInstanceOfType).ToArray();

        public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Instantiate((Object)original, parent);
        public static Object Instantiate(Object original) => Instantiate(original, null);

        static Object Instantiate(Object original, Transform parent)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            var source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            var clone = CloneHierarchy(source, map);
            clone.name = source.name + "(Clone)";
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
                ((Component)pair.Value).CopyFrom((Component)pair.Key, o => o != null && map.TryGetValue(o, out var c) ? c : o);
            if (parent != null) clone.transform.SetParent(parent, false);
            PlayerLoop.Activate(clone);
            return original is GameObject ? clone : map[original];
        }

        static GameObject CloneHierarchy(GameObject source, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            go.self = source.self;
            var t = go.transform;
            t.localPosition = source.transform.localPosition;
            t.localRotation = source.transform.localRotation;
            t.localScale = source.transform.localScale;
            if (t is RectTransform rt) rt.sizeDelta = ((RectTransform)source.transform).sizeDelta;
            map[source] = go;
            map[source.transform] = t;
            foreach (var c in source.components.Where(c => !(c is Transform)))
                map[c] = go.AttachComponent(c.GetType(), false);
            foreach (Transform child in source.transform)
                CloneHierarchy(child.gameObject, map).transform.SetParent(t, false);
            return go;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool self = true;
        internal bool inScene = true;

        public Transform transform { get; }
        public GameObject gameObject => this;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            transform.gameObject = this;
            this.components.Add(transform);
            PlayerLoop.objects.Add(this);
            foreach (var type in components.Where(c => c != typeof(RectTransform)))
                AddComponent(type);
        }

        public bool activeSelf => self;
        public bool activeInHierarchy => self && inScene && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (self == value) return;
            bool was = activeInHierarchy;
            self = value;
            PlayerLoop.ActiveChanged(this, was);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type) => AttachComponent(type, true);

        internal Component AttachComponent(Type type, bool wake)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            if (wake && activeInHierarchy && !PlayerLoop.loading && c is MonoBehaviour b) PlayerLoop.Wake(b);
            return c;
        }

        /// <summary>
        /// This stub calls receivers even when the object is inactive, while Unity does not send
        /// messages to inactive objects.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            bool received = false;
            foreach (var b in components.OfType<MonoBehaviour>().ToList())
            {
                var m = PlayerLoop.FindMethod(b.GetType(), methodName, 1) ?? PlayerLoop.FindMethod(b.GetType(), methodName, 0);
                if (m == null) continue;
                received = true;
                m.Invoke(b, m.GetParameters().Length == 1 ? new[] { value } : null);
            }
            if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public static GameObject Find(string name)
        {
            var parts = name.TrimStart('/').Split(new[] { '/' }, 2);
            foreach (var go in PlayerLoop.objects.Where(g => g.name == parts[0] && g.activeInHierarchy).ToList())
            {
                var t = parts.Length == 1 ? go.transform : go.transform.Find(parts[1]);
                if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            return null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        // Copies what Unity's Instantiate copies: the serialized fields, with references into the copied hierarchy remapped.
        internal virtual void CopyFrom(Component source, Func<Object, Object> remap)
        {
            for (var type = GetType(); type != typeof(MonoBehaviour) && type != typeof(Behaviour) && type != typeof(Component); type = type.BaseType)
            {
                bool engine = type.Assembly == typeof(Component).Assembly;
                foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || !(engine || f.IsPublic || f.IsDefined(typeof(SerializeField)))) continue;
                    var v = f.GetValue(source);
                    if (v is Events.UnityEventBase) continue;
                    if (v is Object o) v = remap(o);
                    else if (v is Material[] mats) v = mats.Select(m => m == null ? null : new Material(m)).ToArray();
                    else if (v is Array a) v = a.Clone();
                    else if (v is IList list && v.GetType().IsGenericType) v = Activator.CreateInstance(v.GetType(), list);
                    else if (v != null && !(v is string) && !f.FieldType.IsValueType) continue;
                    f.SetValue(this, v);
                }
            }
            if (this is Behaviour b) b.isEnabled = ((Behaviour)source).isEnabled;
        }
    }

    public class Behaviour : Component
    {
        internal bool isEnabled = true;
        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (this is MonoBehaviour b && b.awoken && gameObject.activeInHierarchy)
                    PlayerLoop.Call(b, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            var c = new Coroutine(this, routine);
            PlayerLoop.coroutines.Add(c);
            c.Advance();
            return c;
        }

        public void StopCoroutine(Coroutine routine) => PlayerLoop.coroutines.Remove(routine);
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public void Reset() { }
    }

    public class AsyncOperation : YieldInstruction
    {
        /// <summary>
        /// Every AsyncOperation here starts out done, so a coroutine that yields one resumes on the
        /// next frame; in Unity isDone stays false until the operation finishes.
        /// </summary>
        public bool isDone { get; internal set; } = true;
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        object waitingOn;
        float resumeTime;
        int resumeFrame;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }

        internal bool Ready =>
            PlayerLoop.frameCount >= resumeFrame && waitingOn switch
            {
                WaitForSeconds _ => Time.time >= resumeTime - 1e-4f,
                AsyncOperation op => op.isDone,
                CustomYieldInstruction y => !y.keepWaiting,
                Coroutine c => c.done,
                _ => true
            };

        internal void Advance()
        {
            try
            {
                while (stack.Count > 0)
                {
                    var top = stack.Peek();
                    if (!top.MoveNext()) { stack.Pop(); continue; }
                    if (top.Current is IEnumerator nested && !(top.Current is CustomYieldInstruction)) { stack.Push(nested); continue; }
                    waitingOn = top.Current;
                    resumeFrame = PlayerLoop.frameCount + 1;
                    if (waitingOn is WaitForSeconds w) resumeTime = Time.time + w.seconds;
                    return;
                }
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            done = true;
            PlayerLoop.coroutines.Remove(this);
        }
    }

    // The host's side of the engine: the scene, the frames and the loading of a new play session.
    public static class PlayerLoop
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static bool loading;
        internal static int frameCount;
        static readonly Dictionary<Assembly, List<(FieldInfo, object)>> initialStatics = new Dictionary<Assembly, List<(FieldInfo, object)>>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        // A new play session: an empty scene, and the static state of the scripts set back as a domain reload does.
        public static void NewSession(Assembly scripts)
        {
            foreach (var go in objects) go.destroyed = true;
            objects.Clear(); coroutines.Clear(); pendingDestroy.Clear();
            frameCount = 0; Time.time = 0;
            Input.Clear(); Debug.logs.Clear(); Resources.Clear(); AndroidJavaObject.calls.Clear();
            if (!initialStatics.ContainsKey(scripts))
            {
                var types = scripts.GetTypes().Where(t => !t.ContainsGenericParameters).ToList();
                types.AddRange(types.SelectMany(t => Bases(t)).Where(t => t.IsGenericType && t.Assembly == scripts).ToList());
                initialStatics[scripts] = types.Distinct().SelectMany(t =>
                {
                    RuntimeHelpers.RunClassConstructor(t.TypeHandle);
                    return t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(f => !f.IsLiteral && !f.IsInitOnly).Select(f => (f, f.GetValue(null)));
                }).ToList();
            }
            foreach (var (field, value) in initialStatics[scripts]) field.SetValue(null, value);
        }

        static IEnumerable<Type> Bases(Type t) { for (t = t.BaseType; t != null; t = t.BaseType) yield return t; }

        public static IEnumerable<Transform> Roots => objects.Where(g => g.transform.parent == null).Select(g => g.transform).ToList();

        public static void BeginLoad() => loading = true;

        // Ends the scene's loading: Awake and OnEnable for what is active, as Unity does when a scene opens.
        public static void EndLoad()
        {
            loading = false;
            foreach (var root in Roots) Activate(root.gameObject);
        }

        // One frame; the host's input events (touches, clicks, messages from the Android side) come before the Updates.
        public static void Frame(Action events = null)
        {
            frameCount++;
            Time.time += Time.deltaTime;
            foreach (var b in Behaviours().Where(b => !b.started).ToList())
                if (Live(b)) { b.started = true; Call(b, "Start"); }
            events?.Invoke();
            foreach (var b in Behaviours().ToList()) if (b.started && Live(b)) Call(b, "Update");
            foreach (var c in coroutines.ToList())
            {
                if (!coroutines.Contains(c)) continue;
                if (!c.owner || !c.owner.gameObject.activeInHierarchy) { coroutines.Remove(c); continue; }
                if (c.Ready) c.Advance();
            }
            foreach (var b in Behaviours().ToList()) if (b.started && Live(b)) Call(b, "LateUpdate");
            while (pendingDestroy.Count > 0)
            {
                var o = pendingDestroy[0];
                pendingDestroy.RemoveAt(0);
                DestroyNow(o);
            }
        }

        static bool Live(MonoBehaviour b) => !b.destroyed && b.isEnabled && b.awoken && b.gameObject.activeInHierarchy;

        static IEnumerable<MonoBehaviour> Behaviours() => objects.SelectMany(g => g.components).OfType<MonoBehaviour>();

        internal static void Wake(MonoBehaviour b)
        {
            if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
            if (b.isEnabled && !b.destroyed && b.gameObject.activeInHierarchy) Call(b, "OnEnable");
        }

        internal static void Activate(GameObject go)
        {
            if (loading || !go.activeInHierarchy) return;
            foreach (var b in go.components.OfType<MonoBehaviour>().ToList()) Wake(b);
            foreach (Transform child in go.transform) Activate(child.gameObject);
        }

        static void Deactivate(GameObject go)
        {
            if (!go.self) return;
            foreach (var b in go.components.OfType<MonoBehaviour>().ToList())
                if (b.awoken && b.isEnabled) Call(b, "OnDisable");
            foreach (Transform child in go.transform) Deactivate(child.gameObject);
        }

        internal static void ActiveChanged(GameObject go, bool was)
        {
            if (loading || !go.inScene) return;
            bool now = go.activeInHierarchy;
            if (now && !was) Activate(go);
            if (was && !now)
            {
                bool self = go.self;
                go.self = true;
                Deactivate(go);
                go.self = self;
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (!obj) return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.Cast<Transform>().ToList()) DestroyNow(child.gameObject);
                bool active = go.activeInHierarchy;
                foreach (var c in go.components.ToList()) DestroyComponent(c, active);
                go.destroyed = true;
                go.transform.SetParent(null, false);
                objects.Remove(go);
            }
            else if (obj is Component c)
            {
                DestroyComponent(c, c.gameObject.activeInHierarchy);
                c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        static void DestroyComponent(Component c, bool active)
        {
            if (c is MonoBehaviour b && b.awoken)
            {
                if (active && b.isEnabled) Call(b, "OnDisable");
                Call(b, "OnDestroy");
            }
            if (!(c is Transform)) c.destroyed = true;
            coroutines.RemoveAll(r => r.owner == c);
        }

        internal static MethodInfo FindMethod(Type type, string name, int parameters)
        {
            var key = (type, name, parameters);
            if (methods.TryGetValue(key, out var m)) return m;
            for (var t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == parameters);
            return methods[key] = m;
        }

        internal static void Call(MonoBehaviour b, string name)
        {
            var m = FindMethod(b.GetType(), name, 0);
            if (m == null) return;
            try
            {
                var r = m.Invoke(b, null);
                if (r is IEnumerator e) b.StartCoroutine(e);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }
    }
}
