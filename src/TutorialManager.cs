/*
 * Runs a scripted tutorial by spawning and dismissing message prefabs stored by name in a
 * hashtable. The first steps advance on Fire1 presses through a state counter, and only while the
 * started flag is true; ActivateUpdate sets that flag after a half-second Invoke. Later steps
 * advance through events: each handler unsubscribes itself and subscribes the next. The chain runs
 * from order creation to order touch, viewer touch, ingredients on the TacoMakers and taco
 * acceptance, which re-enables clicks for the last step. Message texts are read once in Awake.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TutorialManager : MonoBehaviour
{
	/// <summary>
	/// Set in Awake to the last instance that awoke.
	/// </summary>
	public static TutorialManager current;
	public string tutorialAssetsPath = "Tutorial/";
	
	private Hashtable table = new Hashtable();
	
	bool started = false;
	/// <summary>
	/// Fire1 step counter: 0 dismisses the first message, 1 starts the game, 2 dismisses the
	/// objective. From 3 on, presses do nothing.
	/// </summary>
	int state = 0;
	/// <summary>
	/// 0 means waiting for a tortilla and 1 means waiting for a meat, so meat only counts after a
	/// tortilla.
	/// </summary>
	int ingredientState = 0;
	
	/// <summary>
	/// Gathered once in Awake; both the subscribe and the unsubscribe loops walk this same array.
	/// </summary>
	private UnityEngine.Object[] makers;
	
	private string msgText1;
	private string msgText2;
	private string msgText3;
	private string msgText4;
	private string msgText5;
	private string msgText6;
	private string msgText7;
	private string msgText8;
	private string msgText9;
	private string msgText10;
	private string msgText11;
	
	/// <summary>
	/// An unknown name gives null, because a missing Hashtable key returns null. Dismiss relies on
	/// this.
	/// </summary>
	public TutorialMessage this[ string name] 
	{ 
		get { return (TutorialMessage)table[name]; }
	}	
	
	void Awake()
	{
		
		InicializarTextos();
		
		current = this;
		table = new Hashtable();
		
		makers = FindObjectsOfType(typeof(TacoMaker));
	}
	
	void Update()
	{
		if(!started)
			return;		
		
		if(Input.GetButtonDown("Fire1"))
		{
			switch(state)
			{
				case 0:                       
					Dismiss("first");
					CreateMessage("second", "Msg big flecha", msgText2, Vector3.zero, Vector3.zero);
					state++;
					// Clicks are ignored until ActivateUpdate runs half a second later, so a quick
					// second press cannot dismiss the new message at once.
					started =  false;
					Invoke("ActivateUpdate", 0.5f);
					break;
		
				case 1:
					Dismiss("second");
					GameManager.current.state = GameState.Start;
					state++;
					// From here the flow waits on game events; Update stays off until TacoAccepted
					// re-enables it.
					GameManager.current.OrderManager.OrderCreated += OrderCreated;
					started =  false;
					break;
				
				case 2:
					state++;
					Dismiss("objective");
					started =  false;
					GameManager.current.GameStateChanged += GameStateChanged;
					break;
			}
		}
	}
	
	public void StartTutorial()
	{
		Invoke("ActivateUpdate", 0.5f);
		
		CreateMessage("first", "Msg big", msgText1, new Vector3(0, 0, -20), Vector3.zero);
	}
	
	/// <summary>
	/// Only forgets the names; spawned message objects stay in the scene.
	/// </summary>
	public void Clean()
	{
		table.Clear();
	}
	
	public void Dismiss( string name)
	{
		if(this[name] == null)
			return;
		
		this[name].Disappear();
		table.Remove(name);
	}
	
	public void CreateMessage( string name, string messageTypeName, string text, Vector3 position, Vector3 rotation)
	{
		// The path is the folder plus the type name, for example "Tutorial/" + "Msg big". The
		// prefab must carry a TutorialMessage.
		GameObject resource = Resources.Load(tutorialAssetsPath + messageTypeName) as GameObject;
		GameObject go = Instantiate(resource, position, Quaternion.Euler(rotation)) as GameObject;
		TutorialMessage tutMSG = go.GetComponent(typeof(TutorialMessage)) as TutorialMessage;
		// Assigned before the message's Start runs, which then copies it into the TextMesh.
		tutMSG.text = text;
		// Hashtable.Add throws on a name that is already live, so each name must be dismissed
		// before it is reused.
		table.Add(name, tutMSG);	
		
	}
	
	// Metodos llamados por lo ejecutado en el juego
	
	public void ActivateUpdate()
	{
		started = true;
	}
	
	void OrderCreated()
	{
		GameManager.current.OrderManager.OrderCreated -= OrderCreated;
		GameManager.current.OrderManager.OrderTouched += OrderTouched;
		GameManager.current.state = GameState.Tutorial;
		// Message "3" shows msgText4 and message "4" shows msgText3.
		CreateMessage("3", "3", msgText4, new Vector3(-7, -80, -20), Vector3.zero);
		CreateMessage("4", "4", msgText3, new Vector3(110, 65, -20), Vector3.zero);
	}
	
	void OrderTouched()
	{
		Dismiss("3");
		Dismiss("4");
		CreateMessage("5", "delgado", msgText5, new Vector3(-175, -47, -20), Vector3.zero);
		CreateMessage("6", "delgado", msgText6, new Vector3(170, -47, -20), Vector3.zero);
		GameManager.current.OrderManager.OrderTouched -= OrderTouched;
		// Looked up now and again in ViewerTouched to unsubscribe, so both lookups must find the
		// same viewer.
		OrderViewer viewer = FindObjectOfType(typeof(OrderViewer)) as OrderViewer;
		viewer.ViewerTouched += ViewerTouched;
	}
	
	void ViewerTouched()
	{
		OrderViewer viewer = FindObjectOfType(typeof(OrderViewer)) as OrderViewer;
		viewer.ViewerTouched -= ViewerTouched;
		Dismiss("5");
		Dismiss("6");
		GameManager.current.state = GameState.Playing;
		foreach(TacoMaker maker in makers)
		{		
			maker.IngredientReceived += IngredientReceived;
		}
		CreateMessage("drag tortilla", "delgado", msgText7, new Vector3(-175, -47, -20), Vector3.zero);
		CreateMessage("drag tortilla 2", "Drag tortilla", string.Empty, Vector3.zero, Vector3.zero);
	}
	
	void IngredientReceived(IngredientType type)
	{
		if(type == IngredientType.Tortilla)
		{
			// Further tortillas are ignored once the step has advanced.
			if(ingredientState == 0)
			{
				ingredientState++;
				Dismiss("drag tortilla");
				Dismiss("drag tortilla 2");
				CreateMessage("drag ingre", "delgado", msgText11, new Vector3(-370, -47, -20), Vector3.zero);
				CreateMessage("drag ingre 2", "Drag carne", string.Empty, Vector3.zero, Vector3.zero);
			}
		}
		else if(type == IngredientType.Bistec || type == IngredientType.Chorizo || type == IngredientType.Lengua || type == IngredientType.Pastor)
		{
			// Reached only after the tortilla step. It then unsubscribes from every maker, so
			// later ingredients are ignored.
			if(ingredientState == 1)
			{
				Dismiss("drag ingre");
				Dismiss("drag ingre 2");
				foreach(TacoMaker maker in makers)
				{
					
					maker.IngredientReceived -= IngredientReceived;
				}
				GameManager.current.OrderManager.TacoAcceptedEvt += TacoAccepted;
				CreateMessage("drag taco", "cuadrado", msgText8, new Vector3(100, 0, -20), Vector3.zero);
				CreateMessage("drag taco 2", "Taco to order", string.Empty, Vector3.zero, Vector3.zero);
			}
		}
	}
	
	void TacoAccepted()
	{
		GameManager.current.OrderManager.TacoAcceptedEvt -= TacoAccepted;
		Dismiss("drag taco");
		Dismiss("drag taco 2");
		CreateMessage("objective", "objective", msgText9, new Vector3(0, 0, -20), Vector3.zero);
		// Lets the next Fire1 press reach step 2, which dismisses the objective.
		Invoke("ActivateUpdate", 0.5f);
	}
	
	void GameStateChanged(GameState gameState)
	{
		// Any state other than Win is ignored.
		if(gameState == GameState.Win)
		{
			CreateMessage("final", "big letras chicas", msgText10, new Vector3(0, 0, -30), Vector3.zero);
		}
	}
	
	/// <summary>
	/// Runs in Awake, so LanguageManagerApp.current must already be set by then.
	/// </summary>
	void InicializarTextos()
	{
		// Keys "1tutMSG" through "11tutMSG" fill msgText1 through msgText11 in order.
		LanguageManagerApp.current.DummyInitialization();
		
		msgText1 = LanguageManagerApp.current.GetStringSpecific("1tutMSG");
		msgText2 = LanguageManagerApp.current.GetStringSpecific("2tutMSG");
		msgText3 = LanguageManagerApp.current.GetStringSpecific("3tutMSG");
		msgText4 = LanguageManagerApp.current.GetStringSpecific("4tutMSG");
		msgText5 = LanguageManagerApp.current.GetStringSpecific("5tutMSG");
		msgText6 = LanguageManagerApp.current.GetStringSpecific("6tutMSG");
		msgText7 = LanguageManagerApp.current.GetStringSpecific("7tutMSG");
		msgText8 = LanguageManagerApp.current.GetStringSpecific("8tutMSG");
		msgText9 = LanguageManagerApp.current.GetStringSpecific("9tutMSG");
		msgText10 = LanguageManagerApp.current.GetStringSpecific("10tutMSG");
		msgText11 = LanguageManagerApp.current.GetStringSpecific("11tutMSG");	

	}
}
