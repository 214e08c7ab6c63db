/*
 * Shows the signed-in user's profile: photo, email, medal, name and level, plus three counts
 * fetched from Servicios when online (uploaded comments, uploaded taquerías and reports). A user
 * id of 0 sends the app to the search list instead. Start hides the MainTacoApp(Clone) object, and
 * BotonAtras shows it again and keeps it across the scene load before going back.
 */
using UnityEngine;
using UnityEngine.UI;

public class Perfil : Servidor {

	public Image imagen;
	public Image reputacion;
	public Sprite medallaNada;
	public Sprite medallaBronze;
	public Sprite medallaPlata;
	public Sprite medallaOro;
	public Text nombre;
	public Text correo;
	public Text nivel;
	public Text totalComentarios;
	public Text totalComentariosReportados;
	public Text totalTaqueriasSubidas;

	private GameObject mapa;

        public override void Awake () {
        	base.Awake ();
        	if (DatosTacoApp.usuario.idUsuario != 0) {
        		if (DatosTacoApp.usuario.imagen != null)
        			imagen.sprite = Sprite.Create (DatosTacoApp.usuario.imagen, new Rect (0.0f, 0.0f, DatosTacoApp.usuario.imagen.width, DatosTacoApp.usuario.imagen.height), new Vector2 (0.5f, 0.5f));
    			correo.text = DatosTacoApp.usuario.correo;
    			// Reputation 1 to 3 picks bronze, silver or gold; any other value, including one
    			// above 3, shows no medal.
    			switch (DatosTacoApp.usuario.reputacion) {
    			case 0:
    			    reputacion.sprite = medallaNada;
    				break;
    			case 1:
    			    	reputacion.sprite = medallaBronze;
    				break;
    			case 2:
    			    	reputacion.sprite = medallaPlata;
    				break;
    			case 3:
    			    	reputacion.sprite = medallaOro;
    				break;
    			default:
    			    	reputacion.sprite = medallaNada;
    				break;
    			}
    			nombre.text = string.Empty + DatosTacoApp.usuario.nombre;
    			nivel.text = string.Empty + DatosTacoApp.usuario.nivel;
        		// Without a connection, the three counters keep their text from the scene.
        		if (Servicios.Conexion ()) {
				totalComentarios.text = string.Empty + Servicios.GetComentariosSubidos (DatosTacoApp.usuario.idUsuario);
				totalTaqueriasSubidas.text = string.Empty + Servicios.GetTaqueriasSubidas (DatosTacoApp.usuario.idUsuario);
				totalComentariosReportados.text = string.Empty + Servicios.GetTaqueriasReportadas (DatosTacoApp.usuario.idUsuario);
			}
       		} else {
    			AdministradorEscenas.Reset ();
			NoDestruirMapa ();
    			AdministradorEscenas.CargarEscena (Escenas.BusquedasLista, false);
        	}
        }

	void Start () {
		// Finds the object by its instance name; when it is absent, mapa stays null and BotonAtras
		// skips restoring it.
		if (GameObject.Find ("MainTacoApp(Clone)")) {
			mapa = GameObject.Find ("MainTacoApp(Clone)").gameObject;
			mapa.SetActive (false);
		}
	}

	void Update () {
        	if (Input.GetKeyUp (KeyCode.Escape)) {
        		BotonAtras ();
        	}
        }

        /// <summary>
        /// Loading is shown, and the map object is made active and kept across the load, only when
        /// Start found that object.
        /// </summary>
        public void BotonAtras () {
        	if (Servicios.Conexion ()) {
        		if (mapa != null) {
        		    Loading.SetActive (true);
        			mapa.SetActive (true);
        			DontDestroyOnLoad (mapa);
        		}
        		AdministradorEscenas.CargarEscenaAtras ();
        	} else {
        		alertaConexion.SetActive (true);
        	}
        }

        public void BotonEditarInfo () {
        	if (Servicios.Conexion ()) {
        		// Fills the account form with the current name and email, leaving both password
        		// fields empty, before opening the edit scene.
        		DatosNuevaCuenta.Iniciar ();
        		DatosNuevaCuenta.username = DatosTacoApp.usuario.nombre;
        		DatosNuevaCuenta.password = string.Empty;
        		DatosNuevaCuenta.repetirPassword = string.Empty;
        		DatosNuevaCuenta.correo = DatosTacoApp.usuario.correo;
        		NoDestruirMapa ();
        		AdministradorEscenas.CargarEscena (Escenas.EditarPerfil, true);
        	} else {
        		alertaConexion.SetActive (true);
        	}
        }
}
