using UnityEngine;

/// <summary>
/// Target of a TouchTrigger in Trigger mode: the tap that ends an intro, interlude or result scene
/// loads the next one.
/// </summary>
public class EscenaTrigger : MonoBehaviour {

	public string escena;

	void DoTrigger () {
		Application.LoadLevel(escena);
	}
}
