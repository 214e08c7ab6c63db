// The game's other modes through the start program's scenes: the Zombie hands, the Summer crabs and
// wet notes, Time Attack, Arcade and the tutorial of the first game; then the rules they rest on.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Plays each mode through its scenes. Polling loops wait for things that arrive on a timer, like
/// orders, hands and crabs, before acting on them.
/// </summary>
public class ModosTests : Partida
{
	static GameObject Ingrediente(IngredientType t) { return GameObject.Find("Ingredientes/" + t); }
	static GameObject Area() { return GameObject.Find("Area Tacos/Area 0"); }
	/// <summary>
	/// Collects every live component of type T in the scene.
	/// </summary>
	static T[] Todos<T>() { return UnityEngine.Object.FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }
	static Order Pedido()
	{
		Order o = null;
		// Polls for up to 300 frames until an order exists, and returns null if none has appeared
		// by then.
		for (int i = 0; i < 300 && (o = (Order)UnityEngine.Object.FindObjectOfType(typeof(Order))) == null; i++) Motor.Frame();
		return o;
	}
	/// <summary>
	/// Loads the scene, taps to start, and waits four seconds before returning the order manager.
	/// </summary>
	static OrderManager Jugar(string escena)
	{
		Cargar(escena);
		Pulsar("tapToContinue");
		Motor.Esperar(4);
		return GameManager.current.OrderManager;
	}
	// a taco made in area 0 as the line asks, taken to the order
	static void Servir(Order order, OrderTaco linea)
	{
		// The tortilla goes first so area 0 has a taco to receive the meat. The chile and
		// vegetable are added only when the line asks for them.
		Arrastrar(Ingrediente(IngredientType.Tortilla), Area());
		Arrastrar(Ingrediente(linea.meat), Area());
		if (linea.hasChile) Arrastrar(Ingrediente(linea.chile), Area());
		if (linea.hasVegetable) Arrastrar(Ingrediente(IngredientType.Verdura), Area());
		Arrastrar(GameObject.Find("Taco(Clone)"), order.gameObject);
	}
	/// <summary>
	/// Serves each line as many times as its quantity.
	/// </summary>
	static void ServirTodo(Order order) { foreach (OrderTaco l in order.tacos) for (int n = l.quantity; n > 0; n--) Servir(order, l); }
	static string Texto(string nombre) { return ((TextMesh)GameObject.Find(nombre).GetComponent(typeof(TextMesh))).text; }

	[Fact]
	public void AZombieHandTakesAFullTacoAndCostsThePenalty()
	{
		GameSettings.CurrentCareerZombieLevel = 1;
		Jugar("CareerZombie 4G");
		Arrastrar(Ingrediente(IngredientType.Tortilla), Area());
		Arrastrar(Ingrediente(IngredientType.Bistec), Area());
		Assert.NotNull(GameObject.Find("Taco(Clone)"));
		// two hands at once: the second finds the area taken and goes back
		HandZombieManager.current.Instantiate();
		HandZombieManager.current.Instantiate();
		Motor.Frame();
		Assert.Single(Todos<HandZombie>().Where(h => h.stateHandMe == StateHand.Assigned));
		// After 25 seconds the taco has been taken, and the score equals badTacoPenalty starting
		// from 0.
		Motor.Esperar(25);
		Assert.Null(GameObject.Find("Taco(Clone)"));
		Assert.Equal(GameManager.current.badTacoPenalty, GameManager.current.score);
	}

	[Fact]
	public void AHandTouchedOnItsWayGoesBackWithoutTheTaco()
	{
		GameSettings.CurrentCareerZombieLevel = 1;
		Jugar("CareerZombie 4G");
		Arrastrar(Ingrediente(IngredientType.Tortilla), Area());
		Arrastrar(Ingrediente(IngredientType.Bistec), Area());
		HandZombie mano = null;
		// Waits up to 900 frames for a hand to pick the taco before touching its Mano child.
		for (int i = 0; i < 900 && mano == null; i++) { Motor.Frame(); mano = Todos<HandZombie>().FirstOrDefault(h => h.stateHandMe == StateHand.Assigned); }
		Tocar(mano.transform.Find("Mano").gameObject);
		Assert.Equal(StateHand.ReturnTouchEmpty, mano.stateHandMe);
		Motor.Esperar(10);
		// A hand sent back empty leaves the taco in place and the score at 0.
		Assert.NotNull(GameObject.Find("Taco(Clone)"));
		Assert.Equal(0, GameManager.current.score);
	}

	// a touch on the edge of a spawn area, beside a crab sitting there: whether it gives an ingredient
	static bool Tomar(GameObject area)
	{
		Vector2 p = Motor.EnPantalla(area);
		// Touches 36 right and 27 down from the area's screen point, beside where the crab sits.
		// The check runs one frame later, and three more frames follow so the next touch starts
		// clean.
		Motor.Tocar(p.x + 36, p.y - 27);
		Motor.Frame();
		bool dio = UnityEngine.Object.FindObjectOfType(typeof(Ingredient)) != null;
		Motor.Frames(3);
		return dio;
	}

	[Fact]
	public void ACrabOnAnIngredientBlocksItUntilTapped()
	{
		GameSettings.CurrentCareerSummerLevel = 1;
		Jugar("CareerSummer 4G");
		CrabPoint punto = null;
		for (int i = 0; i < 900 && punto == null; i++) { Motor.Frame(); punto = Todos<CrabPoint>().FirstOrDefault(p => p.isOccupied); }
		GameObject area = punto.transform.parent.gameObject;
		Assert.False(Tomar(area));
		Crab crab = Todos<Crab>().OrderBy(c => Vector3.Distance(c.transform.position, area.transform.position)).First();
		// Taps the crab nearest the area at most twice, stopping as soon as the point frees up.
		for (int i = 0; i < 2 && punto.isOccupied; i++) Tocar(crab.gameObject);
		Assert.False(punto.isOccupied);
		Assert.True(Tomar(area));
		Assert.True(PlayGameServices.logros.ContainsKey("ACHIEVEMENT_ID_1"));
	}

	[Fact]
	public void SummerOrdersComeOnWetNotesAtTheDrawnOrderNumbers()
	{
		GameSettings.CurrentCareerSummerLevel = 1;
		OrderManager om = Jugar("CareerSummer 4G");
		Motor.Esperar(20);
		// Worked example: 21% of 6 orders is 1.26, rounded up to 2 wet notes.
		Assert.Equal(2, om.wetNotesIndexList.Count); // 21% of 6 orders, rounded up
		for (int i = 0; i < 4; i++)
		{
			Order o = (Order)GameObject.Find("Order Manager/Spawn " + i).transform.GetComponentInChildren(typeof(Order));
			// Spawn i is expected to hold order number i+1, which is a wet note only if that
			// number was drawn.
			Assert.Equal(om.wetNotesIndexList.Contains(i + 1), o.isWetNote);
		}
	}

	[Fact]
	public void WetNotesAreDrawnAmongTheOrderNumbersFromOne()
	{
		OrderManager om = (OrderManager)new GameObject("om").AddComponent(typeof(OrderManager));
		// At 100% of 4 orders, every number from 1 to 4 is drawn once.
		om.FillWetNotesIndex(100, 4);
		Assert.Equal(new[] { 1, 2, 3, 4 }, om.wetNotesIndexList.OrderBy(n => n));
	}

	[Fact]
	public void ATimeAttackRunOfTenOrdersWinsAndKeepsItsTimeAsTheBest()
	{
		Cargar("SelectedLevelTimeAttack 4G");
		Tocar(GameObject.Find("SelectedLevels/1"));
		Pulsar("startButton");
		Motor.Esperar(1);
		Assert.Equal("TimeAttack 4G", Application.loadedLevelName);
		Pulsar("tapToContinue");
		Motor.Esperar(4);
		// Each of the ten orders is served through its first line only.
		for (int n = 0; n < 10; n++) { Order o = Pedido(); Servir(o, o.tacos[0]); }
		Motor.Esperar(4);

		Assert.Equal("WinTimeAttack 4G", Application.loadedLevelName);
		Assert.Equal(1, GameSettings.CurrentTimeAttackLevel);
		Assert.True(GameSettings.GameTime_TimeAttack > 0);
		Assert.Equal(GameSettings.GameTimeString(GameSettings.GameTime_TimeAttack), Texto("BestTime"));
	}

	[Fact]
	public void AnArcadeRunEndsAtItsFirstLostOrderAndKeepsItsScoreAndOrders()
	{
		Jugar("Arcade 4G");
		ServirTodo(Pedido());
		int puntos = GameManager.current.score;
		Assert.True(puntos > 0);
		// Forty seconds lets the first unserved order run out, which ends the run.
		Motor.Esperar(40);

		Assert.Equal("GameOverArcade 4G", Application.loadedLevelName);
		Assert.Equal(puntos, GameSettings.ScoreArcade);
		Assert.Equal(1, GameSettings.OrdersArcade);
		Assert.Equal("1", Texto("Orders"));
		Cargar("Arcade 4G");
		// The next Arcade load shows the stored best score in the level message.
		Assert.Equal("" + puntos, Texto("GameHUD/MessageLevel/Orders"));
	}

	[Fact]
	public void TheFirstGameOfASaveRunsTheTutorialAndEndsTheFirstGame()
	{
		GameSettings.ResetAll();
		GameSettings.CurrentCareerLevel = 1;
		GameSettings.SetUnlokedCarrerLevel();
		Jugar("CareerClasico 4G");
		Assert.Equal(GameState.Tutorial, GameManager.current.state);
		Assert.Equal(LanguageManagerApp.current.GetStringSpecific("1tutMSG"), Texto("Msg big(Clone)/Text"));
		// A touch at 760,200 followed by one second advances the tutorial by one step.
		Action tocar = () => { Motor.Tocar(760, 200); Motor.Esperar(1); };
		tocar();
		Assert.NotNull(GameObject.Find("Msg big flecha(Clone)"));
		tocar();
		Motor.Esperar(8);
		Assert.NotNull(GameObject.Find("3(Clone)"));
		Order order = Pedido();
		Tocar(order.gameObject);
		Assert.NotNull(GameObject.Find("delgado(Clone)"));
		Tocar(GameObject.Find("OrderViewer"));
		Assert.NotNull(GameObject.Find("Drag tortilla(Clone)"));
		Arrastrar(Ingrediente(IngredientType.Tortilla), Area());
		Assert.NotNull(GameObject.Find("Drag carne(Clone)"));
		Arrastrar(Ingrediente(IngredientType.Bistec), Area());
		Assert.NotNull(GameObject.Find("Taco to order(Clone)"));
		Arrastrar(GameObject.Find("Taco(Clone)"), order.gameObject);
		Assert.NotNull(GameObject.Find("objective(Clone)"));
		tocar();
		// Three more orders are served to reach the win, which also clears IsFirsGame.
		for (int n = 0; n < 3; n++) ServirTodo(Pedido());
		Motor.Frames(3);
		Assert.Equal(GameState.Win, GameManager.current.state);
		Assert.NotNull(GameObject.Find("big letras chicas(Clone)"));
		Assert.False(GameSettings.IsFirsGame);

		// A second game goes straight to Playing, with no tutorial.
		Jugar("CareerClasico 4G");
		Assert.Equal(GameState.Playing, GameManager.current.state);
	}

	[Fact]
	public void TheSeasonSelectStartsOnClasicoKeepsLockedSeasonsAndOpensSeptiembreByItsRule()
	{
		Cargar("SelectedMode 4G");
		// Clasico is selected on entering, so start is enabled. Choosing the locked season 1
		// disables it.
		Assert.True(Motor.UltimoGUI.First(d => d.estilo == "startButton").habilitado);
		Tocar(GameObject.Find("SelectedMode/0"));
		Tocar(GameObject.Find("SelectedMode/1"));
		Assert.False(Motor.UltimoGUI.First(d => d.estilo == "startButton").habilitado);

		// With 24 Clasico levels unlocked, season 1 opens and start leads to its level select.
		PlayerPrefs.SetInt("UnlokedCarrerLevel", 24);
		Cargar("SelectedMode 4G");
		Tocar(GameObject.Find("SelectedMode/1"));
		Pulsar("startButton");
		Motor.Esperar(1);
		Assert.Equal("SelectedLevelCareerSeptiembre 4G", Application.loadedLevelName);
	}

	[Fact]
	public void UnlockAllGoesToGraciasUnpaidAndTheSeasonSelectUnlocksOnlyWithAPurchase()
	{
		Cargar("SelectedMode 4G");
		// Without a purchase, Unlock All only leads to Gracias, and the mode unlock stays at 0.
		Pulsar("UnlockAllButton");
		Motor.Esperar(2);
		Assert.Equal("Gracias", Application.loadedLevelName);
		Assert.Equal(0, GameSettings.GetUnlokedCarrerTypeMode());

		// With a test purchase recorded, the next load of the season select unlocks every mode and
		// sets both purchase keys to 2.
		GoogleIAB.AgregarCompraDePrueba();
		Cargar("SelectedMode 4G");
		Assert.Equal(3, GameSettings.GetUnlokedCarrerTypeMode());
		Assert.Equal(2, GameSettings.PurchasedUnlockAll);
		Assert.Equal(2, GameSettings.DisplayAdds);
	}
}
