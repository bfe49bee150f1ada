/*
 * A store cell for a paid pack. It shows amount and price texts and one type icon, and the buy
 * button calls onBuy. The model is cast to IStorePurchaseItem.
 */
using Assets.game.views.common.grid;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.game.views.store.items
{
    /// <summary>
    /// A pack for real money; the icon of index type is shown.
    /// </summary>
    public class StorePurchaseItemView : UIView<IStoreGridItem>, IGridItemView<IStoreGridItem>
    {
        public Button m_buyButton;
        public TMP_Text m_amount;
        public TMP_Text m_price;
        public GameObject[] m_typeIcons;

        protected override void Awake()
        {
            base.Awake();
            m_buyButton.onClick.AddListener(() => ((IStorePurchaseItem)model).onBuy.TryInvoke());
        }

        protected override void Render()
        {
            var item = (IStorePurchaseItem)model;
            m_amount.text = item.amount.value;
            m_price.text = item.price.value;
            // Only the icon whose index equals item.type is on. For example, type 1 shows the
            // second icon. A type outside the array shows none.
            for (int i = 0; i < m_typeIcons.Length; i++)
            {
                m_typeIcons[i].SetActive(i == item.type);
            }
        }

        public Vector2 CalcSize(IStoreGridItem model)
        {
            // sizeDelta equals the rect size only when the anchors meet at one point.
            return rectTransform.sizeDelta;
        }
    }
}
