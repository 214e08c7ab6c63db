/*
 * At start, fills the cargarFOTO image with the shared Foto bytes when present, decoded and scaled
 * to 416x312. Otherwise, on the profile-edit screen only, it shows the user's stored image at full
 * size. LoadImage replaces the size passed to the constructor with the encoded image's own size.
 */
using UnityEngine;
using UnityEngine.UI;

public class CargarFoto : MonoBehaviour {

    private Texture2D textura;
    public Image cargarFOTO;

	// Use this for initialization
	void Start () 
    {
        

        if (Foto.bytes != null)
        {
            textura = new Texture2D(Foto.width, Foto.height, TextureFormat.RGB24, true, true);
            textura.LoadImage(Foto.bytes);
            textura.Apply();
            TextureScale.Bilinear(textura, 416, 312);
            if (textura != null)
            {
                cargarFOTO.sprite = Sprite.Create(textura, new Rect(0f, 0f, textura.width, textura.height), new Vector2(.5f, .5f));
            }
        }
        else if (DatosTacoApp.usuario.imagen != null && Application.loadedLevelName == AdministradorEscenas.escenaEditarPerfil)
        {
            cargarFOTO.sprite = Sprite.Create(DatosTacoApp.usuario.imagen, new Rect(0f, 0f, DatosTacoApp.usuario.imagen.width, DatosTacoApp.usuario.imagen.height), new Vector2(.5f, .5f));
        }
    }
}
