/*
 * Destroys the whole dragged object when its drop overlapped no drop area.
 */
using UnityEngine;

public class DestroyOnInvalidate : MonoBehaviour
{  
	void OnInvalidateDrag (Drag drag)
	{
		Destroy(drag.gameObject);
	}
	
}
