// Stand-in for the game engine: vectors, rotations, rectangles, colours and math helpers.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero { get { return new Vector2(0, 0); } }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
		public static Vector2 operator /(Vector2 a, float d) { return new Vector2(a.x / d, a.y / d); }
		public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
		public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
		public override string ToString() { return "(" + x.ToString("F1") + ", " + y.ToString("F1") + ")"; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y) { this.x = x; this.y = y; z = 0; }
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public float sqrMagnitude { get { return x * x + y * y + z * z; } }
		public void Normalize()
		{
			float m = (float)Math.Sqrt(sqrMagnitude);
			if (m > 1e-5f) { x /= m; y /= m; z /= m; } else this = zero;
		}
		public static float Distance(Vector3 a, Vector3 b) { return (float)Math.Sqrt((a - b).sqrMagnitude); }
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { t = Mathf.Clamp01(t); return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t); }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		internal static Vector3 Escalar(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
		internal static Vector3 Inversa(Vector3 a) { return new Vector3(a.x == 0 ? 0 : 1 / a.x, a.y == 0 ? 0 : 1 / a.y, a.z == 0 ? 0 : 1 / a.z); }
		internal static Vector3 Cruz(Vector3 a, Vector3 b) { return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }
		internal static float Punto(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
		public override string ToString() { return "(" + x.ToString("F1") + ", " + y.ToString("F1") + ", " + z.ToString("F1") + ")"; }
	}

	public struct Quaternion
	{
		/// <summary>
		/// Only z is public here; Unity exposes x, y, z and w.
		/// </summary>
		internal float x, y, w;
		public float z;
		internal Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }
		internal static Quaternion Mul(Quaternion a, Quaternion b)
		{
			return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}
		internal static Vector3 Rotar(Quaternion q, Vector3 v)
		{
			Vector3 u = new Vector3(q.x, q.y, q.z);
			Vector3 t = Vector3.Cruz(u, v) * 2f;
			return v + t * q.w + Vector3.Cruz(u, t);
		}
		internal static Quaternion Inversa(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }
		static Quaternion Eje(Vector3 e, float grados) { float a = grados * Mathf.Deg2Rad / 2; float s = (float)Math.Sin(a); return new Quaternion(e.x * s, e.y * s, e.z * s, (float)Math.Cos(a)); }
		// the engine's order: z, then x, then y
		public static Quaternion Euler(Vector3 euler)
		{
			return Mul(Eje(Vector3.up, euler.y), Mul(Eje(new Vector3(1, 0, 0), euler.x), Eje(Vector3.forward, euler.z)));
		}
		public Vector3 eulerAngles
		{
			get
			{
				float sx = Mathf.Clamp(2 * (w * x - y * z), -1, 1);
				float ex = (float)Math.Asin(sx), ey, ez;
				if (Math.Abs(sx) < 0.9999f)
				{
					ey = (float)Math.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y));
					ez = (float)Math.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z));
				}
				else { ey = (float)Math.Atan2(-2 * (x * z - w * y), 1 - 2 * (y * y + z * z)); ez = 0; }
				return new Vector3(Grados(ex), Grados(ey), Grados(ez));
			}
		}
		static float Grados(float r) { float g = r / Mathf.Deg2Rad % 360f; return g < 0 ? g + 360f : g; }
		public static Quaternion FromToRotation(Vector3 fromDirection, Vector3 toDirection)
		{
			Vector3 c = Vector3.Cruz(fromDirection, toDirection);
			float w = (float)Math.Sqrt(fromDirection.sqrMagnitude * toDirection.sqrMagnitude) + Vector3.Punto(fromDirection, toDirection);
			if (w < 1e-6f) return Math.Abs(fromDirection.x) > Math.Abs(fromDirection.z) ? new Quaternion(-fromDirection.y, fromDirection.x, 0, 0).Normal() : new Quaternion(0, -fromDirection.z, fromDirection.y, 0).Normal();
			return new Quaternion(c.x, c.y, c.z, w).Normal();
		}
		Quaternion Normal() { float m = (float)Math.Sqrt(x * x + y * y + z * z + w * w); return new Quaternion(x / m, y / m, z / m, w / m); }
	}

	public struct Matrix4x4
	{
		float[] m;
		/// <summary>
		/// A default Matrix4x4, whose array is null, acts as the identity here; Unity's default
		/// Matrix4x4 is all zeros.
		/// </summary>
		float this[int f, int c] { get { return m == null ? (f == c ? 1 : 0) : m[f * 4 + c]; } }
		public static Matrix4x4 operator *(Matrix4x4 a, Matrix4x4 b)
		{
			Matrix4x4 r = new Matrix4x4 { m = new float[16] };
			for (int f = 0; f < 4; f++) for (int c = 0; c < 4; c++) for (int k = 0; k < 4; k++) r.m[f * 4 + c] += a[f, k] * b[k, c];
			return r;
		}
		static Matrix4x4 Base(Vector3 t, Quaternion q, Vector3 s)
		{
			Vector3 ex = Vector3.Escalar(Quaternion.Rotar(q, new Vector3(1, 0, 0)), new Vector3(s.x, s.x, s.x));
			Vector3 ey = Vector3.Escalar(Quaternion.Rotar(q, Vector3.up), new Vector3(s.y, s.y, s.y));
			Vector3 ez = Vector3.Escalar(Quaternion.Rotar(q, Vector3.forward), new Vector3(s.z, s.z, s.z));
			return new Matrix4x4 { m = new[] { ex.x, ey.x, ez.x, t.x, ex.y, ey.y, ez.y, t.y, ex.z, ey.z, ez.z, t.z, 0, 0, 0, 1f } };
		}
		internal static Matrix4x4 TRS(Vector3 t, Quaternion q, Vector3 s) { return Base(t, q, s); }
		internal static Matrix4x4 InversaTRS(Vector3 t, Quaternion q, Vector3 s)
		{
			Matrix4x4 sr = Base(Vector3.zero, Quaternion.Inversa(q), Vector3.one);
			Vector3 i = Vector3.Inversa(s);
			for (int c = 0; c < 3; c++) { sr.m[c] *= i.x; sr.m[4 + c] *= i.y; sr.m[8 + c] *= i.z; }
			return sr * Base(t * -1f, Quaternion.identity, Vector3.one);
		}
		internal Vector3 MultiplyPoint(Vector3 p)
		{
			return new Vector3(this[0, 0] * p.x + this[0, 1] * p.y + this[0, 2] * p.z + this[0, 3], this[1, 0] * p.x + this[1, 1] * p.y + this[1, 2] * p.z + this[1, 3], this[2, 0] * p.x + this[2, 1] * p.y + this[2, 2] * p.z + this[2, 3]);
		}
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public bool Contains(Vector3 point) { return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height; }
		public override string ToString() { return "(x:" + x.ToString("F0") + ", y:" + y.ToString("F0") + ", width:" + width.ToString("F0") + ", height:" + height.ToString("F0") + ")"; }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public override bool Equals(object other) { return other is Color c && c.r == r && c.g == g && c.b == b && c.a == a; }
		public override int GetHashCode() { return (r, g, b, a).GetHashCode(); }
		internal static Color Blanco { get { return new Color(1, 1, 1, 1); } }
	}

	public struct Color32
	{
		internal byte r, g, b, a;
		internal Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		internal Color AColor() { return new Color(r / 255f, g / 255f, b / 255f, a / 255f); }
		internal static Color32 De(Color c) { return new Color32(B(c.r), B(c.g), B(c.b), B(c.a)); }
		static byte B(float f) { return (byte)Math.Round(Mathf.Clamp(f, 0, 1) * 255); }
	}

	/// <summary>
	/// Bounds has no members here, unlike Unity's, which has center, size and extents.
	/// </summary>
	public struct Bounds { }
	/// <summary>
	/// The arguments are dropped; Unity keeps the key's time, value and tangents.
	/// </summary>
	public struct Keyframe { public Keyframe(float time, float value, float inTangent, float outTangent) { } }

	public struct LayerMask
	{
		public static int NameToLayer(string layerName)
		{
			// Unity returns -1 for a layer name that is not defined. This stub gives 0, 2 or 5 for
			// three built-in names and maps any other name, defined or not, to a layer from 8 to
			// 31 taken from its string hash.
			switch (layerName) { case "Default": return 0; case "Ignore Raycast": return 2; case "UI": return 5; default: return 8 + (Math.Abs(layerName.GetHashCode()) % 24); }
		}
	}

	public static class Mathf
	{
		public const float Deg2Rad = (float)(Math.PI / 180.0);
		public const float Infinity = float.PositiveInfinity;
		public static float Abs(float f) { return Math.Abs(f); }
		public static int Abs(int f) { return Math.Abs(f); }
		public static float Ceil(float f) { return (float)Math.Ceiling(f); }
		public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }
		public static int FloorToInt(float f) { return (int)Math.Floor(f); }
		public static int RoundToInt(float f) { return (int)Math.Round(f, MidpointRounding.ToEven); }
		public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }
		internal static float Clamp01(float v) { return Clamp(v, 0, 1); }
		public static float Cos(float f) { return (float)Math.Cos(f); }
		public static float Sin(float f) { return (float)Math.Sin(f); }
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
		public static float InverseLerp(float a, float b, float value) { return a != b ? Clamp01((value - a) / (b - a)) : 0f; }
		public static float Max(float a, float b) { return a > b ? a : b; }
		public static int Max(int a, int b) { return a > b ? a : b; }
		public static int Min(int a, int b) { return a < b ? a : b; }
	}

	public static class Random
	{
		static int semilla = Environment.TickCount;
		static System.Random azar = new System.Random(semilla);
		public static int seed { get { return semilla; } set { semilla = value; azar = new System.Random(value); } }
		/// <summary>
		/// NextDouble stays below 1, so max is never returned; Unity's float Range can return max.
		/// </summary>
		public static float Range(float min, float max) { return min + (float)azar.NextDouble() * (max - min); }
		public static int Range(int min, int max) { return max <= min ? min : azar.Next(min, max); }
	}
}
