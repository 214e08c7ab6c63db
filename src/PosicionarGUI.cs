using UnityEngine;

public class PosicionarGUI : MonoBehaviour {

	void Awake () 
	{
		// Scales the offset from a 960×640 layout: an x offset of 100 on a 1920-wide screen
		// becomes 200.
		float x=transform.guiText.pixelOffset.x*Screen.width/960;//960 es el ancho recomendado de la textura.
		float y=transform.guiText.pixelOffset.y*Screen.height/640;
		transform.guiText.pixelOffset=new Vector2(x,y);
	}
	
	// Update is called once per frame
	void Update () {
	}
}
