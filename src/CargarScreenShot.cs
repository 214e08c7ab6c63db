/*
 * At start, decodes the shared Captura bytes, scales them to 416x312 and shows the whole texture
 * on spriteImage as a centred sprite, changing nothing when no capture is stored.
 */
using UnityEngine;
using UnityEngine.UI;

public class CargarScreenShot : MonoBehaviour
{

    private Texture2D sourceTex;
    public Image spriteImage;

	// Use this for initialization
	void Start ()
    {
        if (Captura.bytes != null)
        {
            sourceTex = new Texture2D(Captura.width, Captura.height, TextureFormat.RGB24, true, true);
            sourceTex.LoadImage(Captura.bytes);
            sourceTex.Apply();
            TextureScale.Bilinear(sourceTex, 416, 312);
            if (sourceTex != null)
                spriteImage.sprite = Sprite.Create(sourceTex, new Rect(0f, 0f, sourceTex.width, sourceTex.height), new Vector2(.5f, .5f));
        }
	}
	
}
