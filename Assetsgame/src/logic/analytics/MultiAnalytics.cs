/*
 * Fans analytics calls out to several services through one IAnalytics object. Each method walks
 * the list passed to the constructor and calls the same-named method on every entry with its
 * arguments unchanged; nothing is filtered, merged or returned. The wrapper keeps no state besides
 * that list, so it adds no order that calls must follow; any order, such as starting a tutorial
 * before completing it, is up to callers and the services. Because entries are typed as
 * IAnalytics, an entry can itself be another MultiAnalytics, which then fans out again.
 */
using System.Collections.Generic;
using Assets.game.model.item;
using Assets.game.scenes;

namespace Assets.game.logic.analytics
{
    /// <summary>
    /// Forwards every call to each wrapped service in list order, so events reach all of them with
    /// the same arguments.
    /// </summary>
    public class MultiAnalytics : IAnalytics
    {
        /// <summary>
        /// The list is kept by reference, so later changes by the caller change where events are
        /// sent.
        /// </summary>
        private readonly IList<IAnalytics> _analytics;

        /// <summary>
        /// An empty list makes every call do nothing; a null list makes every call throw.
        /// </summary>
        public MultiAnalytics(IList<IAnalytics> analytics)
        {
            // The list is stored without a copy, so if it is a List<T> and a service adds or
            // removes entries during a forwarding loop, the enumerator throws
            // InvalidOperationException and the rest of that call is lost.
            _analytics = analytics;
        }

        public void StartupStep(string step, string substep)
        {
            // An exception from one service stops the loop, so services later in the list miss
            // that event.
            foreach (var analytic in _analytics)
            {
                // The substep passes through as given, including null, so how a missing substep is
                // reported depends on each service.
                analytic.StartupStep(step, substep);
            }
        }

        public void BuyChapter(string chapter)
        {
            foreach (var analytic in _analytics)
            {
                // A DevToDevAnalytics in the list turns this into a buy event with category
                // "chapter" and no rarity.
                analytic.BuyChapter(chapter);
            }
        }

        public void BuyItem(string item, ItemRarity rarity)
        {
            foreach (var analytic in _analytics)
            {
                // The rarity stays an enum here; converting it to a text key is left to each
                // service, as DevToDevAnalytics does with ItemUtils.GetRarityKey.
                analytic.BuyItem(item, rarity);
            }
        }

        public void GameTrigger(string name, string step)
        {
            foreach (var analytic in _analytics)
            {
                analytic.GameTrigger(name, step);
            }
        }

        public void GameTutorialCompleted()
        {
            foreach (var analytic in _analytics)
            {
                analytic.GameTutorialCompleted();
            }
        }

        public void GameTutorialStarted()
        {
            foreach (var analytic in _analytics)
            {
                analytic.GameTutorialStarted();
            }
        }

        public void GrabCollectionReward(string item)
        {
            foreach (var analytic in _analytics)
            {
                analytic.GrabCollectionReward(item);
            }
        }

        public void GrabDailyBonus()
        {
            foreach (var analytic in _analytics)
            {
                analytic.GrabDailyBonus();
            }
        }

        public void GrabWeekBonus(int day)
        {
            foreach (var analytic in _analytics)
            {
                // The day value is not range-checked here; whatever int the caller passes reaches
                // every service.
                analytic.GrabWeekBonus(day);
            }
        }

        public void LevelCompleted(GameResultBundle result, float time, bool isReplay)
        {
            foreach (var analytic in _analytics)
            {
                // Time and the replay flag go through untouched; with DevToDevAnalytics, isReplay
                // picks the replay event key and adds old_star, and gold or ticket awards also
                // produce a currency accrual.
                analytic.LevelCompleted(result, time, isReplay);
            }
        }

        public void OpenChapter(string chapter)
        {
            foreach (var analytic in _analytics)
            {
                analytic.OpenChapter(chapter);
            }
        }

        public void OpenPvp()
        {
            foreach (var analytic in _analytics)
            {
                analytic.OpenPvp();
            }
        }

        public void OpenStore()
        {
            foreach (var analytic in _analytics)
            {
                analytic.OpenStore();
            }
        }

        public void PurchaseItem(string item, ItemRarity rarity)
        {
            foreach (var analytic in _analytics)
            {
                // A DevToDevAnalytics entry reports this as a purchase with item_type "knife" plus
                // the rarity key, unlike starter packs and tickets, which carry no rarity.
                analytic.PurchaseItem(item, rarity);
            }
        }

        public void PurchaseStarterpack(string item)
        {
            foreach (var analytic in _analytics)
            {
                analytic.PurchaseStarterpack(item);
            }
        }

        public void PurchaseTicket(string item)
        {
            foreach (var analytic in _analytics)
            {
                analytic.PurchaseTicket(item);
            }
        }

        public void RateUsCancelled()
        {
            foreach (var analytic in _analytics)
            {
                analytic.RateUsCancelled();
            }
        }

        public void RateUsSetRate(int rate)
        {
            foreach (var analytic in _analytics)
            {
                // No bounds are applied to the rating, so any int, including zero or negative, is
                // forwarded.
                analytic.RateUsSetRate(rate);
            }
        }

        public void SpinRouletteGold(int gold)
        {
            foreach (var analytic in _analytics)
            {
                // The gold amount is not validated; zero or negative amounts reach every service
                // as given.
                analytic.SpinRouletteGold(gold);
            }
        }

        public void SpinRouletteTicket()
        {
            foreach (var analytic in _analytics)
            {
                analytic.SpinRouletteTicket();
            }
        }

        public void StartLevel(string level, int numPerSession, GameControlMode gameControlMode)
        {
            foreach (var analytic in _analytics)
            {
                // The per-session count and control mode are passed through unchanged; this
                // wrapper does not count sessions itself.
                analytic.StartLevel(level, numPerSession, gameControlMode);
            }
        }

        public void WatchCollectionRewardedAd(string key, ItemRarity rarity)
        {
            foreach (var analytic in _analytics)
            {
                // The parameter is named key here but lands in the item parameter of the services'
                // method, so a DevToDevAnalytics entry sends it as "item".
                analytic.WatchCollectionRewardedAd(key, rarity);
            }
        }

        public void WatchDailyBonusRewardedAd()
        {
            foreach (var analytic in _analytics)
            {
                analytic.WatchDailyBonusRewardedAd();
            }
        }

        public void WatchGameCleaningRewardedAd()
        {
            foreach (var analytic in _analytics)
            {
                analytic.WatchGameCleaningRewardedAd();
            }
        }

        public void WatchGameDoubleRewardedAd(string level)
        {
            foreach (var analytic in _analytics)
            {
                // Unlike the chest ad calls, DevToDevAnalytics does send this level, under "level"
                // with type "gamedouble".
                analytic.WatchGameDoubleRewardedAd(level);
            }
        }

        public void WatchGameReliveRewardedAd(string level)
        {
            foreach (var analytic in _analytics)
            {
                // For DevToDevAnalytics this shares the double-reward path, with type "gamerelive"
                // beside the level.
                analytic.WatchGameReliveRewardedAd(level);
            }
        }

        public void WatchGoldenChestRewardedAd(string level)
        {
            foreach (var analytic in _analytics)
            {
                analytic.WatchGoldenChestRewardedAd(level);
            }
        }

        public void WatchInterstitialAd()
        {
            foreach (var analytic in _analytics)
            {
                analytic.WatchInterstitialAd();
            }
        }

        /// <summary>
        /// This call reaches each service's own implementation, which may differ from the plain
        /// interstitial report.
        /// </summary>
        public void WatchIntroInterstitialAd()
        {
            foreach (var analytic in _analytics)
            {
                analytic.WatchIntroInterstitialAd();
            }
        }

        public void WatchRouletteRewardedAd()
        {
            foreach (var analytic in _analytics)
            {
                // A DevToDevAnalytics entry reports this as a rewarded ad with source "roulette"
                // and no other parameters.
                analytic.WatchRouletteRewardedAd();
            }
        }

        public void WatchWoodenChestRewardedAd(string level)
        {
            foreach (var analytic in _analytics)
            {
                // The level still reaches every service, even those that, like DevToDevAnalytics,
                // do not include it in the event they send.
                analytic.WatchWoodenChestRewardedAd(level);
            }
        }
    }
}
