/*
 * Stores the game's settings and progress in Unity's PlayerPrefs through static properties that
 * each read or write one key, so nothing is held in memory and every value survives between
 * sessions. The career modes (classic, Septiembre, Zombie, Summer) and time attack keep per-level
 * records under keys built by appending that mode's current level number. The matching
 * Current...Level property must therefore be set before a level's records are read or written.
 * Each record setter keeps a best value (highest score and orders, lowest nonzero time and medal)
 * and also copies the latest value into a paired Aux key. Unlock methods move a mode's highest
 * unlocked level forward one step at a time, and ResetAll wipes every key.
 */
using UnityEngine;
using System;

/// <summary>
/// All members are static and the class declares no instance fields, so instances carry no state
/// and every value lives in PlayerPrefs.
/// </summary>
public class GameSettings {

    /// <summary>
    /// Key fragments: CAREER + LEVEL spells "carrer_level" and TIMEATTACK + LEVEL spells
    /// "timeattack_level", the keys read by CurrentCareerLevel and CurrentTimeAttackLevel.
    /// </summary>
    private const string ARCADE = "arcade_";
    private const string CAREER = "carrer_";
    private const string TIMEATTACK = "timeattack_";
    private const string LEVEL = "level";

    private const string UNLOCKED = "_unlocked_";
    private const string INGREDIENT = "ingrediente_";


    /// <summary>
    /// Name of the scene that NextScene will load.
    /// </summary>
    public static string LoadedLevel
    {
        get
        {
            // Before anything is stored, GetString returns an empty string.
            return PlayerPrefs.GetString("nextLevel");
        }
        set
        {
            // Assigning an empty string stores the name of the scene loaded now, so NextScene
            // would load that same scene again.
            PlayerPrefs.SetString("nextLevel", value == string.Empty ? Application.loadedLevelName : value);
        }
    }

    public static void NextScene()
    {
        // Loads whatever scene name LoadedLevel holds at the moment of the call, so LoadedLevel
        // has to be set first.
        Application.LoadLevel(LoadedLevel);
    }

    /// <summary>
    /// Formats a duration in seconds as minutes:seconds:milliseconds; for example 75.25 becomes 1
    /// min 15 s 250 ms, giving "01:15:250". Only the Minutes component is used, so 3725 seconds (1
    /// h 2 min 5 s) prints as "02:05:000".
    /// </summary>
    public static string GameTimeString(float time)
	{
        TimeSpan ts = TimeSpan.FromSeconds(time);
        // Milliseconds is padded to three digits, so 7 ms prints as "007".
        return string.Format("{0:00}:{1:00}:{2}", ts.Minutes, ts.Seconds, ts.Milliseconds.ToString("000").Substring(0,3));
    }

    public static bool IsSoundAmbient
    {
        get
        {
           // Only a stored "no" reads as false; a missing key reads as an empty string, so ambient
           // sound defaults to on.
           return (PlayerPrefs.GetString("SoundAmbient") == "no") ? false : true;           
        }
        set
        {
            // The flag is stored as the strings "yes" and "no" rather than as an int.
            if (value)
            {
                PlayerPrefs.SetString("SoundAmbient", "yes");
            }
            else
            {
                 PlayerPrefs.SetString("SoundAmbient", "no");
            }
               
        }
    }

    public static bool IsSoundFX
    {
        get
        {
            // Same rule as IsSoundAmbient: effects are on unless "no" was stored.
            return (PlayerPrefs.GetString("SoundFX") == "no") ? false : true;
        }
        set
        {
            if (value)
            {
                 PlayerPrefs.SetString("SoundFX", "yes");
            }
            else
            {
                 PlayerPrefs.SetString("SoundFX", "no");
            }             
        }
    }

    /// <summary>
    /// Best arcade score. A missing key reads as 0.
    /// </summary>
    public static float ScoreArcade
    {
        get { return PlayerPrefs.GetFloat("ScoreArcade"); }
        set 
        {
            // The new value is compared with the stored best, so only a higher score replaces it;
            // with nothing stored, any positive score is saved.
            if (ScoreArcade < value)
            {
                PlayerPrefs.SetFloat("ScoreArcade", value);
            }

            // The Aux key always receives the latest value. For example, with a best of 500 and a
            // new run of 300, ScoreArcade stays 500 and ScoreArcadeAux becomes 300.
            ScoreArcadeAux = value;
        }
    }

    /// <summary>
    /// Score of the most recent arcade run, written unconditionally by the ScoreArcade setter.
    /// </summary>
    public static float ScoreArcadeAux
    {
        get { return PlayerPrefs.GetFloat("ScoreArcadeAux"); }
        set
        {
            PlayerPrefs.SetFloat("ScoreArcadeAux", value);           
        }
    }

    /// <summary>
    /// Best arcade order count, with the same rule as ScoreArcade: only a larger value is stored,
    /// and the latest value always goes to OrdersArcadeAux.
    /// </summary>
    public static int OrdersArcade
    {
        get { return PlayerPrefs.GetInt("OrdersArcade"); }
        set 
        {
            if (OrdersArcade < value)
            {
                PlayerPrefs.SetInt("OrdersArcade", value);
            }
            OrdersArcadeAux = value;
        }
    }

    public static int OrdersArcadeAux
    {
        get { return PlayerPrefs.GetInt("OrdersArcadeAux"); }
        set
        {            
            PlayerPrefs.SetInt("OrdersArcadeAux", value);
        }
    }

    public static bool IsFirsGame
    {
        // Reads true while the key is unset (0).
        get { return ((PlayerPrefs.GetInt("ISFirstGame") == 0)? true : false); }
        // Every assignment stores 1 whatever value is given, so after the first set the getter
        // returns false until ResetAll.
        set { PlayerPrefs.SetInt("ISFirstGame", 1); }
    }

    /// <summary>
    /// Medal for the current classic career level, keyed as "MedalCareer" plus CurrentCareerLevel.
    /// The level is read again on every access, so changing the level switches which record is
    /// seen.
    /// </summary>
    public static int MedalCareer 
    { 
        get { return PlayerPrefs.GetInt("MedalCareer" + CurrentCareerLevel); }
        set 
        {
            // A lower medal number replaces the stored one, and a stored 0 counts as no record.
            // For example, with 2 stored, a new 3 leaves 2 and a new 1 stores 1.
            if ((value < MedalCareer) || (MedalCareer == 0))
            {
                // Negative values are clamped to 0, which the next comparison treats as no record
                // again.
                PlayerPrefs.SetInt("MedalCareer" + CurrentCareerLevel, Mathf.Max(value, 0));
            }
            // The latest medal always goes to the Aux key, even when the stored best is kept.
            MedalCareerAux = value;
        }
    }

    public static int MedalCareerAux
    {
        get { return PlayerPrefs.GetInt("MedalCareerAux" + CurrentCareerLevel); }
        set
        {
            // Clamped to 0 like the main medal key, so the Aux value is never negative.
            PlayerPrefs.SetInt("MedalCareerAux" + CurrentCareerLevel, Mathf.Max(value, 0)); 
        }
    }

    /// <summary>
    /// Best score for the current career level; for example, at level 4 the key is "ScoreCareer4".
    /// Only a higher score is stored, and the latest value always goes to ScoreCareerAux.
    /// </summary>
    public static float ScoreCareer
    {
        get { return PlayerPrefs.GetFloat("ScoreCareer" + CurrentCareerLevel); }
        set 
        {
            if (ScoreCareer < value)
            {
                PlayerPrefs.SetFloat("ScoreCareer" + CurrentCareerLevel, value);
            }
            ScoreCareerAux = value;
        }
    }

    public static float ScoreCareerAux
    {
        get { return PlayerPrefs.GetFloat("ScoreCareerAux" + CurrentCareerLevel); }
        set
        {
            PlayerPrefs.SetFloat("ScoreCareerAux" + CurrentCareerLevel, value);
        }
    }

    /// <summary>
    /// Best order value for the current career level, stored as a float under "OrderCareer" plus
    /// the level, with the same higher-wins rule.
    /// </summary>
    public static float OrderCareer
    {
        get { return PlayerPrefs.GetFloat("OrderCareer" + CurrentCareerLevel); }
        set 
        {
            if (OrderCareer < value)
            {
                PlayerPrefs.SetFloat("OrderCareer" + CurrentCareerLevel, value);
            }
            OrderCareerAux = value;
        }
    }

    public static float OrderCareerAux
    {
        get { return PlayerPrefs.GetFloat("OrderCareerAux" + CurrentCareerLevel); }
        set
        {
            PlayerPrefs.SetFloat("OrderCareerAux" + CurrentCareerLevel, value); 
        }
    }

    /// <summary>
    /// Best completion time for the current career level, where a lower time is better.
    /// </summary>
    public static float GameTimeCareer
    {
        get { return PlayerPrefs.GetFloat("TimeCareer" + CurrentCareerLevel); }
        set 
        {
            // A stored 0 means no time yet. For example, with 0 stored a run of 42.5 is saved;
            // with 42.5 stored a run of 50 is not, but GameTimeCareerAux still becomes 50.
            if ((GameTimeCareer > value) || (GameTimeCareer == 0))
            {
                PlayerPrefs.SetFloat("TimeCareer" + CurrentCareerLevel, value);
            }
            GameTimeCareerAux = value;
        }
    }


    public static float GameTimeCareerAux
    {
        get { return PlayerPrefs.GetFloat("TimeCareerAux" + CurrentCareerLevel); }
        set
        {
            PlayerPrefs.SetFloat("TimeCareerAux" + CurrentCareerLevel, value); 
        }
    }

    /// <summary>
    /// Level number that every per-level career key above appends.
    /// </summary>
    public static int CurrentCareerLevel
    {
        // Returns 0 until first set, so records written before that land under keys ending in 0.
        get { return PlayerPrefs.GetInt("carrer_level"); }
        // Values below 1 are raised to 1, so assigned career levels start at 1.
        set { PlayerPrefs.SetInt("carrer_level", Mathf.Max(value, 1)); }
    }

    /// <summary>
    /// Highest unlocked classic career level; 0 means nothing has been recorded.
    /// </summary>
    public static int GetUnlokedCarrerLevel()
    {
        return PlayerPrefs.GetInt("UnlokedCarrerLevel");
    }
    /// <summary>
    /// Meant to be called after a career level is completed, with CurrentCareerLevel still set to
    /// that level.
    /// </summary>
    public static void SetUnlokedCarrerLevel()
    {  
        // Unlocking advances only when the current level is the highest one unlocked, so replaying
        // an earlier level changes nothing. For example, current 5 with 5 unlocked gives 6, and
        // current 30 stays capped at 30.
        if (CurrentCareerLevel == GetUnlokedCarrerLevel())
        {
            PlayerPrefs.SetInt("UnlokedCarrerLevel", Mathf.Min(CurrentCareerLevel + 1, 30));
        }
        else if (GetUnlokedCarrerLevel() == 0)
        {
            PlayerPrefs.SetInt("UnlokedCarrerLevel", 1);
        }
    }

    /// <summary>
    /// This and the next two properties are plain int values read with a default of 0 and written
    /// unchanged, with no clamping.
    /// </summary>
    public static int FlurryUpdated
    {
        get { return PlayerPrefs.GetInt("FlurryUpdated", 0); }
        set { PlayerPrefs.SetInt("FlurryUpdated", value); }             
    }

    public static int DisplayAdds
    {
        get { return PlayerPrefs.GetInt("DisplayAdds", 0); }
        set { PlayerPrefs.SetInt("DisplayAdds", value); }
    }

    public static int PurchasedUnlockAll
    {
        get { return PlayerPrefs.GetInt("PurchasedUnlockAll", 0); }
        set { PlayerPrefs.SetInt("PurchasedUnlockAll", value); }
    }

    /// <summary>
    /// Selected career mode, raised to at least 1 on write and 0 before first set.
    /// </summary>
    public static int CurrentCareerTypeMode
    {
        get { return PlayerPrefs.GetInt("CarrerTypeMode"); }
        set { PlayerPrefs.SetInt("CarrerTypeMode", Mathf.Max(value, 1)); }
    }

    /// <summary>
    /// Highest unlocked career mode: 0 before any unlock, then 1, 2 or 3 through the three methods
    /// below.
    /// </summary>
    public static int GetUnlokedCarrerTypeMode()
    {
        return PlayerPrefs.GetInt("UnlokedCarrerTypeMode");
    }
    /// <summary>
    /// Each unlock method advances only from the value just before its own, so they must run in
    /// order: Septiembre (0 to 1), then Zombie (1 to 2), then Summer (2 to 3). A call out of order,
    /// or a repeated call, changes nothing.
    /// </summary>
    public static void SetUnlokedCarrerTypeModeSeptiembre()
    {
        if (GetUnlokedCarrerTypeMode() == 0)
        {
            PlayerPrefs.SetInt("UnlokedCarrerTypeMode", 1);
        }
    }

    public static void SetUnlokedCarrerTypeModeZombie()
    {
        if (GetUnlokedCarrerTypeMode() == 1)
        {
            PlayerPrefs.SetInt("UnlokedCarrerTypeMode", 2);
        }
    }

    public static void SetUnlokedCarrerTypeModeSummer()
    {
        if (GetUnlokedCarrerTypeMode() == 2)
        {
            PlayerPrefs.SetInt("UnlokedCarrerTypeMode", 3);
        }
    }

    //Season_September

    public static int MedalCareerSeptiembre
    {
        // Same medal rule as MedalCareer, but keyed by CurrentCareerSeptiembreLevel, for example
        // "MedalCareerSeptiembre3". The distinct prefix keeps this season's records apart from the
        // classic ones.
        get { return PlayerPrefs.GetInt("MedalCareerSeptiembre" + CurrentCareerSeptiembreLevel); }
        set
        {
            if ((value < MedalCareerSeptiembre) || (MedalCareerSeptiembre == 0))
            {
                PlayerPrefs.SetInt("MedalCareerSeptiembre" + CurrentCareerSeptiembreLevel, Mathf.Max(value, 0));
            }
            MedalCareerSeptiembreAux = value;
        }
    }

    public static int MedalCareerSeptiembreAux
    {
        get { return PlayerPrefs.GetInt("MedalCareerSeptiembreAux" + CurrentCareerSeptiembreLevel); }
        set
        {
            PlayerPrefs.SetInt("MedalCareerSeptiembreAux" + CurrentCareerSeptiembreLevel, Mathf.Max(value, 0));
        }
    }

    public static float ScoreCareerSeptiembre
    {
        // Higher score wins and the latest run goes to the Aux key, as with ScoreCareer.
        get { return PlayerPrefs.GetFloat("ScoreCareerSeptiembre" + CurrentCareerSeptiembreLevel); }
        set
        {
            if (ScoreCareerSeptiembre < value)
            {
                PlayerPrefs.SetFloat("ScoreCareerSeptiembre" + CurrentCareerSeptiembreLevel, value);
            }
            ScoreCareerSeptiembreAux = value;
        }
    }

    public static float ScoreCareerSeptiembreAux
    {
        get { return PlayerPrefs.GetFloat("ScoreCareerSeptiembreAux" + CurrentCareerSeptiembreLevel); }
        set
        {
            PlayerPrefs.SetFloat("ScoreCareerSeptiembreAux" + CurrentCareerSeptiembreLevel, value);
        }
    }

    public static float OrderCareerSeptiembre
    {
        get { return PlayerPrefs.GetFloat("OrderCareerSeptiembre" + CurrentCareerSeptiembreLevel); }
        set
        {
            if (OrderCareerSeptiembre < value)
            {
                PlayerPrefs.SetFloat("OrderCareerSeptiembre" + CurrentCareerSeptiembreLevel, value);
            }
            OrderCareerSeptiembreAux = value;
        }
    }

    public static float OrderCareerSeptiembreAux
    {
        get { return PlayerPrefs.GetFloat("OrderCareerSeptiembreAux" + CurrentCareerSeptiembreLevel); }
        set
        {
            PlayerPrefs.SetFloat("OrderCareerSeptiembreAux" + CurrentCareerSeptiembreLevel, value);
        }
    }

    /// <summary>
    /// Lower nonzero time wins; a stored 0 means no record yet.
    /// </summary>
    public static float GameTimeCareerSeptiembre
    {
        get { return PlayerPrefs.GetFloat("TimeCareerSeptiembre" + CurrentCareerSeptiembreLevel); }
        set
        {
            if ((GameTimeCareerSeptiembre > value) || (GameTimeCareerSeptiembre == 0))
            {
                PlayerPrefs.SetFloat("TimeCareerSeptiembre" + CurrentCareerSeptiembreLevel, value);
            }
            GameTimeCareerSeptiembreAux = value;
        }
    }


    public static float GameTimeCareerSeptiembreAux
    {
        get { return PlayerPrefs.GetFloat("TimeCareerSeptiembreAux" + CurrentCareerSeptiembreLevel); }
        set
        {
            PlayerPrefs.SetFloat("TimeCareerSeptiembreAux" + CurrentCareerSeptiembreLevel, value);
        }
    }

    /// <summary>
    /// Returns 0 until first set; writes are raised to at least 1.
    /// </summary>
    public static int CurrentCareerSeptiembreLevel
    {
        get { return PlayerPrefs.GetInt("LevelCareerSeptiembre"); }
        set { PlayerPrefs.SetInt("LevelCareerSeptiembre", Mathf.Max(value, 1)); }
    }

    public static int GetUnlokedCarrerSeptiembreLevel()
    {
        return PlayerPrefs.GetInt("UnlokedCarrerSeptiembreLevel");
    }
    /// <summary>
    /// Same advance-from-the-frontier rule as SetUnlokedCarrerLevel.
    /// </summary>
    public static void SetUnlokedCarrerSeptiembreLevel()
    {
        if (CurrentCareerSeptiembreLevel == GetUnlokedCarrerSeptiembreLevel())
        {
            // This season caps unlocking at 20 levels, while the other career modes cap at 30.
            PlayerPrefs.SetInt("UnlokedCarrerSeptiembreLevel", Mathf.Min(CurrentCareerSeptiembreLevel + 1, 20));
        }
        else if (GetUnlokedCarrerSeptiembreLevel() == 0)
        {
            PlayerPrefs.SetInt("UnlokedCarrerSeptiembreLevel", 1);
        }
    }


    //Season_Zombie

    public static int MedalCareerZombie
    {
        // Zombie season medal keyed by CurrentCareerZombieLevel, with the lower-wins and
        // 0-means-empty rule used by the other seasons.
        get { return PlayerPrefs.GetInt("MedalCareerZombie" + CurrentCareerZombieLevel); }
        set
        {
            if ((value < MedalCareerZombie) || (MedalCareerZombie == 0))
            {
                PlayerPrefs.SetInt("MedalCareerZombie" + CurrentCareerZombieLevel, Mathf.Max(value, 0));
            }
            MedalCareerZombieAux = value;
        }
    }

    public static int MedalCareerZombieAux
    {
        get { return PlayerPrefs.GetInt("MedalCareerZombieAux" + CurrentCareerZombieLevel); }
        set
        {
            PlayerPrefs.SetInt("MedalCareerZombieAux" + CurrentCareerZombieLevel, Mathf.Max(value, 0));
        }
    }

    public static float ScoreCareerZombie
    {
        // Higher score wins; ScoreCareerZombieAux always gets the latest value.
        get { return PlayerPrefs.GetFloat("ScoreCareerZombie" + CurrentCareerZombieLevel); }
        set
        {
            if (ScoreCareerZombie < value)
            {
                PlayerPrefs.SetFloat("ScoreCareerZombie" + CurrentCareerZombieLevel, value);
            }
            ScoreCareerZombieAux = value;
        }
    }

    public static float ScoreCareerZombieAux
    {
        get { return PlayerPrefs.GetFloat("ScoreCareerZombieAux" + CurrentCareerZombieLevel); }
        set
        {
            PlayerPrefs.SetFloat("ScoreCareerZombieAux" + CurrentCareerZombieLevel, value);
        }
    }

    public static float OrderCareerZombie
    {
        get { return PlayerPrefs.GetFloat("OrderCareerZombie" + CurrentCareerZombieLevel); }
        set
        {
            if (OrderCareerZombie < value)
            {
                PlayerPrefs.SetFloat("OrderCareerZombie" + CurrentCareerZombieLevel, value);
            }
            OrderCareerZombieAux = value;
        }
    }

    public static float OrderCareerZombieAux
    {
        get { return PlayerPrefs.GetFloat("OrderCareerZombieAux" + CurrentCareerZombieLevel); }
        set
        {
            PlayerPrefs.SetFloat("OrderCareerZombieAux" + CurrentCareerZombieLevel, value);
        }
    }

    /// <summary>
    /// Lower nonzero time wins for the current Zombie level.
    /// </summary>
    public static float GameTimeCareerZombie
    {
        get { return PlayerPrefs.GetFloat("TimeCareerZombie" + CurrentCareerZombieLevel); }
        set
        {
            if ((GameTimeCareerZombie > value) || (GameTimeCareerZombie == 0))
            {
                PlayerPrefs.SetFloat("TimeCareerZombie" + CurrentCareerZombieLevel, value);
            }
            GameTimeCareerZombieAux = value;
        }
    }


    public static float GameTimeCareerZombieAux
    {
        get { return PlayerPrefs.GetFloat("TimeCareerZombieAux" + CurrentCareerZombieLevel); }
        set
        {
            PlayerPrefs.SetFloat("TimeCareerZombieAux" + CurrentCareerZombieLevel, value);
        }
    }

    public static int CurrentCareerZombieLevel
    {
        // Returns 0 until first set; writes are raised to at least 1.
        get { return PlayerPrefs.GetInt("LevelCareerZombie"); }
        set { PlayerPrefs.SetInt("LevelCareerZombie", Mathf.Max(value, 1)); }
    }

    public static int GetUnlokedCarrerZombieLevel()
    {
        return PlayerPrefs.GetInt("UnlokedCarrerZombieLevel");
    }
    public static void SetUnlokedCarrerZombieLevel()
    {
        if (CurrentCareerZombieLevel == GetUnlokedCarrerZombieLevel())
        {
            // Advances only when the current Zombie level equals the unlocked one, capped at 30.
            PlayerPrefs.SetInt("UnlokedCarrerZombieLevel", Mathf.Min(CurrentCareerZombieLevel + 1, 30));
        }
        else if (GetUnlokedCarrerZombieLevel() == 0)
        {
            PlayerPrefs.SetInt("UnlokedCarrerZombieLevel", 1);
        }
    }


    //Season_Summer

    public static int MedalCareerSummer
    {
        // Summer season medal keyed by CurrentCareerSummerLevel, with the same rules as the other
        // seasons.
        get { return PlayerPrefs.GetInt("MedalCareerSummer" + CurrentCareerSummerLevel); }
        set
        {
            if ((value < MedalCareerSummer) || (MedalCareerSummer == 0))
            {
                PlayerPrefs.SetInt("MedalCareerSummer" + CurrentCareerSummerLevel, Mathf.Max(value, 0));
            }
            MedalCareerSummerAux = value;
        }
    }

    public static int MedalCareerSummerAux
    {
        get { return PlayerPrefs.GetInt("MedalCareerSummerAux" + CurrentCareerSummerLevel); }
        set
        {
            PlayerPrefs.SetInt("MedalCareerSummerAux" + CurrentCareerSummerLevel, Mathf.Max(value, 0));
        }
    }

    public static float ScoreCareerSummer
    {
        // Higher score wins; the Aux key always gets the latest value.
        get { return PlayerPrefs.GetFloat("ScoreCareerSummer" + CurrentCareerSummerLevel); }
        set
        {
            if (ScoreCareerSummer < value)
            {
                PlayerPrefs.SetFloat("ScoreCareerSummer" + CurrentCareerSummerLevel, value);
            }
            ScoreCareerSummerAux = value;
        }
    }

    public static float ScoreCareerSummerAux
    {
        get { return PlayerPrefs.GetFloat("ScoreCareerSummerAux" + CurrentCareerSummerLevel); }
        set
        {
            PlayerPrefs.SetFloat("ScoreCareerSummerAux" + CurrentCareerSummerLevel, value);
        }
    }

    public static float OrderCareerSummer
    {
        get { return PlayerPrefs.GetFloat("OrderCareerSummer" + CurrentCareerSummerLevel); }
        set
        {
            if (OrderCareerSummer < value)
            {
                PlayerPrefs.SetFloat("OrderCareerSummer" + CurrentCareerSummerLevel, value);
            }
            OrderCareerSummerAux = value;
        }
    }

    public static float OrderCareerSummerAux
    {
        get { return PlayerPrefs.GetFloat("OrderCareerSummerAux" + CurrentCareerSummerLevel); }
        set
        {
            PlayerPrefs.SetFloat("OrderCareerSummerAux" + CurrentCareerSummerLevel, value);
        }
    }

    public static float GameTimeCareerSummer
    {
        // Lower nonzero time wins for the current Summer level.
        get { return PlayerPrefs.GetFloat("TimeCareerSummer" + CurrentCareerSummerLevel); }
        set
        {
            if ((GameTimeCareerSummer > value) || (GameTimeCareerSummer == 0))
            {
                PlayerPrefs.SetFloat("TimeCareerSummer" + CurrentCareerSummerLevel, value);
            }
            GameTimeCareerSummerAux = value;
        }
    }


    public static float GameTimeCareerSummerAux
    {
        get { return PlayerPrefs.GetFloat("TimeCareerSummerAux" + CurrentCareerSummerLevel); }
        set
        {
            PlayerPrefs.SetFloat("TimeCareerSummerAux" + CurrentCareerSummerLevel, value);
        }
    }

    public static int CurrentCareerSummerLevel
    {
        // Returns 0 until first set; writes are raised to at least 1.
        get { return PlayerPrefs.GetInt("LevelCareerSummer"); }
        set { PlayerPrefs.SetInt("LevelCareerSummer", Mathf.Max(value, 1)); }
    }

    public static int GetUnlokedCarrerSummerLevel()
    {
        return PlayerPrefs.GetInt("UnlokedCarrerSummerLevel");
    }
    public static void SetUnlokedCarrerSummerLevel()
    {
        if (CurrentCareerSummerLevel == GetUnlokedCarrerSummerLevel())
        {
            // Advances only when the current Summer level equals the unlocked one, capped at 30.
            PlayerPrefs.SetInt("UnlokedCarrerSummerLevel", Mathf.Min(CurrentCareerSummerLevel + 1, 30));
        }
        else if (GetUnlokedCarrerSummerLevel() == 0)
        {
            PlayerPrefs.SetInt("UnlokedCarrerSummerLevel", 1);
        }
    }




    //Time_attack
    public static float GameTime_TimeAttack
    {
        // Best time-attack time for CurrentTimeAttackLevel, where a lower nonzero time replaces
        // the stored one. For example, with 30 stored, a run of 28 is saved and a run of 35 only
        // reaches GameTime_TimeAttackAux.
        get { return PlayerPrefs.GetFloat("Time_TimeAttack" + CurrentTimeAttackLevel); }
        set
        {
            if ((GameTime_TimeAttack > value) || (GameTime_TimeAttack == 0))
            {
                PlayerPrefs.SetFloat("Time_TimeAttack" + CurrentTimeAttackLevel, value);
            }
            GameTime_TimeAttackAux = value;
        }
    }


    public static float GameTime_TimeAttackAux
    {
        get { return PlayerPrefs.GetFloat("Time_TimeAttackAux" + CurrentTimeAttackLevel); }
        set
        {
            PlayerPrefs.SetFloat("Time_TimeAttackAux" + CurrentTimeAttackLevel, value);
        }
    }

    public static int CurrentTimeAttackLevel
    {
        get { return PlayerPrefs.GetInt("timeattack_level"); }
        // Clamped at 0 rather than 1, so level 0 is a valid time-attack level and uses the key
        // "Time_TimeAttack0".
        set { PlayerPrefs.SetInt("timeattack_level", Mathf.Max(value, 0)); }
    }

    public static bool IsTutorial
    {
        // Only a stored 1 reads as true, and the default is false.
        get { return PlayerPrefs.GetInt("is_tutorial", 0) == 1; }
        set { PlayerPrefs.SetInt("is_tutorial", value ? 1 : 0); }
    }

    public static void ResetAll()
    {
        // Deletes every PlayerPrefs key, not just the ones above. Getters then return their
        // defaults: sound on, IsFirsGame true, every level and unlock 0, and every best record
        // empty.
        PlayerPrefs.DeleteAll();
    }

    /// <summary>
    /// Each of these eight counters, one per career mode for medals and for levels, is an int read
    /// with a default of 0 and written unchanged.
    /// </summary>
    public static int facebookAllMedalsClassic
    {
        get { return PlayerPrefs.GetInt("facebookAllMedalsClassic", 0); }
        set { PlayerPrefs.SetInt("facebookAllMedalsClassic", value); }
    }

    public static int facebookAllMedalsSeptiembre
    {
        get { return PlayerPrefs.GetInt("facebookAllMedalsSeptiembre", 0); }
        set { PlayerPrefs.SetInt("facebookAllMedalsSeptiembre", value); }
    }

    public static int facebookAllMedalsZombie
    {
        get { return PlayerPrefs.GetInt("facebookAllMedalsZombie", 0); }
        set { PlayerPrefs.SetInt("facebookAllMedalsZombie", value); }
    }

    public static int facebookAllMedalsSummer
    {
        get { return PlayerPrefs.GetInt("facebookAllMedalsSummer", 0); }
        set { PlayerPrefs.SetInt("facebookAllMedalsSummer", value); }
    }

    public static int facebookAllLevelsClassic
    {
        get { return PlayerPrefs.GetInt("facebookAllLevelsClassic", 0); }
        set { PlayerPrefs.SetInt("facebookAllLevelsClassic", value); }
    }

    public static int facebookAllLevelsSummer
    {
        get { return PlayerPrefs.GetInt("facebookAllLevelsSummer", 0); }
        set { PlayerPrefs.SetInt("facebookAllLevelsSummer", value); }
    }

    public static int facebookAllLevelsZombie
    {
        get { return PlayerPrefs.GetInt("facebookAllLevelsZombie", 0); }
        set { PlayerPrefs.SetInt("facebookAllLevelsZombie", value); }
    }

    public static int facebookAllLevelSeptiembre
    {
        get { return PlayerPrefs.GetInt("facebookAllLevelSeptiembre", 0); }
        set { PlayerPrefs.SetInt("facebookAllLevelSeptiembre", value); }
    }

}
