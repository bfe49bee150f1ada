/*
 * Scene contract the router uses: it receives the App and handles back requests.
 */
using DraneTro.Unity;

namespace Assets.game.scenes {
    internal interface IAppScene : IScene, IDroppable {
        void SetApp(App app);
        void Back();
    }
}
