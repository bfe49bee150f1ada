using System;
using Assets.game.views.preloader;
using DraneTro.Async;
using UnityEngine;

namespace Assets.game.scenes.loader {
    /// <summary>
    /// The loading screen over an action, showing its progress. The router drops it when the
    /// action ends; it is on no stack and outlives the scene loads the action makes.
    /// </summary>
    internal sealed class LoaderScene : SingleViewScene<PreloaderView, IPreloaderViewModel>, IPreloaderViewModel {
        private readonly Atom<int> m_progress = Atom.Value(0);

        public LoaderScene (IAppRouter router) : base(router) {
            CreateView(Defines.UI.Loader, this);
            view.ShowLoading();
            UnityEngine.Object.DontDestroyOnLoad(view.gameObject);
        }

        public IAtom<int> progress { get { return m_progress; } }

        /// <summary>
        /// The action gets a progress callback taking 0 to 1.
        /// </summary>
        public Future Load (Func<Action<float>, Future> action) {
            return Future.Run(() => action(p => m_progress.value = Mathf.RoundToInt(p * 100)));
        }
    }
}
