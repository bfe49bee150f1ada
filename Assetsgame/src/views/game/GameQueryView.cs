/*
 * Shows a query popup's title and message. For ids above zero it also sets a tip icon from
 * iconForTips, using index id minus one.
 */
using DraneTro.Async;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.game.views.game
{
    public sealed class GameQueryView : UIAnimatedView<IGameQueryViewModel>, IGameQueryView
    {
        public TMP_Text m_titleText;
        public TMP_Text m_messageText;
        public Image icon_tip;
        public Sprite[] iconForTips;
        public int idTip;
		/// <summary>
		/// Only calls the base Awake and adds nothing of its own.
		/// </summary>
		protected override void Awake()
        {
            base.Awake();
        }

        protected override void Render()
        {
            base.Render();


            idTip = model.id.value;
            // For example, id 1 uses the first sprite. An id of zero or less leaves the icon as it
            // was.
            if (idTip > 0)
            {
                icon_tip.sprite = iconForTips[idTip-1];
            }

            m_titleText.text = model.title.value;
            m_messageText.text = model.message.value;
        }
    }
}
