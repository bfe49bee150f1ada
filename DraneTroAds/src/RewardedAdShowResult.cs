/*
 * Two-value enum of rewarded ad outcomes; its default value is Finished.
 */
namespace DraneTro.Ads
{
    public enum RewardedAdShowResult
    {
        Finished,
        Closed,
    }
}
