/*
 * Knife cell model with sprite, rarity, price and requirement atoms, a KnifeState atom covering
 * the active, revealed and locked cases, and a tap action.
 */
using DraneTro.Async;
using System;
using UnityEngine;

namespace Assets.game.views.collection {
    public interface ICollectionKnifeViewModel : ICollectionItemViewModel, IHasKey {
        IAtom<Sprite> sprite { get; }
        IAtom<string> rarity { get; }
        IAtom<KnifeState> state { get; }
        IAtom<string> price { get; }
        IAtom<string> requirement { get; }

        Action onTap { get; }
    }
}
