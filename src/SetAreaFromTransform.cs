/*
 * Sets the sibling DropArea's rect once at Start, from this object's position, a per-spawn
 * horizontal offset and the area's current size.
 */
using UnityEngine;

public class SetAreaFromTransform : MonoBehaviour {

	public Vector2 offset;
	private Transform myTransform;
	
	private DropArea dropArea;
	Rect rect = new Rect();

	// Use this for initialization
	void Start () {

		myTransform = transform;
		dropArea = GetComponent("DropArea") as DropArea;
		
		
		// The offset depends on the parent's name; any other name keeps the inspector's offset.x.
		// It is then scaled from an 854-wide layout, so -10 on a 1708-wide screen gives -20.
		// offset.y is fixed at -15.
		if(transform.parent.name == "Spawn 0")	offset.x = 5;
		if(transform.parent.name == "Spawn 1")	offset.x = 0;
		if(transform.parent.name == "Spawn 2")	offset.x = -5;
		if(transform.parent.name == "Spawn 3")	offset.x = -10;
		offset.x = (offset.x * Screen.width) / 854;
		offset.y = -15;
		
		
		// Uses the same 480x320 mapping as Drag.Area, so both rects are compared in one space.
		rect.x = (myTransform.position.x * Screen.width)/480;
		rect.y = (myTransform.position.y * Screen.height)/320;
		rect.x = rect.x + offset.x;
		rect.y = rect.y + offset.y;
		rect.width = dropArea.area.width;
		rect.height = dropArea.area.height;
		dropArea.area = rect;
		
	}
		
	
	// Update is called once per frame
	void Update () {

	}
}
