/*
 * Shows the current starter pack's price and buys it through the store under one product key,
 * which is also reported to analytics. Only a successful purchase grants each of the pack's
 * awards, turns ads off, hides the offer, refreshes the header, shows a toast and closes the
 * scene. A failure only shows a toast, and the scene stays open.
 */
using Assets.game.logic.account;
using Assets.game.logic.analytics;
using Assets.game.logic.starterpack;
using Assets.game.views.starterpack;
using DraneTro.Async;
using DraneTro.Purchasing;
using DraneTro.Unity;
using Localization = DraneTro.Localization.Localization;

namespace Assets.game.scenes.starterpack {
    /// <summary>
    /// The starter pack offer with its price. Once billing reports it paid, its awards are granted,
    /// ads are turned off and the offer ends.
    /// </summary>
    internal class StarterpackScene : SingleViewScene<StarterpackView, IStarterpackViewModel> {
        private const string KEY = "starterpack";

        private readonly IAccount m_account = Locator.Resolve<IAccount>();
        private readonly IStore m_store = Locator.Resolve<IStore>();
        private readonly IAnalytics m_analytics = Locator.Resolve<IAnalytics>();
        private readonly Starterpack m_starterpack = Locator.Resolve<Starterpack>();

        public StarterpackScene(IAppRouter router) : base(router) {
            // The price is read once when the scene is built and is not followed afterwards.
            CreateView(Defines.UI.Starterpack, new StarterpackViewModel(Atom.Value(m_starterpack.currentItem.price), Buy));
        }

        protected override bool? backButtonVisible { get { return true; } }

        private void Buy() {
            m_store.Purchase(KEY)
                .Then(() => {
                    foreach (var award in m_starterpack.currentItem.awards) {
                        m_account.AddAward(award);
                    }
                    m_account.DisableAds();
                    m_starterpack.Hide();
                    m_analytics.PurchaseStarterpack(KEY);
                    // Refreshes the gold and tickets in the header so they show the new amounts
                    // before the scene closes.
                    UpdateAmounts();
                    Toast(Localization.Localize(Defines.LOCA.STARTERPACK_BOUGHT));
                    router.RouteBack(this);
                })
                .Catch(ex => Toast(Localization.Localize(Defines.LOCA.STORE_PURCHASE_FAILED)));
        }
    }
}
