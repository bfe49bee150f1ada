using OEPFramework;

namespace Assets.game.model.store {
    public class StoreDef {
        public StoreItemDef[] items;

        /// <summary>
        /// {"items":[{"key":"gold_1","amount":1000,"price":"$0.99"}, ...]}; the key names the billing
        /// product.
        /// </summary>
        public StoreDef (RawNode config) {
            items = config.GetArray("items", c => new StoreItemDef(c.GetString("key"), c));
        }
    }
}
