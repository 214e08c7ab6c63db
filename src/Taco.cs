using UnityEngine;

/// <summary>
/// The taco a TacoMaker builds on its tortilla. A touch lifts it (AddDragOnTouch); served on an
/// order it is used up, let go anywhere else it goes back onto its maker.
/// </summary>
public class Taco : MonoBehaviour {

	public TacoMaker myMaker;
	/// <summary>
	/// Tortilla while it has no meat.
	/// </summary>
	public IngredientType meat;
	public bool hasChile;
	public IngredientType chile;
	public bool hasVerdura;

	// Sent by AddDragOnTouch once the Drag is added.
	void AddDrag () {
		myMaker.Lift();
	}

	// Sent by Drag when no drop area takes it.
	void OnInvalidateDrag () {
		myMaker.PutBack();
	}
}
