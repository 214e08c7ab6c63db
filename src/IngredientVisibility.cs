/*
 * On start, optionally scales its x position by screen width. After one yield it adds to the crab
 * manager's invisibilityDone count, then shows its object only when the ingredient is available,
 * or only when it is not if inverted is set.
 */
using UnityEngine;
using System.Collections;

public class IngredientVisibility : MonoBehaviour {
	
	public IngredientType ingredient;
	public bool inverted;
	public bool trasladar;
	
	IEnumerator Start () {
		
		CrabManager crabMng = (CrabManager) FindObjectOfType(typeof( CrabManager));
		
		if(trasladar)
		{
			Vector3 pos = new Vector3(transform.position.x * Screen.width/700,
				transform.position.y,
				transform.position.z);
			transform.position = pos;
		} 
		
		yield return 3;
		
		if(crabMng != null) { crabMng.invisibilityDone++; }
		
		bool available = GameManager.current.OrderManager.IsIngredientAvaialble(ingredient);
		
		if(!inverted) {
			gameObject.SetActive(available);
		}
		else {
			gameObject.SetActive(!available);
		}
	}
}
