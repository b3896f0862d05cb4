// Stand-in for the engine's player loop and static services (UnityEngine.Time, Application, PlayerPrefs,
// Screen, Debug, WaitForSeconds, SendMessageOptions). Engine is what the host drives: it loads scenes from the
// builders that the host registers and runs frames as the engine does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>The unscaled length of one frame, in seconds.</summary>
        public const float FrameTime = 1f / 64f;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Timer> timers = new List<Timer>();
        static readonly Dictionary<int, Action> builders = new Dictionary<int, Action>();
        static int? pendingLevel;
        static bool loading;
        static float physicsTime;

        /// <summary>The objects of the loaded scene, in the order they were made.</summary>
        public static IReadOnlyList<GameObject> Objects => objects;

        /// <summary>Set once the game has called Application.Quit.</summary>
        public static bool Quitting { get; internal set; }

        public static void Register(int level, Action build) => builders[level] = build;

        /// <summary>Runs what a player does between two frames. A scene it asks for is loaded right after, and
        /// its first frame is run, as a player first sees it.</summary>
        public static void Input(Action action)
        {
            Guard(action, "input");
            if (LoadPending())
                Frame();
        }

        /// <summary>Runs frames for that many seconds of unscaled time, or until the game quits.</summary>
        public static void Run(float seconds)
        {
            for (int n = (int)MathF.Round(seconds / FrameTime); n > 0 && !Quitting; n--)
                Frame();
        }

        static void Frame()
        {
            Time.deltaTime = FrameTime * Time.timeScale;
            Each(null);
            physicsTime += Time.deltaTime;
            while (Time.fixedDeltaTime > 0f && physicsTime >= Time.fixedDeltaTime)
            {
                physicsTime -= Time.fixedDeltaTime;
                Each("FixedUpdate");
                foreach (var body in Live().SelectMany(o => o.components.OfType<Rigidbody>()))
                    body.Step(Time.fixedDeltaTime);
            }
            Each("Update");
            foreach (var timer in timers.ToList())
            {
                timer.left -= Time.deltaTime;
                if (timer.left <= 0f && timers.Remove(timer))
                    timer.Fire();
            }
            LoadPending();
        }

        static List<GameObject> Live() => objects.Where(o => o.activeInHierarchy).ToList();

        /// <summary>Calls the method on each enabled script of an active object, after its Start if it has
        /// not had one yet.</summary>
        static void Each(string method)
        {
            foreach (var script in Live().SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList())
            {
                if (!script.enabled || !script.gameObject.activeInHierarchy)
                    continue;
                if (!script.started)
                {
                    script.started = true;
                    Call(script, "Start");
                }
                if (method != null)
                    Call(script, method);
            }
        }

        internal static void Awaken(GameObject o)
        {
            if (loading || !o.activeInHierarchy)
                return;
            foreach (var script in o.components.OfType<MonoBehaviour>().Where(s => !s.awoken).ToList())
            {
                script.awoken = true;
                Call(script, "Awake");
            }
            foreach (var child in o.transform.children.ToList())
                Awaken(child.gameObject);
        }

        internal static void RequestLoad(int level) => pendingLevel = level;

        /// <summary>Ends every object of the old scene, builds the new one, then wakes what is active in it.</summary>
        static bool LoadPending()
        {
            if (pendingLevel is not int level)
                return false;
            pendingLevel = null;
            if (!builders.TryGetValue(level, out var build))
            {
                Debug.Log($"Scene {level} couldn't be loaded: it is not in this build");
                return false;
            }
            objects.Clear();
            timers.Clear();
            physicsTime = 0f;
            Application.loadedLevel = level;
            loading = true;
            Guard(build, $"scene {level}");
            loading = false;
            foreach (var o in objects.ToList())
                Awaken(o);
            return true;
        }

        internal static void Send(IEnumerable<GameObject> targets, string method, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (var script in targets.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList())
                received |= Call(script, method, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.Log($"SendMessage {method} has no receiver!");
        }

        internal static MethodInfo Method(MonoBehaviour script, string name) =>
            script.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);

        /// <summary>Calls the script's method of that name, if it has one, with the value if it takes one.</summary>
        static bool Call(MonoBehaviour script, string name, object value = null)
        {
            var method = Method(script, name);
            if (method == null)
                return false;
            var args = method.GetParameters().Length == 0 ? null : new[] { value };
            Guard(() => method.Invoke(script, args), $"{script.GetType().Name}.{name}");
            return true;
        }

        /// <summary>Prints what a script throws, and goes on.</summary>
        static void Guard(Action action, string where)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                while (e is TargetInvocationException && e.InnerException != null)
                    e = e.InnerException;
                Debug.Log($"{e.GetType().Name} in {where}: {e.Message}");
            }
        }

        internal static void Invoke(MonoBehaviour script, string method, float time) =>
            timers.Add(new Timer { script = script, method = method, left = time });

        /// <summary>Runs the coroutine to its next yield, and has it wait there.</summary>
        internal static void Resume(IEnumerator routine)
        {
            bool more = false;
            Guard(() => more = routine.MoveNext(), "coroutine");
            if (more)
                timers.Add(new Timer { routine = routine, left = (routine.Current as WaitForSeconds)?.seconds ?? 0f });
        }

        /// <summary>An Invoke, or a coroutine waiting to go on, with the scaled time it still waits.</summary>
        class Timer
        {
            public MonoBehaviour script;
            public string method;
            public IEnumerator routine;
            public float left;

            public void Fire()
            {
                if (routine != null)
                    Resume(routine);
                else
                    Call(script, method);
            }
        }
    }

    public static class Time
    {
        /// <summary>The scaled length of the current frame.</summary>
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }

        /// <summary>Loads the scene at the end of the current frame.</summary>
        public static void LoadLevel(int index) => Engine.RequestLoad(index);

        public static void Quit()
        {
            Debug.Log("Application.Quit: the game closes");
            Engine.Quitting = true;
        }

        public static void OpenURL(string url) => Debug.Log("Application.OpenURL: " + url);
    }

    /// <summary>Saved in the file PlayerPrefs.txt of the working folder, a "key=value" line each.</summary>
    public static class PlayerPrefs
    {
        const string FileName = "PlayerPrefs.txt";
        static Dictionary<string, int> prefs;

        /// <summary>Every saved key and value; the host shows them.</summary>
        public static IReadOnlyDictionary<string, int> All => Prefs;

        static Dictionary<string, int> Prefs => prefs ??= File.Exists(FileName)
            ? File.ReadLines(FileName).Select(l => l.Split('=')).Where(p => p.Length == 2).ToDictionary(p => p[0].Trim(), p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0) => Prefs.TryGetValue(key, out int value) ? value : defaultValue;

        public static void SetInt(string key, int value)
        {
            Prefs[key] = value;
            Save();
        }

        public static void DeleteAll()
        {
            Prefs.Clear();
            Save();
        }

        static void Save() => File.WriteAllLines(FileName, Prefs.OrderBy(p => p.Key, StringComparer.Ordinal).Select(p => $"{p.Key}={p.Value}"));
    }

    public static class Screen
    {
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message ?? "Null");
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
}
