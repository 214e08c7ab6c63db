/*
 * Drives the map view for the currently selected taqueria and the banner above it. On Awake it
 * fills the banner from the logged-in user, reactivates the shared map, restores the camera
 * through an existing GameController and reloads markers. After a short delay it hides every
 * taqueria marker except the current one and centers the map on that one. Each navigation button
 * saves the camera position and zoom into DatosTacoApp before leaving, so the map can be restored
 * on return. Back and profile also re-show the hidden markers and keep the map objects alive
 * across the scene load.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TaqueriaMapa : Servidor
{
    //variables de banner
    public Image fotoUsuarioBanner;
    public Text nombreUsuarioBanner;
    public Image medalla;
    public Sprite spriteNada;
    public Sprite spriteBronce;
    public Sprite spritePlata;
    public Sprite spriteOro;
    private GameObject marcadores;
    private PoputMarker poputMarker;
    private MostrarOcultarPoput mostrarOcultarPoput;
    private GameObject marker;
    /// <summary>
    /// Filled by Auxiliar with the markers it deactivates; MostrarOcultos reactivates them before
    /// leaving the scene.
    /// </summary>
    public List<GameObject> markerOcultos;

	// Use this for initialization
    public override void Awake()
    {
        base.Awake();

        // A user with idUsuario 0 is treated the same as no user, so the login and register
        // buttons are shown.
        if (DatosTacoApp.usuario != null && DatosTacoApp.usuario.idUsuario != 0)
        {
            Avatar.SetActive(true);
            Logout.SetActive(true);
            this.Login.SetActive(false);
            this.Registrar.SetActive(false);
            nombreUsuarioBanner.text = DatosTacoApp.usuario.nombre;
            // Reputation picks one medal by range: 0 or below gives none, 1 bronze, 2 silver, 3 or
            // more gold. For example, reputation 7 skips the first two checks and ends on gold.
            if (DatosTacoApp.usuario.reputacion <= 0)
            {
                medalla.sprite = spriteNada;
            } else if (DatosTacoApp.usuario.reputacion == 1)
            {
                medalla.sprite = spriteBronce;
            }
            if (DatosTacoApp.usuario.reputacion == 2)
            {
                medalla.sprite = spritePlata;                
            }
            if (DatosTacoApp.usuario.reputacion >= 3)
            {
                medalla.sprite = spriteOro;                
            }
            if (DatosTacoApp.usuario.imagen != null)
            {
                // Builds the avatar sprite from the whole texture, with its pivot at the center.
                fotoUsuarioBanner.sprite = Sprite.Create(DatosTacoApp.usuario.imagen, new Rect(0, 0, DatosTacoApp.usuario.imagen.width, DatosTacoApp.usuario.imagen.height), new Vector2(0.5f, 0.5f));
            }
        }
        else
        {
            Avatar.SetActive(false);
            Logout.SetActive(false);
            this.Login.SetActive(true);
            this.Registrar.SetActive(true);
        }
        DatosTacoApp.mapa.SetActive(true);
        // A GameController that is already present means the map survived from an earlier scene.
        // The saved camera is loaded, the orthographic size is then set to 5, and the controller
        // reloads the maps.
        if (GameObject.FindGameObjectWithTag("GameController")) // el gamecontroller ya esta cargado del mapa
        {
            DatosTacoApp.CargarDatosCamara();//carga la posicion y zoom de la camara
            Camera.main.orthographicSize = 5f;
            //Ya existe el gameController por lo que solo mueve la camara y recarga los mapas
            GameObject.FindGameObjectWithTag("GameController").SendMessage("Reinicio");
        }
        if (GameObject.Find("Markers")) //cuando el usuario solicite algun servicio con informacion del mapa pude ser registrarse, loguearse, hacer publicacion o aprobar, los markers se recargan
        {
            GameObject.Find("Markers").SendMessage("MostrarTodosMarkers");
        }
        StartCoroutine(Auxiliar());
	}

    IEnumerator Auxiliar()
    {
        // Markers are searched only after 0.2 seconds, not in the same frame as Awake.
        yield return new WaitForSeconds(0.2f);
        // A fresh list is made on each run, so markers hidden by an earlier run are no longer
        // tracked here.
        markerOcultos = new List<GameObject>();
        //oculta el marker de la taqueria que provino
        foreach (GameObject go in GameObject.FindGameObjectsWithTag("markerTaqueria"))
        {
            string nombreGo = go.name;
            // Everything from index 6 of the marker name must parse as an integer. For example,
            // any six-character prefix followed by "42" gives id 42. A non-numeric rest throws and
            // ends the coroutine.
            int idTaqueria = int.Parse(nombreGo.Substring(6));
            if (idTaqueria == DatosTacoApp.taqueriaActual.idTaqueria)
            {               
                // Only the marker of the current taqueria stays visible, and the map centers on
                // it.
                GameObject.Find("MainTacoApp(Clone)/Map(Clone)").SendMessage("CentrarTaqueria");
            }
            else
            {
                markerOcultos.Add(go);
                go.SetActive(false);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        // The Escape key, which is also the Android back key, acts like the back button.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            BotonAtras();
        }
    }
    public void BotonCentrar()
    {
        // With no connection, an alert is shown and nothing is reloaded.
        if (Servicios.Conexion())
        {
            GameObject.FindGameObjectWithTag("GameController").SendMessage("RecargarCentrando");
        }        
        else
        {
            alertaConexion.SetActive(true);
        }
    }

    public void BotonTaqueriaPublicada()
    {
        if (Servicios.Conexion())
        {
            // Saving the camera before the scene change lets Awake restore the same view on
            // return.
            DatosTacoApp.GuardarDatosCamara(Camera.main.transform.position, Camera.main.orthographicSize);
            NoDestruirMapa();
            AdministradorEscenas.CargarEscena(Escenas.Taqueria, false);
        }        
        else
        {
            alertaConexion.SetActive(true);
        }
    }
    public override void BotonPerfil()
    {
        if (Servicios.Conexion())
        {
            DatosTacoApp.GuardarDatosCamara(Camera.main.transform.position, Camera.main.orthographicSize);            
            if (GameObject.FindGameObjectWithTag("MainTacoApp"))
            {
                marcadores = GameObject.FindGameObjectWithTag("MainTacoApp").gameObject;
                DontDestroyOnLoad(marcadores);
            }
            // Hidden markers are re-shown before leaving so the map that is kept alive shows all
            // taquerias.
            MostrarOcultos();
            base.BotonPerfil();
        }
        else
        {
            alertaConexion.SetActive(true);
        }
    }
    public void BotonAtras()
    {
        if (Servicios.Conexion())
        {
            DatosTacoApp.GuardarDatosCamara(Camera.main.transform.position, Camera.main.orthographicSize);
            if (DatosTacoApp.mapa != null)
            {
                // Keeps the map object alive through the scene load that follows.
                DontDestroyOnLoad(DatosTacoApp.mapa);
            }
            MostrarOcultos();
            AdministradorEscenas.CargarEscenaAtras();
        }
        else
        {
            alertaConexion.SetActive(true);
        }
    }
    public void MostrarOcultos()
    {
        foreach (GameObject go in markerOcultos)
        {
            go.SetActive(true);
        }
    }
    public void AnimacionLoading(bool activar)
    {
        if (activar) {
            loading.SetActive(true);
        } else
        {
            loading.SetActive(false);
        }
    }
    public GameObject loading;
    /// <summary>
    /// Logout, login and register only save the camera before the base behavior and do not check
    /// the connection here.
    /// </summary>
    public override void BotonLogout()
    {
        DatosTacoApp.GuardarDatosCamara(Camera.main.transform.position, Camera.main.orthographicSize);
        base.BotonLogout();
    }
    public override void BotonLogin()
    {
        DatosTacoApp.GuardarDatosCamara(Camera.main.transform.position, Camera.main.orthographicSize);
        base.BotonLogin();
    }
    public override void BotonRegistrar()
    {
        DatosTacoApp.GuardarDatosCamara(Camera.main.transform.position, Camera.main.orthographicSize);
        base.BotonRegistrar();
    }
}
