/*
 * Starterpack offer model: a price text atom and a buy action.
 */
using DraneTro.Async;
using System;

namespace Assets.game.views.starterpack {
    public interface IStarterpackViewModel {
        IAtom<string> price {get;}
        Action onBuy {get;}
    }
}
