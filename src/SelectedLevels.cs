/*
 * Runs a level-selection screen. Awake picks a GUI skin by system language, creates an "audio"
 * object if none exists, and copies the current career mode's unlocked level count into
 * blockedlevels. Start then waits a frame and sends OnTouchDown to the child named after that
 * count. Level buttons call PressLevel to toggle one selection in levelSelected, where -1 means
 * none. OnGUI draws back and start buttons. Either button sets nameScene and calls Press, which
 * sets exit. OnGUI then loads nameScene once the slides stop and the button sound ends.
 */
using UnityEngine;
using System.Collections;

public class SelectedLevels : MonoBehaviour {

	public GameMode modeGame;
	/// <summary>
	/// Static, so every instance shares it. Awake sets it for career modes and leaves it unchanged
	/// for TimeAttack.
	/// </summary>
	public static int blockedlevels;
	public GUISkin ENGskin;
	public GUISkin ESPskin;
	public GUISkin skin;
	public SlideGUI back;
	public SlideGUI start;
	public string pathAudio;
	private bool exit;

	public AudioClip SFXButton;
	public GameObject loading;

	[HideInInspector]
	public int levelSelected;
	/// <summary>
	/// Drives GUI.enabled for both buttons. It is true from Awake until Press clears it.
	/// </summary>
	private bool selectedSomething;
	private string nameScene;
	public string escenaBack;

	public ScoreCareerGUI scoreCareerGUI;

	// Textos
	string backText;
	string startText;

	//change audio of gameObject audio
	public ChangeAudio cambioDeAudio;


	void Awake () {
		if(Application.systemLanguage == SystemLanguage.Spanish){
			skin = ESPskin;
		}
		else{
			skin = ENGskin;
		}
		
		InicializarTextos();

		FlurryAndroid.removeAd("lostGame");

		// Creating the object only when none is found avoids a duplicate on returning here. The
		// rename drops the "(Clone)" suffix so the Find("audio") calls below match it.
		if(GameObject.Find("audio") == null){
			GameObject pref = (GameObject)Resources.Load(pathAudio);
			GameObject prefInstanciado = (GameObject)Instantiate(pref, transform.position, transform.rotation);
			prefInstanciado.name = "audio";
		}
		
		// The button sound clip is set on this object's own AudioSource, which Sound plays.
		audio.clip = SFXButton;
		exit = false;
		back.Reset();
		start.Reset();
		selectedSomething = true;
		levelSelected = -1;
		switch(modeGame){
		case GameMode.CareerClasico:
			// A stored value of zero calls the setter before the count is read.
			if(GameSettings.GetUnlokedCarrerLevel() == 0){
				GameSettings.SetUnlokedCarrerLevel();
			}
			// Activar los niveles permitidos
			blockedlevels = GameSettings.GetUnlokedCarrerLevel();
			break;
		case GameMode.CareerSeptiembre:
			if(GameSettings.GetUnlokedCarrerSeptiembreLevel() == 0){
				GameSettings.SetUnlokedCarrerSeptiembreLevel();
			}
			// Activar los niveles permitidos
			blockedlevels = GameSettings.GetUnlokedCarrerSeptiembreLevel();
			break;
		case GameMode.CareerZombie:
			if(GameSettings.GetUnlokedCarrerZombieLevel() == 0){
				GameSettings.SetUnlokedCarrerZombieLevel();
			}
			// Activar los niveles permitidos
			blockedlevels = GameSettings.GetUnlokedCarrerZombieLevel();
			cambioDeAudio = GameObject.Find("audio").GetComponent<ChangeAudio>();
			cambioDeAudio.CambioAudioZombie(true);
			break;
		case GameMode.CareerSummer:
			if(GameSettings.GetUnlokedCarrerSummerLevel() == 0){
				GameSettings.SetUnlokedCarrerSummerLevel();
			}
			// Activar los niveles permitidos
			blockedlevels = GameSettings.GetUnlokedCarrerSummerLevel();
			cambioDeAudio = GameObject.Find("audio").GetComponent<ChangeAudio>();
			cambioDeAudio.CambioAudioSummer(true);
			break;
		case GameMode.TimeAttack:
			break;
		}
	}
	
	IEnumerator Start() {
		// Unity resumes on the next frame for any plain yielded value, so 2 is not a frame count.
		yield return 2; // En la proxima iteracion se llama a OnTouchDown
		Transform trans;
		switch(modeGame){
		case GameMode.CareerClasico:
			// Children are named by number, so an unlocked count of 3 finds child "3". With no
			// such child, nothing is sent.
			trans = transform.Find(""+GameSettings.GetUnlokedCarrerLevel());
			break;
		case GameMode.CareerSeptiembre:
			trans = transform.Find(""+GameSettings.GetUnlokedCarrerSeptiembreLevel());
			break;
		case GameMode.CareerZombie:
			trans = transform.Find(""+GameSettings.GetUnlokedCarrerZombieLevel());
			break;
		case GameMode.CareerSummer:
			trans = transform.Find(""+GameSettings.GetUnlokedCarrerSummerLevel());
			break;
		case GameMode.TimeAttack:
			trans = null;
			break;
		default:
			trans = null;
			break;
		}
		if(trans){
			trans.SendMessage("OnTouchDown",SendMessageOptions.DontRequireReceiver);
		}
	}
	
	void LateUpdate () {
		if(Application.platform == RuntimePlatform.Android){
			// Escape is the Android back key.
			if(Input.GetKeyUp(KeyCode.Escape)){
				Application.LoadLevel("Main menu 4G");
			}
			return;
		}
	}
	
	void  OnGUI () {
		// Both slides advance while either one animates. The scene loads only after they stop,
		// exit has been set by Press, and the sound has finished.
		if(back.AnimationObject || start.AnimationObject){
			start.Update();
			back.Update();
		}
		else if(exit && !audio.isPlaying){
			Application.LoadLevel(nameScene);
		}
		
		GUI.enabled = selectedSomething;
		if(skin != null){
			GUI.skin = skin;
		}
		if (
			GUI.Button (
				back.positionRect,
				string.Empty,
				GUI.skin.GetStyle("backButton")
				)
			)
		{
			ShowLoading();
			// LoadLevel
			nameScene = escenaBack;
			// Ends the analytics timed event named after the current mode.
			switch(modeGame){
				case GameMode.CareerClasico:
				FlurryAndroid.endTimedEvent("CareerClasico");
				break;
				case GameMode.CareerSeptiembre:
				FlurryAndroid.endTimedEvent("CareerSeptiembre");
				break;
				case GameMode.CareerZombie:
				FlurryAndroid.endTimedEvent("CareerZombie");
				break;
				case GameMode.CareerSummer:
				FlurryAndroid.endTimedEvent("CareerSummer");
				break;
				case GameMode.TimeAttack:
				FlurryAndroid.endTimedEvent("TimeAttack");
				break;
			}
			Press();
		}
		// A level of 0 also enables start, because PressLevel can set 0.
		GUI.enabled = selectedSomething && levelSelected != -1;
		if (
			GUI.Button (
				start.positionRect,
				string.Empty,
				GUI.skin.GetStyle("startButton")
				)
			)
		{
			ShowLoading();
			switch(modeGame){
				case GameMode.CareerClasico:
				// Some levels open their own scene, e.g. level 9 gives "Inter 3 4G". Every other
				// level shares the generic career scene.
				if(levelSelected == 1){
					nameScene = "BeganClasico 4G";
				}
				else if(levelSelected == 9){
					nameScene = "Inter 3 4G";
				}
				else if(levelSelected == 17){
					nameScene = "Inter 1 4G";
				}
				else{
					nameScene = "CareerClasico 4G";
				}
				break;
				case GameMode.CareerSeptiembre:
				if(levelSelected == 1){
					nameScene = "BeganSeptiembre 4G";
				}
				else{
					nameScene = "CareerSeptiembre 4G";
				}
				break;
				case GameMode.CareerZombie:
				if(levelSelected == 1){
					nameScene = "BeganZombie 4G";
				}
				else if(levelSelected == 5) {
					nameScene = "InterZombie 4G";
				}
				else{
					nameScene = "CareerZombie 4G";
				}
				break;
				case GameMode.CareerSummer:
				if(levelSelected == 1){
					nameScene = "BeganSummer 4G";
				}
				else if(levelSelected == 5) {
					nameScene = "InterSummer";
				}
				else if(levelSelected == 11) {
					nameScene = "InterSummer2";
				}
				else if(Screen.width < 400) {
					nameScene = "CareerSummer Micro";
				}
				else{
					nameScene = "CareerSummer 4G";
				}
				break;
				case GameMode.TimeAttack:
				nameScene = "TimeAttack 4G";
				GameSettings.CurrentTimeAttackLevel = levelSelected;
				break;
			}
			Press();
		}
	}
	
	public void  Press () {
		back.StartSlide();
		start.StartSlide();
		// Once exit is set, PressLevel ignores further taps, both buttons are disabled, and OnGUI
		// loads nameScene after the slides and sound end.
		exit = true;
		selectedSomething = false;
		Sound();
	}
	
	// El Script File de los botones-nivel llama a esta funcion
	public void PressLevel(int levelScene){
		// Worked toggle with nothing selected: a tap on 3 selects it and shows its sign. A tap on
		// 5 sends DeactiveSign to child "3" and selects 5, and a second tap on 5 clears it to -1.
		// Taps are ignored after exit or while AnimationScale.isScale is set.
		if(modeGame != GameMode.TimeAttack){
			if(!exit && !AnimationScale.isScale){
				if(levelSelected == -1)
				{
					levelSelected = levelScene;
					scoreCareerGUI.ActiveSign(levelScene);
				}
				else if(levelScene == 0) {
					// When something is already selected, a 0 replaces it without sending
					// DeactiveSign to the previous child.
					levelSelected = 0;
				}
				else if(levelSelected != -1 && levelSelected != levelScene)
				{
					transform.Find(string.Empty+levelSelected).SendMessage("DeactiveSign");
					levelSelected = levelScene;
					scoreCareerGUI.ActiveSign(levelScene);
				}
				else if(levelSelected == levelScene)
				{
					scoreCareerGUI.DeactiveSign();
					levelSelected = -1;
				}
			}
		}
		else{
			// TimeAttack follows the same toggle but never touches scoreCareerGUI.
			if(!exit && !AnimationScale.isScale){
				if(levelSelected == -1){
					levelSelected = levelScene;
				}
				else if(levelSelected != -1 && levelSelected != levelScene){
					transform.Find(levelSelected+string.Empty).SendMessage("DeactiveSign");
					levelSelected = levelScene;
				}
				else if(levelSelected == levelScene){
					levelSelected = -1;
				}
			}
		}
	}
	
	void  Sound (){
		// With no clip or sound effects off, nothing plays, so isPlaying stays false and OnGUI
		// loads the scene as soon as the slides end.
		if ((SFXButton != null) && GameSettings.IsSoundFX){
			audio.Play();
		}
	}
	
	
	public void  ShowLoading (){
		// The prefab is spawned only when assigned, and no reference to the spawned copy is kept.
		if(loading){
			Instantiate(loading);
		}
	}
	
	private void InicializarTextos() {
		// Runs from Awake, initializing the manager before the two button strings are fetched by
		// key.
		LanguageManagerApp.current.DummyInitialization();
		backText = LanguageManagerApp.current.GetStringSpecific("backButton");
		startText = LanguageManagerApp.current.GetStringSpecific("startButton");
	}
}
