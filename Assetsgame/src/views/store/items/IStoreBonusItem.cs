/*
 * Store bonus cell: time text, ready flag and open action, identified by key.
 */
using DraneTro.Async;
using System;

namespace Assets.game.views.store.items {
    public interface IStoreBonusItem : IStoreGridItem, IHasKey {
        IAtom<string> time { get; }
        IAtom<bool> isReady { get; }
        Action onOpen { get; }
    }
}
