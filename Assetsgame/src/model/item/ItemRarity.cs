/*
 * Item rarity tiers with fixed integer values 0 to 2, Common lowest.
 */
namespace Assets.game.model.item {
    public enum ItemRarity {
        Common = 0,
        Rare = 1,
        Epic = 2,
    }
}
