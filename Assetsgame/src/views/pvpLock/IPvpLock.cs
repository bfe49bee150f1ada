/*
 * Pvp lock model: requirement text and a close handler.
 */
using DraneTro.Async;

namespace Assets.game.views.pvpLock {
    public interface IPvpLock {
        IAtom<string> requirement { get; }
        void OnClose();
    }
}
