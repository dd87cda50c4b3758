/*
 * Thin static wrappers that forward a custom event name, optionally with a position or a
 * dictionary of parameters, to Unity's Analytics.CustomEvent.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

public static class AnalyticsDispatch 
{
    public static void SendEvent(string eventName)
    {
        Analytics.CustomEvent(eventName);
    }

    public static void SendEvent(string eventName, Vector3 position)
    {
        Analytics.CustomEvent(eventName, position);
    }

    public static void SendEvent(string eventName, Dictionary<string,object> eventData )
    {
        Analytics.CustomEvent(eventName, eventData);
    }
}
