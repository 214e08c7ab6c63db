/*
 * Shows the active filters as a horizontal row of chips read from DatosTacoApp.minis. The cart and
 * restaurant labels get chips directly; every other name is resolved to a taco through
 * AdministradorFiltroTacos.GetTaco. CrearMinis is the entry point, and the filter manager's
 * SendMessage calls also reach it. Each rebuild destroys the old chips, sizes the container at 125
 * units per chip, scrolls it back to zero and sends AplicarFiltros to this GameObject.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AdministradorMiniFiltro : MonoBehaviour {

    public AdministradorFiltroTacos filtroTacos;
    public GameObject parentMiniFiltro;
    public GameObject prefabMiniFiltro;
    public List<GameObject> miniFiltros;
    private string nombreCarro;
    private string nombreRestaurante;
	// Use this for initialization
	void Start () {
        miniFiltros = new List<GameObject>();
        LanguageManagerApp.current.DummyInitialization();
        nombreCarro = LanguageManagerApp.current.GetStringSpecific("s3_label_place3");
        nombreRestaurante = LanguageManagerApp.current.GetStringSpecific("s3_label_place1");
        // minis is static, so chips are built at start only when filters remain from an earlier
        // scene.
        if(DatosTacoApp.minis.Count != 0)
        {
            CrearMinis();
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void CrearMinis()
    {
        StartCoroutine(CrearMiniFiltros());
    }

    IEnumerator CrearMiniFiltros()
    {
        // Delays the rebuild by one frame; GetTaco below relies on the filter manager's rows,
        // which are created one frame after start.
        yield return null;

        foreach (GameObject g in miniFiltros)
        {
            // The old chips are destroyed and the list is replaced right away, so none of the old
            // objects is reused.
            Destroy(g);
        }
        miniFiltros = new List<GameObject>();

        foreach (string s in DatosTacoApp.minis)
        {

            if (s.Equals(nombreRestaurante) || s.Equals(nombreCarro))
            {
                GameObject myFiltro = (GameObject)Instantiate(prefabMiniFiltro);
                myFiltro.name = "MiniFiltro_" + s;
                myFiltro.transform.parent = parentMiniFiltro.transform;
                myFiltro.transform.localScale = new Vector3(1, 1, 1);
                MiniFiltro mini = myFiltro.GetComponent<MiniFiltro>();
                mini.nombre = s;
                mini.main = this.gameObject;
                miniFiltros.Add(myFiltro);
            }
            else
            {
                // A name with no matching taco produces no chip.
                TacoTW taco = filtroTacos.GetTaco(s);

                if (taco != null)
                {
                    GameObject myFiltro = (GameObject)Instantiate(prefabMiniFiltro);
                    // Taco chips are named by taco id and place chips by label.
                    myFiltro.name = "MiniFiltro_" + taco.idTaco;
                    myFiltro.transform.parent = parentMiniFiltro.transform;
                    myFiltro.transform.localScale = new Vector3(1, 1, 1);
                    MiniFiltro mini = myFiltro.GetComponent<MiniFiltro>();
                    mini.taco = taco;
                    mini.main = this.gameObject;
                    miniFiltros.Add(myFiltro);
                    taco = null;
                }
            }
        }

        RectTransform rect = parentMiniFiltro.GetComponent<RectTransform>();
        // Example: three chips give a width of 375.
        rect.sizeDelta = new Vector2((miniFiltros.Count) * 125, rect.sizeDelta.y);
        rect.anchoredPosition = Vector2.zero;
        this.gameObject.SendMessage("AplicarFiltros");
    }
}
