/*
 * Holds the list-map screen's banner and popup references. BotonTacoTypes and BotonTacoOther each
 * flip their popup's active state, so one press opens it and the next press closes it.
 */
using UnityEngine;
using UnityEngine.UI;

public class MapaLista : MonoBehaviour { 

    public Image fotoUsuarioBanner;
    public Text nombreUsuarioBanner;

	//Filtro
	private string busqueda;

    public GameObject poputTypeTacos;
    public GameObject poputTypeOther;
	public GameObject filter;

	void Start () {
	
	}

	void Update () {
	
	}

	public void BotonBusqueda(){
       
	}

	public void BotonTacoTypes() {
        // activeSelf reads the popup's own flag, not whether its parents are active.
        if (poputTypeTacos.activeSelf)
            poputTypeTacos.SetActive(false);
        else
            poputTypeTacos.SetActive(true);
    }

    public void BotonTacoOther() {
        if (poputTypeOther.activeSelf)
            poputTypeOther.SetActive(false);
        else
            poputTypeOther.SetActive(true);
    }

    public void BotonCerrarFiltro() {
        
    }

    public void BotonLocate_me() {
        
    }
}
