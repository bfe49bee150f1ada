using UnityEngine;

namespace Assets.game.views
{
    public static class UIViews
    {
        /// <summary>
        /// Instantiates the view's prefab at its Resources path under parent and sets its model.
        /// </summary>
        public static TView Resolve<TView, TModel>(string path, TModel model, Transform parent = null) where TView : IView<TModel>
        {
            var prefab = (Component)Resources.Load(path, typeof(TView));
            var view = Object.Instantiate(prefab.gameObject, parent).GetComponent<TView>();
            view.SetModel(model);
            return view;
        }
    }
}
