namespace Assets.game.views.store.items {
    /// <summary>
    /// The no-ads offer: it carries only its key.
    /// </summary>
    public interface IStoreNoAdsItem : IStoreGridItem, IHasKey {
    }
}
