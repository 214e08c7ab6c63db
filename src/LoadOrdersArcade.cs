/*
 * Shows the stored arcade order count in this object's TextMesh, one frame after Start.
 */
using UnityEngine;
using System.Collections;

public class LoadOrdersArcade : MonoBehaviour
{
    IEnumerator Start()
    {
        yield return 2; 
        
        (GetComponent(typeof(TextMesh)) as TextMesh).text = GameSettings.OrdersArcade.ToString();
    }
}
