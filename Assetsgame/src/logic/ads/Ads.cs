/*
 * Decides when ads may be shown and shows them. The constructor registers live game variables with
 * an AdsEngine, along with one rule set per placement taken from the AdsDef. Every Is...Ready
 * property then combines the ads service's availability with the engine's rule check for that
 * placement. Each Show... method returns a Future that rechecks readiness, marks the placement
 * used in the engine and hands off to the ads service. The banner instead follows isBannerVisible
 * through CheckBanner. State shared across calls is whatever the engine records, plus the
 * in-memory loss count fed by OnGameDefeat.
 */
using Assets.game.logic.account;
using Assets.game.logic.stats;
using Assets.game.model.ads;
using DraneTro.Ads;
using DraneTro.Async;
using DraneTro.Logging;
using DraneTro.Purchasing;
using DraneTro.Unity;
using System;

namespace Assets.game.logic.ads
{
    public class Ads
    {
        private static readonly ILog m_log = LogManager.GetLogger(typeof(Ads));
        /// <summary>
        /// These services are resolved once, while the instance is constructed, because field
        /// initializers run before the constructor body. They are then kept for the instance's
        /// lifetime.
        /// </summary>
        private readonly IAdsService m_adsService = Locator.Resolve<IAdsService>();
        private readonly IAccount m_account = Locator.Resolve<IAccount>();
        private readonly IStore m_store = Locator.Resolve<IStore>();
        private readonly Stats m_stats = Locator.Resolve<Stats>();

        /// <summary>
        /// One engine per instance, so the variables and rule sets registered in the constructor,
        /// and whatever the engine records on View and Use calls, belong to this instance alone.
        /// </summary>
        private readonly AdsEngine m_engine = new AdsEngine();
        /// <summary>
        /// Written only by OnGameDefeat and read only through the game_losses variable.
        /// </summary>
        private int m_gameLosses;

        public Ads(AdsDef def)
        {
            // These variables are read by the rules in the ad definitions when actions are
            // checked.
            m_engine.RegisterVariable("sessions_count", () => m_stats.sessionsCount);
            // Each value is a lambda, so a rule sees the figure at check time, not at
            // registration. The int casts truncate, e.g. 95.8 minutes becomes 95.
            m_engine.RegisterVariable("sessions_length_minutes", () => (int)m_stats.totalSessionsTimeSpan.TotalMinutes);
            m_engine.RegisterVariable("current_session_seconds", () => (int)m_stats.currentSessionTimeSpan.TotalSeconds);
            // Reflects every OnGameDefeat call made on this instance up to the moment of the
            // check.
            m_engine.RegisterVariable("game_losses", () => m_gameLosses);
            m_engine.RegisterVariable("roulette_gold_fee", () => m_account.spinGoldFee.value);
            m_engine.RegisterVariable("bought_items", () => m_store.purchasesCount);

            // Each placement gets its own rule set from the definition.
            m_engine.RegisterActions(ACTIONS.REWARDED.GAME, def.gameRewarded);
            // Keys come from the private ACTIONS class, the same constants the checks and Use
            // calls below pass, so registration and lookup use identical strings.
            m_engine.RegisterActions(ACTIONS.REWARDED.GAME_RELIVE, def.gameReliveRewarded);
            m_engine.RegisterActions(ACTIONS.REWARDED.GAME_CLEANING, def.gameCleaningRewarded);
            m_engine.RegisterActions(ACTIONS.REWARDED.ROULETTE, def.rouletteRewarded);
            m_engine.RegisterActions(ACTIONS.INTERSTITIAL.GAME, def.gameInterstitial);
            m_engine.RegisterActions(ACTIONS.BANNER, def.banner);
            m_engine.RegisterActions(ACTIONS.REWARDED.COLLECTION, def.collectionRewarded);
            // This is the rule behind IsAdsTimeBonusRewardedReady and ShowAdsTimeBonusRewarded.
            m_engine.RegisterActions(ACTIONS.REWARDED.DAILYBONUS, def.dailybonusRewarded);
            // No Show method uses this rule. Only OnGameStarted reads it, to decide whether to
            // cache an interstitial.
            m_engine.RegisterActions(ACTIONS.__CACHE__.INTERSTITIAL, def.cacheInterstitial);
        }

        public bool IsGameRewardedReady
        {
            // Requires both an available ad and a passing rule.
            get { return m_adsService.isRewardedAdAvailable && m_engine.CheckActions(ACTIONS.REWARDED.GAME); }
        }

        public bool IsGameReliveRewardedReady
        {
            // The && short-circuits, so the engine rule is not evaluated at all when no rewarded
            // ad is available.
            get { return m_adsService.isRewardedAdAvailable && m_engine.CheckActions(ACTIONS.REWARDED.GAME_RELIVE); }
        }

        public bool IsGameCleaningRewardedReady
        {
            get { return m_adsService.isRewardedAdAvailable && m_engine.CheckActions(ACTIONS.REWARDED.GAME_CLEANING); }
        }

        public bool IsRouletteRewardedReady
        {
            get { return m_adsService.isRewardedAdAvailable && m_engine.CheckActions(ACTIONS.REWARDED.ROULETTE); }
        }

        public bool IsGameInterstitialReady
        {
            // The only readiness check here that tests interstitial availability. The others test
            // rewarded availability.
            get { return m_adsService.isInterstitialAdAvailable && m_engine.CheckActions(ACTIONS.INTERSTITIAL.GAME); }
        }

        public bool IsCollectionRewardedReady
        {
            get { return m_adsService.isRewardedAdAvailable && m_engine.CheckActions(ACTIONS.REWARDED.COLLECTION); }
        }

        public bool IsAdsTimeBonusRewardedReady
        {
            get { return m_adsService.isRewardedAdAvailable && m_engine.CheckActions(ACTIONS.REWARDED.DAILYBONUS); }
        }

        public bool IsRewardedAdLoading
        {
            // Reports the service state alone, with no rule check.
            get { return m_adsService.isRewardedAdLoading; }
        }

        /// <summary>
        /// At least 20 gold, otherwise a tenth of the spin fee, e.g. fee 1000 gives 100.
        /// </summary>
        public int GetNextGameRewardedAdsReward()
        {
            // The float product is truncated before the comparison, so any fee below 210 yields
            // 20. For example, fee 205 gives 20.5, cut to 20.
            return Math.Max(20, (int)(m_account.spinGoldFee.value * 0.1f));
        }

        public void OnGameStarted()
        {
            // Interstitials are cached at game start only when the cache rule allows it.
            if (m_engine.CheckActions(ACTIONS.__CACHE__.INTERSTITIAL))
            {
                m_adsService.CacheInterstitial();
            }
        }

        public void OnGameDefeat()
        {
            // Counted in memory, so the loss count resets with each new instance.
            m_gameLosses++;
        }

        public void ForceHideBanner()
        {
            // Bypasses isBannerVisible and the banner rule, and passes true where CheckBanner
            // passes false.
            m_adsService.HideBanner(true);
        }

        /// <summary>
        /// Disabling ads on the account hides the banner regardless of rules.
        /// </summary>
        public bool isBannerVisible
        {
            // With ads disabled, the && short-circuits and the banner rule is not checked.
            get { return !m_account.adsDisabled.value && m_engine.CheckActions(ACTIONS.BANNER); }
        }

        public void CheckBanner()
        {
            // Each call re-evaluates the account flag and the rule, so the result reflects any
            // change since the previous call.
            if (isBannerVisible)
            {
                // A visible banner is only shown once one is loaded; no request is made here.
                if (m_adsService.isBannerAdAvailable)
                {
                    // If the banner should be visible but none is available, neither branch acts,
                    // so a banner already on screen stays as it is.
                    m_adsService.ShowBanner();
                }
            }
            else
            {
                m_adsService.HideBanner(false);
            }
        }

        /// <summary>
        /// Records a view for the rule without showing an ad.
        /// </summary>
        public void ViewGameRewarded()
        {
            m_engine.ViewActions(ACTIONS.REWARDED.GAME);
        }

        public Future ShowGameInterstitial()
        {
            return Future.Run(() =>
            {
                // Readiness is rechecked inside the future, so a caller cannot show after
                // conditions changed.
                if (!IsGameInterstitialReady)
                    throw new InvalidOperationException("!IsGameInterstitialReady");

                m_log.Debug("ShowGameInterstitialAd");
                // The action is marked used before showing, so it counts even if the ad fails.
                m_engine.UseActions(ACTIONS.INTERSTITIAL.GAME);
                return m_adsService.ShowInterstitialAd();
            });
        }

        public Future ShowCollectionRewarded()
        {
            return Future.Run(() =>
            {
                if (!IsCollectionRewardedReady)
                    throw new InvalidOperationException("!IsCollectionRewardedReady");

                m_log.Debug("ShowCollectionRewarded");
                // As with the interstitial, the placement is marked used before the rewarded ad is
                // requested.
                m_engine.UseActions(ACTIONS.REWARDED.COLLECTION);
                return m_adsService.ShowRewardedAd();
            });
        }

        public Future ShowAdsTimeBonusRewarded()
        {
            return Future.Run(() =>
            {
                // Checks and uses the DAILYBONUS rule, so its readiness follows
                // def.dailybonusRewarded.
                if (!IsAdsTimeBonusRewardedReady)
                    throw new InvalidOperationException("!IsDailyBonusRewarded");

                m_log.Debug("ShowDailyBonusRewarded");
                m_engine.UseActions(ACTIONS.REWARDED.DAILYBONUS);
                return m_adsService.ShowRewardedAd();
            });
        }

        public Future ShowGameRewarded()
        {
            return Future.Run(() =>
            {
                if (!IsGameRewardedReady)
                    throw new InvalidOperationException("!IsGameRewardedReady");

                m_log.Debug("ShowGameRewarded");
                m_engine.UseActions(ACTIONS.REWARDED.GAME);
                return m_adsService.ShowRewardedAd();
            });
        }

        public Future ShowGameReliveRewarded()
        {
            return Future.Run(() =>
            {
                if (!IsGameReliveRewardedReady)
                    throw new InvalidOperationException("!IsGameReliveRewardedReady");

                m_log.Debug("ShowGameReliveRewarded");
                m_engine.UseActions(ACTIONS.REWARDED.GAME_RELIVE);
                return m_adsService.ShowRewardedAd();
            });
        }

        public Future ShowGameCleaningRewarded()
        {
            return Future.Run(() =>
            {
                if (!IsGameCleaningRewardedReady)
                    throw new InvalidOperationException("!IsGameCleaningRewardedReady");

                m_log.Debug("ShowGameCleaningRewarded");
                m_engine.UseActions(ACTIONS.REWARDED.GAME_CLEANING);
                return m_adsService.ShowRewardedAd();
            });
        }

        public Future ShowRouletteRewarded()
        {
            return Future.Run(() =>
            {
                if (!IsRouletteRewardedReady)
                    throw new InvalidOperationException("!IsRouletteRewardedReady");

                m_log.Debug("ShowRouletteRewarded");
                m_engine.UseActions(ACTIONS.REWARDED.ROULETTE);
                return m_adsService.ShowRewardedAd();
            });
        }

        /// <summary>
        /// Private placement keys, so only this class registers, checks or uses them with the
        /// engine.
        /// </summary>
        private static class ACTIONS
        {
            public const string BANNER = "banner";

            public static class INTERSTITIAL
            {
                public const string GAME = "game_interstitial";
            }

            public static class REWARDED
            {
                public const string GAME = "game_rewarded";
                public const string GAME_RELIVE = "game_relive_rewarded";
                public const string GAME_CLEANING = "game_cleaning_rewarded";
                public const string ROULETTE = "roulette_rewarded";
                public const string COLLECTION = "collection_rewarded";
                public const string DAILYBONUS = "dailybonus_rewarded";
            }

            public static class __CACHE__
            {
                public const string INTERSTITIAL = "__cache__interstitial";
            }
        }

    }
}
