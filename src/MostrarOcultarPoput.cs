using UnityEngine;

/// <summary>
/// En la imagen de cada marker del mapa; guarda el numero de comentarios de su taqueria.
/// </summary>
public class MostrarOcultarPoput : MonoBehaviour {

	public int num_Comentarios;
}
