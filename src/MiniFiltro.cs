/*
 * Represents one active filter chip, either a taco type or a named venue. Start labels it with the
 * taco's Spanish or English name, or with nombre while matching nombre against localized venue
 * labels to set local. Cerrar waits one frame, then messages main to untick the matching toggle
 * and remove the chip.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class MiniFiltro : MonoBehaviour {

    public TacoTW taco;
    public Text texto;
    public Local local;
    public GameObject main;

    public string nombre;
    private string nombreCarro;
    private string nombreRestaurante;
    private string nombreTodos;

    void Start() {
        LanguageManagerApp.current.DummyInitialization();
        nombreCarro = LanguageManagerApp.current.GetStringSpecific("s3_label_place3");
        nombreRestaurante = LanguageManagerApp.current.GetStringSpecific("s3_label_place1");

        if (taco != null) {
            // Only a Spanish system language gets Esp; every other language falls back to Eng.
            if (Application.systemLanguage == SystemLanguage.Spanish) {
                texto.text = taco.Esp;
            } else {
                texto.text = taco.Eng;
            }
        } else {
            texto.text = nombre;
            if (nombre.Equals(nombreCarro)) {
                local = Local.Carro;
            } else if (nombre.Equals(nombreRestaurante)) {
                local = Local.Restaurante;
            } else if (nombre.Equals(nombreTodos)) {
                local = Local.Todos;
            }
        }
    }

    void Update () {
	
	}

    public void Cerrar() {
        StartCoroutine(CerrarMiniFiltro());
    }

    IEnumerator CerrarMiniFiltro() {
        yield return null;
        if (taco != null) {
            // The taco's state flag is flipped before messaging. The toggle is identified by
            // idTaco as text, while the chip is identified by its displayed name.
            taco.estado = !taco.estado;
            main.SendMessage("DesactivarToggle", taco.idTaco.ToString());
            if (Application.systemLanguage == SystemLanguage.Spanish) {
                main.SendMessage("EliminarMini", taco.Esp);
            } else {
                main.SendMessage("EliminarMini", taco.Eng);
            }
        } else {
            main.SendMessage("DesactivarToggle", nombre);
            main.SendMessage("EliminarMini", nombre);
        }
    }
}
