/*
 * Signs a user in and handles password recovery on the login screen. BotonLogin starts the
 * inherited Usuario coroutine. Update then polls estadoBusquedaUsuario and resultadoTransaccion
 * until the coroutine finishes, and either stores and saves the user and goes back, or shows the
 * login alert. Recovery runs synchronously through Servicios.RecuperarPassword, and the code only
 * chooses which message to show.
 */
using UnityEngine;
using UnityEngine.UI;

public class Login : Servidor {

    	public InputField username;
    	public InputField password;
    	public InputField correo;
    	public GameObject panelRecuperar;
    	public GameObject alertaLogin;
    	public GameObject alertaRecuperarExitoso;
    	public GameObject alertaRecuperarFallido;
    	public GameObject textoVacio;
    	public GameObject textoNoexiste;

    	private GameObject mapa;

    	public override void Awake () {
    		base.Awake ();
    	}
    
    	void Start () {
    	}
    
    	void Update () {
    		// Handles the lookup result once: both flags are reset first, and a null usuario means
    		// the login failed.
    		if (estadoBusquedaUsuario == true) {
    			if (resultadoTransaccion != ResultadoTransaccion.Null) {
    				resultadoTransaccion = ResultadoTransaccion.Null;
    				estadoBusquedaUsuario = false;
    				if (usuario != null) {
    					DatosTacoApp.usuario = usuario;
				    	// The signed-in user is kept in DatosTacoApp and also saved locally before
				    	// returning to the previous scene.
				    	Servicios.GuardarUsuarioLocal (usuario);
    					if (mapa != null) {
    						mapa.SetActive (true);
    						DontDestroyOnLoad (mapa);
    					}
    					AdministradorEscenas.CargarEscenaAtras ();
    				} else {
    					alertaLogin.SetActive (true);
    					Loading.SetActive (false);
    				}
    			}
    		}
    
    		if (Input.GetKeyUp (KeyCode.Escape)) {
    			BotonAtras ();
    		}
    	}
    
    	public void BotonAtras () {
    		if (Servicios.Conexion ()) {
    			if (mapa != null) {
    				mapa.SetActive (true);
    				DontDestroyOnLoad (mapa);
    			}
    			AdministradorEscenas.CargarEscenaAtras ();
    		} else {
    			alertaConexion.SetActive (true);
    		}
    	}
    
    	public void BotonLogin () {
    		if (Servicios.Conexion ()) {
    			// Login, register and the recovery panel are all ignored while any login or
    			// recovery popup is open.
    			if (alertaLogin.activeInHierarchy == false && panelRecuperar.activeInHierarchy == false && alertaRecuperarExitoso.activeInHierarchy == false && alertaRecuperarFallido.activeInHierarchy == false) {
    				// Stops any earlier lookup so only one login attempt runs at a time.
    				StopAllCoroutines ();
				StartCoroutine (Usuario (username.text, password.text));
				Loading.SetActive (true);
    			}
    		} else {
    			alertaConexion.SetActive (true);
    		}
    	}
    
    	public void BotonRegistrar () {
    		if (Servicios.Conexion ()) {
    			if (alertaLogin.activeInHierarchy == false && panelRecuperar.activeInHierarchy == false && alertaRecuperarExitoso.activeInHierarchy == false && alertaRecuperarFallido.activeInHierarchy == false) {
    				StopAllCoroutines ();
    				NoDestruirMapa ();
    				AdministradorEscenas.CargarEscena (Escenas.RegistrarCuenta, false);
    			}
    		} else {
    			alertaConexion.SetActive (true);
    		}
    	}
    	
    	public void BotonAbrirRecuperarCuenta () {
    		if (Servicios.Conexion ()) {
    			if (alertaLogin.activeInHierarchy == false && panelRecuperar.activeInHierarchy == false && alertaRecuperarExitoso.activeInHierarchy == false && alertaRecuperarFallido.activeInHierarchy == false) {
    				panelRecuperar.SetActive (true);
    			}
    		} else {
    			alertaConexion.SetActive (true);
    		}
    	}
    	
    	public void BotonRecuperarCuenta () {
    		if (Servicios.Conexion ()) {
    			bool resultadoTransaccion = Servicios.RecuperarPassword (correo.text);
    			if (resultadoTransaccion) {
    			    alertaRecuperarExitoso.SetActive (true);
    			} else {
    			// On failure, an empty input or a badly formed address shows the empty-field text,
    			// while a well-formed address shows the not-found text.
    			if (string.IsNullOrEmpty (correo.text)) {
    				textoVacio.SetActive (true);
    				textoNoexiste.SetActive (false);
    				} else if (ValidarCadena.Correo(correo.text)) {
    				textoVacio.SetActive (false);
    				textoNoexiste.SetActive (true);
    				} else {
    				textoVacio.SetActive (true);
    				textoNoexiste.SetActive (false);
    				}
				alertaRecuperarFallido.SetActive (true);
    			}
    		} else {
    			alertaConexion.SetActive (true);
    		}
    	}
    	
    	/// <summary>
    	/// Closes the panel together with both recovery messages.
    	/// </summary>
    	public void BotonCerrarPanelRecuperar () {
    		panelRecuperar.SetActive (false);
    		BotonCerrarMensajeRecuperarExitoso ();
    		BotonCerrarMensajeRecuperarFallido ();
    	}
    	
    	public void BotonCerrarAlertaLogin () {
    		alertaLogin.SetActive (false);
    	}
    	
    	public void BotonCerrarMensajeRecuperarExitoso () {
    		alertaRecuperarExitoso.SetActive (false);
    		panelRecuperar.SetActive (false);
    	}
    	
    	public void BotonCerrarMensajeRecuperarFallido () {
    		alertaRecuperarFallido.SetActive (false);
    	}
    }
