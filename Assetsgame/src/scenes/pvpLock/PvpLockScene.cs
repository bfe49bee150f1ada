/*
 * Shows the PvP locked notice with its localized requirement text, and the model's close action
 * routes back from this scene. The view is created in the constructor, so this scene has no
 * separate load step.
 */
using Assets.game.views.pvpLock;
using DraneTro.Async;
using DraneTro.Localization;

namespace Assets.game.scenes.pvpLock {
    internal sealed class PvpLockScene : SingleViewScene<PvpLockView, IPvpLock> {
        public PvpLockScene (IAppRouter router) : base(router) {
            CreateView(Defines.UI.PvpLock, new Model(this));
        }

        private sealed class Model : IPvpLock {
            private readonly PvpLockScene m_scene;

            public Model (PvpLockScene scene) {
                m_scene = scene;
            }

            /// <summary>
            /// Reads the requirement text from localization with no values filled in.
            /// </summary>
            public IAtom<string> requirement { get; } = Atom.Func(() => Localization.Localize(Defines.LOCA.PVP_REQUIREMENT));

            public void OnClose () {
                m_scene.router.RouteBack(m_scene);
            }
        }
    }
}
