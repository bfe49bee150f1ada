/*
 * An empty model type with no members, used as the model type of GameDoorView.
 */
using DraneTro.Async;
using UnityEngine;

namespace Assets.game.views.game
{
    public class GameDoorViewModel
    {
    }
}
