/*
 * Main menu model with play and pvp actions.
 */
using System;

namespace Assets.game.views.mainMenu {
    public interface IMainMenuModel {
        Action onPlay { get; }
        Action onPvp { get; }
    }
}
