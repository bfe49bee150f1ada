/*
 * Shows the checkpoint's gold text. Animate only raises a serialized UnityEvent, so what the
 * animation does is set up on that event.
 */
using Assets.game.views.currencies;
using DraneTro.Async;
using TMPro;
using UnityEngine;
using UnityEngine.Events;

namespace Assets.game.views.game
{
    public sealed class GameCheckpointView : UIView<IGameCheckpointViewModel>, IGameCheckpointView
    {
        public TMP_Text m_goldText;
        public UnityEvent m_onAnimated;

        protected override void Render()
        {
            m_goldText.text = model.gold.value;
        }

        public void Animate()
        {
            m_onAnimated.Invoke();
        }
    }
}
