/*
 * Edits the signed-in user's profile: the email, optionally the password, and the photo, which is
 * taken in a separate scene. Start restores field values from DatosNuevaCuenta so that edits
 * survive the trip to the photo scene and back. The update button starts the ActualizarCuenta or
 * ActualizarCorreo coroutine, which validates the fields, shows at most one error text and sets
 * estadoActualizar when everything passes. Update polls that flag every frame and then calls
 * Servicios.UpdateUsuario, resets Foto and DatosNuevaCuenta, reloads the user and opens the
 * success or failure alert. The private bool flags carry results between the validators, the
 * coroutines and Update.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/*	Fecha: 21/06/2018
 *	Consideraciones: se implementó la funcionalidad de editar el perfil del usuario
 */

public class EditarPerfil : Servidor
{
	/* Variables */
	public Image imagen;
	public Text username;
	public InputField oldPassword, newPassword, repetirNewPassword, correo;
	public Toggle cambiarPassword;

	//alertas
	public GameObject alertaExitosa, alertaFallida;
	/// <summary>
	/// Error texts; the coroutines turn on only one of the five message texts at a time, or the
	/// empty-field panel with its own per-field texts.
	/// </summary>
	public GameObject textoOldPassword, textoNewPassword, textoCorreoUsado, textoCorreoIncorrecto, panelTextoVacio, textoOldPasswordVacio, textoNewPasswordVacio, textoPasswordMinimo, textoCorreoVacio;

	/// <summary>
	/// Result of ValidarCadena.Correo on the current email text, recomputed by ValidarCorreo.
	/// </summary>
	private bool estadoCorreo = false;
	private bool estadoOldPassword = false;
	private bool estadoNewPassword = false;
	private bool estadoPasswordMinimo = false;
	/// <summary>
	/// When still true at the end of a check, the failure alert is opened.
	/// </summary>
	private bool estadoAlerta = false;
	/// <summary>
	/// True only when every required field is non-empty; set by the coroutines.
	/// </summary>
	private bool estadoVacio = false;
	/// <summary>
	/// Minimum length for both new password fields; with 6, "abc12" (5 characters) fails.
	/// </summary>
	public int caracteresPassword = 6;
	/// <summary>
	/// Set by a coroutine when validation passes and cleared by Update before sending, so each
	/// press sends at most one update.
	/// </summary>
	private bool estadoActualizar = false;

	public override void Awake ()
	{
		base.Awake ();

		// When the current user's id is 0 the page does not stay open: scene history is reset and
		// BusquedasLista is loaded without keeping this scene.
		if (DatosTacoApp.usuario.idUsuario == 0) 
		{
			AdministradorEscenas.Reset ();
			NoDestruirMapa ();
			AdministradorEscenas.CargarEscena (Escenas.BusquedasLista, false);
		}
	}

	/* Start is called just before any of the 
	 * Update methods is called the first time. */
	void Start ()
	{
		username.text = DatosTacoApp.usuario.nombre;

		// The toggle is restored first and BotonCambiarPassword runs so that the password fields'
		// interactable state matches it.
		cambiarPassword.isOn = DatosNuevaCuenta.estadoPassword;
		BotonCambiarPassword ();
		oldPassword.text = DatosNuevaCuenta.oldPassword;
		newPassword.text = DatosNuevaCuenta.password;
		repetirNewPassword.text = DatosNuevaCuenta.repetirPassword;

		//Se valida el correo
		if (String.IsNullOrEmpty (DatosNuevaCuenta.correo)) {
			correo.text = DatosTacoApp.usuario.correo;
		} else {
			correo.text = DatosNuevaCuenta.correo;
		}
	}

	/* Update is called every frame, if the 
	 * MonoBehaviour is enabled. */
	void Update ()
	{
		// Clears on each frame any loading indicator that was left on.
		Loading.SetActive (false);

		if (Input.GetKeyUp (KeyCode.Escape)) {
			BotonAtras ();
		}

		#region Alertas

		// Changed-email branch: it waits until estadoComparacionCorreo is true and a coroutine has
		// set estadoActualizar, then clears estadoActualizar first so that it runs once.
		if (estadoComparacionCorreo && estadoActualizar) 
		{
			estadoActualizar = false;

			estadoAlerta = true;

			// A false comparacionCorreo shows textoCorreoUsado and leaves estadoAlerta true, so
			// the failure alert opens at the end.
			if (!comparacionCorreo) {
				panelTextoVacio.SetActive (false);
				textoOldPassword.SetActive (false);
				textoNewPassword.SetActive (false);
				textoPasswordMinimo.SetActive (false);
				textoCorreoUsado.SetActive (true);
				textoCorreoIncorrecto.SetActive (false);
			} else {
				panelTextoVacio.SetActive (false);
				textoOldPassword.SetActive (false);
				textoNewPassword.SetActive (false);
				textoPasswordMinimo.SetActive (false);
				textoCorreoUsado.SetActive (false);
				textoCorreoIncorrecto.SetActive (false);

				estadoAlerta = false;
			}

			// With the toggle on, every flag must hold before anything is sent; otherwise
			// estadoAlerta keeps the value set above.
			if (cambiarPassword.isOn) {
				if (estadoVacio && estadoOldPassword && estadoNewPassword && estadoPasswordMinimo && comparacionCorreo && estadoCorreo) {
					estadoAlerta = false;
					//Se actualiza el correo y la contraseña
					bool actualizado = Servicios.UpdateUsuario (DatosTacoApp.usuario.idUsuario, newPassword.text, correo.text);
					// Foto and the drafts are reset whether or not the update succeeded.
					Foto.Reset ();
					DatosNuevaCuenta.Reset ();
					//Muestra el mensaje de exito
					if (actualizado) {
						DatosNuevaCuenta.estadoCrearCuenta = ResultadoTransaccion.Exitoso;
						alertaExitosa.SetActive (true);
						// The user is fetched again with the new password and saved locally, so
						// ValidarOldPassword later compares against the new one.
						DatosTacoApp.usuario = Servicios.GetUsuario (DatosTacoApp.usuario.nombre, newPassword.text);
						Servicios.GuardarUsuarioLocal (DatosTacoApp.usuario);

					} else {
						DatosNuevaCuenta.estadoCrearCuenta = ResultadoTransaccion.Fallido;
						alertaFallida.SetActive (true);
					}
				}
			} else {
				if (estadoVacio && comparacionCorreo && estadoCorreo) {
					estadoAlerta = false;

					//Se actualiza el correo
					bool actualizado = Servicios.UpdateUsuario (DatosTacoApp.usuario.idUsuario, DatosTacoApp.usuario.password, correo.text);
					Foto.Reset ();
					DatosNuevaCuenta.Reset ();
					//Muestra el mensaje de exito
					if (actualizado) {
						DatosNuevaCuenta.estadoCrearCuenta = ResultadoTransaccion.Exitoso;
						alertaExitosa.SetActive (true);
						DatosTacoApp.usuario = Servicios.GetUsuario (DatosTacoApp.usuario.nombre, DatosTacoApp.usuario.password);
						Servicios.GuardarUsuarioLocal (DatosTacoApp.usuario);
					} else {
						DatosNuevaCuenta.estadoCrearCuenta = ResultadoTransaccion.Fallido;
						alertaFallida.SetActive (true);
					}
				}
			}

			if (estadoAlerta) {
				alertaFallida.SetActive (true);
			}
		} else if (estadoActualizar && correo.text == DatosTacoApp.usuario.correo) {
			estadoActualizar = false;

			estadoAlerta = true;

			if (cambiarPassword.isOn) {
				if (estadoVacio && estadoOldPassword && estadoNewPassword && estadoPasswordMinimo && estadoCorreo) {
					estadoAlerta = false;
					//Se actualiza el correo y la contraseña
					bool actualizado = Servicios.UpdateUsuario (DatosTacoApp.usuario.idUsuario, newPassword.text, DatosTacoApp.usuario.correo);
					Foto.Reset ();
					DatosNuevaCuenta.Reset ();
					//Muestra el mensaje de exito
					if (actualizado) {
						DatosNuevaCuenta.estadoCrearCuenta = ResultadoTransaccion.Exitoso;
						alertaExitosa.SetActive (true);
						DatosTacoApp.usuario = Servicios.GetUsuario (DatosTacoApp.usuario.nombre, newPassword.text);
						Servicios.GuardarUsuarioLocal (DatosTacoApp.usuario);
					} else {
						DatosNuevaCuenta.estadoCrearCuenta = ResultadoTransaccion.Fallido;
						alertaFallida.SetActive (true);
					}
				}
			}

			if (estadoAlerta) {
				alertaFallida.SetActive (true);
			}
		}

		#endregion Alertas
	}

	#region Boton/Comportamiento Pagina

	/*	Fecha: 03/07/2018
	 * 	Consideraciones: se actualiza el perfil del usuario
	 */
	public void BotonActualizarCuenta ()
	{
		// Without a connection nothing proceeds and alertaConexion is shown.
		if (Servicios.Conexion ()) {
			// Presses are ignored while either alert is still open.
			if (!alertaExitosa.activeInHierarchy && !alertaFallida.activeInHierarchy) {
				if (cambiarPassword.isOn) {
					StartCoroutine (ActualizarCuenta ());
				} else if (correo.text != DatosTacoApp.usuario.correo) {
					StartCoroutine (ActualizarCorreo ());
				} else {
					//Si hay una foto de perfil nueva se actualiza en el servidor
					if (Foto.bytes != null) {
						if (Foto.bytes.Length != 0) {
							if (Servicios.UpdateUsuario (DatosTacoApp.usuario.idUsuario, DatosTacoApp.usuario.password, DatosTacoApp.usuario.correo)) {
								alertaExitosa.SetActive (true);
								DatosTacoApp.usuario = Servicios.GetUsuario (DatosTacoApp.usuario.nombre, DatosTacoApp.usuario.password);
							} else {
								alertaFallida.SetActive (true);
							}
						}
					}
				}
			}
		} else {
			alertaConexion.SetActive (true);
		}
	}

	/*	Fecha: 04/07/2018
	 * 	Consideraciones: vuelve al perfil del usuario
	 */
	public void BotonAtras ()
	{
		if (Servicios.Conexion ()) {
			// Drafts and photo are cleared before leaving, so a later visit starts from the
			// account data.
			Foto.Reset ();
			DatosNuevaCuenta.Reset ();
			NoDestruirMapa ();
			AdministradorEscenas.CargarEscenaAtras ();
		} else {
			alertaConexion.SetActive (true);
		}
	}

	/*	Fecha: 03/07/2018
	 * 	Consideraciones: ingresa a la página para cambiar la foto del usuario
	 */
	public void BotonTomarFoto ()
	{
		if (Servicios.Conexion ()) {
			Loading.SetActive (true);
			// Field values and the toggle are stored in DatosNuevaCuenta so that Start can restore
			// them when this scene is loaded again.
			DatosNuevaCuenta.oldPassword = oldPassword.text;
			DatosNuevaCuenta.password = newPassword.text;
			DatosNuevaCuenta.repetirPassword = repetirNewPassword.text;
			DatosNuevaCuenta.correo = correo.text;
			DatosNuevaCuenta.estadoPassword = cambiarPassword.isOn;

			NoDestruirMapa ();
			AdministradorEscenas.CargarEscena (Escenas.TomarFoto, true);
		} else {
			alertaConexion.SetActive (true);
		}
	}

	/*	Fecha: 09/07/2018
	 * 	Consideraciones: habilita o desabilita los campos para la contraseña
	 */
	public void BotonCambiarPassword ()
	{
		if (cambiarPassword.isOn) {
			oldPassword.interactable = true;
			newPassword.interactable = true;
			repetirNewPassword.interactable = true;

			// Re-validates when the fields are enabled so that the flags match the text already
			// typed.
			ValidarOldPassword ();
			ValidarPassword ();
		} else {
			oldPassword.interactable = false;
			newPassword.interactable = false;
			repetirNewPassword.interactable = false;
		}
	}

	#endregion Boton/Comportamiento Pagina

	#region Validar

	/*	Fecha: 21/07/2018
	 * 	Consideraciones: comprueba si el correo es valido
	 */
	public void ValidarCorreo ()
	{
		// The comparison coroutine starts only for a non-empty email that differs from the
		// account's; the format check runs in every case.
		if (!String.IsNullOrEmpty (correo.text) && correo.text != DatosTacoApp.usuario.correo)
			StartCoroutine (CompararCorreo (correo.text));

		estadoCorreo = ValidarCadena.Correo (correo.text);
	}

	/*	Fecha: 14/06/2018
	 * 	Consideraciones: Valida el texto de la "Old Password"
	 */
	public void ValidarOldPassword ()
	{
		estadoOldPassword = false;
		// Requires an exact match with the stored password; an empty field fails unless the stored
		// value is also empty.
		if (DatosTacoApp.usuario.password == oldPassword.text) {
			estadoOldPassword = true;
		}
	}

	/*	Fecha: 14/06/2018
	 * 	Consideraciones: valida que el password y el repetir password sean el mismo 
	 * 					y que tengan el mínimo de caracteres
	 */
	public void ValidarPassword ()
	{
		estadoNewPassword = false;
		estadoPasswordMinimo = false;
		// "secreto1" typed twice passes both checks; "abc" typed twice matches but fails the
		// minimum of 6.
		if (newPassword.text == repetirNewPassword.text) {
			estadoNewPassword = true;
		}

		if (newPassword.text.Length >= caracteresPassword && repetirNewPassword.text.Length >= caracteresPassword)
			estadoPasswordMinimo = true;
	}

	#endregion Validar

	/*	Fecha: 29/05/2018
	 * 	Consideraciones: comprueba al datos del usuario.
	 */
	IEnumerator  ActualizarCuenta ()
	{
		// Waiting one frame means the validation runs in the frame after the button press.
		yield return null;

		ValidarOldPassword ();
		ValidarPassword ();
		ValidarCorreo ();

		estadoVacio = true;

		// Empty-field checks for the passwords apply only when the toggle is on;
		// textoNewPasswordVacio shows if either new password field is empty.
		if (cambiarPassword.isOn) {
			if (String.IsNullOrEmpty (oldPassword.text)) {
				textoOldPasswordVacio.SetActive (true);
				estadoVacio = false;
			} else {
				textoOldPasswordVacio.SetActive (false);
			}

			if (String.IsNullOrEmpty (newPassword.text)) {
				textoNewPasswordVacio.SetActive (true);
				estadoVacio = false;
			} else if (String.IsNullOrEmpty (repetirNewPassword.text)) {
				textoNewPasswordVacio.SetActive (true);
				estadoVacio = false;
			} else {
				textoNewPasswordVacio.SetActive (false);
			}
		}

		if (String.IsNullOrEmpty (correo.text)) {
			textoCorreoVacio.SetActive (true);
			estadoVacio = false;
		} else {
			textoCorreoVacio.SetActive (false);
		}


		// estadoAlerta starts true; the chain below shows only the first failing check, in the
		// order empty field, old password, mismatch, length, email format, and only a full pass
		// sets estadoActualizar for Update.
		estadoAlerta = true;
		estadoActualizar = false;

		if (!estadoVacio) {
			panelTextoVacio.SetActive (true);
			textoOldPassword.SetActive (false);
			textoNewPassword.SetActive (false);
			textoPasswordMinimo.SetActive (false);
			textoCorreoUsado.SetActive (false);
			textoCorreoIncorrecto.SetActive (false);
		} else if (!estadoOldPassword && cambiarPassword.isOn) {
			panelTextoVacio.SetActive (false);
			textoOldPassword.SetActive (true);
			textoNewPassword.SetActive (false);
			textoPasswordMinimo.SetActive (false);
			textoCorreoUsado.SetActive (false);
			textoCorreoIncorrecto.SetActive (false);
		} else if (!estadoNewPassword && cambiarPassword.isOn) {
			panelTextoVacio.SetActive (false);
			textoOldPassword.SetActive (false);
			textoNewPassword.SetActive (true);
			textoPasswordMinimo.SetActive (false);
			textoCorreoUsado.SetActive (false);
			textoCorreoIncorrecto.SetActive (false);
		} else if (!estadoPasswordMinimo && cambiarPassword.isOn) {
			panelTextoVacio.SetActive (false);
			textoOldPassword.SetActive (false);
			textoNewPassword.SetActive (false);
			textoPasswordMinimo.SetActive (true);
			textoCorreoUsado.SetActive (false);
			textoCorreoIncorrecto.SetActive (false);
		} else if (!estadoCorreo) {
			panelTextoVacio.SetActive (false);
			textoOldPassword.SetActive (false);
			textoNewPassword.SetActive (false);
			textoPasswordMinimo.SetActive (false);
			textoCorreoUsado.SetActive (false);
			textoCorreoIncorrecto.SetActive (true);
		} else {
			estadoAlerta = false;
			estadoActualizar = true;
		}

		if (estadoAlerta) {
			alertaFallida.SetActive (true);
		}
	}

	/* 	Fecha: 03/07/2018
	 * 	Consideraciones: si sólo se cambian los datos del correo, comprueba al datos del usuario
	 */
	IEnumerator  ActualizarCorreo ()
	{
		yield return null;

		// Same flow as ActualizarCuenta but limited to the email: empty check, then format, then
		// estadoActualizar.
		ValidarCorreo ();

		estadoVacio = true;

		if (String.IsNullOrEmpty (correo.text)) {
			textoCorreoVacio.SetActive (true);
			estadoVacio = false;
		} else {
			textoCorreoVacio.SetActive (false);
		}


		estadoAlerta = true;
		estadoActualizar = false;

		if (!estadoVacio) {
			panelTextoVacio.SetActive (true);
			textoOldPassword.SetActive (false);
			textoNewPassword.SetActive (false);
			textoCorreoUsado.SetActive (false);
			textoCorreoIncorrecto.SetActive (false);
		} else if (!estadoCorreo) {
			panelTextoVacio.SetActive (false);
			textoOldPassword.SetActive (false);
			textoNewPassword.SetActive (false);
			textoCorreoUsado.SetActive (false);
			textoCorreoIncorrecto.SetActive (true);
		} else {
			estadoAlerta = false;
			estadoActualizar = true;
		}

		if (estadoAlerta) {
			alertaFallida.SetActive (true);
		}
	}

	#region Action

	/*	Fecha: 18/06/2018
	 * 	Consideraciones: cierra el mensaje que notifica que la cuenta no se pudo guardar
	 */
	public void BotonCerrarMensajeFallido ()
	{
		// Hides every error text, including the empty-field ones, so the next attempt starts
		// without stale messages.
		estadoAlerta = false;
		alertaFallida.SetActive (false);
		textoOldPassword.SetActive (false);
		textoNewPassword.SetActive (false);
		textoCorreoUsado.SetActive (false);
		textoCorreoIncorrecto.SetActive (false);
		panelTextoVacio.SetActive (false);
		textoOldPasswordVacio.SetActive (false);
		textoNewPasswordVacio.SetActive (false);
		textoCorreoVacio.SetActive (false);
	}

	/*	Fecha: 18/06/2018
	 * 	Consideraciones: cierra el mensaje que notifica que la cuenta se pudo guardar
	 */
	public void BotonCerrarMensajeExitoso ()
	{
		// After a success the drafts are cleared and the previous scene is loaded with the loading
		// indicator shown.
		Foto.Reset ();
		DatosNuevaCuenta.Reset ();
		NoDestruirMapa ();
		alertaExitosa.SetActive (false);
		AdministradorEscenas.CargarEscenaAtras ();
		Loading.SetActive (true);
	}

	#endregion Action
}
