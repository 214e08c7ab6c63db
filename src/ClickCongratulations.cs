/*
 * Waits 0.6 seconds, then waits for the first "Fire1" press, then waits two more seconds and
 * spawns one copy of the congratulations prefab.
 */
using System.Collections;
using UnityEngine;

public class ClickCongratulations : MonoBehaviour
{
    public GameObject congratulations;
    
    //------------------------------------------------------------------
    private void Start()
    {
        StartCoroutine(InstantiateMessage());
    }
    
    //----------mensaje bienvenida------------------------------------------
    private IEnumerator InstantiateMessage()
    {
        // Yielding on the nested coroutine holds this one until WaitForTouch returns, so the
        // two-second delay only counts after the press.
        yield return StartCoroutine(WaitForTouch());
        yield return new WaitForSeconds(2);
        Instantiate(congratulations);
    }
    //----------espera al touch------------------------------------------
    private IEnumerator WaitForTouch()
    {
        // This short delay means a press made as the scene opens, before 0.6 seconds pass, is not
        // counted.
        yield return new WaitForSeconds(0.6f);

        // GetButtonDown is true only in the frame the button goes down, so this loop checks once
        // per frame until that frame comes.
        while (!Input.GetButtonDown("Fire1"))
        {
            yield return null;
        }
    }
}
