// Stand-in for Unity Analytics (UnityEngine.Analytics) and Firebase Analytics (Firebase.Analytics).
// Not those services: each event is printed with its parameters and sent nowhere.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            Debug.Log("[analytics] " + customEventName + " " + string.Join(", ", eventData.Select(tPair => tPair.Key + "=" + tPair.Value)));
        }
    }
}

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public static void LogEvent(string name, string parameterName, string parameterValue)
        {
            UnityEngine.Debug.Log("[firebase] " + name + " " + parameterName + "=" + parameterValue);
        }
    }
}
