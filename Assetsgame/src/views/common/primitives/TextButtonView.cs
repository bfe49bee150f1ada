/*
 * Shows a text button model. Render copies the label's current value into the text field, and
 * Awake connects the button's click to the model's tap action.
 */
using Assets.game.views.common.primitives;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.game.views.common.primitives
{
    public sealed class TextButtonView : UIView<ITextButton>
    {
        [SerializeField, NotNull]
        private TMP_Text m_text;

        [SerializeField, NotNull]
        private Button m_button;

        protected override void Awake()
        {
            base.Awake();

            // The model is read at click time, so the listener uses whichever model is current
            // when the click happens.
            m_button.onClick.AddListener(() => model.onTap.TryInvoke());
        }

        protected override void Render()
        {
            base.Render();

            m_text.text = model.text.value;

        }
    }
}
