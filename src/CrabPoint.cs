using UnityEngine;

/// <summary>
/// A spot on an ingredient's spawn area where a crab lands. While a crab sits on it the SpawnArea
/// that lists it gives no ingredient.
/// </summary>
public class CrabPoint : MonoBehaviour {

	public bool isOccupied;
}
