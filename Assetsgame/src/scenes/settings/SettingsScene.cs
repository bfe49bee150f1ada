/*
 * Backs the settings screen with a model of localized labels built over atoms: the audio mute
 * state, a locally stored sign-in flag and a copy of the current quest index. Clicks change audio,
 * language, sign-in state or quests, or route to other screens. Sign-in and logout results update
 * m_signedIn, and a quest skip rewrites m_quest so the quest texts follow.
 */
using System;
using Assets.game.logic.quests;
using Assets.game.scenes.commands;
using Assets.game.views.settings;
using DraneTro.Async;
using DraneTro.Audio;
using DraneTro.Localization;
using DraneTro.Storage;
using DraneTro.Unity;
using UnityEngine;

namespace Assets.game.scenes.settings
{
    internal sealed class SettingsScene : SingleViewScene<SettingsView, ISettingsViewModel>
    {
        public SettingsScene(IAppRouter router) : base(router)
        {
            CreateView(Defines.UI.Settings, new Model(router));
        }

        protected override bool? backButtonVisible { get { return true; } }

        private sealed class Model : ISettingsViewModel
        {
            private readonly IAppRouter m_router;
            private readonly IStorage m_localStorage = Locator.Resolve<IStorage>(Defines.ServiceNames.LocalStorage);
            private readonly Quests m_quests = Locator.Resolve<Quests>();
            private readonly AudioGroupMutedAtom m_musicMuted = new AudioGroupMutedAtom(Defines.AudioTags.MUSIC);
            private readonly AudioGroupMutedAtom m_effectsMuted = new AudioGroupMutedAtom(Defines.AudioTags.EFFECTS);
            private readonly Atom<bool> m_signedIn;
            // The current quest's index; settings change it only by a skip.
            private readonly Atom<int> m_quest;

            public Model(IAppRouter router)
            {
                m_router = router;
                // The stored login state counts as signed in only when it is exactly 1, and a
                // missing value defaults to 0.
                m_signedIn = Atom.Value(m_localStorage.GetInt(Defines.LOGIN_STATE_PREFS_KEY, 0) == 1);
                m_quest = Atom.Value(m_quests.current);
                sound = Atom.Func(() => Localization.Localize(m_musicMuted.value ? Defines.LOCA.SETTINGS_OFF : Defines.LOCA.SETTINGS_ON));
                effects = Atom.Func(() => Localization.Localize(m_effectsMuted.value ? Defines.LOCA.SETTINGS_OFF : Defines.LOCA.SETTINGS_ON));
                lang = Atom.Func(() => Localization.Localize(Defines.LOCA.SETTINGS_LANGUAGE));
                social = Atom.Func(() => Localization.Localize(m_signedIn.value ? Defines.LOCA.SETTINGS_SIGN_OUT : Defines.LOCA.SETTINGS_SIGN_IN));
                vk = Atom.Func(() => Localization.Localize(Defines.LOCA.SETTINGS_VK));
                versionInfo = Atom.Value("v" + Application.version);
                // The number is capped at the quest count. With 5 quests all done (index 5), the
                // title still reads quest 5 rather than 6.
                questTitle = Atom.Func(() => Localization.Localize(Defines.LOCA.QUEST_TITLE, "number", Math.Min(m_quest.value + 1, m_quests.count)));
                questText = Atom.Func(() => m_quest.value < m_quests.count ? Localization.Localize(Defines.LOCA.QUEST_TEXT, "games", m_quests.Games(m_quest.value)) : Localization.Localize(Defines.LOCA.QUEST_DONE));
                // Shows progress over the current quest's game count, for example "3/10", with 0.3
                // as the bar value. After the last quest the text is empty and the bar is full.
                questNumber = Atom.Func(() => m_quest.value < m_quests.count ? m_quests.progress + "/" + m_quests.Games(m_quest.value) : "");
                questProgress = Atom.Func(() => m_quest.value < m_quests.count ? (float)m_quests.progress / m_quests.Games(m_quest.value) : 1f);
                // This is false once every quest is done.
                questCanClose = Atom.Func(() => m_quest.value < m_quests.count);
            }

            public IAtom<string> sound { get; private set; }
            public IAtom<string> effects { get; private set; }
            public IAtom<string> lang { get; private set; }
            public IAtom<string> social { get; private set; }
            public IAtom<string> vk { get; private set; }
            public IAtom<string> versionInfo { get; private set; }
            public IAtom<string> questTitle { get; private set; }
            public IAtom<string> questText { get; private set; }
            public IAtom<string> questNumber { get; private set; }
            public IAtom<float> questProgress { get; private set; }
            public IAtom<bool> questCanClose { get; private set; }

            public void OnSoundClick()
            {
                // Flips the music group from its present muted state.
                Audio.SetGroupMuted(Defines.AudioTags.MUSIC, !m_musicMuted.value);
            }

            public void OnEffectsClick()
            {
                Audio.SetGroupMuted(Defines.AudioTags.EFFECTS, !m_effectsMuted.value);
            }

            public void OnLangClick()
            {
                var languages = Localization.languages;
                // Steps to the next language and wraps from the last back to the first. A current
                // language missing from the list gives index -1, so the step lands on the first
                // language. The choice is then saved to local storage.
                Localization.language = languages[(Array.IndexOf(languages, Localization.language) + 1) % languages.Length];
                m_localStorage.SetString(Defines.LANGUAGE_PREFS_KEY, Localization.language);
            }

            /// <summary>
            /// Signed in, the server's progress is offered again; else signing in offers it.
            /// </summary>
            public void OnRestoreClick()
            {
                (m_signedIn.value ? new SyncProgressCommand(m_router).Execute() : SignIn()).Catch(ex => Debug.LogException(ex));
            }

            public void OnSocialClick()
            {
                if (m_signedIn.value)
                {
                    // The stored flag and the atom are reset only after logout succeeds. A failure
                    // is logged and the model stays signed in.
                    new LogoutCommand().Execute()
                        .Then(() =>
                        {
                            m_localStorage.SetInt(Defines.LOGIN_STATE_PREFS_KEY, 0);
                            m_signedIn.value = false;
                        })
                        .Catch(ex => Debug.LogException(ex));
                }
                else
                {
                    SignIn().Catch(ex => Debug.LogException(ex));
                }
            }

            public void OnVkClick()
            {
                m_router.OpenVKPromo();
            }

            public void OnAuthorsClick()
            {
                m_router.OpenAuthors();
            }

            public void OnControlModeButton()
            {
                m_router.OpenChooseGameControl();
            }

            public void OnHomeClick()
            {
                m_router.OpenLoader(p => m_router.OpenMainMenu(p));
            }

            public void OnResetClick()
            {
                // Only the positive button resets progress; any other choice leaves progress as it
                // is.
                m_router.Alert(Localization.Localize(Defines.LOCA.RESET_TITLE), Localization.Localize(Defines.LOCA.RESET_DESC), true, Localization.Localize(Defines.LOCA.RESET_OK), Localization.Localize(Defines.LOCA.RESET_NO))
                    .Then(button =>
                    {
                        if (button == AlertButton.Positive)
                        {
                            GameLoop.app.ResetProgress();
                        }
                    });
            }

            public void OnSkipQuestClick()
            {
                // m_quest is a copied value, not tied to Quests, so it is set again after the skip
                // to make the quest texts update. Then the next quest alert opens.
                m_quests.Skip();
                m_quest.value = m_quests.current;
                m_router.ShowQuestNext();
            }

            private Future SignIn()
            {
                // The atom is set only on success, and failures pass through to the caller's
                // Catch.
                return App.SignIn(m_router, false).Then(() => { m_signedIn.value = true; });
            }
        }
    }
}
