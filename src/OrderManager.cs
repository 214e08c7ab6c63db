/*
 * Spawns orders into free spawn slots, fills their taco lines, and tallies outcomes into a win or
 * game over. Update advances a combo timer and spawns an order every spawnDelay seconds while a
 * slot is free, or at once when none are visible during play, until ordersToCreate is reached.
 * Each new order is built by SetupOrder: one random line in Time Attack, or a weighted set of
 * distinct meats with extras in other modes. The order's events are relayed through this manager's
 * own events. Orders report back through OrderSucceed or OrderFail, which free the slot and check
 * the end state.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[AddComponentMenu("Game Scripts/Order Manager")]
public class OrderManager : MonoBehaviour {
	
	/// <summary>
	/// A value of -1 disables the spawn limit in Update. In Time Attack, Start overrides it to 10,
	/// 50 or 100 for levels 1 to 3.
	/// </summary>
	public int ordersToCreate = 10;
	public int ordersToWin = 6;
	
	
	#region  CassPribateTest
	
	
	//VALORES PROPIOS DE LA SYBEFEN PARA PROBABILIDAD Y BULLSHIT
	public int aparicionSybeFen = 0; //probabilidad de que aparezca entre 1-100
	/// <summary>
	/// Random.Range(1, maximoSybeFen) excludes the upper bound, so an order gets at most
	/// maximoSybeFen - 1 sodas.
	/// </summary>
	public int maximoSybeFen = 0; //maximo skeires en una orden
	
	#endregion
	/// <summary>
	/// Holds the 1-based order numbers that spawn as wet notes. FillWetNotesIndex fills it and
	/// AddOrder checks it through IsAWetNote.
	/// </summary>
	public List<int> wetNotesIndexList = new List<int>();
	public delegate void OrderDelegate();
	
	/// <summary>
	/// Each new order's own events are subscribed to the private relay methods, which raise these.
	/// </summary>
	public event OrderDelegate OrderCreated;
	public event OrderDelegate OrderTouched;
	public event OrderDelegate TacoAcceptedEvt;
	public event OrderDelegate TacoRejectedEvt;
	
	public float spawnDelay = 2f;
	public float timePerTaco = 5f;
	
	public Color[] colors;
	/// <summary>
	/// Starts at -1 so that the first GetNextColor call returns colors[0].
	/// </summary>
	private int colorIndex = -1;
	
	public int orderCount;
	public int ordersFine;
	public int ordersLost;
	public float orderLife;
	
	/// <summary>
	/// Added to every generated order's taco count after the weighted draw.
	/// </summary>
	public int additianalTacos = 0;
	/// <summary>
	/// Weights for the taco count draw. The chosen index plus 1 gives the count, so with these
	/// defaults a roll of 60 picks index 2, which means 3 tacos.
	/// </summary>
	public int[] numberTacos = { 25, 25, 25, 25, 0, 0, 0, 0 };
	
	/// <summary>
	/// Entry i enables the meat whose enum value is i + 1.
	/// </summary>
	public bool[] availableMeat = { true, true, true, true };
	public bool[] availableSauce = { true, true };
	/// <summary>
	/// Weights for the cap on extras per line. The drawn index k then allows 0 to k extras, with 1
	/// meaning onion or chile and 2 meaning both.
	/// </summary>
	public int[] numberIngredients = { 50, 25, 25 };
	public bool onionAvailable = true;
	
	public Order prefab;
	public Order prefabSummerOnly;
	
	private Transform[] spawnsPoints;
	/// <summary>
	/// True marks a free slot. Slot i is the child named "Spawn i".
	/// </summary>
	private bool[] spaces;
	private Transform myTransform;
	private float elapsedTime;
	private IngredientType[] meats;
	private IngredientType[] sauses;
	public AudioClip orderNewSnd;
	public AudioClip orderWetNewSnd;
	public AudioClip[] orderCompleteSnds;
	public AudioClip orderFailSnd;
	private CountOrder countOrder;
	
	/// <summary>
	/// Set from the level's unlocked item. It is forced onto the first taco line generated after
	/// Start, then reset to Tortilla so it is used once.
	/// </summary>
	private IngredientType firstIngredient;

	#region TimeAttack modifications
	public float timeSinceLastTaco = 0;
	public int currentCombo = 0;
	#endregion
	
	/// <summary>
	/// Counts occupied slots, which are the entries in spaces that are false.
	/// </summary>
	public int CurrentVisibleOrders 
	{
		get {
			int count = 0;
			foreach(bool space in spaces) {
				if(!space) {
					count++;
				}
			}
			return count;
		}
	}
	
	/// <summary>
	/// Every child must be named "Spawn 0", "Spawn 1" and so on, or its slot gets a null transform.
	/// All slots start free.
	/// </summary>
	void Awake () {
		
		spawnsPoints = new Transform[transform.childCount];
		spaces = new bool[transform.childCount];
		
		for(int i = 0; i < transform.childCount; i++) {
			spaces[i] = true;
			spawnsPoints[i] = transform.Find("Spawn " + i);
		}
	}
	
	/// <summary>
	/// Yields once, then snapshots the available meats and sauces. Later changes to the
	/// availability arrays do not affect generated orders.
	/// </summary>
	IEnumerator Start () {
		yield return 2;
		meats  = GetAvailableMeats();
		sauses = GetAvailableSauces();
		countOrder = GameObject.Find("GameHUD/order").GetComponent(typeof(CountOrder)) as CountOrder;
		
		timeSinceLastTaco = GameManager.current.maxTimeForCombo;

		if (GameManager.current.mode == GameMode.TimeAttack) {
			switch(GameSettings.CurrentTimeAttackLevel) {
				case 1:
					ordersToCreate = 10;
					break;
				case 2:
					ordersToCreate = 50;
					break;
                case 3:
                    ordersToCreate = 100;
                    break;
			}
		}
		if (GameManager.current.mode != GameMode.Tutorial) {
			countOrder.InitializeScore(ordersToCreate, ordersToWin);
		}
		
		UnlockViewer uv = GameManager.current.
								GetComponent(typeof(UnlockViewer)) as UnlockViewer;
		
		// A name that matches no ingredient yields Tortilla, which none of the placement checks
		// accept.
		if(uv)
		{
			string ingreName = uv.ItemUnlockedInCurrentLevel;
			firstIngredient = Ingredient.
								GetIngredientWithName(ingreName);
		}
	}
	
	/// <summary>
	/// When the combo timer passes maxTimeForCombo it is reduced by that amount, not zeroed, and
	/// the combo resets. For example, a max of 3 and a timer of 3.02 leaves 0.02.
	/// </summary>
	void Update () {
		timeSinceLastTaco += Time.deltaTime;
		if(timeSinceLastTaco > GameManager.current.maxTimeForCombo) {
			timeSinceLastTaco -= GameManager.current.maxTimeForCombo;
			currentCombo = 0;
		}
		
		if(orderCount >= ordersToCreate && ordersToCreate != -1 ) {
			return;
		}
		
		int index = FindSpace();
		
		// Spawn time only accumulates while a slot is free, and any excess over spawnDelay carries
		// into the next interval.
		if(index > -1) {
			elapsedTime += Time.deltaTime;
			
			if(elapsedTime >= spawnDelay) {
				elapsedTime -= spawnDelay;
				AddOrder(index);
			} else {
				if(CurrentVisibleOrders == 0 && GameManager.current.state == GameState.Playing) {
					elapsedTime = 0;
					AddOrder(index);
				}
			}
		}
	}
	
	/// <summary>
	/// An accepted taco extends the streak while the timer is within the window, and a rejected
	/// taco clears both the streak and the timer.
	/// </summary>
	public void UpdateCombo(bool tacoStatus) {
		if(tacoStatus) {
			if(timeSinceLastTaco <= GameManager.current.maxTimeForCombo) {
				currentCombo++;
				timeSinceLastTaco = 0;
				
				SendAchievment(currentCombo);
			}
		} else {
			timeSinceLastTaco = 0;
			currentCombo = 0;
		}
	}
	
	/// <summary>
	/// Fires only when the streak equals 5, 10 or 30 exactly, so each achievement is sent as the
	/// count passes that value.
	/// </summary>
	private void SendAchievment(int currCombo)
	{
		if(currCombo == 5)
		{
			PlayGameServices.unlockAchievement("ACHIEVEMENT_ID_COMBO_5", true);
		}
		else if(currCombo == 10)
		{
			PlayGameServices.unlockAchievement("ACHIEVEMENT_ID_COMBO_10", true);
		}
		else if(currCombo == 30)
		{
			PlayGameServices.unlockAchievement("ACHIEVEMENT_ID_COMBO_30", true);
		}
	}
	
	
	/// <summary>
	/// orderCount is incremented first, so IsAWetNote sees 1-based order numbers.
	/// </summary>
	void AddOrder (int spaceIndex) {
		orderCount++;
		Order order;
		
		// The wet prefab is used only when it is assigned and this order number was drawn as wet.
		if(prefabSummerOnly != null && IsAWetNote(orderCount))
		{
			order = Instantiate(prefabSummerOnly, spawnsPoints[spaceIndex].position, Quaternion.identity) as Order;
			order.isWetNote = true;
		}
		else
		{
			order = Instantiate(prefab, spawnsPoints[spaceIndex].position, Quaternion.identity) as Order;
		}
		

		order.transform.parent = spawnsPoints[spaceIndex];
		spaces[spaceIndex] = false;
		SetupOrder(order);
		
		order.manager = this;
		order.index = spaceIndex;
		order.color = GetNextColor();
		
		(order.GetComponentInChildren(typeof(Sprite_TM)) as Sprite_TM).tint = order.color;
		
		// A life of -1 is given to tutorial Clasico and Time Attack orders. Tutorial mode has no
		// case here, so it keeps the instance's own value.
		switch (GameManager.current.mode) {
			case GameMode.CareerClasico:
				if (GameSettings.IsTutorial) {
					order.life = -1f;
				} else {
					order.life = orderLife;
				}
				break;
			case GameMode.CareerSeptiembre:
			case GameMode.CareerSummer:
			case GameMode.CareerZombie:
				order.life = orderLife;
				break;
			case GameMode.TimeAttack:
				order.life = -1f;
				break;
			case GameMode.Arcade:
				// Arcade adds timePerTaco for each unit of CurrentTotalTacos. With orderLife 20, a
				// value of 3 and the default 5, the life is 35.
				order.life = orderLife + (order.CurrentTotalTacos * timePerTaco);
				break;
		}
		
		if(!order.isWetNote)
		{
			if(orderNewSnd != null && GameSettings.IsSoundFX) 
			{
				AudioSource.PlayClipAtPoint(orderNewSnd, Camera.main.transform.position, 0.4f);
			}
		}
		else
		{
			if(orderWetNewSnd != null && GameSettings.IsSoundFX) {
				AudioSource.PlayClipAtPoint(orderWetNewSnd, Camera.main.transform.position, 0.4f);
			}
		}
		
		order.OrderTouched += OrderHasBeedTouched;
		order.TacoRejectedEvt += TacoRejected;
		order.TacoAcceptedEvt += TacoAccepted;
		
		if(OrderCreated != null) {
			OrderCreated();
		}
	}
	
	public void RemoveOrder (int spaceIndex) {
		spaces[spaceIndex] = true;
	}
	
	/// <summary>
	/// Once the last order has been created, any outcome wins in Time Attack, while other modes
	/// require every created order to be resolved.
	/// </summary>
	public void OrderSucceed (int index) {
		RemoveOrder(index);
		ordersFine++;
		
		countOrder.ChangeScore(ordersFine, ordersToCreate);
		if (orderCount == ordersToCreate) {
			if (GameManager.current.mode == GameMode.TimeAttack) {
				GameManager.current.state = GameState.Win;
			}
			else {
				CheckStateChange();
			}
		}
		if(GameSettings.IsSoundFX && orderCompleteSnds.Length > 0) {
			AudioSource.PlayClipAtPoint(orderCompleteSnds[Random.Range(0, orderCompleteSnds.Length)],
										Camera.main.transform.position);
		}
	}
	
	public void OrderFail (int index) {
		RemoveOrder(index);
		ordersLost++;
		
		if (orderCount == ordersToCreate) {
			if (GameManager.current.mode == GameMode.TimeAttack) {
				GameManager.current.state = GameState.Win;
			}
			else {
				CheckStateChange();	
			}
		}
		
		// In the tutorial, a single failure ends the game.
		if (GameManager.current.mode == GameMode.Tutorial) {
			GameManager.current.state = GameState.GameOver;
		}
		
		if(orderFailSnd != null && GameSettings.IsSoundFX) {
			AudioSource.PlayClipAtPoint(orderFailSnd, Camera.main.transform.position);
		}
	}
	
	
	/// <summary>
	/// Decides only when every created order is resolved. With 10 orders and 6 to win, 6 fine and 4
	/// lost wins, while 5 and 5 is game over.
	/// </summary>
	void CheckStateChange() {
		if (ordersLost + ordersFine == ordersToCreate) {
			if (ordersFine >= ordersToWin) {
				GameManager.current.state = GameState.Win;
			}
			else {
				GameManager.current.state = GameState.GameOver;
			}
		}
	}
	
	/// <summary>
	/// Returns the lowest free slot, or -1 when all slots are taken.
	/// </summary>
	int FindSpace () {
		for(int i = 0; i < spaces.Length; i++) {
			if(spaces[i]) {
				return i;
			}
		}
		return -1;
	}
	
	Color GetNextColor () {
		colorIndex++;
		
		if(colorIndex == colors.Length) {
			colorIndex = 0;
		}
			
		return colors[colorIndex];
	}
	
	public void SetupOrder (Order order) {
		// Reseeds Unity's generator for each order, mixing the clock ticks with the order's hash
		// code.
		Random.seed = (int)System.DateTime.Now.Ticks + order.GetHashCode();
		switch (GameManager.current.mode) {
			case GameMode.CareerClasico:
			case GameMode.CareerSeptiembre:
			case GameMode.CareerSummer:
			case GameMode.CareerZombie:
				SetupUsingSettings(order);
                break;
			case GameMode.TimeAttack:
				SetupOrderTimeAttack(order);
				break;
			case GameMode.Arcade:
				// Sends UpdateModules to this object's components before the settings are read,
				// without requiring a receiver.
				SendMessage("UpdateModules", SendMessageOptions.DontRequireReceiver);
				SetupUsingSettings(order);
				break;
		}
	}
	
	/// <summary>
	/// Builds one line of a single taco with a random meat. Chile and onion are each included when
	/// a 0–99 roll is 50 or more.
	/// </summary>
	public void SetupOrderTimeAttack(Order order) {
		OrderTaco taco = new OrderTaco ();
		order.tacos = new OrderTaco[1];
		order.tacos[0] = taco;

		taco.quantity = 1;
		taco.meat = meats[Random.Range(0, meats.Length)];
		
		taco.hasChile = Random.Range(0, 100) >= 50 ? true : false;
		if (taco.hasChile) {
			taco.chile = sauses[Random.Range(0, sauses.Length)];
		}
		
		taco.hasVegetable = Random.Range(0, 100) >= 50 ? true : false;
	}
	
	/// <summary>
	/// Builds lines with distinct meats. It first draws the taco total and the extras cap, then
	/// splits the total across lines.
	/// </summary>
	void SetupUsingSettings (Order order) {
		int tacosCount = GetRandomNumberFromConfigArray(numberTacos) + 1 + additianalTacos;
		int ingredientsCount = GetRandomNumberFromConfigArray(numberIngredients);
		ArrayList meats = new ArrayList(this.meats);
		int currentMeats = meats.Count;
		List<OrderTaco> tacos = new List<OrderTaco>();
		
		#region  CassPribateTest
		//Lo primero que checa es saber si hay sybefen para esta orden!

		OrderTaco chivaTaco = new OrderTaco();
		// The soda line is decided first, because it may remove a meat from the pool.
		if(GameManager.current.mode == GameMode.CareerClasico) {
			
			int aparicionChivaTmp = Random.Range(1,100);
			
			if(aparicionChivaTmp <= aparicionSybeFen) {
				
				//Si lo es habrá de quitar de la lista el tipo de carne disponible
				
				if(meats.Count >= 4) {
					// With four or more meats, one random meat is removed, so the taco lines use
					// one fewer meat.
					IngredientType tmpIng = (IngredientType) meats[Random.Range(0,meats.Count)] ;
					
					meats.Remove(tmpIng);
					currentMeats--;
				}
				
				int numSybeFen = Random.Range(1,maximoSybeFen);
				
				//ya que sé que va a haber!
				chivaTaco.quantity = numSybeFen;
				
				chivaTaco.meat = IngredientType.SybeFen;
			}
		}
		//Fin de sybefen, los tacos pertinentes se envian mediante la orden!
		#endregion
		while (tacosCount > 0) {
			// Sets the minimum share so the remaining meats can cover the rest of the tacos. For
			// example, 5 tacos over 4 meats gives ceil(1.25) = 2, and the draw is 2 to 5. With one
			// meat left the draw must take all the remaining tacos, so the loop ends.
			float sobrante = (float)tacosCount/(float)currentMeats;
			if (sobrante > 0) {
				sobrante -= 0.00001f;
			}
			int desde = Mathf.CeilToInt(sobrante);
			currentMeats--;
			int numTacos = Random.Range(desde, tacosCount+1);
			tacosCount -= numTacos;
					
			OrderTaco taco = new OrderTaco();
			taco.quantity = numTacos;
			
			// The unlocked meat goes on the first line, and the reset keeps it from being forced
			// again.
			if(Ingredient.IsMeat(firstIngredient))
			{
				taco.meat = firstIngredient;
				firstIngredient = IngredientType.Tortilla;
			}
			else
			{
				taco.meat = (IngredientType)meats[Random.Range(0, meats.Count)];
			}
			
			
			// Removing the used meat keeps each line's meat distinct.
			meats.Remove(taco.meat);
			
			// A result of 0 adds nothing. A result of 1 adds onion or chile with even odds, and
			// chile when onion is unavailable. A result of 2 adds both where available.
			int ingredient = Random.Range(0, ingredientsCount+1);
			
			if (ingredient == 1) {
				int decision = Random.Range(0,100);
				
				if(decision < 50 && onionAvailable)
				{
					taco.hasVegetable = true;
				}
				else if (sauses.Length > 0)
				{
					taco.chile = sauses[Random.Range(0, sauses.Length)];
					taco.hasChile = true;
				}
			}
			else if (ingredient == 2) {
				taco.hasVegetable = onionAvailable;
				if (sauses.Length > 0) {
					taco.chile = sauses[Random.Range(0, sauses.Length)];
					taco.hasChile = true;
				}
			}
			
			// An unlocked sauce or Verdura overrides the random extras on the first line built.
			if(Ingredient.IsSause(firstIngredient))
			{
				taco.chile = firstIngredient;
				taco.hasChile = true;
				firstIngredient = IngredientType.Tortilla;
			}
			else if(firstIngredient == IngredientType.Verdura)
			{
				taco.hasVegetable = true;
				firstIngredient = IngredientType.Tortilla;
			}
			
			tacos.Add (taco);
		}
		// The soda line, when drawn, is appended after the taco lines.
		if(chivaTaco.quantity > 0)
		{
			tacos.Add(chivaTaco);
		}
		order.tacos = tacos.ToArray();
		
	}
	
	/// <summary>
	/// Converts the flags to enum values. For example, {true, false, true, true} yields meats 1, 3
	/// and 4.
	/// </summary>
	IngredientType[] GetAvailableMeats () {
		ArrayList meats = new ArrayList();
		for(int i = 0; i < availableMeat.Length; i++) {
			if(availableMeat[i]) {
				meats.Add((IngredientType)i + 1);
			}
		}
		return (IngredientType[])meats.ToArray(typeof(IngredientType));
	}
	
	IngredientType[] GetAvailableSauces () {
		ArrayList sauses = new ArrayList();
		if(availableSauce[0]) {
			sauses.Add(IngredientType.ChileVerde);
		}
		if(availableSauce[1]) {
			sauses.Add(IngredientType.ChileRojo);
		}
		return (IngredientType[])sauses.ToArray(typeof(IngredientType));
	}
	
	/// <summary>
	/// Each non-zero weight is given a start equal to the sum of the weights before it, and zero
	/// weights are skipped. The last entry whose start is at or below a 0–99 roll wins. Weights 50,
	/// 25, 25 give starts 0, 50, 75, so a roll of 80 returns 2.
	/// </summary>
	int GetRandomNumberFromConfigArray (int[] configArray) {
		int index = 0;
		
		int total = 0;
		int[] parsedConfig = new int[configArray.Length];
		for(int i = 0; i < configArray.Length; i++) {
			if(configArray[i] == 0) {
				parsedConfig[i] = -1;
			}
			else {
				parsedConfig[i] = total;
				total += configArray[i];
			}
		}			
		
		int rValue = Random.Range(0, 100);
		
			for(int i = 0; i < configArray.Length; i++) {
			if(rValue >= parsedConfig[i] && parsedConfig[i] != -1) {
				index = i;
			}
		}
		
		return index;
	}
	
	/// <summary>
	/// Maps enum values 1 to 4 to availableMeat, 5 to the onion and 6 and 7 to the two sauces. Any
	/// other value counts as available.
	/// </summary>
	public bool IsIngredientAvaialble(IngredientType ingredient) {
		int ingredientIndex = (int)ingredient;
		if(ingredientIndex == 5) {
			return onionAvailable;
		}
		else if(ingredientIndex > 0 && ingredientIndex < 5) {
			return availableMeat[ingredientIndex - 1];
		}
		else if(ingredientIndex == 6) {
			return availableSauce[0];
		}
		else if(ingredientIndex == 7) {
			return availableSauce[1];
		}
		else {
			return true;
		}
	}
	
	void OrderHasBeedTouched () {
		if(OrderTouched != null) {
			OrderTouched();
		}
	}
	
	void TacoAccepted () {
		if(TacoAcceptedEvt != null) {
			TacoAcceptedEvt();
		}
	}
	
	void TacoRejected () {
		if(TacoRejectedEvt != null) {
			TacoRejectedEvt();
		}
	}
	
	/// <summary>
	/// Marks a share of the order numbers as wet notes. 25 percent of 10 rounds up to 3 distinct
	/// numbers from 1 to 10, and the count must fit within the numbers not already listed.
	/// </summary>
	public void FillWetNotesIndex(float percentageVal, float totalNotes)
	{
		int porcentajeNotes = Mathf.CeilToInt(percentageVal/100f*totalNotes);
		
		for(int i = 0; i < porcentajeNotes; i++)
		{
			bool isNew = false; 
			
			// The loop repeats until a new index is added.
			while(!isNew)
			{
				isNew = true;
				// Draws from 1 to totalNotes, as AddOrder counts orders from 1. Entries already in the
				// list, including ones from earlier calls, count as taken.
				int indexRndNote = Random.Range(1,(int)totalNotes + 1);
				
				foreach(int a in wetNotesIndexList)
				{
					if(a == indexRndNote)
					{
						isNew = false; //IF THE ARRAY CONTAINS THE RND NUMBER ALREADY ASIGNED,
						//THEN RND ANOTHER NUMBER PLEASE!
					}
				}
				
				if(isNew)
				{
					wetNotesIndexList.Add(indexRndNote);
				}
			}
		}
		
		for(int i = 0; i < wetNotesIndexList.Count; i++)
		{
			Debug.Log("Index " + i + " : " + wetNotesIndexList[i]);
		}
	}
	
	/// <summary>
	/// Scans the whole list and returns true if any entry equals noteNum.
	/// </summary>
	public bool IsAWetNote(int noteNum)
	{
		bool retVal = false;
		
		for(int i = 0; i < wetNotesIndexList.Count; i++)
		{
			if(wetNotesIndexList[i] == noteNum)
			{
				retVal = true;
			}
		}
		
		return retVal;
	}
}
