/*
 * The footer's five buttons each call their model method, and three badges show state. Listeners
 * are added once in Awake and read the model when clicked, so they always act on the current
 * model. Render writes the badge texts and turns each badge on or off.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.game.views.footerPanel {
    /// <summary>
    /// A badge shows while its text is not empty; the bonus badge follows newBonus.
    /// </summary>
    public class FooterPanelView : UIView<IFooterPaneModel> {
        public Button m_rouletteButton;
        public Button m_collectionButton;
        public Button m_shopButton;
        public Button m_setsButton;
        public Button m_playButton;

        public GameObject m_newSetsBadge;
        public TMP_Text m_newSetsText;
        public GameObject m_canSpinBadge;
        public TMP_Text m_canSpinText;
        public GameObject m_newBonusBadge;

        protected override void Awake () {
            base.Awake();
            m_rouletteButton.onClick.AddListener(() => model.OnRouletteClick());
            m_collectionButton.onClick.AddListener(() => model.OnCollectionClick());
            m_shopButton.onClick.AddListener(() => model.OnShopClick());
            m_setsButton.onClick.AddListener(() => model.OnSetsClick());
            m_playButton.onClick.AddListener(() => model.OnPlayClick());
        }

        protected override void Render () {
            m_newSetsText.text = model.newSets.value;
            // Visibility follows the text just written, so a null or empty newSets hides the
            // badge. A value such as "2" shows it.
            m_newSetsBadge.SetActive(!string.IsNullOrEmpty(m_newSetsText.text));
            m_canSpinText.text = model.canSpin.value;
            m_canSpinBadge.SetActive(!string.IsNullOrEmpty(m_canSpinText.text));
            // This badge has no text and follows the boolean alone.
            m_newBonusBadge.SetActive(model.newBonus.value);
        }
    }
}
