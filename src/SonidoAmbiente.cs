using UnityEngine;

/// <summary>
/// On the main camera: plays the in-game music that ConfiguracionEscenario puts on its AudioSource.
/// </summary>
public class SonidoAmbiente : MonoBehaviour {

	void ActivateSound () {
		if(GameSettings.IsSoundAmbient)
			audio.Play();
	}
}
