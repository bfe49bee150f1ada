/*
 * Store entry model that carries only the key given at construction.
 */
namespace Assets.game.views.store.items
{
    public class StoreNoAdsItem : IStoreNoAdsItem
    {
        public StoreNoAdsItem(
            string key
        )
        {
            this.key = key;
        }

        public string key { get; private set; }
    }
}
