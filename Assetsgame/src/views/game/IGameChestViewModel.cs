/*
 * In-game chest model: a title atom and an unlock click handler.
 */
using DraneTro.Async;
using Assets.game.views.collection;

namespace Assets.game.views.game {
    public interface IGameChestViewModel {
        IAtom<string> title { get; }
        void OnUnlockClick();
    }
}
