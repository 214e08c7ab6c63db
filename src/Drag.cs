/*
 * Moves its object with one finger, or with the mouse in the editor, and reports the drop. Start
 * registers it through the NewDrag event. Each frame, Update places the object at the pointer's
 * world point. A release or a lost finger calls Drop, which publishes Drop and removes this
 * component. The drop handler then calls Accept or Invalidate, and each of these forwards a
 * message to the object's other components.
 */
using UnityEngine;

[AddComponentMenu("Tacos/Drag item")] 
public class Drag : MonoBehaviour 
{
	private Transform myTransform;
	public int fingerId = -1;
	
	public Rect Area
	{  
		get
		{
			var pos = transform.position;
			
			// World position is mapped as if the screen spanned 480x320 world units. For example,
			// x=240 on a 960-wide screen gives 480.
			pos.x = (pos.x * Screen.width) / 480;
			pos.y = (pos.y * Screen.height) / 320;
			
			var rect = new Rect();
			// Screens taller than 400 get a 120-pixel box, others a 64-pixel one. The box is
			// centred on the point, with y as its top edge in a y-up space.
			if (Screen.height>400)
			{
				rect.x = pos.x - 60;
				rect.y = pos.y + 60;
				rect.width = 120;
				rect.height = 120;
			}
			else
			{
				rect.x = pos.x - 32;
				rect.y = pos.y + 32;
				rect.width = 64;
				rect.height = 64;
			}
			return rect;
		}
	}
	
	void Start ()
	{
		myTransform = transform;
		
		EventRouter.Publish("NewDrag", this);
	}	

	void OnGUI ()
	{	
		// The box is drawn only in the editor, when there is no GameManager or it is in debug
		// mode.
		if ((GameManager.current && !GameManager.current.debug) || !Application.isEditor) 
			return;
		
		var drop = Area;
		var hackRect = drop;
		
		drop.x = Screen.width * 0.5f + drop.x;
		drop.y = Screen.height * 0.5f - drop.y;
		
		GUI.Box(drop, "x=" + drop.x + "\ny=" + drop.y + "\nwidth=" + hackRect.width + "\nheight=" + hackRect.height);
	}

    void Update()
    {
        // Leaving the Playing state ends the drag, with one Drop. In a scene without a
        // GameManager only the release ends it.
        if (GameManager.current && GameManager.current.state != GameState.Playing)
        {
            Drop();
            return;
        }

        if (Application.isEditor)
        {
            if (Input.GetButton("Fire1"))
            {
                var pos = Input.mousePosition;
                pos.z = -Camera.main.transform.position.z;
                myTransform.position = Camera.main.ScreenToWorldPoint(pos);
            }

            if (Input.GetButtonUp("Fire1"))
                Drop();
        }
        else
        {
            // A touch in its Ended or Canceled phase leaves the object in place. The drop comes on
            // the first frame this finger is no longer listed.
            Touch? touchOrNull = null;
            for (int i = 0; i < Input.touchCount; i++)
            {
                if (Input.touches[i].fingerId == fingerId)
                    touchOrNull = Input.touches[i];
			}
            if (touchOrNull == null)
            {
                Drop();
                return;
            }

            var touch = (Touch)touchOrNull;
            switch (touch.phase)
            {
                case TouchPhase.Moved:
                case TouchPhase.Stationary:
                    var pos = (Vector3) touch.position;
                    pos.z = -Camera.main.transform.position.z;
                    myTransform.position = Camera.main.ScreenToWorldPoint(pos);
                    break;
            }
        }
    }
	
	void Drop()
	{ 
		EventRouter.Publish("Drop", this);
		
		// Only this component is removed, so the object stays where it was dropped.
		Destroy(this);
	}
  
	public void Accept()
	{
		SendMessage("OnAcceptDrag", SendMessageOptions.DontRequireReceiver);
	}
	
	public void Invalidate()
	{
		SendMessage("OnInvalidateDrag", this, SendMessageOptions.DontRequireReceiver);
	}
}
