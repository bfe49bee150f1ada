/*
 * Control choice model with one action per mode, joystick or finger.
 */
using System;

namespace Assets.game.views.gameChooseControl {
    public interface IGameChooseControl {
        Action onJoystick { get; }
        Action onFinger { get; }
    }
}
