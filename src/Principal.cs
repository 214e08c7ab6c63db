/*
 * Drives the map screen. On wake it shows either the signed-in banner or the guest buttons,
 * restores the camera, and then either reuses results cached in DatosTacoApp or requests nearby
 * taquerias. Searches and map moves start a request coroutine from the base class, and filter
 * changes rerun Aplicar. CrearTaquerias either starts the filter pass, when botonBusqueda is set,
 * or publishes the list and update flags to DatosTacoApp. The botonBusqueda and estadoFiltro
 * fields carry that cycle's state between coroutines. DatosTacoApp.zoom holds the map's center and
 * zoom; the ActualizarGPS receivers write it and every nearby request here reads it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System.IO;
using System;
using System.Xml.Serialization;

public class Principal : Servidor
{
    public Image fotoUsuarioBanner;
    public Text nombreUsuarioBanner;
    public Image medalla;
    public Sprite spriteNada, spriteBronce, spritePlata, spriteOro;

    public GameObject parent;
    public GameObject prefab;
    public List<GameObject> taqueriasCreadas;

    /// <summary>
    /// Radius passed, together with the saved map center, to Servicios.AlertaTaqueria in
    /// BotonAgregar.
    /// </summary>
    public int area = 10;

    /// <summary>
    /// Looked up in Update on the object tagged MainTacoApp; its funcionarBotones flag gates most
    /// of the buttons below.
    /// </summary>
    private NewHere newHere;

    /// <summary>
    /// True when the last Aplicar ran with at least one mini-filter. It is copied to
    /// DatosTacoApp.actualizarMarkersFiltro when results are published.
    /// </summary>
    private bool estadoFiltro;
    /// <summary>
    /// Set before a new request so the next CrearTaquerias runs the filters over the fresh results
    /// instead of publishing them directly; CrearTaquerias clears it.
    /// </summary>
    private bool botonBusqueda;

    public GameObject panelFiltroTacos, panelFiltroPlace,panelCloseFiltro;
    public Color colorNormal, colorPresionado;
    public Text textoTaco, textoPlace;
    public Image botonTaco, botonPlace;
    public Sprite botonNormal, botonPresionado;

    public AdministradorMiniFiltro miniFiltros;

    public InputField textoBusqueda;

    public GameObject loadingMapa;
    /// <summary>
    /// Raised when the map's loading animation starts, so that the animation's end triggers exactly
    /// one reload of nearby results.
    /// </summary>
    public bool actualizarMarkersMapa;

    /// <summary>
    /// base.Awake runs first, then DatosTacoApp.Iniciar, and only after both is the shared state
    /// read.
    /// </summary>
    public override void Awake()
    {
        base.Awake();

        DatosTacoApp.Iniciar();

        taqueriasCreadas = new List<GameObject>();
    
        // A user counts as signed in only when the object exists and its idUsuario is nonzero;
        // otherwise the guest buttons are shown.
        if(DatosTacoApp.usuario != null && DatosTacoApp.usuario.idUsuario != 0)
        {
            // Datos Usuario
            Avatar.SetActive(true);
            Logout.SetActive(true);

            Login.SetActive(false);
            Registrar.SetActive(false);

            nombreUsuarioBanner.text = DatosTacoApp.usuario.nombre;
            // Medal by reputation: 0 or less gets none, 1 bronze, 2 silver, 3 or more gold. For
            // example, reputation 5 skips the first three tests and gets gold from the last one.
            if (DatosTacoApp.usuario.reputacion <= 0)
            {
                //nada
                medalla.sprite = spriteNada;
            }
            else if (DatosTacoApp.usuario.reputacion == 1)
            {
                //bronce
                medalla.sprite = spriteBronce;
            }
            if (DatosTacoApp.usuario.reputacion == 2)
            {
                //plata
                medalla.sprite = spritePlata;
            }
            if (DatosTacoApp.usuario.reputacion >= 3)
            {
                //oro
                medalla.sprite = spriteOro;
            }
            if (DatosTacoApp.usuario.imagen != null)
            {
                // Wraps the whole texture in a sprite pivoted at its center.
                fotoUsuarioBanner.sprite = Sprite.Create(DatosTacoApp.usuario.imagen, new Rect(0, 0, DatosTacoApp.usuario.imagen.width, DatosTacoApp.usuario.imagen.height), new Vector2(0.5f, 0.5f));
            }
        }
        else
        {
            // UI sin sesion
            Avatar.SetActive(false);
            Logout.SetActive(false);

            Login.SetActive(true);
            Registrar.SetActive(true);
        }


        // An empty cache means nothing has been loaded yet. The request goes around the saved map
        // center, or around the device's last known location at zoom 16 when either saved
        // coordinate is 0.
        if (DatosTacoApp.taqueriasBusqueda.Count == 0)
        {
            if (DatosTacoApp.zoom.longitud != 0 && DatosTacoApp.zoom.latitud != 0)
                StartCoroutine(TaqueriasNear(DatosTacoApp.zoom.longitud, DatosTacoApp.zoom.latitud, DatosTacoApp.zoom.zoom));
            else
                StartCoroutine(TaqueriasNear(Input.location.lastData.longitude, Input.location.lastData.latitude, 16));

        }
        else
        {
            Loading.SetActive(false);
            // Reuses the cached results; CrearTaquerias runs only when DatosTacoApp.minis is
            // empty.
            taquerias = DatosTacoApp.taqueriasBusqueda;
            if (DatosTacoApp.minis.Count == 0)
            {
                StartCoroutine(CrearTaquerias());
            }

            // After a taqueria was added, the flag is cleared first so the refetch happens once.
            if (DatosNuevaTaqueria.nuevaTaqueria)
            {
                DatosNuevaTaqueria.Reset();
                if (DatosTacoApp.zoom.longitud != 0 && DatosTacoApp.zoom.latitud != 0)
                    StartCoroutine(TaqueriasNear(DatosTacoApp.zoom.longitud, DatosTacoApp.zoom.latitud, DatosTacoApp.zoom.zoom));
                else
                    StartCoroutine(TaqueriasNear(Input.location.lastData.longitude, Input.location.lastData.latitude, 16));

            }
        }

        if(DatosTacoApp.mapa != null)
        {
            DatosTacoApp.mapa.SetActive(true);
        }

        // The camera is restored only when a GameController object exists. With sizeCam 0,
        // position and size come from PlayerPrefs, which return 0 for keys never saved; otherwise
        // DatosTacoApp.CargarDatosCamara restores them.
        if (GameObject.FindGameObjectWithTag("GameController"))
        {
            if (DatosTacoApp.zoom.sizeCam == 0)
            {
                Camera.main.transform.position = new Vector3(PlayerPrefs.GetFloat("CamX"), PlayerPrefs.GetFloat("CamY"), PlayerPrefs.GetFloat("CamZ"));
                Camera.main.orthographicSize = PlayerPrefs.GetFloat("CamSize");
            }
            else
            {
                DatosTacoApp.CargarDatosCamara();
            }

            // Sent only after the camera has been placed.
            GameObject.FindGameObjectWithTag("GameController").SendMessage("Reinicio");

        }

        


    }

    // Use this for initialization
    void Start()
    {

    }
    // Update is called once per frame
    void Update()
    {
        // The NewHere lookup happens here, so the button handlers that read newHere need Update to
        // have run at least once.
        if(newHere == null)
        {
            newHere = GameObject.FindGameObjectWithTag("MainTacoApp").GetComponent<NewHere>();
        }
        // Escape, which is also the Android back key, calls PoputMostarTacoMaster from the base
        // class.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            PoputMostarTacoMaster();
        }
    }

    /// <summary>
    /// Saves the camera and keeps the map object alive before the Principal scene is loaded again.
    /// </summary>
    public void BotonCancelar()
    {
        if (newHere.funcionarBotones)
        {
            DatosTacoApp.GuardarDatosCamara(Camera.main.transform.position, Camera.main.orthographicSize);
            NoDestruirMapa();
            AdministradorEscenas.CargarEscena(Escenas.Principal, false);
        }
    }

    /// <summary>
    /// Online, asks the controller to reload centered; offline, only the connection alert is shown.
    /// </summary>
    public void BotonCentrar()
    {
        if (Servicios.Conexion())
        {
            if (newHere.funcionarBotones)
            {
                GameObject.FindGameObjectWithTag("GameController").SendMessage("RecargarCentrando");
            }
        }
        else
        {
            alertaConexion.SetActive(true);
        }
    }

    /// <summary>
    /// Hides the map, then asks the service whether taquerias exist within area of the saved
    /// center. If so, the nearby list scene opens; otherwise the registration form opens.
    /// </summary>
    public void BotonAgregar()
    {
        if (Servicios.Conexion())
        {
            DatosTacoApp.mapa.SetActive(false);
            if (Servicios.AlertaTaqueria(DatosTacoApp.zoom.longitud, DatosTacoApp.zoom.latitud, area))
            {
                AdministradorEscenas.CargarEscena(Escenas.TaqueriasCercanas, true);
            }
            else
            {
                AdministradorEscenas.CargarEscena(Escenas.RegistrarTaqueria, true);
            }
        }
        else
        {
            alertaConexion.SetActive(true);
        }
    }

    /// <summary>
    /// Saves the camera and hides the map before the base profile navigation; offline, only the
    /// connection alert is shown.
    /// </summary>
    public override void BotonPerfil()
    {
        if (Servicios.Conexion())
        {
            if (newHere.funcionarBotones)
            {
                DatosTacoApp.GuardarDatosCamara(Camera.main.transform.position, Camera.main.orthographicSize);
                DatosTacoApp.mapa.SetActive(false);
                base.BotonPerfil();
            }
        }
        else
        {
            alertaConexion.SetActive(true);
        }

    }

    /// <summary>
    /// Saves the camera, hides the map and keeps it alive before switching to the list scene.
    /// </summary>
    public void BotonEscenaBusquedasLista()
    {
        if (Servicios.Conexion())
        {
            if (newHere.funcionarBotones)
            {
                DatosTacoApp.GuardarDatosCamara(Camera.main.transform.position, Camera.main.orthographicSize);
                DatosTacoApp.mapa.SetActive(false);
                NoDestruirMapa();
                AdministradorEscenas.CargarEscena(Escenas.BusquedasLista, false);
            }
        }
        else
        {
            alertaConexion.SetActive(true);
        }
    }

    /// <summary>
    /// Saves the camera, clears the user, new-account and new-taqueria data, logs out, then reloads
    /// through AdministradorEscenas.
    /// </summary>
    public override void BotonLogout()
    {
        if (newHere.funcionarBotones)
        {
            DatosTacoApp.GuardarDatosCamara(Camera.main.transform.position, Camera.main.orthographicSize);
            DatosTacoApp.ResetUsuario();
            DatosNuevaCuenta.Reset();
            DatosNuevaTaqueria.Reset();
            Servicios.Logout();
            AdministradorEscenas.Reload();
        }
    }


    /// <summary>
    /// The taco and place panels are exclusive: toggling one always closes the other and resets
    /// that button. panelCloseFiltro follows the panel being toggled.
    /// </summary>
    public void BotonFiltroTacos()
    {
        if (panelFiltroTacos.activeInHierarchy)
        {
            panelFiltroTacos.SetActive(false);
            panelCloseFiltro.SetActive(false);
            botonTaco.sprite = botonNormal;
            textoTaco.color = colorNormal;
        }
        else
        {
            panelFiltroTacos.SetActive(true);
            panelCloseFiltro.SetActive(true);
            botonTaco.sprite = botonPresionado;
            textoTaco.color = colorPresionado;
        }

        panelFiltroPlace.SetActive(false);
        botonPlace.sprite = botonNormal;
        textoPlace.color = colorNormal;
    }

    public void BotonFiltroPlace()
    {
        if (panelFiltroPlace.activeInHierarchy)
        {
            panelFiltroPlace.SetActive(false);
            panelCloseFiltro.SetActive(false);
            botonPlace.sprite = botonNormal;
            textoPlace.color = colorNormal;
        }
        else
        {
            panelFiltroPlace.SetActive(true);
            panelCloseFiltro.SetActive(true);
            botonPlace.sprite = botonPresionado;
            textoPlace.color = colorPresionado;
        }

        panelFiltroTacos.SetActive(false);
        botonTaco.sprite = botonNormal;
        textoTaco.color = colorNormal;
    }

    /// <summary>
    /// Closes both panels and the backdrop and resets both buttons to normal.
    /// </summary>
    public void BotonCerrarFiltros()
    {
        panelFiltroTacos.SetActive(false);
        panelFiltroPlace.SetActive(false);
        panelCloseFiltro.SetActive(false);
        botonTaco.sprite = botonNormal;
        botonPlace.sprite = botonNormal;
        textoTaco.color = colorNormal;
        textoPlace.color = colorNormal;
    }

    /// <summary>
    /// Locks map touches and stores the query in DatosTacoApp. StopAllCoroutines cancels any
    /// request or filter pass still running on this component, so only the newest results are
    /// handled.
    /// </summary>
    public void BotonBuscar()
    {
        if (!string.IsNullOrEmpty(textoBusqueda.text))
        {
            Loading.SetActive(true);
            //bloquear boton mapa
            GameObject.Find("MainTacoApp(Clone)/Map(Clone)").SendMessage("YesTouches", false); 

            string busqueda = textoBusqueda.text;
            DatosTacoApp.textoBusqueda = busqueda;
            float lon = 0, lat = 0;

            // Text with a comma is also read as coordinates using the invariant culture. The first
            // part is kept only if positive and the second only if negative; anything else stays
            // 0. For example, "19.4,-99.1" gives lon 19.4 and lat -99.1, while "19.4," sets lon
            // and then throws on the empty part, leaving lat 0.
            if (busqueda.Contains(","))
            {
                string[] gps = busqueda.Split(',');
                try
                {
                    if(float.Parse(gps[0], System.Globalization.CultureInfo.InvariantCulture) > 0)
                        lon = float.Parse(gps[0], System.Globalization.CultureInfo.InvariantCulture);

                    if (float.Parse(gps[1], System.Globalization.CultureInfo.InvariantCulture) < 0)
                        lat = float.Parse(gps[1], System.Globalization.CultureInfo.InvariantCulture);
                }
                catch (Exception)
                {

                }

            }

            botonBusqueda = true;
            StopAllCoroutines();
            // The arguments go in the order text, lat, lon.
            StartCoroutine(TaqueriasBusqueda(busqueda, lat, lon));
        }
        else
        {
            // Empty text reloads nearby results using the current zoom rather than 16.
            Loading.SetActive(true);
            //bloquear boton mapa
            GameObject.Find("MainTacoApp(Clone)/Map(Clone)").SendMessage("YesTouches", false); 

            botonBusqueda = true;
            StopAllCoroutines();
            if (DatosTacoApp.zoom.longitud != 0 && DatosTacoApp.zoom.latitud != 0)
                StartCoroutine(TaqueriasNear(DatosTacoApp.zoom.longitud, DatosTacoApp.zoom.latitud, DatosTacoApp.zoom.zoom));
            else
                StartCoroutine(TaqueriasNear(Input.location.lastData.longitude, Input.location.lastData.latitude, DatosTacoApp.zoom.zoom));
        }
    }
    public void AplicarFiltros()
    {
        StartCoroutine(Aplicar());
    }

    /// <summary>
    /// Waits for the end of the frame, destroys the created objects, then clears estado on every
    /// taqueria before filtering.
    /// </summary>
    IEnumerator Aplicar()
    {
        yield return new WaitForEndOfFrame();
        foreach (GameObject go in taqueriasCreadas)
        {
            Destroy(go);
        }

        taqueriasCreadas = new List<GameObject>();



        foreach (Taqueria t in taquerias)
        {
            t.estado = false;
        }

        // The first pass marks a taqueria when it has the taco of any taco filter, and sets
        // filtroTaco if anything matched. The second pass uses place filters (taco null): after a
        // taco match they only clear taquerias whose local differs; otherwise they alone set
        // estado. With filters pastor and local X, a pastor taqueria at X stays true and one
        // elsewhere turns false.
        if (miniFiltros.miniFiltros.Count != 0)
        {
            bool filtroTaco = false;
            MiniFiltro miniFiltro;
            foreach (var item in taquerias)
            {
                foreach (GameObject go in miniFiltros.miniFiltros)
                {
                    miniFiltro = go.GetComponent<MiniFiltro>();
                    if (miniFiltro.taco != null)
                    {
                        if (item.BuscarTaco(miniFiltro.taco))
                        {
                            filtroTaco = true;
                            item.estado = true;
                        }
                    }
                }
            }

            foreach (var item in taquerias)
            {
                foreach (GameObject go in miniFiltros.miniFiltros)
                {
                    miniFiltro = go.GetComponent<MiniFiltro>();
                    if (miniFiltro.taco == null)
                    {
                        if (filtroTaco)
                        {
                            if (item.local != miniFiltro.local)
                            {
                                item.estado = false;
                            }
                        }
                        else
                        {
                            if (item.local == miniFiltro.local)
                            {
                                item.estado = true;
                            }
                            else
                            {
                                item.estado = false;
                            }
                        }
                    }
                }
            }
            estadoFiltro = true;
        }
        else
        {
            estadoFiltro = false;
        }

        // When botonBusqueda is already cleared, as on the pass started from CrearTaquerias, this
        // call publishes the list.
        StartCoroutine(CrearTaquerias());
    }

    /// <summary>
    /// Yields one frame, hides loading and unlocks map touches. On a search pass it clears
    /// botonBusqueda and starts the filters, which call back here. Otherwise it copies estadoFiltro
    /// and the list to DatosTacoApp and raises actualizarMarkers.
    /// </summary>
    public override IEnumerator CrearTaquerias()
    {
        yield return null;

        Loading.SetActive(false);
        GameObject.Find("MainTacoApp(Clone)/Map(Clone)").SendMessage("YesTouches", true); 

        if (botonBusqueda)
        {
            botonBusqueda = false;
            AplicarFiltros();
        }
        else
        {
            if (!estadoFiltro)
            {
                DatosTacoApp.actualizarMarkersFiltro = false;
            }
            else
            {
                DatosTacoApp.actualizarMarkersFiltro = true;
            }

            DatosTacoApp.taqueriasBusqueda = taquerias;
            DatosTacoApp.actualizarMarkers = true;
        }

    }

    /// <summary>
    /// Receivers for the map's zoom, latitude and longitude; the values land in DatosTacoApp.zoom,
    /// which the nearby requests here read.
    /// </summary>
    public void ActualizarGPSZoom(int zoom)
    {
        DatosTacoApp.zoom.zoom = zoom;
    }
    public void ActualizarGPSLat(float lat)
    {
        DatosTacoApp.zoom.latitud = lat;
    }

    public void ActualizarGPSLog(float lon)
    {
        DatosTacoApp.zoom.longitud = lon;
    }

    /// <summary>
    /// true marks a pending refresh. false hides the map spinner and, if a refresh was pending and
    /// the search box is empty, reloads nearby results once around the saved center; with search
    /// text, the current results are kept.
    /// </summary>
    public void AnimacionLoading(bool activar)
    {
        if (activar)
        {
            actualizarMarkersMapa = true;
            loadingMapa.SetActive(true);
        }
        else
        {
            loadingMapa.SetActive(false);
            if (actualizarMarkersMapa)
            {
                actualizarMarkersMapa = false;
                if (string.IsNullOrEmpty(textoBusqueda.text))
                {
                    Loading.SetActive(true);
                    botonBusqueda = true;
                    StopAllCoroutines();
                    if (DatosTacoApp.zoom.longitud != 0 && DatosTacoApp.zoom.latitud != 0)
                        StartCoroutine(TaqueriasNear(DatosTacoApp.zoom.longitud, DatosTacoApp.zoom.latitud, DatosTacoApp.zoom.zoom));
                    else
                        StartCoroutine(TaqueriasNear(Input.location.lastData.longitude, Input.location.lastData.latitude, DatosTacoApp.zoom.zoom));
                }
            }
        }
    }

    /// <summary>
    /// Copies the stored query back into the search box.
    /// </summary>
    public void ActulizarTextoBusqueda()
    {
        textoBusqueda.text = DatosTacoApp.textoBusqueda;
    }

    /// <summary>
    /// Both save the camera before the base navigation, so Awake can restore the view later.
    /// </summary>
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
