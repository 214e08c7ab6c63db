/*
 * Runs the career-type selection screen: it draws back, start and unlock-all buttons with the
 * immediate-mode GUI, tracks which career type is highlighted, and loads the chosen scene. On wake
 * it unlocks career types from saved progress or a recorded purchase and queries the store
 * inventory. The inventory callback stores its results, and Start checks them a frame later to
 * record an unlock-all purchase. Press begins the exit, and OnGUI then waits for the slides to
 * stop and the button sound to end before loading nameScene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Manages the buttons at the selected mode scene.
/// Not too much to see here.
/// </summary>
public class SelectedMode : MonoBehaviour {

	public static int blockedlevels=0;

	public GUISkin ENGskin;
	public GUISkin ESPskin;
	public GUISkin skin;
	
	public SlideGUI back;
	public SlideGUI start;
	public SlideGUI unlockAll;
	
	public string pathAudio;
	private bool exit = false;
	public AudioClip SFXButton;
	public GameObject loading;
	
	private bool selectedSomething;
	/// <summary>
	/// A value of -1 means nothing is highlighted. Values 0-3 map to the classic, September, zombie
	/// and summer career scenes in OnGUI.
	/// </summary>
	private int levelSelected;
	
	private string nameScene;
		
	private ScoreCareerGUI scoreCareerGUI;
	
	private string backText, startText;
	private string unlockAllText;
	
	
	
	/// <summary>
	/// Stays null until the inventory callback fires, and Start skips the purchase check while it
	/// is null.
	/// </summary>
	private System.Collections.Generic.List<GooglePurchase> purchases;
	private System.Collections.Generic.List<GoogleSkuInfo> skuss;
	
	private string[] skus;
	
	private ChangeAudio cambioDeAudio;
	
	void OnEnable()
	{
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
	}
	void Awake () {
		purchases = null;
		skuss = null;
		skus = new string[] {"com.belvevex.tacomaster.unlock_all"};
		GoogleIAB.queryInventory(skus);
		// A value of 2 marks a completed unlock-all purchase, as written in Start, and unlocks all
		// three extra career types.
		if(GameSettings.PurchasedUnlockAll==2){
		
		GameSettings.SetUnlokedCarrerTypeModeSeptiembre();

		GameSettings.SetUnlokedCarrerTypeModeZombie();
		GameSettings.SetUnlokedCarrerTypeModeSummer();
		}
		unlockAllText = string.Empty;
	
		if(Application.systemLanguage==SystemLanguage.Spanish)
		{skin = ESPskin;
		}else{skin=ENGskin;}
		InicializarTextos();
		
		// Creates the shared audio object only if none exists, and names it "audio" so the Find
		// call below locates it.
		if(GameObject.Find("audio")==null){
			GameObject audio = (GameObject)Resources.Load(pathAudio);
			GameObject audioClone = (GameObject)Instantiate(audio, this.transform.position, this.transform.rotation);
			audioClone.name = "audio";
		}
		this.audio.clip = SFXButton;
		back.Reset();
		start.Reset();
		unlockAll.Reset();
		selectedSomething = true;
		levelSelected = -1;
		
		// Progress unlocks: zombie level 2 or above unlocks summer, and classic level 24 or above
		// unlocks September.
		if(GameSettings.GetUnlokedCarrerZombieLevel()>=2)
		{
		
		GameSettings.SetUnlokedCarrerTypeModeSummer();
		}
		if(GameSettings.GetUnlokedCarrerLevel()>=24)
		{
		
		GameSettings.SetUnlokedCarrerTypeModeSeptiembre();
		}
		// Medals are counted only while the unlocked career type mode is below 2.
		if(GameSettings.GetUnlokedCarrerTypeMode()< 2)
		{
			CountMedals();
		}
		cambioDeAudio=GameObject.Find("audio").GetComponent<ChangeAudio>();
		cambioDeAudio.CambioAudioZombie(false);
		
	}
	
	IEnumerator Start()
	{
		
		// Waits one frame, then presses child "0" to preselect it. DontRequireReceiver keeps a
		// missing handler from raising an error.
		yield return 1;
		Transform last;
		last = transform.Find("0");
		if(last)
		{
			last.SendMessage("OnTouchDown", SendMessageOptions.DontRequireReceiver);	
		}
		
		skus = new string[] {"com.belvevex.tacomaster.unlock_all"};
		GoogleIAB.queryInventory(skus);
		// The purchase is recorded only if the inventory callback has already filled purchases,
		// and only when the first entry's state is Purchased.
		if(GameSettings.PurchasedUnlockAll<= 1 && purchases != null)
		{
			if(purchases.Count > 0)
			{
				if(purchases[0].purchaseState == GooglePurchase.GooglePurchaseState.Purchased)
				{
					GameSettings.SetUnlokedCarrerTypeModeSeptiembre();
					
					GameSettings.SetUnlokedCarrerTypeModeZombie();
					GameSettings.SetUnlokedCarrerTypeModeSummer();
					
					GameSettings.PurchasedUnlockAll = 2;
					GameSettings.DisplayAdds = 2;
				}	
			}
		}
		
	}
	
	
	
	
	
	private void queryInventorySucceededEvent( List<GooglePurchase> tpurchases, List<GoogleSkuInfo> tskus )
	{
		purchases = tpurchases;
		skuss = tskus;
	}
	
	
	void LateUpdate(){
	
	if(Application.platform == RuntimePlatform.Android){
		if(Input.GetKeyUp(KeyCode.Escape)){
			nameScene = "Main menu 4G";
			Press();
		}
	}
	}
	
	void OnGUI(){
		
		// While any slide is animating, all three are advanced. Once they stop and an exit is
		// pending, the scene loads as soon as the button sound is not playing, which happens
		// immediately if sound effects are off.
		if(back.AnimationObject || start.AnimationObject || unlockAll.AnimationObject){
			start.Update();
			back.Update();
			unlockAll.Update();
		} else{ if(exit) { if(!this.audio.isPlaying){ Application.LoadLevel(nameScene); } } }
			GUI.enabled = selectedSomething;
		if(skin != null){GUI.skin = skin;}
		if(GUI.Button(back.positionRect, string.Empty, GUI.skin.GetStyle("backButton")))
		{
			ShowLoading();
			nameScene = "Main menu 4G";
			Press();
		}
		
		// The unlock-all button is shown only when no purchase is recorded and fewer than three
		// career types are unlocked.
		if(GameSettings.PurchasedUnlockAll<= 1 && GameSettings.GetUnlokedCarrerTypeMode()< 3)
		{
			if(GUI.Button(unlockAll.positionRect, unlockAllText, GUI.skin.GetStyle("UnlockAllButton")))
			{
				GoogleIAB.purchaseProduct("com.belvevex.tacomaster.unlock_all");
				nameScene = "Gracias";
				Press();
			}
		}
		
		
		// Start is disabled until a career type is highlighted.
		GUI.enabled = (selectedSomething && !(levelSelected == -1)) ;
		if(GUI.Button(start.positionRect, string.Empty, GUI.skin.GetStyle("startButton")))
		{
			ShowLoading();
			switch(levelSelected)
			{
			case 0:
				nameScene = "SelectedLevelCareerClasico 4G";
				FlurryAndroid.logEvent("CareerClasico", true);
				break;
			case 1:
				nameScene = "SelectedLevelCareerSeptiembre 4G";
				FlurryAndroid.logEvent("CareerSeptiembre", true);
				break;
			case 2:
				nameScene = "SelectedLevelCareerZombie 4G";
				FlurryAndroid.logEvent("CareerZombie", true);
				break;
			case 3:
				nameScene = "SelectedLevelCareerSummer 4G";
				FlurryAndroid.logEvent("CareerSummer", true);
				break;
			}
			Press();
		}
	}
	
	
	//Gets called when we press the exit or start button.
	public void Press()
	{
		back.StartSlide();
		start.StartSlide();
		exit = true;
		Sound();
	}
	
	//Gets called when pressing a level.
	public void PressLevel(int levelScene)
	{
	// Presses are ignored during an exit or a scale animation. For example, with 1 highlighted,
	// pressing 2 sends DeactiveSign to child "1" and highlights 2, and pressing 2 again clears the
	// selection to -1.
	if(!exit && !AnimationScale.isScale){
		if(levelSelected == -1)
		{
			levelSelected = levelScene;
		}else if(levelSelected != -1 && levelSelected != levelScene){
			transform.Find(levelSelected + "").SendMessage("DeactiveSign");
			levelSelected = levelScene;
		}else if(levelSelected == levelScene){
			levelSelected = -1;
		}
	}
	}
	
	//Plays a sound.
	private void Sound()
	{
		// Plays only when a button clip is assigned and sound effects are enabled.
		if(SFXButton != null)
		{
		if(GameSettings.IsSoundFX)
		{
		this.audio.Play();
		}
		}
	}
	
	
	//Instantiates the loading.
	public void ShowLoading()
	{
		if(loading){
			Instantiate(loading);
		}
	}
	
	private void InicializarTextos()
	{
		//Statics needed for proper initialization
		LanguageManagerApp.current.DummyInitialization();
		
		backText = LanguageManagerApp.current.GetStringSpecific("backButton");
		startText = LanguageManagerApp.current.GetStringSpecific("startButton");
	}
	
	/// <summary>
	/// Counts PlayerPrefs medal keys set to 1: classic levels 1-30 and September levels 1-20. Unset
	/// keys read as 0. A total of 25 or more unlocks the zombie career.
	/// </summary>
	private void CountMedals()
	{
		int medalCount = 0;
		for(int i=1;i<31;i++)
		{
			if(PlayerPrefs.GetInt("MedalCareer" + i)==1)
			medalCount=medalCount+1;
		}
		for(int i=1;i<21;i++)
		{
			if(PlayerPrefs.GetInt("MedalCareerSeptiembre" + i)==1)
			medalCount=medalCount+1;
		}
		if(medalCount>=25)
		{
		GameSettings.SetUnlokedCarrerTypeModeZombie();
		}
	}
}
