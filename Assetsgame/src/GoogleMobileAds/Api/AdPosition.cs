/*
 * Seven ad placement values; Top is the zero default.
 */
namespace GoogleMobileAds.Api {
    public enum AdPosition {
        Top, Bottom, TopLeft, TopRight, BottomLeft, BottomRight, Center
    }
}
