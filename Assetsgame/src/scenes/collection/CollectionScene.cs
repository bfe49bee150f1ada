/*
 * Assembles the collection screen as one fixed list of panels: first a panel for each set, holding
 * the shared set cells and their completion state, then one panel each for knives, characters and
 * boxes. The kind panels hold only items that are in no set. The CollectionCells instance wires
 * taps to this scene's toast and amount refresh.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.game.logic.itemRepo;
using Assets.game.model.item;
using Assets.game.model.shared.award;
using Assets.game.views.collection;
using DraneTro.Async;
using DraneTro.Unity;
using Localization = DraneTro.Localization.Localization;

namespace Assets.game.scenes.collection {
    /// <summary>
    /// Knives, characters and boxes: a panel for each item set with its reward, then a panel for
    /// each kind with the items of no set. onChoice runs when the player activates an item.
    /// </summary>
    internal class CollectionScene : SingleViewScene<CollectionKnivesView, ICollectionKnivesViewModel> {
        public CollectionScene(IAppRouter router, Action onChoice) : base(router) {
            var itemRepo = Locator.Resolve<ItemRepo>();
            var cells = new CollectionCells(router, Toast, UpdateAmounts, onChoice);
            // Only keys are compared, so an item is hidden from its kind panel whenever any set
            // holds an entry with the same key, whatever that entry's kind.
            var inSets = cells.sets.SelectMany(s => s.items).Select(i => i.key).ToArray();
            // Kind panels are never revealed and have an empty revealed title; their title is a
            // localization key, localized when read.
            Func<string, ItemDef[], Func<string, AwardDef>, ICollectionPanelViewModel> kind = (title, defs, award) => new CollectionPanelViewModel {
                key = title,
                title = Atom.Func(() => Localization.Localize(title)),
                revealedTitle = Atom.Value(string.Empty),
                revealed = Atom.Value(false),
                items = Atom.Value(defs.Where(d => !inSets.Contains(d.key)).Select(d => cells.Item(award(d.key))).ToArray())
            };

            var panels = new List<ICollectionPanelViewModel>();
            foreach (var set in cells.sets) {
                panels.Add(new CollectionPanelViewModel {
                    key = set.key,
                    title = Atom.Value(set.name),
                    revealedTitle = Atom.Func(() => Localization.Localize(Defines.LOCA.SET_COMPLETED)),
                    revealed = cells.Completed(set),
                    items = Atom.Value(cells.SetCells(set))
                });
            }
            panels.Add(kind(Defines.LOCA.COLLECTION_KNIVES, itemRepo.knives, AwardDef.NewKnifeAward));
            panels.Add(kind(Defines.LOCA.COLLECTION_CHARACTERS, itemRepo.characters, AwardDef.NewCharacterAward));
            panels.Add(kind(Defines.LOCA.COLLECTION_BOXES, itemRepo.boxes, AwardDef.NewBoxAward));
            // The panel array is built once here and is never replaced.
            CreateView(Defines.UI.Collection, new CollectionKnivesViewModel { panels = Atom.Value(panels.ToArray()) });
        }

        protected override bool? backButtonVisible { get { return true; } }
        protected override bool? goldVisible { get { return true; } }
        protected override bool? ticketsVisible { get { return true; } }
    }
}
