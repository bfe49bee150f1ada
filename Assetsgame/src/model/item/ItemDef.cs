/*
 * One knife, character or box as read from its config node: its key, rarity, icon, roulette flag
 * and price.
 */
using Assets.game.model.shared.price;
using OEPFramework;

namespace Assets.game.model.item {
    public class ItemDef {
        public string key;
        public ItemRarity rarity;
        public string icon;
        public bool droppableFromRoulette;
        public PriceDef price;

        public ItemDef (RawNode config) {
            key = config.GetString("key");
            // An unknown rarity string throws here, so a bad config fails when the catalogue
            // loads.
            rarity = ItemUtils.GetRarity(config.GetString("rarity"));
            icon = config.GetString("icon");
            droppableFromRoulette = config.GetBool("droppable");
            // Without a price the item is only won (roulette, bonuses, set rewards).
            price = config.CheckKey("price") ? new PriceDef(config.GetNode("price")) : PriceDef.NewNone();
        }
    }
}
