/*
 * Shows an alert for the quest that is now current. While quests remain it states that quest's
 * game count; once current reaches count it shows the all-done text. Closing it routes back.
 */
using Assets.game.logic.quests;
using Assets.game.scenes.alertBox;
using Assets.game.views.alertBox;
using DraneTro.Localization;
using DraneTro.Unity;

namespace Assets.game.scenes.questNext {
    internal sealed class QuestNextScene : SingleViewScene<AlertBoxView, IAlertBoxModel> {
        public QuestNextScene (IAppRouter router) : base(router) {
            var quests = Locator.Resolve<Quests>();
            // A current equal to count means every quest is done. For example, with 5 quests and
            // current at 5, the done text is shown and Games(5) is never called.
            var text = quests.current < quests.count ? Localization.Localize(Defines.LOCA.QUEST_TEXT, "games", quests.Games(quests.current)) : Localization.Localize(Defines.LOCA.QUEST_DONE);
            CreateView(Defines.UI.QuestNext, new AlertBoxModel(Localization.Localize(Defines.LOCA.QUEST_NEXT), text, Localization.Localize(Defines.LOCA.QUEST_OK), null, b => router.RouteBack(this)));
        }
    }
}
