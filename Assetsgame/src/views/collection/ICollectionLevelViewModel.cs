/*
 * Level cell model: preview sprite, revealed, active and new flags, requirement text, and a select
 * click handler.
 */
using DraneTro.Async;
using UnityEngine;

namespace Assets.game.views.collection {
    public interface ICollectionLevelViewModel : ICollectionItemViewModel, IHasKey {
        IAtom<Sprite> preview { get; }
        IAtom<bool> revealed { get; }
        IAtom<bool> active { get; }
        IAtom<bool> isNew { get; }
        IAtom<string> requirement { get; }

        void OnSelectClick();
    }
}
