/*
 * Builds one AdsItemDef per ad placement from the parsed ads config.
 */
using OEPFramework;

namespace Assets.game.model.ads {
    /// <summary>
    /// The rules of each ad placement, under the placement's name.
    /// </summary>
    public class AdsDef {
        public AdsItemDef banner;
        public AdsItemDef gameInterstitial;
        public AdsItemDef cacheInterstitial;
        public AdsItemDef gameRewarded;
        public AdsItemDef gameReliveRewarded;
        public AdsItemDef gameCleaningRewarded;
        public AdsItemDef rouletteRewarded;
        public AdsItemDef collectionRewarded;
        public AdsItemDef dailybonusRewarded;

        public AdsDef (RawNode config) {
            // Each field reads the node of its snake_case name; for example, gameReliveRewarded
            // comes from "game_relive_rewarded". A new placement needs its own field read from its
            // own node.
            banner = new AdsItemDef(config.GetNode("banner"));
            gameInterstitial = new AdsItemDef(config.GetNode("game_interstitial"));
            cacheInterstitial = new AdsItemDef(config.GetNode("__cache__interstitial"));
            gameRewarded = new AdsItemDef(config.GetNode("game_rewarded"));
            gameReliveRewarded = new AdsItemDef(config.GetNode("game_relive_rewarded"));
            gameCleaningRewarded = new AdsItemDef(config.GetNode("game_cleaning_rewarded"));
            rouletteRewarded = new AdsItemDef(config.GetNode("roulette_rewarded"));
            collectionRewarded = new AdsItemDef(config.GetNode("collection_rewarded"));
            dailybonusRewarded = new AdsItemDef(config.GetNode("dailybonus_rewarded"));
        }
    }
}
