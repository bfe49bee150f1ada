/*
 * Preloader model exposing progress as an integer atom.
 */
using DraneTro.Async;

namespace Assets.game.views.preloader {
    public interface IPreloaderViewModel {
        IAtom<int> progress { get; }
    }
}
