namespace Assets.game.views.store {
    /// <summary>
    /// An item of the store grid; the item's own interface says what it shows.
    /// </summary>
    public interface IStoreGridItem : IHasKey {
    }
}
