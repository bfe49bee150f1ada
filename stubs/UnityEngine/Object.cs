// Stand-in for the Unity engine: UnityEngine.Object (destroyed objects compare equal to null,
// Destroy at the end of the frame, Instantiate, FindObjectOfType over live objects).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    // Equality stays by reference; only == and != know destroyed objects.
#pragma warning disable CS0660, CS0661
    public class Object
    {
        private string m_name;
        internal bool m_destroyed;

        public virtual string name { get { return m_name; } set { m_name = value; } }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.m_destroyed;
            bool bNull = b is null || b.m_destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return o != null;
        }

        /// <summary>
        /// As in the engine, the object goes at the end of the current (or next) frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj)
            {
                Frames.s_destroy.Add(obj);
            }
        }

        internal virtual void DestroyNow()
        {
            m_destroyed = true;
        }

        /// <summary>
        /// Takes the (root) object out of its scene, so loading another scene keeps it.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            if (go is not null)
            {
                go.m_scene = SceneManagement.SceneManager.DontDestroyOnLoadHandle;
            }
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return Instantiate(original, null, false);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return Instantiate(original, parent, false);
        }

        /// <summary>
        /// Clones the whole hierarchy of a GameObject or a component's GameObject; references into
        /// the cloned hierarchy are remapped to the clones, other references are kept. Awake and
        /// OnEnable run once the clone is in place, if it is active in the hierarchy.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
        {
            var source = original as GameObject ?? (original as Component).gameObject;
            var map = new Dictionary<Object, Object>();
            var root = Serializer.Clone(source, map);
            foreach (var pair in map)
            {
                if (pair.Key is Component)
                {
                    Serializer.Copy(pair.Key, pair.Value, map);
                }
            }
            root.name = source.name + "(Clone)";
            root.transform.Link(parent);
            if (worldPositionStays)
            {
                root.transform.position = source.transform.position;
            }
            root.Activate();
            return (T)map[original];
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return FindObjectsOfType<T>().FirstOrDefault();
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Frames.s_objects.Where(go => go.activeInHierarchy).SelectMany(go => go.m_components).OfType<T>().ToArray();
        }
    }
#pragma warning restore CS0660, CS0661
}
