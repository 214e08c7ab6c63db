using UnityEngine;

public class SetAreaFromSprite : MonoBehaviour {
	
	private Sprite_TM sprite;
	private DropArea dropArea;
	private Transform myTransform;

	public Bounds myRedenerArea;
	
	// Use this for initialization
	void Start () {	
		myTransform = transform;
		sprite = GetComponent("Sprite_TM") as Sprite_TM;
		dropArea = GetComponent("DropArea") as DropArea;
	}
	
	// Update is called once per frame
	void Update () {
		
		// Rewritten every frame from the position and sprite size, scaled with the same 480x320
		// mapping as Drag.Area, so both rects compare in one space.
		Rect rect;
		rect = new Rect();
		rect.x = (myTransform.position.x * Screen.width) / 480;
		rect.y = (myTransform.position.y * Screen.height) / 320;
		rect.width = (sprite.width * Screen.width) / 480;
		rect.height = (sprite.height * Screen.height) / 320;

		dropArea.area = rect;
	}
}
