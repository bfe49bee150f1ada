namespace Assets.game.views.collection {
    /// <summary>
    /// A cell of a collection panel or item list; the cell's own interface says what it shows.
    /// </summary>
    public interface ICollectionItemViewModel : IHasKey {
    }
}
