using UnityEngine;

/// <summary>
/// En el objeto de TacoApp (tag MainTacoApp): los botones del mapa solo funcionan mientras
/// funcionarBotones es verdadero.
/// </summary>
public class NewHere : MonoBehaviour {

	public bool funcionarBotones = true;
}
