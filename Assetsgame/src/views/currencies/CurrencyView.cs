using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.game.views.currencies {
    /// <summary>
    /// One currency of the header: its amount, "+" and the particles that fly to its icon.
    /// </summary>
    public class CurrencyView : UIView<ICurrencyModel> {
        public ImageSet m_icon;
        public TMP_Text m_amount;
        public Button m_addButton;
        public CurrencyAnimator m_animator;

        protected override void Awake () {
            base.Awake();
            m_addButton.onClick.AddListener(() => model.OnAddClick());
            m_animator.onParticleDestroyed.AddListener(() => model.onParticleDestroyed.TryInvoke());
            m_animator.onStop.AddListener(() => model.onParticlesStop.TryInvoke());
        }

        protected override void Render () {
            gameObject.SetActive(model.visible.value);
            m_icon.SetImage(model.name.value);
            m_amount.text = model.amount.value.ToString();
        }

        /// <summary>
        /// Emits one particle per unit at position: a world position (Legacy) or a screen point.
        /// </summary>
        public void Simulate (int amount, Vector2 position, CurrencyPositionType type) {
            var emitter = m_animator.system.transform;
            if (type == CurrencyPositionType.ScreenPoint) {
                Vector2 local;
                RectTransformUtility.ScreenPointToLocalPointInRectangle(rectTransform, position, null, out local);
                emitter.position = rectTransform.position + (Vector3)local;
            }
            else {
                emitter.position = position;
            }
            m_animator.system.Emit(amount);
        }
    }
}
