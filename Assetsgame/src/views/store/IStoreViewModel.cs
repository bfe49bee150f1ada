/*
 * Store screen model exposing its grid.
 */
namespace Assets.game.views.store {
    public interface IStoreViewModel {
        IStoreGrid grid { get; }
    }
}
