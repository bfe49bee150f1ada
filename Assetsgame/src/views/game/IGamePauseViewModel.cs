using Assets.game.views.collection;
using System;

namespace Assets.game.views.game {
    /// <summary>
    /// The pause menu: the backpack at stake and one action per button.
    /// </summary>
    public interface IGamePauseViewModel {
        ICollectionItems backpack { get; }
        Action onResume { get; }
        Action onExit { get; }
        Action onReplay { get; }
        Action onOptions { get; }
    }
}
