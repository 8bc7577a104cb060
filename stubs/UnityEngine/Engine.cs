// Stand-in for the Unity player itself: the player loop (messages, coroutines, destroys), Instantiate,
// Time and coroutine yields. Engine is the stand-in's own door for the host, which Unity has no need of:
// the host runs frames through it and makes prefabs with it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static float fixedDeltaTime = 0.02f;
        public static int frameCount { get; internal set; }
    }

    public class YieldInstruction { }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class WaitForSecondsRealtime : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSecondsRealtime(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object waiting;
        internal float resumeAt;
        internal int steppedFrame;
        internal bool done;
    }

    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static int suspended;
        static bool makingPrefab;
        static float fixedTime;

        /// <summary>Every exception a message or coroutine threw (Unity logs them and goes on).</summary>
        public static readonly List<Exception> Errors = new List<Exception>();

        /// <summary>The scene's root objects, the DontDestroyOnLoad ones included, in creation order.</summary>
        public static IEnumerable<GameObject> Roots { get { return objects.Where(g => !g.destroyed && g.transform.parent == null).ToList(); } }

        /// <summary>Makes an object kept outside the scene, for Instantiate to copy into it: it gets no messages.</summary>
        public static GameObject NewPrefab(string name, params Type[] components)
        {
            makingPrefab = true;
            try { return new GameObject(name, components); }
            finally { makingPrefab = false; }
        }

        internal static void Register(GameObject go)
        {
            go.prefab = makingPrefab;
            go.sceneHandle = SceneManager.activeHandle;
            if (!makingPrefab) objects.Add(go);
        }

        /// <summary>A child takes its new parent's place: in the scene, or among the prefabs.</summary>
        internal static void MoveInto(GameObject go, GameObject parent)
        {
            foreach (GameObject g in Tree(go))
            {
                if (g.prefab && !parent.prefab) objects.Add(g);
                if (!g.prefab && parent.prefab) objects.Remove(g);
                g.prefab = parent.prefab;
                g.sceneHandle = parent.sceneHandle;
            }
        }

        internal static IEnumerable<GameObject> Tree(GameObject root)
        {
            yield return root;
            foreach (Transform c in root.transform.children.ToList())
                foreach (GameObject g in Tree(c.go)) yield return g;
        }

        internal static IEnumerable<Object> FindAll(Type type)
        {
            foreach (GameObject g in objects.ToList())
            {
                if (g.destroyed || !g.activeInHierarchy) continue;
                if (type.IsInstanceOfType(g)) yield return g;
                foreach (Component c in g.components.ToList())
                    if (!c.destroyed && type.IsInstanceOfType(c)) yield return c;
            }
        }

        // ---- messages ----

        internal static MethodInfo FindMessage(Type type, string name)
        {
            if (messages.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name);
            }
            messages[(type, name)] = found;
            return found;
        }

        /// <summary>Calls a message by name, private ones too; an IEnumerator one starts as a coroutine.</summary>
        internal static void Send(MonoBehaviour mb, string name, params object[] args)
        {
            MethodInfo m = FindMessage(mb.GetType(), name);
            if (m == null || mb.destroyed) return;
            try
            {
                object r = m.Invoke(mb, m.GetParameters().Length == 0 ? null : args);
                if (r is IEnumerator e) StartCoroutine(mb, e);
            }
            catch (TargetInvocationException ex) { LogException(ex.InnerException); }
        }

        static void LogException(Exception ex)
        {
            Errors.Add(ex);
            Console.Error.WriteLine(ex);
        }

        static List<MonoBehaviour> Behaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject g in objects.ToList())
                if (!g.destroyed && g.activeInHierarchy) list.AddRange(g.components.OfType<MonoBehaviour>());
            return list;
        }

        /// <summary>Sends each message to every enabled script of an active object.</summary>
        internal static void Broadcast(string name, params object[] args)
        {
            foreach (MonoBehaviour mb in Behaviours())
                if (mb.onState && mb.started && mb.enabled) Send(mb, name, args);
        }

        /// <summary>Brings a tree's scripts up to its active state: Awake, OnEnable, OnDisable.</summary>
        internal static void Sync(GameObject go)
        {
            if (go.prefab || suspended > 0 || go.destroyed) return;
            foreach (GameObject g in Tree(go))
            {
                foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToList())
                {
                    if (mb.destroyed) continue;
                    if (g.activeInHierarchy && !mb.awoken)
                    {
                        mb.awoken = true;
                        Send(mb, "Awake");
                    }
                    bool on = g.activeInHierarchy && mb.enabled && !mb.destroyed;
                    if (on && !mb.onState)
                    {
                        mb.onState = true;
                        Send(mb, "OnEnable");
                    }
                    else if (!on && mb.onState)
                    {
                        mb.onState = false;
                        Send(mb, "OnDisable");
                    }
                }
                if (!g.activeInHierarchy) StopCoroutines(g);
            }
        }

        /// <summary>Holds the messages back while a scene or a copy is put together, then sends them.</summary>
        internal static void Build(Action build, Func<IEnumerable<GameObject>> roots)
        {
            suspended++;
            try { build(); }
            finally { suspended--; }
            foreach (GameObject g in roots().ToList()) Sync(g);
        }

        // ---- the frame ----

        /// <summary>Runs one frame of dt seconds of real time.</summary>
        public static void Frame(float dt = 1f / 60f)
        {
            SceneManager.LoadPending();
            Time.frameCount++;
            Time.unscaledDeltaTime = dt;
            Time.unscaledTime += dt;
            // Time.deltaTime here is dt times timeScale, with no upper bound, and the fixed loop
            // below runs as many steps as that time asks for; Unity clamps a frame's time to
            // Time.maximumDeltaTime, a third of a second by default, which also caps the
            // FixedUpdate steps of a long frame.
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;

            RunStarts();
            fixedTime += Time.deltaTime;
            float frameDelta = Time.deltaTime;
            while (fixedTime >= Time.fixedDeltaTime)
            {
                fixedTime -= Time.fixedDeltaTime;
                // During FixedUpdate, Time.time keeps the frame's value here, while in Unity it
                // reads Time.fixedTime, the time of the fixed step being run.
                Time.deltaTime = Time.fixedDeltaTime;
                Broadcast("FixedUpdate");
                Physics.Step(Time.fixedDeltaTime);
            }
            Time.deltaTime = frameDelta;

            Input.BeginFrame();
            Broadcast("Update");
            RunCoroutines(false);
            Broadcast("LateUpdate");
            UI.LayoutGroup.LayoutAll();
            Camera.RenderAll();
            RunCoroutines(true);
            Input.EndFrame();
            RunDestroys();
        }

        /// <summary>The app goes to the background (true) or comes back (false).</summary>
        public static void Pause(bool paused)
        {
            foreach (MonoBehaviour mb in Behaviours()) if (mb.onState) Send(mb, "OnApplicationPause", paused);
            if (paused) PlayerPrefs.Save();
        }

        /// <summary>The app quits: the saved data is written, every object goes (the DontDestroyOnLoad ones too), and so do the scene listeners and the clock.</summary>
        public static void Quit()
        {
            foreach (MonoBehaviour mb in Behaviours()) if (mb.onState) Send(mb, "OnApplicationQuit");
            PlayerPrefs.Save();
            foreach (GameObject g in Roots) DestroyNow(g);
            coroutines.Clear();
            destroys.Clear();
            SceneManager.Close();
            // The next start begins its clock and its physics steps at 0, as a new process does.
            Time.timeScale = 1f;
            Time.time = Time.unscaledTime = fixedTime = 0f;
            Time.frameCount = 0;
        }

        /// <summary>Runs frames of 1/60 s for the given seconds of real time.</summary>
        public static void Run(float seconds)
        {
            for (int i = 0, n = Mathf.RoundToInt(seconds * 60f); i < n; i++) Frame();
        }

        /// <summary>Starts what has not started, and then what those Starts made, before any Update.</summary>
        static void RunStarts()
        {
            for (bool any = true; any;)
            {
                any = false;
                foreach (MonoBehaviour mb in Behaviours())
                {
                    if (mb.onState && !mb.started && !mb.destroyed)
                    {
                        mb.started = any = true;
                        Send(mb, "Start");
                    }
                }
            }
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = owner };
            co.stack.Push(routine);
            coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutines(GameObject go)
        {
            foreach (Coroutine c in coroutines) if (c.owner.go == go) c.done = true;
        }
        internal static void StopCoroutines(MonoBehaviour mb)
        {
            foreach (Coroutine c in coroutines) if (c.owner == mb) c.done = true;
        }

        static void Step(Coroutine co)
        {
            co.steppedFrame = Time.frameCount;
            co.waiting = null;
            while (!co.done)
            {
                IEnumerator top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception ex)
                {
                    LogException(ex);
                    co.done = true;
                    return;
                }
                if (co.done) return;
                if (!more)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) co.done = true;
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested)
                {
                    co.stack.Push(nested);
                    continue;
                }
                co.waiting = y;
                if (y is WaitForSeconds ws) co.resumeAt = Time.time + ws.seconds;
                if (y is WaitForSecondsRealtime wr) co.resumeAt = Time.unscaledTime + wr.seconds;
                return;
            }
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToList())
            {
                if (co.done) continue;
                if (co.owner.destroyed || !co.owner.go.activeInHierarchy) { co.done = true; continue; }
                object w = co.waiting;
                bool ready;
                if (endOfFrame) ready = w is WaitForEndOfFrame;
                else if (w is WaitForEndOfFrame) ready = false;
                else if (w is WaitForSeconds) ready = Time.time >= co.resumeAt;
                else if (w is WaitForSecondsRealtime) ready = Time.unscaledTime >= co.resumeAt;
                else if (w is Coroutine other) ready = other.done;
                else if (w is AsyncOperation op) ready = op.isDone;
                else ready = co.steppedFrame < Time.frameCount;
                if (ready) Step(co);
            }
            coroutines.RemoveAll(c => c.done);
        }

        // ---- destroy ----

        internal static void ScheduleDestroy(Object obj, float t)
        {
            if (!ReferenceEquals(obj, null)) destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }

        static void RunDestroys()
        {
            // Objects whose time has come go only at the very end of the frame, after LateUpdate,
            // rendering and the end-of-frame coroutines; Unity carries out a due Destroy after the
            // Update loop and before rendering.
            foreach (var d in destroys.Where(d => d.Value <= Time.time).ToList())
            {
                destroys.Remove(d);
                DestroyNow(d.Key);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (GameObject g in Tree(go).Reverse())
                {
                    foreach (Component c in g.components.ToList()) Remove(c);
                    g.destroyed = true;
                    objects.Remove(g);
                }
                go.transform.parentTransform?.children.Remove(go.transform);
            }
            else if (obj is Transform t) DestroyNow(t.go);
            else if (obj is Component c)
            {
                Remove(c);
                c.go.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        static void Remove(Component c)
        {
            if (c is MonoBehaviour mb && !c.go.prefab)
            {
                if (mb.onState) { mb.onState = false; Send(mb, "OnDisable"); }
                if (mb.awoken) Send(mb, "OnDestroy");
                StopCoroutines(mb);
            }
            c.destroyed = true;
        }

        // ---- Instantiate ----

        static bool Serialized(FieldInfo f, bool engineType)
        {
            if (f.IsStatic || f.IsNotSerialized || f.IsInitOnly && !engineType) return false;
            if (engineType) return true;
            return f.IsPublic || f.IsDefined(typeof(SerializeField), false);
        }

        static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (Type t = type; t != null && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (Serialized(f, t.Assembly == typeof(Engine).Assembly)) yield return f;
        }

        /// <summary>Serialized arrays and lists start empty, as Unity's loader leaves them.</summary>
        internal static void FillSerializedCollections(Component c)
        {
            foreach (FieldInfo f in Fields(c.GetType()))
            {
                if (f.GetValue(c) != null || f.FieldType.Assembly == typeof(Engine).Assembly && !f.FieldType.IsArray) continue;
                if (f.FieldType.IsArray) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
                else if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>))
                    f.SetValue(c, Activator.CreateInstance(f.FieldType));
            }
        }

        /// <summary>Copies an object with its children and components; references inside point into the copy.</summary>
        internal static Object Copy(Object original, Transform parent, bool placed, Vector3 position, Quaternion rotation)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject root = null;
            Build(() =>
            {
                root = CopyTree(source, map);
                root.name = source.name + "(Clone)";
                if (parent != null) root.transform.SetParent(parent, false);
                if (placed)
                {
                    root.transform.position = position;
                    root.transform.rotation = rotation;
                }
                else if (parent == null)
                {
                    root.transform.localPosition = source.transform.position;
                    root.transform.localRotation = source.transform.rotation;
                }
                foreach (var pair in map)
                {
                    if (pair.Key is Component from && !(from is Transform))
                        foreach (FieldInfo f in Fields(from.GetType())) f.SetValue(pair.Value, CopyValue(f.GetValue(from), map));
                }
            }, () => new[] { root });
            return map[original];
        }

        static GameObject CopyTree(GameObject from, Dictionary<Object, Object> map)
        {
            var to = new GameObject(from.name, from.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            map[from] = to;
            map[from.transform] = to.transform;
            to.tag = from.tag;
            to.layer = from.layer;
            to.selfActive = from.selfActive;
            to.transform.localPosition = from.transform.localPosition;
            to.transform.localRotation = from.transform.localRotation;
            to.transform.localScale = from.transform.localScale;
            if (from.transform is RectTransform fr) ((RectTransform)to.transform).sizeDelta = fr.sizeDelta;
            foreach (Component c in from.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.go = to;
                to.components.Add(n);
                map[c] = n;
            }
            foreach (Transform child in from.transform.children)
            {
                GameObject copy = CopyTree(child.go, map);
                copy.transform.parentTransform = to.transform;
                to.transform.children.Add(copy.transform);
            }
            return to;
        }

        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out Object mapped) ? mapped : o;
                case string _: return value;
                // A delegate keeps the same instance, so the original and the copy share it;
                // Unity's serializer does not serialize delegate fields, so in Unity the copy's
                // field keeps the value its constructor gave it.
                case Delegate _: return value;
                case Array a:
                    Array arr = (Array)a.Clone();
                    for (int i = 0; i < arr.Length; i++) arr.SetValue(CopyValue(a.GetValue(i), map), i);
                    return arr;
                case IList list when value.GetType().IsGenericType:
                    var copy = (IList)Activator.CreateInstance(value.GetType());
                    foreach (object item in list) copy.Add(CopyValue(item, map));
                    return copy;
            }
            Type type = value.GetType();
            // A type that is neither serializable nor an engine type comes back as the same
            // instance, shared by original and copy, and any [Serializable] type, such as
            // Dictionary, has its fields copied; Unity's serializer copies neither, leaving the
            // copy's field at its constructor value.
            if (type.IsPrimitive || type.IsEnum || !type.IsSerializable && type.Assembly != typeof(Engine).Assembly) return value;
            object result = type.IsValueType ? value : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
            foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                if (!f.IsNotSerialized) f.SetValue(result, CopyValue(f.GetValue(value), map));
            return result;
        }
    }
}
