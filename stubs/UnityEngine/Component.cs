// Stand-in for the Unity engine: Component, Transform, RectTransform, Canvas, Camera.
// Positions are plain offsets (no rotation or scale); nothing is rendered.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_gameObject;

        public GameObject gameObject { get { return m_gameObject; } }

        public Transform transform { get { return m_gameObject.transform; } }

        public override string name { get { return m_gameObject.name; } set { m_gameObject.name = value; } }

        public T GetComponent<T>()
        {
            return m_gameObject.GetComponent<T>();
        }

        internal override void DestroyNow()
        {
            if (!(this is Transform))
            {
                Kill();
                m_gameObject.m_components.Remove(this);
            }
        }

        internal virtual void Kill()
        {
            m_destroyed = true;
        }
    }

    public class Transform : Component
    {
        [SerializeField] private Vector3 m_localPosition;
        internal Transform m_parent;
        internal readonly List<Transform> m_children = new List<Transform>();

        public Transform parent { get { return m_parent; } }

        public int childCount { get { return m_children.Count; } }

        public Transform GetChild(int index)
        {
            return m_children[index];
        }

        public Vector3 localPosition { get { return m_localPosition; } set { m_localPosition = value; } }

        public Vector3 position
        {
            get { return m_parent is null ? m_localPosition : m_parent.position + m_localPosition; }
            set { m_localPosition = m_parent is null ? value : value - m_parent.position; }
        }

        internal void Link(Transform parent)
        {
            m_parent?.m_children.Remove(this);
            m_parent = parent;
            parent?.m_children.Add(this);
        }
    }

    /// <summary>
    /// anchoredPosition is the local position; rect is sizeDelta around the pivot (no anchor layout).
    /// </summary>
    public sealed class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100f, 100f);
        public Vector2 pivot = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMin = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax = new Vector2(0.5f, 0.5f);

        public Vector2 anchoredPosition
        {
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }

        public Rect rect { get { return new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y); } }
    }

    public static class RectTransformUtility
    {
        /// <summary>
        /// Screen space is world space here (an overlay canvas at scale 1), so the point always lands.
        /// </summary>
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = screenPoint - (Vector2)rect.position;
            return true;
        }
    }

    public class Canvas : Behaviour
    {
    }

    public class Camera : Behaviour
    {
        public static Camera main { get { return FindObjectOfType<Camera>(); } }

        /// <summary>
        /// Nothing is rendered: a screen point is the world point of the same coordinates.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return position;
        }
    }
}
