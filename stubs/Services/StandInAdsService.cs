// Stand-in for the ad network behind DraneTro.Ads.IAdsService: each ad loads by the next frame,
// an interstitial closes and a rewarded ad plays to the end on the frame after it is shown.
using DraneTro.Async;

namespace DraneTro.Ads
{
    public class StandInAdsService : IAdsService
    {
        private bool m_interstitialLoading;
        private bool m_rewardedLoading;

        public StandInAdsService()
        {
            LoadBanner();
            LoadRewarded();
        }

        public bool isBannerAdAvailable { get; private set; }
        public bool isInterstitialAdAvailable { get; private set; }
        public bool isRewardedAdAvailable { get; private set; }
        public bool isRewardedAdLoading { get { return m_rewardedLoading; } }

        /// <summary>
        /// What a player would see: the banner is on screen.
        /// </summary>
        public bool isBannerShown { get; private set; }

        /// <summary>
        /// What a player would have seen: how many interstitials.
        /// </summary>
        public int interstitialsShown { get; private set; }

        public void CacheInterstitial()
        {
            if (isInterstitialAdAvailable || m_interstitialLoading)
            {
                return;
            }
            m_interstitialLoading = true;
            Timer.Run(() =>
            {
                m_interstitialLoading = false;
                isInterstitialAdAvailable = true;
            });
        }

        public void ShowBanner()
        {
            isBannerShown = true;
        }

        public void HideBanner(bool destroy)
        {
            isBannerShown = false;
            if (destroy)
            {
                isBannerAdAvailable = false;
                LoadBanner();
            }
        }

        public Future<InterstitialShowResult> ShowInterstitialAd()
        {
            isInterstitialAdAvailable = false;
            interstitialsShown++;
            var completer = new Completer<InterstitialShowResult>();
            Timer.Run(() => completer.Complete(InterstitialShowResult.Closed));
            return completer.future;
        }

        public Future<RewardedAdShowResult> ShowRewardedAd()
        {
            isRewardedAdAvailable = false;
            var completer = new Completer<RewardedAdShowResult>();
            Timer.Run(() =>
            {
                completer.Complete(RewardedAdShowResult.Finished);
                LoadRewarded();
            });
            return completer.future;
        }

        private void LoadBanner()
        {
            Timer.Run(() => isBannerAdAvailable = true);
        }

        private void LoadRewarded()
        {
            m_rewardedLoading = true;
            Timer.Run(() =>
            {
                m_rewardedLoading = false;
                isRewardedAdAvailable = true;
            });
        }
    }
}
