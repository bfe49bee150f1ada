using System;
using Assets.game.views.common.grid;
using Assets.game.views.store.items;

namespace Assets.game.views.store
{
    /// <summary>
    /// The store's grid: each item gets the prefab of its kind. The item views take the grid's
    /// item type as their model and implement IGridItemView.
    /// </summary>
    public sealed class StoreGridView : GridView<IGridItemView<IStoreGridItem>, IStoreGridItem>
    {
        public StorePurchaseItemView m_purchasePrefab;
        public StoreBonusItemView m_bonusPrefab;
        public StoreStarterpackItemView m_starterpackPrefab;
        public StoreActionButtonItemView m_actionButtonPrefab;
        public StoreNoAdsItemView m_noAdsPrefab;

        protected override IGridItemView<IStoreGridItem> ResolveView(IStoreGridItem itemModel)
        {
            if (itemModel is IStorePurchaseItem)
                return m_purchasePrefab;
            if (itemModel is IStoreBonusItem)
                return m_bonusPrefab;
            if (itemModel is IStoreStarterpackItem)
                return m_starterpackPrefab;
            if (itemModel is IStoreActionButtonItem)
                return m_actionButtonPrefab;
            if (itemModel is IStoreNoAdsItem)
                return m_noAdsPrefab;
            throw new ArgumentException();
        }
    }
}
