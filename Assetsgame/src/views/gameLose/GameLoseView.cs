/*
 * The lose screen: relive, replay and quit call model methods, the level number is text, and the
 * backpack is a nested items view.
 */
using Assets.game.views.collection;
using TMPro;
using UnityEngine.UI;

namespace Assets.game.views.gameLose {
    /// <summary>
    /// The level, the backpack that would be lost and the three ways out.
    /// </summary>
    public class GameLoseView : UIAnimatedView<IGameLose> {
        public Button m_reliveButton;
        public Button m_replayButton;
        public Button m_quitButton;
        public TMP_Text m_levelNum;
        public CollectionItemsView m_backpack;

        protected override void Awake () {
            base.Awake();
            m_reliveButton.onClick.AddListener(() => model.OnRelive());
            m_replayButton.onClick.AddListener(() => model.OnReplay());
            m_quitButton.onClick.AddListener(() => model.OnQuit());
        }

        protected override void Activate () {
            base.Activate();
            // Bound on activation and released on deactivation, together with this view.
            m_backpack.SetModel(model.backpack);
        }

        protected override void Deactivate () {
            base.Deactivate();
            m_backpack.ResetModel();
        }

        /// <summary>
        /// Only the level text is set here. The backpack renders through its own model.
        /// </summary>
        protected override void Render () {
            m_levelNum.text = model.levelNum.value;
        }
    }
}
