// Stand-in for the Unity engine's core (UnityEngine): objects, components, the frame clock and
// coroutines. It runs the game's scripts in a console host; nothing is rendered.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name = "";
        internal bool destroyed;

        public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
        public static bool operator ==(Object a, Object b)
        {
            bool an = ReferenceEquals(a, null) || a.destroyed, bn = ReferenceEquals(b, null) || b.destroyed;
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object ob ? this == ob : (o == null && destroyed);
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name;

        /// <summary>
        /// Destruction happens at once here, while Unity delays it until the end of the current
        /// frame; a component destroyed alone gets no OnDisable or OnDestroy, unlike Unity.
        /// </summary>
        public static void Destroy(Object o)
        {
            if (o is GameObject go) go.DestroyTree();
            else if (o is Component c) { c.destroyed = true; c.gameObject.components.Remove(c); }
        }
        public static void DontDestroyOnLoad(Object o)
        {
            GameObject go = o as GameObject ?? (o as Component)?.gameObject;
            if (go != null) Engine.persistent.Add(go.transform.root.gameObject);
        }
        /// <summary>
        /// Objects that are inactive are searched too, whereas Unity's FindObjectOfType skips them.
        /// </summary>
        public static T FindObjectOfType<T>() where T : Object =>
            Engine.AllObjects().SelectMany(g => g.components).OfType<T>().FirstOrDefault();

        public static T Instantiate<T>(T original) where T : Object => Prefabs.Clone(original);
        /// <summary>
        /// The copy's anchoredPosition is set from x and y and the rotation is ignored, whereas
        /// Unity places the copy at the given world position and rotation.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T copy = Prefabs.Clone(original);
            GameObject go = copy as GameObject ?? (copy as Component)?.gameObject;
            ((RectTransform)go.transform).anchoredPosition = new Vector2(position.x, position.y);
            return copy;
        }
        public static T Instantiate<T>(T original, Vector2 position, Quaternion rotation) where T : Object =>
            Instantiate(original, (Vector3)position, rotation);
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelf = true;
        /// <summary>A prefab asset or a copy being built: not in the scene, so its scripts do not run.</summary>
        internal bool asset;
        public Transform transform { get; }
        public GameObject gameObject => this;

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            // Every object gets a RectTransform, while Unity gives a plain Transform to objects
            // created this way.
            transform = new RectTransform();
            Attach(transform);
            Engine.roots.Add(this);
        }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            c.name = name;
            components.Add(c);
        }

        public bool activeInHierarchy => !asset && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type t)
        {
            Component c = (Component)Activator.CreateInstance(t);
            Attach(c);
            if (activeInHierarchy && c is MonoBehaviour mb) mb.Activate();
            return c;
        }
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public Component GetComponent(Type t) => components.FirstOrDefault(t.IsInstanceOfType);
        /// <summary>
        /// Inactive children are searched too, whereas Unity's GetComponentInChildren skips them
        /// unless asked to include them.
        /// </summary>
        public T GetComponentInChildren<T>() => GetComponent<T>() ?? transform.children.Select(c => c.gameObject.GetComponentInChildren<T>()).FirstOrDefault(x => x != null);

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            bool was = activeInHierarchy;
            activeSelf = value;
            if (was != activeInHierarchy) Engine.ActiveChanged(this, activeInHierarchy);
        }

        internal void DestroyTree()
        {
            if (destroyed) return;
            foreach (Transform c in transform.children.ToList()) c.gameObject.DestroyTree();
            if (activeInHierarchy) Engine.ActiveChanged(this, false);
            // OnDestroy runs even on scripts that never woke, whereas Unity calls it only on
            // objects that were once active.
            foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().ToList()) mb.Invoke("OnDestroy");
            destroyed = true;
            foreach (Component c in components) c.destroyed = true;
            transform.SetParent(null);
            Engine.roots.Remove(this);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
    }

    public class Behaviour : Component
    {
        bool _enabled = true;
        internal bool enabledRaw { set => _enabled = value; }
        public bool enabled
        {
            get => _enabled;
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                if (this is MonoBehaviour mb && gameObject.activeInHierarchy) { if (value) mb.Activate(); else mb.Invoke("OnDisable"); }
            }
        }
        public bool isActiveAndEnabled => enabled && gameObject != null && gameObject.activeInHierarchy;
    }

    public class Coroutine : YieldInstruction
    {
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal float waitUntil;
        internal Coroutine waitFor;
        internal bool done;
        internal MonoBehaviour owner;
    }

    public class YieldInstruction { }
    public class WaitForEndOfFrame : YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();

        /// <summary>
        /// Calls the named message; a message written as a coroutine (IEnumerator Start) is run as one.
        /// As in Unity, an exception in a message is logged and the game goes on.
        /// </summary>
        internal void Invoke(string method, params object[] args)
        {
            MethodInfo m = null;
            for (Type t = GetType(); t != null && m == null; t = t.BaseType)
                m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null,
                    args.Select(a => a.GetType()).ToArray(), null);
            try { if (m?.Invoke(this, args) is IEnumerator routine) StartCoroutine(routine); }
            catch (TargetInvocationException e) { Debug.LogError(GetType().Name + "." + method + ": " + e.InnerException); }
        }

        internal void Activate()
        {
            if (!awoken) { awoken = true; Invoke("Awake"); if (destroyed) return; }
            if (enabled) Invoke("OnEnable");
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine co = new Coroutine { owner = this };
            co.stack.Push(routine);
            coroutines.Add(co);
            Engine.Step(co);
            return co;
        }
        public void StopCoroutine(Coroutine co) { if (co != null) { co.done = true; coroutines.Remove(co); } }
        public void StopCoroutine(IEnumerator routine) { foreach (Coroutine co in coroutines.Where(c => c.stack.Contains(routine)).ToList()) StopCoroutine(co); }
        public void StopAllCoroutines() { foreach (Coroutine co in coroutines.ToList()) StopCoroutine(co); }
    }

    /// <summary>The frame clock and the scene's object list that the host drives.</summary>
    public static class Engine
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly HashSet<GameObject> persistent = new HashSet<GameObject>();
        public static event Action<int> sceneRequested;

        public static IEnumerable<GameObject> AllObjects()
        {
            foreach (GameObject g in roots.ToList())
                if (!g.destroyed && g.transform.parent == null)
                    foreach (GameObject d in Tree(g)) yield return d;
        }
        public static IEnumerable<GameObject> Tree(GameObject g)
        {
            yield return g;
            foreach (Transform c in g.transform.children.ToList())
                foreach (GameObject d in Tree(c.gameObject)) yield return d;
        }

        internal static void ActiveChanged(GameObject go, bool active)
        {
            foreach (GameObject g in Tree(go).ToList())
            {
                if (g != go && !g.activeSelf) continue;
                foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToList())
                {
                    if (active) mb.Activate();
                    else { if (mb.awoken && mb.enabled) mb.Invoke("OnDisable"); mb.StopAllCoroutines(); }
                }
            }
        }

        /// <summary>Runs one frame: Start for new scripts, Update, coroutines, then tweens.</summary>
        public static void Frame(float dt)
        {
            Time.deltaTime = dt;
            Time.time += dt;
            Time.realtimeSinceStartup += dt;
            Time.frameCount++;
            List<MonoBehaviour> live = LiveScripts();
            foreach (MonoBehaviour mb in live)
                if (!mb.started && !mb.destroyed) { mb.started = true; mb.Invoke("Start"); }
            // FixedUpdate runs once per frame, straight after Update, whereas Unity runs it on a
            // fixed timestep before Update.
            foreach (MonoBehaviour mb in live)
                if (mb.isActiveAndEnabled) { mb.Invoke("Update"); mb.Invoke("FixedUpdate"); }
            foreach (MonoBehaviour mb in live)
                foreach (Coroutine co in mb.coroutines.ToList())
                    if (!co.done && co.waitUntil <= Time.time && (co.waitFor == null || co.waitFor.done)) Step(co);
            LeanTween.Advance(dt);
        }

        internal static void Step(Coroutine co)
        {
            co.waitFor = null;
            while (co.stack.Count > 0 && !co.done)
            {
                IEnumerator top = co.stack.Peek();
                bool more;
                // As in Unity, an exception ends the coroutine and is logged.
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogError(co.owner.GetType().Name + " coroutine: " + e); co.stack.Clear(); break; }
                if (!more) { co.stack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
                // WaitForEndOfFrame, null and any other yielded value resume on the next frame
                // here, whereas Unity resumes WaitForEndOfFrame at the end of the current frame.
                if (y is WaitForSeconds w) co.waitUntil = Time.time + w.seconds;
                else if (y is Coroutine c) co.waitFor = c;
                return;
            }
            co.done = true;
            co.owner.coroutines.Remove(co);
        }

        /// <summary>The game comes back in front (or leaves it): every active script's OnApplicationFocus runs.</summary>
        public static void Focus(bool focused)
        {
            foreach (MonoBehaviour mb in LiveScripts()) mb.Invoke("OnApplicationFocus", focused);
        }

        /// <summary>The enabled scripts of the active objects, which get Unity's messages.</summary>
        static List<MonoBehaviour> LiveScripts() =>
            AllObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(m => m.enabled).ToList();

        /// <summary>The application's end: every object, the persistent ones too, is disabled and destroyed.</summary>
        public static void Close()
        {
            persistent.Clear();
            LoadScene(-1);
        }

        /// <summary>Destroys the scene's objects except the persistent ones and asks the host for the next scene (none for -1).</summary>
        public static void LoadScene(int index)
        {
            // The old scene is destroyed at once, whereas Unity's SceneManager.LoadScene completes
            // the load on the next frame.
            foreach (GameObject g in roots.ToList())
                if (g.transform.parent == null && !persistent.Contains(g)) g.DestroyTree();
            SceneManagement.SceneManager.current = index;
            if (index > -1) sceneRequested?.Invoke(index);
        }
    }

    public static class Time
    {
        public static float deltaTime, time, realtimeSinceStartup;
        public static int frameCount;
    }

    public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, Android, LinuxPlayer }
    public enum KeyCode { None, Escape, Return, Space }

    public static class Application
    {
        public static string persistentDataPath = Setting("PERSISTENT_DATA_PATH", "data/persistent");
        public static string streamingAssetsPath = Setting("STREAMING_ASSETS_PATH", "data/StreamingAssets");
        public static string resourcesPath = Setting("RESOURCES_PATH", "data/Resources");
        /// <summary>
        /// Always LinuxPlayer, whereas Unity reports the platform it actually runs on.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        public static int targetFrameRate;
        public static bool isPlaying = true;
        public static bool quitRequested;
        /// <summary>
        /// Only a flag is set for the host to read; Unity closes the application.
        /// </summary>
        public static void Quit() { quitRequested = true; }

        static string Setting(string name, string fallback)
        {
            string path = Environment.GetEnvironmentVariable("LOVESTORY_" + name) ?? System.IO.Path.Combine(AppContext.BaseDirectory, fallback);
            System.IO.Directory.CreateDirectory(path);
            return path;
        }
    }

    public static class QualitySettings { public static int vSyncCount; }

    public static class Input
    {
        public static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        public static bool multiTouchEnabled;
        public static bool GetKeyDown(KeyCode key) => pressed.Contains(key);
    }

    public static class Debug
    {
        public static bool quiet;
        public static void Log(object message) { if (!quiet) Console.Error.WriteLine(message); }
        public static void LogError(object message) => Console.Error.WriteLine(message);
    }

    public static class Random
    {
        public static System.Random rng = new System.Random();
        public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);
        public static float Range(float min, float max) => min + (float)rng.NextDouble() * (max - min);
        public static float value => (float)rng.NextDouble();
    }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);
        public static int RoundToInt(float f) => (int)Math.Round(f);
        public static float Round(float f) => (float)Math.Round(f);
        public static float Clamp(float v, float min, float max) => Math.Clamp(v, min, max);
        public static int Clamp(int v, int min, int max) => Math.Clamp(v, min, max);
        public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);
    }

    [AttributeUsage(AttributeTargets.Field)] public class HeaderAttribute : Attribute { public HeaderAttribute(string h) { } }
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Event)] public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class RangeAttribute : Attribute { public RangeAttribute(float a, float b) { } }
    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class TextAreaAttribute : Attribute { }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        internal static int current;
        public static Scene GetActiveScene() => new Scene { buildIndex = current };
        public static void LoadScene(int index) => Engine.LoadScene(index);
    }
    public struct Scene { public int buildIndex; }
}
