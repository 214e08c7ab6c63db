/*
 * Runs the in-game HUD as a state machine driven by GameManager.current.state in OnGUI. Loading
 * waits for a tap anywhere and then moves to Tutorial or Start. Start plays the "ready" and then
 * the "start" growing textures before switching to Playing. Playing shows a pause button. Paused
 * offers resume, replay and quit. GameOver and Win play a sound once, show a taquero animation and
 * schedule the next scene. Sound sets timeFinal to the clip it plays, which later sets the
 * scene-change delay. On Android the Escape key toggles between Playing and Paused.
 */
using UnityEngine;

public class GameHUD : MonoBehaviour
{
    public GUISkin ENGskin;
    public GUISkin ESPskin;
    public GUISkin skin;

    public Rect pauseRect;
    public Rect resumeGameRect;
    public Rect quitRect;
    public Rect replayRect;
    /// <summary>
    /// This size is replaced in Start with the real screen size.
    /// </summary>
    private Rect tapToContinueRect = new Rect(0, 0, 1024, 768);

    public GrowingTexture ready;
    public GrowingTexture start;
    public AudioClip comenzar;
    public AudioClip pauseSoundButton;
    public AudioClip looseSnd;
    public AudioClip winSnd;
    public Camera camera;
    public GameObject loading;

    /// <summary>
    /// Guards the GameOver and Win branches so their sound, Invokes and spawned animation happen
    /// once, even though OnGUI runs many times per frame.
    /// </summary>
    private bool isSoundFinish = false;
    private bool selectedSomething = false;

    private TextMesh messageTextMesh;
    private Renderer messageRenderer;
    private AnimationScale animationScale;

    string resumeText;
    string replayText;
    string quitText;
    public string angryTaquero = "Angry taquero";
    public string happyTaquero = "Happy Taquero";
    public string happyTaquero2 = "Happy Taquero FINALES";
    /// <summary>
    /// Holds the length of the last clip that Sound played. The end-of-game delay adds it.
    /// </summary>
    float timeFinal = 0;
    //------------------------------------------------------------------
    private void Start()
    {
        if (Application.systemLanguage == SystemLanguage.Spanish)
            skin = ESPskin;
        else skin = ENGskin;

        tapToContinueRect = new Rect(0, 0, Screen.width, Screen.height);
        InicializarTextos();

        selectedSomething = false;

        // EscalarBotones scales the rects in place, so it must run only once. A second call would
        // scale them again.
        EscalarBotones();

        // The pause camera stays on behind the loading message and is turned off when the player
        // taps to begin.
        camera = GameObject.Find("Cameras/CameraPause").GetComponent(typeof(Camera)) as Camera;
        camera.enabled = true;

        // The pause button sits at 85% of the screen width and is a square 8% of the screen height
        // on each side.
        pauseRect.x =  Screen.width * 0.85f;
        pauseRect.width = Screen.height * 0.08f;
        pauseRect.height = Screen.height * 0.08f;
    }

    //------------------------------------------------------------------
    private void OnGUI()
    {
        if (skin != null) GUI.skin = skin;

        switch (GameManager.current.state)
        {
            case GameState.Loading: //---------------------------------------------
                // An invisible full-screen button that uses customStyles[3] catches the first tap.
                // The state then changes, so it is only drawn during Loading.
                if (GUI.Button(tapToContinueRect, string.Empty, skin.customStyles[3]))
                {
                    StartSound();

                    Destroy(transform.Find("MessageLevel").gameObject);
                    camera.enabled = false;

                    if (GameSettings.IsTutorial)
                    {
                        GameManager.current.state = GameState.Tutorial;
                        TutorialManager.current.StartTutorial();
                    }
                    else
                        GameManager.current.state = GameState.Start;

                }
                break;
            case GameState.Start://------------------------------------------
				AudioListener.volume = 1;
                // The growing textures draw themselves from within OnGUI, first "ready" and then
                // "start". Only when both report Ended does play begin.
                if (!ready.Ended)
                {
                    ready.Update();
                }
                else if (ready.Ended && !start.Ended)
                {
                    start.Update();

                }
                else
                {
                    GameManager.current.state = GameState.Playing;
                }
                break;
            case GameState.Playing://-------------------------------------------

                if (GUI.Button(pauseRect, string.Empty, skin.customStyles[2]))
                {
                    
                    // The state has to change to Paused before Sound is called, because Sound
                    // picks its clip from the state. timeScale 0 stops frame-time counters such as
                    // the Clock.
                    audio.Stop();
                    AudioListener.volume = 0.2f;
                    camera.enabled = true;
                    GameManager.current.state = GameState.Paused;
                    Time.timeScale = 0;
                    Sound();
                }

                break;
            case GameState.Paused://-------------------------------------------

                // The next three buttons have rects that EscalarBotones has already scaled. Their
                // styles are looked up by name in the active skin.
                if (GUI.Button(resumeGameRect, string.Empty, GUI.skin.GetStyle("resumeGameButton")))
                {
                    AudioListener.volume = 1;
                    GameManager.current.state = GameState.Playing;
                    camera.enabled = false;
                    Time.timeScale = 1;
                    // The state is Playing again by this point, so Sound plays the same button
                    // clip as when pausing.
                    Sound();
                }

                if (GUI.Button(replayRect, string.Empty, GUI.skin.GetStyle("replyButton")))
                {
                    ShowLoading();
					AudioListener.volume = 1;
                    Time.timeScale = 1;
                    Sound();
                    // Replay leaves LoadedLevel empty, while quit sets it to a scene name.
                    // GameSettings.NextScene is called only later, in the check below.
                    GameSettings.LoadedLevel = string.Empty;
                    selectedSomething = true;
                }

                if (GUI.Button(quitRect, string.Empty, GUI.skin.GetStyle("quitButton")))
                {
                    ShowLoading();
					AudioListener.volume = 1;
                    Time.timeScale = 1;
                    Sound();
                    selectedSomething = true;
                   
                    // Quitting from the Arcade scene goes to the main menu and ends the Flurry
                    // "Arcade" timed event. Other scenes go back to "SelectedLevel" plus the scene
                    // name, the narrow-screen Micro scene to its season's 4G level select.
                    if (Application.loadedLevelName == "Arcade 4G")
                    {
                        GameSettings.LoadedLevel = "Main menu 4G";                        
                        FlurryAndroid.endTimedEvent("Arcade");
                    }
                    else
                    {
                        // A scene named "X Micro" goes to "SelectedLevelX 4G", and a scene named
                        // "X 4G" goes to "SelectedLevelX 4G".
                        GameSettings.LoadedLevel = "SelectedLevel"+Application.loadedLevelName.Replace(" Micro", " 4G");
                    }
                    
                }

                // After replay or quit, the scene change waits until this object's AudioSource is
                // no longer playing, and "First" is stored as "yes" first.
                if (selectedSomething && !audio.isPlaying)
                {
                    PlayerPrefs.SetString("First", "yes");
                    GameSettings.NextScene();
                }

                break;
            case GameState.GameOver://-------------------------------------------
                if (!isSoundFinish)
                {
                    isSoundFinish = true;
                    Sound();
                    // Sound runs first because it sets timeFinal. Outside the tutorial, a
                    // 2.3-second lose clip delays the next scene by 3.3 seconds. When no clip
                    // plays, timeFinal keeps its earlier value.
                    Invoke("LoadNextScene", 1f + (GameSettings.IsTutorial ? 1.5f : timeFinal));
                    Invoke("CreateAngryTaquero", 1.5f);

                }
                break;
            case GameState.Win://-------------------------------------------
                if (!isSoundFinish)
                {
                    isSoundFinish = true;
                    Sound();
                    Invoke("LoadNextScene", 1f + (GameSettings.IsTutorial ? 2.5f : timeFinal));
                    // On a career's last level (30, or 20 for Septiembre) the "FINALES" animation
                    // is loaded instead of the normal happy one. Prefabs are loaded from Resources
                    // by the name held in the string fields.
                    if(((GameManager.current.mode == GameMode.CareerClasico && GameSettings.CurrentCareerLevel == 30) ||
                        (GameManager.current.mode == GameMode.CareerZombie && GameSettings.CurrentCareerZombieLevel == 30) ||
                        (GameManager.current.mode == GameMode.CareerSeptiembre && GameSettings.CurrentCareerSeptiembreLevel == 20) ||
                        (GameManager.current.mode == GameMode.CareerSummer && GameSettings.CurrentCareerSummerLevel == 30)))
                        Instantiate(Resources.Load("Animations Taquero/" + happyTaquero2));
                    else
                        Instantiate(Resources.Load("Animations Taquero/" + happyTaquero));
                }
                break;
        }
    }
    void LateUpdate()
    {
        // The back key copies the pause and resume buttons, but it does not stop this object's
        // audio as the pause button does.
        if (Application.platform == RuntimePlatform.Android && Input.GetKeyUp(KeyCode.Escape))
        {
            if (GameManager.current.state == GameState.Playing)
            {
                AudioListener.volume = 0.2f;
                camera.enabled = true;
                GameManager.current.state = GameState.Paused;
                Time.timeScale = 0;
                Sound();
            }
            else if (GameManager.current.state == GameState.Paused)
            {
               
                AudioListener.volume = 1;
                GameManager.current.state = GameState.Playing;
                camera.enabled = false;
                Time.timeScale = 1;
                Sound();
            }
        }
    }
    public void CreateAngryTaquero()
    {
        Instantiate(Resources.Load("Animations Taquero/"+angryTaquero));
    }
    private void LoadNextScene()
    {
        GameSettings.NextScene();
    }

    //-------------------------------------------------------------------
    public void ShowLoading()
    {
        // Nothing is shown when no loading prefab is assigned.
        if (loading)
        {
            Instantiate(loading);
        }
    }
    /// <summary>
    /// Button clips play at once at the main camera. The lose and win clips are played through
    /// iTween.Stab after a one-second delay at half volume. Every case plays only when its clip is
    /// set and sound effects are on.
    /// </summary>
    void Sound()
    {
        switch (GameManager.current.state)
        {
            case GameState.Playing:
            case GameState.Paused:
                if (pauseSoundButton != null && GameSettings.IsSoundFX)
                {
                    timeFinal = pauseSoundButton.length;
                    AudioSource.PlayClipAtPoint(pauseSoundButton, Camera.main.transform.position);
                }
                break;
            case GameState.GameOver:
                if (looseSnd != null && GameSettings.IsSoundFX)
                {
                    timeFinal = looseSnd.length;
                    iTween.Stab(Camera.main.gameObject, iTween.Hash("audioclip", looseSnd, "delay", 1.0f,"volume",0.5f));
                }
                break;
            case GameState.Win:
                if (winSnd != null && GameSettings.IsSoundFX)
                {
                    timeFinal = winSnd.length;
                    iTween.Stab(Camera.main.gameObject, iTween.Hash("audioclip", winSnd, "delay", 1.0f,"volume",0.5f));
                }
                break;
            default:
                break;
        }
    }

    //-------------------------------------------------------------------
    void InicializarTextos()
    {
        // The three button captions are fetched by key from the shared language manager.
        LanguageManagerApp.current.DummyInitialization();

        resumeText = LanguageManagerApp.current.GetStringSpecific("resumeGameButton");
        replayText = LanguageManagerApp.current.GetStringSpecific("replayButton");
        quitText = LanguageManagerApp.current.GetStringSpecific("quitButton");
    }
    /// <summary>
    /// The "comenzar" clip is always loaded into the AudioSource, but it plays only when sound
    /// effects are on.
    /// </summary>
    void StartSound()
    {
        audio.Stop();
        audio.clip = comenzar;
        
        if (GameSettings.IsSoundFX)
            audio.Play();
    }
    /// <summary>
    /// The rects are written for a 960x640 layout and are stretched to the real screen on each
    /// axis. An x of 480 on a 1920-wide screen becomes 960.
    /// </summary>
    void EscalarBotones()
    {
        resumeGameRect.x = resumeGameRect.x * Screen.width / 960f;
        resumeGameRect.y = resumeGameRect.y * Screen.height / 640f;
        resumeGameRect.width = resumeGameRect.width * Screen.width / 960f;
        resumeGameRect.height = resumeGameRect.height * Screen.height / 640f;

        quitRect.x = quitRect.x * Screen.width / 960f;
        quitRect.y = quitRect.y * Screen.height / 640f;
        quitRect.width = quitRect.width * Screen.width / 960f;
        quitRect.height = quitRect.height * Screen.height / 640f;

        replayRect.x = replayRect.x * Screen.width / 960f;
        replayRect.y = replayRect.y * Screen.height / 640f;
        replayRect.width = replayRect.width * Screen.width / 960f;
        replayRect.height = replayRect.height * Screen.height / 640f;
    }
}
