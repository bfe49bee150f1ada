/*
 * Store grid model that only wraps the atom of grid items supplied at construction.
 */
using Assets.game.views.common.grid;
using DraneTro.Async;

namespace Assets.game.views.store
{
    public class StoreGrid : IStoreGrid
    {
        public StoreGrid(
            IAtom<IStoreGridItem[]> items
        )
        {
            this.items = items;
        }

        public IAtom<IStoreGridItem[]> items { get; private set; }
    }
}
