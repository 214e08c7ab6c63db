/*
 * Fills the title, description and button of the screen shown when there is no taqueria with
 * localized strings on Start. The button handler keeps the shared map object alive across the
 * scene change and then loads the main scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class LlenarNoTaqueria : MonoBehaviour {

    public Text textoTitulo;
    public Text textoDescripcion;

    public Text textoIrMapa;

	void Start () {
        LanguageManagerApp.current.DummyInitialization();
        textoTitulo.text = LanguageManagerApp.current.GetStringSpecific("titulo_No_Taqueria");
        textoDescripcion.text = LanguageManagerApp.current.GetStringSpecific("descripcion_No_Taqueria");
        textoIrMapa.text = LanguageManagerApp.current.GetStringSpecific("boton_No_Taqueria");
	}
	
    public void BotonIrMapa() {
        if (DatosTacoApp.mapa != null) {
            DontDestroyOnLoad(DatosTacoApp.mapa);
        }
        AdministradorEscenas.CargarEscena(Escenas.Principal, false);
    }
}
