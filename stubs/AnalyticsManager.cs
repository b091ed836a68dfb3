// Stands in for the analytics service: events are only logged.
using UnityEngine;

public static class AnalyticsManager
{
	public static void LogEvent(string category, string action, string label, int value = -1)
	{
		Debug.Log("AnalyticsManager.LogEvent " + category + " / " + action + " / " + label + " / " + value);
	}
}
