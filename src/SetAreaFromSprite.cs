using UnityEngine;

public class SetAreaFromSprite : MonoBehaviour {
	
	private Sprite_TM sprite;
	private DropArea dropArea;
	private Transform myTransform;

	public Bounds myRedenerArea;
	
	// Use this for initialization
	void Start () {	
		myTransform = transform;
		sprite = GetComponent("Sprite") as Sprite_TM;
		dropArea = GetComponent("DropArea") as DropArea;
	}
	
	// Update is called once per frame
	void Update () {
		
		// Rewritten every frame, so it replaces DropArea's one-time scaling with raw world
		// position and sprite size.
		Rect rect;
		rect = new Rect();
		rect.x = myTransform.position.x;
		rect.y = myTransform.position.y;
		rect.width = sprite.width;
		rect.height = sprite.height;

		dropArea.area = rect;
	}
}
