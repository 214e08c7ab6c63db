/*
 * Slides a text panel in from one screen height away when it starts, and slides it back out and
 * destroys it on Disappear.
 */
using UnityEngine;

public class TutorialMessage : MonoBehaviour
{	
	/// <summary>
	/// When true, the panel enters from below with a quadratic ease instead of from above with a
	/// bounce.
	/// </summary>
	public bool invert;
	
	private TextMesh textMesh;
	private Vector3 initialPos = Vector3.zero;
	private Vector3 targetPos = Vector3.zero;
	
	public string text = string.Empty;
	
	void Start()
	{
		textMesh = GetComponentInChildren(typeof(TextMesh)) as TextMesh;
		if(textMesh)
			textMesh.text = this.text;
		
		// For example, with a screen height of 768 and a spawn y of 0, the panel starts at y 768
		// (or -768 when inverted) and tweens to y 0.
		initialPos = transform.position + Vector3.up * (invert ? - Screen.height : Screen.height);
		targetPos = transform.position;
		
		transform.position = initialPos;
		
		Appear();
	}
	
	public void Appear()
	{
		iTween.MoveTo(this.gameObject, iTween.Hash("position", targetPos, "time", 1.0f, "easetype", invert ? iTween.EaseType.easeOutQuad : iTween.EaseType.easeInOutBounce));
	}
	
	public void Disappear()
	{
		// When the tween completes, iTween calls DestroyMe on this object, so the panel only
		// disappears once.
		iTween.MoveTo(this.gameObject, iTween.Hash("position", initialPos, "time", 0.5f, "easetype", invert ? iTween.EaseType.easeInQuad : iTween.EaseType.easeOutBounce, "oncomplete", "DestroyMe", "oncompletetarget", this.gameObject));
	}

	
	/// <summary>
	/// Called by name from iTween's oncomplete, so renaming it breaks removal.
	/// </summary>
	void DestroyMe()
	{
		Destroy(this.gameObject);
	}
}
