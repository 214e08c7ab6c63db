/*
 * Shows the same taqueria results as a scrollable list of rows instead of map markers. It shares
 * the map screen's data through DatosTacoApp: cached results, search text, saved map center and
 * the chosen sort. When botonBusqueda is set, CrearTaquerias starts the filter pass Aplicar, which
 * calls it back. That second pass sorts by the checked toggle, destroys the old rows and builds
 * one row per visible taqueria. The four sort toggles are kept exclusive by the Togle handlers and
 * mirror DatosTacoApp.filtroBusqueda.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;


public class PrincipalLista : Servidor
{
    public Image fotoUsuarioBanner;
    public Text nombreUsuarioBanner;
    public Image medalla;
    public Sprite spriteNada, spriteBronce, spritePlata, spriteOro;

    public GameObject parentTaqueria;

    public GameObject prefabTaqueria;
    public GameObject prefabNoTaqueria;

    public List<GameObject> taqueriasCreadas;

    public GameObject panelFiltroTacos, panelFiltroPlace,panelCloseFiltro;
    public Color colorNormal, colorPresionado;
    public Text textoTaco, textoPlace;
    public Image botonTaco, botonPlace;
    public Sprite botonNormal, botonPresionado;

    /// <summary>
    /// Popup with the four sort toggles; Sort takes the first one that is on, in the order best,
    /// near, latest, comments.
    /// </summary>
    public GameObject popupSort;
    public Toggle best, near, latest, comments;

    /// <summary>
    /// True when the last filter pass had at least one mini-filter; rows are then built only for
    /// taquerias whose estado is true.
    /// </summary>
    private bool estadoFiltro;

    public InputField textoBusqueda;
    public AdministradorMiniFiltro miniFiltros;
    /// <summary>
    /// Set before a request so the next CrearTaquerias filters before building rows; CrearTaquerias
    /// clears it.
    /// </summary>
    private bool botonBusqueda;
    public int area = 10;
    /// <summary>
    /// Hides the shared map before anything else, then runs base.Awake and DatosTacoApp.Iniciar.
    /// BotonCerrarSort closes the popup and checks the toggle for the saved sort.
    /// </summary>
    public override void Awake()
    {
        DatosTacoApp.mapa.SetActive(false);
        base.Awake();

        DatosTacoApp.Iniciar();

        taqueriasCreadas = new List<GameObject>();

        BotonCerrarSort();

        // Same banner rules as the map screen: a nonzero idUsuario means signed in, and the medal
        // goes from none at 0 or below to gold at 3 or above.
        if (DatosTacoApp.usuario != null && DatosTacoApp.usuario.idUsuario != 0)
        {
            // Datos Usuario
            Avatar.SetActive(true);
            Logout.SetActive(true);

            Login.SetActive(false);
            Registrar.SetActive(false);

            nombreUsuarioBanner.text = DatosTacoApp.usuario.nombre;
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
    }

    // Use this for initialization
    void Start()
    {
        // Data loading happens in Start, after Awake's setup. An empty cache requests results near
        // the saved center, or near the device's last location at zoom 16 if either saved
        // coordinate is 0.
        if (DatosTacoApp.taqueriasBusqueda.Count == 0)
        {
            if (DatosTacoApp.zoom.longitud != 0 && DatosTacoApp.zoom.latitud != 0)
                StartCoroutine(TaqueriasNear(DatosTacoApp.zoom.longitud, DatosTacoApp.zoom.latitud,DatosTacoApp.zoom.zoom));
            else
                StartCoroutine(TaqueriasNear(Input.location.lastData.longitude, Input.location.lastData.latitude, 16));

        }
        else
        {
            Loading.SetActive(false);
            taquerias = DatosTacoApp.taqueriasBusqueda;
            // Cached results are built into rows here only when DatosTacoApp.minis is empty.
            if(DatosTacoApp.minis.Count == 0)
            {
                StartCoroutine(CrearTaquerias());
            }

            // After a new taqueria, the flag is cleared and botonBusqueda is set so the refetched
            // results pass through the filters.
            if(DatosNuevaTaqueria.nuevaTaqueria)
            {
                DatosNuevaTaqueria.Reset();
                botonBusqueda = true;
                if (DatosTacoApp.zoom.longitud != 0 && DatosTacoApp.zoom.latitud != 0)
                    StartCoroutine(TaqueriasNear(DatosTacoApp.zoom.longitud, DatosTacoApp.zoom.latitud, DatosTacoApp.zoom.zoom));
                else
                    StartCoroutine(TaqueriasNear(Input.location.lastData.longitude, Input.location.lastData.latitude, 16));

            }
        }
    }


    // Update is called once per frame
    void Update()
    {
        // Escape loads the scene named mainScreenMap directly, without going through
        // AdministradorEscenas.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            Application.LoadLevel("mainScreenMap");
        }
    }

    /// <summary>
    /// Parses like the map screen: with a comma, a positive first part becomes lon and a negative
    /// second part becomes lat, with 0 otherwise; parse errors are swallowed, so "abc,def" searches
    /// the text with both coordinates 0. StopAllCoroutines cancels earlier requests and filter
    /// passes.
    /// </summary>
    public void BotonBuscar()
    {
        if (!string.IsNullOrEmpty(textoBusqueda.text))
        {
            Loading.SetActive(true);
            string busqueda = textoBusqueda.text;
            DatosTacoApp.textoBusqueda = busqueda;
            float lon = 0, lat = 0;

            if (busqueda.Contains(","))
            {
                string[] gps = busqueda.Split(',');

                try
                {
                    if (float.Parse(gps[0], System.Globalization.CultureInfo.InvariantCulture) > 0)
                        lon = float.Parse(gps[0], System.Globalization.CultureInfo.InvariantCulture);

                    if (float.Parse(gps[1], System.Globalization.CultureInfo.InvariantCulture) < 0)
                        lat = float.Parse(gps[1], System.Globalization.CultureInfo.InvariantCulture);
                }
                catch (System.Exception)
                {

                }
            }

            botonBusqueda = true;
            StopAllCoroutines();
            StartCoroutine(TaqueriasBusqueda(busqueda, lat, lon));
        }
        else
        {
            // Empty text always uses the device's last location at zoom 16, not the saved map
            // center.
            Loading.SetActive(true);
            botonBusqueda = true;
            StopAllCoroutines();
            StartCoroutine(TaqueriasNear(Input.location.lastData.longitude, Input.location.lastData.latitude, 16));
        }
    }

    /// <summary>
    /// Keeps the map object alive and opens the Principal scene, the same as BotonIrMapa.
    /// </summary>
    public void BotonCancelar()
    {
        NoDestruirMapa();
        AdministradorEscenas.CargarEscena(Escenas.Principal, false);
    }

    /// <summary>
    /// Online it runs the base profile navigation; offline it shows only the connection alert.
    /// </summary>
    public override void BotonPerfil()
    {
        if (Servicios.Conexion())
        {
            base.BotonPerfil();
        }
        else
        {
            alertaConexion.SetActive(true);
        }

    }

    /// <summary>
    /// Goes back through the scene manager's back navigation.
    /// </summary>
    public void BotonAtras()
    {
        AdministradorEscenas.CargarEscenaAtras();
    }

    public void BotonIrMapa()
    {
        NoDestruirMapa();
        AdministradorEscenas.CargarEscena(Escenas.Principal, false);
    }

    /// <summary>
    /// After one frame, hides loading. On a search pass it only clears botonBusqueda and starts the
    /// filters, which call back here.
    /// </summary>
    public override IEnumerator CrearTaquerias()
    {
        yield return null;


        Loading.SetActive(false);

        if (botonBusqueda)
        {
            botonBusqueda = false;
            AplicarFiltros();
            
        }
        else
        {
            // Otherwise every old row is destroyed, and the results are sorted by the checked
            // toggle and cached back in DatosTacoApp before rows are rebuilt.
            foreach (GameObject go in taqueriasCreadas)
            {
                Destroy(go);
            }

            taqueriasCreadas = new List<GameObject>();
            Sort();

            DatosTacoApp.taqueriasBusqueda = taquerias;

            if (taquerias.Count != 0)
            {


                // With a filter active, only taquerias whose estado is true get a row; without
                // one, all do. Each row is named Taqueria_ plus the id and receives its data
                // through LlenarTaqueria.taqueria.
                foreach (Taqueria t in taquerias)
                {
                    if (!estadoFiltro)
                    {
                        GameObject myTaqueria = Instantiate(prefabTaqueria) as GameObject;
                        // Parenting this way keeps the world scale, so the local scale is reset to
                        // 1 under the list.
                        myTaqueria.transform.parent = parentTaqueria.transform;
                        myTaqueria.transform.localScale = new Vector3(1, 1, 1);
                        myTaqueria.name = "Taqueria_" + t.idTaqueria;
                        LlenarTaqueria mi = myTaqueria.GetComponent<LlenarTaqueria>();
                        mi.taqueria = t;
                        taqueriasCreadas.Add(myTaqueria);
                    }
                    else
                    {
                        if (t.estado)
                        {
                            GameObject myTaqueria = Instantiate(prefabTaqueria) as GameObject;
                            myTaqueria.transform.parent = parentTaqueria.transform;
                            myTaqueria.transform.localScale = new Vector3(1, 1, 1);
                            myTaqueria.name = "Taqueria_" + t.idTaqueria;
                            LlenarTaqueria mi = myTaqueria.GetComponent<LlenarTaqueria>();
                            mi.taqueria = t;
                            taqueriasCreadas.Add(myTaqueria);
                        }
                    }
                }
            }
            else
            {
                // An empty result list gets a single placeholder row instead; a filter that hides
                // every taqueria leaves no rows at all.
                GameObject myTaqueria = Instantiate(prefabNoTaqueria) as GameObject;
                myTaqueria.transform.parent = parentTaqueria.transform;
                myTaqueria.transform.localScale = new Vector3(1, 1, 1);
                myTaqueria.name = "Taqueria_Null";
                taqueriasCreadas.Add(myTaqueria);
            }


            // Content height is 175 per row minus 350: 4 rows give 350 and 1 row gives -175.
            // anchoredPosition zero moves the list back to its start.
            RectTransform rect = parentTaqueria.GetComponent<RectTransform>();
            rect.sizeDelta = new Vector2(rect.sizeDelta.x, (taqueriasCreadas.Count * 175) - 350);
            rect.anchoredPosition = Vector2.zero;
        }

    }

    /// <summary>
    /// Same exclusive panel toggling as the map screen: opening one panel closes the other and
    /// resets its button.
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
    /// Closes both panels and the backdrop and resets both buttons.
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
    /// Only shows the popup; the toggles keep their state until closed or applied.
    /// </summary>
    public void BotonAbrirSort()
    {
        popupSort.SetActive(true);
    }

    /// <summary>
    /// Closing discards unapplied toggle changes by checking the toggle for the stored sort again;
    /// a value outside the four cases checks none.
    /// </summary>
    public void BotonCerrarSort()
    {
        popupSort.SetActive(false);
        switch (DatosTacoApp.filtroBusqueda)
        {
            case Filtro.Best:
                best.isOn = true;
                break;
            case Filtro.Near:
                near.isOn = true;
                break;
            case Filtro.Latest:
                latest.isOn = true;
                break;
            case Filtro.Comments:
                comments.isOn = true;
                break;
        }
    }

    /// <summary>
    /// Sorts and sends ActualizarTextos to the components on this object. It then destroys the rows
    /// and reruns the filters, whose CrearTaquerias pass sorts again and rebuilds the rows.
    /// </summary>
    public void BotonAplicarSort()
    {
        Sort();

        gameObject.SendMessage("ActualizarTextos", DatosTacoApp.filtroBusqueda);


        foreach (GameObject go in taqueriasCreadas)
        {
            Destroy(go);
        }

        taqueriasCreadas = new List<GameObject>();
        AplicarFiltros();
        popupSort.SetActive(false);
    }

    /// <summary>
    /// The order of the checks decides when more than one toggle is on; with none on, the list
    /// order and the stored sort stay unchanged.
    /// </summary>
    public void Sort()
    {
        if (best.isOn)
        {
            taquerias = OrdenarTaquerias(taquerias, Filtro.Best);
            DatosTacoApp.filtroBusqueda = Filtro.Best;
        }
        else if (near.isOn)
        {
            taquerias = OrdenarTaquerias(taquerias, Filtro.Near);
            DatosTacoApp.filtroBusqueda = Filtro.Near;
        }
        else if (latest.isOn)
        {
            taquerias = OrdenarTaquerias(taquerias, Filtro.Latest);
            DatosTacoApp.filtroBusqueda = Filtro.Latest;
        }
        else if (comments.isOn)
        {
            taquerias = OrdenarTaquerias(taquerias, Filtro.Comments);
            DatosTacoApp.filtroBusqueda = Filtro.Comments;
        }
    }
    public void AplicarFiltros()
    {
        StartCoroutine(Aplicar());
    }

    /// <summary>
    /// Same rules as the map screen, but no rows are destroyed here, since CrearTaquerias does
    /// that. estado is reset; taco filters mark any taquerias that match; place filters (taco null)
    /// then narrow to their local after a taco match, or decide alone when nothing matched. With
    /// only a filter for local Y, taquerias at Y become true and all others false.
    /// </summary>
    IEnumerator Aplicar()
    {
        yield return new WaitForEndOfFrame();

        foreach (Taqueria t in taquerias)
        {
            t.estado = false;
        }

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

        StartCoroutine(CrearTaquerias());
    }

    #region
    /// <summary>
    /// Each handler unchecks the other three when its own toggle turns on. Turning one off can
    /// leave all four off, which Sort treats as no change.
    /// </summary>
    public void TogleBest()
    {
        if (best.isOn)
        {
            near.isOn = false;
            latest.isOn = false;
            comments.isOn = false;
        }
    }

    public void TogleNear()
    {
        if (near.isOn)
        {
            best.isOn = false;
            latest.isOn = false;
            comments.isOn = false;
        }
    }

    public void TogleLatest()
    {
        if (latest.isOn)
        {
            best.isOn = false;
            near.isOn = false;
            comments.isOn = false;
        }
    }

    public void TogleComments()
    {
        if (comments.isOn)
        {
            best.isOn = false;
            near.isOn = false;
            latest.isOn = false;
        }
    }
    #endregion

    /// <summary>
    /// Restores the stored query to the search box.
    /// </summary>
    public void ActulizarTextoBusqueda()
    {
        textoBusqueda.text = DatosTacoApp.textoBusqueda;
    }

}
