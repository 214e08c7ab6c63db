/*
 * When enabled, a touch-down attaches a new Drag tied to that finger, then sends AddDrag to the
 * object's other components.
 */
using UnityEngine;

public class AddDragOnTouch : MonoBehaviour {

	private Taco taco;

	// Use this for initialization
	void Start () {

		taco = GetComponent<Taco>();

	}
	
	void OnTouchDown (int fingerId) {
		if ( ! enabled ) {
			return;
		}
		Drag dragger = gameObject.AddComponent("Drag") as Drag;  
		dragger.fingerId = fingerId;
		SendMessage("AddDrag", SendMessageOptions.DontRequireReceiver);
	}
}
