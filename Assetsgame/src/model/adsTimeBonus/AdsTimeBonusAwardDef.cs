/*
 * Config for a timed ad bonus: an interval in minutes, a minimum award and a roulette percent,
 * read without defaults.
 */
using OEPFramework;
using UnityEngine;

namespace Assets.game.model.adsTimeBonus {
    public class AdsTimeBonusAwardDef {
        public int intervalMinutes;
        public int awardMin;
        public float awardRoulettePercent;

        public AdsTimeBonusAwardDef (RawNode config) {
            intervalMinutes = config.GetInt("interval_minutes");
            awardMin = config.GetInt("award_min");
            awardRoulettePercent = config.GetFloat("award_roulette_percent");
        }
    }
}
