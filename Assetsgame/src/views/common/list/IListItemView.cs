using UnityEngine;

namespace Assets.game.views.common.list {
    /// <summary>
    /// CalcSize takes the model as an argument, so a size can be computed for any model, not only
    /// the bound one.
    /// </summary>
    public interface IListItemView<TListItemView> : IView<TListItemView>, IView {
        Vector2 CalcSize(TListItemView model);
    }
}
