/*
 * List model: an item array atom plus a count of scrollable items.
 */
using DraneTro.Async;

namespace Assets.game.views.common.list {
    public interface IListViewModel<TItem> {
        IAtom<TItem[]> items { get; }
        IAtom<int> scrollableItemsCount { get; }
    }
}
