/*
 * Three set kinds, KNIFE, BOX and CHAR; KNIFE is the zero default.
 */
namespace Assets.game.model.itemSet {
    public enum ItemSetType {
        KNIFE,
        BOX,
        CHAR,
    }
}
