/*
 * Shows a banner button at half the screen size, centred, with a close button in its top-right
 * corner. Clicking either one hides the banner and loads nextScene. The skin is chosen by system
 * language. Press lets other code set the target scene and plays the button sound through this
 * object's AudioSource. ShowLoading spawns the loading prefab when one is assigned.
 */
using System.Collections;
using UnityEngine;

public class SybeFenMenu : MonoBehaviour {

	public GUISkin ENGskin;
	public GUISkin ESPskin;
	GUISkin skin;
    public string nextScene = string.Empty;
    public Rect _banner;
    public bool _showBanner = false;
    public Rect _close;

    public AudioClip SFXButton = null;
    public GameObject loading;

    private bool selectedSomething = false;
    private bool sound = false;

    private float oWidth, oHeight;

    // Use this for initialization
    private IEnumerator Start()
    {
        if (Application.systemLanguage == SystemLanguage.Spanish)
            skin = ESPskin;
        else skin = ENGskin;

        // On a 1024x768 screen the banner is (256, 192, 512, 384) and the close button is 64x64 at
        // (704, 192). Screen.width / 16 is integer division.
        _banner = new Rect(Screen.width / 4, Screen.height / 4, Screen.width / 2, Screen.height / 2);
        _showBanner = true;
        _close = new Rect(0, 0, Screen.width / 16, Screen.width / 16);
        _close.y = _banner.y;
        _close.x = _banner.x + _banner.width - _close.width;
        selectedSomething = true;
        // Unity treats a yielded value that is not a yield instruction as a one-frame wait, so
        // this coroutine ends on the next frame.
        yield return 4;
    }	
	void OnGUI()
    {
        // The skin must be set before any button, because the styles are looked up by name in
        // GUI.skin.
        GUI.skin = skin;

        if (_showBanner)
        {
            GUI.skin = skin;
            if (GUI.Button(_close, "", GUI.skin.GetStyle("close")))
            {
                _showBanner = false;
                Application.LoadLevel(nextScene);
            }
            if (GUI.Button(_banner, "", GUI.skin.GetStyle("bannerSybeFen")))
            {
                _showBanner = false;
                Application.LoadLevel(nextScene);
            }
            if (GUI.Button(_close, "", GUI.skin.GetStyle("close")))
            {
                _showBanner = false;
                Application.LoadLevel(nextScene);
            }
        }
    }
    public void ShowLoading()
    {
        if (loading)
        {
            Instantiate(loading);
        }
    }

    /// <summary>
    /// Press only stores the scene and plays the sound. The scene is loaded only when the banner or
    /// close button is clicked.
    /// </summary>
    public void Press(string nameScene)
    {
        
        nextScene = nameScene;
        selectedSomething = false;
        Sound();
    }

    private void Sound()
    {
        if (SFXButton != null && GameSettings.IsSoundFX)
        {
            audio.clip = SFXButton;
            audio.Play();
        }
    }
}
