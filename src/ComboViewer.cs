/*
 * Shows the current combo from the OrderManager as "+N" and makes every renderer under this object
 * visible only while the combo is above zero. The "Text" child swings back and forth with iTween.
 * When the game reaches GameOver or Win, the swing stops once and the display is no longer
 * updated.
 */
using UnityEngine;

public class ComboViewer : MonoBehaviour
{
    OrderManager orderManager;
    Component[] renderers;
    TextMesh textMesh;
    private bool isFinal;

    private void Start()
    {
        isFinal = false;
        orderManager = GameManager.current.OrderManager;
        // GetComponentsInChildren also returns renderers on this object itself, so the whole
        // widget is hidden until a combo starts.
        renderers = transform.GetComponentsInChildren(typeof(Renderer));

        SetRenderersEnabled(false);

        textMesh = transform.Find("Text").GetComponent(typeof(TextMesh)) as TextMesh;
        iTween.RotateTo(textMesh.gameObject, iTween.Hash("time", 0.3f, "z", -10, "easetype", iTween.EaseType.easeInOutQuad, "looptype", iTween.LoopType.pingPong));

    }

    private void Update()
    {
        if (GameManager.current.state == GameState.GameOver || GameManager.current.state == GameState.Win)
        {
            // isFinal makes iTween.Stop run only in the first frame of the end state, not in every
            // frame after it.
            if (!isFinal)
            {
                iTween.Stop(textMesh.gameObject);
                isFinal = true;
            }
       
            return;
        }

        textMesh.text = "+" + orderManager.currentCombo;
        
        if (orderManager.currentCombo > 0)
        {
            SetRenderersEnabled(true);
        }
        else
        {
            SetRenderersEnabled(false);
        }
                
    }

    private void SetRenderersEnabled(bool state)
    {
        foreach (Renderer renderer in renderers)
        {
            renderer.enabled = state;
        }
    }

}
