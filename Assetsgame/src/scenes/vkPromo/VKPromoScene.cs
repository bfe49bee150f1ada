using Assets.game.scenes.alertBox;
using Assets.game.views.alertBox;
using DraneTro.Localization;

namespace Assets.game.scenes.vkPromo {
    /// <summary>
    /// The VK group's promo; its button opens the leaderboard in place of this screen.
    /// </summary>
    internal sealed class VKPromoScene : SingleViewScene<AlertBoxView, IAlertBoxModel> {
        public VKPromoScene (IAppRouter router) : base(router) {
            CreateView(Defines.UI.VkPromo, new AlertBoxModel(Localization.Localize(Defines.LOCA.VKPROMO_TITLE), Localization.Localize(Defines.LOCA.VKPROMO_TEXT), Localization.Localize(Defines.LOCA.VKPROMO_LEADERBOARD), null, b => {
                router.RouteBack(this);
                if (b == AlertBoxButton.Positive) {
                    router.OpenLeaderboard();
                }
            }));
        }
    }
}
