/*
 * Six award kinds, from currencies to unlockable items and levels; Gold is zero.
 */
namespace Assets.game.model.shared.award {
    public enum AwardType {
        Gold,
        Ticket,
        Knife,
        Character,
        Box,
        Level,
    }
}
