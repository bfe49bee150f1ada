using OEPFramework;

namespace Assets.game.model.adsTimeBonus {
    /// <summary>
    /// firstAward applies until the first bonus is taken, defaultAward after that.
    /// </summary>
    public class AdsTimeBonusDef {
        public AdsTimeBonusAwardDef firstAward;
        public AdsTimeBonusAwardDef defaultAward;

        public AdsTimeBonusDef (RawNode config) {
            firstAward = new AdsTimeBonusAwardDef(config.GetNode("first"));
            defaultAward = new AdsTimeBonusAwardDef(config.GetNode("default"));
        }
    }
}
