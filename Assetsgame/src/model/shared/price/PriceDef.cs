/*
 * A price as a type and an amount, read from config or made free.
 */
using OEPFramework;

namespace Assets.game.model.shared.price {
    public class PriceDef {
        public PriceType type;
        public int amount;

        /// <summary>
        /// Leaves type and amount at their default values; only NewNone uses it.
        /// </summary>
        private PriceDef () {
        }

        /// <summary>
        /// {"type":"gold","amount":500}
        /// </summary>
        public PriceDef (RawNode config) {
            type = PriceUtils.GetPriceType(config.GetString("type"));
            amount = config.GetInt("amount");
        }

        /// <summary>
        /// Free: type None, amount 0.
        /// </summary>
        public static PriceDef NewNone () {
            return new PriceDef();
        }
    }
}
