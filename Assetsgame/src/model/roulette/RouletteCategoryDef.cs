using OEPFramework;

namespace Assets.game.model.roulette {
    public class RouletteCategoryDef {
        public string name;
        public string type;
        public int count;
        public string[] rarities;
        public RouletteItemDef[] items;

        /// <summary>
        /// count is how many of a round's spins land in this category. A category is offered only
        /// while each of its rarities still has something droppable.
        /// </summary>
        public RouletteCategoryDef (RawNode config) {
            name = config.GetString("name");
            type = config.GetString("type");
            count = config.GetInt("count");
            rarities = config.GetStringArray("rarities");
            items = config.GetArray("items", c => new RouletteItemDef(c));
        }
    }
}
