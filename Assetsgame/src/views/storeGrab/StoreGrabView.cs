/*
 * Shows a won award as a title plus either a currency icon with an amount or an item sprite. Grab
 * and select call the model, and the select button or the selected mark follows selectType.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.game.views.storeGrab {
    /// <summary>
    /// Shows the won currency or item; select is offered only while the item can be selected.
    /// </summary>
    public class StoreGrabView : UIAnimatedView<IStoreGrabModel> {
        public Button m_grabButton;
        public Button m_selectButton;
        public GameObject m_selected;

        public TMP_Text m_title;
        public ImageSet m_currencyIcon;
        public TMP_Text m_currencyAmount;
        public Image m_itemIcon;

        protected override void Awake () {
            base.Awake();
            m_grabButton.onClick.AddListener(() => model.OnGrabClick());
            m_selectButton.onClick.AddListener(() => model.OnSelectClick());
        }

        protected override void Render () {
            m_title.text = model.title.value;
            m_currencyIcon.SetImage(model.currencyIcon.value);
            m_currencyAmount.text = model.currencyAmount.value;
            m_itemIcon.sprite = model.itemIcon.value;
            // The item image shows only with a sprite. Currency awards have none, so it is hidden
            // for them.
            m_itemIcon.gameObject.SetActive(m_itemIcon.sprite != null);

            var selectType = model.selectType.value;
            // CanSelect shows the button and Selected shows the mark. Unselectable, as for
            // currencies, hides both.
            m_selectButton.gameObject.SetActive(selectType == SelectType.CanSelect);
            m_selected.SetActive(selectType == SelectType.Selected);
        }
    }
}
