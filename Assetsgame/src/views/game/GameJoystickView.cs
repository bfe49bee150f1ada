/*
 * Drives an on-screen joystick made of a background and a stick. When movable, the background
 * jumps to where a press lands inside the area. Drags move the stick inside the background and
 * send the model a direction whose length is kept between 0.3 and 1. Release sends zero and puts
 * both back. Awake caches the rects and sizes the handlers use, and each handler ignores input
 * while the view is inactive or has no model.
 */
using DraneTro.Async;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Assets.game.views.game
{
    public sealed class GameJoystickView : UIView<IGameJoystickViewModel>, IGameJoystickView,
        IDragHandler, IPointerUpHandler, IPointerDownHandler
    {
        [NotNull]
        [SerializeField]
        private RectTransform joystickArea;
        [NotNull]
        [SerializeField]
        private Image joystickBG;
        [NotNull]
        [SerializeField]
        private Image joystick;

        [SerializeField]
        private bool m_movable = true;

        /// <summary>
        /// The part of the stick's size allowed past the background edge. For example, a background
        /// of 200, a stick of 80 and 0.2 give a travel area of 200 - 64 = 136.
        /// </summary>
        [SerializeField]
        [Range(0f, 1f)]
        private float m_joystickOverflow = 0.2f;

        /// <summary>
        /// The smallest gap kept between the background and the edges of the area.
        /// </summary>
        [SerializeField]
        private Vector2 m_areaOffset = new Vector2(10, 10);

        private RectTransform m_joystickRect;
        private RectTransform m_stickRect;

        /// <summary>
        /// The background's resting position, restored on release and on disable.
        /// </summary>
        private Vector2 m_joystickInitialPoint;
        
        private Vector2 m_areaSize;
        private Vector2 m_backSize;

        private Vector2 m_stickAreaSize;
        /// <summary>
        /// Reciprocals are stored so each drag can scale by multiplication.
        /// </summary>
        private Vector2 m_inverseStickAreaSize;

        protected override void Awake()
        {
            base.Awake();

            m_joystickRect = joystickBG.rectTransform;
            m_stickRect = joystick.rectTransform;

            m_joystickInitialPoint = m_joystickRect.anchoredPosition;

            // Sizes are read only once, so layout changes after Awake do not reach the handlers.
            m_areaSize = joystickArea.rect.size;
            m_backSize = m_joystickRect.rect.size;

            // The stick can travel the background size minus the part of the stick that must stay
            // inside.
            m_stickAreaSize = m_joystickRect.rect.size - m_stickRect.rect.size * (1 - m_joystickOverflow);
            m_inverseStickAreaSize = new Vector2(1f / m_stickAreaSize.x, 1f / m_stickAreaSize.y);
        }

        protected override void OnDisable() {
            m_joystickRect.anchoredPosition = m_joystickInitialPoint;
        }

        public void SetVisible(bool visible)
        {
            // SetActive is called only when the state actually changes.
            if (visible != gameObject.activeSelf) {
                gameObject.SetActive(visible);
            }
        }

        void IPointerDownHandler.OnPointerDown(PointerEventData eventData)
        {
            if (!isActiveAndEnabled || model == null) {
                return;
            }

            Vector2 touchPos;
            // Uses the position where the press began, in the area's local space.
            if (m_movable && RectTransformUtility.ScreenPointToLocalPointInRectangle(joystickArea, eventData.pressPosition, eventData.pressEventCamera, out touchPos)) {
                var position = touchPos - m_stickRect.anchoredPosition;

                // The least position is half the background plus the area offset, which keeps the
                // background inside the area. For example, 200 and 10 give 110.
                var minPosition = m_backSize * 0.5f + m_areaOffset;
                var maxPosition = this.m_areaSize - minPosition;

                // Отзеркаливание для перевода в левосторонюю систему
                position.x = - Mathf.Clamp(-position.x, minPosition.x, maxPosition.x);
                position.y = Mathf.Clamp(position.y, minPosition.y, maxPosition.y);

                this.m_joystickRect.anchoredPosition = position;
            }
        }

        void IPointerUpHandler.OnPointerUp(PointerEventData eventData)
        {
            if (!isActiveAndEnabled || model == null) {
                return;
            }

            // Snaps both rects back and sends a zero move, so the model stops.
            this.m_joystickRect.anchoredPosition = this.m_joystickInitialPoint;
            m_stickRect.anchoredPosition = Vector2.zero;
            model.onMove.TryInvoke(Vector2.zero);
        }

        void IDragHandler.OnDrag(PointerEventData eventData)
        {
            if (!isActiveAndEnabled || model == null) {
                return;
            }

            Vector2 delta;
            // The pointer position in the background's local space is used as the stick offset.
            if (RectTransformUtility.ScreenPointToLocalPointInRectangle(m_joystickRect, eventData.position, eventData.pressEventCamera, out delta)) {
                // Scaling by 2 over the travel area maps the edge of that area to 1. For example,
                // with a travel area of 136, an x offset of 68 gives 1.
                var deltaScale = Vector2.Scale(delta, m_inverseStickAreaSize) * 2.0f;
                // The length is kept between 0.3 and 1. For example, an offset of 10 on 136 gives
                // 0.147, which is raised to 0.3. A zero offset normalizes to zero and stays zero.
                deltaScale = deltaScale.normalized * Mathf.Clamp(deltaScale.magnitude, 0.3f, 1);
                // Converts back to pixels, which keeps the stick within half the travel area of
                // the centre.
                m_stickRect.anchoredPosition = Vector2.Scale(deltaScale, m_stickAreaSize) * 0.5f;

                model.onMove.TryInvoke(deltaScale);
            }
        }
    }
}
