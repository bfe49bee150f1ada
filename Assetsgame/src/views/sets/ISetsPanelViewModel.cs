/*
 * Set panel model: title and revealed title texts, a revealed flag, a preview sprite, and an atom
 * array of collection item models.
 */
using DraneTro.Async;
using UnityEngine;
using Assets.game.views.collection;

namespace Assets.game.views.sets {
    public interface ISetsPanelViewModel : IHasKey {
        IAtom<string> title { get; }
        IAtom<string> revealedTitle { get; }
        IAtom<bool> revealed { get; }
        IAtom<Sprite> preview { get; }
        IAtom<ICollectionItemViewModel[]> items { get; }
    }
}
