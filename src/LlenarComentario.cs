/*
 * Renders one comment card from the assigned Comentario. Start runs once: it copies the photo,
 * name, title and text into the UI when present, builds the review count label, then calls
 * ActualizarLogosCalificacion to set four rating dots from the comment's score. Nothing is drawn
 * if comentario is null when Start runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class LlenarComentario : MonoBehaviour {

    public Comentario comentario;

    public Image fotoUsuario;
    public Text nombreUsuario;
    public Text titulo;
    public Text texto;
    public Text reviews;

    public Image punto1Review;
    public Image punto2Review;
    public Image punto3Review;
    public Image punto4Review;

    public Sprite logoCalificacionNada;
    public Sprite logoCalificacionLleno;

    void Start() {
        LanguageManagerApp.current.DummyInitialization();
        if (comentario != null) {
            //Cargar nueva foto
            if (comentario.imagen != null) {
                // Wraps the whole texture in a new sprite with a centred pivot; a null image
                // leaves the prefab's existing photo in place.
                fotoUsuario.sprite = Sprite.Create(comentario.imagen, new Rect(0, 0, comentario.imagen.width, comentario.imagen.height), new Vector2(0.5f, 0.5f));
            }

            // Null or empty strings keep whatever text the prefab already shows.
            if (!string.IsNullOrEmpty(comentario.nombre)) {
                nombreUsuario.text = comentario.nombre;
            }
            if (!string.IsNullOrEmpty(comentario.titulo)) {
                titulo.text = comentario.titulo;
            }
            if (!string.IsNullOrEmpty(comentario.comentario)) {
                texto.text = comentario.comentario;
            }
            // Built as the count, a space, then the localized review word; for example
            // comentariosSubidos 5 yields "5 " followed by that word.
            reviews.text = comentario.comentariosSubidos + " " + LanguageManagerApp.current.GetStringSpecific("pop_review_label_review");
            ActualizarLogosCalificacion();
        }
    }

    /// <summary>
    /// Fills dots from left to right up to the score: score 3 fills dots 1 to 3 and empties dot 4.
    /// Any value outside 0 to 4, including negatives, shows all four empty, the same as 0. It reads
    /// comentario without a null check, so call it only once comentario is set.
    /// </summary>
    public void ActualizarLogosCalificacion() {
        switch (comentario.calificacion) {
            case 0:
                punto1Review.sprite = logoCalificacionNada;
                punto2Review.sprite = logoCalificacionNada;
                punto3Review.sprite = logoCalificacionNada;
                punto4Review.sprite = logoCalificacionNada;
                break;
            case 1:
                punto1Review.sprite = logoCalificacionLleno;
                punto2Review.sprite = logoCalificacionNada;
                punto3Review.sprite = logoCalificacionNada;
                punto4Review.sprite = logoCalificacionNada;
                break;
            case 2:
                punto1Review.sprite = logoCalificacionLleno;
                punto2Review.sprite = logoCalificacionLleno;
                punto3Review.sprite = logoCalificacionNada;
                punto4Review.sprite = logoCalificacionNada;
                break;
            case 3:
                punto1Review.sprite = logoCalificacionLleno;
                punto2Review.sprite = logoCalificacionLleno;
                punto3Review.sprite = logoCalificacionLleno;
                punto4Review.sprite = logoCalificacionNada;
                break;
            case 4:
                punto1Review.sprite = logoCalificacionLleno;
                punto2Review.sprite = logoCalificacionLleno;
                punto3Review.sprite = logoCalificacionLleno;
                punto4Review.sprite = logoCalificacionLleno;
                break;
            default:
                punto1Review.sprite = logoCalificacionNada;
                punto2Review.sprite = logoCalificacionNada;
                punto3Review.sprite = logoCalificacionNada;
                punto4Review.sprite = logoCalificacionNada;
                break;
        }
    }
}
