/*
 * Draws the main menu with Unity's immediate-mode GUI and moves to the chosen scene once its exit
 * animation and button sound end. Press records the target scene, locks input through
 * selectedSomething and starts the eight menu slides. OnGUI then updates the slides while any of
 * them animates, and it loads nextScene when none is moving and the audio source is silent.
 * Meanwhile an inventory query for the unlock-all item reports through
 * queryInventorySucceededEvent, and a purchase unlocks the extra career modes once. Escape opens
 * or dismisses an exit dialog whose buttons OnGUI draws.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

public class MainMenu : MonoBehaviour {
	public GUISkin ENGskin;
	public GUISkin ESPskin;

    public GUISkin skin;
	public GUISkin faceSkin;
	public GUISkin optionsSkin;
	public GUISkin achievementsSkin;
	public GUISkin leaderboardsSkin;
	
	public SlideGUI careerSlide;
	public SlideGUI arcadeSlide;
	public SlideGUI timeAttackSlide;
	public SlideGUI face;
	public SlideGUI optionsSlide;
	public SlideGUI achievementsSlide;
	public SlideGUI leaderboardsSlide;
	public SlideGUI tacoAppSlide;
    public SlideGUI backRect;
    public SlideGUI okRect;
	
	public string nextSceneButtonCareer;
	public string nextSceneButtonArcade;
	public string nextSceneButtonTimeAttack;
	public string nextSceneButtonOptions;
	public string nextSceneButtonfacebook;
    public string pathAudio;
    public AudioClip SFXButton;
    public GameObject loading;
    public GameObject prefabTAmessage;
	
	private GameObject EMClone;
    /// <summary>
    /// True while the menu accepts input; Press sets it false, which disables the buttons and arms
    /// the scene load in OnGUI.
    /// </summary>
    private bool selectedSomething;
    /// <summary>
    /// Scene handed to Application.LoadLevel once the slides and sound finish; it stays empty until
    /// a button calls Press.
    /// </summary>
    private string nextScene;
    private bool sound;
    private bool isTimeAttackGiting;
    /// <summary>
    /// While set and showing its buttons, OnGUI draws the back and OK buttons for the exit dialog.
    /// </summary>
    private ExitMessage exitMessage;
    private string fbSkin;
    private bool fblogged;
    private float oWidth, oHeight;
    private string[] skus;
    /// <summary>
    /// Filled by the inventory callback; while it is null, neither unlock check does anything.
    /// </summary>
    private List<GooglePurchase> purchases;
    private List<GoogleSkuInfo> skuss;

    private void OnEnable()
    {
        // The handler only stores the lists; checkPurchases and LateUpdate read them later.
        GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
    }
    private void queryInventorySucceededEvent(List<GooglePurchase> tpurchases, List<GoogleSkuInfo> tskus)
    {
        purchases = tpurchases;
        skuss = tskus;
    }
    private void Awake()
    {
    }
    private void checkPurchases()
    {
        // Only the first purchase is examined, and storing 2 in PurchasedUnlockAll makes the
        // unlock apply once.
        if (GameSettings.PurchasedUnlockAll <= 1 && purchases != null && purchases.Count > 0 && purchases[0].purchaseState == GooglePurchase.GooglePurchaseState.Purchased)
        {
            GameSettings.SetUnlokedCarrerTypeModeSeptiembre();
            GameSettings.SetUnlokedCarrerTypeModeZombie();
            GameSettings.SetUnlokedCarrerTypeModeSummer();
            GameSettings.PurchasedUnlockAll = 2;
            GameSettings.DisplayAdds = 2;
        }
    }
	private IEnumerator Start () 
	{
        if (FacebookAndroid.isSessionValid())
        {
            fblogged = true;
        }
        if (Application.systemLanguage == SystemLanguage.Spanish)
        {
            skin = ESPskin;
        }
        else
        {
            skin = ENGskin;
        }
        // Together with the check above, this sets fblogged from the session either way; nothing
        // else in this class changes it.
        if (!FacebookAndroid.isSessionValid())
        {
            fblogged = false;
        }
        purchases = null;
        skuss = null;
        skus = new string[] { "com.kaxangames.tacomaster.unlock_all" };
        GoogleIAB.queryInventory(skus);

        // Gives the inventory query a second to answer; an answer that arrives later is still
        // caught by the check in LateUpdate.
        Invoke("checkPurchases", 1.0f);
       
        // The Facebook button plays this clip directly, and Press plays it through Sound.
        audio.clip = SFXButton;
        selectedSomething = true;
        nextScene = string.Empty;
		
        Screen.orientation = ScreenOrientation.LandscapeRight;
        yield return new WaitForSeconds(0.2f);

        careerSlide.Reset();
        arcadeSlide.Reset();
        timeAttackSlide.Reset();
        optionsSlide.Reset();
		achievementsSlide.Reset();
		leaderboardsSlide.Reset();
		face.Reset();
		tacoAppSlide.Reset();
        backRect.Reset();
        okRect.Reset();
		
		// The audio object is created only when none named "audio" exists, and the clone takes
		// that name so this check finds it next time.
		if(GameObject.Find("audio")==null)
		{
		
			GameObject audioObject=(GameObject)Resources.Load(pathAudio);
			GameObject clon= (GameObject)Instantiate(audioObject, transform.position, transform.rotation);
			clon.name="audio"; 
		}
        EMClone = null;
        // Yielding a plain value waits one frame.
        yield return 4;
	}

    private void LateUpdate()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            // The first Escape creates the dialog and later presses dismiss it; in Unity a
            // destroyed clone compares equal to null, so a press after that creates a new one.
            if (EMClone == null)
            {
                EMClone = Instantiate(prefabTAmessage, new Vector3(0, 0, -35), Quaternion.identity) as GameObject;
                exitMessage = EMClone.GetComponent<ExitMessage>();
            }
            else if (exitMessage != null)
            {
                exitMessage.Disappear();
            }
		}
        // The inventory query and unlock check repeat on each frame; the PurchasedUnlockAll guard
        // keeps the unlock from applying twice.
        skus = new string[]{"com.kaxangames.tacomaster.unlock_all"};
        GoogleIAB.queryInventory(skus);
        if (GameSettings.PurchasedUnlockAll <= 1 && purchases != null && purchases.Count > 0 && purchases[0].purchaseState == GooglePurchase.GooglePurchaseState.Purchased)
        {
            GameSettings.SetUnlokedCarrerTypeModeSeptiembre();
            GameSettings.SetUnlokedCarrerTypeModeZombie();
            GameSettings.SetUnlokedCarrerTypeModeSummer();
            GameSettings.PurchasedUnlockAll = 2;
            GameSettings.DisplayAdds = 2;
        }
    }
    private void OnGUI()
    {
        if (skin != null) {
            GUI.skin = skin;
        }

        	if (exitMessage != null && exitMessage.isViewButtons) 
        	{
        		// Back sits at 35% of the width and OK at 65%, both at 47.5% of the height; on a
        		// 1280x720 screen that is x 448 and 832, y 342.
        		backRect.positionRect.x = Screen.width*0.5f-Screen.width*0.15f;
        		backRect.positionRect.y = Screen.height*0.5f-Screen.height*0.025f;
        		okRect.positionRect.x = Screen.width*0.5f+Screen.width*0.15f;
        		okRect.positionRect.y = backRect.positionRect.y;

            	if (GUI.Button(backRect.positionRect, string.Empty, GUI.skin.GetStyle("backButton")))
                {
                    exitMessage.Disappear();
                }
            	if (GUI.Button (okRect.positionRect, string.Empty, GUI.skin.GetStyle ("okButton"))) 
                {
                    PlayGameServices.signOut();
                    Application.Quit ();
            	}
        	}


        // backRect and okRect are updated here but are not part of the test for a running
        // animation.
        if (careerSlide.AnimationObject || tacoAppSlide.AnimationObject || face.AnimationObject || arcadeSlide.AnimationObject || timeAttackSlide.AnimationObject || optionsSlide.AnimationObject || achievementsSlide.AnimationObject || leaderboardsSlide.AnimationObject)
        {
            careerSlide.Update();
            arcadeSlide.Update();
            timeAttackSlide.Update();
            optionsSlide.Update();
            achievementsSlide.Update();
			leaderboardsSlide.Update();
            tacoAppSlide.Update();
            face.Update();
            backRect.Update();
            okRect.Update();
        }     
        else if (!selectedSomething && !audio.isPlaying)
        {
            Application.LoadLevel(nextScene);
        }
		
        // Disabling the buttons after a press keeps a second choice from changing nextScene while
        // the slides run.
        GUI.enabled=selectedSomething;
		if (GUI.Button(careerSlide.positionRect, string.Empty, GUI.skin.GetStyle("careerButton")))
		{
            ShowLoading();           
			FlurryAndroid.removeAd("MainMenuAd");
			Press(nextSceneButtonCareer);
		}
		if (GUI.Button(optionsSlide.positionRect, string.Empty, optionsSkin.button))
		{
            ShowLoading();
            Press(nextSceneButtonOptions);
        }

        // The achievements and leaderboards buttons are drawn only while signed in to Play Games.
        if (PlayGameServices.isSignedIn())
        {
            if (GUI.Button(achievementsSlide.positionRect, string.Empty, achievementsSkin.button))
            {
                PlayGameServices.showAchievements();
            }
            if (GUI.Button(leaderboardsSlide.positionRect, string.Empty, leaderboardsSkin.button))
            {
                PlayGameServices.showLeaderboards();
            }
        }

		if(GUI.Button(tacoAppSlide.positionRect,string.Empty, GUI.skin.GetStyle("TacoApp")))
		{
			// This button loads its scene at once, without Press, the slides or the sound.
			Application.LoadLevel("welcomeScreen");
		}
        
		// Time attack and arcade also stay disabled during the first game.
		GUI.enabled=selectedSomething && !GameSettings.IsFirsGame;
		if (GUI.Button(timeAttackSlide.positionRect, string.Empty, GUI.skin.GetStyle("timeAttackButton")))
		{
            ShowLoading();
			FlurryAndroid.logEvent("TimeAttack",true);
			Press(nextSceneButtonTimeAttack);
		}
		if (GUI.Button(arcadeSlide.positionRect, string.Empty, GUI.skin.GetStyle("arcadeButton")))
		{
            ShowLoading();
			FlurryAndroid.logEvent("Arcade",true);
			Press(nextSceneButtonArcade);
		}
		
		// The skin is switched only for the Facebook button; the next OnGUI call applies the
		// language skin again at its start.
		GUI.skin = faceSkin;
        // The style name comes from the language skin and the login state, so Spanish with a valid
        // session gives "logoutESP".
        if (skin == ESPskin)
        {
            if (fblogged)
            {
                fbSkin = "logoutESP";
            }
            else
            {
                fbSkin = "loginESP";
            }
        }
        else
        {
            if (fblogged)
            {
                fbSkin = "logoutENG";
            }
            else
            {
                fbSkin = "loginENG";
            }
            
        }
		if(GUI.Button(face.positionRect,string.Empty,GUI.skin.GetStyle(fbSkin)))
		{
			audio.Play();
			
			if(fblogged)
			{
				FacebookTacoManager.Logout();
			}
			else
			{
				FacebookTacoManager.Login();
			}
		}
	}
    public void ShowLoading()
    {
        // Does nothing when no loading prefab is assigned.
        if (loading)
        {
            Instantiate(loading);
        }
    }
    public void Press(string nameScene)
    {
        nextScene = nameScene;
        // This alone does not change scene; OnGUI loads it once the slides and sound finish.
        selectedSomething = false;

        // backRect and okRect are not started here.
        careerSlide.StartSlide();
        arcadeSlide.StartSlide();
        timeAttackSlide.StartSlide();
        optionsSlide.StartSlide();
		achievementsSlide.StartSlide();
		leaderboardsSlide.StartSlide();
		tacoAppSlide.StartSlide();
		face.StartSlide();
                
        Sound();
    }
    private void Sound()
    {
        // Plays only when a clip is assigned and sound effects are on; Start put the clip on the
        // audio source.
        if (SFXButton != null && GameSettings.IsSoundFX)
        {
            audio.Play();
        }
    }
}
