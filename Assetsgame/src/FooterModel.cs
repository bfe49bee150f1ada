/*
 * Supplies the footer's badges and button actions. The badge texts are computed through Atom.Func
 * from the account's grabbed sets, its spin count and the time bonus. The set list and each set's
 * completed atom are taken once, at construction. Each button opens its screen through the router,
 * and Play opens the levels map behind the loader.
 */
using System.Linq;
using Assets.game.logic.account;
using Assets.game.logic.adsTimeBonus;
using Assets.game.scenes;
using Assets.game.scenes.collection;
using Assets.game.views.footerPanel;
using DraneTro.Async;
using DraneTro.Unity;

namespace Assets.game
{
    /// <summary>
    /// The footer: the main screens and their badges (sets to grab, spins, the store's time bonus).
    /// </summary>
    internal sealed class FooterModel : IFooterPaneModel
    {
        private readonly IAppRouter m_router;

        public FooterModel(IAppRouter router)
        {
            var account = Locator.Resolve<IAccount>();
            var timeBonus = Locator.Resolve<AdsTimeBonus>();
            var cells = new CollectionCells(router, null, null, null);
            // A fixed snapshot of every set's key and completion atom; sets added after
            // construction are not counted.
            var sets = cells.sets.Select(set => new { set.key, completed = cells.Completed(set) }).ToArray();
            m_router = router;
            // Counts sets that are completed but not yet grabbed; for example, two such sets give
            // "2".
            newSets = Atom.Func(() => Badge(sets.Count(set => set.completed.value && !account.grabbedSets.value.Contains(set.key))));
            canSpin = Atom.Func(() => Badge(account.canSpinCount.value));
            newBonus = Atom.Func(() => timeBonus.hasBonus.value);
        }

        public IAtom<string> newSets { get; private set; }
        public IAtom<string> canSpin { get; private set; }
        public Atom<bool> newBonus { get; private set; }

        public void OnRouletteClick()
        {
            m_router.OpenRoulette();
        }

        public void OnCollectionClick()
        {
            m_router.OpenCollection(null);
        }

        public void OnShopClick()
        {
            m_router.OpenStore();
        }

        public void OnSetsClick()
        {
            m_router.OpenSets();
        }

        public void OnPlayClick()
        {
            m_router.OpenLoader(p => m_router.OpenLevelsMap(p));
        }

        private static string Badge(int count)
        {
            // A count of 3 gives "3"; zero or a negative count gives an empty text.
            return count > 0 ? count.ToString() : "";
        }
    }
}
