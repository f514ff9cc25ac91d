// Stand-in for the Unity engine's core (namespace UnityEngine), not the engine: objects and components, the
// frame loop with invokes on scaled time, PlayerPrefs kept in memory, and the few statics the scripts use.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// True for any non-null reference; Unity's operator also gives false for a destroyed
        /// object.
        /// </summary>
        public static implicit operator bool(Object o) { return o != null; }
    }

    public class GameObject : Object
    {
        List<Component> components = new List<Component>();
        public Transform transform;
        public bool activeSelf { get; private set; }

        public GameObject(string name)
        {
            this.name = name;
            activeSelf = true;
            transform = AddComponent<Transform>();
        }

        public void SetActive(bool value) { activeSelf = value; }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T found) return found;
            return default(T);
        }

        // host
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        // host: a new behaviour wakes and starts in the next frame
        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.name = name;
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour b) MonoBehaviour.born.Add(b);
            return c;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        class Call { public MonoBehaviour target; public string method; public double due; public float rate; }

        internal static List<MonoBehaviour> born = new List<MonoBehaviour>();
        static List<MonoBehaviour> live = new List<MonoBehaviour>();
        static List<Call> calls = new List<Call>();
        static double gameTime; // scaled: it stands while Time.timeScale is 0

        public void Invoke(string methodName, float time) { Schedule(methodName, time, 0); }

        public void InvokeRepeating(string methodName, float time, float repeatRate) { Schedule(methodName, time, repeatRate); }

        public void CancelInvoke(string methodName) { calls.RemoveAll(c => c.target == this && c.method == methodName); }

        void Schedule(string method, float delay, float rate)
        {
            calls.Add(new Call { target = this, method = method, due = gameTime + delay, rate = rate });
        }

        // calls a message by name, private ones too; an exception is logged and the frame goes on
        void Send(string method)
        {
            MethodInfo m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            try { m?.Invoke(this, null); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
        }

        // host: one frame of dt seconds: Awake and Start of the new behaviours, Update of the active ones,
        // then the invokes that fell due
        public static void RunFrame(float dt)
        {
            Input.NextFrame();
            List<MonoBehaviour> fresh = new List<MonoBehaviour>(born);
            born.Clear();
            live.AddRange(fresh);
            // Awake and Start wait for the next frame and run even on inactive objects, unlike
            // Unity, which calls Awake from AddComponent on an active object and holds both until
            // the object is active.
            foreach (MonoBehaviour b in fresh) b.Send("Awake");
            foreach (MonoBehaviour b in fresh) b.Send("Start");
            foreach (MonoBehaviour b in live.ToArray())
                if (b.enabled && b.gameObject.activeSelf) b.Send("Update");
            gameTime += dt * Time.timeScale;
            foreach (Call c in calls.ToArray())
            {
                if (c.due > gameTime || !calls.Contains(c)) continue;
                if (c.rate > 0) c.due += c.rate;
                else calls.Remove(c);
                c.target.Send(c.method);
            }
        }

        // host: a scene unload; every behaviour and its invokes go, but those on the objects kept
        public static void Unload(params GameObject[] keep)
        {
            Predicate<MonoBehaviour> gone = b => Array.IndexOf(keep, b.gameObject) < 0;
            born.RemoveAll(gone);
            live.RemoveAll(gone);
            calls.RemoveAll(c => gone(c.target));
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        List<Transform> children = new List<Transform>();

        public Transform GetChild(int index) { return children[index]; }

        // host
        public void SetParent(Transform parent) { parent.children.Add(this); }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
    }

    public static class PlayerPrefs
    {
        public static SortedDictionary<string, object> saved = new SortedDictionary<string, object>(); // host: kept for the run

        public static bool HasKey(string key) { return saved.ContainsKey(key); }

        public static int GetInt(string key) { return saved.TryGetValue(key, out object v) && v is int i ? i : 0; }

        public static void SetInt(string key, int value) { saved[key] = value; }

        public static float GetFloat(string key) { return saved.TryGetValue(key, out object v) && v is float f ? f : 0; }

        public static void SetFloat(string key, float value) { saved[key] = value; }
    }

    public static class Time
    {
        public static float timeScale = 1;
    }

    public enum KeyCode { None, Escape }

    public static class Input
    {
        static KeyCode released, up;

        /// <summary>
        /// Only the one key released last is up in a frame; Unity reports each released key.
        /// </summary>
        public static bool GetKeyUp(KeyCode key) { return key == up; }

        // host: the player lets go of a key; GetKeyUp tells it in the next frame
        public static void Release(KeyCode key) { released = key; }

        internal static void NextFrame()
        {
            up = released;
            released = KeyCode.None;
        }
    }

    public static class Application
    {
        public static int targetFrameRate = -1;
        /// <summary>
        /// A fixed value here; Unity reads the application identifier from the build's settings.
        /// </summary>
        public static string identifier = "com.developer.program";

        /// <summary>
        /// Only prints the address; Unity opens it with the system.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }

        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }

        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class AudioSource : Behaviour
    {
        /// <summary>
        /// Only prints; Unity plays the source's clip.
        /// </summary>
        public void Play() { Console.WriteLine(name + ": sound plays"); }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1;
    }
}
