/*
 * Serializable pair of flags, one for the game and one for menus.
 */
using UnityEngine;

namespace Assets.game.scenes {
	[System.Serializable]
	public class GameGUISettingsBool
	{
		public bool enableGame;
		public bool enableMenu;
	}
}
