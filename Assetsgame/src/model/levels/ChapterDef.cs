/*
 * Chapter config: identity, asset names, the stars needed to move on, an optional price and its
 * levels in config order.
 */
using Assets.game.model.shared.price;
using OEPFramework;

namespace Assets.game.model.levels {
	public class ChapterDef {
        public string key;
		public string name;
		public string bundle;
		public string audio;
		public int starsToNext;
		public PriceDef price;
		public LevelDef[] levels;
		
		
		public ChapterDef (RawNode config) {
            key = config.GetString("key", string.Empty);
            name = config.GetString("name", string.Empty);
            bundle = config.GetString("bundle");
			audio = config.GetString("audio");
			// Defaults to 0 when the key is absent.
			starsToNext = config.GetInt("stars_to_next", 0);

			// Without a price node the chapter gets PriceDef.NewNone() instead of null, so readers
			// can always use price.
			price = config.CheckKey("price") ? new PriceDef(config.GetNode("price")) : PriceDef.NewNone();

            levels = config.GetArray("levels", c => new LevelDef(c));
        }
    }
}
