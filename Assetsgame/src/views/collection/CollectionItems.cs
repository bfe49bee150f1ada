/*
 * Holds the two atoms of an item list, the items and scrollableItemsCount. Both are fixed by the
 * constructor and can't be replaced later.
 */
using DraneTro.Async;

namespace Assets.game.views.collection
{
    public class CollectionItems : ICollectionItems
    {
        public CollectionItems(IAtom<ICollectionItemViewModel[]> items, IAtom<int> scrollableItemsCount)
        {
            this.items = items;
            this.scrollableItemsCount = scrollableItemsCount;
        }

        public IAtom<ICollectionItemViewModel[]> items { get; private set; }
        public IAtom<int> scrollableItemsCount { get; private set; }
    }
}
