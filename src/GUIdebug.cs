/*
 * Draws a 200-pixel box at the top-left showing the mouse's x and y on every GUI pass.
 */
using UnityEngine;

public class GUIdebug : MonoBehaviour 
{
	// Use this for initialization
	void Start () {

	}

    private void OnGUI()
    {
        GUI.Box(new Rect(0, 0, 200, 200), "Mouse x" + Input.mousePosition.x + "Mouse y" + Input.mousePosition.y);
    }
}
