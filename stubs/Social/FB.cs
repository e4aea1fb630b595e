// Stand-in for the social add-on (Facebook), not a rebuild: there is no service here. It is initialized
// only by Init(), which nothing in the game calls; the app events that it takes stay readable.
using System.Collections.Generic;

public static class FB
{
    public static bool IsInitialized { get; private set; }

    public static void Init() { IsInitialized = true; }

    public static class AppEvents
    {
        public static readonly List<KeyValuePair<string, Dictionary<string, object>>> logged = new List<KeyValuePair<string, Dictionary<string, object>>>();

        public static void LogEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null) =>
            logged.Add(new KeyValuePair<string, Dictionary<string, object>>(logEvent, parameters));
    }
}
