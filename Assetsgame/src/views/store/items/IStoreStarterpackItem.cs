/*
 * Store starterpack cell: time-left and price texts plus a buy action.
 */
using DraneTro.Async;
using System;

namespace Assets.game.views.store.items {
    public interface IStoreStarterpackItem : IStoreGridItem, IHasKey {
        IAtom<string> timeLeft { get; }
        IAtom<string> price { get; }
        Action onBuy { get; }
    }
}
