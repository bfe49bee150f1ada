using Assets.game.views.common.grid;
using Assets.game.views.common.primitives;
using UnityEngine;

namespace Assets.game.views.store.items
{
    /// <summary>
    /// A text button of the grid; its label and tap come from the item's action.
    /// </summary>
    public class StoreActionButtonItemView : UIView<IStoreGridItem>, IGridItemView<IStoreGridItem>
    {
        public TextButtonView m_action;

        protected override void Activate()
        {
            base.Activate();
            m_action.SetModel(((IStoreActionButtonItem)model).action);
        }

        protected override void Deactivate()
        {
            base.Deactivate();
            m_action.ResetModel();
        }

        public Vector2 CalcSize(IStoreGridItem model)
        {
            return rectTransform.sizeDelta;
        }
    }
}
