/*
 * Scene base that owns a single view. A subclass calls CreateView once, and after that, pausing
 * hides the view, resuming shows it and dropping hides and drops it.
 */
using System;
using Assets.game.views;
using Assets.game.views.common;
using UnityEngine;

namespace Assets.game.scenes {
    abstract class SingleViewScene<TView, TViewModel> : AppSceneBase<IAppRouter>, ISceneWithView where TView : IView<TViewModel> {

        private TView m_view;

        protected SingleViewScene (IAppRouter router) : base(router) {}

        public TView view {
            get {
                // Guards access before CreateView. The lifecycle overrides below use m_view
                // directly, so they need CreateView to have run first.
                if (m_view == null) {
                    throw new InvalidOperationException("Cannot access view until CreateView() call");
                }
                return m_view;
            }
        }

        IView ISceneWithView.view { get { return view; } }

        protected void CreateView (string viewPrefabPath, TViewModel viewModel, Transform parent = null) {

            if (m_view != null) {
                throw new InvalidOperationException("View already created");
            }
			
            // The view is resolved inside a first-render scope and is only shown after that scope
            // closes.
            using (ViewContext.FirstRenderScope()) {
                m_view = UIViews.Resolve<TView, TViewModel>(viewPrefabPath, viewModel, parent);
            }
			m_view.Show();
		}

		protected override void OnDrop () {
			base.OnDrop();
			m_view.HideAndDrop();
		}

		protected override void OnPause () {
			base.OnPause();
			m_view.Hide();
		}

		protected override void OnResume () {
			base.OnResume();
			m_view.Show();
		}
    }
}
