using UnityEngine;

/// <summary>
/// The options screen: a button each turns the sound effects and the ambient sound on or off, its
/// style telling which, and back, by its button or the back key, returns to the main menu.
/// </summary>
public class OptionsMenu : MonoBehaviour {

	public Rect soundFXRect;
	public Rect soundAmbientRect;
	public Rect backRect;
	public string nextScene = "Main menu 4G";

	void OnGUI () {
		if(GUI.Button(soundFXRect, string.Empty, GUI.skin.GetStyle(GameSettings.IsSoundFX ? "soundFXOn" : "soundFXOff")))
		{
			GameSettings.IsSoundFX = !GameSettings.IsSoundFX;
		}
		if(GUI.Button(soundAmbientRect, string.Empty, GUI.skin.GetStyle(GameSettings.IsSoundAmbient ? "soundAmbientOn" : "soundAmbientOff")))
		{
			GameSettings.IsSoundAmbient = !GameSettings.IsSoundAmbient;
		}
		if(GUI.Button(backRect, string.Empty, GUI.skin.GetStyle("backButton")))
		{
			Application.LoadLevel(nextScene);
		}
	}

	void LateUpdate () {
		if(Input.GetKeyUp(KeyCode.Escape)){
			Application.LoadLevel(nextScene);
		}
	}
}
