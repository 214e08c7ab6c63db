/*
 * Runs the screen where a signed-in user adds a taqueria with a review, rating, place type, taco
 * list and photo. Awake fills the user banner, or leaves the scene when no one is signed in, and
 * redraws the draft's rating. Start refills the text fields from DatosNuevaTaqueria. The Texto
 * handlers and BotonFoto write edits back to that draft, so it survives the trip to the camera
 * scene. BotonOK validates the fields, picks coordinates, and sends everything through
 * Servicios.SetTaqueria, showing the success or failure alert.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class RegistrarTaqueria : Servidor {
	public Image fotoUsuarioBanner;
	public Text nombreUsuarioBanner;
	public Image medalla;
	public Sprite spriteNada;
	public Sprite spriteBronce;
	public Sprite spritePlata;
	public Sprite spriteOro;
	public Image fotoTaqueria;
	public Image snapShot;
	public Image chile;
	public Image punto1;
	public Image punto2;
	public Image punto3;
	public Image punto4;
	public Sprite logoChileOk;
	public Sprite logoChileGood;
	public Sprite logoChileGreat;
	public Sprite logoChileBest;
	public Sprite logoCalificacionNada;
	public Sprite logoCalificacionLleno;

	public InputField nombre;
	public InputField direccion;
	public InputField titulo;
	public InputField comentario;

	public GameObject alertaExitosa;
	public GameObject alertaFallida;
	public GameObject alertaNoRate;
	public GameObject alertaDatos;

	public GameObject textoVacioNombre;
	public GameObject textoVacioPlace;
	public GameObject textoVacioTacos;
	public GameObject textoVacioComentario;
	
	private bool estadoTextoNombreTaqueria;
	private bool estadoCalificacion;
	private bool estadoTextoPlace;
	private bool estadoTextoTaco;
	private bool estadoTextoComentario;

	public Toggle restaurant;
	public Toggle carrito;
	public Toggle todos;

	public GameObject panelFiltroTacos;
	public GameObject panelFiltroPlace;
	public GameObject panelCloseFiltro;
	public Color colorNormal;
	public Color colorPresionado;
	public Text textoTaco;
	public Text textoPlace;
	public Image botonTaco;
	public Image botonPlace;
	public Sprite botonNormal;
	public Sprite botonPresionado;

	public AdministradorFiltroTacos llenar;
	/// <summary>
	/// Tracks whether the first rating dot was set by BotonRadio1, so a second press on it clears
	/// the rating; the other radios clear this flag.
	/// </summary>
	private bool estadoPunto;

	public override void Awake() {
		base.Awake();
		// A user counts as signed in only when one is present with a non-zero idUsuario.
		if(DatosTacoApp.usuario != null && DatosTacoApp.usuario.idUsuario != 0) {
			Avatar.SetActive(true);
			Logout.SetActive(true);
			Login.SetActive(false);
			Registrar.SetActive(false);
			nombreUsuarioBanner.text = DatosTacoApp.usuario.nombre;
			// Reputation maps to a medal: 0 or below gives none, 1 bronze, 2 silver, and 3 or more
			// gold, so a reputation of 7 still shows gold.
			if(DatosTacoApp.usuario.reputacion <= 0) {
				medalla.sprite = spriteNada;
			}
			else if(DatosTacoApp.usuario.reputacion == 1) {
				medalla.sprite = spriteBronce;
			}
			if(DatosTacoApp.usuario.reputacion == 2) {
				medalla.sprite = spritePlata;
			}
			if(DatosTacoApp.usuario.reputacion >= 3) {
				medalla.sprite = spriteOro;
			}
			if(DatosTacoApp.usuario.imagen != null) {
				fotoUsuarioBanner.sprite = Sprite.Create(DatosTacoApp.usuario.imagen, new Rect(0.0f, 0.0f, DatosTacoApp.usuario.imagen.width, DatosTacoApp.usuario.imagen.height), new Vector2(0.5f, 0.5f));
			}
		}
		else {
			Avatar.SetActive(false);
			Logout.SetActive(false);
			Login.SetActive(true);
			Registrar.SetActive(true);
			// Without a signed-in user the screen shows login and register, then goes back to the
			// previous scene.
			AdministradorEscenas.CargarEscenaAtras();
		}
		// The photo taken on the camera screen is shown once Foto holds bytes.
		if(Foto.bytes != null) {
			fotoTaqueria.sprite = Sprite.Create(Foto.GetTexture(), new Rect(0.0f, 0.0f, Foto.width, Foto.height), new Vector2(0.5f, 0.5f));
		}
		// Redraws the draft's rating on return from the camera, so values 1 to 4 fill that many
		// dots and pick the matching chile sprite.
		switch(DatosNuevaTaqueria.calificacion) {
		// This case leaves estadoCalificacion at its default of false, so a 0 rating still counts
		// as missing on submit.
		case 0:
			chile.enabled = false;
			punto1.sprite = logoCalificacionNada;
			punto2.sprite = logoCalificacionNada;
			punto3.sprite = logoCalificacionNada;
			punto4.sprite = logoCalificacionNada;
			break;
		case 1:
			estadoCalificacion = true;
			chile.sprite = logoChileOk;
			punto1.sprite = logoCalificacionLleno;
			punto2.sprite = logoCalificacionNada;
			punto3.sprite = logoCalificacionNada;
			punto4.sprite = logoCalificacionNada;
			break;
		case 2:
			estadoCalificacion = true;
			chile.sprite = logoChileGood;
			punto1.sprite = logoCalificacionLleno;
			punto2.sprite = logoCalificacionLleno;
			punto3.sprite = logoCalificacionNada;
			punto4.sprite = logoCalificacionNada;
			break;
		case 3:
			estadoCalificacion = true;
			chile.sprite = logoChileGreat;
			punto1.sprite = logoCalificacionLleno;
			punto2.sprite = logoCalificacionLleno;
			punto3.sprite = logoCalificacionLleno;
			punto4.sprite = logoCalificacionNada;
			break;
		case 4:
			estadoCalificacion = true;
			chile.sprite = logoChileBest;
			punto1.sprite = logoCalificacionLleno;
			punto2.sprite = logoCalificacionLleno;
			punto3.sprite = logoCalificacionLleno;
			punto4.sprite = logoCalificacionLleno;
			break;
		// Any value outside 0 to 4 is treated as no rating.
		default:
			estadoCalificacion = false;
			chile.enabled = false;
			punto1.sprite = logoCalificacionNada;
			punto2.sprite = logoCalificacionNada;
			punto3.sprite = logoCalificacionNada;
			punto4.sprite = logoCalificacionNada;
			break;
		}
	}

	void Start () {
		nombre.text = DatosNuevaTaqueria.nombre;
		direccion.text = DatosNuevaTaqueria.direccion;
		titulo.text = DatosNuevaTaqueria.titulo;
		comentario.text = DatosNuevaTaqueria.comentario;
	}

	void Update() {
		Touch();
		if(Input.GetKeyUp(KeyCode.Escape)) {
			BotonAtras();
		}
	}

	/// <summary>
	/// Each text handler writes its field into the draft as it changes, so leaving for the photo
	/// does not lose edits.
	/// </summary>
	public void TextoNombre() {
		DatosNuevaTaqueria.nombre = nombre.text;
	}

	public void TextoDireccion() {
		DatosNuevaTaqueria.direccion = direccion.text;
	}

	public void TextoTitulo() {
		DatosNuevaTaqueria.titulo = titulo.text;
	}

	public void TextoComentario() {
		DatosNuevaTaqueria.comentario = comentario.text;
	}

	public void BotonAtras() {
		Foto.Reset();
		DatosNuevaTaqueria.Reset();
		NoDestruirMapa();
		AdministradorEscenas.CargarEscenaAtras();
	}
	
	public void BotonFoto() {
		// Esto debe de estar ya en cualquier metodo en donde se haga una llamada servidor
		if(Servicios.Conexion()) {
			DatosNuevaTaqueria.nombre = nombre.text;
			DatosNuevaTaqueria.direccion = direccion.text;
			DatosNuevaTaqueria.titulo = titulo.text;
			DatosNuevaTaqueria.comentario = comentario.text;
			// The taco selection is kept as well, so it is available in the draft after the camera
			// scene.
			DatosNuevaTaqueria.tacos = llenar.GetTacos();
			NoDestruirMapa();
			AdministradorEscenas.CargarEscena(Escenas.TomarFoto, true);
		}
		else {
			alertaConexion.SetActive(true);
		}
	}
	
	public void BotonOK() {
		// Esto debe de estar ya en cualquier metodo en donde se haga una llamada servidor
		if(Servicios.Conexion()) {
			// All four checks run before any marker is shown, so every empty field is flagged in
			// one press, not only the first.
			ValidarNombreTaqueria();
			ValidarComentario();
			ValidarPlace();
			ValidarTaco();
			if(!estadoTextoNombreTaqueria) {
				textoVacioNombre.SetActive(true);
			}
			else {
				textoVacioNombre.SetActive(false);
			}
			if(!estadoTextoPlace) {
				textoVacioPlace.SetActive(true);
			}
			else {
				textoVacioPlace.SetActive(false);
			}
			if(!estadoTextoTaco) {
				textoVacioTacos.SetActive(true);
			}
			else {
				textoVacioTacos.SetActive(false);
			}
			if(!estadoTextoComentario) {
				textoVacioComentario.SetActive(true);
			}
			else {
				textoVacioComentario.SetActive(false);
			}
			if(estadoTextoNombreTaqueria && estadoTextoPlace && estadoTextoTaco && estadoTextoComentario) {
				// A missing rating opens alertaNoRate instead of submitting; BotonDoneReviewNoRate
				// forces the flag and calls this method again.
				if(!estadoCalificacion) {
					alertaNoRate.SetActive(true);
				}
				else {
					// The first toggle that is on wins, checked in the order restaurant, cart,
					// all; with none on, Local.Nada is sent.
					Local place = Local.Nada;
					if(restaurant.isOn) {
						place = Local.Restaurante;
					}
					else if(carrito.isOn) {
						place = Local.Carro;
					}
					else if(todos.isOn) {
						place = Local.Todos;
					}
					// Only the ids of tacos whose estado is true are sent.
					List<int> idTacos = new List<int>();
					foreach(TacoTW taco in llenar.GetTacos()) {
						if(taco.estado == true) {
							idTacos.Add(taco.idTaco);
						}
					}
					bool resultado;
					if(DatosTacoApp.usuario != null && DatosTacoApp.usuario.idUsuario != 0) {
						// Uses the device's last location when both longitude and latitude are
						// non-zero, otherwise the map position in DatosTacoApp.zoom.
						if(Input.location.lastData.longitude != 0 && Input.location.lastData.latitude != 0) {
							resultado = Servicios.SetTaqueria(DatosTacoApp.usuario.idUsuario, nombre.text, direccion.text, place, Input.location.lastData.longitude, Input.location.lastData.latitude, idTacos, titulo.text, comentario.text, DatosNuevaTaqueria.calificacion);
						}
						else {
							resultado = Servicios.SetTaqueria(DatosTacoApp.usuario.idUsuario, nombre.text, direccion.text, place, DatosTacoApp.zoom.longitud, DatosTacoApp.zoom.latitud, idTacos, titulo.text, comentario.text, DatosNuevaTaqueria.calificacion);
						}
					}
					else {
						// A missing or zero-id user is reported as a failure without calling the
						// service.
						resultado = false;
					}
					if(resultado) {
						alertaExitosa.SetActive(true);
					}
					else {
						alertaFallida.SetActive(true);
					}
				}
			}
			else {
				alertaDatos.SetActive(true);
			}
		}
		else {
			alertaConexion.SetActive(true);
		}
	}

	public override void BotonPerfil() {
		if(Servicios.Conexion()) {
			NoDestruirMapa();
			base.BotonPerfil();
		}
		else {
			alertaConexion.SetActive(true);
		}
	}

	/// <summary>
	/// Pressing the first dot twice clears the rating: with a rating of 3, one tap gives 1 and a
	/// second tap gives 0 and hides the chile.
	/// </summary>
	public void BotonRadio1() {
		if(!estadoPunto) {
			estadoCalificacion = true;
			estadoPunto = true;
			chile.enabled = true;
			chile.sprite = logoChileOk;
			DatosNuevaTaqueria.calificacion = 1;
			punto1.sprite = logoCalificacionLleno;
		}
		else {
			estadoCalificacion = false;
			estadoPunto = false;
			chile.enabled = false;
			DatosNuevaTaqueria.calificacion = 0;
			punto1.sprite = logoCalificacionNada;
		}
		punto2.sprite = logoCalificacionNada;
		punto3.sprite = logoCalificacionNada;
		punto4.sprite = logoCalificacionNada;
		// Passes the new rating to any component on this GameObject with a method of that name.
		gameObject.SendMessage("ActualizarMensajeCalificacion", DatosNuevaTaqueria.calificacion);
	}
	
	public void BotonRadio2() {
		estadoCalificacion = true;
		// Clearing estadoPunto means a later press on the first dot sets the rating to 1 rather
		// than clearing it.
		estadoPunto = false;
		chile.enabled = true;
		chile.sprite = logoChileGood;
		DatosNuevaTaqueria.calificacion = 2;
		punto1.sprite = logoCalificacionLleno;
		punto2.sprite = logoCalificacionLleno;
		punto3.sprite = logoCalificacionNada;
		punto4.sprite = logoCalificacionNada;
		gameObject.SendMessage("ActualizarMensajeCalificacion", DatosNuevaTaqueria.calificacion);
	}
	
	public void BotonRadio3() {
		estadoCalificacion = true;
		estadoPunto = false;
		chile.enabled = true;
		chile.sprite = logoChileGreat;
		DatosNuevaTaqueria.calificacion = 3;
		punto1.sprite = logoCalificacionLleno;
		punto2.sprite = logoCalificacionLleno;
		punto3.sprite = logoCalificacionLleno;
		punto4.sprite = logoCalificacionNada;
		gameObject.SendMessage("ActualizarMensajeCalificacion", DatosNuevaTaqueria.calificacion);
	}
	
	public void BotonRadio4() {
		estadoCalificacion = true;
		estadoPunto = false;
		chile.enabled = true;
		chile.sprite = logoChileBest;
		DatosNuevaTaqueria.calificacion = 4;
		punto1.sprite = logoCalificacionLleno;
		punto2.sprite = logoCalificacionLleno;
		punto3.sprite = logoCalificacionLleno;
		punto4.sprite = logoCalificacionLleno;
		gameObject.SendMessage("ActualizarMensajeCalificacion", DatosNuevaTaqueria.calificacion);
	}

	/// <summary>
	/// The taco and place panels are mutually exclusive: opening or closing one always closes the
	/// other and resets its button look, and panelCloseFiltro follows the panel just toggled.
	/// </summary>
	public void BotonFiltroTacos() {
		if(panelFiltroTacos.activeInHierarchy) {
			panelFiltroTacos.SetActive(false);
			panelCloseFiltro.SetActive(false);
			botonTaco.sprite = botonNormal;
			textoTaco.color = colorNormal;
		}
		else {
			panelFiltroTacos.SetActive(true);
			panelCloseFiltro.SetActive(true);
			botonTaco.sprite = botonPresionado;
			textoTaco.color = colorPresionado;
		}
		panelFiltroPlace.SetActive(false);
		botonPlace.sprite = botonNormal;
		textoPlace.color = colorNormal;
	}

	public void BotonFiltroPlace() {
		if(panelFiltroPlace.activeInHierarchy) {
			panelFiltroPlace.SetActive(false);
			panelCloseFiltro.SetActive(false);
			botonPlace.sprite = botonNormal;
			textoPlace.color = colorNormal;
		}
		else {
			panelFiltroPlace.SetActive(true);
			panelCloseFiltro.SetActive(true);
			botonPlace.sprite = botonPresionado;
			textoPlace.color = colorPresionado;
		}
		panelFiltroTacos.SetActive(false);
		botonTaco.sprite = botonNormal;
		textoTaco.color = colorNormal;
	}

	public void BotonCerrarFiltros() {
		panelFiltroTacos.SetActive(false);
		panelFiltroPlace.SetActive(false);
		panelCloseFiltro.SetActive(false);
		botonTaco.sprite = botonNormal;
		botonPlace.sprite = botonNormal;
		textoTaco.color = colorNormal;
		textoPlace.color = colorNormal;
	}

	public void ValidarNombreTaqueria() {
		if(!string.IsNullOrEmpty(nombre.text)) {
			estadoTextoNombreTaqueria = true;
		}
		else {
			estadoTextoNombreTaqueria = false;
		}
	}

	public void BotonCerrarReviewNoRate() {
		alertaNoRate.SetActive(false);
	}

	/// <summary>
	/// Marks the rating as given and submits again, so the review is sent with whatever value
	/// DatosNuevaTaqueria.calificacion holds, 0 included.
	/// </summary>
	public void BotonDoneReviewNoRate() {
		alertaNoRate.SetActive(false);
		estadoCalificacion = true;
		BotonOK();
	}

	public void ValidarPlace() {
		if(restaurant.isOn || carrito.isOn) {
			estadoTextoPlace = true;
		}
		else {
			estadoTextoPlace = false;
		}
	}

	public void ValidarComentario() {
		if(!string.IsNullOrEmpty(comentario.text)) {
			estadoTextoComentario = true;
		}
		else {
			estadoTextoComentario = false;
		}
	}

	public void ValidarTaco() {
		bool check = false;
		// Passes when at least one taco has estado true; an empty list fails.
		foreach(TacoTW taco in llenar.GetTacos()) {
			if(taco.estado == true) {
				check = true;
			}
		}
		if(check == true) {
			estadoTextoTaco = true;
		}
		else {
			estadoTextoTaco = false;
		}
	}

	public void BotonCerrarMensajeExitoso() {
		// Acts only while the success alert is open, then clears the draft and photo, sets the
		// nuevaTaqueria flag and returns to the previous scene.
		if(alertaExitosa.activeInHierarchy) {
			alertaExitosa.SetActive(false);
			DatosNuevaTaqueria.Reset();
			DatosNuevaTaqueria.nuevaTaqueria = true;
			Foto.Reset();
			AdministradorEscenas.GetEscena();
			NoDestruirMapa();
			AdministradorEscenas.CargarEscenaAtras();
		}
	}

	public void BotonCerrarMensajeFallido() {
		if(alertaFallida.activeInHierarchy) {
			alertaFallida.SetActive(false);
		}
	}

	public void CerrarAlertaDatos() {
		alertaDatos.SetActive(false);
	}

	public void CerrarAlertaExitosa() {
		alertaExitosa.SetActive(false);
	}

	public void CerrarAlertaFallida() {
		alertaFallida.SetActive(false);
	}
}
