// Stand-in for the Unity engine: GameObject (components, active state, lookups).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_components = new List<Component>();
        internal bool m_activeSelf = true;
        // Prefab templates and objects still being built are assets: never active, not in a scene.
        internal bool m_asset;
        internal int m_scene;

        /// <summary>
        /// A new object in the active scene; typeof(RectTransform) among the components gives it a
        /// RectTransform in place of the Transform.
        /// </summary>
        public GameObject(string name, params Type[] components)
            : this(name, true, Array.IndexOf(components, typeof(RectTransform)) >= 0)
        {
            Activate();
            foreach (var type in components)
            {
                if (type != typeof(RectTransform))
                {
                    AddComponent(type);
                }
            }
        }

        internal GameObject(string name, bool asset, bool rect)
        {
            this.name = name;
            m_asset = asset;
            Add(rect ? typeof(RectTransform) : typeof(Transform));
        }

        public Transform transform { get { return (Transform)m_components[0]; } }

        public bool activeSelf { get { return m_activeSelf; } }

        public bool activeInHierarchy
        {
            get { return m_activeSelf && !m_asset && (transform.m_parent is null || transform.m_parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (m_activeSelf != value)
            {
                m_activeSelf = value;
                Refresh();
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (Find(required.m_type) == null)
                {
                    AddComponent(required.m_type);
                }
            }
            var component = Add(type);
            (component as Behaviour)?.Refresh();
            return component;
        }

        public T GetComponent<T>()
        {
            return m_components.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// This object and its children, depth first; inactive ones only with includeInactive.
        /// </summary>
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            Collect(list, includeInactive);
            return list.ToArray();
        }

        private void Collect<T>(List<T> list, bool includeInactive)
        {
            if (includeInactive || activeInHierarchy)
            {
                list.AddRange(m_components.OfType<T>());
                foreach (var child in transform.m_children)
                {
                    child.gameObject.Collect(list, includeInactive);
                }
            }
        }

        /// <summary>
        /// Calls the method of that name taking value on each behaviour of this object.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (var behaviour in m_components.OfType<Behaviour>().ToArray())
            {
                behaviour.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new[] { value.GetType() }, null)
                    ?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, new[] { value }, null);
            }
        }

        internal Component Find(Type type)
        {
            return m_components.Find(type.IsInstanceOfType);
        }

        internal Component Add(Type type)
        {
            var component = (Component)Activator.CreateInstance(type, true);
            component.m_gameObject = this;
            m_components.Add(component);
            return component;
        }

        /// <summary>
        /// Puts this object and its children into the active scene and sends the messages due.
        /// </summary>
        internal void Activate()
        {
            Register(this);
            Refresh();
        }

        private static void Register(GameObject go)
        {
            go.m_asset = false;
            go.m_scene = SceneManagement.SceneManager.GetActiveScene().m_handle;
            Frames.s_objects.Add(go);
            foreach (var child in go.transform.m_children)
            {
                Register(child.gameObject);
            }
        }

        /// <summary>
        /// Sends Awake/OnEnable/OnDisable to this object and its children as their active state now asks.
        /// </summary>
        internal void Refresh()
        {
            foreach (var component in m_components.ToArray())
            {
                (component as Behaviour)?.Refresh();
            }
            foreach (var child in transform.m_children.ToArray())
            {
                child.gameObject.Refresh();
            }
        }

        internal override void DestroyNow()
        {
            transform.Link(null);
            Kill();
        }

        internal void Kill()
        {
            if (m_destroyed)
            {
                return;
            }
            foreach (var component in m_components.ToArray())
            {
                component.Kill();
            }
            foreach (var child in transform.m_children.ToArray())
            {
                child.gameObject.Kill();
            }
            m_destroyed = true;
            Frames.s_objects.Remove(this);
        }
    }
}
