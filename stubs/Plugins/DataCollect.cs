// Stand-in for the analytics plugin: logs each event's name.
using UnityEngine;

public static class DataCollect
{
	public static void LogEvent(string eventName) { Debug.Log("DataCollect: " + eventName); }
}
