/*
 * Collection grouped into knives, characters and boxes, each an ICollectionItems.
 */
namespace Assets.game.views.collection {
    public interface ICollection {
        ICollectionItems knives { get; }
        ICollectionItems characters { get; }
        ICollectionItems boxes { get; }
    }
}
