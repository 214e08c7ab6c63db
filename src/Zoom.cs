using UnityEngine;
/*
 * @brief Clase zoom, contiene la informacion para el control de Zoom
 */
public class Zoom {

	/// <summary>
	/// Map zoom level together with the point to centre on.
	/// </summary>
	public int zoom { get; set; }
	//Propiedades de posion para el mapa
	public double longitud { get; set; }
	public double latitud { get; set; }
	//Es la propiedad para indicar si es necesario recentrar el mapa
	public bool centrar { get; set; }
	//Variables para centrar la camara a la zona necesitada
	public Vector3 posCam { get; set; }
	public float sizeCam { get; set; }
}
