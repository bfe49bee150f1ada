/*
 * Maps item rarities to and from their config strings.
 */
using System;

namespace Assets.game.model.item {
    public static class ItemUtils {
        /// <summary>
        /// Every ItemRarity value, in the order Enum.GetValues returns them, which is by underlying
        /// value.
        /// </summary>
        public static readonly ItemRarity[] AllItemRarities = (ItemRarity[])Enum.GetValues(typeof(ItemRarity));

        /// <summary>
        /// The inverse of GetRarityKey.
        /// </summary>
        public static ItemRarity GetRarity (string key) {
            // Matching is case-sensitive, so "Common" throws ArgumentOutOfRangeException.
            switch (key) {
                case "common": return ItemRarity.Common;
                case "rare": return ItemRarity.Rare;
                case "epic": return ItemRarity.Epic;
                default: throw new ArgumentOutOfRangeException("key", key);
            }
        }

        public static string GetRarityKey (ItemRarity rarity) {
            switch (rarity) {
                case ItemRarity.Common: return "common";
                case ItemRarity.Rare: return "rare";
                case ItemRarity.Epic: return "epic";
                default: throw new ArgumentOutOfRangeException("rarity", rarity.ToString());
            }
        }
    }
}
