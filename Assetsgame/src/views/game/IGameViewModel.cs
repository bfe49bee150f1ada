/*
 * Game screen model bundling settings, backpack and jump actions with sub-models for the
 * checkpoint, chest, query, joystick and gold counter.
 */
using Assets.game.views.currencies;
using DraneTro.Async;
using System;

namespace Assets.game.views.game {
    public interface IGameViewModel {
        Action onSettingsClick { get; }
        Action onBackpackClick { get; }
        Action onJump { get; }
        IGameCheckpointViewModel checkpoint { get; }
        IGameChestViewModel chest { get; }
        IGameQueryViewModel query { get; }
        ICurrencyModel gold { get; }
        IGameJoystickViewModel joystick { get; }
    }
}
