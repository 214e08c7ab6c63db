/*
 * Fades this object's material alpha between minAlpha and maxAlpha by building two clips in Awake
 * and playing them from FadeIn or FadeOut. The renderer starts hidden, and FadeOut hides it again
 * once its clip has had time to finish.
 */
using UnityEngine;

[RequireComponent( typeof(Animation) )]
public class FadeTexture : MonoBehaviour {

	public float time = 4f;
	public float minAlpha = 0.5f;
	public float maxAlpha = 1f;
	public bool fadeOutOnStart;

	private AnimationClip clipFadeIn;
	private AnimationClip clipFadeOut;
	
	void Awake()
	{
		clipFadeIn = new AnimationClip();
		clipFadeOut = new AnimationClip();
		
		// The keys use time as it is read here, so a later change to time alters only the hide
		// delay in FadeOut, not the clip length.
		AnimationCurve curve = new AnimationCurve(new Keyframe[]{new Keyframe( 0, minAlpha, 0, 0), new Keyframe( time, maxAlpha, 0, 0) } );
		clipFadeIn.SetCurve( "", typeof(Material), "_Color.a", curve );
		clipFadeIn.name = "FadeIn";
		animation.AddClip( clipFadeIn, clipFadeIn.name );
		
		curve = new AnimationCurve(new Keyframe[]{new Keyframe( 0, maxAlpha, 0, 0), new Keyframe( time, minAlpha, 0, 0) } );
		clipFadeOut.SetCurve( "", typeof(Material), "_Color.a", curve );
		clipFadeOut.name = "FadeOut";
		animation.AddClip( clipFadeOut, clipFadeOut.name );
		
		renderer.enabled = false;
		
		if ( fadeOutOnStart )
		{
			FadeOut();
		}
	}
	
	public void FadeIn()
	{
		// Drops a pending hide left by an earlier FadeOut, so it cannot switch this fade off
		// partway through.
		CancelInvoke();
		renderer.enabled = true;
		animation.Play("FadeIn");
	}
	
	public void FadeOut()
	{
		CancelInvoke();
		renderer.enabled = true;
		animation.Play("FadeOut");
		Invoke("RendererFalse", time);
	}
	
	void RendererFalse()
	{
		renderer.enabled = false;
	}
}
