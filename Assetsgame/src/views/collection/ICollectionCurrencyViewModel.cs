/*
 * Collection currency entry: an amount atom and a type string atom, keyed.
 */
using DraneTro.Async;
using UnityEngine;

namespace Assets.game.views.collection {
    public interface ICollectionCurrencyViewModel : ICollectionItemViewModel, IHasKey {
        IAtom<int> amount { get; }
        IAtom<string> type { get; }
    }
}
