/*
 * Two-value enum of interstitial show outcomes; its default value is Closed.
 */
namespace DraneTro.Ads
{
    public enum InterstitialShowResult
    {
        Closed,
        Clicked,
    }
}
