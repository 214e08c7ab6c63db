/*
 * Builds a four-vertex quad mesh. Its size comes from width and height, or from the atlas region's
 * pixel size. Anchor and offset place it in the chosen plane, atlas UVs and correction texture it,
 * mode picks the triangle sets, and tint gives the vertex colours. Start creates the mesh once.
 * Update rebuilds it every frame while updateGeometry is set, and Reload rebuilds it on demand.
 * Each rebuild runs the steps in the same order, filling the shared vertex, uv, colour and
 * triangle arrays first.
 */
using System;
using UnityEngine;


public enum SpritePlane
{
	XY,
	XZ,
	YZ
}


public enum SpriteAnchor
{
	LowerLeft,
	LowerCenter,
	LowerRight,
	MiddleLeft,
	MiddleCenter,
	MiddleRight,
	UpperLeft,
	UpperCenter,
	UpperRight
}


public enum SpriteMode
{
	Forward,
	Both,
	Backward
}


[Serializable]
public class UVCorrection
{
	public float upper;
	public float lower;
	public float left;
	public float right;
}


[AddComponentMenu( "Sprites/Sprite" )]
[RequireComponent( typeof( MeshRenderer ) )]
[RequireComponent( typeof( MeshFilter ) )]
[ExecuteInEditMode]
public class Sprite_TM : MonoBehaviour
{
	private const float AUTORESIZE_FACTOR = 0.01f;
	private const float ORTHOGRAPHIC_FACTOR_X = 0.417f;
	private const float ORTHOGRAPHIC_FACTOR_Y = 0.417f;

	// Width of the sprite
	public float width = 1.0f;

	// Height of the sprite
	public float height = 1.0f;

	// Tint of the sprite
	public Color tint = new Color( 0.5f, 0.5f, 0.5f, 1f);

	public SpritePlane plane;
	public SpriteAnchor anchor;
	public Vector2 offset;
	public int uvIndex;
	public SpriteMode mode = SpriteMode.Both;
	public UVCorrection correction;
	public bool autoResize;
	public bool pixelPerfect;

	private MeshFilter meshFilter;
	private MeshRenderer myRenderer;
	public bool updateGeometry = true;
	public AtlasAsset atlas;
	public AtlasAsset atlasZero;
	private Vector3[] vertices = new Vector3[ 4 ];
	private Vector3[] normals = new Vector3[ 4 ];
	private Vector2[] uvs = new Vector2[ 4 ];
	private Color[] colors = new Color[ 4 ];
	private int[] tri = new int[ 12 ];
	private Vector2 anchorVec = Vector2.zero;



	/// <summary>
	/// Turns pixels into world units for an orthographic main camera: orthographicSize is half the
	/// view height in units, and Screen.height / 2 is half of it in pixels (integer division). With
	/// size 5 and a 480-pixel screen, 48 pixels gives 48 * 5 / 240 = 1 unit.
	/// </summary>
	private float PexelPerfectFactor( float pixelSize )
	{
		return pixelSize * Camera.main.orthographicSize / (Screen.height / 2);
	}


	public virtual void Start()
	{
		if(this.gameObject.name=="SybeFen"){
			int chivaTex = GameObject.Find("SybeFen").GetComponent<SwitchTexture>().getSettedChivaTex();

			if(chivaTex==2){
				//logo要素変える
				atlas = atlasZero;
			} 
		}
		
		// A set meshFilter means the mesh already exists, so the mesh is not created a second
		// time.
		if ( meshFilter ) return;

		meshFilter = GetComponent( typeof( MeshFilter ) ) as MeshFilter;
		myRenderer = renderer as MeshRenderer;

		CreateMesh();
	}


	protected void CreateMesh()
	{
		UpdateColor();

		// Update vertices, triangles and uv's
		UpdateVertices();
		UpdateTraingles();
		UpdateUVs();

		Mesh m = null;

		// Create mesh
		m = new Mesh();

		m.name = "Sprite Mesh";
		m.vertices = vertices;
		m.uv = uvs;
		m.normals = normals;

		m.colors = colors;

		m.triangles = tri;

		// Computes the normals from the triangles, replacing the zero vectors in the normals
		// array.
		m.RecalculateNormals();
		m.Optimize();

		// Apply mesh
		meshFilter.sharedMesh = m;
	}


	protected void UpdateMesh()
	{
		UpdateColor();

		// Update vertices, traingles and uv's
		UpdateVertices();
		UpdateTraingles();
		UpdateUVs();

		Mesh m = meshFilter.sharedMesh;
		// Empties the existing mesh before the fresh arrays are assigned, with vertices set before
		// the triangles that index them.
		m.Clear();

		// Apply all this to the mesh
		m.vertices = vertices;
		m.uv = uvs;
		m.normals = normals;

		m.colors = colors;

		m.triangles = tri;
		m.RecalculateNormals();
		meshFilter.mesh = m;
	}


	protected void UpdateVertices()
	{
		// pixelPerfect takes precedence over autoResize. With no atlas, the region is an empty
		// Rect, so both sizes become zero.
		if (pixelPerfect)
		{
			Rect r = atlas == null ? new Rect() : atlas.GetUV(uvIndex);

			Vector2 pixelSpace = UVToPixelSpace(r.width, r.height);

			width = PexelPerfectFactor (pixelSpace.x);
			height = PexelPerfectFactor (pixelSpace.y);
		}
		else if (autoResize)
		{
			Rect r = new Rect();

			if ( atlas )
			{
				r = atlas.GetUV( uvIndex );
			}

			Vector2 pixelSpace = UVToPixelSpace(r.width, r.height);

			// Gives 0.01 units per pixel, so a 128-pixel-wide region gives a width of 1.28.
			width = pixelSpace.x * AUTORESIZE_FACTOR;
			height = pixelSpace.y * AUTORESIZE_FACTOR;
		}

		// anchorVec moves the lower-left corner so that the anchor point sits at the local origin.
		// For MiddleCenter with width 2 and height 1 it is (-1, -0.5), so the quad spans -1..1 by
		// -0.5..0.5.
		switch (anchor)
		{
		case SpriteAnchor.LowerLeft:
			anchorVec.x = 0;
			anchorVec.y = 0;
			break;

		case SpriteAnchor.LowerCenter:
			anchorVec.x = -width * 0.5f;
			anchorVec.y = 0;
			break;

		case SpriteAnchor.LowerRight:
			anchorVec.x = -width;
			anchorVec.y = 0;
			break;

		case SpriteAnchor.MiddleLeft:
			anchorVec.x = 0;
			anchorVec.y = -height * 0.5f;
			break;

		case SpriteAnchor.MiddleCenter:
			anchorVec.x = -width * 0.5f;
			anchorVec.y = -height * 0.5f;
			break;

		case SpriteAnchor.MiddleRight:
			anchorVec.x = -width;
			anchorVec.y = -height * 0.5f;
			break;

		case SpriteAnchor.UpperLeft:
			anchorVec.x = 0;
			anchorVec.y = -height;
			break;

		case SpriteAnchor.UpperCenter:
			anchorVec.x = -width * 0.5f;
			anchorVec.y = -height;
			break;

		case SpriteAnchor.UpperRight:
			anchorVec.x = -width;
			anchorVec.y = -height;
			break;
		}

		float l = anchorVec.x + offset.x;
		float t = anchorVec.y + offset.y;

		// Vertex order is the same in every plane: 0 lower-left, 1 lower-right, 2 upper-left, 3
		// upper-right. UpdateUVs and UpdateTraingles depend on this order.
		if (plane == SpritePlane.XY)
		{
			vertices[0] = new Vector3(l, t, 0);
			vertices[1] = new Vector3(l + width, t, 0);
			vertices[2] = new Vector3(l, t + height, 0);
			vertices[3] = new Vector3(l + width, t + height, 0);
		}
		else if (plane == SpritePlane.XZ)
		{
			vertices[0] = new Vector3(l, 0, t);
			vertices[1] = new Vector3(l + width, 0, t);
			vertices[2] = new Vector3(l, 0, t + height);
			vertices[3] = new Vector3(l + width, 0, t + height);
		}
		else // YZ
		{
			// In the YZ plane, width runs along Y and height along Z.
			vertices[0] = new Vector3(0, l, t);
			vertices[1] = new Vector3(0, l + width, t);
			vertices[2] = new Vector3(0, l, t + height);
			vertices[3] = new Vector3(0, l + width, t + height);
		}
	}


	protected void UpdateUVs()
	{
		// Without an atlas the uvs keep their earlier values, which start as zero.
		if (atlas==null)
			return;

		Rect r = atlas.GetUV(uvIndex);

		// Each correction value is added to one edge of the atlas rectangle. A positive left or
		// lower value moves that edge toward larger UVs.
		uvs[0] = new Vector2(r.x + correction.left, r.y + correction.lower);
		uvs[1] = new Vector2(r.x + r.width + correction.right, r.y + correction.lower);
		uvs[2] = new Vector2(r.x + correction.left, r.y + r.height + correction.upper);
		uvs[3] = new Vector2(r.x + r.width + correction.right, r.y + r.height + correction.upper);
	}


	protected void UpdateTraingles()
	{
		// The array is reallocated only when its length does not match the mode: 6 indices for one
		// face, 12 for two.
		if (mode == SpriteMode.Backward)
		{
			if (tri.Length == 12)
				tri = new int[ 6 ];

			tri[0] = 0;
			tri[1] = 2;
			tri[2] = 3;
			tri[3] = 0;
			tri[4] = 3;
			tri[5] = 1;
		}
		else if (mode == SpriteMode.Forward)
		{
			if (tri.Length == 12)
				tri = new int[ 6 ];

			// The same two triangles as Backward but with reversed winding, so they face the
			// opposite way.
			tri[0] = 0;
			tri[1] = 3;
			tri[2] = 2;
			tri[3] = 0;
			tri[4] = 1;
			tri[5] = 3;
		}
		else // SpriteMode.Both is the default
		{
			if (tri.Length == 6)
				tri = new int[ 12 ];

			// Both keeps the Backward and Forward sets together, so the quad has faces in both
			// directions.
			tri[0] = 0;
			tri[1] = 2;
			tri[2] = 3;
			tri[3] = 0;
			tri[4] = 3;
			tri[5] = 1;

			tri[6] = 0;
			tri[7] = 3;
			tri[8] = 2;
			tri[9] = 0;
			tri[10] = 1;
			tri[11] = 3;
		}
	}


	private void UpdateColor()
	{
		for (int i = 0; i < colors.Length; i++)
			colors[i] = tint;
	}


	public virtual void Update()
	{
		if (!updateGeometry)
			return;

		UpdateMesh();
	}


	public void Reload()
	{
		UpdateMesh();
	}


	public Vector2 PixelsToUVCoords(float x, float y)
	{
		// Divides by the texture size and flips y, because the pixel y here counts from the top
		// while v counts from the bottom. For a 256-pixel texture, y = 64 gives v = 0.75. With no
		// material texture it returns zero.
		if (myRenderer.sharedMaterial && myRenderer.sharedMaterial.mainTexture)
		{
			Texture2D texture2D = myRenderer.sharedMaterial.mainTexture as Texture2D;
			return new Vector2(x / texture2D.width, 1.0f - ( y / texture2D.height ));
		}
		else
		{
			return new Vector2(0, 0);
		}
	}

	public Vector2 PixelsToUVDimension(float x, float y)
	{
		if (myRenderer.sharedMaterial && myRenderer.sharedMaterial.mainTexture)
		{
			Texture2D texture2D = myRenderer.sharedMaterial.mainTexture as Texture2D;
			return new Vector2(x / texture2D.width, y / texture2D.height);
		}
		else
		{
			return new Vector2(0, 0);
		}
	}

	public Vector2 UVToPixelSpace(float x, float y)
	{
		if (myRenderer.sharedMaterial && myRenderer.sharedMaterial.mainTexture)
		{
			Texture2D texture2D = myRenderer.sharedMaterial.mainTexture as Texture2D;
			// Multiplies UV fractions by the texture size. It returns zero without a material
			// texture, which also makes both resize modes produce zero size.
			return new Vector2(x * texture2D.width, y * texture2D.height);
		}
		else
		{
			return new Vector2(0, 0);
		}
	}
}
