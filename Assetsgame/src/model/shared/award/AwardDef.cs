/*
 * Describes one award, either a currency amount or an item key. Awards are built from config or by
 * the factory methods. Value equality lets awards be compared and deduplicated.
 */
using OEPFramework;

namespace Assets.game.model.shared.award {
    /// <summary>
    /// Equal when type, amount and key match, so a backpack's Union keeps one of each award.
    /// </summary>
    public class AwardDef {
        public AwardType type;
        public int amount;
        public string awardKey;

        /// <summary>
        /// This constructor is reached only through the factory methods and the config constructor.
        /// </summary>
        private AwardDef (AwardType type, int amount, string awardKey) {
            this.type = type;
            this.amount = amount;
            this.awardKey = awardKey;
        }

        /// <summary>
        /// Currencies give an amount, items a key: {"type":"gold","amount":100} or
        /// {"type":"knife","key":"knife_1"}.
        /// </summary>
        public AwardDef (RawNode config)
            : this(AwardUtils.GetAwardType(config.GetString("type")), config.GetInt("amount"), config.GetString("key")) {
        }

        /// <summary>
        /// Currency awards keep a null key, and the item awards below keep an amount of 0, so two
        /// knife awards are equal exactly when their keys match.
        /// </summary>
        public static AwardDef NewGoldAward (int amount) {
            return new AwardDef(AwardType.Gold, amount, null);
        }

        public static AwardDef NewTicketAward (int amount) {
            return new AwardDef(AwardType.Ticket, amount, null);
        }

        public static AwardDef NewKnifeAward (string key) {
            return new AwardDef(AwardType.Knife, 0, key);
        }

        public static AwardDef NewCharacterAward (string key) {
            return new AwardDef(AwardType.Character, 0, key);
        }

        public static AwardDef NewBoxAward (string key) {
            return new AwardDef(AwardType.Box, 0, key);
        }

        public override bool Equals (object obj) {
            var other = obj as AwardDef;
            return other != null && other.type == type && other.amount == amount && other.awardKey == awardKey;
        }

        public override int GetHashCode () {
            // Combines the same three fields Equals compares, so equal awards get equal hashes; a
            // null key hashes as the empty string.
            return (int)type ^ amount ^ (awardKey ?? string.Empty).GetHashCode();
        }

        public override string ToString () {
            // A knife award prints its type key followed by its item key; a gold award of 100
            // prints its type key followed by 100.
            return AwardUtils.GetAwardTypeKey(type) + " " + (awardKey ?? amount.ToString());
        }
    }
}
