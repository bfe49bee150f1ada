/*
 * Two-way mapping between AwardType values and their config keys. The two switches have to list
 * the same pairs, and each throws ArgumentOutOfRangeException on a value it does not list.
 */
using System;
using Assets.game.model.roulette;

namespace Assets.game.model.shared.award {
    public static class AwardUtils {

        public static string GetAwardTypeKey (AwardType type) {
            switch (type) {
                case AwardType.Gold: return "gold";
                case AwardType.Ticket: return "ticket";
                case AwardType.Knife: return "knife";
                case AwardType.Character: return "character";
				case AwardType.Box: return "box";
				case AwardType.Level: return "level";
				default: throw new ArgumentOutOfRangeException("type", type.ToString());
            }
        }

        /// <summary>
        /// Keys are matched exactly and case-sensitively, so "Gold" throws.
        /// </summary>
        public static AwardType GetAwardType (string key) {
            switch (key) {
                case "gold": return AwardType.Gold;
                case "ticket": return AwardType.Ticket;
                case "knife": return AwardType.Knife;
                case "character": return AwardType.Character;
				case "box": return AwardType.Box;
				case "level": return AwardType.Level;
				default: throw new ArgumentOutOfRangeException("key", key);
            }
        }
    }
}
