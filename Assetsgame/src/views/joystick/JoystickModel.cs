/*
 * Pairs a collection of items with the action to run on grab. Both are set once in the constructor
 * and exposed read-only.
 */
using Assets.game.views.collection;
using System;

namespace Assets.game.views.joystick
{
    public class JoystickModel : IJoystickModel
    {
        public JoystickModel(ICollectionItems items, Action onGrab)
        {
            this.items = items;
            this.onGrab = onGrab;
        }
        public ICollectionItems items { get; private set; }
        public Action onGrab { get; private set; }
    }
}
