/*
 * Shows an unlock message prefab when the current career level has an entry in a level-to-name
 * table. Awake fills the table from a text resource, and Start instantiates the prefab for the
 * active career mode's level. Releasing Fire1 removes the message again.
 */
using System.Collections;
using UnityEngine;

public class UnlockViewer : MonoBehaviour
{
    public Vector3 position;
    private GameObject currentMsg;
    public string unlocksPath = "Unlocks";
    /// <summary>
    /// Keys are int levels and values are item names.
    /// </summary>
    private Hashtable table = new Hashtable();

    public string ItemUnlockedInCurrentLevel
    {
        get
        {
            if (GameManager.current.mode == GameMode.CareerClasico && table.Contains(GameSettings.CurrentCareerLevel))
                return table[GameSettings.CurrentCareerLevel].ToString();

            if (GameManager.current.mode == GameMode.CareerZombie && table.Contains(GameSettings.CurrentCareerZombieLevel))
                return table[GameSettings.CurrentCareerZombieLevel].ToString();

            if (GameManager.current.mode == GameMode.CareerSummer && table.Contains(GameSettings.CurrentCareerSummerLevel))
                return table[GameSettings.CurrentCareerSummerLevel].ToString();

            return string.Empty;
        }
    }

    private void Awake()
    {
        TextAsset textAsset = Resources.Load(unlocksPath) as TextAsset;
        // Each line must read level,name; for example, "5, Hat" maps 5 to Hat after spaces and
        // tabs are trimmed. An empty line makes int.Parse throw, and a repeated level makes Add
        // throw.
        string[] lines = textAsset.text.Split(new char[] { '\n' });
        foreach (string lineInfo in lines)
        {
            string[] lineParts = lineInfo.Split(new char[] { ',' });
            int level = int.Parse(lineParts[0].Trim(new char[] { ' ', '\t' })); ;
            string name = lineParts[1].Trim(new char[] { ' ', '\t' });
            table.Add(level, name);
        }
    }

    private void Start()
    {
        ShowUnlocks();
    }

    private void Update()
    {
        // currentMsg is tested first, so releases do nothing once the message is gone.
        if (currentMsg && Input.GetButtonUp("Fire1"))
        {
            Destroy(currentMsg);
        }
    }

    public void ShowUnlocks()
    {
        // Modes other than the three careers keep level 0, so an entry for level 0 would also show
        // in those modes.
        int level = 0;
        if (GameManager.current.mode == GameMode.CareerClasico)
        {
            level = GameSettings.CurrentCareerLevel;
        }
        if (GameManager.current.mode == GameMode.CareerZombie)
        {
            level = GameSettings.CurrentCareerZombieLevel;
        }
        if (GameManager.current.mode == GameMode.CareerSummer)
        {
            level = GameSettings.CurrentCareerSummerLevel;
        }

        if (!table.Contains(level))
            return;

        string itemName = table[level] as string;
        // The prefab is loaded from Resources at unlocksPath/itemName.
        GameObject go = Resources.Load(unlocksPath + "/" + itemName, typeof(GameObject)) as GameObject;
        currentMsg = Instantiate(go, position, Quaternion.identity) as GameObject;
    }
}
