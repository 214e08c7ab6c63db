// Stands in for the Flurry analytics/ads plugin: it keeps the events it is given and sends nothing.
using System.Collections.Generic;

public static class FlurryAndroid
{
	internal static List<string> eventos = new List<string>();

	public static void onStartSession(string apiKey, bool initializeAds, bool enableTestAds) { }
	public static void logEvent(string eventName, bool isTimed) { eventos.Add(eventName); }
	public static void logEvent(string eventName, Dictionary<string, string> parameters)
	{
		foreach (KeyValuePair<string, string> p in parameters) eventName += " " + p.Key + "=" + p.Value;
		eventos.Add(eventName);
	}
	public static void endTimedEvent(string eventName) { }
	public static void removeAd(string adSpace) { }
}
