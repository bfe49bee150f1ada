/*
 * Two-way mapping between PriceType values and their config keys, including none and ads.
 */
using System;

namespace Assets.game.model.shared.price {
    public static class PriceUtils {
        public static PriceType GetPriceType (string key) {
            switch (key) {
				// Matching is exact and case-sensitive.
				case "none": return PriceType.None;
                case "real": return PriceType.Real;
                case "gold": return PriceType.Gold;
                case "ticket": return PriceType.Ticket;
				case "ads": return PriceType.Ads;

				// The exception names only the parameter, not the rejected key.
				default: throw new ArgumentOutOfRangeException("key");
            }
        }

        public static string GetPriceTypeKey (PriceType type) {
            switch (type) {
				case PriceType.None: return "none";
                case PriceType.Real: return "real";
                case PriceType.Gold: return "gold";
                case PriceType.Ticket: return "ticket";
				case PriceType.Ads: return "ads";

				default: throw new ArgumentOutOfRangeException("type");
            }
        }
    }
}
