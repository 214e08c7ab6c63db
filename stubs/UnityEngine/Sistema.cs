// Stand-in for the game engine: application, time, screen, input, log, PlayerPrefs and Resources.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	public enum SystemLanguage { English = 10, Spanish = 34 }
	public enum RuntimePlatform { Android = 11 }
	public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }
	public enum ScreenOrientation { Portrait = 1, LandscapeRight = 4 }
	public enum TextureFormat { RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }
	public enum KeyCode { None = 0, Escape = 27 }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public static class Application
	{
		public static void LoadLevel(string name) { Motor.nivelPedido = name; }
		public static string loadedLevelName { get { return Motor.nivelCargado; } }
		public static void Quit() { if (Motor.Salir != null) Motor.Salir(); }
		public static string dataPath { get { return Path.Combine(AppContext.BaseDirectory, "Data"); } }
		public static NetworkReachability internetReachability { get { return Motor.Red; } }
		/// <summary>
		/// Fixed here: isEditor is always false and platform is always Android, where Unity reports
		/// the player that is actually running.
		/// </summary>
		public static bool isEditor { get { return false; } }
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static SystemLanguage systemLanguage { get { return Motor.Idioma; } }
	}

	public static class Time
	{
		public static float time { get { return Motor.tiempo; } }
		public static float deltaTime { get { return Motor.delta; } }
		public static float timeScale { get { return Motor.escalaTiempo; } set { Motor.escalaTiempo = value; } }
	}

	public static class Screen
	{
		public static int width { get { return Motor.orientacion == ScreenOrientation.Portrait ? Motor.Alto : Motor.Ancho; } }
		public static int height { get { return Motor.orientacion == ScreenOrientation.Portrait ? Motor.Ancho : Motor.Alto; } }
		public static ScreenOrientation orientation { get { return Motor.orientacion; } set { Motor.orientacion = value; } }
		public static bool autorotateToPortrait { get; set; }
		public static bool autorotateToPortraitUpsideDown { get; set; }
		public static bool autorotateToLandscapeLeft { get; set; }
		public static bool autorotateToLandscapeRight { get; set; }
	}

	public struct Touch
	{
		public int fingerId { get; internal set; }
		public Vector2 position { get; internal set; }
		public TouchPhase phase { get; internal set; }
	}

	public struct LocationInfo
	{
		public float latitude { get; internal set; }
		public float longitude { get; internal set; }
	}

	public sealed class LocationService
	{
		public LocationInfo lastData { get { return Motor.gps; } }
	}

	public static class Input
	{
		static LocationService servicio = new LocationService();
		public static LocationService location { get { return servicio; } }
		public static Touch[] touches { get { return (Touch[])Motor.toques.Clone(); } }
		public static int touchCount { get { return Motor.toques.Length; } }
		public static Touch GetTouch(int index) { return Motor.toques[index]; }
		public static Vector3 mousePosition { get { return Motor.raton; } }
		public static bool GetKeyUp(KeyCode key) { return key != KeyCode.None && Motor.tecla == key; }
		/// <summary>
		/// Only "Fire1" answers in this stub, and only from the first touch's phase; any other name
		/// gives false, where Unity throws an ArgumentException for a button that is not set up.
		/// </summary>
		static TouchPhase? Fase(string boton) { return boton == "Fire1" && Motor.toques.Length > 0 ? Motor.toques[0].phase : (TouchPhase?)null; }
		public static bool GetButtonDown(string buttonName) { return Fase(buttonName) == TouchPhase.Began; }
		public static bool GetButtonUp(string buttonName) { return Fase(buttonName) == TouchPhase.Ended; }
		public static bool GetButton(string buttonName)
		{
			TouchPhase? f = Fase(buttonName);
			return f == TouchPhase.Began || f == TouchPhase.Moved || f == TouchPhase.Stationary;
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Motor.Log(message == null ? "Null" : message.ToString()); }
	}

	public static class PlayerPrefs
	{
		internal static Dictionary<string, object> datos;
		static string Archivo { get { return Path.Combine(Motor.CarpetaPrefs, "prefs.txt"); } }

		static Dictionary<string, object> Datos()
		{
			if (datos != null) return datos;
			datos = new Dictionary<string, object>();
			if (File.Exists(Archivo))
				foreach (string linea in File.ReadAllLines(Archivo))
				{
					string[] p = linea.Split('\t');
					if (p.Length < 3) continue;
					string v = Decodificar(p[2]);
					datos[Decodificar(p[1])] = p[0] == "i" ? int.Parse(v) : p[0] == "f" ? float.Parse(v, System.Globalization.CultureInfo.InvariantCulture) : (object)v;
				}
			return datos;
		}
		static void Guardar()
		{
			Directory.CreateDirectory(Motor.CarpetaPrefs);
			File.WriteAllLines(Archivo, datos.Select(d => (d.Value is int ? "i" : d.Value is float ? "f" : "s") + "\t" + Codificar(d.Key) + "\t" +
				Codificar(Convert.ToString(d.Value, System.Globalization.CultureInfo.InvariantCulture))));
		}
		static string Codificar(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
		static string Decodificar(string s)
		{
			StringBuilder b = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
				if (s[i] == '\\' && i + 1 < s.Length) { char c = s[++i]; b.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c); }
				else b.Append(s[i]);
			return b.ToString();
		}
		static T Leer<T>(string key, T porDefecto) { return Datos().TryGetValue(key, out object v) && v is T t ? t : porDefecto; }
		/// <summary>
		/// Each Set here rewrites the whole file at once, while Unity keeps changes in memory until
		/// PlayerPrefs.Save or quitting.
		/// </summary>
		static void Poner(string key, object valor) { Datos()[key] = valor; Guardar(); }

		public static int GetInt(string key) { return Leer(key, 0); }
		public static int GetInt(string key, int defaultValue) { return Leer(key, defaultValue); }
		public static float GetFloat(string key) { return Leer(key, 0f); }
		public static string GetString(string key) { return Leer(key, ""); }
		public static void SetInt(string key, int value) { Poner(key, value); }
		public static void SetFloat(string key, float value) { Poner(key, value); }
		public static void SetString(string key, string value) { Poner(key, value); }
		public static void DeleteAll() { datos = new Dictionary<string, object>(); Guardar(); }
	}

	public class TextAsset : Object
	{
		internal byte[] datos = new byte[0];
		public byte[] bytes { get { return datos; } }
		public string text { get { return Encoding.UTF8.GetString(datos); } }
	}

	public static class Resources
	{
		public static Object Load(string path) { return Cargar(path, null); }
		public static Object Load(string path, Type systemTypeInstance) { return Cargar(path, systemTypeInstance); }

		/// <summary>
		/// Unity returns null when a path has no asset. This stub does so only when neither
		/// Motor.CargarRecurso nor a file under CarpetaResources gives one; otherwise it makes a
		/// prefab for GameObject, a blank 2×2 texture, an empty AudioClip, or a new instance of any
		/// other concrete non-component type.
		/// </summary>
		static Object Cargar(string path, Type tipo)
		{
			Object r = Motor.CargarRecurso != null ? Motor.CargarRecurso(path, tipo ?? typeof(Object)) : null;
			if (r != null) return r;
			string nombre = path.Split('/').Last();
			string dir = Path.GetDirectoryName(Path.Combine(Motor.CarpetaResources, path));
			string archivo = Directory.Exists(dir) ? Directory.GetFiles(dir).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == nombre) : null;
			if (archivo != null)
			{
				if (tipo == typeof(Texture2D)) { Texture2D t = new Texture2D(2, 2) { name = nombre }; t.LoadImage(File.ReadAllBytes(archivo)); return t; }
				if (tipo == null || tipo.IsAssignableFrom(typeof(TextAsset))) return new TextAsset { name = nombre, datos = File.ReadAllBytes(archivo) };
			}
			if (tipo == null) return null;
			if (tipo == typeof(GameObject)) return Motor.Prefab(nombre);
			if (tipo == typeof(Texture2D)) return new Texture2D(2, 2) { name = nombre };
			if (tipo == typeof(AudioClip)) return new AudioClip { name = nombre };
			if (tipo.IsAbstract || !typeof(Object).IsAssignableFrom(tipo) || typeof(Component).IsAssignableFrom(tipo)) return null;
			Object o = (Object)Activator.CreateInstance(tipo, true);
			o.name = nombre;
			return o;
		}
	}
}
