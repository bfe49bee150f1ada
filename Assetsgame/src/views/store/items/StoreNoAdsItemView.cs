using Assets.game.views.common.grid;
using UnityEngine;

namespace Assets.game.views.store.items
{
    /// <summary>
    /// The no-ads offer; its model carries only its key, so the prefab's content is static.
    /// </summary>
    public class StoreNoAdsItemView : UIView<IStoreGridItem>, IGridItemView<IStoreGridItem>
    {
        public Vector2 CalcSize(IStoreGridItem model)
        {
            return rectTransform.sizeDelta;
        }
    }
}
