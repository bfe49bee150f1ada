/*
 * Settings screen model holding label atoms for the sound, effects, language and social buttons, a
 * version text and quest atoms. Each settings button has its own click handler.
 */
using DraneTro.Async;

namespace Assets.game.views.settings {
    public interface ISettingsViewModel {
        IAtom<string> sound { get; }
        IAtom<string> effects { get; }
        IAtom<string> lang { get; }
        IAtom<string> social { get; }
        IAtom<string> vk { get; }
        IAtom<string> versionInfo { get; }
        IAtom<string> questTitle { get; }
        IAtom<string> questText { get; }
        IAtom<string> questNumber { get; }
        /// <summary>
        /// Quest progress is a float atom, unlike the string quest fields above it.
        /// </summary>
        IAtom<float> questProgress { get; }
        IAtom<bool> questCanClose { get; }
        void OnSoundClick();
        void OnEffectsClick();
        void OnLangClick();
        void OnRestoreClick();
        void OnSocialClick();
        void OnVkClick();
        void OnAuthorsClick();
        void OnControlModeButton();
        void OnHomeClick();
        void OnResetClick();
        void OnSkipQuestClick();
    }
}
