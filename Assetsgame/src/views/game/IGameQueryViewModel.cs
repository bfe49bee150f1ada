/*
 * Query model: title, message and integer id atoms.
 */
using DraneTro.Async;

namespace Assets.game.views.game {
    public interface IGameQueryViewModel {
        IAtom<string> title { get; }
        IAtom<string> message { get; }
        IAtom<int> id { get; }
    }
}
