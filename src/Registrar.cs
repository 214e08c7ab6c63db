/*
 * Runs the account sign-up screen: it restores a draft from DatosNuevaCuenta, checks the fields
 * locally, and creates the account once the base class's username and email comparisons have come
 * back. A button press starts the CrearCuenta coroutine. It shows the first failing rule, or sets
 * estadoCrear when every local rule passes. Update waits until both comparison flags are true and
 * estadoCrear is set. It then either reports a taken username or email or calls
 * Servicios.SetUsuario and shows the success or failure alert.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class Registrar : Servidor {
	public GameObject imagenParent;
	public Image imagen;
	public InputField username;
	public InputField password;
	public InputField repetirPassword;
	public InputField correo;
	public GameObject alertaExitosa;
	public GameObject alertaFallida;
	public GameObject textoUsername;
	public GameObject textoUsernameIncorrecto;
	public GameObject textoPassword;
	public GameObject textoPasswordMinimo;
	public GameObject textoCorreo;
	public GameObject textoCorreoIncorrecto;

	public GameObject panelTextoVacio;
	public GameObject textoUsernameVacio;
	public GameObject textoPasswordVacio;
	public GameObject textoCorreoVacio;

	/// <summary>
	/// True while a failure message must be shown; CrearCuenta and Update each open alertaFallida
	/// at their end when it is still true.
	/// </summary>
	private bool estadoAlerta;
	private bool estadoVacio;
	private bool estadoUsername;
	private bool estadoCorreo;
	private bool estadoPassword;
	private bool estadoPasswordMinimo;
	/// <summary>
	/// Handoff from CrearCuenta to Update: set only when every local check passed, and cleared by
	/// Update so each press submits at most once.
	/// </summary>
	private bool estadoCrear;
	/// <summary>
	/// Both password fields must reach this length; with the default 6, "abc12" fails and "abc123"
	/// passes.
	/// </summary>
	public int caracteresPassword = 6;

	public override void Awake() {
		base.Awake();
		if(Foto.GetTexture() != null) {
			imagenParent.SetActive(true);
			// The sprite covers the whole captured texture with a centred pivot, so the photo
			// taken on the camera screen appears here.
			imagen.sprite = Sprite.Create(Foto.GetTexture(), new Rect(0.0f, 0.0f, Foto.width, Foto.height), new Vector2(0.5f, 0.5f));
		}
	}

	void Start () {
		// Brings back the values that BotonTomarFoto stored, so the typed data survives the trip
		// to the camera scene; the three validations then rerun so the flags match the restored
		// text.
		username.text = DatosNuevaCuenta.username;
		password.text = DatosNuevaCuenta.password;
		repetirPassword.text = DatosNuevaCuenta.repetirPassword;
		correo.text = DatosNuevaCuenta.correo;

		ValidarUsuario();
		ValidarPassword();
		ValidarCorreo();
	}

	void Update() {
		if(Input.GetKeyUp(KeyCode.Escape)) {
			BotonAtras();
		}
		// The comparison flags come from the base class's CompararUsername and CompararCorreo
		// coroutines; estadoCrear is cleared right away so this block runs once per successful
		// CrearCuenta.
		if(estadoComparacionUsuario && estadoComparacionCorreo && estadoCrear) {
			estadoCrear = false;
			estadoAlerta = true;
			// A false comparacionUsuario shows textoUsername, and a false comparacionCorreo shows
			// textoCorreo; the username case wins when both are false.
			if(!comparacionUsuario) {
				panelTextoVacio.SetActive(false);
				textoPassword.SetActive(false);
				textoPasswordMinimo.SetActive(false);
				textoUsernameIncorrecto.SetActive(false);
				textoUsername.SetActive(true);
				textoCorreo.SetActive(false);
				textoCorreoIncorrecto.SetActive(false);
			}
			else if(!comparacionCorreo) {
				panelTextoVacio.SetActive(false);
				textoPassword.SetActive(false);
				textoPasswordMinimo.SetActive(false);
				textoUsernameIncorrecto.SetActive(false);
				textoUsername.SetActive(false);
				textoCorreo.SetActive(true);
				textoCorreoIncorrecto.SetActive(false);
			}
			else {
				panelTextoVacio.SetActive(false);
				textoPassword.SetActive(false);
				textoPasswordMinimo.SetActive(false);
				textoUsernameIncorrecto.SetActive(false);
				textoUsername.SetActive(false);
				textoCorreo.SetActive(false);
				textoCorreoIncorrecto.SetActive(false);
				estadoAlerta = false;
			}
			// Rechecks every local flag along with both comparison results, so nothing is sent
			// unless all of them still hold at this frame.
			if(estadoVacio && estadoPassword && estadoPasswordMinimo && comparacionUsuario && estadoUsername && comparacionCorreo && estadoCorreo) {
				estadoAlerta = false;
				bool resultado = Servicios.SetUsuario(username.text, password.text, correo.text);
				// The photo and the draft are cleared whatever SetUsuario returns, so a later
				// visit starts empty.
				Foto.Reset();
				DatosNuevaCuenta.Reset();
				if(resultado == true) {
					DatosNuevaCuenta.estadoCrearCuenta = ResultadoTransaccion.Exitoso;
					alertaExitosa.SetActive(true);
				}
				else {
					DatosNuevaCuenta.estadoCrearCuenta = ResultadoTransaccion.Fallido;
					alertaFallida.SetActive(true);
				}
			}
			// Still true here only when the username or email comparison failed, since the submit
			// path cleared it.
			if(estadoAlerta) {
				alertaFallida.SetActive(true);
			}
		}
	}

	public void BotonRegistrarCuenta() {
		// Esto debe de estar ya en cualquier metodo en donde se haga una llamada servidor
		if(Servicios.Conexion()) {
			// Starts no new attempt while either result alert is open, which stops a second
			// submission from stacking on the first.
			if(!alertaExitosa.activeInHierarchy && !alertaFallida.activeInHierarchy) {
				StartCoroutine(CrearCuenta());
			}
		}
		else {
			alertaConexion.SetActive(true);
		}
	}
	
	public void BotonAtras() {
		// Esto debe de estar ya en cualquier metodo en donde se haga una llamada servidor
		if(Servicios.Conexion()) {
			NoDestruirMapa();
			Foto.Reset();
			DatosNuevaCuenta.Reset();
			AdministradorEscenas.CargarEscenaAtras();
		}
		else {
			alertaConexion.SetActive(true);
		}
	}
	
	public void BotonTomarFoto() {
		// Esto debe de estar ya en cualquier metodo en donde se haga una llamada servidor
		if(Servicios.Conexion()) {
			NoDestruirMapa();
			
			// Stored so Start can refill the form when this scene loads again after the photo.
			DatosNuevaCuenta.username = username.text;
			DatosNuevaCuenta.password = password.text;
			DatosNuevaCuenta.repetirPassword = repetirPassword.text;
			DatosNuevaCuenta.correo = correo.text;
			
			NoDestruirMapa();
			AdministradorEscenas.CargarEscena(Escenas.TomarFoto, true);
		}
		else {
			alertaConexion.SetActive(true);
		}
	}
	
	// Boton para cerrar la alerta de texto requerido: ALERTA
	public void BotonCerrarMensajeFallido() {
		estadoAlerta = false;
		alertaFallida.SetActive(false);
		textoUsername.SetActive(false);
		textoPassword.SetActive(false);
		textoCorreo.SetActive(false);
		textoCorreoIncorrecto.SetActive(false);
		panelTextoVacio.SetActive(false);
		textoUsernameVacio.SetActive(false);
		textoPasswordVacio.SetActive(false);
		textoCorreoVacio.SetActive(false);
	}
	
	// Boton para cerrar la alerta de bienvenida al usuario: ALERTA
	public void BotonCerrarMensajeExitoso() {
		// Obtiene todos los datos del servidor
		alertaExitosa.SetActive(false);
		// Reads the new account back with the text still in the input fields; DatosNuevaCuenta was
		// reset earlier, but the fields themselves keep their text.
		DatosTacoApp.usuario = Servicios.GetUsuario(username.text, password.text);
		AdministradorEscenas.CargarEscenaAtras();
	}

	IEnumerator CrearCuenta() {
		// The checks run on the frame after the button press, not inside the click handler.
		yield return null;
		// Starts true, and any empty field turns it false; each field's empty marker is set on or
		// off on its own.
		estadoVacio = true;
		if(string.IsNullOrEmpty(username.text)) {
			textoUsernameVacio.SetActive(true);
			estadoVacio = false;
		}
		else {
			textoUsernameVacio.SetActive(false);
		}
		if(string.IsNullOrEmpty(password.text)) {
			textoPasswordVacio.SetActive(true);
			estadoVacio = false;
		}
		else if(string.IsNullOrEmpty(repetirPassword.text)) {
			textoPasswordVacio.SetActive(true);
			estadoVacio = false;
		}
		else {
			textoPasswordVacio.SetActive(false);
		}
		if(string.IsNullOrEmpty(correo.text)) {
			textoCorreoVacio.SetActive(true);
			estadoVacio = false;
		}
		else {
			textoCorreoVacio.SetActive(false);
		}
		estadoAlerta = true;
		estadoCrear = false;
		// Only the first failing rule is shown, in this order: empty fields, mismatched passwords,
		// short passwords, username format, email format.
		if(!estadoVacio) {
			panelTextoVacio.SetActive(true);
			textoPassword.SetActive(false);
			textoPasswordMinimo.SetActive(false);
			textoUsernameIncorrecto.SetActive(false);
			textoUsername.SetActive(false);
			textoCorreo.SetActive(false);
			textoCorreoIncorrecto.SetActive(false);
		}
		else if(!estadoPassword) {
			panelTextoVacio.SetActive(false);
			textoPassword.SetActive(true);
			textoPasswordMinimo.SetActive(false);
			textoUsernameIncorrecto.SetActive(false);
			textoUsername.SetActive(false);
			textoCorreo.SetActive(false);
			textoCorreoIncorrecto.SetActive(false);
		}
		else if(!estadoPasswordMinimo) {
			panelTextoVacio.SetActive(false);
			textoPassword.SetActive(false);
			textoPasswordMinimo.SetActive(true);
			textoUsernameIncorrecto.SetActive(false);
			textoUsername.SetActive(false);
			textoCorreo.SetActive(false);
			textoCorreoIncorrecto.SetActive(false);
		}
		else if(!estadoUsername) {
			panelTextoVacio.SetActive(false);
			textoPassword.SetActive(false);
			textoPasswordMinimo.SetActive(false);
			textoUsernameIncorrecto.SetActive(true);
			textoUsername.SetActive(false);
			textoCorreo.SetActive(false);
			textoCorreoIncorrecto.SetActive(false);
		}
		else if(!estadoCorreo) {
			panelTextoVacio.SetActive(false);
			textoPassword.SetActive(false);
			textoPasswordMinimo.SetActive(false);
			textoUsernameIncorrecto.SetActive(false);
			textoUsername.SetActive(false);
			textoCorreo.SetActive(false);
			textoCorreoIncorrecto.SetActive(true);
		}
		else {
			// Every local rule passed, so no alert is shown and Update may submit once the server
			// comparisons arrive.
			estadoAlerta = false;
			estadoCrear = true;
		}
		if(estadoAlerta) {
			alertaFallida.SetActive(true);
		}
	}

	public void ValidarUsuario() {
		// The server comparison starts only for non-empty text, but the format check runs on every
		// call, including for empty text.
		if(!string.IsNullOrEmpty(username.text)) {
			StartCoroutine(CompararUsername(username.text));
		}
		estadoUsername = ValidarCadena.Usuario(username.text);
	}
	
	public void ValidarCorreo() {
		if(!string.IsNullOrEmpty(correo.text)) {
			StartCoroutine(CompararCorreo(correo.text));
		}
		estadoCorreo = ValidarCadena.Correo(correo.text);
	}
	
	public void ValidarPassword() {
		estadoPassword = false;
		estadoPasswordMinimo = false;
		// Matching and length are set on their own; "secret1" against "secret2" gives
		// estadoPassword false but estadoPasswordMinimo true.
		if(password.text == repetirPassword.text) {
			estadoPassword = true;
		}
		if(password.text.Length >= caracteresPassword && repetirPassword.text.Length >= caracteresPassword) {
			estadoPasswordMinimo = true;
		}
	}
}
