/*
 * Fills in a level's header texts. InitializeScore writes the level label and, in the career
 * modes, three medal thresholds into sibling TextMeshes found by name under the parent.
 * ChangeScore writes the current count of good orders into this object's own TextMesh. Awake
 * caches that TextMesh, so ChangeScore can run before Start.
 */
using UnityEngine;

public class CountOrder : MonoBehaviour
{
    public TextMesh meText;
    
    private void Awake()
    {
        meText = transform.GetComponent(typeof(TextMesh)) as TextMesh;
    }

    //-------------------------------------------------------------------
    public void InitializeScore(int ordersToWin, int ordersToCreate)
    {
        
        switch (GameManager.current.mode)
        {
            case GameMode.CareerClasico:

                // The middle medal is the first threshold plus half the gap. The subtraction and
                // the /2 are integer operations, so the division truncates before the float cast.
                // For ordersToCreate 5 and ordersToWin 16, 11/2 gives 5, so the middle medal is
                // 10.
                int midWay = Mathf.FloorToInt(Mathf.Ceil((float)((ordersToWin - ordersToCreate) / 2))) + ordersToCreate;

                ((TextMesh)(transform.parent.Find("LevelNumber").GetComponent(typeof(TextMesh)))).text = "Lv " + GameSettings.CurrentCareerLevel;
                ((TextMesh)(transform.parent.Find("MedalPoints1").GetComponent(typeof(TextMesh)))).text = string.Empty + ordersToCreate;
                ((TextMesh)(transform.parent.Find("MedalPoints2").GetComponent(typeof(TextMesh)))).text = midWay + string.Empty;
                ((TextMesh)(transform.parent.Find("MedalPoints3").GetComponent(typeof(TextMesh)))).text = ordersToWin + string.Empty;
                break;
            // Same layout as the classic case, but the label shows the Septiembre level counter.
            case GameMode.CareerSeptiembre:

                int midWaySeptiembre = Mathf.FloorToInt(Mathf.Ceil((float)((ordersToWin - ordersToCreate) / 2))) + ordersToCreate;

                ((TextMesh)(transform.parent.Find("LevelNumber").GetComponent(typeof(TextMesh)))).text = "Lv " + GameSettings.CurrentCareerSeptiembreLevel;
                ((TextMesh)(transform.parent.Find("MedalPoints1").GetComponent(typeof(TextMesh)))).text = string.Empty + ordersToCreate;
                ((TextMesh)(transform.parent.Find("MedalPoints2").GetComponent(typeof(TextMesh)))).text = midWaySeptiembre + string.Empty;
                ((TextMesh)(transform.parent.Find("MedalPoints3").GetComponent(typeof(TextMesh)))).text = ordersToWin + string.Empty;
                break;

            // Same thresholds, labelled with the Zombie level counter.
            case GameMode.CareerZombie:
                int midWayZombie = Mathf.FloorToInt(Mathf.Ceil((float)((ordersToWin - ordersToCreate) / 2))) + ordersToCreate;

                ((TextMesh)(transform.parent.Find("LevelNumber").GetComponent(typeof(TextMesh)))).text = "Lv " + GameSettings.CurrentCareerZombieLevel;
                ((TextMesh)(transform.parent.Find("MedalPoints1").GetComponent(typeof(TextMesh)))).text = string.Empty + ordersToCreate;
                ((TextMesh)(transform.parent.Find("MedalPoints2").GetComponent(typeof(TextMesh)))).text = midWayZombie + string.Empty;
                ((TextMesh)(transform.parent.Find("MedalPoints3").GetComponent(typeof(TextMesh)))).text = ordersToWin + string.Empty;
                break;
            // Same thresholds, labelled with the Summer level counter.
            case GameMode.CareerSummer:
                int midWaySummer = Mathf.FloorToInt(Mathf.Ceil((float)((ordersToWin - ordersToCreate) / 2))) + ordersToCreate;

                ((TextMesh)(transform.parent.Find("LevelNumber").GetComponent(typeof(TextMesh)))).text = "Lv " + GameSettings.CurrentCareerSummerLevel;
                ((TextMesh)(transform.parent.Find("MedalPoints1").GetComponent(typeof(TextMesh)))).text = string.Empty + ordersToCreate;
                ((TextMesh)(transform.parent.Find("MedalPoints2").GetComponent(typeof(TextMesh)))).text = midWaySummer + string.Empty;
                ((TextMesh)(transform.parent.Find("MedalPoints3").GetComponent(typeof(TextMesh)))).text = ordersToWin + string.Empty;
                break;
            // Time Attack sets only the label. Level 1 shows "10", level 2 shows "50", and any
            // other level shows "100". The medal texts are left unchanged.
            case GameMode.TimeAttack:
                ((TextMesh)(transform.parent.Find("LevelNumber").GetComponent(typeof(TextMesh)))).text = GameSettings.CurrentTimeAttackLevel == 1 ? "10" : GameSettings.CurrentTimeAttackLevel == 2 ? "50" : "100";
                break;
            // Other modes, Arcade among them, leave all the texts as they are.
            default:
                break;
        }
    }

    //-------------------------------------------------------------------
    public void ChangeScore(int ordersFine, int ordersToCreate)
    {
        // Only ordersFine is shown. ordersToCreate is accepted but not used here.
        meText.text = ordersFine + string.Empty;
    }
}
