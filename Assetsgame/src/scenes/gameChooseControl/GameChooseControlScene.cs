/*
 * Lets the player choose joystick or finger control. The scene is its own view model, and either
 * action stores the mode under GameScene's preference key and then calls onClose.
 */
using System;
using Assets.game.logic.analytics;
using Assets.game.scenes.game;
using Assets.game.views.gameChooseControl;
using UnityEngine;

namespace Assets.game.scenes.gameChooseControl {
    /// <summary>
    /// Joystick or finger: the choice is remembered for the levels, then the scene closes.
    /// </summary>
    internal sealed class GameChooseControlScene : SingleViewScene<GameChooseControlView, IGameChooseControl>, IGameChooseControl {
        private readonly Action m_onClose;

        public GameChooseControlScene (IAppRouter router, Action onClose) : base(router) {
            m_onClose = onClose;
            onJoystick = () => Choose(GameControlMode.Joystick);
            onFinger = () => Choose(GameControlMode.Finger);
            CreateView(Defines.UI.GameChooseControl, this);
        }

        public Action onJoystick { get; private set; }
        public Action onFinger { get; private set; }

        private void Choose (GameControlMode mode) {
            // The mode is stored as the enum's integer value, so changing GameControlMode's
            // numbering would change how saved choices are read back.
            PlayerPrefs.SetInt(GameScene.PREFS_CONTROL_MODE_KEY, (int)mode);
            m_onClose();
        }
    }
}
