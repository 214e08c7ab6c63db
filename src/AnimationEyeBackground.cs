/*
 * Each OnGUI call adds 0.1 to increment, so about every 20 calls the renderer swaps material,
 * alternating between the first two entries.
 */
using UnityEngine;

public class AnimationEyeBackground : MonoBehaviour {
	
	public Material[] material;
	private int actuallyTexture;
	private bool callTexture;
	private float increment;
		
	void Start () {
		
	}
	
	void OnGUI() {
		callTexture = true;
		increment += 0.1f;
		if(increment >= 2)
		{
			renderer.material = material[actuallyTexture];
			actuallyTexture++;
			if(actuallyTexture == 2)
			{
				actuallyTexture = 0;
			}
			increment = 0;
		}
	}
}
