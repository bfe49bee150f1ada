using Assets.game.model.shared.award;
using OEPFramework;

namespace Assets.game.model.starterpack {
    public class StarterpackItemDef {
        public bool enabled;
        public int intervalMinutes;
        public int intervalActiveMinutes;
        public string price;
        public AwardDef[] awards;

        /// <summary>
        /// The offer repeats every intervalMinutes and is on sale for the first
        /// intervalActiveMinutes of each cycle.
        /// </summary>
        public StarterpackItemDef (RawNode config) {
            enabled = config.GetBool("enabled");
            intervalMinutes = config.GetInt("interval_minutes");
            intervalActiveMinutes = config.GetInt("interval_active_minutes");
            price = config.GetString("price", string.Empty);
            awards = config.GetArray("awards", c => new AwardDef(c));
        }
    }
}
