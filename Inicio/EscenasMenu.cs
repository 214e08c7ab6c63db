// The start program's builders for the menu scenes: "Main menu 4G", the survey ("Encuesta"), the
// sponsor banner ("SybeFenMenu") and the options ("Options 4G"), and the "audio" prefab that the menus load from Resources. They
// build what the scripts look up and the inspector values they read; art is a blank placeholder.
using System;
using System.Collections.Generic;
using UnityEngine;

static partial class Escenarios
{
	static GameObject prefabAudio;

	static partial void RegistrarMenu(Dictionary<string, Action> d)
	{
		d["Main menu 4G"] = MenuPrincipal;
		d["Encuesta"] = EscenaEncuesta;
		d["SybeFenMenu"] = EscenaSybeFen;
		d["Options 4G"] = EscenaOpciones;
		Func<string, Type, UnityEngine.Object> otro = Motor.CargarRecurso;
		Motor.CargarRecurso = (ruta, tipo) => ruta == "audio" ? PrefabAudio() : otro != null ? otro(ruta, tipo) : null;
	}

	// The music object: MainMenu, SelectedMode and SelectedLevels instantiate it and name the copy "audio".
	static GameObject PrefabAudio()
	{
		if (prefabAudio == null)
		{
			prefabAudio = Motor.Prefab("audio");
			prefabAudio.AddComponent(typeof(AudioSource));
			ChangeAudio c = (ChangeAudio)prefabAudio.AddComponent(typeof(ChangeAudio));
			c.audioNormal = new AudioClip { name = "musicaMenu" };
			c.audioZombie = new AudioClip { name = "musicaZombie" };
			c.audioSummer = new AudioClip { name = "musicaSummer" };
		}
		return prefabAudio;
	}

	static GUISkin Piel(string nombre, string boton = "button")
	{
		return new GUISkin { name = nombre, button = new GUIStyle { name = boton } };
	}

	// A slide resting at the given share of the screen, coming in from (dx, dy) screens away.
	static SlideGUI Slide(float x, float y, float w, float h, float dx, float dy)
	{
		float W = Motor.Ancho, H = Motor.Alto;   // the menu is laid out for the landscape screen
		return new SlideGUI { positionRect = new Rect(x * W, y * H, w * W, h * H), offset = new Vector2(dx * W, dy * H) };
	}

	static void MenuPrincipal()
	{
		GameObject go = new GameObject("MainMenu");
		go.AddComponent(typeof(AudioSource));
		MainMenu m = (MainMenu)go.AddComponent(typeof(MainMenu));
		m.ENGskin = Piel("ENGskin");
		m.ESPskin = Piel("ESPskin");
		m.faceSkin = Piel("faceSkin");
		m.optionsSkin = Piel("optionsSkin", "optionsButton");
		m.achievementsSkin = Piel("achievementsSkin", "achievementsButton");
		m.leaderboardsSkin = Piel("leaderboardsSkin", "leaderboardsButton");
		m.face = Slide(0.02f, 0.03f, 0.2f, 0.1f, 0, -1);
		m.careerSlide = Slide(0.35f, 0.2f, 0.3f, 0.18f, -1, 0);
		m.timeAttackSlide = Slide(0.35f, 0.41f, 0.3f, 0.12f, -1, 0);
		m.arcadeSlide = Slide(0.35f, 0.56f, 0.3f, 0.12f, 1, 0);
		m.tacoAppSlide = Slide(0.35f, 0.71f, 0.3f, 0.12f, 1, 0);
		m.optionsSlide = Slide(0.02f, 0.82f, 0.1f, 0.15f, 0, 1);
		m.achievementsSlide = Slide(0.76f, 0.82f, 0.1f, 0.15f, 0, 1);
		m.leaderboardsSlide = Slide(0.88f, 0.82f, 0.1f, 0.15f, 0, 1);
		// MainMenu places these two beside the screen's centre while the exit message shows.
		m.backRect = Slide(0, 0, 0.12f, 0.1f, 0, 0);
		m.okRect = Slide(0, 0, 0.12f, 0.1f, 0, 0);
		m.nextSceneButtonCareer = "SelectedMode 4G";
		m.nextSceneButtonArcade = "Arcade 4G";
		m.nextSceneButtonTimeAttack = "SelectedLevelTimeAttack 4G";
		m.nextSceneButtonOptions = "Options 4G";
		m.pathAudio = "audio";
		m.SFXButton = new AudioClip { name = "SFXButton" };
		m.loading = Motor.Prefab("loading");
		m.prefabTAmessage = Motor.Prefab("ExitMessage");
		m.prefabTAmessage.AddComponent(typeof(ExitMessage));
	}

	static void EscenaEncuesta()
	{
		GameObject go = new GameObject("Encuesta");
		Encuesta e = (Encuesta)go.AddComponent(typeof(Encuesta));
		GameObject titulo = new GameObject("Title");
		titulo.transform.parent = go.transform;
		e.TitleTextMesh = (TextMesh)titulo.AddComponent(typeof(TextMesh));
		e.nameScene4G = "Main menu 4G";
		e.goBoton = new Rect(0, 0, 240, 80);
		e.skin = Piel("skin", "goButton");
		e.buttonName = "goButton";
		e.TitleName = "surveyTitle";
		e.textureee = new Texture2D(2, 2) { name = "textureee" };
		e.CheckBoxTextureOff = new Texture2D(2, 2) { name = "CheckBoxOff" };
		e.CheckBoxTextureOn = new Texture2D(2, 2) { name = "CheckBoxOn" };
	}

	static void EscenaSybeFen()
	{
		GameObject go = new GameObject("SybeFenMenu");
		go.AddComponent(typeof(AudioSource));
		SybeFenMenu s = (SybeFenMenu)go.AddComponent(typeof(SybeFenMenu));
		s.ENGskin = Piel("ENGskin");
		s.ESPskin = Piel("ESPskin");
		s.nextScene = "Main menu 4G";
		s.SFXButton = new AudioClip { name = "SFXButton" };
		s.loading = Motor.Prefab("loading");
	}

	static void EscenaOpciones()
	{
		OptionsMenu o = (OptionsMenu)new GameObject("OptionsMenu").AddComponent(typeof(OptionsMenu));
		o.soundFXRect = new Rect(250, 120, 300, 80);
		o.soundAmbientRect = new Rect(250, 220, 300, 80);
		o.backRect = new Rect(20, 390, 150, 70);
	}
}
