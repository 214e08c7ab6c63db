/*
 * Fetches taquerias, comentarios and usuario data from a web backend and exposes the results
 * through public fields and boolean flags that other code polls. Each public coroutine posts a
 * WWWForm and splits the text reply into Taqueria, Comentario or Usuario objects. It then starts
 * follow-up requests per object that fill in text and images and set that object's estado flags. A
 * polling coroutine waits until every object's flags are set, then raises the matching
 * estadoBusqueda flag and calls a virtual Crear hook, so subclasses override those hooks and the
 * Press, Move and Release touch hooks. The class also routes mouse or touch raycasts to those
 * hooks and runs scene-changing buttons that keep the shared map object alive across loads.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class Servidor : MonoBehaviour {

	/// <summary>
	/// Every request appends a relative script or image path to this base, so the value must end
	/// with a slash; the environment variable takes precedence over the built-in default when it is
	/// set.
	/// </summary>
	public static readonly string urlServer = Environment.GetEnvironmentVariable("JUEGO_SERVIDOR") ?? "http://203.0.113.10/tacopedia/";

	/// <summary>
	/// Name and value of the form field pair that is added first to almost every POST below.
	/// </summary>
	public const string nombreClave = "API_KEY_NAME";
	public const string clave = "API_KEY_PLACEHOLDER";

	//Variables HideInInspector
	[HideInInspector]
	public ResultadoTransaccion resultadoTransaccion;

	/// <summary>
	/// The single taqueria built by Taqueria(int); estadoBusquedaTaqueria turns true only after its
	/// name, address and image requests have all finished.
	/// </summary>
	[HideInInspector]
	public Taqueria taqueria;
	[HideInInspector]
	public bool estadoBusquedaTaqueria;
	/// <summary>
	/// Rebuilt as a new list by each Taquerias* coroutine; estadoBuquedaTaquerias turns true once
	/// every entry has its name and address and the list has been sorted.
	/// </summary>
	[HideInInspector]
	public List<Taqueria> taquerias;
	[HideInInspector]
	public bool estadoBuquedaTaquerias;

	/// <summary>
	/// Filled by Comentarios; estadoBusquedaComentarios turns true after each comment's image,
	/// username, title and text requests have reported back.
	/// </summary>
	[HideInInspector]
	public List<Comentario> comentarios;
	[HideInInspector]
	public bool estadoBusquedaComentarios;
	
	/// <summary>
	/// Set by Usuario; it is null after a rejected login, and estadoBusquedaUsuario marks the end
	/// of the lookup in both the success and failure cases.
	/// </summary>
	[HideInInspector]
	public Usuario usuario;
	[HideInInspector]
	public bool estadoBusquedaUsuario;
	/// <summary>
	/// Each comparacion value is meaningful only after its estadoComparacion flag is true; see
	/// CompararUsername and CompararCorreo.
	/// </summary>
	[HideInInspector]
	public bool comparacionUsuario;
	[HideInInspector]
	public bool estadoComparacionUsuario;
	[HideInInspector]
	public bool comparacionCorreo;
	[HideInInspector]
	public bool estadoComparacionCorreo;
	
	/// <summary>
	/// SetComentario switches this to Ejecucion and then Terminado, so callers can poll it to learn
	/// when the save has finished.
	/// </summary>
	[HideInInspector]
	public EstadoTransaccion estadoTransaccion = EstadoTransaccion.Disponible;

	/// <summary>
	/// Reused by every Touch call; hitNamePress keeps the name of the object hit on the last press
	/// so subclasses can compare it later in Move or Release.
	/// </summary>
	private Ray touchPosition;
	private RaycastHit hitCollision;
	[HideInInspector]
	public string hitNamePress;

	public GameObject alertaConexion;

	//Variables Publicas
	public GameObject Avatar, Logout, Login, Registrar;
	public GameObject poputTM;
	public GameObject Loading;

	//Funciones
	public virtual void Awake () {
		// Initializes the static data holders before any scene code uses them; taquerias starts as
		// an empty list so code that loops over it before the first search finds nothing instead
		// of null.
		DatosTacoApp.Iniciar();
		DatosNuevaCuenta.Iniciar();
		DatosNuevaTaqueria.Iniciar();
		AdministradorEscenas.Iniciar();
		taquerias = new List<Taqueria>();
	}

	public virtual void BotonPerfil () {
		// Marks the map to survive the scene change before the Perfil scene loads.
		NoDestruirMapa();
		AdministradorEscenas.CargarEscena(Escenas.Perfil, true);
	}

	/// <summary>
	/// Re-checks every 0.5 s and schedules itself again while a transaction is in Ejecucion; it
	/// stops once the state becomes Terminado or Disponible.
	/// </summary>
	IEnumerator TransaccionActual () {
		yield return new WaitForSeconds(0.5f);
		switch (estadoTransaccion) {
		case EstadoTransaccion.Terminado:
			break;
		case EstadoTransaccion.Ejecucion:
			StartCoroutine(TransaccionActual());
			break;
		case EstadoTransaccion.Disponible:
			break;
		}
	}

	#region Taquerias
	/// <summary>
	/// Obtiene una taqueria en especifico de la BD
	/// </summary>
	/// <param name="idTaqueria">Id taqueria.</param>
	public IEnumerator Taqueria (int idTaqueria) {

		// If the request fails, this empty instance stays in place, so the follow-up downloads
		// below still start for it.
		taqueria = new Taqueria();

		//Crear Conexion
		string url = "ObtenerTaqueria.php";
		WWWForm form = new WWWForm();
		form.AddField(nombreClave, clave);
		form.AddField("idTaqueria", idTaqueria);
		WWW w = new WWW(urlServer + url, form);
		yield return w;

		//Manejar Datos
		if(string.IsNullOrEmpty(w.error)) {
			// CastTaqueria returns null when the header fields fail to parse; in that case no
			// follow-up starts and estadoBusquedaTaqueria is left unchanged.
			taqueria = CastTaqueria(Servicios.Encoding(w));
		}

		//Complementar Taqueria
		if(taqueria != null) {
			StartCoroutine(TaqueriaTextura(taqueria));
			StartCoroutine(TaqueriaNombre(taqueria));
			StartCoroutine(TaqueriaDireccion(taqueria));
			// Only this single-item path downloads the image, so EstadoDescargaTaqueria also waits
			// on estadoTextura.
			StartCoroutine(EstadoDescargaTaqueria(taqueria));
		}
	}

	/// <summary>
	/// Polls every 0.5 s until the name, address and texture flags of t are all true, then raises
	/// estadoBusquedaTaqueria; it keeps rescheduling for as long as any flag stays false.
	/// </summary>
	IEnumerator EstadoDescargaTaqueria (Taqueria t) {
		yield return new WaitForSeconds(0.5f);
		bool myEstado = true;
		if(!t.estadoNombre || !t.estadoDireccion || !t.estadoTextura) {
			myEstado = false;
		} 
		if(!myEstado) {
			StartCoroutine(EstadoDescargaTaqueria(t));
		} else {
			estadoBusquedaTaqueria = true;
		}
	}

	public IEnumerator Taquerias () {

		taquerias = new List<Taqueria>();
		Taqueria taqueria = new Taqueria();
		
		//Crear Conexion
		string url = "ObtenerTaquerias.php";
		WWWForm form = new WWWForm();
		form.AddField(nombreClave, clave);
		// Uses the device's last known location, so location services must already be running for
		// these values to be meaningful.
		form.AddField("Longitud", "" + Input.location.lastData.longitude);
		form.AddField("Latitud", "" + Input.location.lastData.latitude);
		WWW w = new WWW(urlServer + url, form);
		yield return w;
		
		//Manejar Datos
		if(string.IsNullOrEmpty(w.error)) {
			string[] datosTaquerias = Servicios.Encoding(w).Split('|');
			foreach(string d in datosTaquerias) {
				// Drops pieces too short to be a record, such as the empty string that follows a
				// trailing '|'.
				if(d.Length > 11) {
					taqueria = CastTaqueria(d);
					if(taqueria != null) {
						taquerias.Add(taqueria);
					}
				}
			}
		}

		//Cargar Complementos
		foreach(Taqueria t in taquerias) {
			if(t != null) {
				StartCoroutine(TaqueriaNombre(t));
				StartCoroutine(TaqueriaDireccion(t));
				// Yields between items so the two requests for each taqueria start on successive
				// frames instead of all at once.
				yield return new WaitForSeconds(0.0f);
			}
		}
		// Zero initial delay: the first completeness check runs on the next frame, and later
		// checks repeat every 0.5 s.
		StartCoroutine(EstadoDescargaTaquerias(0f));
	}

	/// <summary>
	/// Same flow as Taquerias, but the caller supplies the centre point and the radius in metros
	/// that is sent as Area.
	/// </summary>
	public IEnumerator TaqueriasArea (double longitud, double latitud, int metros) {
		
		taquerias = new List<Taqueria>();
		Taqueria taqueria = new Taqueria();
		
		//Crear Conexion
		string url = "ObtenerTaqueriasArea.php";
		WWWForm form = new WWWForm();
		form.AddField(nombreClave, clave);
		form.AddField("Longitud", "" + longitud);
		form.AddField("Latitud", "" + latitud);
		form.AddField("Area", metros);
		WWW w = new WWW(urlServer + url, form);
		yield return w;
		
		//Manejar Datos
		if(string.IsNullOrEmpty(w.error)) {
			string[] datosTaquerias = Servicios.Encoding(w).Split('|');
			foreach(string d in datosTaquerias) {
				if(d.Length > 11) {
					taqueria = CastTaqueria(d);
					if(taqueria != null) {
						taquerias.Add(taqueria);
					}
				}
			}
		}
		
		//Cargar Complementos
		foreach(Taqueria t in taquerias) {
			if(t != null) {
				StartCoroutine(TaqueriaNombre(t));
				StartCoroutine(TaqueriaDireccion(t));
				yield return new WaitForSeconds(0f);
			}
		}
		StartCoroutine(EstadoDescargaTaquerias(0f));
	}

	public IEnumerator TaqueriasNear (double longitud, double latitud, int zoom){
		taquerias = new List<Taqueria>();
		Taqueria taqueria = new Taqueria();
		
		// Turns a map zoom level into a search radius that halves with each zoom step, from
		// 1638400 at zoom 5 down to 200 at zoom 18; for example, zoom 12 gives 12800 and zoom 13
		// gives 6400, and any level outside 5 to 18 falls back to 1600, the same value as zoom 15.
		int metros = 0;
		
		switch(zoom){
		case 5:
			metros = 1638400;
			break;
		case 6:
			metros = 819200;
			break;
		case 7:
			metros = 409600;
			break;
		case 8:
			metros = 204800;
			break;
		case 9:
			metros = 102400;
			break;
		case 10:
			metros = 51200;
			break;
		case 11:
			metros = 25600;
			break;
		case 12:
			metros = 12800;
			break;
		case 13:
			metros = 6400;
			break;
		case 14:
			metros = 3200;
			break;
		case 15:
			metros = 1600;
			break;
		case 16:
			metros = 800;
			break;
		case 17:
			metros = 400;
			break;
		case 18:
			metros = 200;
			break;
		default:
			metros = 1600;
			break;
		}
		
		//Crear Conexion
		string url = "ObtenerTaqueriasArea.php";
		WWWForm form = new WWWForm();
		form.AddField(nombreClave, clave);
		form.AddField("Longitud", "" + longitud);
		form.AddField("Latitud", "" + latitud);
		form.AddField("Area", metros);
		WWW w = new WWW(urlServer + url, form);
		yield return w;
		
		//Manejar Datos
		if(string.IsNullOrEmpty(w.error)) {
			string[] datosTaquerias = Servicios.Encoding(w).Split('|');
			foreach(string d in datosTaquerias) {
				if(d.Length > 11) {
					taqueria = CastTaqueria(d);
					if(taqueria != null) {
						taquerias.Add(taqueria);
					}
				}
			}
		}
		
		//Cargar Complementos
		// Walks a copy, since the list screen's filter pass may sort taquerias between these yields.
		foreach(Taqueria t in taquerias.ToArray()) {
			if(t != null) {
				StartCoroutine(TaqueriaNombre(t));
				StartCoroutine(TaqueriaDireccion(t));
				yield return new WaitForSeconds(0f);
			}
		}
		StartCoroutine(EstadoDescargaTaquerias(0f));
	}

	/// <summary>
	/// Sends the search text together with both the device GPS position and the given map point,
	/// plus an Idioma code of "Esp" when the system language is Spanish and "Eng" otherwise.
	/// </summary>
	public IEnumerator TaqueriasBusqueda (string busqueda,double longitud, double latitud) {
		taquerias = new List<Taqueria>();
		Taqueria taqueria = new Taqueria();
		
		//Crear Conexion
		string url = "ObtenerTaqueriasBusqueda.php";
		WWWForm form = new WWWForm();
		form.AddField(nombreClave, clave);
		form.AddField("Taqueria", busqueda);
		form.AddField("LatitudGPS", "" + Input.location.lastData.latitude);
		form.AddField("LongitudGPS", "" + Input.location.lastData.longitude);
		form.AddField("Longitud", "" + longitud);
		form.AddField("Latitud", "" + latitud);
		if(Application.systemLanguage == SystemLanguage.Spanish){
			form.AddField("Idioma", "Esp");
		} else {
			form.AddField("Idioma", "Eng");
		}
		WWW w = new WWW(urlServer + url, form);
		yield return w;
		
		//Manejar Datos
		if(string.IsNullOrEmpty(w.error)) {
			string[] datosTaquerias = Servicios.Encoding(w).Split('|');
			foreach(string d in datosTaquerias) {
				if(d.Length > 11) {
					taqueria = CastTaqueria(d);
					if(taqueria != null) {
						taquerias.Add(taqueria);
					}
				}
			}
		}
		
		//Cargar Complementos
		foreach(Taqueria t in taquerias) {
			if(t != null) {
				StartCoroutine(TaqueriaNombre(t));
				StartCoroutine(TaqueriaDireccion(t));
				yield return new WaitForSeconds(0f);
			}
		}
		StartCoroutine(EstadoDescargaTaquerias(0f));
	}

	/// <summary>
	/// Same zoom-to-metros table and parsing as TaqueriasNear, but it posts to the Latest script;
	/// nothing in this class starts it.
	/// </summary>
	IEnumerator TaqueriasLatest (double longitud, double latitud, int zoom) {
		taquerias = new List<Taqueria>();
		Taqueria taqueria = new Taqueria();
		
		int metros = 0;
		
		switch(zoom){
		case 5:
			metros = 1638400;
			break;
		case 6:
			metros = 819200;
			break;
		case 7:
			metros = 409600;
			break;
		case 8:
			metros = 204800;
			break;
		case 9:
			metros = 102400;
			break;
		case 10:
			metros = 51200;
			break;
		case 11:
			metros = 25600;
			break;
		case 12:
			metros = 12800;
			break;
		case 13:
			metros = 6400;
			break;
		case 14:
			metros = 3200;
			break;
		case 15:
			metros = 1600;
			break;
		case 16:
			metros = 800;
			break;
		case 17:
			metros = 400;
			break;
		case 18:
			metros = 200;
			break;
		default:
			metros = 1600;
			break;
		}
		
		//Crear Conexion
		string url = "ObtenerTaqueriasLatest.php";
		WWWForm form = new WWWForm();
		form.AddField("Longitud", "" + longitud);
		form.AddField("Latitud", "" + latitud);
		form.AddField("Area", metros);
		WWW w = new WWW(urlServer + url, form);
		yield return w;
		
		//Manejar Datos
		if(string.IsNullOrEmpty(w.error)) {
			string[] datosTaquerias = Servicios.Encoding(w).Split('|');
			foreach(string d in datosTaquerias) {
				if(d.Length > 11){
					taqueria = CastTaqueria(d);
					if(taqueria != null) {
						taquerias.Add(taqueria);
					}
				}
			}
		}
		
		//Cargar Complementos
		foreach(Taqueria t in taquerias) {
			if(t != null) {
				StartCoroutine(TaqueriaNombre(t));
				StartCoroutine(TaqueriaDireccion(t));
				yield return new WaitForSeconds(0.0f);
			}
		}
		StartCoroutine(EstadoDescargaTaquerias(0f));
	}

	/// <summary>
	/// Sets estadoTextura even when the image download fails, so waiters finish and imagen simply
	/// keeps its previous value.
	/// </summary>
	public IEnumerator TaqueriaTextura(Taqueria t) {
		string url = "Imagenes/Taqueria/Taqueria_" + t.idTaqueria + ".jpg";
		WWW w = new WWW(urlServer + url);
		yield return w;

		if(string.IsNullOrEmpty(w.error)) {
			if(w.texture != null) {
				t.imagen = w.texture;
			}
		} 
		t.estadoTextura = true;
	}

	/// <summary>
	/// On a network error it waits 1 s and starts a new attempt, with no limit on retries;
	/// estadoNombre becomes true only when a decoded reply is present.
	/// </summary>
	IEnumerator TaqueriaNombre(Taqueria t){
		//Crear Conexion
		string url = "ObtenerNombreTaqueria.php";
		WWWForm form = new WWWForm();
		form.AddField(nombreClave, clave);
		form.AddField("idTaqueria", t.idTaqueria);
		WWW w = new WWW(urlServer + url, form);
		yield return w;
		
		//Manejar Datos
		if(string.IsNullOrEmpty(w.error)) {
			if(Servicios.Encoding(w) != null) {
				t.taqueria = Servicios.Encoding(w);
				t.estadoNombre = true;
			}
		} else {
			yield return new WaitForSeconds(1f);
			StartCoroutine(TaqueriaNombre(t));
		}
	}
	
	/// <summary>
	/// Mirrors TaqueriaNombre for the address: it retries every second on errors and sets
	/// estadoDireccion only after a successful reply.
	/// </summary>
	IEnumerator TaqueriaDireccion(Taqueria t){
		//Crear Conexion
		string url = "ObtenerDireccionTaqueria.php";
		WWWForm form = new WWWForm();
		form.AddField(nombreClave, clave);
		form.AddField("idTaqueria", t.idTaqueria);
		WWW w = new WWW(urlServer + url, form);
		yield return w;
		
		//Manejar Datos
		if(string.IsNullOrEmpty(w.error)) {
			if(Servicios.Encoding(w) != null) {
				t.direccion = Servicios.Encoding(w);
				t.estadoDireccion = true;
			}
		} else {
			yield return new WaitForSeconds(1f);
			StartCoroutine(TaqueriaDireccion(t));
		}
	}

	/// <summary>
	/// Waits tiempoEspera, then checks that every taqueria has both name and address; if not, it
	/// checks again every 0.5 s. An empty list passes at once. When all are done, it sorts with the
	/// current search filter, raises the flag and calls the CrearTaquerias hook.
	/// </summary>
	IEnumerator EstadoDescargaTaquerias (float tiempoEspera) {
		yield return new WaitForSeconds(tiempoEspera);
		bool myEstado = true;
		foreach(Taqueria t in taquerias) {
			if(!t.estadoNombre || !t.estadoDireccion) {
				myEstado = false;
			}
		}
		if(!myEstado) {
			StartCoroutine(EstadoDescargaTaquerias(0.5f));
		} else {
			taquerias = OrdenarTaquerias(taquerias,DatosTacoApp.filtroBusqueda);
			estadoBuquedaTaquerias = true;
			StartCoroutine(CrearTaquerias());
		}
	}

	/// <summary>
	/// Empty hook that subclasses override to build their views once the list is ready and sorted.
	/// </summary>
	public virtual IEnumerator CrearTaquerias () {
		yield return null;
	}

	/// <summary>
	/// Parses one record of the form "header*tacos": the header holds 11 '+'-separated fields in
	/// the order assigned below, and the tacos part is a '-'-separated list of "id+Esp+Eng"
	/// entries. For example, "...*4+a+b-9+c+d-" yields two tacos, with ids 4 and 9.
	/// </summary>
	public Taqueria CastTaqueria (string texto) {
		Taqueria taqueria = new Taqueria();
		TacoTW taco = new TacoTW();
		string[] datos = null;
		string[] datosT = null;
		string[] datosTacos = null;
		try {
			// With no '*' in the text, datos[1] throws after datosT has been set, so the header is
			// still parsed and datosTacos stays null. With null text, nothing is set, and the
			// method returns a default Taqueria whose tacos list was never created.
			datos = texto.Split(new char[] {'*'});
			datosT = datos[0].Split(new char[] {'+'});
			datosTacos = datos[1].Split(new char[] {'-'});
		}
		catch(Exception e1) {
			Debug.Log("Error Split Datos: " + e1);
		}

		//Taqueria
		if(datosT != null) {
			try {
				taqueria = new Taqueria();
				taqueria.tacos = new List<TacoTW>();
				taqueria.idTaqueria = int.Parse(datosT[0]);
				taqueria.idUsuario = int.Parse(datosT[1]);
				taqueria.local = (Local) int.Parse(datosT[2]);
				taqueria.longitud = datosT[3];
				taqueria.latitud = datosT[4];
				taqueria.day = int.Parse(datosT[5]);
				taqueria.month = int.Parse(datosT[6]);
				taqueria.year = int.Parse(datosT[7]);
				taqueria.cantidadComentarios = int.Parse(datosT[8]);
				taqueria.calificacion = int.Parse(datosT[9]);
				taqueria.distancia = int.Parse(datosT[10]);
			}
			catch(Exception e2) {
				// A missing or non-numeric header field makes the whole taqueria null. Any taco
				// entries that follow then throw on taqueria.tacos inside their own try, are
				// logged, and null is returned.
				taqueria = null;
				Debug.Log("Error Taqueria: " + e2);
			}
		}
		
		//Tacos
		if(datosTacos != null) {
			foreach(string t in datosTacos) {
				// Skips the empty piece that a trailing '-' leaves; an entry with fewer than three
				// parts is logged and skipped while the others are kept.
				if(t != string.Empty) {
					string[] datosTacosTEMP = t.Split(new char[] {'+'});
					try {
						taco = new TacoTW();
						taco.idTaco = int.Parse(datosTacosTEMP [0]);
						taco.Esp = datosTacosTEMP [1];
						taco.Eng = datosTacosTEMP [2];
						taqueria.tacos.Add(taco);
					}
					catch(Exception e2) {
						Debug.Log("Error Taco: " + e2);
					}
				}
			}
		}

		return taqueria;
	}

	/// <summary>
	/// Sorts the list in place and returns the same list. For each position t it compares every
	/// later entry and swaps when that entry ranks higher, so position t ends up holding the best
	/// remaining entry. Entries whose idTaqueria equals the one currently at t are removed on the
	/// way. Filter values not listed below only remove duplicates.
	/// </summary>
	public List<Taqueria> OrdenarTaquerias (List<Taqueria> taquerias, Filtro filtro) {
		Taqueria tTemp = new Taqueria ();
		for (int t = 0; t<= taquerias.Count-1; t++) {
			for (int tt = t+1; tt <= taquerias.Count-1; tt++) {
				if (taquerias[t].idTaqueria == taquerias[tt].idTaqueria) {
					// After the removal the next item shifts into index tt, so tt is decremented
					// so that the loop revisits the same index.
					taquerias.RemoveAt(tt);
					tt--;
					continue;
				}

				switch (filtro) {
				// Highest calificacion first. For example, [3,5,4] becomes [5,3,4] at t=0 and then
				// [5,4,3] at t=1.
				case Filtro.Best:
					if (taquerias[t].calificacion < taquerias[tt].calificacion) {
						tTemp = taquerias[tt];
						taquerias [tt] = taquerias [t];
						taquerias [t] = tTemp;
					}
					break;
				// Smallest distancia first, the only ascending ordering here.
				case Filtro.Near:
					if (taquerias[t].distancia > taquerias[tt].distancia) {
						tTemp = taquerias[tt];
						taquerias [tt] = taquerias [t];
						taquerias [t] = tTemp;
					}
					break;
				// Newest first, comparing year, then month, then day; swapping only when t is
				// strictly older keeps entries with equal dates in place.
				case Filtro.Latest:
					if (taquerias[t].year < taquerias[tt].year) {
						tTemp = taquerias[tt];
						taquerias [tt] = taquerias [t];
						taquerias [t] = tTemp;
					} else if ((taquerias[t].year == taquerias[tt].year) && (taquerias[t].month < taquerias[tt].month)) {
						tTemp = taquerias[tt];
						taquerias [tt] = taquerias [t];
						taquerias [t] = tTemp;	
					} else if ((taquerias[t].year == taquerias[tt].year) && (taquerias[t].month == taquerias[tt].month) && (taquerias[t].day < taquerias[tt].day)) {
						tTemp = taquerias[tt];
						taquerias [tt] = taquerias [t];
						taquerias [t] = tTemp;
					}
					break;
				// Most comentarios first.
				case Filtro.Comments:
					if (taquerias[t].cantidadComentarios < taquerias[tt].cantidadComentarios) {
						tTemp = taquerias[tt];
						taquerias [tt] = taquerias [t];
						taquerias [t] = tTemp;
					}
					break;
				}
			}
		}
		return taquerias;
	}
	#endregion
	#region Comentarios
	/// <summary>
	/// Reads '|'-separated records with seven '-'-separated integer fields in the order assigned
	/// below. Records that fail to parse are logged and skipped, and each kept comment then starts
	/// four follow-up downloads.
	/// </summary>
	public IEnumerator Comentarios (int idTaqueria) {
	
		comentarios = new List<Comentario>();
		Comentario comentario = new Comentario();
		
		//Crear Conexion
		string url = "ObtenerComentarios.php";
		WWWForm form = new WWWForm();
		form.AddField(nombreClave,clave);
		form.AddField("idTaqueria", idTaqueria);
		WWW w = new WWW(urlServer + url,form);
		yield return w;
		
		//Manejar Datos
		if(string.IsNullOrEmpty(w.error)) {
			if(Servicios.Encoding(w) != null){
				string texto = Servicios.Encoding(w);
				string[] datos = texto.Split('|');
				foreach(string d in datos) {
					if(d != string.Empty) {
						string[] datosComentario = d.Split('-');
						try {
							comentario = new Comentario();
							comentario.idComentario = int.Parse(datosComentario[0]);
							comentario.idTaqueria = int.Parse(datosComentario[1]);
							comentario.idUsuario = int.Parse(datosComentario[2]);
							comentario.nivel = int.Parse(datosComentario[3]);
							comentario.reputacion = int.Parse(datosComentario[4]);
							comentario.calificacion = int.Parse(datosComentario[5]);
							comentario.comentariosSubidos = int.Parse(datosComentario[6]);
							comentarios.Add(comentario);
						}
						catch (Exception e) {
							Debug.Log("Error: " + e);
						}
					}
				}	
			}
		}
		
		//Descargar Datos Restantes
		foreach(Comentario c in comentarios) {
			if(c != null) {
				StartCoroutine(ComentarioTextura(c));
				StartCoroutine(ComentarioNombre(c));
				StartCoroutine(TituloComentario(c));
				StartCoroutine(Comentario(c));
				yield return new WaitForSeconds(0f);
			}
		}
		
		StartCoroutine(EstadoDescargaComentarios(0f));
	}

	/// <summary>
	/// Looks up the author's account image by idUsuario, and sets estadoTextura whether or not the
	/// image arrives.
	/// </summary>
	IEnumerator ComentarioTextura(Comentario c) {
		string url = "Imagenes/Cuenta/Cuenta_" + c.idUsuario + ".jpg";
		WWW w = new WWW(urlServer + url);
		yield return w; 
		
		if(string.IsNullOrEmpty(w.error)) {
			if(w.texture != null) {
				c.imagen = w.texture;
			}
		} 
		c.estadoTextura = true;
	}
	
	/// <summary>
	/// Posts the author's idUsuario with an extra Key field. estadoUsername is set after the
	/// request whether or not it succeeded, so the completeness check cannot stall on a failed
	/// name.
	/// </summary>
	IEnumerator ComentarioNombre(Comentario c) {
		//Crear Conexion
		if(c != null) {
			string url = "ObtenerUsername.php";
			WWWForm form = new WWWForm();
			form.AddField(nombreClave, clave);
			form.AddField("idUsuario", c.idUsuario);
			form.AddField("Key", "USERNAME_KEY_PLACEHOLDER");
			WWW w = new WWW(urlServer + url, form);
			yield return w;
			
			//Manejar Datos
			if(string.IsNullOrEmpty(w.error)) {
				if(Servicios.Encoding(w) != null) {
					c.nombre = Servicios.Encoding(w);
				}
			} 
		}
		c.estadoUsername = true;
	}
	
	/// <summary>
	/// Fetches the body text by idComentario; like the other comment helpers, it sets its flag on
	/// failure too.
	/// </summary>
	IEnumerator Comentario(Comentario c) {
		//Crear Conexion
		string url = "ObtenerComentario.php";
		WWWForm form = new WWWForm();
		form.AddField(nombreClave, clave);
		form.AddField("idComentarios", c.idComentario);
		WWW w = new WWW(urlServer + url, form);
		yield return w;

		//Manejar Datos
		if(string.IsNullOrEmpty(w.error)) {
			if(Servicios.Encoding(w) != null) {
				c.comentario = Servicios.Encoding(w);
			}
		} 
		c.estadoComentario = true;
	}

	IEnumerator TituloComentario (Comentario c) {
		//Crear Conexion
		string url = "ObtenerTituloComentario.php";
		WWWForm form = new WWWForm();
		form.AddField(nombreClave, clave);
		form.AddField("idComentarios", c.idComentario);
		WWW w = new WWW(urlServer + url, form);
		yield return w;
		
		//Manejar Datos
		if(string.IsNullOrEmpty(w.error)) {
			if(Servicios.Encoding(w) != null) {
				c.titulo = Servicios.Encoding(w);
			}
		} 
		c.estadoTitulo = true;
	}
	
	/// <summary>
	/// Waits tiempoEspera, then rechecks every 0.5 s until all four flags of every comment are
	/// true. An empty list passes immediately. It then raises estadoBusquedaComentarios and calls
	/// the CrearComentarios hook.
	/// </summary>
	IEnumerator EstadoDescargaComentarios (float tiempoEspera) {
		yield return new WaitForSeconds(tiempoEspera);
		bool myEstado = true;
		foreach(Comentario c in comentarios) {
			if(!c.estadoTextura || !c.estadoUsername || !c.estadoTitulo || !c.estadoComentario) {
				myEstado = false;
			}
		}
		if(!myEstado) {
			StartCoroutine(EstadoDescargaComentarios(0.5f));
		} else {
			estadoBusquedaComentarios = true;
			StartCoroutine(CrearComentarios());
		}
	}

	/// <summary>
	/// Empty hook that subclasses override to display comentarios once all of their parts are
	/// loaded.
	/// </summary>
	public virtual IEnumerator CrearComentarios () {
		yield return null;
	}

	/// <summary>
	/// Marks the transaction as running before posting, so pollers see Ejecucion for the whole
	/// request. Only a decoded reply of exactly "1" counts as Exitoso; a network error, a null
	/// reply or any other text gives Fallido. The state always ends at Terminado.
	/// </summary>
	public IEnumerator SetComentario (Comentario c) {
		estadoTransaccion = EstadoTransaccion.Ejecucion;
		StartCoroutine(TransaccionActual());
		//Crear Conexion
		string url = "GuardarComentario.php";
		WWWForm form = new WWWForm();
		form.AddField(nombreClave, clave);
		form.AddField("idUsuario", c.idUsuario);
		form.AddField("idTaqueria", c.idTaqueria);
		form.AddField("Titulo", c.titulo);
		form.AddField("Comentario", c.comentario);
		form.AddField("Calificacion", c.calificacion);
		WWW w = new WWW(urlServer + url, form);
		yield return w;
		
		//Manejar Datos
		if(string.IsNullOrEmpty(w.error)) {
			if(Servicios.Encoding(w) != null) {
				if(Servicios.Encoding(w) == "1") {
					resultadoTransaccion = ResultadoTransaccion.Exitoso;
				} else {
					resultadoTransaccion = ResultadoTransaccion.Fallido;
				}
			} else {
				resultadoTransaccion = ResultadoTransaccion.Fallido;
			}
		} else {
			resultadoTransaccion = ResultadoTransaccion.Fallido;
		}
		estadoTransaccion = EstadoTransaccion.Terminado;
	}

	#endregion
	#region Usuario
	/// <summary>
	/// Logs in with the given credentials. A reply of "0" or unparsable fields makes usuario null.
	/// On a network error, usuario keeps idUsuario 0 and is also treated as a failure. On success,
	/// four chained requests fill the rest of the profile.
	/// </summary>
	public IEnumerator Usuario (string username, string password) {
		
		usuario = new Usuario();
		// Stored before the request so that UsuarioPassword can send it later in the chain.
		usuario.password = password;
		
		//Crear Conexion
		string url = "ObtenerUsuario.php";
		WWWForm form = new WWWForm();
		form.AddField(nombreClave,clave);
		form.AddField("Username",username);
		form.AddField("Password",password);
		WWW w = new WWW(urlServer + url,form);
		yield return w;
		
		//Manejar Datos
		if(string.IsNullOrEmpty(w.error)) {
			string texto = Servicios.Encoding(w);
			if(texto != "0"){
				string[] datos = texto.Split('|');
				try{
					usuario.idUsuario = int.Parse(datos[0]);
					usuario.avatar = int.Parse(datos[1]);
					usuario.nivel = int.Parse(datos[2]);
					usuario.reputacion = int.Parse(datos[3]);
				}
				catch(Exception e) {
					resultadoTransaccion = ResultadoTransaccion.Fallido;
					usuario = null;
					Debug.Log("Error: " + e);
				}
			} else {
				usuario = null;
				resultadoTransaccion = ResultadoTransaccion.Fallido;
			}
		}
		
		if(usuario != null && usuario.idUsuario != 0) {
			resultadoTransaccion = ResultadoTransaccion.Exitoso;
			// The chain runs one step at a time: texture, then username, then password, then
			// email. Each step starts the next because the password request needs the username and
			// the email request needs the password reply.
			StartCoroutine(UsuarioTextura(usuario));
			// Polls every second; estadoBusquedaUsuario is set only after all four steps report
			// back.
			StartCoroutine(EstadoDescargaUsuario());
		} else {
			// On the failure paths the search ends immediately, with usuario null or holding
			// idUsuario 0.
			estadoBusquedaUsuario = true;
			resultadoTransaccion = ResultadoTransaccion.Fallido;
		}
	}

	IEnumerator UsuarioTextura (Usuario u) {
		if(u != null) {
			string url = "Imagenes/Cuenta/Cuenta_" + u.idUsuario + ".jpg";
			WWW w = new WWW(urlServer + url);
			yield return w; 
			
			if(string.IsNullOrEmpty(w.error)) {
				if(w.texture != null) {
					u.imagen =  w.texture;
				}
			} 
		} 
		// Passes the usuario field rather than u, so the chain always continues on the current
		// shared user.
		StartCoroutine(UsuarioNombre(usuario));
		u.estadoTextura = true;
	}

	IEnumerator UsuarioNombre(Usuario u) {
		if(u != null) {
			string url = "ObtenerUsername.php";
			WWWForm form = new WWWForm();
			form.AddField(nombreClave, clave);
			form.AddField("idUsuario", u.idUsuario);
			form.AddField("Key", "USERNAME_KEY_PLACEHOLDER");
			WWW w = new WWW(urlServer + url, form);
			yield return w;
			
			if(string.IsNullOrEmpty(w.error)) {
				if(Servicios.Encoding(w) != null) {
					u.nombre = Servicios.Encoding(w);
				}
			} 
		}
		StartCoroutine(UsuarioPassword(usuario));
		u.estadoUsername = true;
	}
	
	IEnumerator UsuarioPassword(Usuario u) {
		if(u != null) {
			string url = "ObtenerPassword.php";
			WWWForm form = new WWWForm();
			form.AddField(nombreClave, clave);
			// Uses the name fetched in the previous step, so this request must run after
			// UsuarioNombre has finished.
			form.AddField("Username", u.nombre);
			form.AddField("idUsuario", u.idUsuario);
			form.AddField("Password", u.password);
			form.AddField("Key", "PASSWORD_KEY_PLACEHOLDER");
			WWW w = new WWW(urlServer + url, form);
			yield return w;
			
			if(string.IsNullOrEmpty(w.error)) {
				if(Servicios.Encoding(w) != null) {
					// Replaces the locally stored password with the server's reply, and
					// UsuarioCorreo then sends this replaced value.
					u.password = Servicios.Encoding(w);
				}
			} 
		}
		StartCoroutine(UsuarioCorreo(usuario));
		u.estadoPassword = true;
	}
	
	IEnumerator UsuarioCorreo(Usuario u) {
		if(u != null) {
			string url = "ObtenerCorreo.php";
			WWWForm form = new WWWForm();
			form.AddField(nombreClave, clave);
			form.AddField("Username", u.nombre);
			form.AddField("Password", u.password);
			WWW w = new WWW(urlServer + url, form);
			yield return w;
			
			if(string.IsNullOrEmpty(w.error)) {
				if(Servicios.Encoding(w) != null) {
					u.correo = Servicios.Encoding(w);
				}
			} 
		}
		u.estadoCorreo = true;
	}
	
	IEnumerator EstadoDescargaUsuario() {
		yield return new WaitForSeconds(1f);
		bool myEstado = true;
		// All four flags must be true; any missing step reschedules the check one second later.
		if(!usuario.estadoUsername || !usuario.estadoPassword || !usuario.estadoCorreo || !usuario.estadoTextura) {
			myEstado = false;
		} 
		if(!myEstado) {
			StartCoroutine(EstadoDescargaUsuario());
		} else {
			estadoBusquedaUsuario = true;
		}
	}

	/// <summary>
	/// A reply of exactly "0" sets comparacionUsuario to true; any other reply or a network error
	/// sets it to false. estadoComparacionUsuario marks that the answer is ready.
	/// </summary>
	public IEnumerator CompararUsername (string username) {
		string url = "CompararUsuario.php";
		WWWForm form = new WWWForm();
		form.AddField(nombreClave, clave);
		form.AddField("Username", username);
		WWW w = new WWW(urlServer + url, form);
		yield return w;
		
		if(string.IsNullOrEmpty(w.error)) {
			if(Servicios.Encoding(w).Equals("0")){
				comparacionUsuario = true;
			} else {
				comparacionUsuario = false;
			}
		} else {
			comparacionUsuario = false;
		}
		estadoComparacionUsuario = true;
	}
	
	/// <summary>
	/// Same rule as CompararUsername, applied to the email: "0" gives true, and anything else or an
	/// error gives false.
	/// </summary>
	public IEnumerator CompararCorreo (string correo) {
		string url = "CompararCorreo.php";
		WWWForm form = new WWWForm();
		form.AddField(nombreClave, clave);
		form.AddField("Correo", correo);
		WWW w = new WWW(urlServer + url, form);
		yield return w;
		
		if(string.IsNullOrEmpty(w.error)) {
			if(Servicios.Encoding(w).Equals("0")){
				comparacionCorreo = true;
			} else {
				comparacionCorreo = false;
			}
		} else {
			comparacionCorreo = false;
		}
		estadoComparacionCorreo = true;
	}
	#endregion
	#region Touch

	//Touch
	public void Touch () {
		// In the editor the mouse stands in for one finger, with rays of length 2000. On devices
		// each active touch is handled separately, with rays of length 200. Touch reads the
		// current frame's input, so it needs to be called every frame.
		if(Application.isEditor) {
			touchPosition = Camera.main.ScreenPointToRay(Input.mousePosition);
			// GetButton is also true on the press frame, so the else-if order makes that frame go
			// only to Press, while held frames go to Move and the release frame goes to Release.
			if(Input.GetButtonDown("Fire1") == true) {
				if(Physics.Raycast(touchPosition, out hitCollision, 2000)) {
					hitNamePress = hitCollision.transform.name;
					Press(hitCollision.transform.name,hitCollision);
				}
			} else if(Input.GetButton("Fire1") == true) {
				if(Physics.Raycast(touchPosition, out hitCollision, 2000)) {
					Move(hitCollision.transform.name,hitCollision);
				}
			} else if(Input.GetButtonUp("Fire1") == true) {
				if(Physics.Raycast(touchPosition, out hitCollision, 2000)) {
					Release(hitCollision.transform.name,hitCollision);
				}
			} 
		} else {
			for(int i = 0; i < Input.touchCount; i++) {
				Touch touch = Input.GetTouch(i);
				touchPosition = Camera.main.ScreenPointToRay(touch.position);
				if(touch.phase == TouchPhase.Began) {
					if(Physics.Raycast(touchPosition, out hitCollision, 200)) {
						// The hit name is recorded only on a press, so later Move or Release calls
						// can check whether the finger is still over the same object.
						hitNamePress = hitCollision.transform.name;
						Press(hitCollision.transform.name,hitCollision);
					}
				} else if(touch.phase == TouchPhase.Stationary || touch.phase == TouchPhase.Moved) {
					if(Physics.Raycast(touchPosition, out hitCollision, 200)) {
						Move(hitCollision.transform.name,hitCollision);
					}
				} else if(touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) {
					if(Physics.Raycast(touchPosition, out hitCollision, 200)) {
						Release(hitCollision.transform.name,hitCollision);
					}
				} 
			}
		}
	}

	/// <summary>
	/// Empty input hooks for subclasses; each receives the hit object's name and the full
	/// RaycastHit.
	/// </summary>
	public virtual void Press(string hitName, RaycastHit hit) {


	}

	public virtual void Move(string hitName, RaycastHit hit) {
		
		
	}
	
	public virtual void Release(string hitName, RaycastHit hit) {
		
		
	}
	#endregion
	//Funciones UI
	public virtual void BotonLogout() {
		// Keeps the map alive before clearing the user, the new-account and new-taqueria data and
		// the session, then reloads the scene.
		NoDestruirMapa();
		DatosTacoApp.ResetUsuario();
		DatosNuevaCuenta.Reset();
		DatosNuevaTaqueria.Reset();
		Servicios.Logout();
		AdministradorEscenas.Reload();

	}

	public virtual void BotonCerrarAlertaInternet() {
		alertaConexion.SetActive(false);
	}

	/// <summary>
	/// Hides the map and marks it to survive the load, so it can be shown again when the user
	/// returns from the Login scene.
	/// </summary>
	public virtual void BotonLogin () {
		DesactivarMapa();
		NoDestruirMapa();
		AdministradorEscenas.CargarEscena(Escenas.Login, true);
	}

	public virtual void BotonRegistrar() {
		DesactivarMapa();
		NoDestruirMapa();
		AdministradorEscenas.CargarEscena(Escenas.RegistrarCuenta, true);

	}

	/// <summary>
	/// Leaves this part of the app completely. It destroys the shared map instead of keeping it,
	/// resets every static data holder and the scene manager, limits auto-rotation to landscape,
	/// and loads the named scene.
	/// </summary>
	public void Ir_TacoMaster() {
		DatosTacoApp.mapa.SetActive(true);
		Destroy(DatosTacoApp.mapa);
		DatosNuevaCuenta.Reset();
		DatosNuevaTaqueria.Reset();
		DatosTacoApp.ResetAll();
		Foto.Reset();
		AdministradorEscenas.Reset();
		Screen.autorotateToPortrait = false;
		Screen.autorotateToPortraitUpsideDown = false; 
		Screen.autorotateToLandscapeLeft = true;
		Screen.autorotateToLandscapeRight = true;
		Application.LoadLevel("Main menu 4G");
	}

	public void PoputMostarTacoMaster() {
		poputTM.gameObject.SetActive(true);
	}

	public void PoputOcultarTacoMaster() {
		poputTM.gameObject.SetActive(false);
	}

	public void BotonMostrarAnimacion() {
		Loading.SetActive(true);
	}

	//NoDestroy Funciones
	public void NoDestruirMapa() {
		// DontDestroyOnLoad keeps the map object through the next scene load; every scene-changing
		// button calls this first.
		if(DatosTacoApp.mapa != null) {
			DontDestroyOnLoad(DatosTacoApp.mapa);
		}
	}
	
	public void ActivarMapa() {
		if(DatosTacoApp.mapa != null) {
			DatosTacoApp.mapa.SetActive(true);
		}
	}
	
	public void DesactivarMapa() {
		if(DatosTacoApp.mapa != null) {
			DatosTacoApp.mapa.SetActive(false);
		}
	}

}
