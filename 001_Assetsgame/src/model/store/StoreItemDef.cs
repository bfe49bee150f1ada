using OEPFramework;

namespace Assets.game.model.store {
    public class StoreItemDef {
		public string key;
		public int amount;

		/// <summary>
		/// amount is 0 when config omits it.
		/// </summary>
		public StoreItemDef (string key, RawNode config) {
            this.key = key;
            amount = config.GetInt("amount", 0);
        }
    }
}
