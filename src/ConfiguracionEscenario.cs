/*
 * Reads a level-definition text asset named by nameText2 when the scene starts, and pushes its
 * values into the order, zombie-hand and crab managers. Start picks the parser by game mode:
 * career modes read the one line chosen by the current career level, Arcade reads per-module
 * lines, and TimeAttack reads nothing. Each line is a slash-separated record. Its first fields are
 * shared by the career modes and its trailing fields differ by mode. Parenthesised fields are
 * comma lists copied into arrays the managers already hold, so those arrays' lengths decide how
 * many values are read.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System.Text;
using System;
using System.Globalization;

public class ConfiguracionEscenario : MonoBehaviour {

	public OrderManager orderManager;
	public HandZombieManager handZombieManager;
	public CrabManager crabMgr;
	
	private string tacos;
	private string carnes;
	private string salsas;
	private string ingredientes;
	
	public string nameText2;
	
    /// <summary>
    /// Trimmed, non-empty lines of the asset in file order. Career level N reads index N-1, and
    /// Arcade reads module lines from index 0 and per-level lines from index 3.
    /// </summary>
    private ArrayList stringArray = new ArrayList();
		
	
	// Use this for initialization
	void Start () {
		switch(GameManager.current.mode)
		{
		case GameMode.CareerClasico:
		case GameMode.CareerSeptiembre:
		case GameMode.CareerSummer:
		case GameMode.CareerZombie:
			GetTextCareer();
			break;
		case GameMode.TimeAttack:
			break;
		case GameMode.Arcade:
			GetTextArcade();
			break;
		}
	}
	
	private void GetTextCareer()
    {
		
       //Load Text Asset
       string fileContent = Encoding.UTF7.GetString( ( (TextAsset) Resources.Load( nameText2 ) ).bytes );	
			
			StringReader reader = new StringReader(fileContent);
			
		
		
		// Peek returns -1 only at the end of the text, so the last line is read too. Blank lines
		// are dropped so they cannot shift the level indices.
		while(reader.Peek () >= 0)
		{    
            string item = reader.ReadLine().Trim();
            //add not empty lines
			if(item!=string.Empty)
			{
            stringArray.Add(item);
			}
		}
		
		string palabras;
		
		// Career levels in GameSettings start at 1, hence the -1. For example, level 3 of the
		// classic career uses the third non-empty line.
		switch(GameManager.current.mode)
		{
		case GameMode.CareerClasico:
			palabras=(string)this.stringArray[GameSettings.CurrentCareerLevel-1];
			break;
		case GameMode.CareerSeptiembre:
			palabras=(string)this.stringArray[GameSettings.CurrentCareerSeptiembreLevel-1];
			break;
		case GameMode.CareerZombie:
			palabras=(string)this.stringArray[GameSettings.CurrentCareerZombieLevel-1];
			break;
		case GameMode.CareerSummer:
			palabras=(string)this.stringArray[GameSettings.CurrentCareerSummerLevel-1];
			break;
		default:
			palabras=string.Empty;
			break;
		}
			
		// Fields 0-3 are orders to create, orders to win, spawn delay and order life. Fields 4-7
		// are the taco, meat, sauce and ingredient lists, and field 8 is the onion flag, where
		// only 1 means on. Floats use the invariant culture, so a dot is the decimal separator on
		// any device locale.
		string[] palabraSeparada = palabras.Split('/');
		
		orderManager.ordersToCreate = int.Parse(palabraSeparada[0]);
		orderManager.ordersToWin = int.Parse(palabraSeparada[1]);
		orderManager.spawnDelay = float.Parse(palabraSeparada[2], CultureInfo.InvariantCulture);
		orderManager.orderLife = float.Parse(palabraSeparada[3], CultureInfo.InvariantCulture);
		//aqui cambiamos el valor de la cebolla a 0 o 1
		orderManager.onionAvailable = int.Parse(palabraSeparada[8]) == 1;
		//CHIVA A LA COLA
		if(GameManager.current.mode == GameMode.CareerClasico)
		{
			// Classic lines carry two extra integer fields, 9 and 10.
			orderManager.aparicionSybeFen=int.Parse(palabraSeparada[9]);
			orderManager.maximoSybeFen=int.Parse(palabraSeparada[10]);
		}
		
		if(GameManager.current.mode == GameMode.CareerZombie)
		{
			// Zombie lines read field 10 first. A value of 0 destroys the hand manager's object
			// and leaves fields 9 and 11-13 unread. Field 14 names the music track either way.
			handZombieManager.timeMin = float.Parse(palabraSeparada[10], CultureInfo.InvariantCulture);
			if(handZombieManager.timeMin == 0)
			Destroy(handZombieManager.gameObject);
			else
			{
			handZombieManager.percentAppearHand2 = int.Parse(palabraSeparada[9]);
			handZombieManager.timeMax = float.Parse(palabraSeparada[11], CultureInfo.InvariantCulture);
			handZombieManager.waitTimeHand = float.Parse(palabraSeparada[12], CultureInfo.InvariantCulture);
			handZombieManager.velocityTimeHand = float.Parse(palabraSeparada[13], CultureInfo.InvariantCulture);
			}
			
			//Ponemos la musica
			this.InGameAudioChange(palabraSeparada[14].Trim());
		}
		
		if(GameManager.current.mode == GameMode.CareerSummer)
		{
			// Summer lines pass field 9 together with the already-set ordersToCreate to
			// FillWetNotesIndex. Fields 10-14 configure the crabs, and field 15 names the music
			// track.
			orderManager.FillWetNotesIndex(float.Parse(palabraSeparada[9], CultureInfo.InvariantCulture), orderManager.ordersToCreate);
			
			crabMgr.doubleTapCrabProbability = float.Parse(palabraSeparada[10], CultureInfo.InvariantCulture);
			crabMgr.minTimeRespawn = float.Parse(palabraSeparada[11], CultureInfo.InvariantCulture);
			crabMgr.maxTimeRespawn = float.Parse(palabraSeparada[12], CultureInfo.InvariantCulture);
			crabMgr.timeToWaitBeforeJump = float.Parse(palabraSeparada[13], CultureInfo.InvariantCulture);
			crabMgr.jumpTime = float.Parse(palabraSeparada[14], CultureInfo.InvariantCulture);
			
			//Ponemos la musica
			this.InGameAudioChange(palabraSeparada[15].Trim());
		}
		
		//quitamos los parentesis y pasamos la cadena a int[]
		tacos = palabraSeparada[4].Trim(new char[] {'('}).Trim(new char[] {')'}).Replace(" ", string.Empty);
		// Trim strips a leading '(' and a trailing ')', and every space is removed. For example,
		// "(1, 0, 1)" becomes "1,0,1" before it is split.
		carnes = palabraSeparada[5].Trim(new char[] {'('}).Trim(new char[] {')'}).Replace(" ", string.Empty);
		salsas = palabraSeparada[6].Trim(new char[] {'('}).Trim(new char[] {')'}).Replace(" ", string.Empty);
		ingredientes = palabraSeparada[7].Trim(new char[] {'('}).Trim(new char[] {')'}).Replace(" ", string.Empty);
		
		this.ConstruyeReglasInt(tacos, ref orderManager.numberTacos);
		this.ConstruyeReglasBool(carnes, ref orderManager.availableMeat);
		this.ConstruyeReglasBool(salsas, ref orderManager.availableSauce);
		this.ConstruyeReglasInt(ingredientes, ref orderManager.numberIngredients);
	}
	
	/// <summary>
	/// Each module gets one line from the first block, laid out as "min-max/(tacos)/(ingredients)".
	/// It then gets one line from a second block that starts at the fourth non-empty line and is
	/// laid out as "uses/orders/tacos" per level.
	/// </summary>
	private void GetTextArcade()
	{
		//Load Text Asset
       string fileContent = Encoding.UTF7.GetString( ( (TextAsset) Resources.Load( nameText2 ) ).bytes );	
			
			StringReader reader = new StringReader(fileContent);
			
		
		
		while(reader.Peek () >= 0)
		{    
            string item = reader.ReadLine().Trim();
            //add not empty lines
			if(item!=string.Empty)
			{
            stringArray.Add(item);
			}
		}
		
		// An ArcadeOrderSettings object must exist in the scene, and its modules array sets how
		// many lines each block consumes.
		ArcadeOrderSettings arcadeControl = (ArcadeOrderSettings)FindObjectOfType(typeof(ArcadeOrderSettings));
		for(int i=0; i<arcadeControl.modules.Length;i++)
		{
			OrderModule module = arcadeControl.modules[i];
			string palabras=(string)this.stringArray[i];
			
			string[] palabraSeparada = palabras.Split('/');
			// For example, a range of "3-6" gives minOrders 3 and maxOrders 6.
			string[] rangoOrdenes = palabraSeparada[0].Split('-');
			
			module.minOrders = int.Parse(rangoOrdenes[0]); 
			module.maxOrders = int.Parse(rangoOrdenes[1]);
			
			tacos = palabraSeparada[1].Trim(new char[] {'('}).Trim(new char[] {')'}).Replace(" ", string.Empty);
			ingredientes = palabraSeparada[2].Trim(new char[] {'('}).Trim(new char[] {')'}).Replace(" ", string.Empty);
			
			this.ConstruyeReglasInt(tacos, ref module.numberTacos);
			this.ConstruyeReglasInt(ingredientes, ref module.numberIngredients);
		}
		
		for(int i=0; i<arcadeControl.modules.Length;i++)
		{
			OrderModule module = arcadeControl.modules[i];
			string palabras=(string)this.stringArray[3+i];
			
			string[] palabraSeparada = palabras.Split('/');
			
			module.usesPerLevel = int.Parse(palabraSeparada[0]); 
			module.ordersPerLevel = int.Parse(palabraSeparada[1]); 
			module.tacosPerLevel = int.Parse(palabraSeparada[2]);
		}
	}
	
	/// <summary>
	/// Fills the caller's existing array in place. The array's length, not the list's length,
	/// decides how many entries are parsed, so extra entries are ignored and too few raise an index
	/// error. For example, "2,3" into a two-element array gives {2,3}.
	/// </summary>
	private void ConstruyeReglasInt(string cadena, ref int[] numeros)
	{
		string[] palabras = cadena.Split(',');
		
		for(int i=0; i<numeros.Length; i++)
		{
			numeros[i] = int.Parse(palabras[i].Trim());
		}
	}
	
	private void ConstruyeReglasBool(string cadena, ref bool[] flags)
	{
		string[] palabras = cadena.Split(',');
		
		for(int i=0; i<flags.Length; i++)
		{
			// Only the integer 1 becomes true, and any other integer becomes false.
			flags[i] = int.Parse(palabras[i].Trim())==1;
		}
	}
	
	/// <summary>
	/// Appends the track text to a fixed clip path for Zombie or Summer mode, for example "2" to
	/// get a name ending in "ingame02". It sets that clip on the main camera and sends it
	/// ActivateSound. Other modes change nothing.
	/// </summary>
	private void InGameAudioChange(string cancion)
	{
		if(GameManager.current.mode == GameMode.CareerZombie)
		{
			Camera.main.audio.clip = (AudioClip)Resources.Load("audio/zombie ambient/snd_tacozombie_music_ingame0"+cancion);
			Camera.main.SendMessage("ActivateSound");
		}
		
		if(GameManager.current.mode == GameMode.CareerSummer)
		{
			Camera.main.audio.clip = (AudioClip)Resources.Load("audio/Summer Music/snd_mus_tacosummer_ingame0"+cancion);
			Camera.main.SendMessage("ActivateSound");
		}
	}
}
