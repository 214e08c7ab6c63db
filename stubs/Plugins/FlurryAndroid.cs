// Stands in for the Flurry analytics/ads plugin: it prints each event it is given to the log and sends nothing.
using System.Collections.Generic;
using UnityEngine;

public static class FlurryAndroid
{
	public static void onStartSession(string apiKey, bool initializeAds, bool enableTestAds) { }
	public static void logEvent(string eventName, bool isTimed) { Debug.Log("Event " + eventName); }
	public static void logEvent(string eventName, Dictionary<string, string> parameters)
	{
		foreach (KeyValuePair<string, string> p in parameters) eventName += " " + p.Key + "=" + p.Value;
		logEvent(eventName, false);
	}
	public static void endTimedEvent(string eventName) { }
	public static void removeAd(string adSpace) { }
}
