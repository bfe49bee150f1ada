/*
 * Knife cell states: None, Active, Revealed, or one of three locked reasons; None is zero.
 */
namespace Assets.game.views.collection {
    public enum KnifeState {
        None,
        Active,
        Revealed,
        LockedBuy,
        LockedAdsBuy,
        LockedRequirement
    }
}
