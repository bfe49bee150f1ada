/*
 * Two buttons, joystick and finger, that call the model's matching callbacks.
 */
using UnityEngine.UI;

namespace Assets.game.views.gameChooseControl {
    public class GameChooseControlView : UIAnimatedView<IGameChooseControl> {
        public Button m_joystickButton;
        public Button m_fingerButton;

        protected override void Awake () {
            base.Awake();
            m_joystickButton.onClick.AddListener(() => model.onJoystick.TryInvoke());
            m_fingerButton.onClick.AddListener(() => model.onFinger.TryInvoke());
        }
    }
}
