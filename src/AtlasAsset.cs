/*
 * Stores an atlas texture with its UV rectangles; an index past the end gives an empty Rect.
 */
using UnityEngine;

public class AtlasAsset : ScriptableObject {

	public Texture2D atlas;
	public Rect[] uvs;

	public Rect GetUV (int index)
	{
		if(index < uvs.Length)
			return uvs[index];
		else
			return new Rect();
	}

}
