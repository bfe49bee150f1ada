/*
 * A store cell for the time bonus. The model is cast to IStoreBonusItem. Until isReady is true the
 * countdown shows and the open button can't be tapped; once ready the countdown hides and the
 * button can be tapped.
 */
using Assets.game.views.common.grid;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.game.views.store.items
{
    /// <summary>
    /// The time bonus: the countdown until it is ready, then the open button.
    /// </summary>
    public class StoreBonusItemView : UIView<IStoreGridItem>, IGridItemView<IStoreGridItem>
    {
        public Button m_openButton;
        public TMP_Text m_time;

        protected override void Awake()
        {
            base.Awake();
            m_openButton.onClick.AddListener(() => ((IStoreBonusItem)model).onOpen.TryInvoke());
        }

        protected override void Render()
        {
            var item = (IStoreBonusItem)model;
            bool ready = item.isReady.value;
            m_time.text = item.time.value;
            // The time text is set even when it is hidden.
            m_time.gameObject.SetActive(!ready);
            m_openButton.interactable = ready;
        }

        public Vector2 CalcSize(IStoreGridItem model)
        {
            // sizeDelta equals the rect size only when the anchors meet at one point.
            return rectTransform.sizeDelta;
        }
    }
}
