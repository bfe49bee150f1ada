/*
 * Specializes ViewListBase so that a model matches an existing view when both models have the same
 * non-null key. Each view is created from the prefab that the selector picks for its model,
 * through PooledViewListUtils, and is released the same way.
 */
using System;
using UnityEngine;

namespace Assets.game.views
{
    public class PooledKeyedViewList<TView, TViewModel> : ViewListBase<TView, TViewModel>
        where TView : IView<TViewModel>
        where TViewModel : IHasKey
    {
        private readonly Func<TViewModel, TView> m_prefabSelector;
        private readonly Func<Transform> m_parentSelector;
        private readonly bool m_worldPositionStays;

        /// <summary>
        /// A fixed parent is wrapped in a lambda so that both constructors share one code path.
        /// </summary>
        public PooledKeyedViewList(Func<TViewModel, TView> prefabSelector, Transform parent, bool worldPositionStays = false)
            : this(prefabSelector, () => parent, worldPositionStays)
        {
        }

        public PooledKeyedViewList(Func<TViewModel, TView> prefabSelector, Func<Transform> parentSelector, bool worldPositionStays)
        {
            m_prefabSelector = prefabSelector;
            m_parentSelector = parentSelector;
            m_worldPositionStays = worldPositionStays;
        }

        protected override bool AreModelsEquals(ref TViewModel a, ref TViewModel b)
        {
            // A null key never matches, so a model without a key always gets a new view and its
            // old view is released.
            if (a.key == null || b.key == null)
            {
                return false;
            }

            return a.key == b.key;
        }

        protected override TView OnAdded(TViewModel model)
        {
            // The parent selector is called again for each new view, so a changing parent is
            // picked up.
            return PooledViewListUtils.Instantiate(model, m_prefabSelector, m_parentSelector, m_worldPositionStays);
        }

        protected override void OnRemoved(TView view)
        {
            PooledViewListUtils.Destroy(view);
        }
    }
}
