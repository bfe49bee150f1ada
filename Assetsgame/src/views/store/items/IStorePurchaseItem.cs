/*
 * Store purchase cell: a plain int type, amount and price texts, and a buy action.
 */
using DraneTro.Async;

namespace Assets.game.views.store.items {
    public interface IStorePurchaseItem : IStoreGridItem, IHasKey {
        int type { get; }
        IAtom<string> amount { get; }
        IAtom<string> price { get; }
        System.Action onBuy { get; }
    }
}
