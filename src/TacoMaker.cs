using System;
using UnityEngine;

/// <summary>
/// A taco area ("Area Tacos/Area n"). Its DropArea sends OnDrop: a tortilla starts a taco, then one
/// meat, one chile and the onion go on it. The taco stays its own until served.
/// </summary>
public class TacoMaker : MonoBehaviour {

	public Taco prefab;
	/// <summary>
	/// Its taco is lifted: no ingredient goes on and no hand comes for it.
	/// </summary>
	public bool locked;
	/// <summary>
	/// Its taco has meat, so a zombie hand may come for it.
	/// </summary>
	public bool isFullTortilla;

	public event Action<IngredientType> IngredientReceived;
	public event HandZombieManager.HandZombieManagerDelegate OnValidateHand;

	private Taco taco;

	void OnDrop (Drag drag) {
		Ingredient ingredient = drag.GetComponent<Ingredient>();
		if(ingredient == null) {
			// A taco let go over a taco area goes back onto its own.
			drag.GetComponent<Taco>().myMaker.PutBack();
			return;
		}
		Destroy(drag.gameObject);
		if(locked)
			return;

		IngredientType type = ingredient.type;
		if(taco == null) {
			if(type != IngredientType.Tortilla)
				return;
			taco = Instantiate(prefab, transform.position - Vector3.forward, Quaternion.identity) as Taco;
			taco.myMaker = this;
		}
		else if(Ingredient.IsMeat(type) && taco.meat == IngredientType.Tortilla) {
			taco.meat = type;
			isFullTortilla = true;
		}
		else if(Ingredient.IsSause(type) && !taco.hasChile) {
			taco.chile = type;
			taco.hasChile = true;
		}
		else if(type == IngredientType.Verdura && !taco.hasVerdura) {
			taco.hasVerdura = true;
		}
		else {
			return;
		}

		if(IngredientReceived != null) {
			IngredientReceived(type);
		}
	}

	/// <summary>
	/// Its taco is picked up: a hand on its way goes back.
	/// </summary>
	public void Lift () {
		locked = true;
		if(OnValidateHand != null) {
			OnValidateHand(null, this);
		}
	}

	public void PutBack () {
		taco.transform.position = transform.position - Vector3.forward;
		locked = false;
	}

	/// <summary>
	/// Empties the area; whoever took the taco destroys it.
	/// </summary>
	public void CleanDestroy () {
		taco = null;
		locked = false;
		isFullTortilla = false;
	}
}
