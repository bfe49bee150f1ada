// Stand-in for the Unity engine's UI (UnityEngine.UI): the components the game's views use. Nothing is
// drawn; the values are kept so the host can read them and tap buttons.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public RectTransform rectTransform { get { return transform as RectTransform; } }
    }

    public class Image : Graphic
    {
        [SerializeField] private Sprite m_sprite;

        public Sprite sprite { get { return m_sprite; } set { m_sprite = value; } }
    }

    public class Selectable : MonoBehaviour
    {
        [SerializeField] private bool m_interactable = true;

        public bool interactable { get { return m_interactable; } set { m_interactable = value; } }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent { }

        [SerializeField] private ButtonClickedEvent m_onClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick { get { return m_onClick; } set { m_onClick = value; } }

        // A tap: the listeners run only while the button is active, enabled and interactable.
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (isActiveAndEnabled && interactable)
            {
                m_onClick.Invoke();
            }
        }
    }

    public class Slider : Selectable
    {
        [SerializeField] private float m_value;

        public float value { get { return m_value; } set { m_value = value; } }
    }

    public class ScrollRect : MonoBehaviour
    {
        [Serializable]
        public class ScrollRectEvent : UnityEvent<Vector2> { }

        [SerializeField] private ScrollRectEvent m_onValueChanged = new ScrollRectEvent();
        private Vector2 m_normalizedPosition = new Vector2(0f, 1f);

        public ScrollRectEvent onValueChanged { get { return m_onValueChanged; } set { m_onValueChanged = value; } }

        // Without layout the content does not move; a change of position is reported to the listeners.
        public float verticalNormalizedPosition
        {
            get { return m_normalizedPosition.y; }
            set
            {
                if (m_normalizedPosition.y == value)
                {
                    return;
                }
                m_normalizedPosition.y = value;
                m_onValueChanged.Invoke(m_normalizedPosition);
            }
        }
    }
}
