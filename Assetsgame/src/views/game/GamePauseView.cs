/*
 * The pause screen: four buttons call the model's optional callbacks, and the backpack is shown
 * through a nested items view.
 */
using Assets.game.views.collection;
using UnityEngine.UI;

namespace Assets.game.views.game
{
    public sealed class GamePauseView : UIAnimatedView<IGamePauseViewModel>
    {
        public Button m_resumeButton;
        public Button m_exitButton;
        public Button m_replayButton;
        public Button m_optionsButton;
        public CollectionItemsView m_backpack;

        protected override void Awake()
        {
            base.Awake();

            m_resumeButton.onClick.AddListener(() => model.onResume.TryInvoke());
            m_exitButton.onClick.AddListener(() => model.onExit.TryInvoke());
            m_replayButton.onClick.AddListener(() => model.onReplay.TryInvoke());
            m_optionsButton.onClick.AddListener(() => model.onOptions.TryInvoke());
        }

        protected override void Activate()
        {
            base.Activate();
            // The backpack gets its model when this view activates and drops it when it
            // deactivates.
            m_backpack.SetModel(model.backpack);
        }

        protected override void Deactivate()
        {
            base.Deactivate();
            m_backpack.ResetModel();
        }
    }
}
