// Stand-in for the game engine: the internal driver that plays the engine's part (frames, messages,
// coroutines, input, GUI record, scene loading). Used by the start program and the tests only.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	internal class Dibujo { public string tipo; public Rect rect; public string texto; public string estilo; public bool habilitado; }

	internal static class Motor
	{
		// settings
		public static string CarpetaPrefs = Environment.GetEnvironmentVariable("JUEGO_PREFS") ?? "./prefs";
		public static SystemLanguage Idioma = Environment.GetEnvironmentVariable("JUEGO_IDIOMA") == "Spanish" ? SystemLanguage.Spanish : SystemLanguage.English;
		public static NetworkReachability Red = Environment.GetEnvironmentVariable("JUEGO_RED") == "NotReachable" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
		public static string CarpetaResources = Path.Combine(AppContext.BaseDirectory, "Resources");
		public static float PasoFijo = 1f / 30f;
		static readonly string[] pantalla = (Environment.GetEnvironmentVariable("JUEGO_PANTALLA") ?? "800x480").Split('x');
		public static int Ancho = int.Parse(pantalla[0]), Alto = int.Parse(pantalla[1]);
		// hooks filled by the start program
		public static Action<string> ConstruirEscena;
		public static Func<string, Type, Object> CargarRecurso;
		public static Action Salir;
		public static event Action<string> AlLog;     // a log viewer listens to Debug.Log here
		public static List<Dibujo> UltimoGUI = new List<Dibujo>();

		// state
		internal static List<GameObject> todos = new List<GameObject>();
		internal static bool enFrame;
		internal static float tiempo, delta, escalaTiempo = 1f;
		internal static string nivelCargado = "", nivelPedido;
		internal static ScreenOrientation orientacion = ScreenOrientation.LandscapeRight;
		static List<Corrutina> corrutinas = new List<Corrutina>();
		static List<Invocacion> invocaciones = new List<Invocacion>();
		static List<KeyValuePair<Object, float>> porDestruir = new List<KeyValuePair<Object, float>>();
		// input
		static Queue<Touch[]> colaToques = new Queue<Touch[]>();
		static Queue<KeyCode> colaTeclas = new Queue<KeyCode>();
		internal static Touch[] toques = new Touch[0];
		internal static KeyCode tecla;
		internal static Vector3 raton;
		internal static LocationInfo gps;
		// GUI pass
		internal static List<Dibujo> dibujos = new List<Dibujo>();
		internal static Vector2? toqueGUI;

		public static void Reiniciar()
		{
			foreach (GameObject go in todos.ToArray()) go.destruido = true;
			todos.Clear(); corrutinas.Clear(); invocaciones.Clear(); porDestruir.Clear();
			colaToques.Clear(); colaTeclas.Clear(); toques = new Touch[0]; tecla = KeyCode.None; raton = Vector3.zero;
			gps = new LocationInfo(); UltimoGUI = new List<Dibujo>(); toqueGUI = null;
			tiempo = delta = 0; escalaTiempo = 1f; nivelCargado = ""; nivelPedido = null; enFrame = false;
			orientacion = ScreenOrientation.LandscapeRight; GUI.skin = null; GUI.enabled = true;
			PlayerPrefs.datos = null;
		}

		public static void Frames(int n) { for (int i = 0; i < n; i++) Frame(); }
		public static void Esperar(float segundos) { Frames(Mathf.CeilToInt(segundos / PasoFijo)); }

		public static void Frame()
		{
			enFrame = true;
			try
			{
				// Time moves by a fixed PasoFijo scaled by escalaTiempo on every frame, not by
				// elapsed real time as in Unity.
				delta = PasoFijo * escalaTiempo; tiempo += delta;
				toques = colaToques.Count > 0 ? colaToques.Dequeue() : new Touch[0];
				if (toques.Length > 0) raton = toques[0].position;
				tecla = colaTeclas.Count > 0 ? colaTeclas.Dequeue() : KeyCode.None;
				foreach (GameObject go in Escena()) Activar(go);
				foreach (MonoBehaviour mb in Activos())
					if (mb.despierto && !mb.iniciado && Vivo(mb)) { mb.iniciado = true; Llamar(mb, "Start"); }
				// No FixedUpdate pass runs here, unlike Unity, which calls FixedUpdate on
				// behaviours that define it.
				foreach (MonoBehaviour mb in Activos()) if (mb.iniciado && Vivo(mb)) Llamar(mb, "Update");
				foreach (Invocacion inv in invocaciones.ToArray())
					if (inv.cuando <= tiempo) { invocaciones.Remove(inv); if (inv.dueno && !Llamar(inv.dueno, inv.metodo)) Log("Trying to Invoke method: " + inv.dueno.GetType().Name + "." + inv.metodo + " couldn't be called."); }
				Corrutinas(false);
				// objects made during this frame start before its LateUpdate
				foreach (MonoBehaviour mb in Activos())
					if (mb.despierto && !mb.iniciado && Vivo(mb)) { mb.iniciado = true; Llamar(mb, "Start"); }
				foreach (MonoBehaviour mb in Activos()) if (mb.iniciado && Vivo(mb)) Llamar(mb, "LateUpdate");
				// one OnGUI pass, recorded
				dibujos = new List<Dibujo>();
				toqueGUI = toques.Length > 0 && toques[0].phase == TouchPhase.Began ? new Vector2(toques[0].position.x, Screen.height - toques[0].position.y) : (Vector2?)null;
				foreach (MonoBehaviour mb in Activos())
					if (mb.iniciado && Vivo(mb)) { GUI.skin = null; GUI.enabled = true; Llamar(mb, "OnGUI"); }
				UltimoGUI = dibujos;
				Corrutinas(true);
				foreach (var d in porDestruir.ToArray())
					if (d.Value <= tiempo) { porDestruir.Remove(d); DestruirYa(d.Key); }
				if (nivelPedido != null)
				{
					string nivel = nivelPedido; nivelPedido = null;
					foreach (GameObject go in Escena()) if (go.transform.parent == null && !go.conservar) DestruirYa(go);
					nivelCargado = nivel;
					enFrame = false;
					if (ConstruirEscena != null) ConstruirEscena(nivel);
				}
			}
			finally { enFrame = false; }
		}

		public static GameObject Prefab(string nombre) { GameObject go = new GameObject(nombre); go.prefab = true; return go; }

		// input
		public static void Tocar(float x, float y)
		{
			colaToques.Enqueue(new[] { Toque(x, y, TouchPhase.Began) });
			colaToques.Enqueue(new[] { Toque(x, y, TouchPhase.Ended) });
		}
		public static void Arrastrar(float x1, float y1, float x2, float y2, int pasos = 10)
		{
			colaToques.Enqueue(new[] { Toque(x1, y1, TouchPhase.Began) });
			for (int i = 1; i <= pasos; i++)
				colaToques.Enqueue(new[] { Toque(Mathf.Lerp(x1, x2, (float)i / pasos), Mathf.Lerp(y1, y2, (float)i / pasos), TouchPhase.Moved) });
			colaToques.Enqueue(new[] { Toque(x2, y2, TouchPhase.Ended) });
		}
		// one frame with several fingers at once (positions as Input gives them, y up)
		public static void Toques(params Touch[] dedos) { colaToques.Enqueue(dedos); }
		static Touch Toque(float x, float y, TouchPhase f) { return new Touch { fingerId = 0, phase = f, position = new Vector2(x, Screen.height - y) }; }
		public static void Tecla(KeyCode k) { colaTeclas.Enqueue(k); }
		public static void Gps(float lat, float lon) { gps = new LocationInfo { latitude = lat, longitude = lon }; }
		public static Vector2 EnPantalla(GameObject go)
		{
			Vector3 p = go.transform.position;
			Camera cam = Camera.main;
			if (cam == null) return new Vector2(p.x, Screen.height - p.y);
			Vector3 c = cam.transform.position;
			float k = 2f * cam.orthographicSize / Screen.height;
			return new Vector2(Screen.width / 2f + (p.x - c.x) / k, Screen.height / 2f - (p.y - c.y) / k);
		}

		internal static void Log(string texto)
		{
			Console.WriteLine("[log] " + texto);
			if (AlLog != null) AlLog(texto);
		}

		// objects
		internal static IEnumerable<GameObject> Escena()
		{
			foreach (GameObject go in todos.ToArray()) if (!go.destruido && !go.EsPrefab) yield return go;
		}
		static IEnumerable<MonoBehaviour> Activos()
		{
			foreach (GameObject go in Escena())
				if (go.activeInHierarchy)
					foreach (Component c in go.componentes.ToArray())
						if (c is MonoBehaviour mb && mb.enabled) yield return mb;
		}
		static bool Vivo(MonoBehaviour mb) { return !mb.destruido && mb.enabled && mb.gameObject.activeInHierarchy; }

		// Awake on creation/activation, OnEnable when enabled and active (deferred to the next frame outside one)
		internal static void Activar(GameObject go)
		{
			if (!enFrame || go.destruido || go.EsPrefab || !go.activeInHierarchy) return;
			foreach (Component c in go.componentes.ToArray()) if (c is MonoBehaviour mb) ActivarComponente(mb);
			foreach (Transform t in go.transform.hijos.ToArray()) Activar(t.gameObject);
		}
		internal static void ActivarComponente(MonoBehaviour mb)
		{
			if (!enFrame || mb.destruido || mb.gameObject.EsPrefab || !mb.gameObject.activeInHierarchy) return;
			if (!mb.despierto) { mb.despierto = true; Llamar(mb, "Awake"); }
			if (mb.enabled && !mb.habilitadoLlamado && !mb.destruido) { mb.habilitadoLlamado = true; Llamar(mb, "OnEnable"); }
		}
		/// <summary>
		/// Only clears the OnEnable flag so it can fire again; no OnDisable message is sent here,
		/// unlike Unity.
		/// </summary>
		internal static void Desactivado(GameObject go)
		{
			foreach (Component c in go.componentes) if (c is MonoBehaviour mb) mb.habilitadoLlamado = false;
			foreach (Transform t in go.transform.hijos) Desactivado(t.gameObject);
		}

		internal static void Destruir(Object o, float t) { porDestruir.Add(new KeyValuePair<Object, float>(o, tiempo + t)); }
		/// <summary>
		/// Objects are flagged and unlinked without any OnDisable or OnDestroy message, which Unity
		/// sends to behaviours being destroyed.
		/// </summary>
		internal static void DestruirYa(Object o)
		{
			if (o == null || o.destruido) return;
			if (o is GameObject go)
			{
				foreach (Transform t in go.transform.hijos.ToArray()) DestruirYa(t.gameObject);
				foreach (Component c in go.componentes) c.destruido = true;
				go.destruido = true;
				if (go.transform.padre != null) go.transform.padre.hijos.Remove(go.transform);
				todos.Remove(go);
			}
			else if (o is Transform tr) DestruirYa(tr.gameObject);
			else if (o is Component c) { c.destruido = true; c.gameObject.componentes.Remove(c); }
			else o.destruido = true;
		}

		// messages by reflection, on any visibility
		static Dictionary<string, MethodInfo> metodos = new Dictionary<string, MethodInfo>();
		internal static MethodInfo Metodo(Type t, string nombre)
		{
			string clave = t.FullName + ":" + nombre;
			if (metodos.TryGetValue(clave, out MethodInfo m)) return m;
			for (Type b = t; b != null && m == null; b = b.BaseType)
				foreach (MethodInfo mi in b.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (mi.Name == nombre && mi.GetParameters().Length <= 1 && (m == null || mi.GetParameters().Length == 0)) m = mi;
			return metodos[clave] = m;
		}
		internal static bool Llamar(MonoBehaviour mb, string nombre)
		{
			MethodInfo m = Metodo(mb.GetType(), nombre);
			if (m == null) return false;
			if (m.GetParameters().Length == 0) Invocar(mb, m, null);
			else Log("Failed to call function " + nombre + " of class " + mb.GetType().Name + ": the function requires 1 parameter");
			return true;
		}
		internal static void Invocar(Component c, MethodInfo m, object[] args)
		{
			try
			{
				object r = m.Invoke(c, args);
				if (r is IEnumerator e && c is MonoBehaviour mb) mb.StartCoroutine(e);
			}
			catch (TargetInvocationException ex) { Excepcion(ex.InnerException); }
			catch (ArgumentException ex) { Excepcion(ex); }
		}
		internal static void Excepcion(Exception ex) { Log(ex.GetType().Name + ": " + ex.Message + "\n" + ex.StackTrace); }

		// SendMessage: every component of the object having the method is called
		internal static bool Mensaje(GameObject go, string nombre, object valor, bool conValor)
		{
			bool recibido = false;
			if (go == null || go.destruido || !go.activeInHierarchy) return false;
			foreach (Component c in go.componentes.ToArray())
			{
				if (!(c is MonoBehaviour) || c.destruido) continue;
				MethodInfo m = Metodo(c.GetType(), nombre);
				if (m == null) continue;
				recibido = true;
				ParameterInfo[] ps = m.GetParameters();
				if (ps.Length == 0) Invocar(c, m, null);
				else if (conValor && (valor == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(valor))) Invocar(c, m, new[] { valor });
				else Log("Failed to call function " + nombre + " of class " + c.GetType().Name + (conValor ? ": wrong parameter type" : ": calling function " + nombre + " with no parameter but the function requires 1"));
			}
			return recibido;
		}
		internal static void Enviar(GameObject go, string nombre, object valor, bool conValor, SendMessageOptions op, bool difundir)
		{
			bool r = difundir ? Difundir(go, nombre, valor, conValor) : Mensaje(go, nombre, valor, conValor);
			if (!r && op == SendMessageOptions.RequireReceiver) Log("SendMessage " + nombre + " has no receiver!");
		}
		static bool Difundir(GameObject go, string nombre, object valor, bool conValor)
		{
			bool r = Mensaje(go, nombre, valor, conValor);
			foreach (Transform t in go.transform.hijos.ToArray()) r |= Difundir(t.gameObject, nombre, valor, conValor);
			return r;
		}

		// coroutines and Invoke
		internal class Corrutina
		{
			public MonoBehaviour dueno;
			public Stack<IEnumerator> pila = new Stack<IEnumerator>();
			public object espera;
			public float hasta;
			public bool terminada;
		}
		class Invocacion { public MonoBehaviour dueno; public string metodo; public float cuando; }

		internal static Coroutine Iniciar(MonoBehaviour mb, IEnumerator e)
		{
			Corrutina c = new Corrutina { dueno = mb };
			c.pila.Push(e);
			Avanzar(c);
			if (!c.terminada) corrutinas.Add(c);
			return new Coroutine { corrutina = c };
		}
		internal static void Detener(MonoBehaviour mb)
		{
			foreach (Corrutina c in corrutinas) if (c.dueno == (object)mb) c.terminada = true;
			corrutinas.RemoveAll(c => c.dueno == (object)mb);
		}
		internal static void Invoke(MonoBehaviour mb, string metodo, float t) { invocaciones.Add(new Invocacion { dueno = mb, metodo = metodo, cuando = tiempo + t }); }
		internal static void CancelarInvoke(MonoBehaviour mb) { invocaciones.RemoveAll(i => i.dueno == (object)mb); }

		static void Corrutinas(bool finDeFrame)
		{
			foreach (Corrutina c in corrutinas.ToArray())
			{
				if (c.terminada) continue;
				if (c.dueno.destruido || !c.dueno.gameObject.activeInHierarchy) { c.terminada = true; continue; }
				if ((c.espera is WaitForEndOfFrame) != finDeFrame) continue;
				if (c.espera is WaitForSeconds && tiempo < c.hasta) continue;
				if (c.espera is WWW w) w.Esperar();
				if (c.espera is Coroutine co && !co.corrutina.terminada) continue;
				Avanzar(c);
			}
			corrutinas.RemoveAll(c => c.terminada);
		}
		static void Avanzar(Corrutina c)
		{
			c.espera = null;
			while (c.pila.Count > 0)
			{
				IEnumerator e = c.pila.Peek();
				bool sigue;
				try { sigue = e.MoveNext(); }
				catch (Exception ex) { Excepcion(ex); c.terminada = true; return; }
				if (!sigue) { c.pila.Pop(); continue; }
				object y = e.Current;
				if (y is IEnumerator sub) { c.pila.Push(sub); continue; }
				c.espera = y;
				if (y is WaitForSeconds ws) c.hasta = tiempo + ws.segundos;
				return;
			}
			c.terminada = true;
		}
	}
}
