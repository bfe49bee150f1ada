/*
 * List cell view bound to a model type, sized per model through CalcSize.
 */
using UnityEngine;

namespace Assets.game.views.common.list {
    public interface IListItemView<TItemViewModel> : IView<TItemViewModel>, IView {
        Vector2 CalcSize(TItemViewModel model);
    }
}
