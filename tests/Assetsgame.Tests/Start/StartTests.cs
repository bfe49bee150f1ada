/*
 * Drives the whole app through the host. Host.Boot starts at the preloader and Start(m_dir)
 * reaches the main menu. Tap, Escape and Wait act on the screen, while Shows matches fragments of
 * the Host.Screen() text. Tests reach services through Locator and the router through GameLoop.
 * Reusing m_dir across boots keeps local storage, so a restart sees the saved progress and
 * sign-in.
 */
using System;
using Assets.game;
using Assets.game.logic.account;
using Assets.game.logic.quests;
using Assets.game.model.shared.award;
using Assets.game.scenes;
using Assets.game.views.preloader;
using DraneTro.Ads;
using DraneTro.Async;
using DraneTro.Audio;
using DraneTro.Localization;
using DraneTro.Storage;
using DraneTro.Unity;
using Xunit;
using static Assetsgame.Tests.Screens;

namespace Assetsgame.Tests
{
    /// <summary>
    /// The start and the shell screens, the program started through GameLoop by the host.
    /// </summary>
    [Collection("Engine")]
    public class StartTests
    {
        /// <summary>
        /// Each test class instance gets its own save folder, so every test starts from fresh
        /// progress.
        /// </summary>
        private readonly string m_dir = Screens.NewFolder();

        /// <summary>
        /// Resolved on each use, so after a reboot it reads the storage of the new boot.
        /// </summary>
        private static IStorage local { get { return Locator.Resolve<IStorage>(Defines.ServiceNames.LocalStorage); } }

        /// <summary>
        /// The cast reads the banner flag off the concrete ads service.
        /// </summary>
        private static bool bannerShown { get { return ((StandInAdsService)Locator.Resolve<IAdsService>()).isBannerShown; } }

        [Fact]
        public void StartShowsThePreloaderThenSignsInAndOpensTheMainMenu()
        {
            Host.Boot(m_dir);
            Shows("preloader\n", "m_versionText: v1.0", "[m_authButton]", "[m_playButton]");
            // Loading has begun by the time the preloader shows its buttons.
            Assert.True(UnityEngine.Object.FindObjectOfType<PreloaderView>().m_progress.value > 0);

            Tap("m_authButton");
            Shows("mainmenu\n", "Currencies\n", "FooterPanel\n");
            Assert.DoesNotContain("preloader", Host.Screen());
            // Signing in stores 1 under the login state key.
            Assert.Equal(1, local.GetInt(Defines.LOGIN_STATE_PREFS_KEY, 0));
        }

        [Fact]
        public void BackClosesTheTopPopupAndKeepsTheMainMenu()
        {
            Start(m_dir);
            Tap("mainmenu/m_pvpButton");
            Shows("pvpLock\n");
            // Back closes only the top popup; a second Escape leaves the main menu in place.
            Host.Escape();
            Assert.DoesNotContain("pvpLock", Host.Screen());
            Host.Escape();
            Shows("mainmenu\n");
        }

        [Fact]
        public void HeaderFollowsTheAccountAndOpensSettingsStoreAndToasts()
        {
            Start(m_dir);
            // A fresh save starts with 300 gold and 3 tickets.
            Shows("m_gold/m_amount: 300", "m_ticket/m_amount: 3", "[m_settingsButton]");
            Locator.Resolve<IAccount>().AddAward(AwardDef.NewGoldAward(50));
            // The header amount follows the account without a manual refresh.
            Shows("m_gold/m_amount: 350");

            Tap("m_gold/m_addButton");
            Shows("store\n");
            Tap("Currencies/m_backButton");
            Assert.DoesNotContain("store\n", Host.Screen());

            Tap("m_settingsButton");
            Shows("settings\n", "[m_backButton]");
            Host.Escape();
            Assert.DoesNotContain("[m_backButton]", Host.Screen());

            GameLoop.app.currenciesView.Toast("hello");
            Shows("m_toastText: hello");
            Assert.True(GameLoop.app.currenciesView.m_toastRoot.activeSelf);
            // The toast hides itself once three seconds of host time pass.
            Host.Wait(3f);
            Assert.False(GameLoop.app.currenciesView.m_toastRoot.activeSelf);
        }

        [Fact]
        public void FooterShowsBadgesAndOpensItsScreens()
        {
            Start(m_dir);
            // The starter set is owned from the start; 300 gold pays for two spins (100, 150), 3
            // tickets for three.
            Shows("m_newSetsText: 1", "m_canSpinText: 5\n");
            Tap("FooterPanel/m_rouletteButton");
            Shows("roulette\n");
            Host.Escape();
            Tap("FooterPanel/m_setsButton");
            Shows("sets\n");
            Host.Escape();
            Tap("FooterPanel/m_playButton");
            Shows("levelsMap\n");
            // The levels map replaces the shell, so the footer is gone.
            Assert.DoesNotContain("FooterPanel", Host.Screen());
        }

        [Fact]
        public void MainMenuPlayOpensTheMapAndPvpItsLock()
        {
            Start(m_dir);
            // Cleared so that the OpenPvp event can only come from this tap.
            AppMetrica.Instance.events.Clear();
            Tap("mainmenu/m_pvpButton");
            Shows("pvpLock\n", "m_requirement: " + Localization.Localize(Defines.LOCA.PVP_REQUIREMENT));
            Assert.Contains(AppMetrica.Instance.events, e => e.Key == "OpenPvp");
            Tap("pvpLock/m_closeButton");
            Tap("mainmenu/m_playButton");
            Shows("levelsMap\n");
        }

        [Fact]
        public void AlertGivesTheButtonTapped()
        {
            Start(m_dir);
            // Starts at Cancel so that only the callback can make it Positive.
            var result = AlertButton.Cancel;
            GameLoop.router.Alert("Title", "Message", true, "Yes", "No").Then(b => { result = b; });
            Shows("AlertBox\n", "m_title: Title", "m_message: Message", "m_positiveText: Yes", "m_negativeText: No");
            Tap("m_positioveButton");
            // Tapping the positive button resolves the alert with Positive and closes it.
            Assert.Equal(AlertButton.Positive, result);
            Assert.DoesNotContain("AlertBox", Host.Screen());

            GameLoop.router.Alert("Title", "Message", true).Then(b => { result = b; });
            // Without button texts the alert has no positive text.
            Assert.DoesNotContain("m_positiveText", Host.Screen());
            Host.Escape();
            // result was Positive before, so Cancel here proves that Escape resolved the second
            // alert.
            Assert.Equal(AlertButton.Cancel, result);
        }

        [Fact]
        public void LoaderShowsWhileTheActionRunsAndGoesEitherWay()
        {
            Start(m_dir);
            // The completer decides when the loader's action ends.
            var completer = new Completer();
            float progress = 0;
            // The action reports half progress and returns the pending future; Then runs only
            // after that future completes.
            GameLoop.router.OpenLoader(p => { p(0.5f); return completer.future; }).Then(() => progress = 1);
            Host.Wait(0.5f);
            // The loader stays up while the future is pending.
            Shows("loader\n");
            completer.Complete();
            Host.Wait(0.5f);
            // Completing the future runs Then, which sets progress to 1, and closes the loader.
            Assert.Equal(1, progress);
            Assert.DoesNotContain("loader\n", Host.Screen());

            Exception error = null;
            // A throwing action rejects the returned future, which reaches Catch, and the loader
            // still closes.
            GameLoop.router.OpenLoader(p => Future.Run(() => { throw new InvalidOperationException(); })).Catch(ex => error = ex);
            Host.Wait(0.5f);
            Assert.IsType<InvalidOperationException>(error);
            Assert.DoesNotContain("loader\n", Host.Screen());
        }

        [Fact]
        public void SettingsSwitchSoundLanguageAndResetProgress()
        {
            Start(m_dir);
            Tap("m_settingsButton");
            var on = Localization.Localize(Defines.LOCA.SETTINGS_ON);
            Shows("m_soundText: " + on, "m_effectsText: " + on, "m_versionInfoText: v1.0");
            Tap("m_soundButton");
            Tap("m_effectsButton");
            // Both buttons mute their audio groups, and the sound label switches to off.
            Assert.True(Audio.isGroupMuted(Defines.AudioTags.MUSIC));
            Assert.True(Audio.isGroupMuted(Defines.AudioTags.EFFECTS));
            Shows("m_soundText: " + Localization.Localize(Defines.LOCA.SETTINGS_OFF));

            var language = Localization.language;
            Tap("m_langButton");
            Assert.NotEqual(language, Localization.language);
            Shows("m_langText: " + Localization.Localize(Defines.LOCA.SETTINGS_LANGUAGE));

            Tap("m_controlModeButton");
            Shows("game_choosecontrol\n");
            Host.Escape();

            Locator.Resolve<IAccount>().AddAward(AwardDef.NewGoldAward(50));
            Tap("m_resetAccountButton");
            // Confirming the reset alert drops the added 50 gold, so after the wait the main menu
            // shows the starting 300.
            Tap("m_positioveButton");
            Host.Wait(0.5f);
            Shows("mainmenu\n", "m_gold/m_amount: 300");
        }

        [Fact]
        public void AuthorsOpenFromSettingsAndClose()
        {
            Start(m_dir);
            Tap("m_settingsButton");
            Tap("m_authorsButton");
            Shows("authors\n", "m_title: " + Localization.Localize(Defines.LOCA.AUTHORS_TITLE));
            Tap("authors/m_closeButton");
            Assert.DoesNotContain("authors\n", Host.Screen());
            // Closing authors goes back to settings, which stayed open beneath it.
            Shows("settings\n");
        }

        [Fact]
        public void SettingsSignInAndOutThroughTheCommands()
        {
            Start(m_dir);
            Tap("m_settingsButton");
            Shows("m_socialText: " + Localization.Localize(Defines.LOCA.SETTINGS_SIGN_IN));
            Tap("m_socialButton");
            Shows("m_socialText: " + Localization.Localize(Defines.LOCA.SETTINGS_SIGN_OUT));
            // Signing in from settings writes the same login state as the preloader does.
            Assert.Equal(1, local.GetInt(Defines.LOGIN_STATE_PREFS_KEY, 0));
            Tap("m_restoreButton");
            Tap("m_socialButton");
            Shows("m_socialText: " + Localization.Localize(Defines.LOCA.SETTINGS_SIGN_IN));
            // Signing out writes 0.
            Assert.Equal(0, local.GetInt(Defines.LOGIN_STATE_PREFS_KEY, 0));
        }

        [Fact]
        public void QuestProgressesOnGameStartAndItsPopupsShow()
        {
            Start(m_dir);
            var quests = Locator.Resolve<Quests>();
            quests.OnGameStart();
            Assert.Equal(1, quests.current);

            Tap("m_settingsButton");
            Shows("m_questNumber: 0/3");
            Tap("m_homeButton");
            // Going home lets the completed-quest popup show after the wait. Accepting it opens
            // the next quest, which asks for 3 games.
            Host.Wait(0.5f);
            Shows("questCompleted\n");
            Tap("questCompleted/m_positioveButton");
            Shows("questNext\n", "m_message: " + Localization.Localize(Defines.LOCA.QUEST_TEXT, "games", 3));
            Tap("questNext/m_positioveButton");

            Tap("m_settingsButton");
            // Skipping moves to the following quest, which asks for 5 games, and current becomes
            // 2.
            Tap("m_skipQuestButton");
            Shows("questNext\n", "m_message: " + Localization.Localize(Defines.LOCA.QUEST_TEXT, "games", 5));
            Assert.Equal(2, quests.current);
        }

        [Fact]
        public void VkPromoLeadsToTheLeaderboard()
        {
            Start(m_dir);
            Tap("m_settingsButton");
            Tap("m_vkButton");
            Shows("vkpromo\n", "m_title: " + Localization.Localize(Defines.LOCA.VKPROMO_TITLE));
            Tap("vkpromo/m_positioveButton");
            // The leaderboard text is filled with a score of 0 for fresh progress.
            Shows("vkleaderboard\n", "m_message: " + Localization.Localize(Defines.LOCA.LEADERBOARD_TEXT, "score", 0));
            Tap("vkleaderboard/m_closeButton");
            Assert.DoesNotContain("vkleaderboard", Host.Screen());
        }

        [Fact]
        public void TheBannerShowsFromTheSecondSessionWhileAdsAreOn()
        {
            Start(m_dir);
            // The first session shows no banner.
            Assert.False(bannerShown);
            // A second Start on the same folder is the second session, which shows the banner.
            Start(m_dir);
            Assert.True(bannerShown);
            Locator.Resolve<IAccount>().DisableAds();
            // Once ads are disabled, the next screen change hides the banner.
            Tap("mainmenu/m_playButton");
            Assert.False(bannerShown);
        }

        [Fact]
        public void ProgressAndSignInSurviveARestart()
        {
            Start(m_dir);
            Tap("m_settingsButton");
            Tap("m_socialButton");
            // Gold and the quest change after sign-in, so the reboot must restore both.
            Locator.Resolve<IAccount>().AddAward(AwardDef.NewGoldAward(50));
            Locator.Resolve<Quests>().OnGameStart();

            // Signed in before, it signs in again without asking; the done quest shows.
            Host.Boot(m_dir);
            // The wait lets the boot finish before the screen is read.
            Host.Wait(0.5f);
            Shows("questCompleted\n", "m_gold/m_amount: 350");
            Assert.Equal(1, Locator.Resolve<Quests>().current);
        }
    }
}
