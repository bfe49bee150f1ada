/*
 * Reuses the alert view and model to show the localized authors title and text with no button
 * labels; any button routes back and closes this scene.
 */
using Assets.game.scenes.alertBox;
using Assets.game.views.alertBox;
using DraneTro.Localization;

namespace Assets.game.scenes.authors {
    internal sealed class AuthorsScene : SingleViewScene<AlertBoxView, IAlertBoxModel> {
        public AuthorsScene (IAppRouter router) : base(router) {
            CreateView(Defines.UI.Authors, new AlertBoxModel(Localization.Localize(Defines.LOCA.AUTHORS_TITLE), Localization.Localize(Defines.LOCA.AUTHORS_TEXT), null, null, b => router.RouteBack(this)));
        }
    }
}
