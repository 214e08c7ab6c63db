// Stands in for the Google Play Game Services plugin: a local player signs in, the achievements it
// is given are kept, and showing them prints them to the log.
using System.Collections.Generic;
using UnityEngine;

public static class PlayGameServices
{
	static bool conectado;
	internal static Dictionary<string, int> logros = new Dictionary<string, int>();

	public static void init(string clientId, bool requestAppStateScope, bool fetchMetadataAfterAuthentication, bool pauseUnityWhileShowingFullScreenViews) { }
	public static void authenticate() { conectado = true; }
	public static bool isSignedIn() { return conectado; }
	public static void signOut() { conectado = false; }

	// A value of -1 marks an unlocked achievement; others count increments.
	public static void unlockAchievement(string achievementId, bool showsCompletionNotification) { logros[achievementId] = -1; }
	public static void incrementAchievement(string achievementId, int numSteps)
	{
		int n;
		logros.TryGetValue(achievementId, out n);
		if (n >= 0) logros[achievementId] = n + numSteps;
	}

	public static void showAchievements()
	{
		Debug.Log("Achievements: " + logros.Count);
		foreach (KeyValuePair<string, int> l in logros) Debug.Log(l.Key + (l.Value < 0 ? " unlocked" : " " + l.Value + " steps"));
	}
	public static void showLeaderboards() { Debug.Log("Leaderboards: no scores"); }
}
