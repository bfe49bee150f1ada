using OEPFramework;

namespace Assets.game.model.store {
    public class StoreItemDef {
		public string key;
		public int amount;
		public string price;

		/// <summary>
		/// amount is 0 when config omits it.
		/// </summary>
		public StoreItemDef (string key, RawNode config) {
            this.key = key;
            amount = config.GetInt("amount", 0);
            // IStore gives no prices, so the price shown comes from config.
            price = config.GetString("price", string.Empty);
        }
    }
}
