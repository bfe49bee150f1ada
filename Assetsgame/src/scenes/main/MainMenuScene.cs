/*
 * Builds the main menu view with its play and pvp actions, starts the menu music and reports
 * loading done at once. A frame later it asks Quests about a newly done quest and, if there is
 * one, shows the completed popup, then the next-quest popup.
 */
using System;
using Assets.game.logic.analytics;
using Assets.game.logic.quests;
using Assets.game.views.mainMenu;
using DraneTro.Async;
using DraneTro.Audio;
using DraneTro.Unity;

namespace Assets.game.scenes.main {
    /// <summary>
    /// Play opens the levels map, pvp its lock. When it opens, a newly done quest shows.
    /// </summary>
    internal sealed class MainMenuScene : SingleViewScene<MainMenuView, IMainMenuModel> {
        public MainMenuScene (IAppRouter router) : base(router) {}

        protected override bool? backButtonVisible { get { return false; } }
        protected override bool? goldVisible { get { return true; } }
        protected override bool? ticketsVisible { get { return true; } }

        public Future Load (Action<float> progress) {
            CreateView(Defines.UI.MainMenu, new Model(router));
            Audio.GetPlayer(Defines.Audio.MENU_THEME).Play();
            // Nothing here waits, so progress goes straight to 1.
            progress(1f);
            // The router stacks this scene after Load, so popups wait for the next frame.
            Timer.Run(ShowQuestDone);
            return Future.Value();
        }

        private void ShowQuestDone () {
            // TakeCompleted moves its seen count up by one per call, so several quests done since
            // the last visit show one per menu opening.
            if (Locator.Resolve<Quests>().TakeCompleted()) {
                router.ShowQuestCompleted().Then(() => router.ShowQuestNext());
            }
        }

        private sealed class Model : IMainMenuModel {
            public Model (IAppRouter router) {
                // Play goes through the loader scene, which passes its progress callback on to the
                // levels map load.
                onPlay = () => router.OpenLoader(p => router.OpenLevelsMap(p));
                onPvp = () => {
                    Locator.Resolve<IAnalytics>().OpenPvp();
                    router.OpenPvpLock();
                };
            }

            public Action onPlay { get; private set; }
            public Action onPvp { get; private set; }
        }
    }
}
