// The game: a Clasico level played through the start program's scenes to a win, then the rules it
// rests on (orders, win or game over, combos, pause).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Plays scenes the way a player would: it loads them, presses named buttons, drags between objects
/// and waits on the engine clock. Several tests call OrderManager members directly to reach a rule
/// without playing it out.
/// </summary>
public class JuegoTests : Partida
{
	/// <summary>
	/// Looks up the object by the hierarchy path given to GameObject.Find and hands it to the
	/// overload that takes a GameObject.
	/// </summary>
	static void Tocar(string nombre) { Tocar(GameObject.Find(nombre)); }

	// a level of Clasico, from its first tap until orders come (on level 1 each asks for one Bistec taco)
	static OrderManager Jugar(int nivel = 1)
	{
		// The current level is set before its unlock, so that level is open when the scene loads.
		// The four-second wait spans the tap to the Playing state, which is checked before the
		// order manager is returned.
		GameSettings.CurrentCareerLevel = nivel;
		GameSettings.SetUnlokedCarrerLevel();
		Cargar("CareerClasico 4G");
		Pulsar("tapToContinue");
		Motor.Esperar(4);
		Assert.Equal(GameState.Playing, GameManager.current.state);
		return GameManager.current.OrderManager;
	}
	/// <summary>
	/// Returns one Order from the scene, or null if none exists. Tests call it right after Jugar,
	/// when an order has arrived.
	/// </summary>
	static Order Pedido() { return (Order)UnityEngine.Object.FindObjectOfType(typeof(Order)); }

	// a taco as a TacoMaker makes it, held by a drag
	static Drag Taco(IngredientType carne)
	{
		// The taco is built by hand, not from ingredients, so a test can give it any meat. It is
		// linked to area 0's TacoMaker, and its Drag is added disabled before being passed to
		// OnDrop.
		GameObject go = new GameObject("Taco");
		Taco taco = (Taco)go.AddComponent(typeof(Taco));
		taco.myMaker = (TacoMaker)GameObject.Find("Area Tacos/Area 0").GetComponent(typeof(TacoMaker));
		taco.meat = carne;
		Drag drag = (Drag)go.AddComponent(typeof(Drag));
		drag.enabled = false;
		return drag;
	}

	[Fact]
	public void AClasicoLevelPlayedToAWinStoresItsResultsAndUnlocksTheNextLevel()
	{
		// On entering, the sign is expected to show level 1, the highest level unlocked in a fresh
		// save.
		Cargar("SelectedLevelCareerClasico 4G");
		// the last unlocked level is chosen on entering
		Assert.Equal("1", ((TextMesh)GameObject.Find("Sign/LevelNumber").GetComponent(typeof(TextMesh))).text);
		// Start loads the Began scene. The intro is touched, three frames pass, and then
		// tapToContinue starts play.
		Pulsar("startButton");
		Motor.Esperar(1);
		Assert.Equal("BeganClasico 4G", Application.loadedLevelName);
		Tocar("Intro");
		Motor.Frames(3);
		Pulsar("tapToContinue");
		Motor.Esperar(4);
		GameObject area = GameObject.Find("Area Tacos/Area 0");
		// Four orders, each served with one tortilla and one Bistec made in area 0. Each finished
		// taco goes to whichever order Pedido finds.
		for (int i = 0; i < 4; i++)
		{
			Arrastrar(GameObject.Find("Ingredientes/Tortilla"), area);
			Arrastrar(GameObject.Find("Ingredientes/Bistec"), area);
			Arrastrar(GameObject.Find("Taco(Clone)"), Pedido().gameObject);
		}
		Motor.Esperar(4);

		Assert.Equal("WinCareerClasico 4G", Application.loadedLevelName);
		// 40 is four correct tacos at 10 each, which matches the +10 step seen in the order test.
		Assert.Equal("40", ((TextMesh)GameObject.Find("Sign/MoneyText").GetComponent(typeof(TextMesh))).text);
		Assert.Equal("Oro", ((Renderer)GameObject.Find("Sign/Medal").GetComponent(typeof(Renderer))).material.name);
		Assert.Equal(2, GameSettings.GetUnlokedCarrerLevel());
		Assert.Equal(4, GameSettings.OrderCareer);
		Assert.Equal(1, GameSettings.MedalCareer);
		Assert.True(GameSettings.GameTimeCareer > 0);
	}

	[Fact]
	public void ASignWithoutALevelNumberStillShowsTheChosenLevel()
	{
		Application.LoadLevel("SelectedLevelCareerClasico 4G");
		Motor.Frame();
		// The rename happens one frame after the load, before the sign starts, so the sign never
		// finds its LevelNumber child. It is still expected to fill MedalPoints3 and stay visible.
		GameObject.Find("Sign/LevelNumber").name = "Nivel"; // before the sign wakes
		Motor.Frames(10);
		Assert.Equal("4", ((TextMesh)GameObject.Find("Sign/MedalPoints3").GetComponent(typeof(TextMesh))).text);
		Assert.True(((Renderer)GameObject.Find("Sign").GetComponent(typeof(Renderer))).enabled);
	}

	// a finger as Input gives it: its id, and x and y from the bottom left
	static Touch Dedo(int id, float x, float y, TouchPhase fase) { return new Touch { fingerId = id, position = new Vector2(x, y), phase = fase }; }

	[Fact]
	public void AFingerInANonSensitiveAreaLeavesTheOtherFingersTouchesGoingOut()
	{
		// the intro goes on as a finger comes down, or, set to, as it lifts, while another finger
		// comes down or moves in the corner the camera ignores
		GameSettings.CurrentCareerLevel = 1;
		// Down is run with both fingers beginning. Up is run with finger 0 moving while finger 1
		// ends. Finger 0 at 50,50 lies inside the 100 by 100 ignored rect, and finger 1 at 400,240
		// must still trigger the intro.
		foreach (TouchTrigger.TouchTriggerEvent cuando in new[] { TouchTrigger.TouchTriggerEvent.Down, TouchTrigger.TouchTriggerEvent.Up })
		{
			Cargar("BeganClasico 4G");
			((TouchManager)Camera.main.GetComponent(typeof(TouchManager))).nonSensitiveAreas = new[] { new Rect(0, 0, 100, 100) };
			((TouchTrigger)GameObject.Find("Intro").GetComponent(typeof(TouchTrigger))).type = cuando;
			bool baja = cuando == TouchTrigger.TouchTriggerEvent.Down;
			Motor.Toques(Dedo(0, 50, 50, baja ? TouchPhase.Began : TouchPhase.Moved), Dedo(1, 400, 240, baja ? TouchPhase.Began : TouchPhase.Ended));
			Motor.Frames(2);
			Assert.Equal("CareerClasico 4G", Application.loadedLevelName);
		}
	}

	[Fact]
	public void AnOrderTakesTheTacoItAsksForAndRejectsAnother()
	{
		OrderManager om = Jugar();
		Order order = Pedido();
		int rechazos = 0;
		// Counts each rejection raised by this order, so the test can check that a wrong taco
		// triggers exactly one.
		order.TacoRejectedEvt += () => rechazos++;

		// A wrong meat costs 5, taking the score to -5, and the order still waits for its one
		// taco.
		order.SendMessage("OnDrop", Taco(IngredientType.Chorizo));
		Motor.Frame();
		Assert.Equal(1, rechazos);
		Assert.Equal(-5, GameManager.current.score);
		Assert.Equal(1, order.CurrentTotalTacos);

		// The right Bistec completes the order, adds 10 to bring the score to 5, and counts one
		// fine order.
		order.SendMessage("OnDrop", Taco(IngredientType.Bistec));
		Motor.Frame();
		// UnityEngine.Object's == compares true to null once the object is destroyed, so this
		// checks that the order was removed.
		Assert.True(order == null);
		Assert.Equal(1, om.ordersFine);
		Assert.Equal(5, GameManager.current.score);
	}

	[Fact]
	public void AnAreaSizedFromItsSpriteTakesWhatIsDroppedOnIt()
	{
		Jugar();
		GameObject area = GameObject.Find("Area Tacos/Area 0");
		((DropArea)area.GetComponent(typeof(DropArea))).area = new Rect();
		Sprite_TM sprite = (Sprite_TM)area.AddComponent(typeof(Sprite_TM));
		sprite.width = 60;
		sprite.height = 80;
		area.AddComponent(typeof(SetAreaFromSprite));
		Motor.Frames(2);
		Arrastrar(GameObject.Find("Ingredientes/Tortilla"), area);
		Assert.NotNull(GameObject.Find("Taco(Clone)"));
	}

	[Fact]
	public void AnOrderWhoseLifeRunsOutIsLost()
	{
		OrderManager om = Jugar();
		Order order = Pedido();
		// With one second of life, the order is still alive after half a second and is lost by 1.5
		// seconds.
		order.life = 1;
		Motor.Esperar(0.5f);
		Assert.Equal(0, om.ordersLost);
		Motor.Esperar(1);
		Assert.True(order == null);
		Assert.Equal(1, om.ordersLost);
	}

	[Fact]
	public void TheLastOrderWinsWithOrdersToWinServedAndLosesWithFewer()
	{
		OrderManager om = Jugar();
		// Setting the count to ordersToCreate makes the following results close the level.
		om.orderCount = om.ordersToCreate;
		om.OrderSucceed(0);
		om.OrderSucceed(0);
		om.OrderFail(0);
		Assert.Equal(GameState.Playing, GameManager.current.state);
		// Two served and two failed end in GameOver. The unlock stays at 1, the Aux key records 2
		// orders, and the game-over scene is named next.
		om.OrderFail(0);
		Assert.Equal(GameState.GameOver, GameManager.current.state);
		Assert.Equal(1, GameSettings.GetUnlokedCarrerLevel());
		Assert.Equal(2, GameSettings.OrderCareerAux);
		Assert.Equal("GameOverCareerClasico 4G", GameSettings.LoadedLevel);

		om = Jugar();
		om.orderCount = om.ordersToCreate;
		// Three served and one failed still win. That unlocks level 2 and gives medal 2, where
		// four of four earlier gave medal 1.
		for (int i = 0; i < 3; i++) om.OrderSucceed(0);
		om.OrderFail(0);
		Assert.Equal(GameState.Win, GameManager.current.state);
		Assert.Equal(2, GameSettings.GetUnlokedCarrerLevel());
		Assert.Equal(2, GameSettings.MedalCareer);
	}

	[Fact]
	public void ALevelReadsItsDecimalsAlsoOnADeviceWithADecimalComma()
	{
		// The previous loader is captured first, so the new lambda passes every other path to it
		// instead of calling itself.
		Func<string, Type, UnityEngine.Object> previo = Motor.CargarRecurso;
		// The level text carries 2.5 and 59.5. Under EnEspanol these must still parse to the same
		// numbers.
		Motor.CargarRecurso = (ruta, tipo) => ruta == "Niveles/Clasico"
			? new TextAsset { datos = System.Text.Encoding.ASCII.GetBytes("4/3/2.5/59.5/(100,0,0,0,0,0,0,0)/(1,0,0,0)/(0,0)/(100,0,0)/0/0/0") } : previo(ruta, tipo);
		EnEspanol(() =>
		{
			OrderManager om = Jugar();
			Assert.Equal(2.5f, om.spawnDelay);
			Assert.Equal(59.5f, om.orderLife);
		});
	}

	[Fact]
	public void AnOrderWithSodasSplitsItsTacosOverTheMeatsLeft()
	{
		OrderManager om = Jugar(21); // four meats, and sodas
		// Sodas always appear, and all the weight sits on index 3. Across 300 orders, the non-soda
		// lines must always add up to four tacos.
		om.aparicionSybeFen = 100;
		om.numberTacos = new[] { 0, 0, 0, 100, 0, 0, 0, 0 };
		for (int i = 0; i < 300; i++)
		{
			Order order = (Order)new GameObject("Order").AddComponent(typeof(Order));
			om.SetupOrder(order);
			Assert.Equal(4, order.tacos.Where(t => !t.CheckSybeFen()).Sum(t => t.quantity));
			Assert.True(order.tacos.Length <= 4); // three meats left, and the soda
		}
	}

	[Fact]
	public void ACopyOfTheSodaSignShowsTheTextureTheSignPicked()
	{
		Texture normal = new Texture2D(2, 2), cero = new Texture2D(2, 2);
		for (int i = 0; i < 20; i++)
		{
			// the copy starts before the sign
			GameObject[] letreros = { new GameObject("SybeFen copia"), new GameObject("SybeFen") };
			foreach (GameObject go in letreros)
			{
				go.AddComponent(typeof(MeshRenderer));
				SwitchTexture st = (SwitchTexture)go.AddComponent(typeof(SwitchTexture));
				st.texNormal = normal;
				st.texZero = cero;
			}
			Motor.Frame();
			Assert.Same(letreros[1].renderer.material.mainTexture, letreros[0].renderer.material.mainTexture);
			// Both objects are destroyed and a frame runs, so each round starts with only its own
			// new pair in the scene.
			foreach (GameObject go in letreros) UnityEngine.Object.Destroy(go);
			Motor.Frame();
		}
	}

	[Fact]
	public void TacosWithinTheComboTimeAddUpAndAFailureOrAGapEndsTheCombo()
	{
		OrderManager om = Jugar();
		// Two successes one second apart make a combo of 2, and a failure resets it to 0.
		om.UpdateCombo(true);
		Motor.Esperar(1);
		om.UpdateCombo(true);
		Assert.Equal(2, om.currentCombo);
		om.UpdateCombo(false);
		Assert.Equal(0, om.currentCombo);
		om.UpdateCombo(true);
		// A single success followed by a wait just past maxTimeForCombo lets the combo lapse back
		// to 0.
		Motor.Esperar(GameManager.current.maxTimeForCombo + 0.1f);
		Assert.Equal(0, om.currentCombo);
	}

	[Fact]
	public void PauseStopsTheClockAndTheOrdersUntilResumedAndReplaysOrQuitsToTheLevelSelect()
	{
		Jugar();
		Order order = Pedido();
		TextMesh reloj = (TextMesh)GameObject.Find("GameHUD/Clock").GetComponent(typeof(TextMesh));
		// The first Escape pauses the game. For three seconds, neither the clock text nor the
		// order's life may change.
		Motor.Tecla(KeyCode.Escape);
		Motor.Frames(2);
		Assert.Equal(GameState.Paused, GameManager.current.state);
		string hora = reloj.text;
		float vida = order.life;
		Motor.Esperar(3);
		Assert.Equal(hora, reloj.text);
		Assert.Equal(vida, order.life);
		// A second Escape resumes play, and the order's life starts falling again.
		Motor.Tecla(KeyCode.Escape);
		Motor.Esperar(1);
		Assert.Equal(GameState.Playing, GameManager.current.state);
		Assert.True(order.life < vida);

		Motor.Tecla(KeyCode.Escape);
		Motor.Frames(2);
		// Replay reloads the same level, which comes back in the Loading state.
		Pulsar("replyButton");
		Motor.Esperar(1);
		Assert.Equal("CareerClasico 4G", Application.loadedLevelName);
		Assert.Equal(GameState.Loading, GameManager.current.state);
		// quitting the narrow-screen Summer level returns to the Summer level select
		GameSettings.CurrentCareerSummerLevel = 1;
		// Quitting the Micro Summer scene is expected to land on the 4G Summer select, not a Micro
		// one.
		Cargar("CareerSummer Micro");
		Pulsar("tapToContinue");
		Motor.Esperar(4);
		Motor.Tecla(KeyCode.Escape);
		Motor.Frames(2);
		Pulsar("quitButton");
		Motor.Esperar(1);
		Assert.Equal("SelectedLevelCareerSummer 4G", Application.loadedLevelName);
	}
}
