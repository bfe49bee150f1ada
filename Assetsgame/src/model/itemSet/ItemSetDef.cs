/*
 * Collection set definition: a key supplied by the caller, a display name and preview, the member
 * items and the reward for completing the set.
 */
using Assets.game.model.shared.award;
using OEPFramework;

namespace Assets.game.model.itemSet {
    public class ItemSetDef {

		public string			key;
		public string			name;
		public string			preview;
		public ItemSetTypeDef[]	items;
		public AwardDef			reward;

		/// <summary>
		/// The parameterless constructor leaves every field null.
		/// </summary>
		public ItemSetDef () {

		}

		public ItemSetDef (string key, RawNode config) {
            this.key = key;
            name = config.GetString("name", string.Empty);
			preview = config.GetString("preview", string.Empty);
            items = config.GetArray("set", raw => new ItemSetTypeDef(raw));
            reward = new AwardDef(config.GetNode("award"));
        }
    }
}
