using Assets.game.views.currencies;
using TMPro;
using UnityEngine.UI;

namespace Assets.game.views.game
{
    /// <summary>
    /// The level's HUD: settings, backpack and jump buttons, the time bar with the stars it still
    /// gives, and the part views, each bound to its part of the model.
    /// </summary>
    public sealed class GameView : UIView<IGameViewModel>
    {
        public Button m_settingsButton;
        public Button m_backpackButton;
        public Button m_jumpButton;
        public Slider m_timeBar;
        public TMP_Text m_stars;

        public GameCheckpointView m_checkpoint;
        public GameChestView m_chest;
        public GameQueryView m_query;
        public CurrencyView m_gold;
        public GameJoystickView m_joystick;

        public IGameChestView chest => m_chest;
        public IGameQueryView query => m_query;
        public CurrencyView gold => m_gold;
        public IGameJoystickView joystick => m_joystick;

        protected override void Awake()
        {
            base.Awake();

            m_settingsButton.onClick.AddListener(() => model.onSettingsClick.TryInvoke());
            m_backpackButton.onClick.AddListener(() => model.onBackpackClick.TryInvoke());
            m_jumpButton.onClick.AddListener(() => model.onJump.TryInvoke());
        }

        protected override void Activate()
        {
            base.Activate();

            m_checkpoint.SetModel(model.checkpoint);
            m_chest.SetModel(model.chest);
            m_query.SetModel(model.query);
            m_gold.SetModel(model.gold);
            m_joystick.SetModel(model.joystick);
        }

        protected override void Deactivate()
        {
            base.Deactivate();

            m_checkpoint.ResetModel();
            m_chest.ResetModel();
            m_query.ResetModel();
            m_gold.ResetModel();
            m_joystick.ResetModel();
        }

        public void SetCanJump(bool canJump)
        {
            m_jumpButton.interactable = canJump;
        }

        /// <summary>
        /// value is the part of the time bar left, 0..1.
        /// </summary>
        public void SetTime(float value, int stars)
        {
            m_timeBar.value = value;
            m_stars.text = stars.ToString();
        }
    }
}
