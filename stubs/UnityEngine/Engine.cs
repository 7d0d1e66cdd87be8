// A plain stand-in for Unity's engine: the frame loop that the host drives, time, input, screen,
// log and scene loading.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>The host's handle on the engine: it builds scenes and runs frames.</summary>
    public static class Engine
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> destroying = new List<GameObject>();
        /// <summary>The name of the scene loaded last.</summary>
        public static string scene;

        /// <summary>Empties the whole world, kept objects too.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray()) go.Remove();
            destroying.Clear();
            SceneManager.pending = null;
            scene = null;
            Physics2D.touching.Clear();
        }

        /// <summary>Awake goes to every behaviour in the scene that has not had it.</summary>
        internal static void Wake(GameObject only = null)
        {
            foreach (GameObject go in only != null ? new[] { only } : objects.ToArray())
                foreach (Component c in go.components.ToArray())
                    if (c is MonoBehaviour b && !b.awoken) { b.awoken = true; b.Send("Awake"); }
        }

        static IEnumerable<MonoBehaviour> running()
        {
            foreach (GameObject go in objects.ToArray())
                foreach (Component c in go.components.ToArray())
                    if (go.activeSelf && c is MonoBehaviour b && b.enabled) yield return b;
        }

        /// <summary>Destroys all but the kept objects, builds the named scene and wakes it.</summary>
        public static void Load(string name)
        {
            Action build = SceneManager.Builder(name);
            foreach (GameObject go in objects.Where(o => !o.persistent).ToArray()) go.Remove();
            scene = name;
            build();
            Wake();
            flush();
        }

        static void flush()
        {
            foreach (GameObject go in destroying.ToArray()) go.Remove();
            destroying.Clear();
        }

        /// <summary>Runs one frame of the given length.</summary>
        public static void Step(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            foreach (MonoBehaviour b in running())
            {
                if (!b.started) { b.started = true; b.Send("Start"); }
                b.Send("Update");
            }
            Physics2D.Step(deltaTime);
            foreach (MonoBehaviour b in running()) b.Send("LateUpdate");
            flush();
            string next = SceneManager.pending;
            SceneManager.pending = null;
            if (next != null) Load(next);
            Input.EndFrame();
        }
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class Screen
    {
        public static int width = 800;
        public static int height = 600;
    }

    public enum KeyCode { None, Q }

    /// <summary>The host presses, releases and moves; a "down" lasts one frame.</summary>
    public static class Input
    {
        public static Vector3 mousePosition;
        static readonly bool[] held = new bool[3], down = new bool[3];
        static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        public static bool GetMouseButton(int button) { return held[button]; }
        public static bool GetMouseButtonDown(int button) { return down[button]; }
        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }

        public static void Press(int button) { down[button] = !held[button]; held[button] = true; }
        public static void Release(int button) { held[button] = false; }
        public static void PressKey(KeyCode key) { keysDown.Add(key); }

        internal static void EndFrame()
        {
            Array.Clear(down);
            keysDown.Clear();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static string pending;

        /// <summary>The host registers a builder that makes the scene's objects.</summary>
        public static void Register(string name, Action build) { scenes[name] = build; }

        /// <summary>The scene is loaded at the end of the frame.</summary>
        public static void LoadScene(string name)
        {
            Builder(name);
            pending = name;
        }

        /// <summary>The builder registered under the name; a name with no scene is an error.</summary>
        internal static Action Builder(string name)
        {
            if (!scenes.TryGetValue(name, out Action build)) throw new ArgumentException("no scene named " + name);
            return build;
        }
    }
}
