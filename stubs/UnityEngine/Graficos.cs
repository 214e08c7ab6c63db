// Stand-in for the game engine: textures, materials, meshes, renderers, camera, physics raycast,
// audio, animation, webcam and the immediate-mode GUI (each pass recorded for the start program).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using StbImageSharp;
using StbImageWriteSharp;

namespace UnityEngine
{
	public class Texture : Object
	{
		internal int ancho = 2, alto = 2;
		public int width { get { return ancho; } }
		public int height { get { return alto; } }
	}

	public sealed class Texture2D : Texture
	{
		internal Color[] pixeles;
		public Texture2D(int width, int height) { Dimensionar(width, height); }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap, bool linear) : this(width, height) { }
		internal void Dimensionar(int w, int h)
		{
			ancho = Math.Max(w, 0); alto = Math.Max(h, 0);
			pixeles = Enumerable.Repeat(Color.Blanco, ancho * alto).ToArray();
		}
		public Color[] GetPixels() { return (Color[])pixeles.Clone(); }
		public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight, int miplevel)
		{
			Color[] r = new Color[blockWidth * blockHeight];
			for (int j = 0; j < blockHeight; j++) for (int i = 0; i < blockWidth; i++) r[j * blockWidth + i] = pixeles[(y + j) * ancho + x + i];
			return r;
		}
		public void SetPixels(Color[] colors) { SetPixels(colors, 0); }
		public void SetPixels(Color[] colors, int miplevel) { Array.Copy(colors, pixeles, Math.Min(colors.Length, pixeles.Length)); }
		public void SetPixels32(Color32[] colors) { for (int i = 0; i < Math.Min(colors.Length, pixeles.Length); i++) pixeles[i] = colors[i].AColor(); }
		/// <summary>
		/// Copies nothing in this stub, so the texture keeps its pixels; Unity copies the given
		/// region of the active render target into the texture.
		/// </summary>
		public void ReadPixels(Rect source, int destX, int destY) { }
		public void Apply() { }
		public byte[] EncodeToPNG()
		{
			byte[] d = new byte[ancho * alto * 4];
			for (int y = 0; y < alto; y++)
				for (int x = 0; x < ancho; x++)
				{
					Color32 c = Color32.De(pixeles[(alto - 1 - y) * ancho + x]);
					int i = (y * ancho + x) * 4;
					d[i] = c.r; d[i + 1] = c.g; d[i + 2] = c.b; d[i + 3] = c.a;
				}
			MemoryStream m = new MemoryStream();
			new ImageWriter().WritePng(d, ancho, alto, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, m);
			return m.ToArray();
		}
		public bool LoadImage(byte[] data)
		{
			ImageResult img;
			try { img = ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha); }
			catch (Exception) { return false; }
			if (img == null) return false;
			Dimensionar(img.Width, img.Height);
			for (int y = 0; y < alto; y++)
				for (int x = 0; x < ancho; x++)
				{
					int i = (y * ancho + x) * 4;
					pixeles[(alto - 1 - y) * ancho + x] = new Color32(img.Data[i], img.Data[i + 1], img.Data[i + 2], img.Data[i + 3]).AColor();
				}
			return true;
		}
	}

	public struct WebCamDevice { public string name { get; internal set; } }

	public sealed class WebCamTexture : Texture
	{
		bool reproduciendo;
		public WebCamTexture(string deviceName) { name = deviceName; ancho = 640; alto = 480; }
		// a phone's back and front cameras
		public static WebCamDevice[] devices { get { return new[] { new WebCamDevice { name = "Camera 0" }, new WebCamDevice { name = "Camera 1" } }; } }
		public bool isPlaying { get { return reproduciendo; } }
		public void Play() { reproduciendo = true; }
		public void Stop() { reproduciendo = false; }
		// a frame white but for its left half, red from the back camera and blue from the front one
		public Color32[] GetPixels32()
		{
			Color32 color = name == "Camera 0" ? new Color32(255, 0, 0, 255) : new Color32(0, 0, 255, 255);
			return Enumerable.Range(0, ancho * alto).Select(i => i % ancho < ancho / 2 ? color : new Color32(255, 255, 255, 255)).ToArray();
		}
	}

	public sealed class Sprite : Object
	{
		internal Texture2D textura;
		Rect r;
		public Rect rect { get { return r; } }
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { textura = texture, r = rect, name = texture != null ? texture.name : "" }; }
	}

	public class Material : Object
	{
		internal Dictionary<string, object> propiedades = new Dictionary<string, object>();
		public Texture mainTexture { get; set; }
		public void SetColor(string propertyName, Color color) { propiedades[propertyName] = color; }
		public void SetTexture(string propertyName, Texture texture) { propiedades[propertyName] = texture; if (propertyName == "_MainTex") mainTexture = texture; }
	}

	public sealed class Mesh : Object
	{
		public Vector3[] vertices { get; set; } = new Vector3[0];
		public Vector3[] normals { get; set; } = new Vector3[0];
		public Vector2[] uv { get; set; } = new Vector2[0];
		public Color[] colors { get; set; } = new Color[0];
		public int[] triangles { get; set; } = new int[0];
		public int subMeshCount { get { return 1; } }
		public void Clear() { vertices = new Vector3[0]; normals = new Vector3[0]; uv = new Vector2[0]; colors = new Color[0]; triangles = new int[0]; }
		/// <summary>
		/// Every normal becomes (0,0,-1) whatever the triangles; Unity derives each vertex normal
		/// from the faces around it.
		/// </summary>
		public void RecalculateNormals() { normals = Enumerable.Repeat(new Vector3(0, 0, -1), vertices.Length).ToArray(); }
		public void Optimize() { }
	}

	public class Renderer : Component
	{
		internal Material[] materiales;
		public bool enabled { get; set; } = true;
		public Material material
		{
			get { if (materiales == null || materiales.Length == 0) materiales = new[] { new Material { name = "Material" } }; return materiales[0]; }
			set { materiales = new[] { value }; }
		}
		/// <summary>
		/// Both properties give the same object here; in Unity, reading material makes this
		/// renderer its own copy, while sharedMaterial gives the shared asset.
		/// </summary>
		public Material sharedMaterial { get { return material; } }
		public Material[] sharedMaterials { get { return new[] { material }.Concat(materiales.Skip(1)).ToArray(); } }
	}
	public class MeshRenderer : Renderer { }
	public sealed class MeshFilter : Component
	{
		public Mesh mesh { get; set; }
		public Mesh sharedMesh { get { return mesh; } set { mesh = value; } }
	}
	public sealed class TextMesh : Component { public string text { get; set; } = ""; }
	public sealed class GUIText : Behaviour { public Vector2 pixelOffset { get; set; } }

	public class Collider : Component
	{
		internal Vector3 tamano = Vector3.one, centro;
		public bool enabled { get; set; } = true;
	}

	public struct Ray { internal Vector3 origen, direccion; }
	public struct RaycastHit
	{
		internal Collider c;
		public Collider collider { get { return c; } }
		public Transform transform { get { return c != null ? c.transform : null; } }
		public Vector3 point { get; internal set; }
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) { return Raycast(ray, out hitInfo, distance, -1); }
		// layers are not kept by the stand-in: the mask is not applied
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			float mejor = distance;
			foreach (GameObject go in Motor.Escena())
			{
				if (!go.activeInHierarchy) continue;
				foreach (Component comp in go.componentes)
				{
					if (!(comp is Collider c) || !c.enabled) continue;
					// Each collider is tested as an axis-aligned box, scaled but not rotated;
					// Unity uses the collider's real shape and rotation.
					Vector3 centro = c.transform.position + Vector3.Escalar(c.transform.escalaGlobal, c.centro);
					Vector3 medio = Vector3.Escalar(c.transform.escalaGlobal, c.tamano) * 0.5f;
					// Since t0 starts at 0, an origin inside a box gives a hit at distance 0;
					// Unity's raycast does not detect colliders that contain the origin.
					float t0 = 0, t1 = mejor;
					for (int e = 0; e < 3 && t0 <= t1; e++)
					{
						float o = e == 0 ? ray.origen.x : e == 1 ? ray.origen.y : ray.origen.z, d = e == 0 ? ray.direccion.x : e == 1 ? ray.direccion.y : ray.direccion.z;
						float cc = e == 0 ? centro.x : e == 1 ? centro.y : centro.z, m = Math.Abs(e == 0 ? medio.x : e == 1 ? medio.y : medio.z);
						if (Math.Abs(d) < 1e-9f) { if (o < cc - m || o > cc + m) t0 = float.MaxValue; continue; }
						float a = (cc - m - o) / d, b = (cc + m - o) / d;
						t0 = Math.Max(t0, Math.Min(a, b)); t1 = Math.Min(t1, Math.Max(a, b));
					}
					if (t0 <= t1 && t0 <= mejor && (hitInfo.c == null || t0 < mejor))
					{
						mejor = t0;
						hitInfo = new RaycastHit { c = c, point = ray.origen + ray.direccion * t0 };
					}
				}
			}
			return hitInfo.c != null;
		}
	}

	public sealed class Camera : Behaviour
	{
		public float orthographicSize { get; set; } = 5f;
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Motor.Escena())
					if (go.activeInHierarchy && go.etiqueta == "MainCamera")
						foreach (Component c in go.componentes) if (c is Camera cam && cam.enabled) return cam;
				return null;
			}
		}
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 c = transform.position;
			// Only an unrotated orthographic camera is modelled, and rays from it always run along
			// +z; Unity uses the camera's projection and rotation. Size 5 on a 1000-pixel-high
			// screen gives 0.01 units per pixel.
			float k = 2f * orthographicSize / Screen.height;
			return new Vector3(c.x + (position.x - Screen.width / 2f) * k, c.y + (position.y - Screen.height / 2f) * k, c.z + position.z);
		}
		public Ray ScreenPointToRay(Vector3 position) { return new Ray { origen = ScreenToWorldPoint(new Vector3(position.x, position.y, 0)), direccion = Vector3.forward }; }
	}

	public class Motion : Object { }
	public sealed class AnimationClip : Motion { public void SetCurve(string relativePath, Type type, string propertyName, AnimationCurve curve) { } }
	public sealed class AnimationCurve { public AnimationCurve(params Keyframe[] keys) { } }
	public sealed class Animation : Behaviour
	{
		internal Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
		public void AddClip(AnimationClip clip, string newName) { clips[newName] = clip; }
		/// <summary>
		/// Nothing animates; Play() returns true even without a default clip, where Unity returns
		/// false.
		/// </summary>
		public bool Play() { return true; }
		public bool Play(string animation) { return clips.ContainsKey(animation); }
	}

	public sealed class AudioClip : Object
	{
		/// <summary>
		/// Every clip lasts one second here, so isPlaying ends a second after Play; Unity uses the
		/// clip's real length.
		/// </summary>
		internal float duracion = 1f;
		public float length { get { return duracion; } }
	}
	public sealed class AudioSource : Behaviour
	{
		float hasta = -1;
		public AudioClip clip { get; set; }
		public bool isPlaying { get { return clip != null && Time.time < hasta; } }
		public void Play() { hasta = Time.time + (clip != null ? clip.length : 0); }
		public void Stop() { hasta = -1; }
		/// <summary>
		/// Plays nothing; Unity plays the clip from a temporary object at that position.
		/// </summary>
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { }
	}
	public sealed class AudioListener : Behaviour { public static float volume { get; set; } = 1f; }

	public sealed class GUIStyle
	{
		public string name { get; set; } = "";
	}

	public sealed class GUISkin : ScriptableObject
	{
		Dictionary<string, GUIStyle> estilos = new Dictionary<string, GUIStyle>();
		public GUIStyle button { get; set; } = new GUIStyle { name = "button" };
		public GUIStyle[] customStyles { get; set; } = new GUIStyle[0];
		public GUIStyle GetStyle(string styleName)
		{
			GUIStyle s = customStyles.FirstOrDefault(e => e != null && e.name == styleName);
			if (s == null && button != null && button.name == styleName) s = button;
			if (s == null && !estilos.TryGetValue(styleName, out s)) estilos[styleName] = s = new GUIStyle { name = styleName };
			return s;
		}
	}

	public static class GUI
	{
		static GUISkin porDefecto = new GUISkin { name = "default" };
		static GUISkin actual;
		public static GUISkin skin { get { return actual ?? porDefecto; } set { actual = value; } }
		public static bool enabled { get; set; } = true;

		static bool Dibujar(string tipo, Rect r, string texto, GUIStyle estilo, bool interactivo)
		{
			Motor.dibujos.Add(new Dibujo { tipo = tipo, rect = r, texto = texto ?? "", estilo = estilo != null ? estilo.name : "", habilitado = enabled });
			if (!interactivo || !enabled || Motor.toqueGUI == null || !r.Contains(Motor.toqueGUI.Value)) return false;
			Motor.toqueGUI = null;
			return true;
		}
		public static bool Button(Rect position, string text, GUIStyle style) { return Dibujar("Button", position, text, style, true); }
		public static bool Toggle(Rect position, bool value, string text) { return Dibujar("Toggle", position, text, null, true) ? !value : value; }
		public static bool Toggle(Rect position, bool value, Texture image) { return Dibujar("Toggle", position, image != null ? image.name : "", null, true) ? !value : value; }
		public static void Label(Rect position, string text) { Dibujar("Label", position, text, null, false); }
		public static void Box(Rect position, string text) { Dibujar("Box", position, text, null, false); }
		public static void DrawTexture(Rect position, Texture image) { Dibujar("DrawTexture", position, image != null ? image.name : "", null, false); }
	}
}
