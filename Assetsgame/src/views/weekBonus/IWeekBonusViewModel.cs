/*
 * Week bonus model: an array of day items, a grab flag, time-left text and a grab action.
 */
using DraneTro.Async;
using System;

namespace Assets.game.views.weekBonus {
    public interface IWeekBonusViewModel {
        IAtom<IWeekBonusItemViewModel[]> items { get; }
        IAtom<bool> canGrab { get; }
        IAtom<string> timeLeft { get; }
        Action onGrab { get; }
    }
}
