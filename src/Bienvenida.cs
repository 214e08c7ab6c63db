/*
 * Shows the user's image when one is loaded, then after cambiarEscena seconds switches once to the
 * main map without saving history; the sprite reuses the existing sprite's rect, so that rect must
 * fit inside the user texture.
 */
using UnityEngine;
using UnityEngine.UI;

public class Bienvenida : Servidor
{
    public Image image;

    public float cambiarEscena;
    private float tiempoLocal = 0;
    private bool estadoCambiar = true;

    public override void Awake()
    {
        base.Awake();

        if (DatosTacoApp.usuario.imagen != null)
        {
            image.sprite = Sprite.Create(DatosTacoApp.usuario.imagen, image.sprite.rect, new Vector2(.5f, .5f));
        }
    }

	// Update is called once per frame
	void Update ()
    {
        tiempoLocal += Time.deltaTime;
        // estadoCambiar makes the load fire only once, even though Update keeps running until the
        // scene changes.
        if (tiempoLocal >= cambiarEscena && estadoCambiar)
        {
            estadoCambiar = false;
            AdministradorEscenas.CargarEscena(Escenas.Principal, false);
        }
    }
}
