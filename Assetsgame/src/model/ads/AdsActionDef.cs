/*
 * Config record for one ad gate action, read from a RawNode. Which fields matter depends on type.
 */
using OEPFramework;
using UnityEngine;

namespace Assets.game.model.ads {
    public class AdsActionDef {

        public string name;
        public string type;
        public string comp; // aka comparation
        public string variable;
        /// <summary>
        /// Target for compare actions or the number of minutes for interval actions; 0 when absent.
        /// </summary>
        public int value;
        public string afterUse;
        public string afterView;
        /// <summary>
        /// Defaults to 1, so an interval allows a single use unless configured otherwise.
        /// </summary>
        public int countPerInterval;
        public string serializeAs;
        public float percent;

        public AdsActionDef (RawNode config) {
            name = config.GetString("name", string.Empty);
            type = config.GetString("type", string.Empty);
            comp = config.GetString("comp");
            variable = config.GetString("variable");
            value = config.GetInt("value", 0);
            afterUse = config.GetString("after_use");
            afterView = config.GetString("after_view");
            countPerInterval = config.GetInt("count_per_interval", 1);
            serializeAs = config.GetString("serialize_as");
            // Defaults to 0, which RouletteGoldFeePercentAction rejects when it is built.
            percent = config.GetFloat("percent", 0f);
        }
    }
}
