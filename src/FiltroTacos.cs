/*
 * Shows a taco filter label in Spanish or English by system language and copies its toggle into
 * taco.estado, asking the main object to add or remove the matching mini item outside the
 * newTacoPlace scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using TacoApp.Dominio;

public class FiltroTacos : MonoBehaviour {

	public TacoTW taco;
	public Text texto;
	public Toggle toggle;
	public GameObject main;

	// Use this for initialization
	void Start () {
		if (Application.systemLanguage == SystemLanguage.Spanish) {
			texto.text = taco.Esp;
		}else{
			texto.text = taco.Eng;
		}
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void CambiarEstado() {
		if(gameObject.activeInHierarchy) {
			if(toggle.isOn) {
				taco.estado = true;
				if(Application.loadedLevelName != "newTacoPlace")
					StartCoroutine(Agregar());
			}
			else {
				// Switching off acts only when estado was true, so a toggle that is already off
				// sends no removal.
				if(taco.estado == true) {
					taco.estado = false;
					if(Application.loadedLevelName != "newTacoPlace")
						StartCoroutine(Eliminar());
				}
			}
		}
	}

	IEnumerator Agregar() {
		// Waits one frame before sending the localized label to main.
		yield return null;
		if (Application.systemLanguage == SystemLanguage.Spanish) {
			main.SendMessage("AgregarMini", taco.Esp);
		} else {
			main.SendMessage("AgregarMini", taco.Eng);
		}
	}

	IEnumerator Eliminar() {
		yield return null;
		if (Application.systemLanguage == SystemLanguage.Spanish) {
			main.SendMessage("EliminarMini", taco.Esp);
		} else {
			main.SendMessage("EliminarMini", taco.Eng);
		}
	}

	public void CambiarToggle() {
		toggle.isOn = false;
	}
}
