/*
 * Query view whose Show and Hide return Futures.
 */
using DraneTro.Async;

namespace Assets.game.views.game {
    public interface IGameQueryView {
        Future Show();
        Future Hide();
    }
}
