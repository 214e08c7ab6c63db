/*
 * Builds a screen listing nearby taquerias. Awake sets the login banner from DatosTacoApp.usuario
 * and starts the inherited TaqueriasArea coroutine, centred on the device's last location or on
 * DatosTacoApp.zoom. CrearTaquerias then fills a scroll container with one prefab per entry in the
 * inherited taquerias list. Start hides the map object carried over from another scene, and
 * leaving the screen turns it back on and keeps it across the scene load.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Cercanas : Servidor
{

	public UnityEngine.UI.Image fotoUsuarioBanner;
	public UnityEngine.UI.Text nombreUsuarioBanner;
	public UnityEngine.UI.Image medalla;
	public Sprite spriteNada, spriteBronce, spritePlata, spriteOro;

	/// <summary>
	/// Radius passed unchanged as the third argument to TaqueriasArea.
	/// </summary>
	public int area = 10;
	public GameObject parent;
	public GameObject prefab;

	public List<GameObject> taqueriasCreadas;

	private GameObject mapa; 

	public override void Awake ()
	{
		base.Awake ();

		taqueriasCreadas = new List<GameObject> ();

		// An id of 0 counts as logged out even when a usuario object exists.
		if (DatosTacoApp.usuario != null && DatosTacoApp.usuario.idUsuario != 0) {

			Avatar.SetActive (true);
			Logout.SetActive (true);
			Login.SetActive (false);
			Registrar.SetActive (false);
			
			nombreUsuarioBanner.text = DatosTacoApp.usuario.nombre;
			
			// Reputation maps to a medal: 0 or less none, 1 bronze, 2 silver, 3 or more gold.
			if(DatosTacoApp.usuario.reputacion <= 0)
			{
				medalla.sprite = spriteNada;
			}
				
			else if(DatosTacoApp.usuario.reputacion == 1)
			{
				medalla.sprite = spriteBronce;
			}
				
			if(DatosTacoApp.usuario.reputacion == 2)
			{
				medalla.sprite = spritePlata;
			}
				
			if(DatosTacoApp.usuario.reputacion >= 3)
			{
				medalla.sprite = spriteOro;
			}
				
			if(DatosTacoApp.usuario.imagen != null)
			{
				fotoUsuarioBanner.sprite =  Sprite.Create(DatosTacoApp.usuario.imagen, new Rect(0,0,DatosTacoApp.usuario.imagen.width, DatosTacoApp.usuario.imagen.height), new Vector2(0.5f, 0.5f));
			}

		} else {

			Avatar.SetActive (false);
			Logout.SetActive (false);
			Login.SetActive (true);
			Registrar.SetActive (true);

		}

		// If either coordinate is exactly 0, the position counts as missing and the zoom position
		// is used instead.
		if (Input.location.lastData.longitude != 0 && Input.location.lastData.latitude != 0)
			StartCoroutine (TaqueriasArea (Input.location.lastData.longitude, Input.location.lastData.latitude, area));
		else
			StartCoroutine (TaqueriasArea (DatosTacoApp.zoom.longitud, DatosTacoApp.zoom.latitud, area));

	}

	private void Start()
	{
		// The map is hidden, not destroyed, so the same instance can be shown again on return.
		if (GameObject.Find ("MainTacoApp(Clone)") != null) {
			mapa = GameObject.Find ("MainTacoApp(Clone)").gameObject;
			mapa.SetActive (false);
		}
	}

	private void Update()
	{
		if (Input.GetKeyUp(KeyCode.Escape))
			BotonCancelar();
	}

	public void BotonCancelar(){

		// Without a connection the scene stays open and only the alert is shown.
		if (Servicios.Conexion ()) {

			if(mapa != null)
			{
				mapa.SetActive(true);
				// Keeps the map alive through the scene change that follows.
				DontDestroyOnLoad(mapa);
			}
			
			AdministradorEscenas.CargarEscenaAtras();
			
		} else {
			alertaConexion.SetActive (true);
		}
	}

	public void BotonAgregar()
	{
		if (Servicios.Conexion ()) {
			NoDestruirMapa ();
			AdministradorEscenas.CargarEscena (Escenas.RegistrarTaqueria, true);
		} else {
			alertaConexion.SetActive (true);
		}
	}

	public override IEnumerator CrearTaquerias ()
	{
		
		yield return null;
		
		Loading.SetActive (false);

		foreach (Taqueria t in taquerias) { // Seleccion de Taquerias que vienen del servidor

			GameObject myTaqueria = Instantiate (prefab) as GameObject;

			// Rows are parented to the container with scale reset to 1 so they keep their prefab
			// size.
			myTaqueria.transform.parent = parent.transform;
			myTaqueria.transform.localScale = new Vector3(1,1,1);
			
			myTaqueria.name = "Taqueria_" + t.idTaqueria;

			LlenarTaqueria llenarTaqueria = myTaqueria.GetComponent<LlenarTaqueria>();
			llenarTaqueria.taqueria = t;

			taqueriasCreadas.Add(myTaqueria);
			
		}
		
		RectTransform rect = parent.GetComponent<RectTransform>();
		// Height is 175 per row minus 400; for 4 rows that gives 300.
		rect.sizeDelta = new Vector2(rect.sizeDelta.x, taquerias.Count * 175 - 400);

	}

	public void ActivarMapa()
	{
		if(mapa != null)
		{
			mapa.SetActive(true);
			DontDestroyOnLoad(mapa);
		}
	}
}
