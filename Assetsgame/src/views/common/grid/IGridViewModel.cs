/*
 * Grid model: the item models shown, held as one IAtom array.
 */
using DraneTro.Async;

namespace Assets.game.views.common.grid {
    public interface IGridViewModel<TItemViewModel> {
        IAtom<TItemViewModel[]> items { get; }
    }
}
