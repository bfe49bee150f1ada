/*
 * Indexes the starterpack items by their key.
 */
using System.Collections.Generic;
using System.Linq;
using OEPFramework;

namespace Assets.game.model.starterpack {
    public class StarterpackDef {
        public Dictionary<string, StarterpackItemDef> items;

        /// <summary>
        /// Items are listed with their key: {"items":[{"key":"starterpack", ...}]}.
        /// </summary>
        public StarterpackDef (RawNode config) {
            // GetArray with the identity function yields the raw nodes. ToDictionary throws
            // ArgumentException on a duplicate key.
            items = config.GetArray("items", c => c).ToDictionary(c => c.GetString("key"), c => new StarterpackItemDef(c));
        }
    }
}
