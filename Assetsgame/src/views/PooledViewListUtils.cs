using System;
using UnityEngine;

namespace Assets.game.views
{
    /// <summary>
    /// Creates and destroys the views of the view lists. Nothing is pooled: a view is a new
    /// instance of its prefab, and a removed view is destroyed.
    /// </summary>
    public static class PooledViewListUtils
    {
        public static TView Instantiate<TView, TViewModel>(TViewModel model, Func<TViewModel, TView> prefabSelector, Func<Transform> parentSelector, bool worldPositionStays)
            where TView : IView<TViewModel>
        {
            return UnityEngine.Object.Instantiate(prefabSelector(model).gameObject, parentSelector(), worldPositionStays).GetComponent<TView>();
        }

        public static void Destroy(IView view)
        {
            UnityEngine.Object.Destroy(view.gameObject);
        }
    }
}
