/*
 * Renders an alert dialog from an IAlertBoxModel: a title and message, plus positive and negative
 * buttons that appear only when the model supplies them. Click handlers are attached once in Awake
 * and read the current model when clicked.
 */
using Assets.game.views.common;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.game.views.alertBox {
    public class AlertBoxView : UIAnimatedView<IAlertBoxModel> {

        public Button m_closeButton;

        [Header("Texts")]
        public TMP_Text m_title;
        public TMP_Text m_message;

        [Header("Positive")]
        public GameObject   m_positiveRoot;
        public Button       m_positioveButton;
        public TMP_Text     m_positiveText;

        [Header("Negative")]
        public GameObject m_negativeRoot;
        public Button m_negativeButton;
        public TMP_Text m_negativeText;

        public AlertBoxView () {

        }

        protected override void Awake () {
            base.Awake();
            // The lambdas read model on every click instead of capturing it, so a model set after
            // Awake is still used.
            m_closeButton.onClick.AddListener(() => model.OnClose());
            m_positioveButton.onClick.AddListener(() => model.positive.OnClick());
            m_negativeButton.onClick.AddListener(() => model.negative.OnClick());
        }

        protected override void Render () {
            m_title.text = model.title.value;
            m_message.text = model.message.value;

            // A null positive or negative hides its whole root, so its button cannot be clicked.
            bool hasPositive = model.positive != null;
            m_positiveRoot.SetActive(hasPositive);
            if (hasPositive) {
                m_positiveText.text = model.positive.text.value;
            }

            bool hasNegative = model.negative != null;
            m_negativeRoot.SetActive(hasNegative);
            if (hasNegative) {
                m_negativeText.text = model.negative.text.value;
            }
        }
    }
}
