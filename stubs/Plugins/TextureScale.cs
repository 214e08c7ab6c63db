// Stands in for TextureScale, a community script: a bilinear resize of a texture in place.
using UnityEngine;

public static class TextureScale
{
	public static void Bilinear(Texture2D tex, int newWidth, int newHeight)
	{
		Color[] viejos = tex.GetPixels();
		Color[] nuevos = new Color[newWidth * newHeight];
		int w = tex.width, h = tex.height;
		float rx = (float)(w - 1) / newWidth, ry = (float)(h - 1) / newHeight;
		for (int y = 0; y < newHeight; y++)
		{
			int y0 = (int)(y * ry);
			float fy = y * ry - y0;
			for (int x = 0; x < newWidth; x++)
			{
				int x0 = (int)(x * rx);
				float fx = x * rx - x0;
				int x1 = Mathf.Min(x0 + 1, w - 1), y1 = Mathf.Min(y0 + 1, h - 1);
				Color abajo = Mezcla(viejos[y0 * w + x0], viejos[y0 * w + x1], fx);
				Color arriba = Mezcla(viejos[y1 * w + x0], viejos[y1 * w + x1], fx);
				nuevos[y * newWidth + x] = Mezcla(abajo, arriba, fy);
			}
		}
		tex.Dimensionar(newWidth, newHeight);
		tex.SetPixels(nuevos);
		tex.Apply();
	}

	static Color Mezcla(Color a, Color b, float t)
	{
		return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
	}
}
