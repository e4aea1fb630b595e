// Stand-in for the analytics add-on (Flurry), not a rebuild: no data leaves this machine. Flurry keeps
// the keys that its session started with, its log level and each event with its parameters, readable,
// and logs them.
using System.Collections.Generic;
using UnityEngine;

namespace Analytics
{
    public enum LogLevel { All }

    public interface IAnalytics
    {
        void SetLogLevel(LogLevel level);
        void StartSession(string iosApiKey, string androidApiKey);
        void LogEvent(string eventName);
        void LogEvent(string eventName, Dictionary<string, string> parameters);
    }

    /// <summary>The one object holding T: found in the scene, or made.</summary>
    public class MonoSingleton<T> : MonoBehaviour where T : MonoBehaviour, new()
    {
        private static T instance;

        public static T Instance => instance ? instance
            : instance = Scene.FindObjectOfType<T>() ?? new GameObject(typeof(T).Name).AddComponent<T>();
    }

    public class Flurry : MonoSingleton<Flurry>, IAnalytics
    {
        public LogLevel? logLevel;
        public string iosApiKey, androidApiKey;
        public readonly List<KeyValuePair<string, Dictionary<string, string>>> events = new List<KeyValuePair<string, Dictionary<string, string>>>();

        public void SetLogLevel(LogLevel level) { logLevel = level; }

        public void StartSession(string iosApiKey, string androidApiKey)
        {
            this.iosApiKey = iosApiKey;
            this.androidApiKey = androidApiKey;
            Debug.Log("Analytics session started");
        }

        public void LogEvent(string eventName) => LogEvent(eventName, null);

        public void LogEvent(string eventName, Dictionary<string, string> parameters)
        {
            events.Add(new KeyValuePair<string, Dictionary<string, string>>(eventName, parameters));
            Debug.Log("Analytics event " + eventName + (parameters == null ? "" : " " + string.Join(", ", parameters)));
        }
    }
}
