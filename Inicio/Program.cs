// The start program: plays the engine's part. It builds the scenes from the registry of scene builders,
// runs the frames and feeds the input typed on standard input, one command a line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

static partial class Escenarios
{
	static partial void RegistrarMenu(Dictionary<string, Action> d);  // Inicio/EscenasMenu.cs
	static partial void RegistrarJuego(Dictionary<string, Action> d); // Inicio/EscenasJuego.cs
	static partial void RegistrarApp(Dictionary<string, Action> d);   // Inicio/EscenasApp.cs

	/// <summary>
	/// Fills one name-to-builder map: Loader goes in first, then the menu, game and app parts each
	/// add their scenes to the same dictionary.
	/// </summary>
	internal static Dictionary<string, Action> Registro()
	{
		Dictionary<string, Action> d = new Dictionary<string, Action>();
		d["Loader"] = Loader;
		RegistrarMenu(d);
		RegistrarJuego(d);
		RegistrarApp(d);
		return d;
	}

	// the first scene: its only script is LoadMainMenu
	static void Loader()
	{
		LoadMainMenu c = (LoadMainMenu)new GameObject("LoadMainMenu").AddComponent(typeof(LoadMainMenu));
		c.nameScene4G = "Main menu 4G";
		c.timeScene = 1f;
	}
}

static class Program
{
	static int Main(string[] args)
	{
		// a run points the app at the server replacement on this machine unless told otherwise
		if (Environment.GetEnvironmentVariable("JUEGO_SERVIDOR") == null)
			Environment.SetEnvironmentVariable("JUEGO_SERVIDOR", "http://127.0.0.1:" + (Environment.GetEnvironmentVariable("JUEGO_PUERTO") ?? "8080") + "/");
		Dictionary<string, Action> registro = Escenarios.Registro();
		// A name with no builder prints a marker and builds nothing, so loading an unknown scene
		// never throws.
		Motor.ConstruirEscena = nombre =>
		{
			if (registro.TryGetValue(nombre, out Action construir)) construir();
			else Console.WriteLine("[escena vacia] " + nombre);
		};
		// Output is flushed before the process exits so buffered lines are not lost.
		Motor.Salir = () => { Console.Out.Flush(); Environment.Exit(0); };
		// Arguments are joined with spaces into one scene name, so Main menu 4G given as three
		// arguments loads "Main menu 4G"; with no arguments the run starts at Loader. One frame
		// then runs before the first input line is read.
		Application.LoadLevel(args.Length > 0 ? string.Join(" ", args) : "Loader");
		Motor.Frame();
		string linea;
		// Input ends at end of stream or at "quit". A failing command, such as "tap 5" with its
		// second number missing, prints its exception message and the loop goes on.
		while ((linea = Console.ReadLine()) != null)
		{
			linea = linea.Trim();
			if (linea == "" || linea.StartsWith("#")) continue;
			if (linea == "quit") break;
			try { Comando(linea); }
			catch (Exception e) { Console.WriteLine("[error] " + linea + ": " + e.Message); }
		}
		return 0;
	}

	/// <summary>
	/// The invariant culture makes "1.5" parse the same whatever the machine's locale is.
	/// </summary>
	static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	static void Comando(string linea)
	{
		int sp = linea.IndexOf(' ');
		string cmd = sp < 0 ? linea : linea.Substring(0, sp), resto = sp < 0 ? "" : linea.Substring(sp + 1).Trim();
		string[] a = resto.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (cmd)
		{
			case "frames": Motor.Frames(int.Parse(a[0])); break;
			case "wait": Motor.Esperar(F(a[0])); break;
			case "tap": Tocar(F(a[0]), F(a[1])); break;
			case "drag": Motor.Arrastrar(F(a[0]), F(a[1]), F(a[2]), F(a[3])); Motor.Frames(13); break;
			case "press":
				// Picks a control drawn in the last GUI pass whose style or text equals the whole
				// rest of the line. Enabled controls sort first because false orders before true.
				// For a rect of (10,20,100,40), the tap lands at (60,40).
				Dibujo d = Motor.UltimoGUI.Where(x => x.estilo == resto || x.texto == resto).OrderBy(x => !x.habilitado).FirstOrDefault();
				if (d == null) Console.WriteLine("[error] no control drawn with style or text " + resto);
				else Tocar(d.rect.x + d.rect.width / 2, d.rect.y + d.rect.height / 2);
				break;
			case "touch":
				GameObject go = GameObject.Find(resto);
				if (go == null) Console.WriteLine("[error] no object " + resto);
				else { Vector2 p = Motor.EnPantalla(go); Tocar(p.x, p.y); }
				break;
			case "click": Click(resto); Motor.Frame(); break;
			case "type":
			{
				int n = 1;
				while (n < a.Length && GameObject.Find(string.Join(" ", a.Take(n))) == null) n++;
				InputField campo = Buscar<InputField>(string.Join(" ", a.Take(n)));
				if (campo != null) { campo.text = string.Join(" ", a.Skip(n)); Motor.Frame(); }
				break;
			}
			case "toggle":
			{
				// The last word is the state: only "on" turns the toggle on, and any other word
				// turns it off.
				Toggle t = Buscar<Toggle>(string.Join(" ", a.Take(a.Length - 1)));
				if (t != null) { t.isOn = a[a.Length - 1] == "on"; Motor.Frame(); }
				break;
			}
			// The key is parsed by its exact KeyCode name, with case counting.
			case "key": Motor.Tecla((KeyCode)Enum.Parse(typeof(KeyCode), resto)); Motor.Frames(2); break;
			case "gps": Motor.Gps(F(a[0]), F(a[1])); Motor.Frame(); break;
			case "scene": Application.LoadLevel(resto); Motor.Frame(); break;
			case "show": Mostrar(); break;
			default: Console.WriteLine("[error] unknown command " + cmd); break;
		}
	}

	static void Tocar(float x, float y) { Motor.Tocar(x, y); Motor.Frames(2); }

	/// <summary>
	/// Searches the named object and its children, and prints an error and returns null when either
	/// the object or the component is missing.
	/// </summary>
	static T Buscar<T>(string nombre) where T : Component
	{
		GameObject go = GameObject.Find(nombre);
		T c = go == null ? null : (T)go.transform.GetComponentInChildren(typeof(T));
		if (c == null) Console.WriteLine("[error] no " + typeof(T).Name + " on " + nombre);
		return c;
	}

	// click OBJECT.METHOD [ARG]: what a UI button wired in a scene does
	static void Click(string resto)
	{
		// The lazy object group still lets dots into object names: "A.B.Run 3" backtracks to
		// object "A.B", method "Run" and argument "3".
		Match m = Regex.Match(resto, @"^(.+?)\.(\w+)(?:\s+(.*))?$");
		if (!m.Success) { Console.WriteLine("[error] click OBJECT.METHOD [ARG]"); return; }
		string objeto = m.Groups[1].Value, metodo = m.Groups[2].Value, arg = m.Groups[3].Success ? m.Groups[3].Value : null;
		GameObject go = GameObject.Find(objeto);
		// When no object has that name, the text is matched against MonoBehaviour type names
		// instead.
		IEnumerable<Component> candidatos = go != null ? go.componentes.ToArray()
			: UnityEngine.Object.FindObjectsOfType(typeof(MonoBehaviour)).Cast<Component>().Where(c => c.GetType().Name == objeto);
		foreach (Component c in candidatos)
		{
			// With an argument, only one-parameter methods match; without one, only parameterless
			// methods match.
			MethodInfo mi = Metodo(c.GetType(), metodo, arg == null ? 0 : 1) ?? Motor.Metodo(c.GetType(), metodo);
			if (mi == null) continue;
			ParameterInfo[] ps = mi.GetParameters();
			object[] args = null;
			if (ps.Length == 1)
			{
				Type t = ps[0].ParameterType;
				// An enum argument is parsed by name and a string is passed as is. Other types are
				// converted in the invariant culture, so "3" becomes an int 3.
				args = new[] { t.IsEnum ? Enum.Parse(t, arg) : t == typeof(string) ? arg : Convert.ChangeType(arg, t, CultureInfo.InvariantCulture) };
			}
			// enFrame is true only during the call, and finally clears it even when the invoked
			// method throws.
			Motor.enFrame = true;
			try { Motor.Invocar(c, mi, args); } finally { Motor.enFrame = false; }
			// Only the first component that has the method is invoked.
			return;
		}
		Console.WriteLine("[error] no method " + metodo + " on " + objeto);
	}

	static MethodInfo Metodo(Type t, string nombre, int parametros)
	{
		// Walks from the type up through its bases, so a declaration on the derived type is found
		// before one on a base.
		for (; t != null; t = t.BaseType)
			foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if (m.Name == nombre && m.GetParameters().Length == parametros) return m;
		return null;
	}

	/// <summary>
	/// Gives a slash path from the root, such as "Canvas/Panel/Button".
	/// </summary>
	static string Ruta(Transform t) { return t.parent == null ? t.gameObject.name : Ruta(t.parent) + "/" + t.gameObject.name; }

	static void Mostrar()
	{
		Console.WriteLine("escena: " + Application.loadedLevelName);
		foreach (Dibujo d in Motor.UltimoGUI)
			Console.WriteLine("gui: " + d.tipo + " estilo=\"" + d.estilo + "\" texto=\"" + d.texto.Replace("\n", "\\n") + "\" rect=" +
				string.Format(CultureInfo.InvariantCulture, "({0:0},{1:0},{2:0},{3:0})", d.rect.x, d.rect.y, d.rect.width, d.rect.height) + (d.habilitado ? "" : " disabled"));
		foreach (GameObject go in Motor.Escena())
		{
			if (!go.activeInHierarchy) continue;
			List<string> partes = new List<string>();
			foreach (Component c in go.componentes)
			{
				// The else-if chain adds at most one entry per component; a component that fails
				// its type's condition falls through to the later checks. The disabled mark is
				// tested separately.
				if (c is Text tx) partes.Add("Text \"" + tx.text + "\"");
				else if (c is TextMesh tm) partes.Add("TextMesh \"" + tm.text + "\"");
				else if (c is InputField f) partes.Add("InputField \"" + f.text + "\"");
				else if (c is Toggle tg) partes.Add("Toggle " + (tg.isOn ? "on" : "off"));
				else if (c is Image im && im.sprite != null) partes.Add("Image " + im.sprite.rect.width + "x" + im.sprite.rect.height);
				else if (c is AnimatedSprite an && an.Current != null) partes.Add("playing " + an.Current.name);
				else if (c is Sprite_TM sp && sp.renderer.enabled) partes.Add("sprite " + sp.uvIndex); // the atlas frame drawn
				else if (c is Collider col && col.enabled) partes.Add("collider");
				else if (c is MeshRenderer r && r.enabled && r.materiales?.FirstOrDefault() is Material mt && mt.name != "Material") partes.Add("material " + mt.name); // e.g. a medal
				if (c is Selectable se && !se.interactable) partes.Add("disabled");
			}
			if (partes.Count > 0) Console.WriteLine("objeto: " + Ruta(go.transform) + " | " + string.Join(" | ", partes).Replace("\n", "\\n"));
		}
	}
}
