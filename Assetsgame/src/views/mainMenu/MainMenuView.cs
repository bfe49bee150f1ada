/*
 * Play and pvp buttons that call the model's matching callbacks.
 */
using UnityEngine.UI;

namespace Assets.game.views.mainMenu {
    public class MainMenuView : UIView<IMainMenuModel> {
        public Button m_playButton;
        public Button m_pvpButton;

        protected override void Awake () {
            base.Awake();
            m_playButton.onClick.AddListener(() => model.onPlay.TryInvoke());
            m_pvpButton.onClick.AddListener(() => model.onPvp.TryInvoke());
        }
    }
}
