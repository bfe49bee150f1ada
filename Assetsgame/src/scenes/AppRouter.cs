/*
 * Drives navigation between the app's scenes on top of a generic scene router. Open methods either
 * push a scene or set one through a factory, and the Future-returning ones bridge a scene's
 * loading or closing to a Completer so callers can wait on it. Every created scene gets the shared
 * App before onSceneCreated fires, so SetApp must be called before the first scene is made.
 * Dialogs capture their own scene in a local so their callbacks can route back to it.
 */
using System;
using Assets.game.model.shared.award;
using Assets.game.scenes.alertBox;
using Assets.game.scenes.authors;
using Assets.game.scenes.collection;
using Assets.game.scenes.dailyBonus;
using Assets.game.scenes.game;
using Assets.game.scenes.gameChooseControl;
using Assets.game.scenes.gameResult;
using Assets.game.scenes.levelInfo;
using Assets.game.scenes.loader;
using Assets.game.scenes.main;
using Assets.game.scenes.missionMap;
using Assets.game.scenes.pvpLock;
using Assets.game.scenes.questCompleted;
using Assets.game.scenes.questNext;
using Assets.game.scenes.rateUs;
using Assets.game.scenes.roulette;
using Assets.game.scenes.settings;
using Assets.game.scenes.starterpack;
using Assets.game.scenes.store;
using Assets.game.scenes.storeGrab;
using Assets.game.scenes.vkLeaderboard;
using Assets.game.scenes.vkPromo;
using Assets.game.views.currencies;
using DraneTro.Async;
using DraneTro.Unity;
using UnityEngine;

namespace Assets.game.scenes {
    internal class AppRouter : Router<IAppScene>, IAppRouter {
        /// <summary>
        /// Shared App given to each scene when it is created, and again to the top scene after a
        /// drop.
        /// </summary>
        private App m_app;

        public event Action<IAppScene> onSceneCreated;
        public event Action<IAppScene> onSceneResumed;

        public AppRouter() {}

        /// <summary>
        /// Exact type match, so a subclass of StoreScene on top would not count.
        /// </summary>
        public bool currentSceneIsStore { get { return activeSceneType == typeof(StoreScene); } }

        public void SetApp(App app) { m_app = app; }

        protected override void OnCreated(IAppScene scene) {
            base.OnCreated(scene);
            scene.SetApp(m_app);
            // Subscribers run after SetApp, so they see a scene that already has the App.
            if (onSceneCreated != null) { onSceneCreated(scene); }
        }

        /// <summary>
        /// A closing overlay does not resume the scene below it, so the header flags of the top
        /// scene are applied again here.
        /// </summary>
        protected override void OnDropped(IAppScene scene) {
            base.OnDropped(scene);
            // With nothing left on top, activeScene is null and no flags are reapplied.
            if (activeScene != null) { activeScene.SetApp(m_app); }
        }

        protected override void OnResumed(IAppScene scene) {
            base.OnResumed(scene);
            if (onSceneResumed != null) { onSceneResumed(scene); }
        }

        /// <summary>
        /// The returned future follows the load: it completes when Load succeeds, fails with the
        /// same exception otherwise, and in both cases the loader scene is dropped afterwards.
        /// </summary>
        public Future OpenLoader(Func<Action<float>, Future> action) {
            var completer = new Completer();
            var scene = new LoaderScene(this);
            scene.Load(action)
                .Then(() => { completer.Complete(); })
                .Catch(ex => { completer.CompleteException(ex); })
                .WhenComplete(scene.Drop)
            ;
            return completer.future;
        }

        public void OpenAuthors() {
            PushScene(() => new AuthorsScene(this), true);
        }

        public void OpenCollection(Action onChoice) {
            PushScene(() => new CollectionScene(this, onChoice));
        }

        public Future OpenWeekBonus() {
            // The action pushes the bonus scene and returns Future.Value() without waiting on it,
            // so the returned future settles with the loader, not when the bonus scene closes.
            return OpenLoader(progress => {
                PushScene(() => new WeekBonusScene(this));
                return Future.Value();
            });
        }

        /// <summary>
        /// The factory builds the scene and starts its loading; the returned future settles when
        /// that Load does, not when SetScene returns. OpenLevelsMap and OpenPlayground follow the
        /// same pattern.
        /// </summary>
        public Future OpenMainMenu(Action<float> progress) {
            var completer = new Completer();
            SetScene(() => {
                var scene = new MainMenuScene(this);
                scene.Load(progress)
                    .Then(() => { completer.Complete(); })
                    .Catch(ex => { completer.CompleteException(ex); })
                ;
                return scene;
            });
            return completer.future;
        }

        public void OpenPvpLock() {
            PushScene(() => new PvpLockScene(this));
        }

        public Future OpenLevelsMap(Action<float> progress) {
            var completer = new Completer();
            SetScene(() => {
                var scene = new MissionMapScene(this);
                scene.Load(progress)
                    .Then(() => { completer.Complete(); })
                    .Catch(ex => { completer.CompleteException(ex); })
                ;
                return scene;
            });
            return completer.future;
        }

        public void OpenVKPromo() {
            PushScene(() => new VKPromoScene(this));
        }

        public void OpenLeaderboard() {
            PushScene(() => new VKLeaderboardScene(this));
        }

        public Future OpenPlayground(Action<float> progress, GameBundle bundle) {
            var completer = new Completer();
            SetScene(() => {
                var scene = new GameScene(this, bundle);
                scene.Load(progress)
                    .Then(() => { completer.Complete(); })
                    .Catch(ex => { completer.CompleteException(ex); })
                ;
                return scene;
            });
            return completer.future;
        }

        public void OpenGameResult(GameResultBundle bundle) {
            SetScene(() => new GameResultScene(this, bundle));
        }

        public void OpenStarterpack() {
            PushScene(() => new StarterpackScene(this));
        }

        public void OpenRoulette() {
            PushScene(() => new RouletteScene(this));
        }

        public void OpenSettings() {
            PushScene(() => new SettingsScene(this));
        }

        public void OpenStore() {
            PushScene(() => new StoreScene(this));
        }

        public void OpenLevelInfo(LevelInfoBundle bundle) {
            PushScene(() => new LevelInfoScene(this, bundle), false);
        }

        public void OpenSets() {
            PushScene(() => new SetsScene(this));
        }

        public Future OpenChooseGameControl() {
            var completer = new Completer();
            IAppScene scene = null;
            // The scene local is assigned inside the factory, so by the time the scene invokes its
            // callback, RouteBack gets that scene; the future completes from onClose, once the
            // scene is closed.
            PushScene(() => scene = new GameChooseControlScene(this, () => RouteBack(scene)), onClose: () => completer.Complete());
            return completer.future;
        }

        public Future ShowQuestCompleted() {
            var completer = new Completer();
            PushScene(() => new QuestCompletedScene(this), false, () => { completer.Complete(); });
            return completer.future;
        }

        public Future ShowQuestNext() {
            var completer = new Completer();
            PushScene(() => new QuestNextScene(this), false, () => { completer.Complete(); });
            return completer.future;
        }

        /// <summary>
        /// overlay goes both to the scene and to PushScene. The future completes on close, not when
        /// onGrab fires; onGrab only routes the scene back.
        /// </summary>
        public Future OpenGrab(string title, AwardDef awardDef, bool overlay = true) {
            var completer = new Completer();
            IAppScene scene = null;
            Action onGrab = () => { RouteBack(scene); };
            PushScene(() => scene = new StoreGrabScene(this, title, awardDef, onGrab, overlay), overlay, () => { completer.Complete(); });
            return completer.future;
        }

        public Future<int?> OpenRateUs() {
            var completer = new Completer<int?>();
            IAppScene scene = null;
            // The scene receives the completer and supplies the int? result itself; routing back
            // is chained after that result, so the future returned here is the one with RouteBack
            // attached.
            PushScene(() => scene = new RateUsScene(this, completer), false);
            return completer.future
                .Then(() => { RouteBack(scene); })
            ;
        }

        public Future<AlertButton> Alert(string title, string message, bool cancellable, string positive = null, string negative = null) {
            var completer = new Completer<AlertButton>();
            IAppScene scene = null;
            // Stays Cancel if the scene closes without the callback running, or if the callback
            // gets a value outside the three handled cases.
            var chosen = AlertButton.Cancel;
            PushScene(
                () => scene = new AlertBoxScene(
                    this,
                    title, message, cancellable,
                    positive, negative,
                    button => {
                        switch (button) {
                            case AlertBoxButton.Positive:
                                chosen = AlertButton.Positive;
                                break;
                            case AlertBoxButton.Negative:
                                chosen = AlertButton.Negative;
                                break;
                            case AlertBoxButton.Close:
                                chosen = AlertButton.Cancel;
                                break;
                        }
                        // The choice is recorded before RouteBack, and the completer fires only
                        // from onClose, so callers get the result once the alert is closed.
                        RouteBack(scene);
                    }
                ),
                false,
                () => { completer.Complete(chosen); }
            );
            return completer.future;
        }

        /// <summary>
        /// External callers through IAppRouter reach the base RouteBack here; inside this class,
        /// plain RouteBack calls resolve to the base method directly.
        /// </summary>
        bool IAppRouter.RouteBack(IAppScene scene) { return base.RouteBack(scene); }
    }
}
