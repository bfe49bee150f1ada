/*
 * Builds the level result screen from a GameResultBundle and serves as its own view model. The
 * constructor sums the gold and ticket awards once, for the double-take text and flag. Take grants
 * the bundle's awards with a factor, and Leave may show the rate-us prompt before the loader opens
 * the next scene. Each exit path calls Take exactly once before leaving.
 */
using System;
using System.Linq;
using Assets.game.logic.account;
using Assets.game.logic.ads;
using Assets.game.logic.analytics;
using Assets.game.logic.itemRepo;
using Assets.game.logic.rateUs;
using Assets.game.model.item;
using Assets.game.model.shared.award;
using Assets.game.scenes.game;
using Assets.game.views.collection;
using Assets.game.views.gameResult;
using DraneTro.Async;
using DraneTro.resources;
using DraneTro.Unity;
using Localization = DraneTro.Localization.Localization;

namespace Assets.game.scenes.gameResult {
    /// <summary>
    /// A completed level: its stars and backpack. Take grants the backpack, double take (after a
    /// rewarded ad) grants its gold and tickets twice; replay grants it and plays again. After
    /// enough new completions the player is asked to rate the game first.
    /// </summary>
    internal sealed class GameResultScene : SingleViewScene<GameResultView, IGameResult>, IGameResult {
        private readonly IAccount m_account = Locator.Resolve<IAccount>();
        private readonly Ads m_ads = Locator.Resolve<Ads>();
        private readonly IAnalytics m_analytics = Locator.Resolve<IAnalytics>();
        private readonly GameResultBundle m_bundle;

        public GameResultScene (IAppRouter router, GameResultBundle bundle) : base(router) {
            m_bundle = bundle;
            // The sums are fixed at construction. Example: gold awards of 10 and 15 give 25, which
            // the double-take text shows as 50.
            var gold = bundle.awards.Where(a => a.type == AwardType.Gold).Sum(a => a.amount);
            var tickets = bundle.awards.Where(a => a.type == AwardType.Ticket).Sum(a => a.amount);
            levelNum = Atom.Func(() => Localization.Localize(Defines.LOCA.GAMERESULT_LEVEL_NUM, "level", bundle.levelNum));
            stars = Atom.Value(bundle.newStars);
            // Only stars above the old record count; a worse run is clamped to 0 so no negative
            // value is shown.
            starsReward = Atom.Func(() => Localization.Localize(Defines.LOCA.GAMERESULT_STARS, "stars", Math.Max(0, bundle.newStars - bundle.oldStars)));
            doubleTakeReward = Atom.Func(() => Localization.Localize(Defines.LOCA.GAMERESULT_DOUBLE_TAKE, "gold", gold * 2, "tickets", tickets * 2));
            backpack = new CollectionItems(Atom.Value(bundle.awards.Select(Item).ToArray()), Atom.Value(int.MaxValue));
            // Double take is offered only when there is gold or tickets to double; item awards are
            // never doubled.
            canDoubleTake = Atom.Value(gold > 0 || tickets > 0);
            newRecord = Atom.Value(bundle.newStars > bundle.oldStars);
            CreateView(Defines.UI.GameResult, this);
        }

        protected override bool? backButtonVisible { get { return false; } }
        protected override bool? goldVisible { get { return true; } }
        protected override bool? ticketsVisible { get { return true; } }

        public IAtom<string> levelNum { get; private set; }
        public IAtom<int> stars { get; private set; }
        public IAtom<string> starsReward { get; private set; }
        public IAtom<string> doubleTakeReward { get; private set; }
        public ICollectionItems backpack { get; private set; }
        public IAtom<bool> canDoubleTake { get; private set; }
        public IAtom<bool> newRecord { get; private set; }

        public void OnTake () {
            Take(1);
            Leave(p => router.OpenLevelsMap(p));
        }

        public void OnDoubleTake () {
            // Awards are granted and the screen is left only after the ad finishes. If no ad is
            // available, the alert text depends on whether a rewarded ad is still loading; a
            // cancelled ad is ignored and leaves the player on this screen.
            m_ads.ShowGameRewarded()
                .Then(() => {
                    m_analytics.WatchGameDoubleRewardedAd(m_bundle.levelDef.key);
                    Take(2);
                    Leave(p => router.OpenLevelsMap(p));
                })
                .Catch<InvalidOperationException>(ex => router.Alert(
                    Localization.Localize(Defines.LOCA.NO_ADS_AVAILABLE_TITLE),
                    Localization.Localize(m_ads.IsRewardedAdLoading ? Defines.LOCA.NO_ADS_AVAILABLE_FAST_DESC : Defines.LOCA.NO_ADS_AVAILABLE_DESC),
                    true, Localization.Localize(Defines.LOCA.NO_ADS_AVAILABLE_OK)))
                .Catch<OperationCanceledException>(ex => { });
        }

        public void OnReplay () {
            Take(1);
            // A new GameBundle for the same level, built after the awards have been granted.
            var bundle = new GameBundle { levelNum = m_bundle.levelNum, levelDef = m_bundle.levelDef };
            Leave(p => router.OpenPlayground(p, bundle));
        }

        /// <summary>
        /// Gold and tickets count factor times; items once.
        /// </summary>
        private void Take (int factor) {
            foreach (var award in m_bundle.awards) {
                // Example with factor 2: a gold award of 25 is added as a new gold award of 50,
                // while knife, character and box awards are added unchanged.
                m_account.AddAward(award.type == AwardType.Gold ? AwardDef.NewGoldAward(award.amount * factor)
                    : award.type == AwardType.Ticket ? AwardDef.NewTicketAward(award.amount * factor) : award);
            }
        }

        /// <summary>
        /// Whatever RateUs.TryAsk decides, the loader opens only after that future completes, and
        /// next is passed to it unchanged.
        /// </summary>
        private void Leave (Func<Action<float>, Future> next) {
            (Locator.Resolve<RateUs>().TryAsk() ? router.OpenRateUs() : Future.Value())
                .Then(() => router.OpenLoader(next));
        }

        private ICollectionItemViewModel Item (AwardDef award) {
            // Gold and tickets become currency cells with a localization key and a type string;
            // every other award is looked up as an item.
            if (award.type == AwardType.Gold || award.type == AwardType.Ticket) {
                return new CollectionCurrencyViewModel {
                    key = award.type == AwardType.Gold ? Defines.LOCA.GOLD : Defines.LOCA.TICKET,
                    amount = Atom.Value(award.amount),
                    type = Atom.Value(award.type == AwardType.Gold ? "gold" : "ticket")
                };
            }
            var item = Locator.Resolve<ItemRepo>().GetItem(award);
            // Item cells here are for display only: state None, an empty price and requirement,
            // and a tap that does nothing.
            return new CollectionKnifeViewModel(item.key, Atom.Value(KnifeState.None), Atom.Value(string.Empty),
                Atom.Value(ItemUtils.GetRarityKey(item.rarity)), Atom.Value(Locator.Resolve<ResourcesService>().LoadSprite(item.icon)),
                Atom.Value(string.Empty), () => { });
        }
    }
}
