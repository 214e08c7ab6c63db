/*
 * Waits timeScene seconds, starts the billing, analytics and Play Games services, replays stored
 * career medals as Flurry events, then loads the scene named by nameScene4G. Awake schedules
 * LoadLevel. LoadLevel reads each mode's unlocked level count, asks GetMedalFromLevel for each
 * level's stored medal, and passes nonzero medals to SendFlurryEventWithParams. Mode indexes 0, 1
 * and 2 must mean the same career mode in all three methods.
 */
using UnityEngine;
using System.Collections.Generic;

public class LoadMainMenu : MonoBehaviour {
	public string nameScene4G;
	public float timeScene;

	private void Awake() 
    {
		// Invoke counts scaled time, so a timeScale left at 0 by an earlier scene would keep
		// LoadLevel from ever running.
		Time.timeScale = 1.0f;
		Invoke("LoadLevel", timeScene);
	}
	
	// Update is called once per frame
	void Update () {
	}

    private void LoadLevel()
    {            
        GoogleIAB.init("YOUR_GOOGLE_PLAY_PUBLIC_KEY");

        FlurryAndroid.onStartSession("YOUR_FLURRY_API_KEY", false, false);
        PlayGameServices.init("loquesea", true, true, true);
        PlayGameServices.authenticate();
        int medalIndex;
        int flurryUpdated = GameSettings.FlurryUpdated;
        // The replay runs while FlurryUpdated is 1 or less and stores 2 afterward, so later
        // launches skip it unless the stored value falls back.
        if (flurryUpdated <= 1)
        {
            int[] unlokedCarrerLevels = new int[] { GameSettings.GetUnlokedCarrerLevel(),GameSettings.GetUnlokedCarrerSeptiembreLevel(),
            GameSettings.GetUnlokedCarrerZombieLevel()};

            for (int i = 0; i < unlokedCarrerLevels.Length; i++) {
                // Levels are 1-based: an unlocked count of 3 checks levels 1, 2 and 3, and a count
                // of 0 sends nothing for that mode.
                for (int j = 1; j <= unlokedCarrerLevels[i]; j++) {
                    medalIndex = GetMedalFromLevel(j, i);
				    if (medalIndex > 0)
				    {
                        SendFlurryEventWithParams(j, medalIndex, i);
				    }
                }
            }
            GameSettings.FlurryUpdated = 2;
        }
        Application.LoadLevel(nameScene4G);
    }
    private int GetMedalFromLevel(int levelIndex, int mode)
    {
        switch (mode)
        {
            case 0:
                // PlayerPrefs.GetInt gives 0 for a key never written, such as "MedalCareer4", so
                // that level sends no event.
                return PlayerPrefs.GetInt("MedalCareer" + levelIndex);
            case 1:
                return PlayerPrefs.GetInt("MedalCareerSeptiembre" + levelIndex);
            case 2:
                return PlayerPrefs.GetInt("MedalCareerZombie" + levelIndex);
        }
        // An unknown mode also gives 0, which the caller treats as no medal.
        return 0;
    }
    private void SendFlurryEventWithParams(int curLvl, int medalIndex, int mode)
    {
        string medalName = "";
        if (medalIndex == 1)
        {
            medalName = "Oro";
        }
        else if (medalIndex == 2)
        {
            medalName = "Plata";
        }
        else//no puede ser 0
        {
            medalName = "Bronce";
        }
        Dictionary<string, string> flurryDictionary = new Dictionary<string, string>();
        // Levels up to 9 get a leading zero: medal 2 on level 7 gives "Plata_07", and on level 12
        // it gives "Plata_12".
        if (curLvl <= 9)
        {
            flurryDictionary.Add("Medalla_Nivel", medalName + "_0" + curLvl.ToString());
        }
        else
        {
            flurryDictionary.Add("Medalla_Nivel", medalName + "_" + curLvl.ToString());
        }

        switch (mode)
        {
            case 0:
                FlurryAndroid.logEvent("PreviousToFlurryLevelClearedClasico", flurryDictionary);
                break;
            case 1:
                FlurryAndroid.logEvent("PreviousToFlurryLevelClearedSeptiembre", flurryDictionary);
                break;
            case 2:
                FlurryAndroid.logEvent("PreviousToFlurryLevelClearedZombie", flurryDictionary);
                break;
        }
    }
}
