/*
 * Navigation contract given to scenes: open methods, dialogs whose futures report the outcome, and
 * RouteBack for closing a scene. AppRouter implements it; methods returning Future let callers
 * continue after loading or after a dialog closes, and Alert reports which button was chosen, with
 * Cancel when the alert closes without a button.
 */
using System;
using Assets.game.model.shared.award;
using DraneTro.Async;
using DraneTro.Unity;

namespace Assets.game.scenes {
    internal interface IAppRouter {
        bool RouteBack(IAppScene scene);
        Future OpenGrab(string title, AwardDef awardDef, bool overlay = true);
        Future<AlertButton> Alert(string title, string message, bool cancellable, string positive = null, string negative = null);
        Future ShowQuestCompleted();
        Future ShowQuestNext();

        void OpenAuthors();
        void OpenSettings();
        void OpenStore();
        void OpenLevelInfo(LevelInfoBundle bundle);
        Future OpenPlayground(Action<float> progress, GameBundle bundle);
        void OpenGameResult(GameResultBundle bundle);
        Future OpenMainMenu(Action<float> progress);
        void OpenLeaderboard();
        void OpenRoulette();
        void OpenCollection(Action onChoice);
        void OpenVKPromo();
        Future OpenLoader(Func<Action<float>, Future> action);
        void OpenStarterpack();
        Future<int?> OpenRateUs();
        Future OpenWeekBonus();
        Future OpenLevelsMap(Action<float> progress);
        void OpenPvpLock();
        void OpenSets();
        Future OpenChooseGameControl();
    }
}
