// Stand-in for the AppMetrica SDK (no registry serves it): keeps every reported event for tests to read.
using System.Collections.Generic;

public class AppMetrica {
    public static readonly AppMetrica Instance = new AppMetrica();

    /// <summary>
    /// Reported events in order, with their parameters (null when sent without).
    /// </summary>
    public readonly List<KeyValuePair<string, Dictionary<string, object>>> events = new List<KeyValuePair<string, Dictionary<string, object>>>();

    public void ReportEvent(string message, Dictionary<string, object> parameters = null) {
        events.Add(new KeyValuePair<string, Dictionary<string, object>>(message, parameters));
    }
}
