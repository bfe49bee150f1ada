/*
 * Two currency position modes: Legacy, the zero default, and ScreenPoint.
 */
namespace Assets.game.views.currencies {
    public enum CurrencyPositionType {
        Legacy,
        ScreenPoint
    }
}
