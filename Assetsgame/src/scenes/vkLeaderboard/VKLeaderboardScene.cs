using Assets.game.logic.account;
using Assets.game.scenes.alertBox;
using Assets.game.views.alertBox;
using DraneTro.Localization;
using DraneTro.Unity;

namespace Assets.game.scenes.vkLeaderboard {
    /// <summary>
    /// The player's best score; without the VK SDK there are no friends' scores to list.
    /// </summary>
    internal sealed class VKLeaderboardScene : SingleViewScene<AlertBoxView, IAlertBoxModel> {
        public VKLeaderboardScene (IAppRouter router) : base(router) {
            var score = Locator.Resolve<IAccount>().bestScore.value;
            CreateView(Defines.UI.VkLeaderboard, new AlertBoxModel(Localization.Localize(Defines.LOCA.LEADERBOARD_TITLE), Localization.Localize(Defines.LOCA.LEADERBOARD_TEXT, "score", score), null, null, b => router.RouteBack(this)));
        }
    }
}
