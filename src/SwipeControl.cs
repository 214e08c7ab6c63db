using UnityEngine;

/// <summary>
/// Slides this transform along X across screenCount screens. Screen n sits at -n * screenSize.x, so
/// positions run from 0 down to leftLimit.
/// </summary>
public class SwipeControl : MonoBehaviour {
	public enum SwipeStates
	{
		WaitingTouch,
		Touching,
		ReleasingTouch
	}

	public int screenCount = 1;
	public float damping = 4.0f;
	public float maxSwipeTime = 0.25f; // Maximum time in seconds to consider as a swipe, if exceeded it's considered a slow drag
	public float minSwipeDistance = 10f; // Minimum distance in pixels to be considered a swipe
	/// <summary>
	/// Statics survive a level reload, which is why Awake resets the ones below.
	/// </summary>
	public static int initialScreen; // To pass the number of screen it will start at, since we reload the level it starts at the initial position
	public SwipeStates state = SwipeStates.WaitingTouch;
	public bool showDebug = false;
	public Vector2 screenSize;
	public float leftLimit = 0f;
	public float rightLimit = 0f;
	
	private Vector2 sliderPosition = Vector2.zero;
	private Vector2 lastMousePosition;
	private float touchTimeDown;
	private float touchDuration;
	private bool touched = false;
	private float targetPos; // Target position to go when stops swiping
	private float movement; // Quantity of movement of swipe on X axis
	private Transform myTransform;

	public static bool acceptInput = true;
	public static bool acceptButton = true;
	/// <summary>
	/// -1 means no screen is forced.
	/// </summary>
	public static int fixedScreen = -1;

	void Awake()
	{
		myTransform = transform;
		acceptInput = true;
		acceptButton = true;
		fixedScreen = -1;
	}
	
	void Start()
	{
		targetPos = rightLimit;
		targetPos = 0f;
		myTransform.position = new Vector3( targetPos, myTransform.position.y, myTransform.position.z );
		sliderPosition.x = targetPos;
		initialScreen = 0;
		
		// For example, 3 screens 10 units wide give leftLimit -20.
		leftLimit = (screenCount -1) * -screenSize.x;
	}
	
	void OnGUI()
	{
		if (!showDebug)
			return;

		GUI.Box (new Rect (10,10,200,100), string.Empty);
		GUI.Label (new Rect(15,15,200,20), "Target Pos = " + targetPos);
		GUI.Label (new Rect(15,30,200,20), "SliderPosition = " + sliderPosition);
		GUI.Label (new Rect(15,45,200,20), "Movement = " + movement);
		GUI.Label (new Rect(15,60,200,20), "Touch duration = " + touchDuration);
		GUI.Label (new Rect(15,75,200,20), "Touch count = " + Input.touchCount);
		GUI.Label (new Rect(15,90,200,20), "Mouse Pos" + Input.mousePosition);
	}
	
	void Update()
	{
		// Mouse input
		if ( acceptInput )
		{
			if (Application.isEditor) 
			{
				if (Input.GetButtonDown("Fire1") && state == SwipeStates.WaitingTouch)
				{
					// Start touching, no other finger was touching at the time
					state = SwipeStates.Touching;
					lastMousePosition = Input.mousePosition;
					// Save the time of touch down
					touchTimeDown = Time.time;
					touched = true;
				} 
				else if (Input.GetButton("Fire1") && state == SwipeStates.Touching)
				{
					// Get the mouse delta
					float mouseDeltaX = Input.mousePosition.x - lastMousePosition.x;
					// Converts pixels to slide units. Any horizontal motion blocks buttons until
					// ResetTouch runs, 0.1 s after release.
					mouseDeltaX /= 32f;
					if ( mouseDeltaX != 0f )
						acceptButton = false;
					lastMousePosition = Input.mousePosition;
					// Recomputed on each move so changes to screenCount apply during a drag.
					leftLimit = (screenCount - 1) * -screenSize.x;
				
					sliderPosition.x = Mathf.Clamp( sliderPosition.x + mouseDeltaX,  leftLimit, rightLimit);
					
					movement += mouseDeltaX;
				} 
				else if (Input.GetButtonUp("Fire1") && state == SwipeStates.Touching)
				{
					
					state = SwipeStates.ReleasingTouch;
					
					touchDuration = Time.time - touchTimeDown;
					
					// Leaves only one pending ResetTouch.
					CancelInvoke();
					Invoke("ResetTouch", 0.1f);
				}
			}
			// Touch Input
			else 
			{
				if (Input.touchCount > 0) 
				{
					// One finger has touched the screen
					Touch currentTouch = Input.GetTouch(0);
					
					if ( currentTouch.phase == TouchPhase.Began && state == SwipeStates.WaitingTouch )
					{
						// Start touching, no other finger was touching at the time
						state = SwipeStates.Touching;
						lastMousePosition = currentTouch.position;
						// Save the time of touch down
						touchTimeDown = Time.time;
						touched = true;
					}
					else if ( ( currentTouch.phase == TouchPhase.Moved || currentTouch.phase == TouchPhase.Stationary ) && state == SwipeStates.Touching )
					{

						// Get the touch delta
						float touchDeltaX = currentTouch.position.x - lastMousePosition.x;
						
						// Same conversion as the mouse path, with the touch divisor.
						touchDeltaX /= 68.26f;
						
						if ( touchDeltaX != 0f )
							acceptButton = false;

						lastMousePosition = currentTouch.position;
						leftLimit = (screenCount - 1) * -screenSize.x;
						
						sliderPosition.x = Mathf.Clamp( sliderPosition.x + touchDeltaX,  leftLimit, rightLimit);
						
						movement += touchDeltaX;
					}
					else if ( ( currentTouch.phase == TouchPhase.Ended || currentTouch.phase == TouchPhase.Canceled ) && state == SwipeStates.Touching )
					{

						state = SwipeStates.ReleasingTouch;
						
						touchDuration = Time.time - touchTimeDown;
						
						CancelInvoke();
						Invoke("ResetTouch", 0.1f);
					}
				}
			}
		}
		
		if ( fixedScreen > -1 )
		{
			// Overrides the target every frame. fixedScreen 2 with width 10 gives -20.
			targetPos = screenSize.x * -fixedScreen;
		}
		
		// When not touching, move to the nearest screen or the next or last
		if ( !Input.GetButton("Fire1") || ( Input.touchCount == 0 && !Application.isEditor ) )
		{
			if ( touched )
			{
				touched = false;
				
				// It was a quick move
				if ( touchDuration <= maxSwipeTime )
				{
					if ( movement > minSwipeDistance )
					{
						PreviousScreen();
					}
					else if ( movement < -minSwipeDistance )
					{
						NextScreen();
					}
				}
				// I was a slow dragging
				else
				{
					targetPos = NearestScreenPos(sliderPosition.x);
					movement = 0;
				}
				movement = 0;
			}

			float	pos = 0;
							
			// While movement is nonzero, the easing start is held so it never lies past targetPos
			// in the drag direction.
			if ( movement > 0 )
				pos = sliderPosition.x > targetPos ? targetPos : sliderPosition.x;
			else if ( movement < 0 )
				pos = sliderPosition.x < targetPos ? targetPos : sliderPosition.x;
			else
				pos = sliderPosition.x;
			
			// Exponential easing. At 60 fps with damping 4, each frame covers about 6.7% of the
			// remaining gap.
			sliderPosition.x = Mathf.Lerp(pos, targetPos, Time.deltaTime * damping);
		}
		
		myTransform.position = new Vector3( sliderPosition.x, myTransform.position.y, myTransform.position.z );

	}
	
	public void NextScreen()
	{	
		targetPos = Mathf.Clamp(targetPos - screenSize.x, leftLimit, rightLimit);
	}
	
	public void PreviousScreen()
	{
		targetPos = Mathf.Clamp(targetPos + screenSize.x, leftLimit, rightLimit);
	}
	
	/// <summary>
	/// Walks the intervals [-(k+1)s, -ks] until one holds currentPos. The loop only ends when
	/// currentPos &lt;= 0 and screenSize.x &gt; 0. Ties go to the left edge. With step 10, -14
	/// gives -10.
	/// </summary>
	float NearestScreenPos(float currentPos)
	{
		float stepSize = screenSize.x;
		float left = -stepSize;
		float buffer = 0;
		float nearestPos = 0;
		
		while (!(left <= currentPos && buffer >= currentPos)) 
		{
			buffer = left;
			left -= stepSize;
		}
		
		float distToBuffer = Mathf.Abs(buffer - currentPos);
		float distToLeft = Mathf.Abs(left - currentPos);
		
		if (distToBuffer < distToLeft)
			nearestPos = buffer;
		else
			nearestPos = left;
		
		return nearestPos;
	}
	
	void ResetTouch()
	{
		acceptButton = true;
		state = SwipeStates.WaitingTouch;
	}

	
}
