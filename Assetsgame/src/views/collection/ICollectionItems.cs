using Assets.game.views.common.list;

namespace Assets.game.views.collection {
    /// <summary>
    /// A list of collection cells, as the backpack, the chest and the game result show it.
    /// </summary>
    public interface ICollectionItems : IListViewModel<ICollectionItemViewModel> {
    }
}
