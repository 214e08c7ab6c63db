/*
 * Fills this object's TextMesh with the level goal or the arcade score, one frame after Start. In
 * career modes it also fills a sibling "Level" TextMesh with the localized label and the level
 * number. The label is fetched first, then the current GameMode picks which career level counter
 * is shown.
 */
using UnityEngine;
using System.Collections;

public class LoadScoreLevel : MonoBehaviour
{
    /// <summary>
    /// Localized label that goes before the level number, filled by InicializarTextos before the
    /// switch reads it.
    /// </summary>
    private string levelText;
    IEnumerator Start()
    {
        // Yielding a plain value in a coroutine waits one frame before the texts are written.
        yield return 2;

        InicializarTextos();

        // Found by object name; the career branches read its win and create counts.
        OrderManager orderManager = (GameObject.Find("Order Manager").GetComponent(typeof(OrderManager)) as OrderManager);
        switch (GameManager.current.mode)
        {
            // With ordersToWin 5 and ordersToCreate 8 the text reads "5/8", and the Level text
            // gets the label followed by the current career level.
            case GameMode.CareerClasico:
                (GetComponent(typeof(TextMesh)) as TextMesh).text = orderManager.ordersToWin + "/" + orderManager.ordersToCreate;
                (transform.parent.Find("Level").GetComponent(typeof(TextMesh)) as TextMesh).text=levelText+GameSettings.CurrentCareerLevel;
                break;

            case GameMode.CareerSeptiembre:
                (GetComponent(typeof(TextMesh)) as TextMesh).text = orderManager.ordersToWin + "/" + orderManager.ordersToCreate;
                (transform.parent.Find("Level").GetComponent(typeof(TextMesh)) as TextMesh).text = levelText + GameSettings.CurrentCareerSeptiembreLevel;
                break;

            case GameMode.CareerZombie:
                (GetComponent(typeof(TextMesh)) as TextMesh).text = orderManager.ordersToWin + "/" + orderManager.ordersToCreate;
                (transform.parent.Find("Level").GetComponent(typeof(TextMesh)) as TextMesh).text = levelText + GameSettings.CurrentCareerZombieLevel;
                break;

            case GameMode.CareerSummer:
                (GetComponent(typeof(TextMesh)) as TextMesh).text = orderManager.ordersToWin + "/" + orderManager.ordersToCreate;
                (transform.parent.Find("Level").GetComponent(typeof(TextMesh)) as TextMesh).text = levelText + GameSettings.CurrentCareerSummerLevel;
                break;

            // Time attack, and any mode not listed, leaves both texts as they are.
            case GameMode.TimeAttack:
                break;
            
            case GameMode.Arcade:
                (GetComponent(typeof(TextMesh)) as TextMesh).text = GameSettings.ScoreArcade + "";
                break;
        }
    }

    private void InicializarTextos()
    {
        LanguageManagerApp.current.DummyInitialization();
        levelText = LanguageManagerApp.current.GetStringSpecific("Level");
    }
}
