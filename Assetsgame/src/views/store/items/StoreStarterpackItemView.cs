/*
 * A store cell for the starter pack. It shows the time left and the price, and the buy button
 * calls the model's onBuy. The model is cast to IStoreStarterpackItem.
 */
using Assets.game.views.common.grid;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.game.views.store.items
{
    public class StoreStarterpackItemView : UIView<IStoreGridItem>, IGridItemView<IStoreGridItem>
    {
        public Button m_buyButton;
        public TMP_Text m_timeLeft;
        public TMP_Text m_price;

        protected override void Awake()
        {
            base.Awake();
            m_buyButton.onClick.AddListener(() => ((IStoreStarterpackItem)model).onBuy.TryInvoke());
        }

        protected override void Render()
        {
            var item = (IStoreStarterpackItem)model;
            m_timeLeft.text = item.timeLeft.value;
            m_price.text = item.price.value;
        }

        public Vector2 CalcSize(IStoreGridItem model)
        {
            return rectTransform.sizeDelta;
        }
    }
}
