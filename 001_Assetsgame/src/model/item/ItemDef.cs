using OEPFramework;

namespace Assets.game.model.item {
    public class ItemDef {
        public string key;
        public ItemRarity rarity;
        public string icon;
        public bool droppableFromRoulette;

        public ItemDef (RawNode config) {
            key = config.GetString("key");
            rarity = ItemUtils.GetRarity(config.GetString("rarity"));
            icon = config.GetString("icon");
            droppableFromRoulette = config.GetBool("droppable");
        }
    }
}
