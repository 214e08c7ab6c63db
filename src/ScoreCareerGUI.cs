/*
 * Drives a career-mode results sign. On Awake it reads a text resource of per-level "total/needed"
 * pairs into three threshold arrays and looks up the child TextMesh and Renderer objects it writes
 * to. The public Active and Deactive methods then fill those displays from GameSettings values for
 * the mode chosen by modeGame, as a level preview, a win screen or a game-over screen. The win and
 * game-over paths also log a Flurry event, and the win path can unlock achievements through
 * PlayGameServices for some levels. GetText must run before any display method, because they index
 * its arrays by level minus one.
 */
using UnityEngine;
using System.Collections;
using System;
using System.IO;

using System.Collections.Generic;

public class ScoreCareerGUI : MonoBehaviour {

	/// <summary>
	/// Per-level total count, taken from the first field of each resource line and indexed by level
	/// minus one. All three arrays have the same length: the unlocked level count for the current
	/// mode.
	/// </summary>
	int[] totaltacos;
	/// <summary>
	/// Per-level needed count, taken from the second field of each resource line.
	/// </summary>
	int[] totalNeededtacos;
	/// <summary>
	/// Per-level middle threshold, lying between the needed and total counts and derived in
	/// GetText.
	/// </summary>
	int[] totalBetweenTacos;
	
	TextMesh orderLost;
	/// <summary>
	/// The three threshold labels, filled with needed, middle and total in that order. It stays
	/// null when there is no MedalPoints1 child, and DeactiveSign then skips it.
	/// </summary>
	TextMesh[] orderNeeded;
	TextMesh score;
	TextMesh levelNumber;
	Renderer medal;
	/// <summary>
	/// ActiveSign indexes this array directly by the stored medal value. ActiveSignWin indexes it
	/// by the Aux medal value minus one.
	/// </summary>
	public Material[] medalMaterials;
	
	/// <summary>
	/// Selects which GameSettings properties and which unlocked count each switch uses. A mode with
	/// no case leaves the threshold arrays null in GetText.
	/// </summary>
	public GameMode modeGame;
	/// <summary>
	/// Name of the TextAsset loaded from Resources in GetText.
	/// </summary>
	public string nameText;
	string levelText;
	public bool alreadyUnloked;

	/// <summary>
	/// Non-empty trimmed lines of the resource, in file order; entry i describes level i+1.
	/// </summary>
	ArrayList stringArray=new ArrayList();
	
		void Awake () {
			
			LanguageManagerApp.current.DummyInitialization();
			levelText = LanguageManagerApp.current.GetStringSpecific("Level");
			
			// Runs before the child lookups, so the threshold arrays exist by the time
			// DeactiveSign or any display method runs.
			GetText();
			
			if(transform.Find("ScoreNeededText"))
				orderLost = transform.Find("ScoreNeededText").GetComponent(typeof(TextMesh)) as TextMesh;
		
			// MoneyText is looked up without a check. If the child is missing, Find returns null
			// and the GetComponent call throws.
			score = transform.Find("MoneyText").GetComponent(typeof(TextMesh)) as TextMesh;
		
			if(transform.Find("Medal") != null)
				medal = transform.Find("Medal").GetComponent(typeof(Renderer)) as Renderer;
			
			// Only signs with a MedalPoints1 child get the threshold labels and are cleared at
			// start. MedalPoints2 and MedalPoints3 are looked up without a check.
			if(transform.Find("MedalPoints1") != null){
				orderNeeded = new TextMesh[3];
				orderNeeded[0] = transform.Find("MedalPoints1").GetComponent(typeof(TextMesh)) as TextMesh;
				orderNeeded[1] = transform.Find("MedalPoints2").GetComponent(typeof(TextMesh)) as TextMesh;
				orderNeeded[2] = transform.Find("MedalPoints3").GetComponent(typeof(TextMesh)) as TextMesh;
		
				if(transform.Find("LevelNumber"))
					levelNumber = transform.Find("LevelNumber").GetComponent(typeof(TextMesh)) as TextMesh;
		
				DeactiveSign();
			}
		}
	
	
	void GetText()
	{

		// The asset bytes are decoded as UTF-7. If Resources.Load finds no TextAsset by that name,
		// the cast yields null and reading bytes throws.
		string txt = System.Text.Encoding.UTF7.GetString((Resources.Load(nameText) as TextAsset).bytes);
		StringReader reader = new StringReader(txt);

		
		// Peek returns -1 at end of text, which ends the loop. Blank lines are dropped so they do
		// not shift level numbering.
		while(reader.Peek() > -1)
		{
			string line = reader.ReadLine().Trim();
			if(line != string.Empty)
			{
				stringArray.Add(line);
			}
		}
		
		switch(modeGame)
		{
		case GameMode.CareerClasico:
				// Only unlocked levels are parsed. The resource must have at least that many
				// non-empty lines, or indexing the ArrayList throws ArgumentOutOfRangeException.
				totaltacos= new int[GameSettings.GetUnlokedCarrerLevel()];
				 totalNeededtacos= new int[GameSettings.GetUnlokedCarrerLevel()];
				totalBetweenTacos= new int[GameSettings.GetUnlokedCarrerLevel()];
			for(int i = 0; i<GameSettings.GetUnlokedCarrerLevel(); i++)
			{
				string tacos = (string)stringArray[i];
				string[] splitedOrder = tacos.Split('/');
				// A line such as "10/5" gives total 10 and needed 5. int.Parse throws
				// FormatException on a non-numeric field.
				totaltacos[i] = int.Parse(splitedOrder[0]);
				totalNeededtacos[i] = int.Parse(splitedOrder[1]);
				// The subtraction and /2 are integer operations. For 10/5: (10-5)/2 = 2, Ceil and
				// FloorToInt keep 2, and adding 5 gives 7. For 11/5: 6/2 = 3, giving 8.
				totalBetweenTacos[i] = Mathf.FloorToInt( Mathf.Ceil((totaltacos[i]-totalNeededtacos[i])/2))+totalNeededtacos[i];
			}
			break;
		// Same parsing as the classic case, sized by this mode's unlocked count.
		case GameMode.CareerSeptiembre:
				totaltacos= new int[GameSettings.GetUnlokedCarrerSeptiembreLevel()];
				totalNeededtacos= new int[GameSettings.GetUnlokedCarrerSeptiembreLevel()];
				totalBetweenTacos= new int[GameSettings.GetUnlokedCarrerSeptiembreLevel()];
			for(int i = 0; i<GameSettings.GetUnlokedCarrerSeptiembreLevel(); i++)
			{
				string tacos = (string)stringArray[i];
				string[] splitedOrder = tacos.Split('/');
				totaltacos[i] = int.Parse(splitedOrder[0]);
				totalNeededtacos[i] = int.Parse(splitedOrder[1]);
				totalBetweenTacos[i] = Mathf.FloorToInt( Mathf.Ceil((totaltacos[i]-totalNeededtacos[i])/2))+totalNeededtacos[i];
			}
			break;
		case GameMode.CareerZombie:
				totaltacos= new int[GameSettings.GetUnlokedCarrerZombieLevel()];
				totalNeededtacos= new int[GameSettings.GetUnlokedCarrerZombieLevel()];
				totalBetweenTacos= new int[GameSettings.GetUnlokedCarrerZombieLevel()];
			for(int i = 0; i<GameSettings.GetUnlokedCarrerZombieLevel(); i++)
			{
				string tacos = (string)stringArray[i];
				string[] splitedOrder = tacos.Split('/');
				totaltacos[i] = int.Parse(splitedOrder[0]);
				totalNeededtacos[i] = int.Parse(splitedOrder[1]);
				totalBetweenTacos[i] = Mathf.FloorToInt( Mathf.Ceil((totaltacos[i]-totalNeededtacos[i])/2))+totalNeededtacos[i];
			}
			break;

		case GameMode.CareerSummer:
				totaltacos= new int[GameSettings.GetUnlokedCarrerSummerLevel()];
				totalNeededtacos= new int[GameSettings.GetUnlokedCarrerSummerLevel()];
				totalBetweenTacos= new int[GameSettings.GetUnlokedCarrerSummerLevel()];
			for(int i = 0; i<GameSettings.GetUnlokedCarrerSummerLevel(); i++)
			{
				string tacos = (string)stringArray[i];
				string[] splitedOrder = tacos.Split('/');
				totaltacos[i] = int.Parse(splitedOrder[0]);
				totalNeededtacos[i] = int.Parse(splitedOrder[1]);
				totalBetweenTacos[i] = Mathf.FloorToInt( Mathf.Ceil((totaltacos[i]-totalNeededtacos[i])/2))+totalNeededtacos[i];
			}
			break;
		}
	}
		
	/// <summary>
	/// Shows the preview for a 1-based level number: the stored score, order count and medal for
	/// the mode, then the three thresholds for that level.
	/// </summary>
	public void ActiveSign(int levelSelected)
	{
		switch(modeGame)
		{
		case GameMode.CareerClasico:
				// Writes the selected level into the same GameSettings property that ActiveSignWin
				// and ActiveSignGameOver read for this mode.
				GameSettings.CurrentCareerLevel = levelSelected;
				score.text = GameSettings.ScoreCareer+"";
				orderLost.text = GameSettings.OrderCareer+"";
				medal.enabled = true;
				// The stored medal value is used as the material index as is, with no minus one.
				medal.material = medalMaterials[GameSettings.MedalCareer];
			break;
		case GameMode.CareerSeptiembre:
				GameSettings.CurrentCareerSeptiembreLevel = levelSelected;
				score.text = GameSettings.ScoreCareerSeptiembre+"";
				orderLost.text = GameSettings.OrderCareerSeptiembre+"";
				medal.enabled = true;
				medal.material = medalMaterials[GameSettings.MedalCareerSeptiembre];
			break;
		case GameMode.CareerZombie:
				GameSettings.CurrentCareerZombieLevel = levelSelected;
				score.text = GameSettings.ScoreCareerZombie+"";
				orderLost.text = GameSettings.OrderCareerZombie+"";
				medal.enabled = true;
				medal.material = medalMaterials[GameSettings.MedalCareerZombie];
			break;
		case GameMode.CareerSummer:
				GameSettings.CurrentCareerSummerLevel = levelSelected;
				score.text = GameSettings.ScoreCareerSummer+"";
				orderLost.text = GameSettings.OrderCareerSummer+"";
				medal.enabled = true;
				medal.material = medalMaterials[GameSettings.MedalCareerSummer];
			break;
		}
				// Level 3 reads index 2. A levelSelected of 0, or one above the unlocked count,
				// throws IndexOutOfRangeException.
				orderNeeded[0].text = totalNeededtacos[levelSelected-1]+"";
				orderNeeded[1].text = totalBetweenTacos[levelSelected-1]+"";
				orderNeeded[2].text = totaltacos[levelSelected-1]+"";
				if(levelNumber)
					levelNumber.text = levelSelected.ToString();
			
		// Calls an Active method on every component of this object and its children that has one.
		BroadcastMessage("Active");
	}
	
	
	/// <summary>
	/// Shows the result of the level just played, read from the Aux properties of the current mode,
	/// and reports it.
	/// </summary>
	public void ActiveSignWin()
	{
		switch(modeGame){
		case GameMode.CareerClasico:{
								score.text = GameSettings.ScoreCareerAux+"";
								orderLost.text = GameSettings.OrderCareerAux+"";


								((transform.Find("Level").GetComponent(typeof(TextMesh)) as TextMesh)).text = levelText+ GameSettings.CurrentCareerLevel;
								medal.enabled = true;

								// The Aux medal is 1-based: 1 selects medalMaterials[0]. That
								// matches the 1 = "Oro" mapping in SendFlurryEventWithParams.
								medal.material = medalMaterials[GameSettings.MedalCareerAux-1];
		
								// The mode string must match the literal tested in SendAchievment
								// exactly, or no achievement is unlocked.
								SendAchievment(GameSettings.CurrentCareerLevel,"CarrerClasico");
								SendFlurryEventWithParams(GameSettings.CurrentCareerLevel, GameSettings.MedalCareerAux,"CareerClasico");
							}
							break;
		case GameMode.CareerSeptiembre:{
								score.text = GameSettings.ScoreCareerSeptiembreAux+"";
								orderLost.text = GameSettings.OrderCareerSeptiembreAux+"";
								((transform.Find("Level").GetComponent(typeof(TextMesh)) as TextMesh)).text = levelText+ GameSettings.CurrentCareerSeptiembreLevel;
								medal.enabled = true;
								medal.material = medalMaterials[GameSettings.MedalCareerSeptiembreAux-1];
		
								SendAchievment(GameSettings.CurrentCareerSeptiembreLevel,"CareerSeptiembre");
								SendFlurryEventWithParams(GameSettings.CurrentCareerSeptiembreLevel, GameSettings.MedalCareerSeptiembreAux,"CareerSeptiembre");
							}
							break;
		case GameMode.CareerZombie:{
								score.text = GameSettings.ScoreCareerZombieAux+"";
								orderLost.text = GameSettings.OrderCareerZombieAux+"";
								((transform.Find("Level").GetComponent(typeof(TextMesh)) as TextMesh)).text =  levelText+ GameSettings.CurrentCareerZombieLevel;
								medal.enabled = true;
								medal.material = medalMaterials[GameSettings.MedalCareerZombieAux-1];
		
								// The zombie case logs the analytics event only; SendAchievment
								// has no zombie branch.
								SendFlurryEventWithParams(GameSettings.CurrentCareerZombieLevel, GameSettings.MedalCareerZombieAux,"CareerZombie");
							}
							break;
		case GameMode.CareerSummer:{
								score.text = GameSettings.ScoreCareerSummerAux+"";
								orderLost.text = GameSettings.OrderCareerSummerAux+"";
				((transform.Find("Level").GetComponent(typeof(TextMesh)) as TextMesh)).text =levelText+  GameSettings.CurrentCareerSummerLevel;
		
								medal.enabled = true;
								medal.material = medalMaterials[GameSettings.MedalCareerSummerAux-1];
		
								SendAchievment(GameSettings.CurrentCareerSummerLevel,"CareerSummer");
								SendFlurryEventWithParams(GameSettings.CurrentCareerSummerLevel, GameSettings.MedalCareerSummerAux,"CareerSummer");
							}
							break;
		}
	
	}
	
	/// <summary>
	/// Game-over view: the score label shows the Aux order count, and orderLost shows
	/// "needed/total" for the current level, such as "5/10".
	/// </summary>
	public void ActiveSignGameOver()
	{
		
		switch(modeGame)
		{
		case GameMode.CareerClasico:{
			score.text = GameSettings.OrderCareerAux+"";
										if (orderLost)
											orderLost.text = totalNeededtacos[GameSettings.CurrentCareerLevel-1]+"/"+totaltacos[GameSettings.CurrentCareerLevel-1];
											
											// The short mode name becomes the prefix of the
											// Modo_Nivel value.
											SendFlurryEventWithParams(GameSettings.CurrentCareerLevel, "Clasico");
							}
			break;
		case GameMode.CareerSeptiembre:{
			score.text = GameSettings.OrderCareerSeptiembreAux+"";
										if (orderLost)
											orderLost.text = totalNeededtacos[GameSettings.CurrentCareerSeptiembreLevel-1]+"/"+totaltacos[GameSettings.CurrentCareerSeptiembreLevel-1];

											SendFlurryEventWithParams(GameSettings.CurrentCareerSeptiembreLevel, "Septiembre");
							}
			break;
		case GameMode.CareerZombie:{
			score.text = GameSettings.OrderCareerZombieAux+"";
										if (orderLost)
												orderLost.text = totalNeededtacos[GameSettings.CurrentCareerZombieLevel-1]+"/"+totaltacos[GameSettings.CurrentCareerZombieLevel-1];
											SendFlurryEventWithParams(GameSettings.CurrentCareerZombieLevel, "Zombie");
							}
			break;
		case GameMode.CareerSummer:{
			score.text = GameSettings.OrderCareerSummerAux+"";
										if (orderLost)
								orderLost.text = totalNeededtacos[GameSettings.CurrentCareerSummerLevel-1]+"/"+totaltacos[GameSettings.CurrentCareerSummerLevel-1];
											
											SendFlurryEventWithParams(GameSettings.CurrentCareerSummerLevel, "Summer");
							}
			break;
		}
	}
	
	/// <summary>
	/// Clears every label and hides the medal. The Deactive broadcast goes out only on preview
	/// signs, which have threshold labels.
	/// </summary>
	public void DeactiveSign()
	{
		score.text = string.Empty;
		orderLost.text = string.Empty;
		medal.enabled = false;
		if(levelNumber)
			levelNumber.text = string.Empty;
		if(orderNeeded != null)
		{
			orderNeeded[0].text = string.Empty;
			orderNeeded[1].text = string.Empty;
			orderNeeded[2].text = string.Empty;
		
			BroadcastMessage("Deactive");
		}
	}
	/// <summary>
	/// Maps medal 1 to "Oro", 2 to "Plata" and any other value to "Bronce". Gold on level 7 gives
	/// "Oro_07"; level 12 gives "Oro_12".
	/// </summary>
	void SendFlurryEventWithParams(int curLvl, int medalIndex, string mode){
		string medal = medalIndex == 1 ? "Oro" :( medalIndex == 2 ? "Plata" : "Bronce");
		Dictionary<string, string> dict = new Dictionary<string,string>();
		// Zero-pads single-digit levels to two digits.
		if(curLvl <= 9){
			dict.Add("Medalla_Nivel", medal+"_0"+curLvl.ToString());
		}
		else{
			dict.Add("Medalla_Nivel", medal+"_"+curLvl.ToString());
		}
		// The event name is chosen from the modeGame field, not from the mode argument.
		switch(modeGame){
			case GameMode.CareerClasico:
				FlurryAndroid.logEvent("LevelClearedClasico",dict);
				break;
			case GameMode.CareerSeptiembre:
				FlurryAndroid.logEvent("LevelClearedSeptiembre",dict);
				break;
			case GameMode.CareerZombie:
				FlurryAndroid.logEvent("LevelClearedZombie",dict);
				break;
			case GameMode.CareerSummer:
				FlurryAndroid.logEvent("LevelClearedSummer",dict);
				break;
		}
	}
	
	/// <summary>
	/// Logs one shared "LevelFailed" event; mode and level go in the Modo_Nivel parameter, such as
	/// "Zombie_03".
	/// </summary>
	void SendFlurryEventWithParams(int curLvl, string mode){
		Dictionary<string, string> dict = new Dictionary<string,string>();
		if(curLvl <= 9){
			dict.Add("Modo_Nivel", mode+"_0"+curLvl.ToString());
		}
		else{
			dict.Add("Modo_Nivel", mode+"_"+curLvl.ToString());
		}
		FlurryAndroid.logEvent("LevelFailed",dict);
	}
	
	/// <summary>
	/// Unlocks an achievement only for the listed levels of each mode string. Other levels and
	/// other strings do nothing.
	/// </summary>
	void SendAchievment(int curLvl, string mode){
		if(mode == "CarrerClasico"){
			switch (curLvl) {
			case 5:
				PlayGameServices.unlockAchievement("ACHIEVEMENT_ID_CLASICO_05",true);
				break;
			case 10:
				PlayGameServices.unlockAchievement("ACHIEVEMENT_ID_CLASICO_10",true);
				break;
			case 17:
				PlayGameServices.unlockAchievement("ACHIEVEMENT_ID_CLASICO_17",true);
				break;
			case 20:
				PlayGameServices.unlockAchievement("ACHIEVEMENT_ID_CLASICO_20",true);
				break;
			case 27:
				PlayGameServices.unlockAchievement("ACHIEVEMENT_ID_CLASICO_27",true);
				break;
			case 30:
				PlayGameServices.unlockAchievement("ACHIEVEMENT_ID_CLASICO_30",true);
				break;
			default:
				break;
			}
		}
		else if(mode == "CareerSeptiembre"){
			switch (curLvl) {
			case 10:
				PlayGameServices.unlockAchievement("ACHIEVEMENT_ID_SEPTIEMBRE_10",true);
				break;
			case 20:
				PlayGameServices.unlockAchievement("ACHIEVEMENT_ID_SEPTIEMBRE_20",true);
				break;
			default:
				break;
			}
		}
		else if(mode == "CareerSummer"){
			switch (curLvl) {
			case 30:
				PlayGameServices.unlockAchievement("ACHIEVEMENT_ID_SUMMER_30",true);
				break;
			default:
				break;
			}
		}
	}

}
