/*
 * Sets screen model exposing the sets list model.
 */
namespace Assets.game.views.sets {
    public interface ISetsViewModel {
        ISetsListModel Sets { get; }
    }
}
