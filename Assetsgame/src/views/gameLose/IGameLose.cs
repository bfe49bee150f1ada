/*
 * Lose screen model: level number text, backpack items, and relive, replay and quit handlers.
 */
using Assets.game.views.collection;
using DraneTro.Async;

namespace Assets.game.views.gameLose {
    public interface IGameLose {
        IAtom<string> levelNum { get; }
        ICollectionItems backpack { get; }
        void OnRelive();
        void OnReplay();
        void OnQuit();
    }
}
