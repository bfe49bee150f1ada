using DraneTro.Async;
using UnityEngine;

namespace Assets.game.views {
    /// <summary>
    /// Show and Hide return a Future so that callers can wait for them to finish.
    /// </summary>
    public interface IView {
        RectTransform rectTransform { get; }

        GameObject gameObject { get; }

        void ResetModel();

        Future Show();

        Future Hide();

        /// <summary>
        /// Hides the view, then resets its model and destroys it.
        /// </summary>
        Future HideAndDrop();
    }
    /// <summary>
    /// Adds a typed model on top of IView.
    /// </summary>
    public interface IView<TModel> : IView {
        TModel model { get; }
        void SetModel(TModel model);
    }
}
