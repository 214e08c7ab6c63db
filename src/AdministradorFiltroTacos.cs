/*
 * Builds the taco filter panel and keeps three place-type toggles (cart, restaurant, all)
 * consistent with one another. One frame after start it creates one FiltroTacos row per taco from
 * Servicios.GetTacos and marks which rows are selected. On the new-place screen that selection
 * comes from DatosNuevaTaqueria.tacos; on other screens it comes from the shared
 * DatosTacoApp.minis list. Outside the new-place screen, the cart and restaurant choices are
 * stored in minis as their localized labels, and each change sends CrearMinis to this GameObject
 * so the chips get rebuilt. On the new-place screen the toggles instead set
 * DatosNuevaTaqueria.local.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class AdministradorFiltroTacos : MonoBehaviour
{
    public GameObject parent;
    public GameObject prefabTaco;
    public List<FiltroTacos> filtros;
    public Toggle carro;
    public Toggle restaurant;
    public Toggle todos;
    private string nombreCarro;
    private string nombreRestaurante;
    private string nombreTodos;

    void Awake()
    {
        StartCoroutine(LlenarPanelFiltro());
        switch (DatosNuevaTaqueria.local)
        {
            case Local.Carro:
                carro.isOn = true;
                restaurant.isOn = false;
                if(todos != null)
                    todos.isOn = false;
                break;
            case Local.Restaurante:
                carro.isOn = false;
                restaurant.isOn = true;
                if (todos != null)
                    todos.isOn = false;
                break;
            case Local.Todos:
                if (todos != null)
                    todos.isOn = true;
                restaurant.isOn = false;
                carro.isOn = false;
                break;

        }
    }
	// Use this for initialization
	void Start () {
        // Created here, before LlenarPanelFiltro resumes after its one-frame wait and starts
        // adding rows to this list.
        filtros = new List<FiltroTacos>();
        LanguageManagerApp.current.DummyInitialization();
        // These localized labels are the strings stored in DatosTacoApp.minis and compared against
        // in LlenarPanelFiltro and DesactivarToggle.
        nombreCarro = LanguageManagerApp.current.GetStringSpecific("s3_label_place3");
        nombreRestaurante = LanguageManagerApp.current.GetStringSpecific("s3_label_place1");
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    IEnumerator LlenarPanelFiltro()
    {
        // The one-frame wait lets Start run first, so filtros exists and nombreCarro and
        // nombreRestaurante are set before they are compared below.
        yield return null;
        foreach (TacoTW t in Servicios.GetTacos())
        {
            // On the new-place screen, copies estado from the tacos already picked for the draft
            // onto the matching service taco, matched by idTaco.
            if(Application.loadedLevelName == AdministradorEscenas.escenaRegistrarTaqueria)
            {
                if (DatosNuevaTaqueria.tacos.Count != 0)
                {
                    foreach (TacoTW nt in DatosNuevaTaqueria.tacos)
                    {
                        if (t.idTaco == nt.idTaco)
                        {
                            t.estado = nt.estado;
                        }
                    }
                }
            }

            GameObject myTaco = (GameObject)Instantiate(prefabTaco);
            // DesactivarToggle finds rows by this "Taco_" + id name.
            myTaco.name = "Taco_" + t.idTaco;
            myTaco.transform.parent = parent.transform;
            // The scale is reset to 1 after reparenting so each row keeps its prefab size inside
            // the panel.
            myTaco.transform.localScale = new Vector3(1, 1, 1);
            FiltroTacos llenarTexto = myTaco.GetComponent<FiltroTacos>();
            llenarTexto.taco = t;
            llenarTexto.main = this.gameObject;
            filtros.Add(llenarTexto);
        }

        foreach (FiltroTacos ft in filtros)
        {
            if (Application.loadedLevelName != AdministradorEscenas.escenaRegistrarTaqueria)
            {
                // Outside the new-place screen, a taco is selected when its Spanish or English
                // name appears in minis. Entries equal to the restaurant or cart label switch that
                // toggle on instead.
                foreach (string s in DatosTacoApp.minis)
                {
                    if (ft.taco.Esp.Equals(s) || ft.taco.Eng.Equals(s))
                    {
                        ft.taco.estado = true;
                    }
                    else if (s.Equals(nombreRestaurante))
                    {
                        restaurant.isOn = true;
                    }
                    else if (s.Equals(nombreCarro))
                    {
                        carro.isOn = true;
                    }
                }
            }

            // This pass only turns row toggles on and never turns any off.
            if(ft.taco.estado)
            {
                ft.toggle.isOn = true;
            }
        }

        RectTransform rect = parent.GetComponent<RectTransform>();
        // The panel height is 45 per row minus 190. Example: 10 tacos give a height of 260.
        rect.sizeDelta = new Vector2(rect.sizeDelta.x, (filtros.Count) * 45f - 190f);
    }

    public void DesactivarToggle(string nombre)
    {
        if (nombre.Equals(nombreCarro))
        {
            todos.isOn = true;
        }
        else if (nombre.Equals(nombreRestaurante))
        {
            todos.isOn = true;
        }
        else
        {
            foreach (FiltroTacos ft in filtros)
            {
                if (ft.name == "Taco_" + nombre)
                {
                    ft.CambiarToggle();
                    break;
                }
            }
        }

    }

    /// <summary>
    /// Adds the name only when it is not already in minis, so the list holds no duplicates. The
    /// chip rebuild is requested only when something was added.
    /// </summary>
    public void AgregarMini(string nombre)
    {
        bool estadoAgregar = true;
        foreach (string s in DatosTacoApp.minis)
        {
            if (s.Equals(nombre))
            {
                estadoAgregar = false;
            }
        }

        if(estadoAgregar)
        {
            DatosTacoApp.minis.Add(nombre);
            this.gameObject.SendMessage("CrearMinis");
        }
    }

    /// <summary>
    /// Removes the first exact match and breaks at once. The break also ends the foreach before it
    /// moves on over the list that was just changed.
    /// </summary>
    public void EliminarMini(string nombre)
    {
        foreach (string s in DatosTacoApp.minis)
        {
            if (s == nombre)
            {
                DatosTacoApp.minis.Remove(s);
                this.gameObject.SendMessage("CrearMinis");
                break;
            }
        }
    }

    /// <summary>
    /// Matches a row by either language name. It returns null when no row matches, and the
    /// mini-filter builder uses that null to skip the entry.
    /// </summary>
    public TacoTW GetTaco(string nombre)
    {
        foreach (FiltroTacos ft in filtros)
        {
            if (ft.taco.Esp.Equals(nombre) || ft.taco.Eng.Equals(nombre))
            {
                return ft.taco;
            }
        }
        return null;
    }

    public void ToggleCarro()
    {
        if (Application.loadedLevelName != AdministradorEscenas.escenaRegistrarTaqueria)
        {
            if (carro.isOn)
            {
                restaurant.isOn = false;
                todos.isOn = false;
                AgregarMini(nombreCarro);
            }
            else if (carro.IsActive())
            {
                if (!restaurant.isOn)
                {
                    todos.isOn = true;
                }
                EliminarMini(nombreCarro);
            }
        }
        else
        {
            if(carro.isOn)
            {
                restaurant.isOn = false;
                DatosNuevaTaqueria.local = Local.Carro;
            }
        }
    }

    /// <summary>
    /// Mirrors ToggleCarro with the restaurant and cart roles swapped.
    /// </summary>
    public void ToggleRestaurant()
    {
        if (Application.loadedLevelName != AdministradorEscenas.escenaRegistrarTaqueria)
        {
            if (restaurant.isOn)
            {
                carro.isOn = false;
                todos.isOn = false;
                AgregarMini(nombreRestaurante);
            }
            else if (restaurant.IsActive())
            {
                if (!carro.isOn)
                {
                    todos.isOn = true;
                }
                EliminarMini(nombreRestaurante);
            }
        }
        else
        {
            if (restaurant.isOn)
            {
                carro.isOn = false;
                DatosNuevaTaqueria.local = Local.Restaurante;
            }
        }
    }

    public void ToggleTodos()
    {
        if (Application.loadedLevelName != AdministradorEscenas.escenaRegistrarTaqueria)
        {
            if (todos.isOn)
            {
                restaurant.isOn = false;
                carro.isOn = false;
            }
            else if (!carro.isOn && !restaurant.isOn)
            {
                todos.isOn = true;
            }
        }
    }

    /// <summary>
    /// Returns the rows' own taco objects in panel order.
    /// </summary>
    public List<TacoTW> GetTacos()
    {
        List<TacoTW> tacos = new List<TacoTW>();
        foreach (FiltroTacos ft in filtros)
        {
            tacos.Add(ft.taco);
        }
        return tacos;
    }
}
