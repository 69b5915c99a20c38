// Stand-in for the Unity engine: its frame loop, time, input, scenes, settings, cursor and log.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    // The frame loop that the engine runs; the host registers a builder for each scene and calls Frame.
    public static class Engine
    {
        public static Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        public static int scene = -1;
        public static bool quit;
        internal static int? pending;
        internal static int frame;
        internal static double now => frame / 60.0;
        internal static List<(MonoBehaviour behaviour, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
        internal static List<GameObject> doomed = new List<GameObject>();

        public static void Frame()
        {
            if (quit) return;
            frame++;
            if (pending is int n)
            {
                pending = null;
                foreach (GameObject g in GameObject.all) g.removed = true;
                GameObject.all.Clear();
                invokes.Clear();
                scene = n;
                scenes[n]();
            }
            for (var fresh = Scripts(false); fresh.Count > 0; fresh = Scripts(false))
                foreach (MonoBehaviour b in fresh)
                {
                    b.started = true;
                    Send(b, "Start");
                }
            foreach (MonoBehaviour b in Scripts(true))
                if (!b.gameObject.removed && b.gameObject.activeInHierarchy) Send(b, "Update");
            var due = invokes.Where(i => i.due <= now + 1e-6).ToList();
            invokes.RemoveAll(due.Contains);
            foreach (var i in due)
                if (!i.behaviour.gameObject.removed) Send(i.behaviour, i.method);
            foreach (GameObject g in doomed) g.Remove();
            doomed.Clear();
        }

        static List<MonoBehaviour> Scripts(bool started) => Object.FindObjectsOfType<MonoBehaviour>().Where(b => b.started == started).ToList();

        internal static void Send(MonoBehaviour b, string method, params object[] args) =>
            b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(b, args.Length == 0 ? null : args);
    }

    public static class Time
    {
        /// <summary>
        /// Fixed at 1/60 second; Unity gives the last frame's real duration.
        /// </summary>
        public static float deltaTime => 1 / 60f;
        /// <summary>
        /// Frames divided by 60, not wall-clock time as in Unity.
        /// </summary>
        public static float realtimeSinceStartup => (float)Engine.now;
    }

    public enum KeyCode { Space, LeftShift, LeftControl, Mouse0 }

    public static class Input
    {
        static HashSet<string> held = new HashSet<string>(), before = new HashSet<string>();
        static float mouseX, mouseY;

        // The host says which keys are held and how far the mouse moves in the coming frame.
        public static void Set(IEnumerable<string> keys, float dx, float dy)
        {
            before = held;
            held = new HashSet<string>(keys);
            mouseX = dx;
            mouseY = dy;
        }

        static float Key(string k) => held.Contains(k) ? 1 : 0;

        /// <summary>
        /// Raw -1, 0 or 1 from the keys held; Unity smooths key axes toward these values by
        /// default.
        /// </summary>
        public static float GetAxis(string axis) =>
            axis == "Horizontal" ? Key("d") - Key("a") :
            axis == "Vertical" ? Key("w") - Key("s") :
            axis == "Mouse X" ? mouseX :
            axis == "Mouse Y" ? mouseY : throw new ArgumentException("unknown axis " + axis);

        public static bool GetKeyDown(string name) => held.Contains(name) && !before.Contains(name);
        public static bool GetKeyUp(string name) => !held.Contains(name) && before.Contains(name);
        public static bool GetKeyDown(KeyCode key) => GetKeyDown(key.ToString().ToLowerInvariant());
        public static bool GetKeyUp(KeyCode key) => GetKeyUp(key.ToString().ToLowerInvariant());
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, float> values = new Dictionary<string, float>();
        public static void SetFloat(string key, float value) => values[key] = value;
        public static float GetFloat(string key) => values.TryGetValue(key, out float v) ? v : 0;
        /// <summary>
        /// Does nothing, and the values live only in memory; Unity writes them to storage.
        /// </summary>
        public static void Save() { }
    }

    public enum CursorLockMode { None, Locked }

    public static class Cursor
    {
        public static bool visible = true;
        public static CursorLockMode lockState;
    }

    public static class Application
    {
        /// <summary>
        /// Only sets the flag the frame loop checks; Unity ends the player.
        /// </summary>
        public static void Quit() => Engine.quit = true;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The scene is built on the next frame.
        public static void LoadScene(int sceneBuildIndex) => Engine.pending = sceneBuildIndex;
    }
}

namespace UnityEngine.Events
{
    public class UnityEvent { }
}
