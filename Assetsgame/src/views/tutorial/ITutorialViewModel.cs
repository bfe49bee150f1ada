/*
 * Tutorial model with a single next click handler.
 */
namespace Assets.game.views.tutorial {
    public interface ITutorialViewModel {
        void OnNextClick();
    }
}
