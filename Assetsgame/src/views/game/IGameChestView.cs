/*
 * In-game chest view with an unlock point position, and show and hide that return Futures.
 */
using DraneTro.Async;
using UnityEngine;

namespace Assets.game.views.game {
    public interface IGameChestView {
        Vector3 unlockPoint { get; }
        Future Show();
        Future Hide();
    }
}
