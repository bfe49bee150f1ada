/*
 * Sends game analytics to DevToDev by overriding the BaseAnalytics hooks; each call fills a
 * CustomEventParams bag and fires Analytics.CustomEvent. The generic Report overloads flatten
 * several string keys into one dot-joined parameter name rather than nesting them. Helpers such as
 * Purchase, Buy, WatchAd and LevelWatchAd fix the parameter names for purchase, in-game buy and ad
 * events. LevelCompleted also records earned currency. The constructor sets the app version and
 * the current level, then keeps the level in step with scene changes through OnSceneChanged.
 */
using Assets.game.model.item;
using Assets.game.model.shared.award;
using Assets.game.scenes;
using DevToDev;
using UnityEngine;
using UnityEngine.SceneManagement;
using Analytics = DevToDev.Analytics;

namespace Assets.game.logic.analytics.DevToDev
{
    public sealed class DevToDevAnalytics : BaseAnalytics
    {
        /// <summary>
        /// Reports the starting scene's build index as the level once; every later scene switch is
        /// reported by the activeSceneChanged handler subscribed here.
        /// </summary>
        public DevToDevAnalytics()
        {
            Analytics.ApplicationVersion = Application .version;
            Analytics.CurrentLevel(SceneManager .GetActiveScene() .buildIndex);
            
            SceneManager.activeSceneChanged += OnSceneChanged;
        }

        /// <summary>
        /// Joins three key parts with dots, so Fold("ui","menu","score") gives "ui.menu.score", a
        /// flat parameter name for a nested key.
        /// </summary>
        private string Fold (string p1, string p2, string p3)
        {
            return p1 + "." + p2 + "." + p3;
        }

        /// <summary>
        /// Calls the AddParam overload that matches the arg's type. Any type other than Int or
        /// String is logged as an error and left out, but the caller still sends the event.
        /// </summary>
        private void PutArgToEvent(CustomEventParams eventParams, string key, AnalyticArg arg)
        {
            switch (arg.type)
            {
                case AnalyticArgType.Int:
                    eventParams.AddParam(key, arg.intValue);
                    break;
                case AnalyticArgType.String:
                    eventParams.AddParam(key, arg.stringValue);
                    break;
                default:
                    Debug.LogError("[DevToDev] Unexpected arg type " + arg.type);
                    break;
            }
        }

        protected override void Report(string evt)
        {
            Analytics.CustomEvent(evt);
        }

        /// <summary>
        /// Each arg becomes its own top-level parameter, named by arg.name.
        /// </summary>
        protected override void Report(string evt, AnalyticArg arg1, AnalyticArg arg2)
        {
            var eventParams = new CustomEventParams();
            PutArgToEvent(eventParams, arg1.name, arg1);
            PutArgToEvent(eventParams, arg2.name, arg2);
            Analytics.CustomEvent(evt, eventParams);
        }

        protected override void Report(string evt, AnalyticArg arg1, AnalyticArg arg2, AnalyticArg arg3)
        {
            var eventParams = new CustomEventParams();
            PutArgToEvent(eventParams, arg1.name, arg1);
            PutArgToEvent(eventParams, arg2.name, arg2);
            PutArgToEvent(eventParams, arg3.name, arg3);
            Analytics.CustomEvent(evt, eventParams);
        }

        protected override void Report(string evt, string p1, string p2)
        {
            var eventParams = new CustomEventParams();
            eventParams.AddParam(p1, p2);
            global::DevToDev.Analytics.CustomEvent(evt, eventParams);
        }

        protected override void Report(string evt, string p1, int p2)
        {
            var eventParams = new CustomEventParams();
            eventParams.AddParam(p1, p2);
            global::DevToDev.Analytics.CustomEvent(evt, eventParams);
        }

        /// <summary>
        /// Two-level keys are flattened, so Report("e","shop","sword","x") sends one parameter
        /// "shop.sword" with the value "x".
        /// </summary>
        protected override void Report(string evt, string p1, string p2, string p3)
        {
            var eventParams = new CustomEventParams();
            eventParams.AddParam(p1 + "." + p2, p3);
            global::DevToDev.Analytics.CustomEvent(evt, eventParams);
        }

        protected override void Report(string evt, string p1, string p2, int p3)
        {
            var eventParams = new CustomEventParams();
            eventParams.AddParam(p1 + "." + p2, p3);
            global::DevToDev.Analytics.CustomEvent(evt, eventParams);
        }

        /// <summary>
        /// The arg's name becomes the last part of the key, so p1="a", p2="b" and an arg named "c"
        /// give a parameter "a.b.c" holding the arg's int or string value.
        /// </summary>
        protected override void Report(string evt, string p1, string p2, AnalyticArg arg1)
        {
            var eventParams = new CustomEventParams();
            PutArgToEvent(eventParams, Fold(p1, p2, arg1.name), arg1);
            Analytics.CustomEvent(evt, eventParams);
        }

        /// <summary>
        /// Joins the three key parts the same way Fold does, with p4 as the value.
        /// </summary>
        protected override void Report(string evt, string p1, string p2, string p3, string p4)
        {
            var eventParams = new CustomEventParams();
            eventParams.AddParam(p1 + "." + p2 + "." + p3, p4);
            global::DevToDev.Analytics.CustomEvent(evt, eventParams);
        }

        protected override void Report(string evt, string p1, string p2, string p3, int p4)
        {
            var eventParams = new CustomEventParams();
            eventParams.AddParam(p1 + "." + p2 + "." + p3, p4);
            global::DevToDev.Analytics.CustomEvent(evt, eventParams);
        }

        /// <summary>
        /// Unity returns buildIndex -1 for a scene that is not in the build settings list. Such
        /// scenes leave the last reported level unchanged.
        /// </summary>
        private void OnSceneChanged(Scene sceneOld, Scene sceneNext)
        {
            if (sceneNext.buildIndex != -1)
            {
                Analytics.CurrentLevel(sceneNext.buildIndex);
            }
        }

        /// <summary>
        /// Shared by the three Purchase overrides, which fix item_type to "knife", "starterpack" or
        /// "tickets". Rarity is added only when a caller passes one, so knife purchases send three
        /// parameters while starter packs and tickets send two.
        /// </summary>
        private void Purchase(string type, string item, string rarity = null)
        {
            var eventParams = new CustomEventParams();
            eventParams.AddParam("item_type", type);
            eventParams.AddParam("item", item);
            if (rarity != null)
            {
                eventParams.AddParam("rarity", rarity);
            }
            Analytics.CustomEvent(EVENT_PURCHASE, eventParams);
        }

        public override void PurchaseItem(string item, ItemRarity rarity)
        {
            Purchase("knife", item, ItemUtils.GetRarityKey(rarity));
        }

        public override void PurchaseStarterpack(string item)
        {
            Purchase("starterpack", item);
        }

        public override void PurchaseTicket(string item)
        {
            Purchase("tickets", item);
        }

        /// <summary>
        /// Same shape as Purchase, but sent under the buy event with a category parameter; only
        /// BuyItem supplies a rarity.
        /// </summary>
        private void Buy(string category, string item, string rarity = null)
        {
            var eventParams = new CustomEventParams();
            eventParams.AddParam("category", category);
            eventParams.AddParam("item", item);
            if (rarity != null)
            {
                eventParams.AddParam("rarity", rarity);
            }
            Analytics.CustomEvent(EVENT_BUY, eventParams);
        }


        public override void BuyItem(string item, ItemRarity rarity)
        {
            Buy("item", item, ItemUtils.GetRarityKey(rarity));
        }

        public override void BuyChapter(string chapter)
        {
            Buy("chapter", chapter);
        }

        /// <summary>
        /// Returns the bag instead of sending it, so WatchCollectionRewardedAd can append item
        /// fields before firing the event.
        /// </summary>
        private CustomEventParams GetWatchAdParams(string type, string source)
        {
            var eventParams = new CustomEventParams();
            eventParams.AddParam("ads_type", type);
            eventParams.AddParam("source_ads", source);
            return eventParams;
        }

        private void WatchAd (string type, string source)
        {
            Analytics.CustomEvent(EVENT_WATCHAD, GetWatchAdParams(type, source));
        }

        public override void WatchInterstitialAd()
        {
            WatchAd("interstitial", "game");
        }

        public override void WatchDailyBonusRewardedAd()
        {
            WatchAd("rewarded", "dailybonus");
        }

        public override void WatchGameCleaningRewardedAd()
        {
            WatchAd("rewarded", "gameCleaning");
        }

        /// <summary>
        /// Sends only the ad type and source; the level argument is not added to the event.
        /// </summary>
        public override void WatchGoldenChestRewardedAd(string level)
        {
            WatchAd("rewarded", "goldenChest");
        }

        public override void WatchWoodenChestRewardedAd(string level)
        {
            WatchAd("rewarded", "woodenChest");
        }

        public override void WatchRouletteRewardedAd()
        {
            WatchAd("rewarded",  "roulette");
        }

        /// <summary>
        /// Uses a different parameter set under the same watch-ad event: ads_type is always
        /// "rewarded", and type plus level take the place of source_ads.
        /// </summary>
        private void LevelWatchAd(string type, string level)
        {
            var eventParams = new CustomEventParams();
            eventParams.AddParam("ads_type", "rewarded");
            eventParams.AddParam("type", type);
            eventParams.AddParam("level", level);
            Analytics.CustomEvent(EVENT_WATCHAD, eventParams);
        }

        public override void WatchGameDoubleRewardedAd(string level)
        {
            LevelWatchAd("gamedouble", level);
        }

        public override void WatchGameReliveRewardedAd(string level)
        {
            LevelWatchAd("gamerelive", level);
        }

        public override void WatchCollectionRewardedAd(string item, ItemRarity rarity)
        {
            var eventParams = GetWatchAdParams("rewarded", "collections");
            eventParams.AddParam("item", item);
            eventParams.AddParam("item_rarity", ItemUtils.GetRarityKey(rarity));
            Analytics.CustomEvent(EVENT_WATCHAD, eventParams);
        }

        /// <summary>
        /// Picks the replay or completion event from isReplay. It then sends the level's scene, the
        /// time widened to double, the new star count and one parameter per award.
        /// </summary>
        public override void LevelCompleted(GameResultBundle result, float time, bool isReplay)
        {
            var eventKey = isReplay ? EVENT_REPLAYLEVEL : EVENT_COMPLETELEVEL;
            var eventParams = new CustomEventParams();
            eventParams.AddParam("level", result.levelDef.scene);
            eventParams.AddParam("time", (double)time);
            eventParams.AddParam("star", result.newStars);

            // Gold and Ticket awards send their amount and also record a currency accrual named
            // after the enum value. For example, a Gold award of 50 adds reward_Gold = 50 and
            // accrues 50 Gold as Earned. Knife, Character and Box awards send their awardKey
            // instead, and any other award type adds nothing.
            foreach (var reward in result.awards)
            {
                switch (reward.type)
                {
                    case AwardType.Gold:
                    case AwardType.Ticket:
                        eventParams.AddParam("reward_" + reward.type, reward.amount);
                        Analytics.CurrencyAccrual(reward.amount, reward.type.ToString(), AccrualType.Earned);
                        break;
                    case AwardType.Knife:
                    case AwardType.Character:
                    case AwardType.Box:
                        eventParams.AddParam("reward_" + reward.type, reward.awardKey);
                        break;
                }
            }

            // Only replays add old_star next to the new star count.
            if (isReplay) 
            {
                eventParams.AddParam("old_star", result.oldStars);
            } 

            Analytics.CustomEvent(eventKey, eventParams);
        }
    }
}
