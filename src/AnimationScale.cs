/*
 * Grows an object's scale from a start value to a target over frames, and shrinks it back the same
 * way. PlaySequence runs the grow coroutine. DeactiveMe runs the shrink coroutine, which swaps the
 * two ends through switchScale, lerps, restores the ends and hides a GUI renderer. The static
 * isScale flag is shared by every instance; it is set when either coroutine starts and cleared
 * when either finishes.
 */
using UnityEngine;
using System.Collections;

public class AnimationScale : MonoBehaviour {

	public static bool isScale = false;
	
	private Vector3 initialScaleAux;
	private Vector3 finishScaleAux;
	private Vector3 initialScale;
	public Vector3 finishScale;
	private float increment;

	public float speedIncrement;
	public bool isGUI;
	private void Start () {
		if (isGUI){
			finishScale = transform.localScale;
			// GUI objects start hidden at zero scale and grow to the scale they were placed with.
			// Except for Help, they step 0.25 per frame, so they reach full size in four frames.
			transform.localScale = initialScale = initialScaleAux = Vector3.zero;
			if(this.name != "Help")
				speedIncrement = 0.25f;
		}else{
			initialScale = initialScaleAux = transform.localScale;
		}
		finishScaleAux = finishScale;
	}
	
	public void DestroyMe()
	{
		Object.Destroy(gameObject);
	}
	
	public void DeactiveMe()
	{
		StartCoroutine("SlideScale2");
		isScale = true;
	}
	
	public void PlaySequence()
	{
		if (isGUI && this.name != "Help")
		{
			gameObject.renderer.enabled = true;
		}
				
		isScale = true;
		initialScale = initialScaleAux;
		increment = 0.0f;		
		StartCoroutine("SlideScale");
	}
	
	// ScoreCareerGUI broadcasts these to its sign when it shows or hides it; a sign that is not
	// showing (its renderer off) has nothing to shrink.
	void Active() { PlaySequence(); }
	void Deactive() { if (gameObject.renderer.enabled) DeactiveMe(); }
	
	IEnumerator SlideScale()
  	{
		// increment is raised before each lerp, so the last step lands at or past 1, which Lerp
		// clamps to finishScale. A speedIncrement of zero or less never ends the loop.
		while(increment < 1.0f)
		{
			increment += speedIncrement;
			transform.localScale = Vector3.Lerp(initialScale, finishScale, increment);
			yield return 0;
		}
		isScale = false;
  	}
	
	IEnumerator SlideScale2()
  	{
		switchScale(true);
		while(increment < 1.0f)
		{
			increment += speedIncrement;
			transform.localScale = Vector3.Lerp(initialScale, finishScale, increment);
			yield return 0;
		}
		switchScale(false);
		if (isGUI && this.name != "Help")
		{
			gameObject.renderer.enabled = false;
		}
		isScale = false;
  	}
	
	/// <summary>
	/// true swaps the ends so the lerp runs from full scale back to the start scale. false restores
	/// them for the next PlaySequence. Both reset increment to 0.
	/// </summary>
	void switchScale (bool isInitial)
	{
		if(isInitial)
		{
			initialScale = finishScaleAux;
			finishScale = initialScaleAux;
		}else{
			initialScale = initialScaleAux;
			finishScale = finishScaleAux;
		}
		increment = 0.0f;
	}
}
