/*
 * Builds one map marker per entry in DatosTacoApp.taqueriasBusqueda and keeps lists used to hide,
 * reshow and close markers and their popups. Update rebuilds the markers whenever the shared
 * actualizarMarkers flag is set and the search list is non-empty. It clears the flag first, so
 * each request causes one rebuild. CargarMarcadores destroys the previous markers and starts a
 * delayed coroutine per entry. The remaining methods are getters and setters that other components
 * use to share map state.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using TacoApp.Dominio;
using TacoApp.Servicios.Web;


public class LlenarMarkersMapa : MonoBehaviour {

	private bool mapaCargado = false;
	private List<GameObject> markers = new List<GameObject>();
	private List<GameObject> markersSetFalse = new List<GameObject>();
	private bool refSearch = false;
	
	private int auxSearch;

	private List<GameObject> poputActives = new List<GameObject>();
	
	private bool cargar = true;

	// Use this for initialization
	void Start () {
		DatosTacoApp.Iniciar ();
	}
	
	// Update is called once per frame
	void Update () {
		// Keeps this object 20 units above the object tagged MainTacoApp on y. New markers are
		// created at this position, so they start there.
		if (GameObject.FindGameObjectWithTag ("MainTacoApp") != null) {
			transform.position = new Vector3 (transform.position.x, 
		                                  GameObject.FindGameObjectWithTag ("MainTacoApp").transform.position.y + 20, 
		                                  transform.position.z);
		}

		if (DatosTacoApp.taqueriasBusqueda.Count != 0 && DatosTacoApp.actualizarMarkers == true) {
			DatosTacoApp.actualizarMarkers = false;
			CargarMarcadores();
		}
	}

	public void CargarMarcadores() {
		// Stopping coroutines first cancels markers from an earlier load that are still waiting,
		// so they are not added to the fresh lists.
		StopAllCoroutines();
		foreach (GameObject g in markers) {
			Destroy(g);
		}
		markers = new List<GameObject>();
		markersSetFalse = new List<GameObject>();
		poputActives = new List<GameObject>();

		foreach (Taqueria taqueria in DatosTacoApp.taqueriasBusqueda) {
			// With actualizarMarkersFiltro set, only entries whose estado is true get a marker;
			// otherwise every entry does.
			if(DatosTacoApp.actualizarMarkersFiltro == true){
				if(taqueria.estado == true){
					StartCoroutine(CrearMarcador(taqueria));
				}
			}else{
				StartCoroutine(CrearMarcador(taqueria));
			}
		}
	}

	IEnumerator CrearMarcador(Taqueria taqueria){
		
		// Each marker is created after a short delay, so markers keep appearing after
		// CargarMarcadores returns; a rebuild meanwhile stops the ones still waiting.
		yield return new WaitForSeconds(0.1f);
		
		GameObject myMarker = Instantiate (Resources.Load ("UsuarioMap"), transform.position, Quaternion.identity) as GameObject;
		// The id in the name makes the GameObject.Find paths below specific to this marker, and
		// the lat/lon preference keys follow it, e.g. id 12 gives Marker12Lat and Marker12Lon.
		myMarker.name = "Marker" + taqueria.idTaqueria;
		myMarker.transform.parent = GameObject.Find ("Markers").transform;
		PlayerPrefs.SetFloat(myMarker.name+"Lat", float.Parse (taqueria.latitud, System.Globalization.CultureInfo.InvariantCulture));
		PlayerPrefs.SetFloat(myMarker.name+"Lon", float.Parse (taqueria.longitud, System.Globalization.CultureInfo.InvariantCulture));
		
		GameObject poput = GameObject.Find ("Marker" + taqueria.idTaqueria + "/poputInfo");
		// The children are renamed with the id so later lookups by name reach this marker's popup
		// and image and not another's.
		poput.name = "poputInfo" + taqueria.idTaqueria;
		GameObject img = GameObject.Find ("Marker" + taqueria.idTaqueria + "/Imagen");
		img.name = "Imagen" + taqueria.idTaqueria;
		
		PoputMarker poputMarker = GameObject.Find ("Marker" + taqueria.idTaqueria).transform.GetComponent<PoputMarker> ();
		poputMarker.taqueria = taqueria;
		poputMarker.id = taqueria.idTaqueria;

		MostrarOcultarPoput mostrarOcultarPoput = GameObject.Find ("Marker"+taqueria.idTaqueria+"/Imagen"+taqueria.idTaqueria).transform.GetComponent<MostrarOcultarPoput> ();
		mostrarOcultarPoput.num_Comentarios = taqueria.cantidadComentarios;
		
		
		markers.Add (myMarker);
	}

	public void SetMarkerFalse(GameObject marker) {
		markersSetFalse.Add (marker);
	}

	public List<GameObject> GetMarkersFalse() {
		return markersSetFalse;
	}

	public void MapaCargado(){
		mapaCargado = true;
	}

	public void MapaCargando() {
		mapaCargado = false;
	}

	public bool GetMapaCargado() {
		return mapaCargado;
	}
	
	public void SetSeleccionLista(int num) {
		auxSearch = num;
	}
	
	public int GetSeleccionLista() {
		return auxSearch;
	}
	
	public void SetReferenciaSearch(bool refSearch) {
		this.refSearch = refSearch;
	}
	
	public bool GetReferenciaSearch () {
		return refSearch;
	}

	public void MostrarTodosMarkers() {
		// Reactivates every marker recorded through SetMarkerFalse and empties the list.
		foreach (GameObject g in markersSetFalse) {
			g.SetActive(true);
		}
		markersSetFalse.Clear ();
	}

	public void MostrarUnMarker(int num) {
		foreach (GameObject g in markersSetFalse) {
			g.SetActive(true);
		}
		for (int i = 0; i < markersSetFalse.Count; i++){
		}
		markersSetFalse.Clear ();
	}

	public void SetPoputActive(GameObject poput) {
		poputActives.Add (poput);
	}
	
	public void OcultarPoputActivos() {
		// Hides the recorded popups without clearing the list; the list is replaced only when
		// CargarMarcadores runs.
		foreach (GameObject g in poputActives) {
			g.SetActive(false);
		}
	}
	
	private Texture2D CargarImagenBoton(String img) {
		return (Texture2D) Resources.Load (img, typeof(Texture2D));
	}
}
