/*
 * Sets up a confirmation screen: Awake removes a lingering "audio" object and localizes up to
 * three labels, and Update returns to the "Main menu 4G" scene when Escape is released.
 */
using UnityEngine;
using UnityEngine.UI;

public class IrTacoWorld : MonoBehaviour {

    public Text informacion;
    public Text btn_Si;
    public Text btn_No;


    void Awake() {
        if (GameObject.Find("audio")) {
            Destroy(GameObject.Find("audio").gameObject);
        }
        LanguageManagerApp.current.DummyInitialization();
        // Each label is optional; a null field is skipped rather than throwing.
        if (informacion != null) {
            informacion.text = LanguageManagerApp.current.GetStringSpecific("screen_Confirmacion");
        }
        if (btn_Si != null) {
            btn_Si.text = LanguageManagerApp.current.GetStringSpecific("screen_Confirmacion_btn_Si");
        }
        if (btn_No != null) {
            btn_No.text = LanguageManagerApp.current.GetStringSpecific("screen_Confirmacion_btn_No");
        }
    }
	
	// Update is called once per frame
	void Update () {
        if (Input.GetKeyUp(KeyCode.Escape))
            Application.LoadLevel("Main menu 4G");
	}
}
