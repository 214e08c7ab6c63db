using UnityEngine;

/// <summary>
/// En la imagen de cada marker del mapa; guarda el numero de comentarios de su taqueria y un toque
/// sobre ella muestra u oculta el poput de su marker.
/// </summary>
public class MostrarOcultarPoput : MonoBehaviour {

	public int num_Comentarios;

	RaycastHit hitCollision;

	void Update () {
		for(int i = 0; i < Input.touchCount; i++) {
			Touch touch = Input.GetTouch(i);
			if(touch.phase == TouchPhase.Began && Physics.Raycast(Camera.main.ScreenPointToRay(touch.position), out hitCollision, 200) && hitCollision.transform == transform) {
				GameObject poputInfo = transform.parent.GetComponent<PoputMarker>().poputInfo;
				poputInfo.SetActive(!poputInfo.activeSelf);
			}
		}
	}
}
