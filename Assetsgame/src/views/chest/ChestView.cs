/*
 * Shows a chest's prize and its grab button. The grab button calls model.onGrab. The nested items
 * view gets model.items when this view activates and drops it when it deactivates, so the list is
 * bound only while the chest is.
 */
using Assets.game.views.collection;
using UnityEngine.UI;

namespace Assets.game.views.chest {
    /// <summary>
    /// The chest's prize and the grab button.
    /// </summary>
    public class ChestView : UIAnimatedView<IChestModel> {
        public Button m_grabButton;
        public CollectionItemsView m_items;

        protected override void Awake () {
            base.Awake();
            m_grabButton.onClick.AddListener(() => model.onGrab.TryInvoke());
        }

        protected override void Activate () {
            base.Activate();
            m_items.SetModel(model.items);
        }

        protected override void Deactivate () {
            base.Deactivate();
            m_items.ResetModel();
        }
    }
}
