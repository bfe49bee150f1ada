/*
 * Joystick model that, like IChestModel, pairs collection items with an onGrab action.
 */
using System;
using Assets.game.views.collection;

namespace Assets.game.views.joystick {
    public interface IJoystickModel {
        ICollectionItems items { get; }

        Action onGrab { get; }
    }
}
