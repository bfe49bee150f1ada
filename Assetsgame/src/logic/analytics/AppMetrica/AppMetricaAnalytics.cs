/*
 * Sends game analytics to AppMetrica by overriding the BaseAnalytics Report overloads and turning
 * their arguments into the Dictionary<string, object> payload that ReportEvent takes. AnalyticArg
 * overloads put each arg in as a flat name-to-value entry. Overloads that take several string keys
 * nest one single-entry dictionary per key. Public string and int variants box their last value to
 * object and forward to private overloads, so each nesting depth is built in one place.
 */
using System.Collections.Generic;

namespace Assets.game.logic.analytics.AppMetrica
{
    public sealed class AppMetricaAnalytics : BaseAnalytics
    {
        public AppMetricaAnalytics()
        {
        }

        protected override void Report(string evt)
        {
            global::AppMetrica.Instance.ReportEvent(evt);
        }

        protected override void Report(string evt, AnalyticArg arg1, AnalyticArg arg2)
        {
            global::AppMetrica.Instance.ReportEvent(evt, ArgPair2(arg1, arg2));
        }

        protected override void Report(string evt, AnalyticArg arg1, AnalyticArg arg2, AnalyticArg arg3)
        {
            global::AppMetrica.Instance.ReportEvent(evt, ArgPair3(arg1, arg2, arg3));
        }

        /// <summary>
        /// Builds {p1: p2}; the public string and int overrides both end up here after boxing.
        /// </summary>
        private void Report(string evt, string p1, object p2)
        {
            global::AppMetrica.Instance.ReportEvent(evt, Pair(p1, p2));
        }
        
        protected override void Report(string evt, string p1, string p2)
        {
            Report(evt, p1, (object)p2);
        }

        protected override void Report(string evt, string p1, int p2)
        {
            Report(evt, p1, (object)p2);
        }

        /// <summary>
        /// Nests one level per extra key, so Report("e","shop","sword",3) sends {"shop": {"sword":
        /// 3}}.
        /// </summary>
        private void Report(string evt, string p1, string p2, object p3)
        {
            global::AppMetrica.Instance.ReportEvent(evt, Pair(p1, Pair(p2, p3)));
        }

        protected override void Report(string evt, string p1, string p2, string p3)
        {
            Report(evt, p1, p2, (object)p3);
        }

        protected override void Report(string evt, string p1, string p2, int p3)
        {
            Report(evt, p1, p2, (object)p3);
        }

        /// <summary>
        /// The innermost entry comes from the arg, so p1="a", p2="b" and an arg named c holding 5
        /// give {"a": {"b": {"c": 5}}}.
        /// </summary>
        protected override void Report(string evt, string p1, string p2, AnalyticArg arg1)
        {
            global::AppMetrica.Instance.ReportEvent(evt, Pair(p1, Pair(p2, ArgPair(arg1))));
        }

        /// <summary>
        /// Three keys give three levels of nesting: {p1: {p2: {p3: p4}}}.
        /// </summary>
        private void Report(string evt, string p1, string p2, string p3, object p4)
        {
            global::AppMetrica.Instance.ReportEvent(evt, Pair(p1, Pair(p2, Pair(p3, p4))));
        }

        protected override void Report(string evt, string p1, string p2, string p3, string p4)
        {
            Report(evt, p1, p2, p3, (object)p4);
        }

        protected override void Report(string evt, string p1, string p2, string p3, int p4)
        {
            Report(evt, p1, p2, p3, (object)p4);
        }

        private Dictionary<string, object> Pair(string key, object value)
        {
            var result = new Dictionary<string, object>();
            result.Add(key, value);
            return result;
        }

        private Dictionary<string, object> ArgPair(AnalyticArg arg)
        {
            var result = new Dictionary<string, object>();
            result.Add(arg.name, arg.GetValue());
            return result;
        }

        /// <summary>
        /// Dictionary.Add throws ArgumentException when two args share a name and
        /// ArgumentNullException when a name is null, so the args passed here need distinct,
        /// non-null names.
        /// </summary>
        private Dictionary<string, object> ArgPair2(AnalyticArg arg1, AnalyticArg arg2)
        {
            var result = new Dictionary<string, object>();
            result.Add(arg1.name, arg1.GetValue());
            result.Add(arg2.name, arg2.GetValue());
            return result;
        }

        private Dictionary<string, object> ArgPair3(AnalyticArg arg1, AnalyticArg arg2, AnalyticArg arg3)
        {
            var result = new Dictionary<string, object>();
            result.Add(arg1.name, arg1.GetValue());
            result.Add(arg2.name, arg2.GetValue());
            result.Add(arg3.name, arg3.GetValue());
            return result;
        }
    }

}
