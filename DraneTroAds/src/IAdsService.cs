using DraneTro.Async;

namespace DraneTro.Ads
{
    /// <summary>
    /// The ad network: loads and shows a banner, interstitials and rewarded ads.
    /// </summary>
    public interface IAdsService
    {
        bool isBannerAdAvailable { get; }
        bool isInterstitialAdAvailable { get; }
        bool isRewardedAdAvailable { get; }
        bool isRewardedAdLoading { get; }

        /// <summary>
        /// Starts loading an interstitial unless one is loaded or loading.
        /// </summary>
        void CacheInterstitial();

        void ShowBanner();

        /// <summary>
        /// With destroy the loaded banner is dropped and a new one loads.
        /// </summary>
        void HideBanner(bool destroy);

        /// <summary>
        /// Completes when the ad is gone.
        /// </summary>
        Future<InterstitialShowResult> ShowInterstitialAd();

        /// <summary>
        /// Completes with Finished once the ad was watched to the end; an ad closed before fails
        /// with an OperationCanceledException, so no reward follows it.
        /// </summary>
        Future<RewardedAdShowResult> ShowRewardedAd();
    }
}
