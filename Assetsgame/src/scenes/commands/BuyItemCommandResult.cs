/*
 * Buy command outcome, Partial or Full; Partial is the zero default.
 */
namespace Assets.game.scenes.commands {
    public enum BuyItemCommandResult {
        Partial,
        Full
    }
}
