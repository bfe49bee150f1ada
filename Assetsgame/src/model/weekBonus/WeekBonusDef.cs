/*
 * Reads the week bonus timing, its per-day awards and each day's display type.
 */
using System;
using Assets.game.model.shared.award;
using OEPFramework;

namespace Assets.game.model.weekBonus {
    public class WeekBonusDef {
        public TimeSpan firstInterval;
        public TimeSpan interval;
        public AwardDef[] awards;
        public string[] types;

        /// <summary>
        /// One entry per day: {"type":"currency","award":{...}}; type says how the day is shown.
        /// </summary>
        public WeekBonusDef (RawNode config) {
            // The config gives minutes; for example, 1440 gives one day.
            firstInterval = TimeSpan.FromMinutes(config.GetInt("first_interval_minutes"));
            interval = TimeSpan.FromMinutes(config.GetInt("interval_minutes"));
            // Both arrays read the same days list, so awards[i] and types[i] belong to the same
            // day.
            awards = config.GetArray("days", c => new AwardDef(c.GetNode("award")));
            types = config.GetArray("days", c => c.GetString("type"));
        }
    }
}
