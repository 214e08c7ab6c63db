/*
 * Button behaviour for starting a new taco place. A self-restarting coroutine polls network
 * reachability every 10 seconds while connected and every second while not, and keeps the result
 * in internet. CambioEscena starts a half-screen capture that waits for the end of the frame and
 * stores PNG bytes in Captura.bytes, then loads the new-place scene.
 */
using UnityEngine;
using System.Collections;

public class BotonNuevaTaqueria : MonoBehaviour
{


    Ray touchPosition;
    RaycastHit hitCollision;
    private string down;
    private float width;
    private float height;
    private bool internet;

    //graficas
    public Texture2D sourceTex;
    private byte[] bytesLocal;
    private int widthLocal;
    private int heightLocal;
    private Rect sourceRect;

    void Start()
    {
        width = Screen.width;
        height = Screen.height;

        StartCoroutine("ConexionInternet");
    }

    IEnumerator ConexionInternet()
    {
        if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
        {
            internet = true;
        }
        else if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
        {
            internet = true;
        }
        else
        {
            internet = false;
        }

        // Each round starts a fresh coroutine instead of looping, and the previous coroutine ends
        // after its wait.
        if (internet)
        {
            yield return new WaitForSeconds(10);
            StartCoroutine("ConexionInternet");
        }
        else
        {
            yield return new WaitForSeconds(1);
            StartCoroutine("ConexionInternet");
        }
    }

    public IEnumerator ScreenShotManual()
    {
        // ReadPixels needs the frame to be fully rendered, hence the wait for the end of the
        // frame.
        yield return new WaitForEndOfFrame();

        // Reads a block half the screen's width and height, starting 115,150 pixels from the
        // bottom-left corner. Example: on a 1080x1920 screen the block is 540x960.
        Rect rect = new Rect(115f, 150f, Screen.width / 2, Screen.height / 2);
        sourceTex = new Texture2D(Screen.width / 2, Screen.height / 2, TextureFormat.ARGB32, false);
        sourceTex.ReadPixels(rect, 0, 0);
        sourceTex.Apply();
        Captura.bytes = sourceTex.EncodeToPNG();
    }

    public void CambioEscena()
    {
        StartCoroutine(ScreenShotManual());
        Application.LoadLevel("newTacoPlace");
    }
}
