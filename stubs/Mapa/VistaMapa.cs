// Stands in for the taqueria app's map view (a tile map): the component on Map(Clone), the object tagged
// GameController under the persistent MainTacoApp object. It keeps a centre and a zoom, answers
// Reinicio, RecargarCentrando, YesTouches and CentrarTaqueria, lets a drag move the centre and a drag
// begun right where a tap ended zoom (one finger's pinch: down in, up out) while touches are allowed,
// keeps each marker under Markers where its Marker<id>Lat/Lon lies on screen, and after each move
// reports back to the screen's script as a map view does while it loads its tiles:
// AnimacionLoading(true), ActualizarGPSZoom/Lat/Log, AnimacionLoading(false).
using System.Collections;
using UnityEngine;

public class VistaMapa : MonoBehaviour
{
	public int zoom = 16;
	public double latitud, longitud;
	public bool toques = true;
	public float tiempoCarga = 0.5f;
	public TextMesh centro; // shows the centre and zoom
	Vector2 inicio, tocado;
	float tocadoEn = -1;
	bool pellizco;

	// The first load, where Reinicio starts it
	void Start() { Reinicio(); }

	// Back on the map screen: the saved centre and zoom, or the device when there is none
	void Reinicio()
	{
		if (DatosTacoApp.zoom != null && DatosTacoApp.zoom.longitud != 0 && DatosTacoApp.zoom.latitud != 0)
		{
			latitud = DatosTacoApp.zoom.latitud;
			longitud = DatosTacoApp.zoom.longitud;
			if (DatosTacoApp.zoom.zoom != 0) zoom = DatosTacoApp.zoom.zoom;
		}
		else Dispositivo();
		Mover();
	}

	void RecargarCentrando() { Dispositivo(); Mover(); }

	void CentrarTaqueria()
	{
		double.TryParse(DatosTacoApp.taqueriaActual.latitud, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out latitud);
		double.TryParse(DatosTacoApp.taqueriaActual.longitud, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out longitud);
		zoom = 18;
		Mover();
	}

	void YesTouches(bool activar) { toques = activar; }

	void Dispositivo()
	{
		latitud = Input.location.lastData.latitude;
		longitud = Input.location.lastData.longitude;
	}

	// A drag of more than a few pixels moves the centre by the distance dragged (256 px tiles); begun
	// within 0.3 s where a tap ended, it zooms instead, a level each 100 px, within 5-18
	void Update()
	{
		Colocar();
		if (!toques || Input.touchCount == 0) return;
		Touch t = Input.GetTouch(0);
		if (t.phase == TouchPhase.Began) { inicio = t.position; pellizco = Time.time - tocadoEn < 0.3f && ((Vector3)(inicio - tocado)).sqrMagnitude < 100; }
		if (t.phase != TouchPhase.Ended) return;
		if (((Vector3)(t.position - inicio)).sqrMagnitude < 100) { tocado = t.position; tocadoEn = Time.time; return; }
		if (pellizco) zoom = (int)Mathf.Clamp(zoom - Mathf.RoundToInt((t.position.y - inicio.y) / 100), 5, 18);
		else
		{
			longitud -= (t.position.x - inicio.x) * Grados();
			latitud -= (t.position.y - inicio.y) * Grados();
		}
		Mover();
	}

	double Grados() { return 360.0 / (256 * System.Math.Pow(2, zoom)); }

	// Each marker as many pixels from the screen's centre as its taqueria is from the map's, on a
	// screen that has a camera (the map stays on in the taqueria screen that has none)
	void Colocar()
	{
		if (Camera.main == null) return;
		foreach (Transform m in transform.Find("Markers").hijos)
		{
			Vector3 p = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width / 2f + (float)((PlayerPrefs.GetFloat(m.gameObject.name + "Lon") - longitud) / Grados()),
				Screen.height / 2f + (float)((PlayerPrefs.GetFloat(m.gameObject.name + "Lat") - latitud) / Grados()), 0));
			m.position = new Vector3(p.x, p.y, m.position.z);
		}
	}

	void Mover()
	{
		StopAllCoroutines();
		StartCoroutine(Cargar());
	}

	IEnumerator Cargar()
	{
		if (centro != null) centro.text = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:0.#####},{1:0.#####} zoom {2}", latitud, longitud, zoom);
		Avisar("AnimacionLoading", true);
		Avisar("ActualizarGPSZoom", zoom);
		Avisar("ActualizarGPSLat", (float)latitud);
		Avisar("ActualizarGPSLog", (float)longitud);
		yield return new WaitForSeconds(tiempoCarga);
		Avisar("AnimacionLoading", false);
	}

	// The screen's script is the Servidor of the scene (Principal on the map, TaqueriaMapa on a taqueria)
	void Avisar(string mensaje, object valor)
	{
		foreach (Servidor s in FindObjectsOfType(typeof(Servidor)))
			s.SendMessage(mensaje, valor, SendMessageOptions.DontRequireReceiver);
	}
}
