/*
 * Turns the mouse (in the editor when testInEditor is set) or each touch into a raycast from this
 * object's camera. It sends OnTouchDown, OnTouchUp or OnTouchDrag to the object that is hit, along
 * with the finger id, or -1 for the mouse. Presses and drags inside any nonSensitiveAreas
 * rectangle are ignored, but releases are not. A hit collider tagged SpawnArea has its hitPosition
 * set before OnTouchDown is sent.
 */
using UnityEngine;

public class TouchManager : MonoBehaviour {

	
	public Rect[] nonSensitiveAreas;
	public bool testInEditor = true;
	public int fingers = 5;

	/// <summary>
	/// Written only when the mouse button is released in the editor path.
	/// </summary>
	public static Vector2 lastTouchPosition = Vector3.zero;

	private int layerMask;
	/// <summary>
	/// Maximum raycast length in world units.
	/// </summary>
	private float distance = 200;




	/// <summary>
	/// The mask has every bit set except the Ignore Raycast layer, so rays hit all other layers.
	/// </summary>
	void Start() 
	{
	    // Bit shift the index of the ignore layer
	    layerMask = 1 << LayerMask.NameToLayer("Ignore Raycast");
	    // Remove ignored layer
	    layerMask = ~layerMask;
	}
	
	void Update () 
	{
	if ( Application.isEditor && testInEditor ) 
	    {
	        Ray ray = camera.ScreenPointToRay(Input.mousePosition);
	        RaycastHit hit;

	        if (Input.GetButtonDown("Fire1")) 
	        {
	            // In the mouse path this return leaves Update entirely for the frame.
	            if ( !IsValid( Input.mousePosition ) )
	                return;

	            if ( Physics.Raycast (ray, out hit, distance, layerMask)) 
	            {
	                if ( hit.collider.tag == "SpawnArea" )
	                {
	                    hit.collider.gameObject.GetComponent< SpawnArea >().hitPosition = hit.point;
	                }

	                hit.transform.gameObject.SendMessage("OnTouchDown", -1, SendMessageOptions.DontRequireReceiver);
	            }
	        } 
	        else if (Input.GetButtonUp("Fire1")) 
	        {
	        	// Recorded before the raycast, so it updates even when the release hits nothing.
	        	lastTouchPosition = Input.mousePosition;
	            if (Physics.Raycast (ray, out hit, distance, layerMask)) 
	            {
	                hit.transform.gameObject.SendMessage("OnTouchUp", -1, SendMessageOptions.DontRequireReceiver);
	            }
	        } 
	        else if (Input.GetButton("Fire1")) 
	        {
	            if ( !IsValid( Input.mousePosition ) )
	                return;

	            if (Physics.Raycast (ray, out hit, distance, layerMask)) 
	            {
	                hit.transform.gameObject.SendMessage("OnTouchDrag", -1, SendMessageOptions.DontRequireReceiver);
	            }
	        }
	    }
	    else 
	    {
	      	// Handles at most the smallest of touchCount, fingers and 10 touches per frame.
	      	for ( int i = 0; i < Input.touchCount && i < fingers && i < 10; ++i )
	      	{
	      		Touch touch = Input.GetTouch( i );

	            Ray ray = camera.ScreenPointToRay(touch.position);
	            RaycastHit hit;

	            if (touch.phase == TouchPhase.Began) 
	            {
	                // Only this touch is skipped; the other fingers' touches still go out this
	                // frame.
	                if ( !IsValid( touch.position ) )
	                continue;

	                if (Physics.Raycast(ray, out hit, distance, layerMask)) 
	                {
	                	if ( hit.collider.tag == "SpawnArea" )
	                	{
	                		hit.collider.gameObject.GetComponent< SpawnArea >().hitPosition = hit.point;
	                	}
	                    hit.transform.gameObject.SendMessage("OnTouchDown", touch.fingerId, SendMessageOptions.DontRequireReceiver);
	                }
	            } 
	            else if (touch.phase == TouchPhase.Ended
	                     || touch.phase == TouchPhase.Canceled) 
	            {
	                // Ended and Canceled are sent even inside non-sensitive areas, so a receiver
	                // that got a down still gets its up.
	                if (Physics.Raycast(ray, out hit, distance, layerMask)) 
	                {
	                    hit.transform.gameObject.SendMessage("OnTouchUp", touch.fingerId, SendMessageOptions.DontRequireReceiver);
	                }
	            } 
	            else 
	            {
	                // Covers every other phase, such as Moved and Stationary, as a drag.
	                if ( !IsValid( touch.position ) )
	                continue;

	                if (Physics.Raycast(ray, out hit, distance, layerMask)) 
	                {
	                    hit.transform.gameObject.SendMessage("OnTouchDrag", touch.fingerId, SendMessageOptions.DontRequireReceiver);
	                }
	            }
	        }
	    }
	}


	public bool IsValid( Vector2 touchPosition )
	{
		return IsValid( new Vector3( touchPosition.x, touchPosition.y ) );
	}


	/// <summary>
	/// Rect.Contains uses only x and y, in the same screen coordinates as the input positions. With
	/// an empty array every position is valid.
	/// </summary>
	public bool IsValid( Vector3 touchPosition )
	{
		for ( int i = 0; i < nonSensitiveAreas.Length; ++i )
		{
			Rect rect = nonSensitiveAreas[ i ];
			
			if ( rect.Contains( touchPosition ) )
			{
				return false;
			}
		}
		
		return true;
	}

}
