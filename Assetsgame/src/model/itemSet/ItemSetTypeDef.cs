/*
 * One member of a collection set, with its type string converted to an ItemSetType while the
 * config loads.
 */
using System;
using OEPFramework;

namespace Assets.game.model.itemSet {
    public class ItemSetTypeDef {
		public string		key;
		public ItemSetType	type;

		public ItemSetTypeDef (RawNode config) {
			key	 = config.GetString("key", string.Empty);
			type = StringToType(config.GetString("type", string.Empty));
		}
		
		private ItemSetType StringToType (string s) {
			switch (s) {
				case "knife": return ItemSetType.KNIFE;
				case "box": return ItemSetType.BOX;
				case "char": return ItemSetType.CHAR;
				// Any other value, including the empty default when type is missing, throws and
				// stops the set from loading.
				default: throw new ArgumentException("Тип " + s + " не потдерживается в сетах коллекций. Используйте только knife или box");
			}
		}
	}
}
