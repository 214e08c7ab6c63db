/*
 * Drives a sprite through named frame animations: Play chooses an entry of animations and calls
 * its Init. Each Update then passes the elapsed time to the current animation, until Pause or
 * Stop, before the base sprite runs its own update.
 */
using UnityEngine;

[RequireComponent(typeof(MeshFilter))]
[RequireComponent(typeof(MeshRenderer))]
[ExecuteInEditMode]
[AddComponentMenu("Sprites/Animated Sprite")]
public class AnimatedSprite : Sprite_TM {
	
	public int defaultAnimation;
	
	public bool playAutomatically;
	public SpriteFrameAnimation[] animations;
	
	private SpriteFrameAnimation current;
	public SpriteFrameAnimation Current {
		get {
			return current;
		}
	}
	
	private bool paused;
	private int initialUVIndex;

	public override void Start()
	{
		if (playAutomatically) {
			Play();
		}
		
		base.Start();
		// This is recorded after Play and base.Start, so ResetSprite returns uvIndex to its value
		// at that point.
		initialUVIndex = uvIndex;
	}

	public override void Update() {
		
		if(current != null && !paused) {
			current.Update(this, Time.deltaTime);
		}
		
		base.Update();
	}
	
	public void Play() {
		if(animations.Length > defaultAnimation) {
			if(paused && current != null) {
				paused = false;
			} else {
				current = animations[defaultAnimation];
				current.Init(this);
				paused = false;
			}
		} else {
			Debug.Log ("The animation number " + defaultAnimation + " does not exists");
		}
	}
	
	public void Play(string animName) {
		// Resuming the same paused animation skips Init, so the animation carries on where it left
		// off.
		if(paused && current != null && current.name == animName) {
			paused = false;
			return;
		}
		
		// There is no break, so if names repeat, the last match is the one left playing.
		for(int i = 0; i < animations.Length; i++) {
			if(animations[i].name == animName) {
				current = animations[i];
				current.Init(this);
				paused = false;
			}
		}
		
		if(current == null) {
			Debug.Log ("The animation " + animName + " does not exists");
		}
	}
	
	public void Pause() {
		paused = true;
	}
	
	public void Stop() {
		current = null;
	}
	
	public void ResetSprite() {
		uvIndex = initialUVIndex;
	}

}
