/*
 * The list model of set panels, with ISetsPanelViewModel entries.
 */
using Assets.game.views.common.list;

namespace Assets.game.views.sets {
    public interface ISetsListModel : IListViewModel<ISetsPanelViewModel> {
    }
}
