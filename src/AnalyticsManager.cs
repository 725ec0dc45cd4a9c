/*
 * Sends analytics events: Start logs one Firebase event, and CustomEvent forwards a single named
 * integer parameter to Unity Analytics.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

using Firebase.Analytics;

public class AnalyticsManager : Singleton<AnalyticsManager>
{
    // Start is called before the first frame update
    void Start()
    {
        OnEventString_Firebase("AppStart");
    }
    public void CustomEvent(string tCustomEventName, string tParameterName, int tParameterValue = 0)
    {
        Analytics.CustomEvent(tCustomEventName, new Dictionary<string, object>
        {
            { tParameterName, tParameterValue }
        });
    }

    public void OnEventString_Firebase(string tString)
    {
        // Every call logs the same Firebase event name, with the given text as its EventName
        // parameter.
        FirebaseAnalytics.LogEvent("progress", "EventName", tString);
    }
}
