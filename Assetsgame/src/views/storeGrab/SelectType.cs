/*
 * Selection states: Unselectable, the zero default, then CanSelect and Selected.
 */
namespace Assets.game.views.storeGrab {
    public enum SelectType {
        Unselectable,
        CanSelect,
        Selected
    }
}
