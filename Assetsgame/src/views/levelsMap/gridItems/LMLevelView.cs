/*
 * Shows one level cell. The model is cast to ILMLevel on every use. The button's interactable
 * follows unlocked, and a click calls the level's OnClick.
 */
using Assets.game.views.common.grid;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.game.views.levelsMap.gridItems {
    /// <summary>
    /// Takes the grid's model type; its model is an ILMLevel. Tappable while unlocked.
    /// </summary>
    public class LMLevelView : UIView<ILMItem>, IGridItemView<ILMItem> {
        public Button m_button;
        public TMP_Text m_num;
        public TMP_Text m_time;
        public TMP_Text m_stars;

        private ILMLevel level { get { return (ILMLevel)model; } }

        protected override void Awake () {
            base.Awake();
            m_button.onClick.AddListener(() => level.OnClick());
        }

        protected override void Render () {
            m_num.text = level.num.value;
            m_time.text = level.time.value;
            // Stars come as a number and are turned into text here.
            m_stars.text = level.stars.value.ToString();
            m_button.interactable = level.unlocked.value;
        }

        /// <summary>
        /// The item is ignored, so every cell has the size of this view's own rect.
        /// </summary>
        public Vector2 CalcSize (ILMItem item) {
            return rectTransform.rect.size;
        }
    }
}
