/*
 * Shows a chest's title and passes unlock button clicks to the model. unlockPoint gives the unlock
 * button's world position.
 */
using DraneTro.Async;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.game.views.game
{
    public sealed class GameChestView : UIAnimatedView<IGameChestViewModel>, IGameChestView
    {
        public TMP_Text m_titleText;
        public Button m_unlockButton;

        public Vector3 unlockPoint => m_unlockButton.transform.position;

        protected override void Awake()
        {
            base.Awake();

            // The model is read at click time, so the click goes to the current model.
            m_unlockButton.onClick.AddListener(() => model.OnUnlockClick());
        }

        protected override void Render()
        {
            base.Render();

            m_titleText.text = model.title.value;
        }
    }
}
