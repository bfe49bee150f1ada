/*
 * Roller model: a roll event, begin and end hooks, random and last winning items, and ReuseModel,
 * which accepts a slot model back.
 */
using System;

namespace Assets.game.views.roulette {
    public interface IRouletteRollerModel {
        event Action roll;

        IRouletteRollerItemModel GetLastWinnedItem();

        IRouletteRollerItemModel GetRandomItem();

        void ReuseModel(IRouletteRollerItemModel model);

        void OnRollBegin();

        void OnRollEnd();
    }
}
