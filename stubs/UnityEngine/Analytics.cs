// Stand-in for the Unity engine (UnityEngine.Analytics, RemoteSettings): events written as log lines; remote values set only by a host or a test.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        public static void SetUserId(string userId) { Host.Print("Analytics.SetUserId " + userId); }

        /// <summary>
        /// Unity's CustomEvent returns an AnalyticsResult; this one returns nothing and sends
        /// nothing.
        /// </summary>
        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            var data = eventData == null ? "" : string.Join(", ", eventData.Select(p => p.Key + "=" + p.Value));
            Host.Print("Analytics.CustomEvent " + customEventName + " {" + data + "}");
        }
    }
}

namespace UnityEngine
{
    public static class RemoteSettings
    {
        internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static void Set(string key, object value) { values[key] = value; }

        public static bool HasKey(string key) { return values.ContainsKey(key); }

        public static int GetInt(string key) { return values.TryGetValue(key, out var v) ? System.Convert.ToInt32(v) : 0; }

        public static float GetFloat(string key) { return values.TryGetValue(key, out var v) ? System.Convert.ToSingle(v) : 0f; }
    }
}
