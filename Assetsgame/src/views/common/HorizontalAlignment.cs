/*
 * Horizontal alignment: Left, Center or Right; Left is the zero default.
 */
namespace Assets.game.views.common {
    public enum HorizontalAlignment {
        Left,
        Center,
        Right
    }
}
