/*
 * A next button that calls the model's OnNextClick.
 */
using UnityEngine.UI;

namespace Assets.game.views.tutorial {
    public class TutorialView : UIView<ITutorialViewModel> {
        public Button m_nextButton;

        protected override void Awake () {
            base.Awake();
            m_nextButton.onClick.AddListener(() => model.OnNextClick());
        }
    }
}
