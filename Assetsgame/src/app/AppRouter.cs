/*
 * Moves the app between scenes on top of a generic router, using a loader scene to cover slow
 * transitions. Overlays are pushed directly. Root changes go through OpenLoader, which idles the
 * active scene, runs the work inside a LoaderScene and drops the loader when the work ends. Each
 * root change raises beforeRootChanged and calls SetScene with a factory that starts the new
 * scene's Load. Dialog-style scenes return futures that callbacks complete.
 */
using System;
using DraneTro.Async;
using Assets.game.app;
using Assets.game.environment;
using Assets.game.scenes.alertBox;
using Assets.game.scenes.authors;
using Assets.game.scenes.dailyBonus;
using Assets.game.scenes.game;
using Assets.game.scenes.gameChooseControl;
using Assets.game.scenes.gameResult;
using Assets.game.scenes.levelInfo;
using Assets.game.scenes.loader;
using Assets.game.scenes.mainScrollView;
using Assets.game.scenes.missionMap;
using Assets.game.scenes.pvpLock;
using Assets.game.scenes.questCompleted;
using Assets.game.scenes.questNext;
using Assets.game.scenes.rateUs;
using Assets.game.scenes.settings;
using Assets.game.scenes.starterpack;
using Assets.game.scenes.storeGrab;

namespace Assets.game.app
{
	class AppRouter : DraneTro.Unity.Router<IAppScene>, IAppRouter
	{
		public event Action<IAppScene> onSceneCreated;
		public event Action<IAppScene> onSceneResumed;
		public event Action beforeRootChanged;
		public System.Action appLoaded;

		private IAppRouter appRouterImplementation;

		public bool currentSceneIsStore
		{
			get
			{
				// The type check runs first, so the cast only happens when the active scene really
				// is a MainScrollScene.
				return activeSceneType == typeof(MainScrollScene) && ((MainScrollScene)activeScene).activeScreen == ScreenType.Store;
			}
		}

		public bool currentSceneIsMainScroll
		{
			get
			{
				return activeSceneType == typeof(MainScrollScene);
			}
		}

		protected override void OnDropped(IAppScene scene)
		{
			base.OnDropped(scene);
		}

		protected override void OnCreated(IAppScene scene)
		{
			base.OnCreated(scene);

			if (onSceneCreated != null)
			{
				onSceneCreated(scene);
			}
		}

		protected override void OnPaused(IAppScene scene)
		{
			base.OnPaused(scene);
		}

		protected override void OnResumed(IAppScene scene)
		{
			base.OnResumed(scene);
			if (onSceneResumed != null)
			{
				onSceneResumed(scene);
			}
		}

		/// <summary>
		/// Returns its own completer's future rather than the loader chain, so callers see the
		/// action's success or exception, while WhenComplete drops the loader on either outcome;
		/// activeScene is dereferenced first, so a scene must already be active.
		/// </summary>
		private Future OpenLoader(Func<ProgressHandler, Future> action)
		{
			activeScene.ApplySceneEvent(DraneTro.Unity.SceneEvent.Idle);

			var completer = new Completer();
			var loader = new LoaderScene();
			loader.Load(action).Then(() =>
			{
				completer.Complete();
			}).Catch((ex) =>
			{
				completer.CompleteException(ex);
			}).WhenComplete(() =>
			{
				loader.Drop();
			});
			return completer.future;
		}

		public void OpenAuthors()
		{
			PushScene(() => new AuthorsScene(), true);
		}

		public Future OpenRoulette()
		{
			return OpenMainMenu(ScreenType.Roulette);
		}

		public Future OpenStore()
		{
			return OpenMainMenu(ScreenType.Store);
		}

		public Future OpenSets()
		{
			return OpenMainMenu(ScreenType.Sets);
		}

		public Future OpenCollection()
		{
			return OpenMainMenu(ScreenType.Collection);
		}

		public Future OpenHome()
		{
			return OpenMainMenu(ScreenType.Home);
		}

		/// <summary>
		/// Example: OpenStore while MainScrollScene is active calls GoToScreen(Store) with no
		/// loader; from any other scene the root is rebuilt behind the loader.
		/// </summary>
		private Future OpenMainMenu(ScreenType screenType)
		{
			if (!currentSceneIsMainScroll)
			{
				return OpenLoader((progress) => OpenMainMenuInternal(progress, screenType));
			}
			else
			{
				return Future.Sync(() => ((MainScrollScene)activeScene).GoToScreen(screenType));
			}
		}

		/// <summary>
		/// beforeRootChanged fires before the root is replaced; the future completes when the new
		/// scene's Load finishes, not when SetScene returns, and carries Load's exception on
		/// failure.
		/// </summary>
		internal Future OpenMainMenuInternal(ProgressHandler progress, ScreenType screenType)
		{
			var completer = new Completer();

			if (beforeRootChanged != null)
			{
				beforeRootChanged();
			}

			SetScene(() =>
			{
				var scene = new MainScrollScene(screenType);
				scene.Load(progress).Then(() =>
				{
					completer.Complete();
				}).Catch((ex) =>
				{
					completer.CompleteException(ex);
				});
				return scene;
			});

			return completer.future;
		}

		/// <summary>
		/// The push happens inside the loader, and the action returns an already-finished future,
		/// so the loader is dropped right after the push.
		/// </summary>
		public Future OpenWeekBonus()
		{
			return OpenLoader((progress) =>
			{
				PushScene(() => new WeekBonusScene(), true);
				return Future.Value();
			});
		}

		public void OpenPvpLock()
		{
			PushScene(() => new PvpLockScene(), true);
		}

		public Future OpenLevelsMap()
		{
			return OpenLoader((progress) => OpenLevelsMapInternal(progress));
		}

		/// <summary>
		/// Same pattern as OpenMainMenuInternal, with a MissionMapScene as the new root.
		/// </summary>
		private Future OpenLevelsMapInternal(ProgressHandler progress)
		{
			var completer = new Completer();

			if (beforeRootChanged != null)
			{
				beforeRootChanged();
			}

			SetScene(() =>
			{
				var scene = new MissionMapScene();
				scene.Load(progress).Then(() =>
				{
					completer.Complete();
				}).Catch((ex) =>
				{
					completer.CompleteException(ex);
				});
				return scene;
			});

			return completer.future;
		}

		public Future OpenPlayground(GameBundle bundle)
		{
			return OpenLoader((progress) => OpenPlaygroundInternal(progress, bundle));
		}

		private Future OpenPlaygroundInternal(ProgressHandler progress, GameBundle bundle)
		{
			var completer = new Completer();

			if (beforeRootChanged != null)
			{
				beforeRootChanged();
			}

			SetScene(() =>
			{
				var scene = new GameScene(bundle);
				scene.Load(progress).Then(() =>
				{
					completer.Complete();
				}).Catch((ex) =>
				{
					completer.CompleteException(ex);
				});
				return scene;
			});

			return completer.future;
		}

		/// <summary>
		/// Replaces the root with no loader and without raising beforeRootChanged.
		/// </summary>
		public void OpenGameResult(GameResultBundle bundle)
		{
			SetScene(() => new GameResultScene(bundle));
		}

		/// <summary>
		/// Outside the store, the loader first rebuilds the main menu on the Store screen and
		/// pushes the starterpack only after that load succeeds; inside the store it pushes at
		/// once.
		/// </summary>
		public Future OpenStarterpack()
		{
			if (!currentSceneIsStore)
			{
				return OpenLoader((progress) =>
				Future.Value().Then(() => OpenMainMenuInternal(progress, ScreenType.Store)).Then(() =>
				OpenStarterpackInternal()));
			}
			else
			{
				return OpenStarterpackInternal();
			}
		}

		/// <summary>
		/// The completer finishes right after PushScene, so the returned future is already
		/// complete.
		/// </summary>
		private Future OpenStarterpackInternal()
		{
			var completer = new Completer();
			PushScene(() => new StarterpackScene(), true);
			completer.Complete();
			return completer.future;
		}

		public void OpenSettings()
		{
			PushScene(() => new SettingsScene(), true);
		}

		public void OpenLevelInfo(LevelInfoBundle bundle)
		{
			PushScene(() => new LevelInfoScene(bundle));
		}

		/// <summary>
		/// Pushed without overlay; the future completes when the router invokes the onTap callback.
		/// </summary>
		public Future ShowQuestCompleted()
		{
			var completer = new Completer();
			PushScene(() => new QuestCompletedScene(),
				overlay: false,
				onTap: () => completer.Complete()
				);
			return completer.future;
		}

		public Future ShowQuestNext()
		{
			var completer = new Completer();
			PushScene(() => new QuestNextScene(),
				overlay: false,
				onTap: () => completer.Complete()
				);
			return completer.future;
		}

		/// <summary>
		/// scene is captured by the closures and assigned inside the factory, so onGrab routes back
		/// from the scene the factory created; the future completes through onTap.
		/// </summary>
		public Future OpenGrab(string title, global::Assets.game.model.shared.award.AwardDef awardDef, bool overlay = true)
		{
			var completer = new Completer();

			IAppScene scene = null;

			var onGrab = new System.Action(() =>
			{
				RouteBack(scene);
			});

			PushScene(() => scene = new StoreGrabScene(title, awardDef, onGrab, overlay), overlay, () => 
			{
				completer.Complete();
			});
			return completer.future;
		}

		/// <summary>
		/// The completer is handed to RateUsScene; once it completes, the chained step routes that
		/// scene back.
		/// </summary>
		public DraneTro.Async.Future<int?> OpenRateUs()
		{
			var completer = new DraneTro.Async.Completer<int?>();

			IAppScene scene = null;
			PushScene(() => scene = new RateUsScene(completer));

			return completer.future.Then(() => RouteBack(scene));
		}

		public Future OpenChooseGameControl()
		{
			var completer = new Completer();

			IAppScene scene = null;
			// The scene gets an action that routes itself back; the future completes through
			// onTap.
			PushScene(() => scene = new GameChooseControlScene(() => RouteBack(scene)), onTap: () => completer.Complete());
			return completer.future;
		}

		/// <summary>
		/// button starts as Cancel and is overwritten by handleAlertButton; onTap reads it when it
		/// fires, so the future carries the last recorded button, or Cancel if none was recorded.
		/// </summary>
		public Future<AlertButton> Alert(string title, string message, bool cancellable, string positive = null, string negative = null, AlertMode alertMode = AlertMode.Default)
		{
			var completer = new Completer<AlertButton>();

			IAppScene scene = null;

			var button = AlertButton.Cancel;

			PushScene(() => scene = new AlertBoxScene(title, message, cancellable, positive, negative, alertMode, handleAlertButton), onTap: () => completer.Complete(button));
			return completer.future;

			// Maps the alert box button to AlertButton, then routes the alert scene back; values
			// not listed leave the previous choice.
			void handleAlertButton(AlertBoxButton alertButton)
			{
				switch (alertButton)
				{
					case AlertBoxButton.Positive:
						button = AlertButton.Positive;
						break;
					case AlertBoxButton.Negative:
						button = AlertButton.Negative;
						break;
					case AlertBoxButton.Close:
						button = AlertButton.Cancel;
						break;
				}

				RouteBack(scene);
			}
		}

		/// <summary>
		/// Explicit interface implementation that forwards to the base router's RouteBack.
		/// </summary>
		bool IAppRouter.RouteBack(IAppScene scene)
		{
			return RouteBack(scene);
		}
	}
}
