/*
 * Scene that extends IScene and also exposes its IView.
 */
using Assets.game.views;
using DraneTro.Unity;

namespace Assets.game.scenes {
    public interface ISceneWithView : IScene {
        IView view { get; }
    }
}
