/*
 * Week bonus day entry: day text and state atoms, keyed.
 */
using DraneTro.Async;

namespace Assets.game.views.weekBonus {
    public interface IWeekBonusItemViewModel : IHasKey {
        IAtom<string> day { get; }
        IAtom<WeekBonusItemState> state { get; }
    }
}
