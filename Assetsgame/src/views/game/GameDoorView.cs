/*
 * An animated view for GameDoorViewModel that adds no members beyond its base class.
 */
using DraneTro.Async;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.game.views.game
{
    public sealed class GameDoorView : UIAnimatedView<GameDoorViewModel>
    {
    }
}
