using Assets.game.logic.ads;
using Assets.game.logic.analytics;
using Assets.game.model.shared.award;
using DraneTro.Async;
using DraneTro.Switchers;
using DraneTro.Unity;
using OEPFramework;

namespace Assets.game.scenes.interators
{
    /// <summary>
    /// A level's chest: it opens for a watched rewarded ad and gives one of its config's awards.
    /// The award goes to the caller (the level's backpack), not to the account.
    /// </summary>
    public class ChestInteractor
    {
        private readonly Ads m_ads = Locator.Resolve<Ads>();
        private readonly IAnalytics m_analytics = Locator.Resolve<IAnalytics>();
        private readonly ISwitcher<AwardDef> m_switcher = new RandomSwitcher<AwardDef>();
        private readonly AwardDef[] m_awards;
        private readonly bool m_golden;

        public ChestInteractor(RawNode config, bool golden)
        {
            m_awards = config.GetArray("awards", c => new AwardDef(c));
            m_golden = golden;
        }

        public bool canUnlock
        {
            get { return m_ads.IsGameRewardedReady; }
        }

        /// <summary>
        /// Each award is equally likely. Fails, giving nothing, if the ad is not watched.
        /// </summary>
        public Future<AwardDef> Unlock(string level)
        {
            return m_ads.ShowGameRewarded().Then(() =>
            {
                if (m_golden)
                    m_analytics.WatchGoldenChestRewardedAd(level);
                else
                    m_analytics.WatchWoodenChestRewardedAd(level);
                return Future.Value(m_switcher.Switch(m_awards));
            });
        }
    }
}
