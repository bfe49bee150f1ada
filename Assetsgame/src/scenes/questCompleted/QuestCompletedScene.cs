/*
 * Builds an alert for a finished quest, using the game count of the quest before the current one,
 * with a single OK button that routes back.
 */
using Assets.game.logic.quests;
using Assets.game.scenes.alertBox;
using Assets.game.views.alertBox;
using DraneTro.Localization;
using DraneTro.Unity;

namespace Assets.game.scenes.questCompleted {
    /// <summary>
    /// The quest just done: the one before the current.
    /// </summary>
    internal sealed class QuestCompletedScene : SingleViewScene<AlertBoxView, IAlertBoxModel> {
        public QuestCompletedScene (IAppRouter router) : base(router) {
            var quests = Locator.Resolve<Quests>();
            // The index current - 1 points at a real quest only when current is at least 1.
            var text = Localization.Localize(Defines.LOCA.QUEST_TEXT, "games", quests.Games(quests.current - 1));
            // The fourth argument is null and the callback ignores which button was pressed, so
            // any close routes back.
            CreateView(Defines.UI.QuestCompleted, new AlertBoxModel(Localization.Localize(Defines.LOCA.QUEST_COMPLETED), text, Localization.Localize(Defines.LOCA.QUEST_OK), null, b => router.RouteBack(this)));
        }
    }
}
