/*
 * Checkpoint view that plays its animation on Animate.
 */
namespace Assets.game.views.game {
    public interface IGameCheckpointView {
        void Animate();
    }
}
