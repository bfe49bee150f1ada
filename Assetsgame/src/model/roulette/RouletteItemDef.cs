using OEPFramework;

namespace Assets.game.model.roulette {
    public class RouletteItemDef {
        public string name;
        public string type;
        public string rarity;
        public float probability;
        public float amountMin;
        public float amountMax;
        public string multiplier;

        /// <summary>
        /// Items carry a rarity, currencies an amount range. With a multiplier (RouletteConsts) the
        /// range is scaled by that value, e.g. the gold spin fee.
        /// </summary>
        public RouletteItemDef (RawNode config) {
            name = config.GetString("name");
            type = config.GetString("type");
            rarity = config.GetString("rarity");
            probability = config.GetFloat("probability");
            amountMin = config.GetFloat("amount_min");
            amountMax = config.GetFloat("amount_max");
            multiplier = config.GetString("multiplier");
        }
    }
}
