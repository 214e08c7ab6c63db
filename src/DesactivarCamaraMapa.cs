/*
 * Shows the assigned camera's object only while the loaded scene is "mainScreenMap", checking
 * every frame and switching it only when its state differs.
 */
using UnityEngine;

public class DesactivarCamaraMapa : MonoBehaviour {

	public Camera camara;
	public GameObject botones;

	private bool buscarGameController = false;

	// Update is called once per frame
	void Update () {
		if (Application.loadedLevelName != "mainScreenMap") {
			if (camara.gameObject.activeSelf == true) {
				camara.gameObject.SetActive (false);
			}
		} else if (!camara.gameObject.activeSelf) {
			camara.gameObject.SetActive (true);
		}
		
		
	}
}
