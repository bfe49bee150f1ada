/*
 * Assembles the store grid from fixed items plus one pack item per store repository entry, and the
 * grid atom decides which items appear and in what order. Pack purchases go through IStore; once
 * paid, they grant gold or tickets by the product's type, turn ads off and open the grab screen.
 * The bonus item plays a rewarded ad, takes the award from the time bonus, grants it and opens the
 * grab screen. Every failure only shows a toast.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.game.logic.account;
using Assets.game.logic.ads;
using Assets.game.logic.adsTimeBonus;
using Assets.game.logic.analytics;
using Assets.game.logic.starterpack;
using Assets.game.logic.storeRepo;
using Assets.game.model.shared.award;
using Assets.game.views.common.primitives;
using Assets.game.views.store;
using Assets.game.views.store.items;
using DraneTro.Async;
using DraneTro.Purchasing;
using DraneTro.Unity;
using Localization = DraneTro.Localization.Localization;

namespace Assets.game.scenes.store {
    /// <summary>
    /// The store grid: gold and ticket packs bought through IStore (a purchase also turns ads
    /// off), the time bonus given for a rewarded ad, the starter pack while its offer runs, the
    /// no-ads note while ads are on, and a developer button that ends the timers.
    /// </summary>
    internal class StoreScene : SingleViewScene<StoreView, IStoreViewModel> {
        private readonly IAccount m_account = Locator.Resolve<IAccount>();
        private readonly IStore m_store = Locator.Resolve<IStore>();
        private readonly IAnalytics m_analytics = Locator.Resolve<IAnalytics>();
        private readonly StoreRepo m_storeRepo = Locator.Resolve<StoreRepo>();
        private readonly Ads m_ads = Locator.Resolve<Ads>();
        private readonly AdsTimeBonus m_adsTimeBonus = Locator.Resolve<AdsTimeBonus>();
        private readonly Starterpack m_starterpack = Locator.Resolve<Starterpack>();

        public StoreScene(IAppRouter router) : base(router) {
            // This is logged every time the store scene is built.
            m_analytics.OpenStore();
            // The countdown is shown as hours, minutes and seconds, so 1 hour 5 minutes 3 seconds
            // reads "01:05:03".
            var bonus = new StoreBonusItem("bonus", Atom.Func(() => m_adsTimeBonus.timeLeft.value.ToString(@"hh\:mm\:ss")), m_adsTimeBonus.hasBonus, OpenBonus);
            var starterpack = new StarterpackItem {
                key = "starterpack",
                timeLeft = Atom.Func(() => m_starterpack.currentActiveTimeLeft.ToString(@"hh\:mm\:ss")),
                price = Atom.Value(m_starterpack.currentItem.price),
                onBuy = router.OpenStarterpack
            };
            var noAds = new StoreNoAdsItem("noAds");
            var dev = new ActionButtonItem {
                key = "dev",
                type = StoreActionType.DEV_Button,
                action = new TextButton(Atom.Value("DEV: end timers"), () => {
                    m_adsTimeBonus.SkipTimer();
                    m_starterpack.Renew();
                })
            };
            var packs = m_storeRepo.items.Select(def => new PurchaseItem {
                key = def.key,
                type = m_storeRepo.GetProductType(def.key) == "ticket" ? 1 : 0,
                amount = Atom.Value(def.amount.ToString()),
                price = Atom.Value(def.price),
                onBuy = () => Buy(def.key)
            }).ToArray();
            // The order is fixed: the bonus, the starter pack while its offer is active, the packs
            // in repository order, the no-ads note while ads are on, then the developer button
            // last.
            var grid = new StoreGrid(Atom.Func(() => {
                var items = new List<IStoreGridItem> { bonus };
                if (m_starterpack.isCurrentActive) { items.Add(starterpack); }
                items.AddRange(packs);
                if (!m_account.adsDisabled.value) { items.Add(noAds); }
                items.Add(dev);
                return items.ToArray();
            }));
            CreateView(Defines.UI.Store, new Model { grid = grid });
        }

        protected override bool? backButtonVisible { get { return true; } }
        protected override bool? goldVisible { get { return true; } }
        protected override bool? ticketsVisible { get { return true; } }

        /// <summary>
        /// Nothing is granted unless billing reports the purchase paid.
        /// </summary>
        private void Buy(string key) {
            m_store.Purchase(key)
                .Then(() => {
                    // The amount and type are looked up again by key rather than taken from the
                    // grid item.
                    var amount = m_storeRepo.GetAmount(key);
                    // Any product type other than "ticket" is granted as gold.
                    var award = m_storeRepo.GetProductType(key) == "ticket" ? AwardDef.NewTicketAward(amount) : AwardDef.NewGoldAward(amount);
                    m_account.AddAward(award);
                    m_account.DisableAds();
                    m_analytics.PurchaseTicket(key);
                    router.OpenGrab(Localization.Localize(Defines.LOCA.STORE_PURCHASED), award);
                })
                .Catch(ex => Toast(Localization.Localize(Defines.LOCA.STORE_PURCHASE_FAILED)));
        }

        private void OpenBonus() {
            // Each step runs only after the previous one succeeds. A failed ad or a failed Take
            // ends in the same no-ads toast and grants nothing.
            m_ads.ShowAdsTimeBonusRewarded()
                .Then(() => {
                    m_analytics.WatchDailyBonusRewardedAd();
                    return m_adsTimeBonus.Take();
                })
                .Then(award => {
                    m_account.AddAward(award);
                    router.OpenGrab(Localization.Localize(Defines.LOCA.STORE_BONUS), award);
                })
                .Catch(ex => Toast(Localization.Localize(Defines.LOCA.NO_ADS_AVAILABLE_DESC)));
        }

        private class Model : IStoreViewModel {
            public IStoreGrid grid { get; set; }
        }

        private class PurchaseItem : IStorePurchaseItem {
            public string key { get; set; }
            public int type { get; set; }
            public IAtom<string> amount { get; set; }
            public IAtom<string> price { get; set; }
            public Action onBuy { get; set; }
        }

        private class StarterpackItem : IStoreStarterpackItem {
            public string key { get; set; }
            public IAtom<string> timeLeft { get; set; }
            public IAtom<string> price { get; set; }
            public Action onBuy { get; set; }
        }

        private class ActionButtonItem : IStoreActionButtonItem {
            public string key { get; set; }
            public StoreActionType type { get; set; }
            public ITextButton action { get; set; }
        }
    }
}
