/*
 * Currency bar model with back, bad internet and settings visibility flags, gold and ticket
 * currency models, and back and settings click handlers.
 */
using DraneTro.Async;

namespace Assets.game.views.currencies {
    public interface ICurrenciesModel {
        IAtom<bool> backVisible { get; }
        IAtom<bool> badInternet { get; }
        IAtom<bool> settingsVisibility { get; }
        ICurrencyModel goldModel { get; }
        ICurrencyModel ticketModel { get; }
        void OnBackClick();
        void OnSettingsClick();
    }
}
