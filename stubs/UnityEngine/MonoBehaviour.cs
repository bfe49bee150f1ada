// Stand-in for the Unity engine: Behaviour and MonoBehaviour with the engine's messages
// (found by name on public or private methods) and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Behaviour : Component
    {
        private static readonly Dictionary<(Type, string), MethodInfo> s_methods = new Dictionary<(Type, string), MethodInfo>();

        [SerializeField] private bool m_enabled = true;
        internal bool m_awake;
        internal bool m_live;
        internal bool m_started;

        public bool enabled
        {
            get { return m_enabled; }
            set
            {
                if (m_enabled != value)
                {
                    m_enabled = value;
                    Refresh();
                }
            }
        }

        public bool isActiveAndEnabled { get { return m_enabled && gameObject.activeInHierarchy; } }

        /// <summary>
        /// Awake once the object is first active in the hierarchy; OnEnable/OnDisable when
        /// "active and enabled" changes; a newly enabled behaviour waits for Start.
        /// </summary>
        internal void Refresh()
        {
            if (m_destroyed)
            {
                return;
            }
            if (!m_awake && gameObject.activeInHierarchy)
            {
                m_awake = true;
                Send("Awake");
            }
            bool live = isActiveAndEnabled;
            if (live != m_live)
            {
                m_live = live;
                if (live)
                {
                    Frames.s_live.Add(this);
                    if (!m_started)
                    {
                        Frames.s_starts.Add(this);
                    }
                }
                else
                {
                    Frames.s_live.Remove(this);
                }
                Send(live ? "OnEnable" : "OnDisable");
            }
        }

        internal override void Kill()
        {
            if (m_live)
            {
                m_live = false;
                Frames.s_live.Remove(this);
                Send("OnDisable");
            }
            if (m_awake)
            {
                Send("OnDestroy");
            }
            base.Kill();
        }

        /// <summary>
        /// Calls the parameterless method of that name, the most derived one; an exception is
        /// logged and the frame goes on, as in the engine.
        /// </summary>
        internal void Send(string message)
        {
            var type = GetType();
            MethodInfo method;
            if (!s_methods.TryGetValue((type, message), out method))
            {
                for (var t = type; method == null && t != typeof(Behaviour); t = t.BaseType)
                {
                    method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                s_methods[(type, message)] = method;
            }
            if (method != null)
            {
                try
                {
                    method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// Runs the routine to its first yield now, then once a frame after Update (an
        /// AsyncOperation is waited for until done). It stops when the object is deactivated or destroyed.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine { m_routine = routine, m_owner = this };
            Frames.s_routines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }
    }

    public sealed class Coroutine
    {
        internal IEnumerator m_routine;
        internal MonoBehaviour m_owner;
        internal int m_frame;

        internal void Step()
        {
            m_frame = Time.frameCount;
            bool more;
            try
            {
                more = m_routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                more = false;
            }
            if (!more)
            {
                Frames.s_routines.Remove(this);
            }
        }

        internal static void RunAll()
        {
            foreach (var coroutine in Frames.s_routines.ToArray())
            {
                if (!Frames.s_routines.Contains(coroutine) || coroutine.m_frame == Time.frameCount)
                {
                    continue;
                }
                if (!coroutine.m_owner || !coroutine.m_owner.gameObject.activeInHierarchy)
                {
                    Frames.s_routines.Remove(coroutine);
                }
                else if (!(coroutine.m_routine.Current is AsyncOperation op) || op.isDone)
                {
                    coroutine.Step();
                }
            }
        }
    }
}
