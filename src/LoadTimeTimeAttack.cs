using UnityEngine;

/// <summary>
/// On a TextMesh of the Time Attack result: the best time of the level just played (Clock.SaveTime
/// keeps it), or with aux the time of that run.
/// </summary>
public class LoadTimeTimeAttack : MonoBehaviour
{
    public bool aux;

    void Start()
    {
        (GetComponent(typeof(TextMesh)) as TextMesh).text = GameSettings.GameTimeString(aux ? GameSettings.GameTime_TimeAttackAux : GameSettings.GameTime_TimeAttack);
    }
}
