/*
 * Checkpoint model exposing a gold string atom.
 */
using DraneTro.Async;

namespace Assets.game.views.game {
    public interface IGameCheckpointViewModel {
        IAtom<string> gold { get; }
    }
}
