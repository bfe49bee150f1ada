/*
 * Outcome reported by the router's Alert: cancelled, positive or negative button.
 */
namespace Assets.game.scenes {
    internal enum AlertButton {
        Cancel,
        Positive,
        Negative
    }
}
