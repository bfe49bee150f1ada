/*
 * Week bonus day that adds currency type and amount texts.
 */
using DraneTro.Async;

namespace Assets.game.views.weekBonus.items {
    public interface IWeekBonusCurrencyItemViewModel : IWeekBonusItemViewModel, IHasKey {
        IAtom<string> type { get; }
        IAtom<string> amount { get; }
    }
}
