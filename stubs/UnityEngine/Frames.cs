// Stand-in for the Unity engine: the frame loop (Frames, run by the host and the tests), Time, Input.
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Frames
    {
        /// <summary>
        /// Seconds each frame advances the clock.
        /// </summary>
        public static float step = 1f / 60f;

        internal static readonly List<GameObject> s_objects = new List<GameObject>();
        internal static readonly List<Behaviour> s_live = new List<Behaviour>();
        internal static readonly List<Behaviour> s_starts = new List<Behaviour>();
        internal static readonly List<Object> s_destroy = new List<Object>();
        internal static readonly List<Coroutine> s_routines = new List<Coroutine>();

        /// <summary>
        /// One frame: pending scene loads finish, then Start (before a behaviour's first update),
        /// FixedUpdate, Update, coroutines, particles, LateUpdate; destroyed objects go at the end.
        /// </summary>
        public static void Run()
        {
            Time.frameCount++;
            Time.deltaTime = step;
            Time.unscaledDeltaTime = step;
            Input.s_up.Clear();
            Input.s_up.UnionWith(Input.s_released);
            Input.s_released.Clear();
            Input.s_touch = Input.s_pressed;
            Input.s_pressed = null;

            Flush();
            SceneManager.Update();
            Send("FixedUpdate");
            Send("Update");
            Coroutine.RunAll();
            ParticleSystem.Simulate(step);
            Send("LateUpdate");
            Flush();
        }

        /// <summary>
        /// The program quits: every live behaviour gets OnApplicationQuit.
        /// </summary>
        public static void Quit()
        {
            Send("OnApplicationQuit");
        }

        /// <summary>
        /// Input.GetKeyUp(key) is true during the next frame only.
        /// </summary>
        public static void ReleaseKey(KeyCode key)
        {
            Input.s_released.Add(key);
        }

        /// <summary>
        /// The finger touches the screen at position during the next frame only.
        /// </summary>
        public static void Press(Vector2 position)
        {
            Input.s_pressed = position;
        }

        /// <summary>
        /// Destroys every live object (with OnDisable/OnDestroy) and forgets loaded assets, scenes,
        /// time and keys, so the program can start again in this process.
        /// </summary>
        public static void Reset()
        {
            foreach (var go in s_objects.ToArray())
            {
                if (go.transform.m_parent is null)
                {
                    go.Kill();
                }
            }
            s_objects.Clear();
            s_live.Clear();
            s_starts.Clear();
            s_destroy.Clear();
            s_routines.Clear();
            ParticleSystem.s_systems.Clear();
            Resources.s_assets.Clear();
            SceneManager.Reset();
            PlayerPrefs.s_values = null;
            Input.s_up.Clear();
            Input.s_released.Clear();
            Input.s_touch = Input.s_pressed = null;
            Time.deltaTime = Time.unscaledDeltaTime = 0f;
            Time.frameCount = 0;
        }

        private static void Send(string message)
        {
            while (s_starts.Count > 0)
            {
                var starts = s_starts.ToArray();
                s_starts.Clear();
                foreach (var behaviour in starts)
                {
                    if (behaviour.m_live && !behaviour.m_started)
                    {
                        behaviour.m_started = true;
                        behaviour.Send("Start");
                    }
                }
            }
            foreach (var behaviour in s_live.ToArray())
            {
                if (behaviour.m_live && behaviour.m_started)
                {
                    behaviour.Send(message);
                }
            }
        }

        private static void Flush()
        {
            while (s_destroy.Count > 0)
            {
                var list = s_destroy.ToArray();
                s_destroy.Clear();
                foreach (var obj in list)
                {
                    if (!obj.m_destroyed)
                    {
                        obj.DestroyNow();
                    }
                }
            }
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> s_up = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> s_released = new HashSet<KeyCode>();
        internal static Vector2? s_touch;
        internal static Vector2? s_pressed;

        public static bool GetKeyUp(KeyCode key)
        {
            return s_up.Contains(key);
        }

        /// <summary>
        /// The finger stands for the mouse: button 0 is down while it touches the screen.
        /// </summary>
        public static bool GetMouseButton(int button)
        {
            return button == 0 && s_touch.HasValue;
        }

        public static Vector3 mousePosition { get { return s_touch ?? default(Vector2); } }
    }

    public enum KeyCode
    {
        Escape = 27,
    }
}
