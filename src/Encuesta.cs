/*
 * A one-screen form with a localized title and a "go" button that loads nameScene4G. It has a
 * toggle that turns all later GUI controls on or off, and two image checkboxes that act like radio
 * buttons. Awake positions and scales the button for the screen, resolves the localized texts and
 * records the starting checkbox states. Each OnGUI pass then draws the button and the toggle,
 * clears whichever checkbox was not just ticked, and draws both boxes with the on or off texture.
 * Escape quits the application.
 */
using UnityEngine;

public class Encuesta : MonoBehaviour
{

    public string nameScene4G;
    public Rect goBoton;
    public GUISkin skin;
    public string buttonName;
    public bool allOptions = true;
    public Texture textureee;
    public Texture CheckBoxTextureOff;
    public Texture CheckBoxTextureOn;
    public TextMesh TitleTextMesh;
    public string TitleName;
    public bool extended1 = false;
    public bool extended2 = false;
    /// <summary>
    /// The previous states let GenderCheckBoxAdministrator tell which box became true since the
    /// last pass.
    /// </summary>
    private bool extended1PrevState = false;
    private bool extended2PrevState = false;

    private float oWidth, oHeight;

    private string boton;
    private string MainTextString;

    private void Awake()
    {
        oWidth = goBoton.width;
        oHeight = goBoton.height;
        // Puts the button's left edge at 35% of the screen width and its top at 72.5% of the
        // height.
        goBoton.x = Screen.width * 0.5f - Screen.width * 0.15f;
        goBoton.y = Screen.height * 0.75f - Screen.height * 0.025f;

        // The size is scaled by screen width. A 960-pixel-wide screen falls in the middle band, so
        // a 200x80 button becomes 160x64.
        if (Screen.width < 800)
        {
            goBoton.width = oWidth * 0.6f;
            goBoton.height = oHeight * 0.6f;
        }
        else if (Screen.width <= 1024)
        {
            goBoton.width = oWidth * 0.8f;
            goBoton.height = oHeight * 0.8f;
        }
        else
        {
            goBoton.width = oWidth * 1.0f;
            goBoton.height = oHeight * 1.0f;
        }

        InicializarTextos();
        // InicializarTextos has to run first, because it fills MainTextString.
        TitleTextMesh.text = MainTextString;

        extended1PrevState = extended1;
        extended2PrevState = extended2;
    }

    private void OnGUI()
    {
        if (GUI.Button(goBoton, boton, skin.button))
        {
                Application.LoadLevel(nameScene4G);
        }

        allOptions = GUI.Toggle(new Rect(0, 0, 150, 20), allOptions, "Edit All Options");
        // GUI.enabled stays set for the rest of this pass, so when the toggle is off the
        // checkboxes are drawn greyed out and ignore clicks.
        GUI.enabled = allOptions;

        GenderCheckBoxAdministrator();
    }

    private void GenderCheckBoxAdministrator()
    {
        // If box 1 has just been ticked, box 2 is cleared. Example: both start false and the user
        // ticks box 1, so on the next pass box 2 is cleared. If the user later ticks box 2, the
        // first branch is skipped because its previous state is already true, and box 1 is
        // cleared.
        if (extended1 && !extended1PrevState)
        {
            extended2 = false;
            extended2PrevState = false;
            extended1PrevState = true;
        }
        else if (extended2 && !extended2PrevState)
        {
            extended1 = false;
            extended1PrevState = false;
            extended2PrevState = true;
        }

        UpdateCheckBox();
    }

    private void UpdateCheckBox()
    {
        // The on or off texture is chosen from the value before the click. The new value is
        // applied on the next pass.
        if (extended1)
            extended1 = GUI.Toggle(new Rect(goBoton.x, Screen.width * 0.5f - Screen.width * 0.15f, 130, 50), extended1, CheckBoxTextureOn);
        else if (!extended1)
            extended1 = GUI.Toggle(new Rect(goBoton.x, Screen.width * 0.5f - Screen.width * 0.15f, 130, 50), extended1, CheckBoxTextureOff);
        if (extended2)
            extended2 = GUI.Toggle(new Rect(goBoton.x, Screen.width * 0.25f - Screen.width * 0.15f, 130, 50), extended2, CheckBoxTextureOn);
        else if (!extended2)
            extended2 = GUI.Toggle(new Rect(goBoton.x, Screen.width * 0.25f - Screen.width * 0.15f, 130, 50), extended2, CheckBoxTextureOff);
    }

    // Update is called once per frame
    private void LateUpdate()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            Application.Quit();
        }
    }

    private void InicializarTextos()
    {
        // The localized strings are looked up by the key names set in the inspector.
        LanguageManagerApp.current.DummyInitialization();

        boton = LanguageManagerApp.current.GetStringSpecific(buttonName);
        MainTextString = LanguageManagerApp.current.GetStringSpecific(TitleName);
    }

    void SendData()
    { }
}
