// Part of the engine stand-in (UnityEngine): UnityEngine.Analytics — Analytics, the engine's analytics service.
// The stand-in sends nothing: analytics are off, as in a player built without the service.
using System.Collections.Generic;

namespace UnityEngine.Analytics
{
	/// <summary>The answer to an analytics call.</summary>
	public enum AnalyticsResult
	{
		Ok = 0,
		NotInitialized = 1,
		AnalyticsDisabled = 2,
		TooManyItems = 3,
		SizeLimitReached = 4,
		TooManyRequests = 5,
		InvalidData = 6,
		UnsupportedPlatform = 7
	}

	/// <summary>
	/// Custom analytics events; with the service off, each call sends nothing and says so.
	/// </summary>
	public static class Analytics
	{
		public static AnalyticsResult CustomEvent(string customEventName)
		{
			return AnalyticsResult.AnalyticsDisabled;
		}

		public static AnalyticsResult CustomEvent(string customEventName, Vector3 position)
		{
			return AnalyticsResult.AnalyticsDisabled;
		}

		public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
		{
			return AnalyticsResult.AnalyticsDisabled;
		}
	}
}
