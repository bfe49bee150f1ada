/*
 * Config for one ad placement: its gate actions, built in order as AdsActionDef, and an integer
 * award list.
 */
using OEPFramework;
using UnityEngine;

namespace Assets.game.model.ads {
    public class AdsItemDef {

        public AdsActionDef[] actions;
        public int[] award;
		
        public AdsItemDef (RawNode config) {
            award = config.GetIntArray("award");
            actions = config.GetArray<AdsActionDef>("actions", c => new AdsActionDef(c));
        }
    }
}
