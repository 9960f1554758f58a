// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement), which is not
// rebuilt: only the members that the game's scripts call, run as Unity runs them, and Engine, the host's
// side (scenes registered by name, the frame loop, the Android back key).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public override string ToString() => FormattableString.Invariant($"({x}, {y}, {z})");
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class GameObject
    {
        public string name;
        /// <summary>
        /// Any string is taken as a tag here, while Unity throws when the tag is not defined in the
        /// project.
        /// </summary>
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform;
        readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        internal IEnumerable<MonoBehaviour> behaviours => components.OfType<MonoBehaviour>().ToList();

        /// <summary>
        /// Turning an object on sends Awake (the first time) and OnEnable to it and its active children.
        /// </summary>
        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            activeSelf = value;
            // Turning an object off sends nothing here, while Unity sends OnDisable to its enabled
            // scripts.
            if (value) Enable();
        }

        internal void Enable()
        {
            if (!activeInHierarchy) return;
            foreach (var b in behaviours) b.Enable();
            foreach (Transform child in transform.ToList()) child.gameObject.Enable();
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            foreach (var b in behaviours) received |= b.Call(methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.Log($"SendMessage {methodName} has no receiver on {name}!");
        }

        public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component, IEnumerable<Transform>
    {
        public Vector3 position;
        public Transform parent { get; private set; }
        readonly List<Transform> children = new List<Transform>();

        public void SetParent(Transform p)
        {
            parent?.children.Remove(this);
            parent = p;
            p?.children.Add(this);
        }

        public Transform GetChild(int index) => children[index];
        public IEnumerator<Transform> GetEnumerator() => children.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class MonoBehaviour : Component
    {
        bool awoken;
        internal bool started;

        internal void Enable()
        {
            if (!awoken) { awoken = true; Call("Awake"); }
            Call("OnEnable");
        }

        /// <summary>
        /// Calls a method of the script by name, private ones too; an exception is logged, as Unity logs it.
        /// </summary>
        internal bool Call(string method, object value = null)
        {
            var m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null) return false;
            try { m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value }); }
            catch (Exception e) { e = e.InnerException ?? e; Debug.Log($"{e.GetType().Name}: {e.Message}"); }
            return true;
        }

        /// <summary>
        /// Runs the method after that many seconds of game time, so timeScale 0 holds it.
        /// </summary>
        public void Invoke(string methodName, float time) => Engine.After(time, () => Call(methodName));

        public void StartCoroutine(IEnumerator routine)
        {
            void Step()
            {
                if (routine.MoveNext()) Engine.After((routine.Current as WaitForSeconds)?.seconds ?? 0, Step);
            }
            Step();
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Collider : Component { }
    public class Rigidbody : Component { public float mass = 1; }
    public class AudioClip { public string name; }

    public class AudioSource : Component
    {
        public float volume = 1;
        /// <summary>
        /// This stub only prints the clip and volume and plays no sound.
        /// </summary>
        public void PlayOneShot(AudioClip clip) => Debug.Log($"{gameObject.name} plays {clip?.name} at volume {volume}");
    }

    public class AsyncOperation { public bool allowSceneActivation = true; }

    public static class Time { public static float timeScale = 1; }

    public static class PlayerPrefs
    {
        /// <summary>
        /// The values live only in memory and are gone when the process ends, while Unity saves
        /// PlayerPrefs between runs.
        /// </summary>
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();
        public static int GetInt(string key) => values.TryGetValue(key, out int value) ? value : 0;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void DeleteAll() => values.Clear();
    }

    public static class Debug { public static void Log(object message) => Console.WriteLine(message); }

    public enum RuntimePlatform { Android }
    public enum KeyCode { Escape }

    /// <summary>
    /// The game is built for Android; the phone's mail app is not rebuilt, so OpenURL prints the link.
    /// </summary>
    public static class Application
    {
        /// <summary>
        /// The platform is fixed to Android here, while Unity reports the platform it runs on.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static void Quit() => Engine.quit = true;
        public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
    }

    /// <summary>
    /// The key argument is ignored, so any key reads the back-key state, while Unity checks the key
    /// asked for.
    /// </summary>
    public static class Input { public static bool GetKeyDown(KeyCode key) => Engine.backDown; }

    public static class SystemInfo
    {
        public static string deviceModel => Environment.MachineName;
        public static string operatingSystem => RuntimeInformation.OSDescription;
    }

    public static class WWW { public static string EscapeURL(string s) => System.Web.HttpUtility.UrlEncode(s); }

    /// <summary>
    /// The host's side: scenes are builders registered by name; Run drives the frame loop.
    /// </summary>
    public static class Engine
    {
        const float frameTime = 0.02f;
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static List<GameObject> objects = new List<GameObject>();
        static readonly List<(double due, Action action)> timers = new List<(double, Action)>();
        static double gameTime;
        static bool backPressed;
        internal static bool backDown;
        internal static (string name, AsyncOperation operation)? pending;
        public static string scene { get; private set; }
        public static bool quit;

        public static void Register(string name, Action build) => scenes[name] = build;

        /// <summary>
        /// Drops the old scene's objects, builds the new one, then wakes its active objects.
        /// </summary>
        public static void Load(string name)
        {
            pending = null;
            timers.Clear();
            objects = new List<GameObject>();
            scene = name;
            scenes[name]();
            foreach (var g in roots.ToList()) g.Enable();
        }

        public static IEnumerable<GameObject> roots => objects.Where(g => g.transform.parent == null);
        public static GameObject Find(string name) => objects.FirstOrDefault(g => g.name == name);
        public static void PressBack() => backPressed = true;
        internal static void After(float seconds, Action action) => timers.Add((gameTime + seconds, action));

        /// <summary>
        /// Runs frames for that many seconds, one frame at least, and one more after a scene load so
        /// that the new scene has started.
        /// </summary>
        public static void Run(float seconds)
        {
            bool loaded = false;
            for (float t = 0; t < seconds - 1e-4f || t == 0 || loaded; t += frameTime) loaded = Frame();
        }

        static bool Frame()
        {
            backDown = backPressed;
            backPressed = false;
            var live = objects.SelectMany(g => g.behaviours).ToList();
            foreach (var b in live.Where(b => !b.started))
                if (b.gameObject.activeInHierarchy) { b.started = true; b.Call("Start"); }
            foreach (var b in live.Where(b => b.started))
                if (b.gameObject.activeInHierarchy) b.Call("Update");
            gameTime += frameTime * Time.timeScale;
            foreach (var timer in timers.Where(t => t.due <= gameTime + 1e-6).ToList())
            {
                timers.Remove(timer);
                timer.action();
            }
            backDown = false;
            if (!(pending is var (name, operation)) || !(operation == null || operation.allowSceneActivation)) return false;
            Load(name);
            return true;
        }
    }
}

namespace UnityEngine.UI
{
    public class Slider : Component { public float value; }
    public class Text : Component { public string text; }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.pending = (sceneName, null);

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var operation = new AsyncOperation();
            Engine.pending = (sceneName, operation);
            return operation;
        }
    }
}
