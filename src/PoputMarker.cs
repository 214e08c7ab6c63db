/*
 * Builds a 3D map pin and its info popup from the assigned Taqueria. Start finds child objects by
 * paths built from this object's name and the id parsed from it. It loads textures from Resources
 * for the pin, the chile and four rating dots. It writes the localized rating, the shortened name,
 * the review count and a wrapped address into TextMesh children, then hides the popup. If no
 * taqueria is assigned, the whole pin is destroyed instead.
 */
using UnityEngine;

public class PoputMarker : MonoBehaviour {

	//For touch actions
	Ray touchPosition;
	RaycastHit hitCollision;
	string down;

	//Popup
	public int idTaqueria; 				//otro id de la taqueria
    public Texture2D imgMarker;
    public string nombreTaqueria;
    public int estrellas;
    public string tag;
    public int num_Comentarios;
    public string direccion;

    public GameObject poputInfo;

    private bool auxLlenado;
    private string nombre;
    public int id;
    /// <summary>
    /// Maximum number of characters of the taqueria name shown in the popup; longer names are cut
    /// to this length.
    /// </summary>
    public int sizeNombreTaqueria;
    public Taqueria taqueria;

    public TextMesh txtCalif;    

	// Use this for initialization
	void Start () {
        LanguageManagerApp.current.DummyInitialization();
        if (taqueria != null) {
            id = taqueria.idTaqueria;
            num_Comentarios = taqueria.cantidadComentarios;

            nombre = transform.gameObject.name;
            // The object's name must be a six-character prefix followed by an integer; a name
            // ending in "12" after those six characters gives id 12, replacing the value just read
            // from taqueria. A shorter name or a non-numeric tail makes int.Parse or Substring
            // throw and stops Start.
            id = int.Parse(nombre.Substring(6));

            // Child paths take the form of this object's name plus "/Imagen" plus id, so the
            // hierarchy must use the same number as the name's suffix. GameObject.Find returns
            // null for a missing or inactive child, and this line would then throw.
            GameObject.Find(gameObject.name + "/Imagen" + id).transform.gameObject.renderer.material.mainTexture = CargarImagenBoton("tacoPlacePin");

            // Score 0 and any value outside 1 to 4 get the "transparent" texture and the s7_rate1
            // label; scores 1 to 4 each load their own chile texture with the labels s7_rate2 to
            // s7_rate5.
            switch (taqueria.calificacion) {
                case 0:
				GameObject.Find(gameObject.name + "/Imagen" + id + "/Chile").transform.gameObject.renderer.material.mainTexture = CargarImagenBoton("transparent");
                txtCalif.text = LanguageManagerApp.current.GetStringSpecific("s7_rate1");
                    break;
                case 1:
				GameObject.Find(gameObject.name + "/Imagen" + id + "/Chile").transform.gameObject.renderer.material.mainTexture = CargarImagenBoton("pepperNot2good");
                txtCalif.text = LanguageManagerApp.current.GetStringSpecific("s7_rate2");
                    break;
                case 2:
				GameObject.Find(gameObject.name + "/Imagen" + id + "/Chile").transform.gameObject.renderer.material.mainTexture = CargarImagenBoton("pepperMild");
                txtCalif.text = LanguageManagerApp.current.GetStringSpecific("s7_rate3");
                    break;
                case 3:
				GameObject.Find(gameObject.name + "/Imagen" + id + "/Chile").transform.gameObject.renderer.material.mainTexture = CargarImagenBoton("pepperSpicy");
                txtCalif.text = LanguageManagerApp.current.GetStringSpecific("s7_rate4");
                    break;
                case 4:
				GameObject.Find(gameObject.name + "/Imagen" + id + "/Chile").transform.gameObject.renderer.material.mainTexture = CargarImagenBoton("pepperHot");
                txtCalif.text = LanguageManagerApp.current.GetStringSpecific("s7_rate5");
                    break;
                default:
				GameObject.Find(gameObject.name + "/Imagen" + id + "/Chile").transform.gameObject.renderer.material.mainTexture = CargarImagenBoton("transparent");
                txtCalif.text = LanguageManagerApp.current.GetStringSpecific("s7_rate1");
                    break;
            }

            // Names longer than sizeNombreTaqueria are cut to exactly that many characters, so
            // with a limit of 10 a 15-character name keeps its first 10. A null or empty name
            // leaves the NombreTaqueria text as it was.
            if (taqueria.taqueria != null && taqueria.taqueria != string.Empty) {
            nombre = taqueria.taqueria;
            if (nombre.Length> sizeNombreTaqueria)
                nombre=nombre.Substring(0, sizeNombreTaqueria);
            GameObject.Find(gameObject.name+"/poputInfo"+id+"/NombreTaqueria").GetComponent<TextMesh>().text=string.Empty+(nombre);
            }


            // Fills dots GUI_E1 to GUI_E4 from left to right up to the score. This switch has no
            // default branch, so a score outside 0 to 4 leaves all four dot textures unchanged.
            switch (taqueria.calificacion){
                case 0:
                    GameObject.Find(gameObject.name + "/poputInfo" + id + "/GUI_E1").transform.gameObject.renderer.material.mainTexture = CargarImagenBoton("evalDotEmpty");
                    GameObject.Find(gameObject.name + "/poputInfo" + id + "/GUI_E2").transform.gameObject.renderer.material.mainTexture = CargarImagenBoton("evalDotEmpty");
                    GameObject.Find(gameObject.name + "/poputInfo" + id + "/GUI_E3").transform.gameObject.renderer.material.mainTexture = CargarImagenBoton("evalDotEmpty");
                    GameObject.Find(gameObject.name + "/poputInfo" + id + "/GUI_E4").transform.gameObject.renderer.material.mainTexture = CargarImagenBoton("evalDotEmpty");
                    break;
                case 1:
                    GameObject.Find(gameObject.name + "/poputInfo" + id + "/GUI_E1").transform.gameObject.renderer.material.mainTexture = CargarImagenBoton("evalDotFull");
                    GameObject.Find(gameObject.name + "/poputInfo" + id + "/GUI_E2").transform.gameObject.renderer.material.mainTexture = CargarImagenBoton("evalDotEmpty");
                    GameObject.Find(gameObject.name + "/poputInfo" + id + "/GUI_E3").transform.gameObject.renderer.material.mainTexture = CargarImagenBoton("evalDotEmpty");
                    GameObject.Find(gameObject.name + "/poputInfo" + id + "/GUI_E4").transform.gameObject.renderer.material.mainTexture = CargarImagenBoton("evalDotEmpty");
                    break;
                case 2:
                    GameObject.Find(gameObject.name + "/poputInfo" + id + "/GUI_E1").transform.gameObject.renderer.material.mainTexture = CargarImagenBoton("evalDotFull");
                    GameObject.Find(gameObject.name + "/poputInfo" + id + "/GUI_E2").transform.gameObject.renderer.material.mainTexture = CargarImagenBoton("evalDotFull");
                    GameObject.Find(gameObject.name + "/poputInfo" + id + "/GUI_E3").transform.gameObject.renderer.material.mainTexture = CargarImagenBoton("evalDotEmpty");
                    GameObject.Find(gameObject.name + "/poputInfo" + id + "/GUI_E4").transform.gameObject.renderer.material.mainTexture = CargarImagenBoton("evalDotEmpty");
                    break;
                case 3:
                    GameObject.Find(gameObject.name + "/poputInfo" + id + "/GUI_E1").transform.gameObject.renderer.material.mainTexture = CargarImagenBoton("evalDotFull");
                    GameObject.Find(gameObject.name + "/poputInfo" + id + "/GUI_E2").transform.gameObject.renderer.material.mainTexture = CargarImagenBoton("evalDotFull");
                    GameObject.Find(gameObject.name + "/poputInfo" + id + "/GUI_E3").transform.gameObject.renderer.material.mainTexture = CargarImagenBoton("evalDotFull");
                    GameObject.Find(gameObject.name + "/poputInfo" + id + "/GUI_E4").transform.gameObject.renderer.material.mainTexture = CargarImagenBoton("evalDotEmpty");
                    break;
                case 4:
                    GameObject.Find(gameObject.name + "/poputInfo" + id + "/GUI_E1").transform.gameObject.renderer.material.mainTexture = CargarImagenBoton("evalDotFull");
                    GameObject.Find(gameObject.name + "/poputInfo" + id + "/GUI_E2").transform.gameObject.renderer.material.mainTexture = CargarImagenBoton("evalDotFull");
                    GameObject.Find(gameObject.name + "/poputInfo" + id + "/GUI_E3").transform.gameObject.renderer.material.mainTexture = CargarImagenBoton("evalDotFull");
                    GameObject.Find(gameObject.name + "/poputInfo" + id + "/GUI_E4").transform.gameObject.renderer.material.mainTexture = CargarImagenBoton("evalDotFull");
                    break;
            }

            GameObject.Find(gameObject.name + "/poputInfo" + id + "/Num_Reviews").GetComponent<TextMesh>().text = taqueria.cantidadComentarios+" "+LanguageManagerApp.current.GetStringSpecific("pop_review_label_review");
            direccion=taqueria.direccion;
            
            // Wraps the address into at most two lines. When i reaches 40 past the last break
            // (first at 40), it finds the first space at or after i and inserts " \n " just after
            // it. After the second break, the next pass cuts the string at that second space and
            // drops the rest. Length is re-read each pass, so inserted characters extend the loop.
            // Example: spaces at 43 and 90 in a 100-character address give breaks after 43 and at
            // 93 (90 shifted by 3), and the text ends at index 93. Addresses of 40 characters or
            // fewer are left untouched.
            if (direccion != null && direccion != string.Empty) {
                int j = 0;
                int l = 0;
                for (int i = 0; i < direccion.Length; i++) {
                    if (i == (40 + j) ) {
                        j = direccion.IndexOf(" ", i);
                        direccion = direccion.Insert(j + 1, " \n ");
                        l++;
                    }
                    else
                    if (l == 2 && j>0){
                        direccion = direccion.Substring(0, j);
                        break;
                    }
                }
            GameObject.Find(gameObject.name + "/poputInfo" + id + "/Direccion").GetComponent<TextMesh>().text = string.Empty + (direccion);
            }
            // Hidden only after filling, because the GameObject.Find calls above only find active
            // children.
            poputInfo.SetActive(false);
        }
        //si la taqueria es nula, quiere decir que no hay conexion, destruyo el panel
        else {
            Destroy(gameObject);
        }
	}

	// Update is called once per frame
	void Update () {

	}

	/// <summary>
	/// Carga la imagen del boton desde Resources.
	/// </summary>
	/// <returns>La textura cargada.</returns>
	/// <param name="img">Nombre de la imagen.</param>
	Texture2D CargarImagenBoton(string img){
		// Resources.Load returns null when no Texture2D of that name is in a Resources folder, and
		// the cast then passes that null on.
		return (Texture2D)Resources.Load(img, typeof(Texture2D));
	}
}
