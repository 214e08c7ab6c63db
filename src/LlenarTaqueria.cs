/*
 * Fills one taqueria list entry from the assigned Taqueria. Start writes the name, address, tacos
 * and review count, turns the score into four dots, a chile icon and a rating label, and picks a
 * venue icon. It then starts a repeating coroutine that refreshes the distance text.
 * BotonInfoTaqueria stores the entry in DatosTacoApp.taqueriaActual, keeps the shared map alive
 * and opens the taqueria scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LlenarTaqueria : MonoBehaviour {

    public Taqueria taqueria;

    public Text nombre;
    public Text direccion;
    public Text tacos;
    public Text reviews;
    public Image local;

    public Image punto1;
    public Image punto2;
    public Image punto3;
    public Image punto4;
    public Image chile;

    public Sprite logoLocalRestaurante;
    public Sprite logoLocalCarrito;
    public Sprite logoLocalTodos;

    public Sprite logoFull;
    public Sprite logoEmpty;

	public Sprite logoChileOk;
	public Sprite logoChileGood;
	public Sprite logoChileGreat;
	public Sprite logoChileBest;

	public Text txtCalificacion;
    public Text distancia;

    private int t;

    public string escenaInfoTaqueria = "viewTacoPlaceList";

    void Start() {
        LanguageManagerApp.current.DummyInitialization();
        if (taqueria != null) {
            nombre.text = taqueria.taqueria;
            direccion.text = taqueria.direccion;
            // Starting with string.Empty makes this a string concatenation, giving for example "12
            // " followed by the localized review word.
            reviews.text = string.Empty + taqueria.cantidadComentarios + " " + LanguageManagerApp.current.GetStringSpecific("pop_review_label_review");
            tacos.text = taqueria.GetTacos();
            // Scores 1 to 4 fill that many dots from the left and pick a matching chile sprite and
            // the labels s7_rate2 to s7_rate5. Score 0 hides the chile image. Any other value
            // empties all dots and uses s7_rate1, but leaves the chile image as the prefab set it.
            switch (taqueria.calificacion) {
                case 0:
                    chile.enabled = false;
                    punto1.sprite = logoEmpty;
                    punto2.sprite = logoEmpty;
                    punto3.sprite = logoEmpty;
                    punto4.sprite = logoEmpty;
                    txtCalificacion.text=LanguageManagerApp.current.GetStringSpecific("s7_rate1");
                    break;
                case 1:
					chile.sprite = logoChileOk;
                    punto1.sprite = logoFull;
                    punto2.sprite = logoEmpty;
                    punto3.sprite = logoEmpty;
                    punto4.sprite = logoEmpty;
                    txtCalificacion.text=LanguageManagerApp.current.GetStringSpecific("s7_rate2");
                    break;
                case 2:
					chile.sprite = logoChileGood;
                    punto1.sprite = logoFull;
                    punto2.sprite = logoFull;
                    punto3.sprite = logoEmpty;
                    punto4.sprite = logoEmpty;
                    txtCalificacion.text=LanguageManagerApp.current.GetStringSpecific("s7_rate3");
                    break;
                case 3:
					chile.sprite = logoChileGreat;
                    punto1.sprite = logoFull;
                    punto2.sprite = logoFull;
                    punto3.sprite = logoFull;
                    punto4.sprite = logoEmpty;
                    txtCalificacion.text=LanguageManagerApp.current.GetStringSpecific("s7_rate4");
                    break;
                case 4:
					chile.sprite = logoChileBest;
                    punto1.sprite = logoFull;
                    punto2.sprite = logoFull;
                    punto3.sprite = logoFull;
                    punto4.sprite = logoFull;
                    txtCalificacion.text=LanguageManagerApp.current.GetStringSpecific("s7_rate5");
                    break;
                default:
                    punto1.sprite = logoEmpty;
                    punto2.sprite = logoEmpty;
                    punto3.sprite = logoEmpty;
                    punto4.sprite = logoEmpty;
                    txtCalificacion.text=LanguageManagerApp.current.GetStringSpecific("s7_rate1");
                    break;
            }

            // Any other Local value keeps the icon the prefab already shows.
            switch (taqueria.local) {
                case Local.Restaurante:
                    local.sprite = logoLocalRestaurante;
                    break;
                case Local.Carro:
                    local.sprite = logoLocalCarrito;
                    break;
                case Local.Todos:
                    local.sprite = logoLocalTodos;
                    break;
            }

            // The label is cleared at once and first filled one second later by the coroutine.
            if (distancia != null) {
                distancia.text = "";
                StartCoroutine(ActualizarDistancia(1));
            }
        }
    }

    /// <summary>
    /// Waits the given seconds, recomputes taqueria.distancia through Servicios and formats it,
    /// then starts a fresh copy of itself. The refresh therefore repeats every interval until
    /// distancia is null or the component's coroutines are stopped. Values of 1000 or more are
    /// shown in whole kilometres by integer division, so 2750 becomes "2 Km"; smaller values show
    /// as metres, for example "850 Mts".
    /// </summary>
    IEnumerator ActualizarDistancia(float segundos) {
        yield return new WaitForSeconds(segundos);
        if (distancia != null) {
            t++;
            taqueria.distancia = Servicios.ActualizarDistanciaTaquerias(taqueria);
            if (taqueria.distancia >= 1000) {
                int d = taqueria.distancia / 1000;
                distancia.text = d + " Km";
            } else {
                distancia.text = taqueria.distancia + " Mts";
            }
            StartCoroutine(ActualizarDistancia(segundos));
        }
    }

    public void BotonInfoTaqueria() {
        // Stored in DatosTacoApp before the load, so the choice is held outside this component.
        DatosTacoApp.taqueriaActual = taqueria;
        if (DatosTacoApp.mapa != null) {
            DontDestroyOnLoad(DatosTacoApp.mapa);
        }
        AdministradorEscenas.CargarEscena(Escenas.Taqueria, true);
    }
}
