// What the tests share: a fresh save in a temporary folder, the start program's scenes, the music
// object the menus leave behind, the player's taps and drags, and a device that writes decimals with a comma.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public abstract class Partida : IDisposable
{
	readonly string carpeta = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N"));

	protected Partida()
	{
		Motor.CarpetaPrefs = carpeta;
		Motor.Reiniciar();
		Motor.CargarRecurso = null;
		// the start program's scene registry, as Program.Main uses it
		Dictionary<string, Action> escenas = Escenarios.Registro();
		Motor.ConstruirEscena = nombre => { if (escenas.ContainsKey(nombre)) escenas[nombre](); };
		GameSettings.IsFirsGame = false; // a save past its first game, which runs the tutorial
		GameObject audio = new GameObject("audio");
		audio.AddComponent(typeof(AudioSource));
		audio.AddComponent(typeof(ChangeAudio));
	}
	// the scene left is destroyed as a scene change destroys it, so none of its scripts still hears
	// the static EventRouter in the next test
	public void Dispose() { foreach (GameObject go in Motor.Escena().ToArray()) Motor.DestruirYa(go); PlayGameServices.logros.Clear(); GoogleIAB.compras.Clear(); Motor.Reiniciar(); if (Directory.Exists(carpeta)) Directory.Delete(carpeta, true); }

	protected static void Cargar(string escena) { Application.LoadLevel(escena); Motor.Frames(10); }
	protected static void Tocar(GameObject go) { Vector2 p = Motor.EnPantalla(go); Motor.Tocar(p.x, p.y); Motor.Frames(3); }
	protected static void Pulsar(string estilo)
	{
		Dibujo d = Motor.UltimoGUI.First(x => x.estilo == estilo);
		Motor.Tocar(d.rect.x + d.rect.width / 2, d.rect.y + d.rect.height / 2);
		Motor.Frames(3);
	}
	// on a device whose language writes decimals with a comma, as the level files and the server never do
	protected static void EnEspanol(Action prueba)
	{
		CultureInfo antes = CultureInfo.CurrentCulture;
		CultureInfo.CurrentCulture = new CultureInfo("es-ES");
		try { prueba(); } finally { CultureInfo.CurrentCulture = antes; }
	}
	protected static void Arrastrar(GameObject desde, GameObject hasta)
	{
		Vector2 a = Motor.EnPantalla(desde), b = Motor.EnPantalla(hasta);
		Motor.Arrastrar(a.x, a.y, b.x, b.y);
		Motor.Frames(13);
	}
}
