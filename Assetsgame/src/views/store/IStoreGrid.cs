/*
 * The grid model of store items, with IStoreGridItem entries.
 */
using Assets.game.views.common.grid;

namespace Assets.game.views.store {
    public interface IStoreGrid : IGridViewModel<IStoreGridItem> {
    }
}
