/*
 * Shows one taquería's detail screen from DatosTacoApp.taqueriaActual and lets a signed-in user
 * post a review with a zero-to-four chile rating or report the place. Awake fills the banner and
 * the taquería panel and decides which buttons are usable. Start begins loading the comment list,
 * and CrearComentarios later turns the loaded comentarios into row objects. A review is sent in a
 * coroutine, and Update polls the inherited resultadoTransaccion to show the outcome and redraw
 * the rating; a report is sent synchronously in BotonDoneReportar. The private fields
 * calificacion, estadoPunto and estadoReviewNoRate carry the review form's state between the
 * radio, done and close handlers.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class InfoTaqueria : Servidor {

	public Image fotoUsuarioBanner;
	public Text nombreUsuarioBanner;
	public Image medalla;
	public Sprite spriteNada;
	public Sprite spriteBronce;
	public Sprite spritePlata;
	public Sprite spriteOro;
	public Button botonReportar;
	public Button botonReview;
	public Image fotoTaqueria;
	public Image imagenLocal;
	public Image chileTaqueria;
	public Image punto1Taqueria;
	public Image punto2Taqueria;
	public Image punto3Taqueria;
	public Image punto4Taqueria;
	public Text txtCalificacion;
	public Text nombreTaqueria;
	public Text direccionTaqueria;
	public Text tacosTaqueria;
	public Text tipoLocalTaqueria;
	public Text nombreChileTaqueria;
	public Text numeroReviewsTaqueria;
	public InputField tituloReview;
	public InputField textoReview;
	public Image chileReview;
	public Image punto1Review;
	public Image punto2Review;
	public Image punto3Review;
	public Image punto4Review;
	public GameObject popUpReview;
	public GameObject mensajeReviewExitoso;
	public GameObject mensajeReviewFallido;
	public GameObject mensajeReviewNoRate;
	public GameObject textoReviewCadenaVacia;
	public GameObject textoReviewErrorServidor;

	/// <summary>
	/// Rating picked in the review form, 0 to 4. A value of 0 means no rating and leads to the
	/// no-rate confirmation in BotonDoneReview.
	/// </summary>
	private int calificacion;
	/// <summary>
	/// True only right after BotonRadio1 selected one point, so a second tap on point 1 clears the
	/// rating instead of selecting it again.
	/// </summary>
	private bool estadoPunto;
	/// <summary>
	/// Set when a review is sent; Update only looks at resultadoTransaccion while this is true.
	/// </summary>
	private bool mostrarMensaje;
	/// <summary>
	/// True once the user has either chosen a rating or confirmed posting without one;
	/// BotonDoneReview sends the review only while it is true.
	/// </summary>
	private bool estadoReviewNoRate;

	public GameObject parent;
	public GameObject prefab;
	public List <GameObject> reviews;

	public Sprite logoLocalCarro;
	public Sprite logoLocalRestaurant;
	public Sprite logoLocalTodos;
	public Sprite logoChileOk;
	public Sprite logoChileGood;
	public Sprite logoChileGreat;
	public Sprite logoChileBest;
	public Sprite logoCalificacionNada;
	public Sprite logoCalificacionLleno;

	public GameObject popUpReportar;
	public GameObject mensajeDenunciaExitosa;
	public GameObject mensajeDenunciaFallida;
	public GameObject textoDenunciaVacia;
	public GameObject textoDenunciaErrorServidor;

	/// <summary>
	/// Report reason stored by BotonToogle. A value of 0 means none was chosen, and it is reset to
	/// 0 after every send attempt.
	/// </summary>
	private int reporte;
	private bool estadoLogin;
	private bool estadoTaqueria;
	/// <summary>
	/// Set when the photo had to be requested in Awake; Update then builds the sprite once the
	/// texture is present and clears the flag.
	/// </summary>
	private bool cargarFotoTaqueria;

	public override void Awake () { // execute at start

		base.Awake ();

		// An idUsuario of 0 counts as signed out, the same as a null user. estadoLogin records the
		// signed-in state for the button handlers.
		if (DatosTacoApp.usuario != null && DatosTacoApp.usuario.idUsuario != 0) {
			estadoLogin = true;
			Avatar.SetActive (true);
			Logout.SetActive (true);
			Login.SetActive (false);
			Registrar.SetActive (false);
			nombreUsuarioBanner.text = DatosTacoApp.usuario.nombre;
			
			// Medal by reputation: 0 or less gives none, 1 bronze, 2 silver, and 3 or more gold.
			if (DatosTacoApp.usuario.reputacion <= 0) medalla.sprite = spriteNada;
			else if (DatosTacoApp.usuario.reputacion == 1) medalla.sprite = spriteBronce;
			if (DatosTacoApp.usuario.reputacion == 2) medalla.sprite = spritePlata;
			if (DatosTacoApp.usuario.reputacion >= 3) medalla.sprite = spriteOro;
			if (DatosTacoApp.usuario.imagen != null) 
				fotoUsuarioBanner.sprite = Sprite.Create (DatosTacoApp.usuario.imagen, new Rect (0.0f, 0.0f, DatosTacoApp.usuario.imagen.width, DatosTacoApp.usuario.imagen.height), new Vector2 (0.5f, 0.5f));

		} else {
			Avatar.SetActive (false);
			Logout.SetActive (false);
			Login.SetActive (true);
			Registrar.SetActive (true);
		}

		// An idTaqueria of 0 is treated like having no taquería, and the screen goes back instead
		// of filling the panel.
		if (DatosTacoApp.taqueriaActual != null  && DatosTacoApp.taqueriaActual.idTaqueria != 0) {

			// When the texture isn't loaded yet, it is requested here and drawn later by Update;
			// if it is already present, it is drawn just below.
			if (DatosTacoApp.taqueriaActual.estadoTextura == false) {
				cargarFotoTaqueria = true;
				Servicios.GetTaqueriaImagen (DatosTacoApp.taqueriaActual);
			}

			estadoTaqueria = true;
			nombreTaqueria.text = DatosTacoApp.taqueriaActual.taqueria;
			direccionTaqueria.text = DatosTacoApp.taqueriaActual.direccion;
			tacosTaqueria.text = DatosTacoApp.taqueriaActual.GetTacos ();			
			// Count in parentheses, for example 12 becomes "(12)"; CrearComentarios later
			// overwrites it with the number actually loaded.
			numeroReviewsTaqueria.text = "(" + DatosTacoApp.taqueriaActual.cantidadComentarios + ")";
			
			if (DatosTacoApp.taqueriaActual.imagen != null)
				fotoTaqueria.sprite = Sprite.Create (DatosTacoApp.taqueriaActual.imagen,
					new Rect (0.0f, 0.0f, DatosTacoApp.taqueriaActual.imagen.width, DatosTacoApp.taqueriaActual.imagen.height), new Vector2 (0.5f, 0.5f));

			// Any other Local value leaves the image set in the scene.
			switch (DatosTacoApp.taqueriaActual.local) {
			case Local.Restaurante:
			    	imagenLocal.sprite = logoLocalRestaurant;
				break;
			case Local.Carro:
			    	imagenLocal.sprite = logoLocalCarro;
				break;
			case Local.Todos:
			    	imagenLocal.sprite = logoLocalTodos;
				break;
			default:
				break;
			}

			ActualizarLogosCalificacion ();

		} else {
			AdministradorEscenas.CargarEscenaAtras ();
		}
			

		//Review
		chileReview.enabled = false;
		punto1Review.sprite = logoCalificacionNada;
		punto2Review.sprite = logoCalificacionNada;
		punto3Review.sprite = logoCalificacionNada;
		punto4Review.sprite = logoCalificacionNada;
		BotonCerrarReview ();

		// Both checks need a user and a taquería. A false answer from either service call disables
		// its button, just as BotonDoneReportar only sends while EstadoDenunciaTaqueria returns
		// true.
		if (estadoLogin && estadoTaqueria) {
		    if (!Servicios.EstadoDenunciaTaqueria (DatosTacoApp.usuario.idUsuario, DatosTacoApp.taqueriaActual.idTaqueria))// verific-> usuario - tacoteria--->si ya hizo una denuncia
				botonReportar.interactable = false;
		    if(!Servicios.EstadoComentario(DatosTacoApp.usuario.idUsuario, DatosTacoApp.taqueriaActual.idTaqueria))
				botonReview.interactable = false;
		} else {
			
		}
	}

	void Start () {
		// The list is created before loading so that CrearComentarios can add the new rows to it.
		reviews = new List <GameObject> ();
		StartCoroutine (Comentarios (DatosTacoApp.taqueriaActual.idTaqueria));
	}
	
	void Update () {
        	
		// Polled every frame until the requested photo arrives; clearing the flag keeps the sprite
		// from being rebuilt each frame.
		if (DatosTacoApp.taqueriaActual.imagen != null && cargarFotoTaqueria) {
        				fotoTaqueria.sprite = Sprite.Create(DatosTacoApp.taqueriaActual.imagen, new Rect (0.0f, 0.0f, DatosTacoApp.taqueriaActual.imagen.width ,DatosTacoApp.taqueriaActual.imagen.height), new Vector2 (0.5f, 0.5f));
        				cargarFotoTaqueria = false;
        		}
		// Waits for the result of the review coroutine. Setting resultadoTransaccion back to Null
		// afterwards lets the next submission be detected.
		if (mostrarMensaje == true) {
			if (resultadoTransaccion != ResultadoTransaccion.Null) {
				mostrarMensaje = false;
				switch (resultadoTransaccion) {
				case ResultadoTransaccion.Fallido:
					textoReviewCadenaVacia.SetActive (false);
					textoReviewErrorServidor.SetActive (true);
					mensajeReviewFallido.SetActive (true);
					break;
				// On success the review button stays disabled, the overall rating is fetched again
				// and the chile display is redrawn from it.
				case ResultadoTransaccion.Exitoso:
					botonReview.interactable = false;
					mensajeReviewExitoso.SetActive (true);
					Servicios.GetCalificacionTotal (DatosTacoApp.taqueriaActual);
					ActualizarLogosCalificacion ();
					break;
				}
				resultadoTransaccion = ResultadoTransaccion.Null;
			}
		}
		if (Input.GetKeyUp (KeyCode.Escape)) {
            			BotonAtras ();
            		}
	}

		/// <summary>
		/// Opens the report popup only when the device is online, the user is signed in, and no
		/// review or report popup or message is showing. Signed-out users are sent to the login
		/// scene.
		/// </summary>
		public void BotonAbirReporte () {
		if (Servicios.Conexion ()) {
			if (estadoLogin) {
				if (mensajeReviewExitoso.activeInHierarchy == false && mensajeReviewFallido.activeInHierarchy == false && popUpReview.activeInHierarchy == false && mensajeDenunciaExitosa.activeInHierarchy == false && mensajeDenunciaFallida.activeInHierarchy == false) {
					popUpReportar.SetActive (true);
				}
			} else {
				AdministradorEscenas.CargarEscena (Escenas.Login, true);
			}
		} else {
			alertaConexion.SetActive (true);
		}
	}

	/// <summary>
	/// Sends the chosen report synchronously. BotonCerrarReview runs first to close the report
	/// popup and any earlier report message.
	/// </summary>
	public void BotonDoneReportar () {

		if (Servicios.Conexion ()) {
			BotonCerrarReview ();
			if (reporte != 0) {
				// This local flag is separate from the inherited resultadoTransaccion that Update
				// watches. It stays false when EstadoDenunciaTaqueria says this report can't be
				// sent.
				bool resultadoTransaccion = false;
				if (Servicios.EstadoDenunciaTaqueria (DatosTacoApp.usuario.idUsuario, DatosTacoApp.taqueriaActual.idTaqueria))
					resultadoTransaccion = Servicios.SetDenunciaTaqueria (DatosTacoApp.usuario.idUsuario, DatosTacoApp.taqueriaActual.idTaqueria, reporte);
				
				if (resultadoTransaccion) {
					botonReportar.interactable = false;
					mensajeDenunciaExitosa.SetActive (true);
				} else {
					textoDenunciaVacia.SetActive (false);
					textoDenunciaErrorServidor.SetActive (true);
					mensajeDenunciaFallida.SetActive (true);
				}
			} else {
				// No reason chosen: the failure message shows its empty-choice text instead of the
				// server-error text.
				textoDenunciaVacia.SetActive (true);
				textoDenunciaErrorServidor.SetActive (false);
				mensajeDenunciaFallida.SetActive (true);
			}
			reporte = 0;
		} else {
			alertaConexion.SetActive (true);
		}
	}

	/// <summary>
	/// Toggle callback that stores the reason number for the next BotonDoneReportar.
	/// </summary>
	public void BotonToogle (int reporte) {
		this.reporte = reporte;
	}

	/// <summary>
	/// Opens the review form only when no review or report popup or message is showing; signed-out
	/// users go to login.
	/// </summary>
	public void BotonAbrirReview () {

		if (estadoLogin) {
			if (mensajeReviewExitoso.activeInHierarchy == false && mensajeReviewFallido.activeInHierarchy == false && mensajeReviewNoRate.activeInHierarchy == false && popUpReportar.activeInHierarchy == false && mensajeDenunciaExitosa.activeInHierarchy == false && mensajeDenunciaFallida.activeInHierarchy == false) {
				popUpReview.SetActive (true);
			}
		} else {
			AdministradorEscenas.CargarEscena (Escenas.Login, true);
		}
	}

	/// <summary>
	/// Checks three cases in order. An empty title or text shows the failure message. A zero rating
	/// that hasn't been confirmed opens the no-rate prompt. Otherwise the review is sent. For
	/// example, picking two chiles sets calificacion to 2 and estadoReviewNoRate to true, so the
	/// review is sent. Picking none and then confirming through BotonDoneReviewNoRate sends it with
	/// calificacion 0.
	/// </summary>
	public void BotonDoneReview () {

		if (mensajeReviewFallido.activeInHierarchy == false && mensajeReviewExitoso.activeInHierarchy == false && mensajeReviewNoRate.activeInHierarchy == false) {
			if (string.IsNullOrEmpty (tituloReview.text) || string.IsNullOrEmpty (textoReview.text)) {
				textoReviewErrorServidor.SetActive (false);
				textoReviewCadenaVacia.SetActive (true);
				mensajeReviewFallido.SetActive (true);
			} else if (calificacion == 0 && estadoReviewNoRate == false) {
				mensajeReviewNoRate.SetActive (true);
			} else if (!string.IsNullOrEmpty (tituloReview.text) && !string.IsNullOrEmpty (textoReview.text) && estadoReviewNoRate) {
				estadoReviewNoRate = false;
				mostrarMensaje = true;
				popUpReview.SetActive (false);
				// The Comentario takes the form values before the fields and the rating are
				// cleared just below.
				Comentario comentario = new Comentario ();
				comentario.idTaqueria = DatosTacoApp.taqueriaActual.idTaqueria;
				comentario.idUsuario = DatosTacoApp.usuario.idUsuario;
				comentario.titulo = tituloReview.text;
				comentario.comentario = textoReview.text;
				comentario.calificacion = calificacion;
				tituloReview.text = string.Empty;
				textoReview.text = string.Empty;
				calificacion = 0;
				estadoPunto = false;
	                        chileReview.enabled = false;
				// SendMessage calls ActualizarMensajeCalificacion on this GameObject's components
				// with the new rating, which is 0 here.
				SendMessage ("ActualizarMensajeCalificacion", calificacion);
				punto1Review.sprite = logoCalificacionNada;
					punto2Review.sprite = logoCalificacionNada;
					punto3Review.sprite = logoCalificacionNada;
					punto4Review.sprite = logoCalificacionNada;
				// The result comes back through resultadoTransaccion and is handled by Update
				// because mostrarMensaje was set.
				StartCoroutine (SetComentario (comentario));
			}
		}
	}

	/// <summary>
	/// Resets the review form only when it is open and no failure message is showing over it, so
	/// closing after a failed send keeps the draft. It also closes the report popup and both report
	/// messages.
	/// </summary>
	public void BotonCerrarReview () {
		if (popUpReview.activeInHierarchy == true && mensajeReviewFallido.activeInHierarchy == false) {
			calificacion = 0;
			estadoReviewNoRate = false;
			estadoPunto = false;
			chileReview.enabled = false;
			punto1Review.sprite = logoCalificacionNada;
					punto2Review.sprite = logoCalificacionNada;
					punto3Review.sprite = logoCalificacionNada;
					punto4Review.sprite = logoCalificacionNada;
			SendMessage ("ActualizarMensajeCalificacion", calificacion);
			tituloReview.text = string.Empty;
			textoReview.text = string.Empty;
			popUpReview.SetActive (false);
		}
		if (popUpReportar.activeInHierarchy == true) {
			popUpReportar.SetActive (false);
		}
		if (mensajeDenunciaExitosa.activeInHierarchy == true) {
			mensajeDenunciaExitosa.SetActive (false);
		}
		if (mensajeDenunciaFallida.activeInHierarchy == true) {
			mensajeDenunciaFallida.SetActive (false);
		}
	}

	public void BotonCerrarReviewNoRate () {
		mensajeReviewNoRate.SetActive (false);
	}

	/// <summary>
	/// Confirms posting without a rating. The flag lets the third branch of BotonDoneReview run.
	/// </summary>
	public void BotonDoneReviewNoRate () {
		mensajeReviewNoRate.SetActive (false);
		estadoReviewNoRate = true;
		BotonDoneReview ();
	}

	/// <summary>
	/// Destroys the current rows and reloads the comments so that the new review appears in the
	/// list.
	/// </summary>
	public void BotonCerrarMensajeExitoso () {
		mensajeReviewExitoso.SetActive (false);
		foreach (GameObject review in reviews) {
			Object.Destroy (review);
		}
		reviews = new List<GameObject> ();
		Loading.SetActive (true);
		StartCoroutine (Comentarios (DatosTacoApp.taqueriaActual.idTaqueria));

	}

	public void BotonCerrarReviewFallido () {
		mensajeReviewFallido.SetActive (false);
	}

	public override void BotonPerfil () {
		if (Servicios.Conexion ()) {
			NoDestruirMapa ();
			base.BotonPerfil ();
		} else {
			alertaConexion.SetActive (true);
		}
	}

	/// <summary>
	/// Point 1 works as a toggle. The first tap sets rating 1, and a second tap right after clears
	/// it to 0. After picking 2 to 4, estadoPunto is false, so tapping point 1 sets rating 1
	/// instead of clearing it. Taps are ignored while a review message is showing.
	/// </summary>
	public void BotonRadio1 () {
		if (mensajeReviewFallido.activeInHierarchy == false && mensajeReviewExitoso.activeInHierarchy == false && mensajeReviewNoRate.activeInHierarchy == false) {
		if (estadoPunto == false) {
			chileReview.enabled = true;
			chileReview.sprite = logoChileOk;
			calificacion = 1;
			estadoPunto = true;
			punto1Review.sprite = logoCalificacionLleno;
			estadoReviewNoRate = true;
		} else {
			estadoReviewNoRate = false;
			chileReview.enabled = false;
			calificacion = 0;
			estadoPunto = false;
			punto1Review.sprite = logoCalificacionNada;
		}
		SendMessage ("ActualizarMensajeCalificacion", calificacion);
		punto2Review.sprite = logoCalificacionNada;
		punto3Review.sprite = logoCalificacionNada;
		punto4Review.sprite = logoCalificacionNada;
		}
	}

	/// <summary>
	/// Sets rating 2 and fills the first two points; the handlers for 3 and 4 follow the same
	/// pattern with more points filled.
	/// </summary>
	public void BotonRadio2 () {
		if (mensajeReviewFallido.activeInHierarchy == false && mensajeReviewExitoso.activeInHierarchy == false && mensajeReviewNoRate.activeInHierarchy == false) {
		    estadoReviewNoRate = true;
		    chileReview.enabled = true;
		    chileReview.sprite = logoChileGood;
		    calificacion = 2;
		    estadoPunto = false;
		    punto1Review.sprite = logoCalificacionLleno;
		    punto2Review.sprite = logoCalificacionLleno;
		    punto3Review.sprite = logoCalificacionNada;
		    punto4Review.sprite = logoCalificacionNada;
		    SendMessage ("ActualizarMensajeCalificacion", 2);
		}
	}

	public void BotonRadio3 () {
		if (mensajeReviewFallido.activeInHierarchy == false && mensajeReviewExitoso.activeInHierarchy == false && mensajeReviewNoRate.activeInHierarchy == false) {
		estadoReviewNoRate = true;
		chileReview.enabled = true;
		chileReview.sprite = logoChileGreat;
		calificacion = 3;
		estadoPunto = false;
		punto1Review.sprite = logoCalificacionLleno;
		punto2Review.sprite = logoCalificacionLleno;
		punto3Review.sprite = logoCalificacionLleno;
		punto4Review.sprite = logoCalificacionNada;
		SendMessage ("ActualizarMensajeCalificacion", 3);
		}
	}

	public void BotonRadio4 () {
		if (mensajeReviewFallido.activeInHierarchy == false && mensajeReviewExitoso.activeInHierarchy == false && mensajeReviewNoRate.activeInHierarchy == false) {
		estadoReviewNoRate = true;
		chileReview.enabled = true;
		chileReview.sprite = logoChileBest;
		calificacion = 4;
		estadoPunto = false;
		punto1Review.sprite = logoCalificacionLleno;
		punto2Review.sprite = logoCalificacionLleno;
		punto3Review.sprite = logoCalificacionLleno;
		punto4Review.sprite = logoCalificacionLleno;
		SendMessage ("ActualizarMensajeCalificacion", 4);
		}
	}

	/// <summary>
	/// Like the map and profile buttons, back needs a connection and runs NoDestruirMapa before
	/// changing scene.
	/// </summary>
	public void BotonAtras () {
		if (Servicios.Conexion ()) {
			NoDestruirMapa ();
			AdministradorEscenas.CargarEscenaAtras ();
		} else {
			alertaConexion.SetActive (true);
		}
	}

	public void BotonTaqueriaEnMapa () {
		if (Servicios.Conexion ()) {
			NoDestruirMapa ();
			AdministradorEscenas.CargarEscena (Escenas.escenaTaqueriaMapa, true);
		} else {
			alertaConexion.SetActive (true);
		}
	}

	/// <summary>
	/// Draws the taquería's overall rating. A value n fills n points, picks the matching chile and
	/// shows text key s7_rate(n+1), so 3 uses s7_rate4. A value of 0 hides the chile and clears the
	/// text, and values outside 0 to 4 leave the display unchanged.
	/// </summary>
	public void ActualizarLogosCalificacion () {
		switch (DatosTacoApp.taqueriaActual.calificacion) {
		case 0:
			chileTaqueria.enabled = false;
			punto1Taqueria.sprite = logoCalificacionNada;
			punto2Taqueria.sprite = logoCalificacionNada;
			punto3Taqueria.sprite = logoCalificacionNada;
			punto4Taqueria.sprite = logoCalificacionNada;
			txtCalificacion.text = string.Empty;
			break;
		case 1:
			chileTaqueria.enabled = true;
			chileTaqueria.sprite = logoChileOk;
			punto1Taqueria.sprite = logoCalificacionLleno;
			punto2Taqueria.sprite = logoCalificacionNada;
			punto3Taqueria.sprite = logoCalificacionNada;
			punto4Taqueria.sprite = logoCalificacionNada;
			txtCalificacion.text = LanguageManagerApp.current.GetStringSpecific("s7_rate2");
			break;
		case 2:
			chileTaqueria.enabled = true;
			chileTaqueria.sprite = logoChileGood;
			punto1Taqueria.sprite = logoCalificacionLleno;
			punto2Taqueria.sprite = logoCalificacionLleno;
			punto3Taqueria.sprite = logoCalificacionNada;
			punto4Taqueria.sprite = logoCalificacionNada;
			txtCalificacion.text = LanguageManagerApp.current.GetStringSpecific("s7_rate3");
			break;
		case 3:
			chileTaqueria.enabled = true;
			chileTaqueria.sprite = logoChileGreat;
			punto1Taqueria.sprite = logoCalificacionLleno;
			punto2Taqueria.sprite = logoCalificacionLleno;
			punto3Taqueria.sprite = logoCalificacionLleno;
			punto4Taqueria.sprite = logoCalificacionNada;
			txtCalificacion.text = LanguageManagerApp.current.GetStringSpecific("s7_rate4");
			break;
		case 4:
			chileTaqueria.enabled = true;
			chileTaqueria.sprite = logoChileBest;
			punto1Taqueria.sprite = logoCalificacionLleno;
			punto2Taqueria.sprite = logoCalificacionLleno;
			punto3Taqueria.sprite = logoCalificacionLleno;
			punto4Taqueria.sprite = logoCalificacionLleno;
			txtCalificacion.text = LanguageManagerApp.current.GetStringSpecific("s7_rate5");
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Waits one frame, then builds one row per loaded Comentario under parent, hides Loading and
	/// updates the shown count.
	/// </summary>
	public override IEnumerator CrearComentarios () {

		yield return null;

		Loading.SetActive (false);
		numeroReviewsTaqueria.text = "(" + comentarios.Count + ")";
		foreach (Comentario c in comentarios) {
			GameObject myReview = Instantiate (prefab) as GameObject;
			// localScale is set back to one after reparenting so the row keeps its prefab scale.
			myReview.transform.parent = parent.transform;
			myReview.transform.localScale = Vector3.one;
			myReview.name = "Comentario_"+ c.idComentario;
			LlenarComentario llenarComentario = myReview.GetComponent <LlenarComentario> ();
			llenarComentario.comentario = c;
			reviews.Add (myReview);
		}

		// Content height is 200 per comment minus 220, so 5 comments give 780.
		RectTransform rect = parent.GetComponent <RectTransform> ();
		rect.sizeDelta = new Vector2 (rect.sizeDelta.x, comentarios.Count * 200 - 220);
	}
}
