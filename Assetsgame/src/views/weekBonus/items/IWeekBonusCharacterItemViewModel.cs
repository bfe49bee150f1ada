/*
 * Week bonus day that adds a character icon sprite.
 */
using DraneTro.Async;
using UnityEngine;

namespace Assets.game.views.weekBonus.items {
    public interface IWeekBonusCharacterItemViewModel : IWeekBonusItemViewModel, IHasKey {
        IAtom<Sprite> icon { get; }
    }
}
