/*
 * Builds the sets screen with one panel for each set definition. Each panel has a preview sprite,
 * a completion flag from CollectionCells and the shared set cells, with the reward cell last. Taps
 * reach this scene's toast and amount refresh through CollectionCells.
 */
using System.Linq;
using Assets.game.views.collection;
using Assets.game.views.sets;
using DraneTro.Async;
using DraneTro.resources;
using DraneTro.Unity;
using UnityEngine;
using Localization = DraneTro.Localization.Localization;

namespace Assets.game.scenes.collection {
    /// <summary>
    /// The item sets, each with its items and reward; a completed set's reward is grabbed once.
    /// </summary>
    internal class SetsScene : SingleViewScene<SetsView, ISetsViewModel> {
        public SetsScene(IAppRouter router) : base(router) {
            var resources = Locator.Resolve<ResourcesService>();
            // No choice callback is given, so activating an owned item here only changes the
            // account.
            var cells = new CollectionCells(router, Toast, UpdateAmounts, null);
            var panels = cells.sets.Select(set => (ISetsPanelViewModel)new SetsPanelModel {
                key = set.key,
                title = Atom.Value(set.name),
                revealedTitle = Atom.Func(() => Localization.Localize(Defines.LOCA.SET_COMPLETED)),
                revealed = cells.Completed(set),
                preview = Atom.Value(resources.LoadSprite(set.preview)),
                items = Atom.Value(cells.SetCells(set))
            }).ToArray();
            // Every panel counts as scrollable: the count is simply the panel array's length.
            CreateView(Defines.UI.Sets, new SetsModel { items = Atom.Value(panels), scrollableItemsCount = Atom.Value(panels.Length) });
        }

        protected override bool? backButtonVisible { get { return true; } }
        protected override bool? goldVisible { get { return true; } }
        protected override bool? ticketsVisible { get { return true; } }

        /// <summary>
        /// One object serves as both the screen model and its list model, because Sets returns the
        /// instance itself.
        /// </summary>
        private class SetsModel : ISetsViewModel, ISetsListModel {
            public ISetsListModel Sets { get { return this; } }
            public IAtom<ISetsPanelViewModel[]> items { get; set; }
            public IAtom<int> scrollableItemsCount { get; set; }
        }

        private class SetsPanelModel : ISetsPanelViewModel {
            public string key { get; set; }
            public IAtom<string> title { get; set; }
            public IAtom<string> revealedTitle { get; set; }
            public IAtom<bool> revealed { get; set; }
            public IAtom<Sprite> preview { get; set; }
            public IAtom<ICollectionItemViewModel[]> items { get; set; }
        }
    }
}
