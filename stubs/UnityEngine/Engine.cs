// Stand-in for Unity's player loop (the Engine driver for hosts and tests), its message calls by
// reflection, and for Time, Application, Debug, Resources and TextAsset.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static bool beforeEnd;
        static bool quitSent;
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        // Other stand-ins clear their statics here (subscribe from a static constructor).
        public static event Action OnReset;
        public static bool QuitRequested { get; internal set; }
        // Every Debug line and every exception thrown by a message or coroutine (Unity logs and goes on).
        public static readonly List<string> Log = new List<string>();
        public static readonly List<Exception> Exceptions = new List<Exception>();

        // One frame: Starts, physics step, Updates, coroutines, LateUpdates, end-of-frame
        // coroutines, deferred destroys, then the input's one-frame states end.
        public static void Frame(float dt = 1f / 60f)
        {
            Time.Advance(dt);
            beforeEnd = true;
            ForLive(m => { if (!m.started && !m.destroyPending && !m.go.destroyPending) { m.started = true; Call(m, "Start"); } });
            // Physics steps once per frame by the scaled frame time, and no FixedUpdate message is
            // sent; Unity runs both at a fixed timestep, zero or more times a frame.
            Physics.Simulate(Time.deltaTime);
            ForLive(m => { if (m.started) Call(m, "Update"); });
            foreach (Coroutine c in coroutines.ToList()) if (c.Ready(false)) c.Step();
            ForLive(m => { if (m.started) Call(m, "LateUpdate"); });
            beforeEnd = false;
            foreach (Coroutine c in coroutines.ToList()) if (c.Ready(true)) c.Step();
            while (pendingDestroy.Count > 0)
            {
                List<Object> batch = pendingDestroy.ToList();
                pendingDestroy.Clear();
                batch.ForEach(DestroyNow);
            }
            if (QuitRequested) SendApplicationQuit();
            Input.EndFrame();
        }

        public static void Run(int frames, float dt = 1f / 60f)
        {
            for (int i = 0; i < frames && !QuitRequested; i++) Frame(dt);
        }

        public static void RunFor(float seconds, float dt = 1f / 60f) => Run((int)Math.Ceiling(seconds / dt - 1e-3), dt);

        // Runs frames until the condition holds; while a WWW is downloading each frame also lasts 1 ms
        // of wall time so the request can finish.
        public static bool RunUntil(Func<bool> condition, int maxFrames = 10000, float dt = 1f / 60f)
        {
            for (int i = 0; i < maxFrames && !QuitRequested; i++)
            {
                if (condition()) return true;
                if (WWW.inFlight > 0) Thread.Sleep(1);
                Frame(dt);
            }
            return condition();
        }

        // Empties the scene (old objects then compare equal to null), time, input, Application
        // settings except persistentDataPath, logs, and the statics of stand-ins on OnReset.
        public static void Reset()
        {
            foreach (GameObject g in objects)
            {
                g.destroyed = true;
                foreach (Component c in g.components) c.destroyed = true;
            }
            objects.Clear();
            coroutines.Clear();
            pendingDestroy.Clear();
            QuitRequested = quitSent = beforeEnd = false;
            Log.Clear();
            Exceptions.Clear();
            Time.Reset();
            Application.Reset();
            Input.Reset();
            OnReset?.Invoke();
        }

        public static void SendApplicationPause(bool paused) => SendAll("OnApplicationPause", paused);

        static void SendApplicationQuit()
        {
            if (quitSent) return;
            quitSent = true;
            SendAll("OnApplicationQuit");
        }

        // A prefab asset: its components get serializer defaults but no messages until instantiated.
        public static GameObject NewPrefab(string name, params Type[] components)
        {
            var g = new GameObject(name) { prefab = true };
            foreach (Type t in components) g.AddComponent(t);
            return g;
        }

        static void ForLive(Action<MonoBehaviour> act)
        {
            foreach (MonoBehaviour m in objects.ToList().SelectMany(g => g.components.OfType<MonoBehaviour>().ToList()))
                if (m.live && !m.destroyed) act(m);
        }

        static void SendAll(string message, params object[] args)
        {
            foreach (MonoBehaviour m in objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList())
                if (!m.destroyed) Call(m, message, args);
        }

        internal static IEnumerable<GameObject> Preorder(GameObject g) =>
            new[] { g }.Concat(g.transform.children.ToList().SelectMany(c => Preorder(c.gameObject)));

        internal static void SyncTree(GameObject g)
        {
            foreach (GameObject x in Preorder(g).ToList())
                foreach (Component c in x.components.ToList()) Sync(c);
        }

        // Brings a behaviour's message state in line with its object: Awake the first time the object
        // is active, then OnEnable/OnDisable when "active and enabled" changes; deactivation stops
        // its coroutines.
        internal static void Sync(Component c)
        {
            if (!(c is MonoBehaviour m) || m.destroyed || m.go == null) return;
            if (!m.awoken && m.go.activeInHierarchy) { m.awoken = true; Call(m, "Awake"); }
            bool live = m.go.activeInHierarchy && m.on && !m.destroyed && m.awoken;
            if (live != m.live)
            {
                m.live = live;
                Call(m, live ? "OnEnable" : "OnDisable");
            }
            if (!m.go.activeInHierarchy) m.StopAllCoroutines();
        }

        /// <summary>
        /// A Transform component is skipped here without any message, where Unity logs an error
        /// refusing to destroy it.
        /// </summary>
        static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject g)
            {
                List<GameObject> tree = Preorder(g).ToList();
                foreach (GameObject x in tree) foreach (Component c in x.components.ToList()) Retire(c);
                foreach (GameObject x in tree) { x.destroyed = true; objects.Remove(x); }
                g.transform.parent?.children.Remove(g.transform);
            }
            else if (o is Component c && !(c is Transform))
            {
                Retire(c);
                c.go.components.Remove(c);
            }
            else if (!(o is Component)) o.destroyed = true;
        }

        static void Retire(Component c)
        {
            if (c is MonoBehaviour m && !m.destroyed)
            {
                if (m.live) { m.live = false; Call(m, "OnDisable"); }
                m.StopAllCoroutines();
                if (m.awoken) Call(m, "OnDestroy");
            }
            c.destroyed = true;
        }

        internal static void Report(Exception e)
        {
            Exceptions.Add(e);
            Write("Exception: ", e);
        }

        internal static void Write(string prefix, object message)
        {
            string line = prefix + (message ?? "Null");
            Log.Add(line);
            Console.WriteLine(line);
        }

        // Unity message methods: public or private, the most derived declaration wins.
        static MethodInfo Find(Type type, string name, int argc)
        {
            if (methods.TryGetValue((type, name, argc), out MethodInfo found)) return found;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(mi => mi.Name == name && mi.GetParameters().Length == argc && !mi.IsGenericMethodDefinition);
            return methods[(type, name, argc)] = found;
        }

        static void Invoke(MonoBehaviour m, MethodInfo mi, object[] args)
        {
            try
            {
                mi.Invoke(m, args);
            }
            catch (TargetInvocationException e) { Report(e.InnerException); }
            catch (ArgumentException e) { Report(new ArgumentException("Failed to call function " + mi.Name + " of class " + m.GetType().Name, e)); }
        }

        internal static bool Call(MonoBehaviour m, string name, params object[] args)
        {
            MethodInfo mi = Find(m.GetType(), name, args.Length);
            if (mi != null) Invoke(m, mi, args);
            return mi != null;
        }

        // SendMessage/BroadcastMessage: every behaviour (enabled or not) on the active objects; a
        // receiver without a parameter also takes a message with an argument.
        internal static void Send(IEnumerable<GameObject> targets, string name, object value, SendMessageOptions options)
        {
            bool handled = false;
            foreach (GameObject g in targets.Where(g => g.activeInHierarchy).ToList())
                foreach (MonoBehaviour m in g.components.OfType<MonoBehaviour>().ToList())
                {
                    if (m.destroyed) continue;
                    MethodInfo one = Find(m.GetType(), name, 1), none = Find(m.GetType(), name, 0);
                    MethodInfo mi = value != null ? one ?? none : none ?? one;
                    if (mi == null) continue;
                    handled = true;
                    Invoke(m, mi, mi.GetParameters().Length == 1 ? new[] { value } : new object[0]);
                }
            if (!handled && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + name + " has no receiver!");
        }
    }

    // Unity's serializer: the defaults a new component gets and the copy Instantiate makes.
    internal static class Cloner
    {
        static readonly Assembly stubs = typeof(Object).Assembly;

        static bool IsComposite(Type t) =>
            !t.IsPrimitive && !t.IsEnum && !t.IsAbstract && !t.IsInterface && !t.IsArray && !typeof(Object).IsAssignableFrom(t)
            && !typeof(Delegate).IsAssignableFrom(t) && t.IsDefined(typeof(SerializableAttribute), false) && !(t.Namespace ?? "").StartsWith("System");

        static bool IsList(Type t) => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);

        static bool IsElement(Type t) => t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || IsComposite(t);

        static bool IsSerializable(Type t) => IsElement(t)
            || (t.IsArray && t.GetArrayRank() == 1 && IsElement(t.GetElementType()))
            || (IsList(t) && IsElement(t.GetGenericArguments()[0]));

        // Serialized fields: public or [SerializeField], not static, readonly or [NonSerialized], of a
        // serializable type. Fields of the stand-ins themselves are all copied unless [NonSerialized].
        static IEnumerable<FieldInfo> Fields(Type type, bool copyAll)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Transform) && t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute)) || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    if (copyAll && t.Assembly == stubs) yield return f;
                    else if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && IsSerializable(f.FieldType)) yield return f;
                }
        }

        static object New(Type t) => t.IsValueType || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) == null
            ? System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t) : Activator.CreateInstance(t, true);

        // Missing strings become "", arrays and lists empty, serializable classes are created.
        internal static void Defaults(object obj, int depth)
        {
            foreach (FieldInfo f in Fields(obj.GetType(), false))
            {
                Type t = f.FieldType;
                object v = f.GetValue(obj);
                if (v == null)
                {
                    if (t == typeof(string)) v = "";
                    else if (t.IsArray) v = Array.CreateInstance(t.GetElementType(), 0);
                    else if (IsList(t)) v = Activator.CreateInstance(t);
                    else if (IsComposite(t) && depth < 7) v = New(t);
                    else continue;
                    f.SetValue(obj, v);
                }
                if (IsComposite(t) && depth < 7 && t.Assembly != stubs)
                {
                    Defaults(v, depth + 1);
                    if (t.IsValueType) f.SetValue(obj, v);
                }
            }
        }

        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject root = Tree(src, null, map);
            foreach (KeyValuePair<object, object> p in map.ToList())
                if (p.Key is Component c && !(c is Transform)) CopyFields(c, p.Value, map, 0);
            root.name = src.name + "(Clone)";
            root.transform.position = position ?? src.transform.position;
            root.transform.rotation = rotation ?? src.transform.rotation;
            Engine.SyncTree(root);
            return (Object)map[original];
        }

        static GameObject Tree(GameObject s, Transform parent, Dictionary<object, object> map)
        {
            var g = new GameObject(s.name) { tag = s.tag, active = s.active };
            if (s.transform.GetType() != typeof(Transform)) g.transform.ReplaceWith((Transform)Activator.CreateInstance(s.transform.GetType(), true));
            g.transform.CopyFrom(s.transform);
            if (parent != null) g.transform.SetParent(parent, false);
            map[s] = g;
            map[s.transform] = g.transform;
            foreach (Component c in s.components.Where(c => !(c is Transform) && !c.destroyed))
            {
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.go = g;
                if (n is Behaviour b) b.on = ((Behaviour)c).on;
                g.components.Add(n);
                map[c] = n;
            }
            foreach (Transform child in s.transform.children) Tree(child.gameObject, g.transform, map);
            return g;
        }

        static void CopyFields(object from, object to, Dictionary<object, object> map, int depth)
        {
            foreach (FieldInfo f in Fields(from.GetType(), true)) f.SetValue(to, Value(f.GetValue(from), map, depth));
        }

        // Objects inside the copied hierarchy map to their copies; serializable values are copied.
        static object Value(object v, Dictionary<object, object> map, int depth)
        {
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out object m) ? m : o;
            Type t = v.GetType();
            if (v is Array a && a.Rank == 1)
            {
                Array r = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) r.SetValue(Value(a.GetValue(i), map, depth), i);
                return r;
            }
            if (IsList(t))
            {
                var l = (IList)Activator.CreateInstance(t);
                foreach (object e in (IList)v) l.Add(Value(e, map, depth));
                return l;
            }
            if (!IsComposite(t) || (t.IsValueType && t.Assembly == stubs)) return v;
            if (depth >= 10) return null;
            object copy = New(t);
            CopyFields(v, copy, map, depth + 1);
            return copy;
        }
    }

    public static class Time
    {
        static double t, real;
        static float scale = 1f;
        public static float time => (float)t;
        public static float deltaTime { get; private set; }
        /// <summary>
        /// This advances by each frame's unscaled dt rather than by wall-clock time as in Unity.
        /// </summary>
        public static float realtimeSinceStartup => (float)real;
        internal static int frameCount { get; private set; }
        public static float timeScale { get => scale; set => scale = Math.Max(0f, value); }

        internal static void Advance(float dt)
        {
            frameCount++;
            // dt is used as given, with no maximumDeltaTime cap as Unity applies.
            deltaTime = dt * scale;
            t += deltaTime;
            real += dt;
        }

        internal static void Reset() { t = real = 0; scale = 1f; deltaTime = 0; frameCount = 0; }
    }

    public static class Application
    {
        /// <summary>
        /// Unlike Unity's read-only persistentDataPath, the property below can be set, and it
        /// creates the folder on every read.
        /// </summary>
        static string dataPath = Path.Combine(Path.GetTempPath(), "unity-standin-" + Environment.ProcessId);
        // A real folder; the host sets it (the default is a per-process temporary folder).
        public static string persistentDataPath { get { Directory.CreateDirectory(dataPath); return dataPath; } set => dataPath = value; }
        /// <summary>
        /// This is always empty here; Unity gives the name of the loaded scene.
        /// </summary>
        public static string loadedLevelName => "";
        /// <summary>
        /// This is always false, because no level ever loads here.
        /// </summary>
        public static bool isLoadingLevel => false;
        /// <summary>
        /// This can be set by the host; in Unity it is read-only.
        /// </summary>
        public static bool isEditor { get; set; }
        /// <summary>
        /// This is always Android, whatever system the host runs on.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.Android;

        /// <summary>
        /// This does not end the process as Unity's player does: it logs and sets QuitRequested, so
        /// the end of the running or next Frame sends OnApplicationQuit once, and Run, RunFor and
        /// RunUntil stop.
        /// </summary>
        public static void Quit()
        {
            Debug.Log("Application.Quit");
            Engine.QuitRequested = true;
        }

        /// <summary>
        /// This only logs the URL; Unity opens it with the system's handler.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("Application.OpenURL: " + url);

        internal static void Reset() => isEditor = false;
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Write("", message);
        public static void LogError(object message) => Engine.Write("Error: ", message);
    }

    public class TextAsset : Object
    {
        internal byte[] data = new byte[0];
        public byte[] bytes => data;
        public string text => new StreamReader(new MemoryStream(data)).ReadToEnd();
    }

    // Text assets from the Resources folder beside the game assembly; the path omits the extension.
    public static class Resources
    {
        /// <summary>
        /// This reads a file from disk, ignores systemTypeInstance and always gives a TextAsset,
        /// where Unity loads built assets of the requested type; when several extensions match, the
        /// alphabetically first file wins.
        /// </summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            string full = Path.Combine(AppContext.BaseDirectory, "Resources", path), dir = Path.GetDirectoryName(full);
            string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(full) + ".*").OrderBy(f => f).FirstOrDefault() : null;
            if (file == null) return null;
            return new TextAsset { name = Path.GetFileNameWithoutExtension(file), data = File.ReadAllBytes(file) };
        }
    }
}
