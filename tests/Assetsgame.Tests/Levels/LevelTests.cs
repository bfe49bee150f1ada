using System;
using System.Linq;
using System.Text.Json;
using Assets.game;
using Assets.game.logic.account;
using Assets.game.logic.levelsRepo;
using Assets.game.logic.rateUs;
using Assets.game.model.shared.award;
using Assets.game.scenes;
using Assets.game.scenes.game;
using Assets.game.views.game;
using Assets.game.views.gameResult;
using Assets.game.views.levelInfo;
using Assets.game.views.levelsMap.chapters;
using Assets.game.views.levelsMap.gridItems;
using Assets.game.views.rateUs;
using DraneTro.Ads;
using DraneTro.Localization;
using DraneTro.Storage;
using DraneTro.Unity;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using static Assetsgame.Tests.Screens;
using Object = UnityEngine.Object;

namespace Assetsgame.Tests
{
    /// <summary>
    /// The levels map, a level and the screens around it, started through the host; the test plays
    /// the engine's part for the level's collisions.
    /// </summary>
    [Collection("Engine")]
    public class LevelTests
    {
        /// <summary>
        /// A new folder per test, since xUnit builds a new instance for each test.
        /// </summary>
        private readonly string m_dir = Screens.NewFolder();

        private static IAccount account { get { return Locator.Resolve<IAccount>(); } }

        private static GameControl game { get { return Object.FindObjectOfType<GameControl>(); } }

        private static bool Reported(string key, string part)
        {
            // Serializes the event's value to JSON and searches the text, so part must match
            // System.Text.Json's compact form exactly, quotes included, as in "chapter":"c2".
            return AppMetrica.Instance.events.Any(e => e.Key == key && JsonSerializer.Serialize(e.Value).Contains(part));
        }

        /// <summary>
        /// The main menu up, optionally with the control mode chosen before.
        /// </summary>
        private void Start(bool chosenControl = true)
        {
            Screens.Start(m_dir);
            if (chosenControl)
            {
                // Writes 1, the value the joystick button stores, so the chooser does not come up
                // when a level starts.
                PlayerPrefs.SetInt(GameScene.PREFS_CONTROL_MODE_KEY, 1);
            }
        }

        /// <summary>
        /// From the main menu through the map and the level info into the first level.
        /// </summary>
        private static void Play()
        {
            Tap("mainmenu/m_playButton");
            Tap("m_levelPrefab#1/m_button");
            Tap("levelInfo/m_playButton");
            // 0.2 s covers the loader before the level is up.
            Host.Wait(0.2f);
        }

        private static void Result(int oldStars, int newStars, params AwardDef[] awards)
        {
            // Always the first level of the first chapter, shown as level 1.
            var level = Locator.Resolve<LevelsRepo>().chapters[0].levels[0];
            GameLoop.router.OpenGameResult(new GameResultBundle { levelNum = 1, levelDef = level, oldStars = oldStars, newStars = newStars, awards = awards });
            Host.Wait(0.1f);
        }

        [Fact]
        public void LevelsMapShowsChaptersAndUnlocksALockedOneForItsPrice()
        {
            Start();
            Tap("mainmenu/m_playButton");
            Shows("levelsMap\n", "m_header/m_name: Town", "m_header/m_name: Pirate: unlock for 500 Gold",
                "m_completeLevels/m_description: Complete all 3 levels of Town", "m_collectStars/m_description: Collect 6 stars in Town (0/6)");
            var levels = Object.FindObjectsOfType<LMLevelView>();
            Assert.Equal(new[] { "1", "2", "3" }, levels.Select(l => l.m_num.text));
            // On a fresh account only the first level is open.
            Assert.Equal(new[] { true, false, false }, levels.Select(l => l.m_button.interactable));
            // The unlock button is off on a fresh account. Below, completing all three levels with
            // 6 stars and adding gold makes it work.
            Assert.False(Object.FindObjectOfType<LMLockedChapterView>().m_unlockButton.interactable);

            foreach (var level in new[] { "l1", "l2", "l3" })
            {
                // Two stars in 45 s on each of the three levels make the 6 of 6 stars that the
                // goal asks for.
                account.SaveDataForLevel(level, new LevelData { stars = 2, seconds = 45 });
                account.AddLevel(level);
            }
            // 300 starting gold plus 300 is 600; the 500 unlock leaves 100.
            account.AddAward(AwardDef.NewGoldAward(300));
            Shows("m_time: 0:45", "m_stars: 2", "(6/6)");
            Tap("m_unlockButton");
            Assert.Contains("c2", account.chapters.value);
            Assert.Equal(100, account.gold.value);
            Assert.True(Reported("Buy", "\"chapter\":\"c2\""));
            // The unlocked chapter adds its three levels to the map.
            Assert.Equal(6, Object.FindObjectsOfType<LMLevelView>().Length);
            Shows("m_header/m_name: Pirate\n");

            // Escape on the map goes back to the main menu.
            Host.Escape();
            Host.Wait(0.1f);
            Shows("mainmenu\n");
        }

        [Fact]
        public void LevelInfoShowsThresholdsAndPlayLoadsTheLevel()
        {
            Start();
            // A saved best of 2 stars in 50 s: 50 s is under 60 but not under 30, so the first two
            // star rows are lit.
            account.SaveDataForLevel("l1", new LevelData { stars = 2, seconds = 50 });
            Tap("mainmenu/m_playButton");
            Tap("m_levelPrefab#1/m_button");
            Shows("levelInfo\n", "m_levelNum: Level 1", "m_reward: Best: 2 stars in 50 s", "m_reward: Reach the door\n",
                "m_reward: Reach the door in under 60 s", "m_reward: Reach the door in under 30 s");
            Assert.Equal(new[] { true, true, false }, Object.FindObjectsOfType<LevelInfoStarView>().Select(s => s.m_unlocked.activeSelf));

            // Clicked directly with no wait after it, so the loader is still up at the next check.
            Object.FindObjectOfType<LevelInfoView>().m_playButton.OnPointerClick(new PointerEventData());
            Shows("loader\n");
            Host.Wait(0.2f);
            Shows("game\n");
            Assert.DoesNotContain("loader\n", Host.Screen());
            Assert.DoesNotContain("levelsMap\n", Host.Screen());
            // The level loads as the scene Level1, replacing the map and the loader.
            Assert.Equal("Level1", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void PlayALevelFromCoinsToTheDoor()
        {
            Start();
            Play();
            var hud = Object.FindObjectOfType<GameView>();
            Host.Wait(1f);
            // The clock runs from the start when the control mode is already chosen.
            Assert.True(game.time > 0.9f);
            Assert.Equal(account.activeKnife.value, game.profile.knife);
            Shows("game\n", "m_stars: 3");

            // Coins into the backpack, jump, joystick.
            Host.Touch("Coins");
            Host.Wait(1f);
            Shows("m_checkpoint/m_goldText: 5");
            Host.Escape();
            Shows("gamePause\n", "m_backpack/m_itemsParent/m_currencyViewPrefab/m_amount: 5");
            Tap("gamePause/m_resumeButton");
            Assert.DoesNotContain("gamePause\n", Host.Screen());
            // Collected coins go to the backpack, whose amount grows from 5 to 8 with the second
            // touch.
            Host.Touch("Coins");
            Host.Escape();
            Shows("m_backpack/m_itemsParent/m_currencyViewPrefab/m_amount: 8");
            Tap("gamePause/m_resumeButton");
            Tap("game/m_jumpButton");
            // The jump button stays off until Host.Land ends the jump.
            Assert.False(hud.m_jumpButton.interactable);
            Host.Land();
            Assert.True(hud.m_jumpButton.interactable);
            // A drag of 10 to the right moves the hammer 1.5, the same figure the finger test fits
            // as its reach.
            Assert.True(Host.Drag(new Vector2(10f, 0f)));
            Assert.Equal(1.5f, game.m_hammerController.transform.localPosition.x);
            // Letting go centers the knob and the hammer.
            Assert.True(Host.Drag(null));
            Assert.Equal(Vector2.zero, Object.FindObjectOfType<GameJoystickView>().gameObject.GetComponentsInChildren<Image>().Single(i => i.name == "joystick").rectTransform.anchoredPosition);
            Assert.Equal(0f, game.m_hammerController.transform.localPosition.x);

            // A golden chest stops the clock and opens through its interactor for a rewarded ad.
            Host.Touch("GoldenChest");
            Shows("m_chest/m_titleText: Golden chest");
            var time = game.time;
            Tap("m_chest/m_unlockButton");
            Host.Wait(0.5f);
            Assert.Equal(time, game.time);
            Shows("chest\n");
            Tap("chest/m_grabButton");
            Assert.True(Reported("WatchAd", "goldenChest"));
            // Touch with false leaves the trigger, and the clock then runs again.
            Host.Touch("GoldenChest", false);
            Host.Wait(1.5f);
            Assert.True(game.time > time);

            // A tip shows while the character stands in it.
            Host.Touch("Tip");
            Shows("m_query/m_titleText: Hammer");
            Host.Touch("Tip", false);
            Host.Wait(1.5f);
            // Leaving the tip hides it within 1.5 s.
            Assert.DoesNotContain("m_query/m_titleText", Host.Screen());

            // Exit warns of the backpack.
            Tap("game/m_settingsButton");
            Tap("gamePause/m_exitButton");
            Shows("AlertBox\n", "m_title: Leave the level?");
            Tap("m_positioveButton");
            Shows("game\n", "gamePause\n");
            Tap("gamePause/m_resumeButton");

            // Death after a checkpoint: the lose screen, relive by a rewarded ad at the checkpoint.
            Host.Touch("Checkpoint");
            // The checkpoint is touched first so the death can be relived there; 2.5 s covers the
            // death before the lose screen.
            Host.Touch("Spikes");
            Host.Wait(2.5f);
            Shows("gameLose\n", "m_levelNum: Level 1");
            Tap("gameLose/m_reliveButton");
            Host.Wait(0.2f);
            Assert.DoesNotContain("gameLose\n", Host.Screen());
            Assert.Equal(10f, game.m_characterControl.transform.position.x);

            // The door: record saved, next level unlocked, result.
            Host.Touch("Door");
            Host.Wait(0.1f);
            Shows("gameResult\n", "m_levelNum: Level 1");
            // Three stars are saved even after a relive, and the next level, l2, is opened.
            Assert.Equal(3, account.GetDataForLevel("l1").stars);
            Assert.Contains("l2", account.levels.value);
        }

        [Fact]
        public void LossesBringTheInterstitialBeforeTheLoseScreenAndHoldBackTheChestAd()
        {
            Start();
            var ads = (StandInAdsService)Locator.Resolve<IAdsService>();
            Play();
            Host.Touch("Spikes");
            Host.Wait(2.5f);
            Shows("gameLose\n");
            Tap("gameLose/m_replayButton");
            Host.Wait(0.2f);
            // The first loss brings no interstitial.
            Assert.Equal(0, ads.interstitialsShown);

            // The second loss: the interstitial the level's start cached, then the lose screen.
            Host.Touch("Spikes");
            // Runs up to 200 frames until the interstitial shows, so the wait is no longer than
            // the ad needs.
            for (var i = 0; i < 200 && ads.interstitialsShown == 0; i++)
            {
                Host.Frame();
            }
            Assert.Equal(1, ads.interstitialsShown);
            // The lose screen comes only after the interstitial, another 0.1 s later.
            Assert.DoesNotContain("gameLose\n", Host.Screen());
            Host.Wait(0.1f);
            Shows("gameLose\n");
            Assert.True(Reported("WatchAd", "interstitial"));
            // Showing the interstitial writes the key ads_gi to storage.
            Assert.True(Locator.Resolve<IStorage>().HasKey("ads_gi"));

            // Its interval holds the next one back.
            Tap("gameLose/m_replayButton");
            Host.Wait(0.2f);
            Host.Touch("Spikes");
            Host.Wait(2.5f);
            // A third loss straight after shows no second interstitial.
            Assert.Equal(1, ads.interstitialsShown);

            // Past two losses the game's rewarded ad, and with it a chest, is held back.
            Tap("gameLose/m_reliveButton");
            Host.Touch("WoodenChest");
            Tap("m_chest/m_unlockButton");
            // The chest needs a rewarded ad, so the no-ads alert comes up instead of the chest
            // screen.
            Shows("AlertBox\n", "m_title: " + Localization.Localize(Defines.LOCA.NO_ADS_AVAILABLE_TITLE));
        }

        [Fact]
        public void ChooseControlIsRememberedAndAppliedToTheRunningLevel()
        {
            // Start(false) leaves the control mode unchosen, so the level opens with the chooser.
            Start(false);
            Play();
            Shows("game_choosecontrol\n");
            var time = game.time;
            Host.Wait(0.5f);
            // The clock stands still while the chooser is up.
            Assert.Equal(time, game.time);
            Tap("m_fingerButton");
            // The finger choice stores 0, switches the hammer to Clicker and hides the joystick.
            Assert.Equal(0, PlayerPrefs.GetInt(GameScene.PREFS_CONTROL_MODE_KEY, -1));
            Assert.Equal(HammerController.MethodControl.Clicker, game.m_hammerController.currentControl);
            Assert.False(Object.FindObjectOfType<GameView>().m_joystick.gameObject.activeSelf);
            Assert.True(game.time > time);
            // The finger leads the hammer as far as its reach, not in a paused level.
            var hammer = game.m_hammerController.transform;
            Host.Press(3f, 4f);
            // The numbers fit a reach of 1.5 from the origin: (3, 4) is 5 long, and 1.5/5 of it is
            // (0.9, 1.2).
            Assert.Equal((0.9f, 1.2f), (MathF.Round(hammer.position.x, 3), MathF.Round(hammer.position.y, 3)));

            // With the pause screen up a press does not move the hammer, so x stays 0.9.
            Host.Escape();
            Host.Press(0f, 1f);
            Assert.Equal(0.9f, MathF.Round(hammer.position.x, 3));
            Tap("gamePause/m_optionsButton");
            Tap("m_joystickButton");
            // The joystick choice from the options stores 1 and brings the joystick back.
            Assert.Equal(1, PlayerPrefs.GetInt(GameScene.PREFS_CONTROL_MODE_KEY, -1));
            Assert.Equal(HammerController.MethodControl.Joystick, game.m_hammerController.currentControl);
            Assert.True(Object.FindObjectOfType<GameView>().m_joystick.gameObject.activeSelf);
        }

        [Fact]
        public void GameResultTakesDoublesByAdAndReplays()
        {
            Start();
            // Old 1 and new 3 stars give +2 and a new record; doubling the 40 gold gives 80.
            Result(1, 3, AwardDef.NewGoldAward(40), AwardDef.NewKnifeAward("knife_3"));
            Shows("gameResult\n", "m_stars: 3", "m_starsReward: +2 stars", "m_doubleTakeReward: x2: 80 gold, 0 tickets",
                "m_backpack/m_itemsParent/m_currencyViewPrefab/m_amount: 40", "m_rarity: rare");
            Assert.True(Object.FindObjectOfType<GameResultView>().m_newRecord.activeSelf);
            Tap("m_takeButton");
            Host.Wait(0.1f);
            // 300 starting gold plus the 40 taken is 340, and the knife is added.
            Assert.Equal(340, account.gold.value);
            Assert.Contains("knife_3", account.knives.value);
            Shows("levelsMap\n");

            Result(3, 3, AwardDef.NewGoldAward(40));
            // Equal old and new stars are no new record.
            Assert.False(Object.FindObjectOfType<GameResultView>().m_newRecord.activeSelf);
            Tap("m_doubleTakeButton");
            Host.Wait(0.5f);
            // The doubled take after an ad adds 80: 340 + 80 = 420.
            Assert.Equal(420, account.gold.value);
            Assert.True(Reported("WatchAd", "gamedouble"));
            Shows("levelsMap\n");

            Result(3, 3, AwardDef.NewGoldAward(10));
            Tap("m_replayButton");
            Host.Wait(0.2f);
            // Replay grants the 10 gold too (420 + 10 = 430) and restarts the level.
            Assert.Equal(430, account.gold.value);
            Shows("game\n");
        }

        [Fact]
        public void RateUsAsksAfterEnoughNewCompletions()
        {
            Start();
            var rateUs = Locator.Resolve<RateUs>();
            // Counts LEVELS_TO_ASK less one completions, so the level played next is the one that
            // reaches the count.
            for (var i = 1; i < RateUs.LEVELS_TO_ASK; i++)
            {
                rateUs.OnNewLevelComplete();
            }
            Play();
            Host.Touch("Door");
            Host.Wait(0.1f);
            Tap("gameResult/m_takeButton");
            Shows("rateUs\n");
            var view = Object.FindObjectOfType<RateUsView>();
            Assert.False(view.m_rateUsButton.interactable);
            // Tapping the fourth star enables the rate button, and rating then reports a rate of
            // 4.
            Tap("rateUs/m_starButtons#4");
            Assert.True(view.m_rateUsButton.interactable);
            Assert.Equal(new[] { "off", "off", "off", "on", "off" }, view.m_starSets.Select(s => s.m_image.sprite.name));
            Tap("rateUs/m_rateUsButton");
            Assert.True(Reported("RateUs", "\"rate\":4"));
            Assert.DoesNotContain("rateUs\n", Host.Screen());
            Shows("levelsMap\n");

            // It asks once.
            Tap("m_levelPrefab#2/m_button");
            Tap("levelInfo/m_playButton");
            Host.Wait(0.2f);
            Host.Touch("Door");
            Host.Wait(0.1f);
            Tap("gameResult/m_takeButton");
            Assert.DoesNotContain("rateUs\n", Host.Screen());
        }
    }
}
