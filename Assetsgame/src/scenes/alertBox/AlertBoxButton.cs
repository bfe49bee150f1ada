/*
 * Three alert box button identities; Close is the zero default.
 */
namespace Assets.game.scenes.alertBox {
    public enum AlertBoxButton {
        Close,
        Positive,
        Negative
    }
}
