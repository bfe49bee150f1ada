/*
 * Store screen view that attaches the model's grid to the grid view on activation, after base
 * activation, and detaches it on deactivation.
 */
using DraneTro.Async;
using UnityEngine;

namespace Assets.game.views.store
{
    public class StoreView : UIView<IStoreViewModel>
    {
        [SerializeField, NotNull]
        private StoreGridView m_grid;

        protected override void Activate()
        {
            base.Activate();
            m_grid.SetModel(model.grid);
        }

        protected override void Deactivate()
        {
            base.Deactivate();
            m_grid.ResetModel();
        }
    }
}
