/*
 * Keeps a list of views for struct models. A view is kept when its new model equals the old one by
 * value, and views are made and removed through PooledViewListUtils under one fixed parent.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.game.views
{
    /// <summary>
    /// Keeps an existing view when a new model has an equal value. Views are created and destroyed
    /// through PooledViewListUtils.
    /// </summary>
    public class PooledStructViewList<TView, TViewModel> : ViewListBase<TView, TViewModel>
        where TView : IView<TViewModel>
        where TViewModel : struct
    {
        private readonly Func<TViewModel, TView> m_prefabSelector;
        private readonly Transform m_parent;

        public PooledStructViewList(Func<TViewModel, TView> prefabSelector, Transform parent)
        {
            m_prefabSelector = prefabSelector;
            m_parent = parent;
        }

        protected override bool AreModelsEquals(ref TViewModel a, ref TViewModel b)
        {
            // The default comparer uses the struct's Equals, which compares field by field unless
            // the type overrides it. Two models with the same fields therefore keep the same view.
            return EqualityComparer<TViewModel>.Default.Equals(a, b);
        }

        protected override TView OnAdded(TViewModel model)
        {
            // The parent is passed as a function that returns the same transform every time.
            return PooledViewListUtils.Instantiate(model, m_prefabSelector, () => m_parent, false);
        }

        protected override void OnRemoved(TView view)
        {
            PooledViewListUtils.Destroy(view);
        }
    }
}
