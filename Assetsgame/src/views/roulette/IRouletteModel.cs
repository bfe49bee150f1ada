/*
 * Roulette screen model with a roller model, gold and ticket fee texts, per-currency interactable
 * flags, an ads roll flag, and gold and ticket play handlers.
 */
using DraneTro.Async;

namespace Assets.game.views.roulette {
    public interface IRouletteModel {
        IRouletteRollerModel roller { get; }
        IAtom<bool> canAdsRoll { get; }
        IAtom<string> goldFee { get; }
        IAtom<string> ticketFee { get; }
        IAtom<bool> goldRollInteractable { get; }
        IAtom<bool> ticketRollInteractable { get; }
        void OnGoldPlay();
        void OnTicketPlay();
    }
}
