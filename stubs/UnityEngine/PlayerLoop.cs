// Stands in for the Unity engine: the player loop that the host drives, with time, input,
// coroutines, saved progress, the log and the application.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// Host: runs frames in Unity's order and presses, holds and releases keys.
    /// </summary>
    public static class PlayerLoop
    {
        private class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float wait;
            public int frame;
        }

        private static readonly List<Routine> routines = new List<Routine>();
        internal static readonly HashSet<string> down = new HashSet<string>();
        internal static readonly HashSet<string> held = new HashSet<string>();
        internal static readonly HashSet<string> pressed = new HashSet<string>();
        internal static readonly List<Object> toDestroy = new List<Object>();
        internal static string sceneToLoad;
        private static int frameCount;

        public static bool Running { get; internal set; } = true;

        /// <summary>
        /// The key is down, and held, in the next frame only.
        /// </summary>
        public static void Press(string key)
        {
            down.Add(key);
            pressed.Add(key);
        }

        public static void Hold(string key)
        {
            down.Add(key);
            held.Add(key);
        }

        public static void Release(string key)
        {
            held.Remove(key);
        }

        public static void Run(float seconds, float deltaTime = 0.02f)
        {
            for (int i = 0; i < Math.Round(seconds / deltaTime); i++)
            {
                Frame(deltaTime);
            }
        }

        public static void Frame(float deltaTime = 0.02f)
        {
            if (!Running)
            {
                return;
            }
            frameCount++;
            Time.deltaTime = deltaTime;
            // Behaviours made during this frame start in the next.
            MonoBehaviour[] behaviours = GameObject.all.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray();
            foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started && Live(b)))
            {
                behaviour.started = true;
                Send(behaviour, "Start");
            }
            Call(behaviours, "FixedUpdate");
            Physics2D.Step();
            Call(behaviours, "Update");
            // A coroutine that yielded in this frame waits from the next; the margin absorbs the
            // rounding of summed frame times.
            foreach (Routine routine in routines.ToArray())
            {
                if (routine.owner.Dead)
                {
                    routines.Remove(routine);
                }
                else if (routine.frame != frameCount && (routine.wait -= deltaTime) <= 1e-4f)
                {
                    Resume(routine);
                }
            }
            foreach (Object obj in toDestroy.ToArray())
            {
                obj.Remove();
            }
            toDestroy.Clear();
            if (sceneToLoad != null)
            {
                string name = sceneToLoad;
                sceneToLoad = null;
                SceneManager.Load(name);
            }
            down.Clear();
            pressed.Clear();
        }

        /// <summary>
        /// Host: clears every object, coroutine, key, saved value and scene, for the next test.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject obj in GameObject.all.ToArray())
            {
                obj.Remove();
            }
            routines.Clear();
            toDestroy.Clear();
            down.Clear();
            held.Clear();
            pressed.Clear();
            sceneToLoad = null;
            Running = true;
            Physics2D.touching.Clear();
            PlayerPrefs.DeleteAll();
            SceneManager.Reset();
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            // As in Unity, the coroutine runs at once up to its first yield.
            Resume(new Routine { owner = owner, body = body });
        }

        private static void Resume(Routine routine)
        {
            routines.Remove(routine);
            if (routine.body.MoveNext())
            {
                routine.wait = routine.body.Current is WaitForSeconds w ? w.seconds : 0;
                routine.frame = frameCount;
                routines.Add(routine);
            }
        }

        private static bool Live(MonoBehaviour behaviour)
        {
            return !behaviour.Dead && behaviour.enabled && behaviour.gameObject.activeInHierarchy;
        }

        private static void Call(MonoBehaviour[] behaviours, string message)
        {
            foreach (MonoBehaviour behaviour in behaviours.Where(b => b.started && Live(b)))
            {
                Send(behaviour, message);
            }
        }

        /// <summary>
        /// Calls a script's message by name, private ones included, as Unity does.
        /// </summary>
        internal static void Send(Component target, string message, params object[] args)
        {
            MethodInfo method = target.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public enum KeyCode
    {
        Space,
        P
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => GetKeyDown(key.ToString().ToLowerInvariant());

        public static bool GetKeyDown(string name) => PlayerLoop.down.Contains(name);

        public static bool GetKey(string name) => PlayerLoop.held.Contains(name) || PlayerLoop.pressed.Contains(name);

        public static bool GetMouseButtonDown(int button) => GetKeyDown("mouse " + button);
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Application
    {
        /// <summary>
        /// Ends the player loop.
        /// </summary>
        public static void Quit()
        {
            PlayerLoop.Running = false;
        }

        /// <summary>
        /// No browser here: writes the address it would open.
        /// </summary>
        public static void OpenURL(string url)
        {
            Console.WriteLine(url);
        }
    }

    /// <summary>
    /// Saved progress, kept in memory for the run.
    /// </summary>
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue) => ints.TryGetValue(key, out int value) ? value : defaultValue;

        public static void SetInt(string key, int value)
        {
            ints[key] = value;
        }

        public static void DeleteAll()
        {
            ints.Clear();
        }
    }
}
