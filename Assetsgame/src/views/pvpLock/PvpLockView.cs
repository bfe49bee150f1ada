/*
 * Shows a pvp requirement text and a close button that calls model.OnClose.
 */
using TMPro;
using UnityEngine.UI;

namespace Assets.game.views.pvpLock {
    public class PvpLockView : UIAnimatedView<IPvpLock> {
        public Button m_closeButton;
        public TMP_Text m_requirement;

        protected override void Awake () {
            base.Awake();
            m_closeButton.onClick.AddListener(() => model.OnClose());
        }

        protected override void Render () {
            m_requirement.text = model.requirement.value;
        }
    }
}
