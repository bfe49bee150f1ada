// Stand-in for the devtodev SDK (no registry serves it): keeps what was reported for tests to read.
using System.Collections.Generic;

namespace DevToDev {
    public enum AccrualType { Earned }

    public class CustomEventParams {
        /// <summary>
        /// A key added again keeps its last value.
        /// </summary>
        public readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public void AddParam(string key, object value) { values[key] = value; }
    }

    public static class Analytics {
        /// <summary>
        /// Custom events in order, with their parameters (null when sent without).
        /// </summary>
        public static readonly List<KeyValuePair<string, CustomEventParams>> events = new List<KeyValuePair<string, CustomEventParams>>();

        public static string ApplicationVersion { get; set; }

        /// <summary>
        /// Levels and currency accruals are not kept: nothing reads them.
        /// </summary>
        public static void CurrentLevel(int level) { }

        public static void CustomEvent(string eventName, CustomEventParams eventParams = null) {
            events.Add(new KeyValuePair<string, CustomEventParams>(eventName, eventParams));
        }

        public static void CurrencyAccrual(int amount, string currencyName, AccrualType accrualType) { }
    }
}
