/*
 * Runs one level session on top of the app's scene base. LoadInternal loads the level's Unity
 * scene on a coroutine, builds the gameplay, pause and lose views, and subscribes to GameControl
 * events that drive the rest of the class. Gold, tickets and other awards gathered during the run
 * live only in atoms here. They are turned into a result when the door opens; leaving by exit or
 * replay drops them behind a confirmation. Gameplay halts through separate GameControl pause masks
 * (Gameplay, Chest, Query, Death), each set and cleared by its own handler. Tip events are queued
 * until the control mode is settled.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

using DraneTro.Async;
using DraneTro.Audio;
using DraneTro.Quests;
using DraneTro.resources;
using DraneTro.Storage;
using DraneTro.Unity;

using Localization = DraneTro.Localization;

using Assets.game.logic.account;
using Assets.game.logic.ads;
using Assets.game.logic.analytics;
using Assets.game.logic.itemRepo;
using Assets.game.logic.levelsRepo;
using Assets.game.logic.quests;
using Assets.game.logic.rateUs;
using Assets.game.model.item;
using Assets.game.model.levels;
using Assets.game.model.shared.award;
using Assets.game.scenes.interators;
using Assets.game.views;
using Assets.game.views.chest;
using Assets.game.views.collection;
using Assets.game.views.currencies;
using Assets.game.views.game;
using Assets.game.views.gameLose;
using Assets.game.views.joystick;

namespace Assets.game.scenes.game
{

	internal class GameScene :
	AppSceneBase<IAppRouter>
	{
		/// <summary>
		/// Holds the GameControlMode as an int. Whether this key exists decides if LoadInternal
		/// asks the player to pick a control mode before play starts.
		/// </summary>
		public const string PREFS_CONTROL_MODE_KEY = "game_control_type";
		private GameControlMode gameControlMode
		{
			// An unset preference reads as Joystick. Whether the player has chosen yet is tested
			// separately with HasKey, not through this default.
			get => (GameControlMode)PlayerPrefs.GetInt(PREFS_CONTROL_MODE_KEY, (int)GameControlMode.Joystick);
			// Applying the new mode touches m_game and m_gameView, so the setter needs a loaded
			// level.
			set
			{
				PlayerPrefs.SetInt(PREFS_CONTROL_MODE_KEY, (int)value);
				UpdateControlMode();
			}
		}

		/// <summary>
		/// Every service is resolved from Locator when the scene object is constructed, so each
		/// must be registered before the scene is created.
		/// </summary>
		protected readonly ResourcesService m_resources = Locator.Resolve<ResourcesService>();
		protected readonly ItemRepo m_knivesRepo = Locator.Resolve<ItemRepo>();
		protected readonly IAccount m_account = Locator.Resolve<IAccount>();
		protected readonly Ads m_ads = Locator.Resolve<Ads>();
		protected readonly IStorage m_storage = Locator.Resolve<IStorage>();
		protected readonly IAnalytics m_analytics = Locator.Resolve<IAnalytics>();
		protected readonly QuestSystem m_questSystem = Locator.Resolve<QuestSystem>();
		protected readonly Quests m_quests = Locator.Resolve<Quests>();
		protected readonly LevelsRepo m_levelsRepo = Locator.Resolve<LevelsRepo>();
		protected readonly ItemRepo m_itemRepo = Locator.Resolve<ItemRepo>();

		private readonly RateUs m_rateUs = Locator.Resolve<RateUs>();
		/// <summary>
		/// UnlockChest picks the golden or the wooden interactor by the current m_chestType.
		/// </summary>
		private ChestInteractor m_woodenChestInteractor = Locator.Resolve<ChestInteractor>(Defines.Interactors.Chest.Wooden);
		private ChestInteractor m_goldenChestInteractor = Locator.Resolve<ChestInteractor>(Defines.Interactors.Chest.Golden);

		/// <summary>
		/// Stays null until LoadInternal finds the level's GameControl. OnPause, OnResume, OnBack
		/// and OnDrop return early while it is null.
		/// </summary>
		protected GameControl m_game;
		protected Assets.game.views.game.GameView m_gameView;
		protected Assets.game.views.game.GamePauseView m_gamePauseView;
		protected Assets.game.views.gameLose.GameLoseView m_loseView;
		protected Assets.game.views.chest.ChestView m_chestView;
		protected Assets.game.views.joystick.JoystickView m_joystickView;

		private GameQueryViewModel m_queryModel;

		private readonly GameBundle m_bundle;

		/// <summary>
		/// Total gold gathered this run, from pickups and chest awards. m_visibleGold trails it
		/// while coin particles fly to the counter.
		/// </summary>
		private Atom<int> m_totalGold;
		private Atom<int> m_visibleGold;
		private Atom<int> m_totalTicket;
		/// <summary>
		/// Non-currency chest awards from this run, such as knives, characters and boxes.
		/// </summary>
		private readonly Atom<AwardDef[]> m_backpack;
		private readonly Atom<Chest.CheastMode> m_chestType;
		private readonly Atom<string> m_chestTitle;

		private AudioPlayer m_theme;

		/// <summary>
		/// Tip actions raised before the control mode is settled. It is set to null once they are
		/// flushed, and from then on InvokeGameQuery runs actions at once.
		/// </summary>
		private List<Action> m_pendingQueries = new List<Action>();
		/// <summary>
		/// Id of the chest whose panel is open. OnGameChestOpened sets it; UnlockChest reads its
		/// Value and then clears it.
		/// </summary>
		private int? m_lastChestId;
		/// <summary>
		/// A non-null timer means a hide is counting down. Reopening within that delay cancels the
		/// timer instead of showing the panel again.
		/// </summary>
		private Timer m_chestHideTimer;
		private Timer m_queryHideTimer;

		// statistic
		private static int s_TotalStartedLevelsPerSession = 0;

		//---------------------------------------------------------------------
		// PUBLIC
		//---------------------------------------------------------------------
		public GameScene(IAppRouter router, GameBundle bundle) : base(router)
		{
			m_bundle = bundle;
			m_totalGold = Atom.Value(0);
			m_visibleGold = Atom.Value(0);
			m_totalTicket = Atom.Value(0);
			m_backpack = Atom.Value(new AwardDef[] { });
			m_chestType = Atom.Value(Chest.CheastMode.Wooden);
			// Recomputed from m_chestType, so setting the chest type in OnGameChestOpened also
			// switches the panel title.
			m_chestTitle = Atom.Func(() => Localization.Localization.
				Localize(m_chestType.value == Chest.CheastMode.Golden
						? Defines.LOCA.GAME_GOLDEN_CHEST_TITLE : Defines.LOCA.GAME_WOODEN_CHEST_TITLE));
		}

		protected override bool? backButtonVisible { get { return false; } }
		protected override bool? goldVisible { get { return false; } }
		protected override bool? ticketsVisible { get { return false; } }

		/// <summary>
		/// The returned future completes when LoadInternal calls completer.Complete. In the
		/// first-run case that happens while the control-choice dialog may still be open.
		/// </summary>
		public Future Load(Action<float> progress)
		{
			return Future.Run(() =>
			{
				var completer = new Completer();
				Engine.StartCoroutine(LoadInternal(progress, completer));
				return completer.future;
			});
		}

		//---------------------------------------------------------------------
		// PRIVATE
		//---------------------------------------------------------------------

		private IEnumerator LoadInternal(Action<float> progress, Completer completer)
		{
			// create theme
			var chapter = m_levelsRepo.GetChapter(m_bundle.levelDef);
			// Chapter music is optional; with no clip, m_theme stays null.
			var theme = chapter.audio;
			if (theme != null)
			{
				m_theme = Audio.GetPlayer(theme);
				m_theme.Play();
			}

			// load level scene
			{
				// Progress is reported each frame until the scene has loaded.
				var op = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(m_bundle.levelDef.scene);
				while(!op.isDone)
				{
					progress(op.progress);
					yield return null;
				}
			}

			// setup game
			m_game = UnityEngine.Object.FindObjectOfType<GameControl>();
			// Created before CreateGameModel, which passes this same model to the game view.
			m_queryModel = new GameQueryViewModel();

			// gameplay ui
			var gameModel = CreateGameModel();
			m_gameView = UIViews.Resolve<GameView, IGameViewModel>(Defines.UI.Game, gameModel);
			// The chest and tip panels start hidden. OnGameChestOpened shows the chest through
			// ShowView, OnGameQueryOpened the tip.
			m_gameView.chest.Hide();
			m_gameView.query.Hide();

			var gamePauseModel = CreateGamePauseModel();
			m_gamePauseView = UIViews.Resolve<GamePauseView, IGamePauseViewModel>(Defines.UI.GamePause, gamePauseModel);
			m_gamePauseView.Hide();

			var loseModel = CreateGameLoseModel();
			m_loseView = UIViews.Resolve<GameLoseView, IGameLose>(Defines.UI.GameLose, loseModel);
			m_loseView.Hide();

			// setup ui
			m_gameView.Show();
			m_gameView.gold.Show();

			// setup listeners
			m_game.coinsAdded += OnGameCoinsAdded;
			m_game.doorOpened += OnGameDoorOpened;
			m_game.chestOpened += OnGameChestOpened;
			m_game.chestClosed += OnGameChestClosed;
			m_game.queryOpened += OnGameQueryOpened;
			m_game.queryClosed += OnGameQueryClosed;
			m_game.characterDead += OnCharacterDead;
			m_game.m_characterControl.groundedChanged += OnCharacterGroundedChanged;
			// init values
			OnChoiceCollection();

			// update
			m_quests.OnGameStart();
			m_ads.OnGameStarted();
			// OnUpdate runs every frame from here on to refresh the time bar.
			LoopOn(OEPFramework.Loops.UPDATE, OnUpdate);

			// setup controls
			Action stopQueriesPending = () =>
			{
				m_pendingQueries.ForEach(a => a.Invoke());
				m_pendingQueries = null;
				m_analytics.StartLevel(m_bundle.levelDef.key, ++s_TotalStartedLevelsPerSession, gameControlMode);
			};

			// On first play, the Gameplay mask holds the level until the player picks a control
			// mode. Tips raised meanwhile wait in m_pendingQueries.
			if (!PlayerPrefs.HasKey(PREFS_CONTROL_MODE_KEY))
			{
				m_game.SetPaused(GameControl.PauseMask.Gameplay, true);
				router.OpenChooseGameControl().Then(() =>
				{
					m_game.SetPaused(GameControl.PauseMask.Gameplay, false);
					UpdateControlMode();
					stopQueriesPending();
				});
			}
			else
			{
				UpdateControlMode();
				stopQueriesPending();
			}

			completer.Complete();
		}

		/// <summary>
		/// The jump button is enabled only while the character is grounded.
		/// </summary>
		private void OnCharacterGroundedChanged(bool grounded)
		{
			m_gameView.SetCanJump(grounded);
		}

		/// <summary>
		/// While another scene covers this one, both game views are hidden; the game's pause masks
		/// are left as they are.
		/// </summary>
		protected override void OnPause()
		{
			base.OnPause();

			if(m_game == null)
			{
				return;
			}

			m_gameView.Hide();
			m_gamePauseView.Hide();
		}

		/// <summary>
		/// Coming back shows the game view and then the pause menu with Gameplay paused, so play
		/// never resumes without the player.
		/// </summary>
		protected override void OnResume()
		{
			base.OnResume();

			if(m_game == null)
			{
				return;
			}

			m_gameView.Show();
			PauseGame();
		}

		protected override void OnBack()
		{
			if(m_game == null)
			{
				return;
			}

			PauseGame();
		}

		/// <summary>
		/// The level's views and listeners go with the scene; the level itself stays until another
		/// scene loads.
		/// </summary>
		protected override void OnDrop()
		{
			base.OnDrop();
			// Pending hide timers are disposed first, so their callbacks cannot run against views
			// dropped below.
			UpdateTimer(ref m_chestHideTimer, null);
			UpdateTimer(ref m_queryHideTimer, null);
			if (m_game == null)
			{
				return;
			}
			m_game.coinsAdded -= OnGameCoinsAdded;
			m_game.doorOpened -= OnGameDoorOpened;
			m_game.chestOpened -= OnGameChestOpened;
			m_game.chestClosed -= OnGameChestClosed;
			m_game.queryOpened -= OnGameQueryOpened;
			m_game.queryClosed -= OnGameQueryClosed;
			m_game.characterDead -= OnCharacterDead;
			m_game.m_characterControl.groundedChanged -= OnCharacterGroundedChanged;
			m_gameView.HideAndDrop();
			m_gamePauseView.HideAndDrop();
			m_loseView.HideAndDrop();
			// The chest view exists only after a chest award has been shown.
			if (m_chestView != null)
			{
				m_chestView.HideAndDrop();
			}
		}

		/// <summary>
		/// Sets the time bar from the level's two-star limit. With timeForTwoStars 60 and time 45,
		/// value is 15/60 = 0.25; from 60 on it stays 0.
		/// </summary>
		private void OnUpdate()
		{
			// bar
			var starsCount = GetCurrentStarsCount();

			float timeMax = m_bundle.levelDef.timeForTwoStars;
			float time = Math.Max(0, timeMax - m_game.time);
			float value = time/timeMax;

			m_gameView.SetTime(value, starsCount);
		}

		private void Jump()
		{
			m_game.m_characterControl.Jump();
		}

		private void UpdateControlMode()
		{
			// Joystick mode drives the hammer by joystick and shows the joystick; every other mode
			// uses the clicker and hides it.
			m_game.m_hammerController.currentControl = gameControlMode == GameControlMode.Joystick
				? HammerController.MethodControl.Joystick : HammerController.MethodControl.Clicker;
			m_gameView.joystick.SetVisible(gameControlMode == GameControlMode.Joystick);
		}

		private void PauseGame(bool showUI = true)
		{
			if(showUI)
			{
				m_gamePauseView.Show();
			}

			m_game.SetPaused(GameControl.PauseMask.Gameplay, true);
		}

		/// <summary>
		/// Re-applies the account's active character, knife and box, so changes made while paused
		/// take effect.
		/// </summary>
		private void ResumeGame()
		{
			m_gamePauseView.Hide();
			m_game.SetPaused(GameControl.PauseMask.Gameplay, false);
			OnChoiceCollection();
		}

		//
		//
		//
		private IGameChestViewModel CreateChest()
		{
			return new GameChestViewModel(m_chestTitle, UnlockChest);
		}

		private IGameJoystickViewModel CreateJoystick()
		{
			// Joystick positions are forwarded straight to the hammer controller.
			return new GameJoystickViewModel( position =>
			{
				m_game.m_hammerController.SetPositionJoystick(position);
			} );
		}

		private IGameLose CreateGameLoseModel()
		{
			// Lose screen actions are, in order: revive by rewarded ad, replay this level, and go
			// to the main menu.
			return new GameLose(Atom.Func(() => Localization.Localization.Localize(Defines.LOCA.GAMERESULT_LEVEL_NUM, "level", m_bundle.levelNum)),
				CreateBackpack(),
				() =>
				{
					// Starting from Future.Value keeps a failure of the ad call inside the chain,
					// where the Catch handlers below see it.
					Future.Value()
						.Then(() => m_ads.ShowGameReliveRewarded())
						.Then(() =>
						{
							// Revive clears only the Death mask; the lose view hides after the
							// character is restored.
							m_game.Relive();
							m_game.SetPaused(GameControl.PauseMask.Death, false);
							m_loseView.Hide();
						})
						.Then(() => {
							m_analytics.WatchGameReliveRewardedAd(m_bundle.levelDef.key);
						})
						.Catch<InvalidOperationException>(ex =>
						{
							var title = Localization.Localization.Localize(Defines.LOCA.NO_ADS_AVAILABLE_TITLE);
							var desc = m_ads.IsRewardedAdLoading ?
								Localization.Localization.Localize(Defines.LOCA.NO_ADS_AVAILABLE_FAST_DESC) :
								Localization.Localization.Localize(Defines.LOCA.NO_ADS_AVAILABLE_DESC);
							var ok = Localization.Localization.Localize(Defines.LOCA.NO_ADS_AVAILABLE_OK);
							return router.Alert(title, desc, true, ok);
						})
						.Catch<OperationCanceledException>(ex => { /* ignore */ })
						;
				},
				() =>
				{
					ShowBackpackLoseAlert(() =>
						router.OpenLoader(p => router.OpenPlayground(p, m_bundle))
					);
				},
				() =>
				{
					ShowBackpackLoseAlert(() =>
						router.OpenLoader(p => router.OpenMainMenu(p))
					);
				});
		}

		private IGameViewModel CreateGameModel()
		{
			var checkpoint = new GameCheckpointViewModel(m_totalGold);
			var chest = CreateChest();
			var joystick = CreateJoystick();
			
			// The HUD counter shows m_visibleGold. Each finished particle advances it, and a
			// stopped burst snaps it to the total.
			var gold = new CurrencyModel("gold_pack", m_visibleGold, true)
			{
				onParticleDestroyed = OnGameCoinSimulated,
				onParticlesStop = OnAllGameCoinsSimulated
			};
			
			return new GameViewModel
			(
				checkpoint,
				chest,
				m_queryModel,
				gold,
				joystick,
				Jump,
				() => PauseGame(),
				() => PauseGame()
			);
		}

		/// <summary>
		/// Gold and tickets become currency entries. Knives, characters and boxes become
		/// display-only item entries with no state, price or requirement and an empty action. Any
		/// other award type throws.
		/// </summary>
		private ICollectionItemViewModel CreateItem(AwardDef award)
		{
			switch (award.type)
			{
				case AwardType.Gold:
				case AwardType.Ticket:
					return new CollectionCurrencyViewModel
					{
						key = award.type == AwardType.Gold ? Defines.LOCA.GOLD : Defines.LOCA.TICKET,
						amount = Atom.Value(award.amount),
						type = Atom.Value(award.type == AwardType.Gold ? "gold" : "ticket"),
					};
				case AwardType.Knife:
				case AwardType.Character:
				case AwardType.Box:
				{
					var item = m_itemRepo.GetItem(award);
					var key = item.key;
					var state = Atom.Func(() => KnifeState.None);
					var price = Atom.Func(() => string.Empty);
					var rarity = Atom.Func(() => ItemUtils.GetRarityKey(item.rarity));
					var icon = Atom.Func(() => m_resources.LoadSprite(item.icon));
					var requirement = Atom.Func(() => string.Empty);
					Action action = () => { };
					return new CollectionKnifeViewModel(key, state, price, rarity, icon, requirement, action);
				}
				default:
					throw new ArgumentException("Unknown award type " + award.type);
			}
		}

		private ICollectionItems CreateBackpack()
		{
			// The list is rebuilt whenever the totals or backpack change. For example, gold 12,
			// tickets 0 and one knife give [gold 12, knife].
			return Cached("Backpack", () => new CollectionItems(Atom.Func(() =>
			{
				var items = Enumerable.Empty<ICollectionItemViewModel>();
				if (m_totalGold.value > 0)
				{
					items = items.Union(new []{ CreateItem(AwardDef.NewGoldAward(m_totalGold.value)) });
				}
				if (m_totalTicket.value > 0)
				{
					items = items.Union(new[] { CreateItem(AwardDef.NewTicketAward(m_totalTicket.value)) });
				}
				items = items.Union(m_backpack.value.Select(award => CreateItem(award)));
				return items.ToArray();
			}), Atom.Func(() => int.MaxValue)));
		}

		private GamePauseViewModel CreateGamePauseModel()
		{
			return new GamePauseViewModel
			{
				backpack = CreateBackpack(),
				onResume = () => ResumeGame(),
				onExit = () => ShowBackpackLoseAlert(() =>
					router.OpenLoader(p => router.OpenMainMenu(p))
				),
				onReplay = () => ShowBackpackLoseAlert(() =>
					router.OpenLoader(p => router.OpenPlayground(p, m_bundle))
				),
				onOptions = () =>
				{
					// After the control dialog, the stored mode is applied again to the hammer and
					// the joystick.
					router.OpenChooseGameControl().Then(() => UpdateControlMode());
				}
			};
		}

		private void OnChoiceCollection()
		{
			m_game.SetCharacterProfile(new CharacterProfile(
				m_account.activeCharacter.value,
				m_account.activeKnife.value,
				m_account.activeBox.value));
		}

		/// <summary>
		/// Without an available unlock, only the no-ads alert appears; the chest id, panel and
		/// pause stay as they were.
		/// </summary>
		private void UnlockChest()
		{
			var chestInteractor = m_chestType.value == Chest.CheastMode.Golden ? m_goldenChestInteractor : m_woodenChestInteractor;
			if (!chestInteractor.canUnlock)
			{
				var title = Localization.Localization.Localize(Defines.LOCA.NO_ADS_AVAILABLE_TITLE);
				var desc = Localization.Localization.Localize(Defines.LOCA.NO_ADS_AVAILABLE_FAST_DESC);
				var ok = Localization.Localization.Localize(Defines.LOCA.NO_ADS_AVAILABLE_OK);
				
				router.Alert(title, desc, true, ok);
				return;
			}

			// The level unlocks the chest before the award request. Any pending hide timer is
			// cancelled because the panel is hidden directly below.
			m_game.UnlockChest(m_lastChestId.Value);
			m_lastChestId = null;
			UpdateTimer(ref m_chestHideTimer, null);

			Future.Value()
				.Then(() => m_gameView.chest.Hide())
				.Then(() => chestInteractor.Unlock(m_bundle.levelDef.key))
				.Then(award =>
				{
					// Gold and tickets add to the run totals. Any other award is appended to the
					// backpack; Union skips an award equal to one already held.
					switch (award.type)
					{
						case AwardType.Gold:
							m_totalGold.value += award.amount;
							break;
						case AwardType.Ticket:
							m_totalTicket.value += award.amount;
							break;
						default:
							m_backpack.value = m_backpack.value.Union(new [] { award }).ToArray();
							break;
					}

					var items = new CollectionItems(Atom.Func(() => new[] { CreateItem(award) }), Atom.Func(() => int.MaxValue));
					// The chest view shows just this one award, and its close action only hides
					// it.
					m_chestView = UIViews.Resolve<ChestView, IChestModel>(Defines.UI.Chest, new ChestModel(items, () => m_chestView.Hide()));
					m_chestView.Show();
				})
				.Catch<OperationCanceledException>(ex =>
				{
					/* ignore */
				});
		}

		private Future ShowBackpackLoseAlert(Func<Future> callback)
		{
			// With nothing gathered there is nothing to lose, so the callback runs without an
			// alert.
			if (m_totalGold.value == 0 && m_totalTicket.value == 0 && !m_backpack.value.Any())
			{
				return callback();
			}

			var title = Localization.Localization.Localize(Defines.LOCA.GAMEBACKPACKLOSE_TITLE);
			var desc = Localization.Localization.Localize(Defines.LOCA.GAMEBACKPACKLOSE_DESC);
			var ok = Localization.Localization.Localize(Defines.LOCA.GAMEBACKPACKLOSE_OK);
			var cancel = Localization.Localization.Localize(Defines.LOCA.GAMEBACKPACKLOSE_NO);
			return router.Alert(title, desc, true, ok, cancel).Then(button =>
			{
				// The callback runs only for the Negative button. Any other answer resolves
				// without leaving the level.
				return button == AlertButton.Negative ? callback() : Future.Value();
			});
		}

		private int GetCurrentStarsCount()
		{
			// Comparisons are strict. With thresholds 30 and 60, a time of 25 gives 3 stars, 45
			// gives 2, and 60 gives 1.
			return m_game.time < m_bundle.levelDef.timeForThreeStars ? 3 :
				m_game.time < m_bundle.levelDef.timeForTwoStars ? 2 : 1;
		}

		private void OnGameDoorOpened()
		{
			// stars
			var stars = GetCurrentStarsCount();

			// time
			int seconds = (int)m_game.time;

			var data = m_account.GetDataForLevel(m_bundle.levelDef.key);
			var isLevelCompletedBefore = data != null;
			var oldStars = data != null ? data.stars : 0;
			var oldSeconds = data != null ? data.seconds : int.MaxValue;
			// The record is saved on first completion, a faster time, or more stars. Each field
			// keeps its best separately: an old 2 stars at 50s plus a new 3 stars at 70s saves 3
			// stars and 50s.
			if(data == null || seconds < oldSeconds || stars > oldStars)
			{
				m_rateUs.OnNewLevelComplete();
				m_account.SaveDataForLevel(m_bundle.levelDef.key, new LevelData
				{
					stars = Math.Max(stars, oldStars),
					seconds = Mathf.Min(seconds, oldSeconds)
				});
			}

			// Reaching the door unlocks the next level in the same chapter, if there is one.
			var nextLevel = m_levelsRepo.GetNextLevelInChapter(m_bundle.levelDef);
			if (nextLevel != null)
			{
				m_account.AddLevel(nextLevel.key);
			}

			var result = new GameResultBundle
			{
				levelNum = m_bundle.levelNum,
				levelDef = m_bundle.levelDef,
				oldStars = oldStars,
				newStars = stars,
				awards = GetAwards()
			};
			router.OpenGameResult(result);
			m_analytics.LevelCompleted(result, seconds, isLevelCompletedBefore);
		}

		/// <summary>
		/// Builds the same award set as the backpack view, as AwardDefs for the result screen.
		/// </summary>
		private AwardDef[] GetAwards()
		{
			var awards = Enumerable.Empty<AwardDef>();
			if (m_totalGold.value > 0)
			{
				awards = awards.Union(new []{ AwardDef.NewGoldAward(m_totalGold.value) });
			}
			if (m_totalTicket.value > 0)
			{
				awards = awards.Union(new[] { AwardDef.NewTicketAward(m_totalTicket.value) });
			}
			awards = awards.Union(m_backpack.value);
			return awards.ToArray();
		}

		private void OnGameCoinsAdded(int coins, Vector3 screenPoint)
		{
			// The total rises at once, while the visible counter catches up as the coin particles
			// land.
			m_gameView.gold.Simulate(coins, screenPoint, CurrencyPositionType.ScreenPoint);
			m_totalGold.value += coins;
		}

		private void OnGameCoinSimulated()
		{
			// Each landed particle adds one, capped at the total. For example, total 10 and
			// visible 3 give 4.
			m_visibleGold.value = Mathf.Min(m_visibleGold.value + 1, m_totalGold.value);
		}

		private void OnAllGameCoinsSimulated()
		{
			m_visibleGold.value = m_totalGold.value;
		}

		private void OnGameChestOpened(int id, Chest.CheastMode type)
		{
			// The Chest mask holds gameplay while the panel is open. The delayed close in
			// OnGameChestClosed releases it.
			m_game.SetPaused(GameControl.PauseMask.Chest, true);
			m_lastChestId = id;
			m_chestType.value = type;
			ShowView(m_gameView.chest, ref m_chestHideTimer);
		}

		private void OnGameChestClosed(int id, Chest.CheastMode chestType)
		{
			// One second after closing, gameplay resumes and the panel hides. Reopening within
			// that second cancels this through ShowView.
			UpdateTimer(ref m_chestHideTimer, Timer.Delayed(1f, () =>
			{
				m_game.SetPaused(GameControl.PauseMask.Chest, false);
				m_gameView.chest.Hide();
				m_chestHideTimer = null;
			}));
		}

		/// <summary>
		/// Cancels a pending hide and keeps the panel up, or shows it when no hide is pending.
		/// </summary>
		private static void ShowView(IGameChestView view, ref Timer closingTimer)
		{
			if (closingTimer != null)
			{
				// dispose timer
				closingTimer.Dispose();
				closingTimer = null;
			}
			else
			{
				view.Show();
			}
		}

		/// <summary>
		/// Disposes any running timer before storing its replacement, which may be null.
		/// </summary>
		private static void UpdateTimer(ref Timer timer, Timer newTimer)
		{
			if (timer != null)
			{
				timer.Dispose();
			}
			timer = newTimer;
		}

		private void InvokeGameQuery(Action action)
		{
			if (m_pendingQueries == null)
			{
				action();
			}
			else
			{
				m_pendingQueries.Add(action);
			}
		}

		private void OnGameQueryOpened(int id)
		{
			InvokeGameQuery(() =>
			{
				m_game.SetPaused(GameControl.PauseMask.Query, true);
				m_queryModel.SetID(id);
				// Title and message keys come from the id; id 3 gives GAME_QUERY_TITLE_3 and
				// GAME_QUERY_MESSAGE_3.
				m_queryModel.SetTitle($"GAME_QUERY_TITLE_{id}");
				m_queryModel.SetMessage($"GAME_QUERY_MESSAGE_{id}");
				// A pending hide from a just-closed tip is cancelled so the panel stays visible
				// instead of flickering.
				if (m_queryHideTimer != null)
				{
					m_queryHideTimer.Dispose();
					m_queryHideTimer = null;
				}
				else
				{
					m_gameView.query.Show();
				}
			});
		}

		private void OnGameQueryClosed(int id)
		{
			InvokeGameQuery(() =>
			{
				if (m_queryHideTimer != null)
				{
					m_queryHideTimer.Dispose();
				}

				// Each close restarts the one-second delay after which the Query mask clears and
				// the tip panel hides.
				m_queryHideTimer = Timer.Delayed(1f, () =>
				{
					m_game.SetPaused(GameControl.PauseMask.Query, false);
					m_gameView.query.Hide();
					m_queryHideTimer = null;
				});
			});
		}

		private void OnCharacterDead()
		{
			// The Death mask holds the level until a successful revive clears it.
			m_game.SetPaused(GameControl.PauseMask.Death, true);
			m_ads.OnGameDefeat();
			// The lose view appears 2 seconds after death, after the game interstitial when one is
			// due. The Death pause stays set until a successful revive clears it.
			Timer.Delayed(2.0f, () => {
				(m_ads.IsGameInterstitialReady
					? m_ads.ShowGameInterstitial().Then(() => m_analytics.WatchInterstitialAd())
					: Future.Value())
					.WhenComplete(() => m_loseView.Show());
			});
		}
	}
}
