// Stand-in for the Unity player loop: the frames, scene loading, Resources, coroutines, Invoke, Destroy
// and the messages (Awake, Start, Update, LateUpdate, OnDisable) found by name. The host program calls it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string method;
        internal float waitUntil;
        internal int frame;
    }

    public static class Engine
    {
        private static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        private static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        private static readonly List<Component> pendingAwake = new List<Component>();
        private static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<Tuple<MonoBehaviour, string, float>> invokes = new List<Tuple<MonoBehaviour, string, float>>();
        private static readonly Dictionary<Tuple<Type, string>, MethodInfo> methods = new Dictionary<Tuple<Type, string>, MethodInfo>();
        private static int building;
        private static string pendingLevel;
        internal static AsyncOperation pendingAsync;
        internal static int frameCount;

        /// <summary>Everything the game shows the outside: logs, scene changes, URLs, sounds, errors.</summary>
        public static event Action<string> Output;
        public static readonly List<string> Errors = new List<string>();
        public static string LevelName = string.Empty;
        public static RuntimePlatform Platform = RuntimePlatform.Android;
        public static int ScreenWidth = 800, ScreenHeight = 480;
        public static bool QuitRequested;
        private static string prefsFile;
        /// <summary>The file PlayerPrefs live in; naming it (again) reads it afresh, as a new start of the program does.</summary>
        public static string PlayerPrefsFile { get { return prefsFile; } set { prefsFile = value; PlayerPrefs.Forget(); } }

        /// <summary>The player's finger: a position on screen, or null when lifted.</summary>
        public static void Finger(Vector2? position) { Input.SetFinger(position); }
        public static void PressKey(KeyCode key) { Input.PressKey(key); }

        internal static void Report(string line) { if (Output != null) Output(line); }
        internal static void Error(string where, Exception e)
        {
            string line = "exception in " + where + ": " + e;
            Errors.Add(line);
            Report(line);
        }

        public static void RegisterScene(string name, Action build) { scenes[name] = build; }
        public static void RegisterResource(string path, Object asset)
        {
            var go = asset as GameObject;
            if (!(go is null)) go.asset = true;
            objects.RemoveAll(g => g.IsAsset);
            resources[path] = asset;
        }

        internal static Object Resource(string path) { Object o; resources.TryGetValue(path, out o); return o; }
        internal static void Placeholder(string path, Object o) { o.name = path; resources[path] = o; }

        /// <summary>Builds scene content or prefabs: Awake waits until the whole build is done.</summary>
        public static void Build(Action build)
        {
            building++;
            try { build(); }
            finally { building--; }
            if (building == 0) FlushAwake();
        }

        internal static void Add(GameObject go) { objects.Add(go); }
        internal static IEnumerable<GameObject> Objects() { return objects.Where(go => !go.destroyed && !go.IsAsset).ToList(); }
        public static IEnumerable<T> Find<T>(bool includeInactive)
        {
            return Objects().Where(go => includeInactive || go.activeInHierarchy).SelectMany(go => go.components.OfType<T>());
        }

        internal static void Awake(Component c)
        {
            pendingAwake.Add(c);
            if (building == 0) FlushAwake();
        }
        private static void FlushAwake()
        {
            var list = pendingAwake.ToList();
            pendingAwake.Clear();
            // Awake reaches every pending behaviour that is neither destroyed nor on a prefab,
            // even on an inactive GameObject, and no OnEnable follows. Unity holds Awake back
            // until the object is first active and sends OnEnable right after it to an enabled
            // behaviour.
            foreach (var mb in list.OfType<MonoBehaviour>())
                if (!mb.destroyed && !mb.gameObject.IsAsset) Call(mb, "Awake", null);
        }

        public static void LoadFirstScene(string name) { LoadNow(name); }
        internal static void LoadLevel(string name) { pendingLevel = name; }
        private static void LoadNow(string name)
        {
            Action build;
            if (!scenes.TryGetValue(name, out build))
            {
                Error("LoadLevel", new ArgumentException("no scene named " + name));
                return;
            }
            foreach (GameObject go in Objects().Where(g => g.transform.parent is null && !g.keep)) DestroyNow(go);
            LevelName = name;
            Report("scene: " + name);
            Build(build);
        }

        // ---- the frame ----
        public static void Frame(float dt)
        {
            frameCount++;
            Time.unscaledDeltaTime = dt;
            Time.deltaTime = dt * Time.timeScale;
            Time.realtimeSinceStartup += dt;
            Time.time += Time.deltaTime;

            var live = Behaviours();
            foreach (var mb in live)
                if (!mb.started && Alive(mb)) { mb.started = true; Call(mb, "Start", null); }
            foreach (var mb in live)
                if (mb.started && Alive(mb)) Call(mb, "Update", null);

            foreach (var co in coroutines.ToList())
            {
                if (!coroutines.Contains(co)) continue;
                if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { coroutines.Remove(co); continue; }
                if (co.frame < frameCount && Time.time >= co.waitUntil) Step(co);
            }
            foreach (var inv in invokes.ToList())
            {
                if (Time.time < inv.Item3) continue;
                invokes.Remove(inv);
                if (!inv.Item1.destroyed) Call(inv.Item1, inv.Item2, null);
            }
            // Physics steps once a frame with the scaled frame time, after Update, coroutines and
            // Invoke, and FixedUpdate is never sent. Unity steps physics and sends FixedUpdate at
            // a fixed timestep before Update.
            Physics.Step(Time.deltaTime);
            foreach (var mb in Behaviours())
                if (mb.started && Alive(mb)) Call(mb, "LateUpdate", null);

            foreach (var d in destroyQueue.ToList())
                if (Time.time >= d.Value) { destroyQueue.Remove(d); DestroyNow(d.Key); }
            if (pendingAsync != null && pendingAsync.allowSceneActivation)
            {
                pendingLevel = pendingAsync.sceneName;
                pendingAsync = null;
            }
            if (pendingLevel != null)
            {
                string level = pendingLevel;
                pendingLevel = null;
                LoadNow(level);
            }
            Input.EndFrame();
        }

        private static List<MonoBehaviour> Behaviours()
        {
            return Objects().Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList();
        }
        private static bool Alive(MonoBehaviour mb) { return !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy; }

        // ---- messages by name, private ones too ----
        private static MethodInfo Method(Type type, string name)
        {
            var key = Tuple.Create(type, name);
            MethodInfo m;
            if (methods.TryGetValue(key, out m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                     .Where(x => x.Name == name && x.GetParameters().Length <= 1)
                     .OrderBy(x => x.GetParameters().Length).FirstOrDefault();
            return methods[key] = m;
        }

        internal static bool Handles(MonoBehaviour mb, string name) { return Method(mb.GetType(), name) != null; }

        internal static object Invoke(MonoBehaviour mb, string name, object value)
        {
            MethodInfo m = Method(mb.GetType(), name);
            if (m == null) throw new MissingMethodException(mb.GetType().Name, name);
            return m.Invoke(mb, m.GetParameters().Length == 1 ? new[] { value } : null);
        }

        /// <summary>Calls the named method if the behaviour has one; an exception is reported, as Unity logs it.</summary>
        public static bool Call(MonoBehaviour mb, string name, object value)
        {
            if (Method(mb.GetType(), name) == null) return false;
            try { Invoke(mb, name, value); }
            catch (TargetInvocationException e) { Error(mb.GetType().Name + "." + name, e.InnerException); }
            return true;
        }

        internal static void Disable(GameObject go)
        {
            foreach (var mb in go.components.OfType<MonoBehaviour>().ToList()) Call(mb, "OnDisable", null);
            foreach (Transform child in go.transform.children.ToList())
                if (child.gameObject.active) Disable(child.gameObject);
        }

        // ---- coroutines and Invoke ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(co);
            Step(co);
            return co;
        }
        internal static void StopCoroutine(MonoBehaviour owner, string method) { coroutines.RemoveAll(co => co.owner == owner && co.method == method); }
        private static void Step(Coroutine co)
        {
            co.frame = frameCount;
            try
            {
                if (!co.routine.MoveNext()) { coroutines.Remove(co); return; }
                // Only WaitForSeconds delays a coroutine here; any other yielded value resumes it
                // the next frame. Unity resumes after WaitForEndOfFrame in the same frame, and it
                // waits for a yielded coroutine to finish.
                var wait = co.routine.Current as WaitForSeconds;
                co.waitUntil = wait == null ? 0 : Time.time + wait.seconds;
            }
            catch (Exception e)
            {
                coroutines.Remove(co);
                Error(co.owner.GetType().Name + " coroutine", e);
            }
        }
        internal static void Later(MonoBehaviour mb, string name, float delay) { invokes.Add(Tuple.Create(mb, name, Time.time + delay)); }

        // ---- destroy ----
        internal static void Destroy(Object obj, float delay)
        {
            if (obj == null) return;
            destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }
        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            // A destroyed component gets no message here, and a destroyed GameObject's behaviours
            // get only OnDisable. Unity also sends OnDestroy, and it sends OnDisable to an enabled
            // behaviour that is destroyed on its own.
            var go = obj as GameObject;
            if (go is null)
            {
                var c = (Component)obj;
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                return;
            }
            if (go.activeInHierarchy) Disable(go);
            go.transform.SetParent(null);
            Kill(go);
        }
        private static void Kill(GameObject go)
        {
            go.destroyed = true;
            foreach (var c in go.components) c.destroyed = true;
            objects.Remove(go);
            foreach (Transform child in go.transform.children) Kill(child.gameObject);
        }

        // ---- Instantiate: a deep copy; references inside the copy point at the copy ----
        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            var comp = original as Component;
            GameObject source = comp is null ? (GameObject)original : comp.gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = null;
            Build(() =>
            {
                copy = CopyTree(source, map);
                foreach (var pair in map.ToList())
                    if (pair.Key is Component) CopyFields((Component)pair.Key, (Component)pair.Value, map);
                copy.name = source.name + "(Clone)";
                if (position.HasValue) copy.transform.position = position.Value;
                if (rotation.HasValue) copy.transform.rotation = rotation.Value;
            });
            return comp is null ? (Object)copy : (Object)map[comp];
        }
        private static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name) { tag = source.tag, active = source.active };
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (var c in source.components.Where(c => !(c is Transform)))
            {
                var nc = (Component)Activator.CreateInstance(c.GetType(), true);
                go.Attach(nc);
                map[c] = nc;
                pendingAwake.Add(nc);
            }
            foreach (Transform child in source.transform.children)
                CopyTree(child.gameObject, map).transform.SetParent(go.transform);
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localScale = source.transform.localScale;
            go.transform.rotation = source.transform.rotation;
            ((RectTransform)go.transform).sizeDelta = ((RectTransform)source.transform).sizeDelta;
            return go;
        }
        private static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            bool engineType = from.GetType().Assembly == typeof(Object).Assembly;
            for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Transform); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool serialized = engineType || f.IsPublic || f.IsDefined(typeof(SerializeField), false);
                    // UnityEvent fields are not copied, so a clone's events keep what its new
                    // instance starts with; Unity's Instantiate copies their persistent listeners.
                    if (!serialized || f.IsDefined(typeof(NonSerializedAttribute), false) || typeof(Delegate).IsAssignableFrom(f.FieldType)
                        || typeof(Events.UnityEvent).IsAssignableFrom(f.FieldType) || f.Name.Contains("k__BackingField") && !engineType) continue;
                    f.SetValue(to, CopyValue(f.GetValue(from), map));
                }
        }
        private static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            var o = value as Object;
            if (!(o is null)) { Object m; return map.TryGetValue(o, out m) ? m : o; }
            var array = value as Array;
            if (array != null)
            {
                var copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map), i);
                return copy;
            }
            var list = value as IList;
            if (list != null && value.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (var item in list) copy.Add(CopyValue(item, map));
                return copy;
            }
            // Any other object, such as an instance of a serializable class, is shared by the
            // original and the copy; Unity's Instantiate gives the copy its own.
            return value;
        }
    }
}
