// The game's scenes for the start program: season select, level selects, intro and interlude scenes,
// gameplay scenes and result scenes, with the prefabs their scripts instantiate. Each builder makes
// the objects the scripts look up (names, tags, children, components, inspector values); art is a
// blank placeholder. Layout: an orthographic camera of size 160 at z -100 (1 world unit = 1.5 px);
// touchable objects carry a collider.
using System;
using System.Collections.Generic;
using UnityEngine;

static partial class Escenarios
{
	static partial void RegistrarJuego(Dictionary<string, Action> d) { EscenasJuego.Registrar(d); }
}

public static class EscenasJuego
{
	static readonly string[] Temporadas = { "Clasico", "Septiembre", "Zombie", "Summer" };
	static readonly GameMode[] Modos = { GameMode.CareerClasico, GameMode.CareerSeptiembre, GameMode.CareerZombie, GameMode.CareerSummer };
	static readonly int[] NivelesPorTemporada = { 30, 20, 30, 30 };

	public static void Registrar(Dictionary<string, Action> d)
	{
		d["SelectedMode 4G"] = SeleccionTemporada;
		for (int i = 0; i < 4; i++)
		{
			int t = i;
			string escena = "Career" + Temporadas[t] + " 4G";
			d["SelectedLevelCareer" + Temporadas[t] + " 4G"] = () => SeleccionNivel(Modos[t], NivelesPorTemporada[t], "Niveles/" + Temporadas[t]);
			d[escena] = () => Partida(Modos[t], "Niveles/" + Temporadas[t]);
			d["WinCareer" + Temporadas[t] + " 4G"] = () => Resultado(Modos[t], Temporadas[t], true);
			d["GameOverCareer" + Temporadas[t] + " 4G"] = () => Resultado(Modos[t], Temporadas[t], false);
		}
		d["SelectedLevelTimeAttack 4G"] = () => SeleccionNivel(GameMode.TimeAttack, 3, null);
		d["TimeAttack 4G"] = () => Partida(GameMode.TimeAttack, null);
		d["WinTimeAttack 4G"] = ResultadoTimeAttack;
		d["Arcade 4G"] = () => Partida(GameMode.Arcade, "Niveles/Arcade");
		d["GameOverArcade 4G"] = ResultadoArcade;
		d["Gracias"] = Gracias;
		// SelectedLevels picks the Micro scene on narrow screens; its results are named after it
		foreach (string r in new[] { "CareerSummer", "WinCareerSummer", "GameOverCareerSummer" }) d[r + " Micro"] = d[r + " 4G"];
		// intro and interlude scenes (SelectedLevels.cs:213-263): a tap goes on to the season's level
		foreach (string intro in new[] { "BeganClasico 4G", "Inter 3 4G", "Inter 1 4G" }) d[intro] = () => Intro("CareerClasico 4G");
		d["BeganSeptiembre 4G"] = () => Intro("CareerSeptiembre 4G");
		foreach (string intro in new[] { "BeganZombie 4G", "InterZombie 4G" }) d[intro] = () => Intro("CareerZombie 4G");
		foreach (string intro in new[] { "BeganSummer 4G", "InterSummer", "InterSummer2" }) d[intro] = () => Intro("CareerSummer 4G");

		// GameHUD loads "Animations Taquero/<name>" at the end of a run
		Func<string, Type, UnityEngine.Object> previo = Motor.CargarRecurso;
		// and TutorialManager its messages, "Tutorial/<kind>": a TutorialMessage with a text
		Motor.CargarRecurso = (ruta, tipo) =>
			ruta.StartsWith("Animations Taquero/") ? Motor.Prefab(ruta.Substring(19)) :
			ruta.StartsWith("Tutorial/") ? PrefabMensaje(ruta.Substring(9)) : previo != null ? previo(ruta, tipo) : null;
	}

	// ---------------------------------------------------------------- helpers
	static GameObject Objeto(string nombre, Transform padre, float x, float y, float z = 0)
	{
		GameObject go = new GameObject(nombre);
		if (padre != null) go.transform.parent = padre;
		go.transform.position = new Vector3(x, y, z);
		return go;
	}
	static T Poner<T>(GameObject go) where T : Component { return (T)go.AddComponent(typeof(T)); }
	static GameObject Tocable(GameObject go, float ancho, float alto)
	{
		Poner<Collider>(go).tamano = new Vector3(ancho, alto, 1);
		return go;
	}
	static TextMesh Texto(string nombre, Transform padre, float x, float y, string texto = "")
	{
		TextMesh t = Poner<TextMesh>(Objeto(nombre, padre, x, y));
		t.text = texto;
		return t;
	}
	static GUISkin Piel(params string[] estilos)
	{
		GUISkin piel = new GUISkin { name = "skin" };
		piel.customStyles = Array.ConvertAll(estilos, e => new GUIStyle { name = e });
		return piel;
	}
	static Material Mat(string nombre) { return new Material { name = nombre }; }
	static Texture2D Textura(string nombre) { return new Texture2D(64, 32) { name = nombre }; }
	static GameObject PrefabLoading() { return Motor.Prefab("Loading"); }

	// the camera that the scripts reach through Camera.main, with the TouchManager that sends
	// OnTouchDown to the collider under a touch
	static Camera Camara(string nombre, Transform padre)
	{
		GameObject go = Objeto(nombre, padre, 0, 0, -100);
		go.etiqueta = "MainCamera";
		Camera c = Poner<Camera>(go);
		c.orthographicSize = 160;
		Poner<TouchManager>(go).nonSensitiveAreas = new Rect[0];
		Poner<AudioSource>(go);
		return c;
	}

	// a scene that a tap anywhere leaves for the next one (TouchTrigger in Trigger mode)
	static GameObject Continuar(string nombre, string escena) { return Disparador(Objeto(nombre, null, 0, 0, 10), escena); }
	static GameObject Disparador(GameObject go, string escena)
	{
		Tocable(go, 600, 400);
		TouchTrigger t = Poner<TouchTrigger>(go);
		t.type = TouchTrigger.TouchTriggerEvent.Down;
		t.mode = TouchTrigger.TouchTriggerMode.Trigger;
		Poner<EscenaTrigger>(go).escena = escena;
		return go;
	}

	// ---------------------------------------------------------------- season select
	static void SeleccionTemporada()
	{
		Camara("Main Camera", null);
		GameObject go = Objeto("SelectedMode", null, 0, 0);
		Poner<AudioSource>(go);
		SelectedMode sm = Poner<SelectedMode>(go);
		sm.ENGskin = sm.ESPskin = Piel();
		sm.back = new SlideGUI { positionRect = new Rect(20, 390, 150, 70) };
		sm.start = new SlideGUI { positionRect = new Rect(630, 390, 150, 70) };
		sm.unlockAll = new SlideGUI { positionRect = new Rect(325, 390, 150, 70) };
		sm.pathAudio = "audio";
		sm.loading = PrefabLoading();
		// season buttons named by the number SelectedMode.PressLevel takes
		for (int i = 0; i < 4; i++)
			Poner<TextMesh>(Poner<BotonNivel>(Tocable(Objeto("" + i, go.transform, -180 + 120 * i, 20), 100, 120)).gameObject).text = Temporadas[i];
	}

	// ---------------------------------------------------------------- level select
	static void SeleccionNivel(GameMode modo, int niveles, string datos)
	{
		Camara("Main Camera", null);
		// SelectedLevels wakes first: it unlocks level 1 before the sign counts the unlocked levels
		GameObject go = Objeto("SelectedLevels", null, 0, 0);
		Poner<AudioSource>(go);
		SelectedLevels sl = Poner<SelectedLevels>(go);
		sl.modeGame = modo;
		sl.ENGskin = sl.ESPskin = Piel();
		sl.back = new SlideGUI { positionRect = new Rect(20, 390, 150, 70) };
		sl.start = new SlideGUI { positionRect = new Rect(630, 390, 150, 70) };
		sl.pathAudio = "audio";
		sl.escenaBack = "SelectedMode 4G";
		sl.loading = PrefabLoading();
		// level buttons named by their number, six to a row
		for (int n = 1; n <= niveles; n++)
			Poner<BotonNivel>(Tocable(Objeto("" + n, go.transform, -230 + 55 * ((n - 1) % 6), 120 - 45 * ((n - 1) / 6)), 45, 35));
		if (datos == null) return;

		// the sign with the level's bests and medal targets; its medal materials start with "none"
		GameObject sign = Objeto("Sign", null, 160, 30);
		Poner<MeshRenderer>(sign).enabled = false; // hidden until a level is chosen
		ScoreCareerGUI sc = Poner<ScoreCareerGUI>(sign);
		sc.modeGame = modo;
		sc.nameText = datos;
		sc.medalMaterials = new[] { Mat("Ninguna"), Mat("Oro"), Mat("Plata"), Mat("Bronce") };
		Poner<AnimationScale>(sign).isGUI = true;
		foreach (string t in new[] { "ScoreNeededText", "MoneyText", "MedalPoints1", "MedalPoints2", "MedalPoints3", "LevelNumber" })
			Texto(t, sign.transform, 160, 30);
		Poner<MeshRenderer>(Objeto("Medal", sign.transform, 160, 60));
		sl.scoreCareerGUI = sc;
	}

	// ---------------------------------------------------------------- intro and interlude
	static void Intro(string siguiente)
	{
		Camara("Main Camera", null);
		Continuar("Intro", siguiente);
	}

	// ---------------------------------------------------------------- result of a run
	static void Resultado(GameMode modo, string temporada, bool gano)
	{
		Camara("Main Camera", null);
		// the medal index here is 1-based (ScoreCareerGUI.ActiveSignWin), so there is no "none"
		GameObject sign = Objeto("Sign", null, 0, 40, -1);
		Poner<MeshRenderer>(sign);
		ScoreCareerGUI sc = Poner<ScoreCareerGUI>(sign);
		sc.modeGame = modo;
		sc.nameText = "Niveles/" + temporada;
		sc.medalMaterials = new[] { Mat("Oro"), Mat("Plata"), Mat("Bronce") };
		foreach (string t in new[] { "ScoreNeededText", "MoneyText", "Level" })
			Texto(t, sign.transform, 0, 40);
		Poner<MeshRenderer>(Objeto("Medal", sign.transform, 0, 80));
		Poner<ResultadoCarrera>(sign).gano = gano;
		Continuar("Continue", "SelectedLevelCareer" + temporada + " 4G");
	}

	// Time Attack's result: the run's time and the level's best
	static void ResultadoTimeAttack()
	{
		Camara("Main Camera", null);
		Poner<LoadTimeTimeAttack>(Texto("Time", null, 0, 40).gameObject).aux = true;
		Poner<LoadTimeTimeAttack>(Texto("BestTime", null, 0, 0).gameObject);
		Continuar("Continue", "SelectedLevelTimeAttack 4G");
	}

	// Arcade's game over: the best orders served (its best score shows when Arcade starts)
	static void ResultadoArcade()
	{
		Camara("Main Camera", null);
		Poner<LoadOrdersArcade>(Texto("Orders", null, 0, 40).gameObject);
		Continuar("Continue", "Main menu 4G");
	}

	// after the unlock-all purchase: a tap brings the message, whose tap goes back to the seasons
	static void Gracias()
	{
		Camara("Main Camera", null);
		Poner<ClickCongratulations>(Objeto("Gracias", null, 0, 0)).congratulations = Disparador(Motor.Prefab("Congratulations"), "SelectedMode 4G");
	}

	// a tutorial message: TutorialManager sets its text, which shows on the child TextMesh
	static GameObject PrefabMensaje(string nombre)
	{
		GameObject p = Motor.Prefab(nombre);
		Poner<TutorialMessage>(p);
		Texto("Text", p.transform, 0, 0);
		return p;
	}

	// ---------------------------------------------------------------- gameplay
	static readonly IngredientType[] Ingredientes = {
		IngredientType.Tortilla, IngredientType.Bistec, IngredientType.Chorizo, IngredientType.Lengua,
		IngredientType.Pastor, IngredientType.Verdura, IngredientType.ChileVerde, IngredientType.ChileRojo };

	static void Partida(GameMode modo, string datos)
	{
		GameObject camaras = Objeto("Cameras", null, 0, 0);
		Camera principal = Camara("Main Camera", camaras.transform);
		Poner<SonidoAmbiente>(principal.gameObject);
		Poner<Camera>(Objeto("CameraPause", camaras.transform, 0, 0, -100)).orthographicSize = 160;
		Poner<DragAndDropManager>(Objeto("DragAndDropManager", null, 0, 0));

		// orders: four spawn slots along the top; Time Attack has one order at a time (OrderTimeAttack.current)
		GameObject om = Objeto("Order Manager", null, 0, 110);
		for (int i = 0; i < (modo == GameMode.TimeAttack ? 1 : 4); i++) Objeto("Spawn " + i, om.transform, -180 + 120 * i, 110);
		OrderManager orderManager = Poner<OrderManager>(om);
		orderManager.prefab = modo == GameMode.TimeAttack ? PrefabPedidoTimeAttack() : PrefabPedido("Order");
		orderManager.colors = new[] { new Color(1, 0.8f, 0.6f, 1), new Color(0.6f, 1, 0.6f, 1), new Color(0.6f, 0.8f, 1, 1), new Color(1, 1, 0.6f, 1) };
		orderManager.orderCompleteSnds = new AudioClip[0];

		GameObject gm = Objeto("GameManager", null, 0, 0);
		GameManager manager = Poner<GameManager>(gm);
		manager.mode = modo;
		manager.OrderManager = orderManager;
		Poner<UnlockViewer>(gm).position = new Vector3(0, 0, -20);
		ConfiguracionEscenario config = Poner<ConfiguracionEscenario>(gm);
		config.orderManager = orderManager;
		config.nameText2 = datos;

		Hud();
		VisorPedidos(modo == GameMode.CareerSummer);

		// four taco areas; a DropArea rect is in 960x640 units around the centre (y up), set so that a
		// drag let go on the area (Drag.Area) meets it
		GameObject areas = Objeto("Area Tacos", null, 0, 0);
		Taco taco = PrefabTaco();
		for (int i = 0; i < 4; i++)
		{
			float x = -150 + 100 * i, y = -40;
			GameObject area = Objeto("Area " + i, areas.transform, x, y);
			Poner<TacoMaker>(area).prefab = taco;
			Poner<DropArea>(area).area = new Rect((x * 800 / 480 - 50) * 960 / 800, (y * 480 / 320 - 15) * 640 / 480, 120, 160);
		}
		// after the taco areas, which it gathers when it wakes
		Poner<TutorialManager>(Objeto("TutorialManager", null, 0, 0));
		if (modo == GameMode.Arcade)
		{
			// orders never stop; the stages come from the Arcade lines
			orderManager.ordersToCreate = -1;
			orderManager.orderLife = 10;
			orderManager.spawnDelay = 4;
			Poner<ArcadeOrderSettings>(om).modules = new[] { new OrderModule(), new OrderModule(), new OrderModule() };
		}

		// the ingredients along the bottom: a touch on one starts a drag of a new one
		GameObject fila = Objeto("Ingredientes", null, 0, 0);
		for (int i = 0; i < Ingredientes.Length; i++)
		{
			GameObject sa = Spawn(Ingredientes[i].ToString(), fila.transform, -230 + 65 * i, -125, Ingredientes[i]);
			Poner<IngredientVisibility>(sa).ingredient = Ingredientes[i];
			// Summer: a crab lands on this point and blocks the ingredient until tapped
			if (modo == GameMode.CareerSummer)
				((SpawnArea)sa.GetComponent(typeof(SpawnArea))).crabPointList.Add(Poner<CrabPoint>(Objeto("CrabPoint", sa.transform, -255 + 65 * i, -100, -2)));
		}
		if (modo == GameMode.CareerZombie)
		{
			// hands come from the screen edges (ConfiguracionEscenario sets their times)
			HandZombieManager hz = Poner<HandZombieManager>(Objeto("HandZombieManager", null, 0, 0));
			hz.hand1 = PrefabMano("Hand1");
			hz.hand2 = PrefabMano("Hand2");
			hz.positionCornerLeftUp = new Vector3(-260, 155, -5);
			hz.positionCornerRightDown = new Vector3(260, -40, -5);
			hz.areaError = 20;
			config.handZombieManager = hz;
		}
		if (modo == GameMode.CareerSummer)
		{
			// wet notes, and the crabs that the CrabManager sends from the bottom corners
			orderManager.prefabSummerOnly = PrefabPedido("Wet Order");
			CrabManager cm = Poner<CrabManager>(Objeto("CrabManager", null, 0, 0));
			cm.respawnPoints = new[] { Objeto("Respawn 0", cm.transform, -270, -170).transform, Objeto("Respawn 1", cm.transform, 270, -170).transform };
			cm.deadSounds = cm.damageSounds = new AudioClip[0];
			config.crabMgr = cm;
			string[] animaciones = { "c1walk", "c1jump", "c1idle", "c1hit", "c2walk", "c2jump", "c2idle", "c2hit1", "c2hit2", "c2mad", "cMadWalk", "cMadJump" };
			for (int i = 0; i < 3; i++)
			{
				GameObject crab = Tocable(Objeto("Crab " + i, null, 0, 0, 150), 0.8f, 0.6f);
				crab.transform.localScale = new Vector3(50, 50, 1);
				Poner<AnimatedSprite>(crab).animations = Array.ConvertAll(animaciones, a => new SpriteFrameAnimation { name = a, frames = new[] { 0 } });
				Poner<Crab>(crab);
			}
		}
		if (modo == GameMode.CareerClasico)
		{
			// the soda: SybeFenHide hides it and its spawner when the level has none
			GameObject spawner = Spawn("Refresco", fila.transform, 235, -40, IngredientType.SybeFen);
			GameObject sybeFen = Objeto("SybeFen", null, 235, 10);
			Poner<MeshRenderer>(sybeFen);
			Poner<SwitchTexture>(sybeFen);
			SybeFenHide hide = Poner<SybeFenHide>(sybeFen);
			hide.om = orderManager;
			hide.spawner = spawner;
		}
	}

	static GameObject Spawn(string nombre, Transform padre, float x, float y, IngredientType tipo)
	{
		GameObject sa = Tocable(Objeto(nombre, padre, x, y), 55, 45);
		sa.etiqueta = "SpawnArea";
		GameObject p = Motor.Prefab(nombre);
		Poner<Drag>(p);
		Poner<Ingredient>(p).type = tipo;
		Poner<DestroyOnInvalidate>(p);
		Poner<SpawnArea>(sa).prefab = (Drag)p.GetComponent(typeof(Drag));
		return sa;
	}

	// a zombie hand; a touch on it reaches HandZombie through TouchZombie
	static GameObject PrefabMano(string nombre)
	{
		GameObject p = Motor.Prefab(nombre);
		p.etiqueta = "Hand";
		Poner<HandZombie>(p);
		Poner<TouchZombie>(Tocable(Objeto("Mano", p.transform, 0, 0), 40, 40));
		return p;
	}

	static Taco PrefabTaco()
	{
		GameObject p = Tocable(Motor.Prefab("Taco"), 60, 50);
		p.etiqueta = "Taco";
		Taco taco = Poner<Taco>(p);
		Poner<AddDragOnTouch>(p);
		return taco;
	}

	static Order PrefabPedido(string nombre)
	{
		GameObject p = Tocable(Motor.Prefab(nombre), 100, 80);
		Order order = Poner<Order>(p);
		Poner<DropArea>(p).area = new Rect(0, 0, 120, 160);
		Poner<SetAreaFromTransform>(p);
		Poner<Sprite_TM>(Objeto("Nota", p.transform, 0, 0));
		return order;
	}

	// a Time Attack order shows its one taco line itself: row "1" under the order
	static Order PrefabPedidoTimeAttack()
	{
		Order order = PrefabPedido("Order");
		GameObject fila = Objeto("1", order.transform, 0, 0);
		Poner<OrderTimeAttack>(fila);
		Fila(fila.transform);
		return order;
	}

	static void Hud()
	{
		GameObject hud = Objeto("GameHUD", null, 0, 0);
		Poner<AudioSource>(hud);
		GameHUD gh = Poner<GameHUD>(hud);
		gh.ENGskin = gh.ESPskin = Piel("", "", "pauseButton", "tapToContinue");
		gh.pauseRect = new Rect(0, 10, 0, 0);
		gh.resumeGameRect = new Rect(380, 180, 200, 80);
		gh.replayRect = new Rect(380, 290, 200, 80);
		gh.quitRect = new Rect(380, 400, 200, 80);
		gh.ready = new GrowingTexture { textureEng = Textura("ready"), textureSpan = Textura("ready") };
		gh.start = new GrowingTexture { textureEng = Textura("start"), textureSpan = Textura("start") };
		gh.loading = PrefabLoading();

		// the level message shown until the first tap
		GameObject mensaje = Objeto("MessageLevel", hud.transform, 0, 0, -30);
		Poner<LoadScoreLevel>(Texto("Orders", mensaje.transform, 0, -20).gameObject);
		Texto("Level", mensaje.transform, 0, 20);
		// orders served, level and medal targets, time, combo
		Poner<CountOrder>(Texto("order", hud.transform, -240, 150).gameObject);
		foreach (string t in new[] { "LevelNumber", "MedalPoints1", "MedalPoints2", "MedalPoints3" })
			Texto(t, hud.transform, -200, 150);
		Poner<Clock>(Texto("Clock", hud.transform, 230, 150).gameObject);
		GameObject combo = Objeto("Combo", hud.transform, 0, 60);
		Texto("Text", combo.transform, 0, 60);
		Poner<ComboViewer>(combo);
	}

	// the open order: a sheet with a row a line ("1".."5"), each with its count, meat, chile and onion;
	// in Summer a wet note shows its count on a wet text of its own
	static void VisorPedidos(bool mojadas)
	{
		GameObject visor = Tocable(Objeto("OrderViewer", null, 0, 25, -10), 160, 60);
		Poner<MeshRenderer>(Objeto("Orden grande", visor.transform, 0, 25, -10));
		for (int fila = 1; fila <= 5; fila++)
		{
			Transform f = Objeto("" + fila, visor.transform, -60 + 30 * (fila - 1), 25, -11).transform;
			Fila(f);
			if (mojadas)
			{
				OrderChangeImage mojada = Poner<OrderChangeImage>(Texto("Mojada", f, 0, 0).gameObject);
				mojada.ingredientMe = LocalTypeIngredient.numTacos;
				mojada.isWetMesh = true;
			}
		}
		Poner<OrderViewer>(visor);
	}
	static void Fila(Transform f)
	{
		Poner<OrderChangeImage>(Texto("Cantidad", f, 0, 0).gameObject).ingredientMe = LocalTypeIngredient.numTacos;
		Poner<OrderChangeImage>(Poner<Sprite_TM>(Objeto("Carne", f, 0, 0)).gameObject).ingredientMe = LocalTypeIngredient.carne;
		Poner<OrderChangeImage>(Poner<Sprite_TM>(Objeto("Chile", f, 0, 0)).gameObject).ingredientMe = LocalTypeIngredient.chiles;
		Poner<OrderChangeImage>(Poner<Sprite_TM>(Objeto("Cebolla", f, 0, 0)).gameObject).ingredientMe = LocalTypeIngredient.cebolla;
	}
}
