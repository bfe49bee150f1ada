/*
 * An empty interface that lets different cell views share one list type keyed on
 * ICollectionItemViewModel.
 */
namespace Assets.game.views.collection {
    public interface ICollectionItemView : IView<ICollectionItemViewModel> {
    }
}
