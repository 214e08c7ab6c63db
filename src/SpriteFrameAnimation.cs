using UnityEngine;

/// <summary>
/// A named run of atlas frames that an AnimatedSprite plays by setting its uvIndex.
/// </summary>
[System.Serializable]
public class SpriteFrameAnimation {
	public string name;
	public int[] frames;
	public float framesPerSecond = 10f;
	public bool loop = true;

	private float time;

	public void Init (AnimatedSprite sprite) {
		time = 0;
		sprite.uvIndex = frames[0];
	}

	public void Update (AnimatedSprite sprite, float deltaTime) {
		time += deltaTime;
		int frame = (int)(time * framesPerSecond);
		sprite.uvIndex = frames[loop ? frame % frames.Length : Mathf.Min(frame, frames.Length - 1)];
	}
}
