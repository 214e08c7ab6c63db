using UnityEngine;
using System.Collections;
using TacoApp.Dominio;

/// <summary>
/// Map screen entry point: loads the stored user, creates the persistent map once and forces
/// portrait.
/// </summary>
public class MainTacoApp : Servidor {

	public GameObject mainTacoApp;
	private GameObject clone;
	public GameObject alertaGPS;

	// Use this for initialization
	void Awake(){

		//destruir audio en caso de que exista el gameObjeto "audio"
		if (GameObject.Find("audio")) {
			Destroy(GameObject.Find ("audio").gameObject);
		}

		Usuario usuario = Servicios.CargarUsuarioLocal ();
		// Signs in again only when a saved password exists.
		if (usuario != null && !string.IsNullOrEmpty (usuario.password)) {
			DatosTacoApp.usuario = Servicios.GetUsuario (usuario.nombre, usuario.password);
		}
	}

	void Start () {
		StartCoroutine(Cargar());
	}
	
	// Update is called once per frame
	void Update () {
		
		//Definir orientacion SOLO PORTRAIT
		if(Screen.orientation != ScreenOrientation.Portrait) {
			Screen.autorotateToPortrait = true;
			Screen.orientation = ScreenOrientation.Portrait;
			Screen.autorotateToPortraitUpsideDown = false;
			Screen.autorotateToLandscapeLeft = false;
			Screen.autorotateToLandscapeRight = false;
		}
		
		//Si se presiona el boton "back" de android
		if (Input.GetKeyUp (KeyCode.Escape)){
			// The map survives scene loads, so it has to be destroyed here explicitly. All static
			// data is reset before returning to the menu, and landscape rotation is allowed again
			// for it.
			if (DatosTacoApp.mapa != null) {
				DatosTacoApp.mapa.SetActive(true);
				Destroy(DatosTacoApp.mapa);
			}
			DatosNuevaCuenta.Reset();
			DatosNuevaTaqueria.Reset();
			DatosTacoApp.ResetAll();
			Foto.Reset ();
			AdministradorEscenas.Reset();
			
			Screen.autorotateToPortrait = false;
			Screen.autorotateToPortraitUpsideDown = false;
			Screen.autorotateToLandscapeLeft = true;
			Screen.autorotateToLandscapeRight = true;
			Application.LoadLevel("Main menu 4G");
		}
	}

	void LateUpdate() {

	}

	IEnumerator Cargar(){
		
		if(Servicios.Conexion()){
			
			yield return null;
			
			// The clone persists across loads, so this check stops a second map being created when
			// the scene is entered again.
			if(!GameObject.Find ("MainTacoApp(Clone)")){
				
				//crea e instancia la aplicacion TacoApp (SIN Iniciar())
				clone = Instantiate (mainTacoApp, transform.position, Quaternion.identity) as GameObject;
				
				//inicia los datos (DatosTacoApp.Iniciar())
				DatosTacoApp.Iniciar ();
				
				//guarda la instancia de la aplicacion en la variable DatosTacoApp.mapa
				DatosTacoApp.mapa  = clone;
				
				//Se hace indestructible para tener acceso constante de ella (mapa)
				//Por ejemplo: creacion de markers
				DontDestroyOnLoad (DatosTacoApp.mapa);
			}
		} else {
			yield return new WaitForSeconds(1f);
			alertaConexion.SetActive(true);
		}
	}

	public override void BotonCerrarAlertaInternet() {
		base.BotonCerrarAlertaInternet ();
		Screen.autorotateToPortrait = false;
		Screen.autorotateToPortraitUpsideDown = false;
		Screen.autorotateToLandscapeLeft = true;
		Screen.autorotateToLandscapeRight = true;
		Application.LoadLevel("Main menu 4G");
	}
	
	public void ActivarAlertaGPS() {
		if (alertaGPS != null) {
			alertaGPS.SetActive(true);
		}
	}
}
