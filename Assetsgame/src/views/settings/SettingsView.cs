/*
 * Settings screen view that binds buttons to the settings model and mirrors its text and quest
 * atoms on render. Awake sets the social label once and registers one listener per button, each
 * calling the matching model method at click time. Render copies the sound, effects, language,
 * version, social and vk texts plus the quest title, text, number and progress, and shows the
 * skip-quest button only when the quest can be closed.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace Assets.game.views.settings
{
    public sealed class SettingsView : UIAnimatedView<ISettingsViewModel>
    {
        [Header("Texts")]
        public TMP_Text m_soundText;
        public TMP_Text m_effectsText;
        public TMP_Text m_langText;
        public TMP_Text m_socialName;
        public TMP_Text m_socialText;
        public TMP_Text m_vkText;
        public TMP_Text m_versionInfoText;

        [Header("Buttons")]
        public Button m_soundButton;
        public Button m_effectsButton;
        public Button m_langButton;
        public Button m_restoreButton;
        public Button m_socialButton;
        public Button m_vkButton;
        public Button m_authorsButton;
        public Button m_controlModeButton;
        public Button m_homeButton;
        public Button m_resetAccountButton;

        [Header("Quest")]
        public TMP_Text m_questTitle;
        public TMP_Text m_questText;
        public TMP_Text m_questNumber;
        public Slider m_questSlider;
        public Button m_skipQuestButton;

        protected override void Awake()
        {
            base.Awake();
            // The social label is set here once and is not refreshed by Render, unlike the social
            // status text.
            m_socialName.text = "GooglePlay";
            m_soundButton.onClick.AddListener(() => { model.OnSoundClick(); });
            m_effectsButton.onClick.AddListener(() => { model.OnEffectsClick(); });
            m_langButton.onClick.AddListener(() => { model.OnLangClick(); });
            m_restoreButton.onClick.AddListener(() => { model.OnRestoreClick(); });
            m_socialButton.onClick.AddListener(() => { model.OnSocialClick(); });
            m_vkButton.onClick.AddListener(() => { model.OnVkClick(); });
            m_controlModeButton.onClick.AddListener(() => { model.OnControlModeButton(); });

            // The authors, home and reset-account buttons may be left unassigned in the scene;
            // Unity's object-to-bool check is false for missing or destroyed objects, so their
            // listeners are then skipped. The other buttons are used without such a check and must
            // be assigned.
            if (m_authorsButton)
            {
                m_authorsButton.onClick.AddListener(() => { model.OnAuthorsClick(); });
            }

            if (m_homeButton)
            {
                m_homeButton.onClick.AddListener(() => { model.OnHomeClick(); });
            }

            if (m_resetAccountButton)
            {
                m_resetAccountButton.onClick.AddListener(() => { model.OnResetClick(); });
            }

            m_skipQuestButton.onClick.AddListener(() => { model.OnSkipQuestClick(); });
        }

        protected override void Render()
        {
            m_soundText.text = model.sound.value;
            m_effectsText.text = model.effects.value;
            m_langText.text = model.lang.value;
            m_versionInfoText.text = model.versionInfo.value;
            m_socialText.text = model.social.value;
            m_vkText.text = model.vk.value;

            m_questTitle.text = model.questTitle.value;
            m_questText.text = model.questText.value;
            m_questNumber.text = model.questNumber.value;
            // Unity clamps a slider value to the slider's min and max, so progress outside that
            // range shows at the limit.
            m_questSlider.value = model.questProgress.value;
            m_skipQuestButton.gameObject.SetActive(model.questCanClose.value);
        }
    }
}
