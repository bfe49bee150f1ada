/*
 * One roller slot: type, amount and rarity texts plus an item sprite, all held as atoms.
 */
using DraneTro.Async;
using UnityEngine;

namespace Assets.game.views.roulette {
    public interface IRouletteRollerItemModel {
        IAtom<string> type { get; }
        IAtom<string> amount { get; }
        IAtom<string> itemRarity { get; }
        IAtom<Sprite> itemSprite { get; }
    }
}
