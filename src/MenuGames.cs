/*
 * Drives the in-game menu of a level scene: it switches which UI panel is visible, pauses and
 * resumes play, and leaves the scene. ChangeScreen records the current screen in actualScreen and
 * calls SetPause, which freezes Time.timeScale, blocks touches with a prefab parented to the main
 * camera and silences audio. The panel components call back into it through their menuGames
 * reference. Update maps the Escape key to pause or exit, and RequestAlert receives the answer to
 * the cancel-battle alert. Awake links it to the scene's audio manager and hides the panels before
 * any screen is chosen.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public class MenuGames : MonoBehaviour, MenuAlertsUIInterface
{

    public LevelController lvlController;
    
    //controlador touch
	private GameObject GETouchBlock;
	
    /// <summary>
    /// True while SetPause has frozen the game; SetPause compares against it, so repeated calls
    /// with the same value do nothing.
    /// </summary>
    public bool statusPause = false;
    /// <summary>
    /// Screen last set by ChangeScreen. The Game case reads it to skip reinitialising the game
    /// panel when resuming from GamePausa. Awake replaces this initial value with MenuDisabled.
    /// </summary>
    public StatusMenuGames actualScreen = StatusMenuGames.Game;
	public AudioClip MusicaGalactica;
    public bool touchPause = false;
    
    /// <summary>
    /// Operation id passed to ShowAlert2Buttons and matched again in RequestAlert to tell which
    /// alert answered.
    /// </summary>
    private int alertOperation_CancelBattle = 1;


    
    //Paneles
    [Header("Panel Ship")]
    public GameObject gePanelShip;
	public Image geLogoSubject;
	public Text geTitleGame;
	/// <summary>
	/// Indexed by subject number minus one in Start, so subject 1 uses element 0.
	/// </summary>
	public Sprite[] spriteListLogosSubjects;
    [Header("Panel Start Game")]
    public GameObject gePanelStartGame;
    [Header("Panel End Game")]
    public GameObject gePanelEndGame;
    [Header("Panel Game")]
    public GameObject gePanelGame;
    public MenuGamesPanelGame menuGamesPanelGame;
    [Header("Panel Game Pause")]
    public GameObject gePanelPause;
    [Header("Panel Solutions")]
    public GameObject gePanelSolutions;
    [Header("Panel Rate")]
    public GameObject gePanelRate;

    //instances
    [Header("Others")]
    public GameObject geSoundManagerBackGround;
    [Header("Sounds")]
    public AudioClip SiguienteSound;
    public AudioClip AnteriorSound;
    
	public Canvas canvas;

    private void Awake()
    {
        // The audio manager is looked up by object name and given a reference back to this menu.
        // Find returns null when no object has that name, so the scene needs one.
        geSoundManagerBackGround = GameObject.Find("_AudioManager");
        if (geSoundManagerBackGround.GetComponent<AudioManager>() != null)
        {
            geSoundManagerBackGround.GetComponent<AudioManager>().menuGames = this;
        }
        
        // Starts with the game, end, solutions, ship and rate panels hidden.
        ChangeScreen(StatusMenuGames.MenuDisabled);
    }

    // Use this for initialization
    void Start()
    {
        // The levels UI panel, when present, is shown or hidden by a feature flag.
        GameObject ui = GameObject.Find("PanelUI");
        if (ui != null)
        {
        	ui.SetActive(FeaturesController.Instance.enableSceneLevelsUI);
        }

        if (GamesManager.getInstance().myGameSelect != null)
        {
	        // Subject 0 keeps the logo already set in the scene; any other value picks a sprite,
	        // e.g. subject 3 uses spriteListLogosSubjects[2].
	        if (GamesManager.getInstance().myGameSelect.Configsubject != 0)
	        {
				geLogoSubject.sprite = spriteListLogosSubjects [GamesManager.getInstance ().myGameSelect.Configsubject - 1]; 
	        }
			geTitleGame.GetComponent<Text> ().text = GamesManager.getInstance ().myGameSelect.Configcourse.ToString (); 
        }
    }

	
    /// <summary>
    /// Hides the panels that conflict with the requested screen and shows its own panels. It then
    /// calls ShowPanel on the panel that becomes visible so it can refresh itself, and stores the
    /// screen in actualScreen. Values without a case change nothing.
    /// </summary>
    public void ChangeScreen(StatusMenuGames screenMenuMainChange)
    {
        switch (screenMenuMainChange)
        {
            // Hides the game, end, solutions, ship and rate panels; the start and pause panels are
            // left as they are.
            case StatusMenuGames.MenuDisabled:

                if (gePanelGame.activeSelf)
                {
                    gePanelGame.SetActive(false);
                }

                if (gePanelEndGame.activeSelf)
                {
                    gePanelEndGame.SetActive(false);
                }

                if (gePanelSolutions.activeSelf)
                {
                    gePanelSolutions.SetActive(false);
                }

                if (gePanelShip.activeSelf)
                {
                    gePanelShip.SetActive(false);
                }

                if (gePanelRate.activeSelf)
                {
                    gePanelRate.SetActive(false);
                }

                actualScreen = StatusMenuGames.MenuDisabled;

                break;
            case StatusMenuGames.StartGame:
                if (gePanelRate.activeSelf)
                {
                    gePanelRate.SetActive(false);
                }

                if (gePanelEndGame.activeSelf)
                {
                    gePanelEndGame.SetActive(false);
                }

                if (gePanelSolutions.activeSelf)
                {
                    gePanelSolutions.SetActive(false);
                }

                if (!gePanelShip.activeSelf)
                {
                    gePanelShip.SetActive(true);
                }


                // The ship panel stays visible behind the start panel.
                gePanelStartGame.SetActive(true);

                gePanelStartGame.GetComponent<PanelFragmentManagerMenuGames>().ShowPanel();

                actualScreen = StatusMenuGames.StartGame;
                break;

            case StatusMenuGames.Game:
                if (gePanelRate.activeSelf)
                {
                    gePanelRate.SetActive(false);
                }

                if (gePanelStartGame.activeSelf)
                {
                    gePanelStartGame.SetActive(false);
                }

                if (gePanelPause.activeSelf)
                {
                    gePanelPause.SetActive(false);
                }


                if (gePanelShip.activeSelf)
                {
                    gePanelShip.SetActive(false);
                }


                gePanelGame.SetActive(true);

                // When returning from GamePausa the game panel's ShowPanel is skipped, so the
                // question text, lives and stored question position from before the pause are not
                // reset.
                if (actualScreen != StatusMenuGames.GamePausa)
                {
                    gePanelGame.GetComponent<PanelFragmentManagerMenuGames>().ShowPanel();
                }

                actualScreen = StatusMenuGames.Game;
                // Play resumes only after the panels are switched; SetPause(false) does nothing if
                // the game was not paused.
                SetPause(false);

                break;
            case StatusMenuGames.GamePausa:
                // Time is stopped, touches blocked and audio silenced before the pause panel
                // appears over the ship panel.
                SetPause(true);

                gePanelGame.SetActive(false);
                gePanelPause.SetActive(true);
                gePanelPause.GetComponent<PanelFragmentManagerMenuGames>().ShowPanel();
                gePanelShip.SetActive(true);
                actualScreen = StatusMenuGames.GamePausa;
                break;
            case StatusMenuGames.Solutions:
                if (gePanelRate.activeSelf)
                {
                    gePanelRate.SetActive(false);
                }

                if (gePanelGame.activeSelf)
                {
                    gePanelGame.SetActive(false);
                }


                gePanelSolutions.SetActive(true);
                if (!gePanelShip.activeSelf)
                {
                    gePanelShip.SetActive(true);
                }

                actualScreen = StatusMenuGames.Solutions;
                // The solutions panel's ShowPanel may itself call ChangeScreen(EndGame). For that
                // reason actualScreen is set to Solutions before it runs, and it can then be
                // overwritten with EndGame.
                gePanelSolutions.GetComponent<PanelFragmentManagerMenuGames>().ShowPanel();
                break;
            case StatusMenuGames.EndGame:
                if (gePanelRate.activeSelf)
                {
                    gePanelRate.SetActive(false);
                }

                if (gePanelGame.activeSelf)
                {
                    gePanelGame.SetActive(false);
                }

                if (gePanelSolutions.activeSelf)
                {
                    gePanelSolutions.SetActive(false);
                }

                if (!gePanelShip.activeSelf)
                {
                    gePanelShip.SetActive(true);
                }


                gePanelEndGame.SetActive(true);
                gePanelEndGame.GetComponent<PanelFragmentManagerMenuGames>().ShowPanel();
                actualScreen = StatusMenuGames.EndGame;
                break;
            case StatusMenuGames.RateGame:
                if (gePanelEndGame.activeSelf)
                {
                    gePanelEndGame.SetActive(false);
                }

                if (gePanelGame.activeSelf)
                {
                    gePanelGame.SetActive(false);
                }

                if (gePanelSolutions.activeSelf)
                {
                    gePanelSolutions.SetActive(false);
                }

                if (!gePanelShip.activeSelf)
                {
                    gePanelShip.SetActive(true);
                }


                gePanelRate.SetActive(true);
                gePanelRate.GetComponent<PanelFragmentManagerMenuGames>().ShowPanel();
                actualScreen = StatusMenuGames.RateGame;
                break;
        }
    }
	/// <summary>
	/// Creates the touch-blocking prefab once and parents it to the main camera at a fixed local
	/// depth, so it moves with the camera. A second call while it exists does nothing.
	/// </summary>
	private void LockScreen()
	{
		if (GETouchBlock == null)
		{
			GETouchBlock = Instantiate(Resources.Load("Prefabs/General/GETouchBlock"), Vector3.zero, Quaternion.identity) as GameObject;
			GETouchBlock.name = "GETouchBlock";
			
			GETouchBlock.transform.parent = Camera.main.transform;
			GETouchBlock.transform.localPosition = new Vector3(0,0,1.554648f);
		}	
	}
	
	/// <summary>
	/// Destroys the touch blocker if one exists, letting input reach the scene again.
	/// </summary>
	private void UnlockScreen()
	{
		if (GETouchBlock != null)
		{
			Destroy (GETouchBlock);
		}
	}

    /// <summary>
    /// Handles Escape. On the GamesDrop platform it loads the GamesDrop end scene. Otherwise it
    /// pauses, except in GameCenter mode with an accepted battle outside developer-levels mode,
    /// where it asks whether to cancel the battle.
    /// </summary>
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (SystemConfig.getInstance().TipoCompilarPlataforma != SystemConfig.CompilarPlataforma.GamesDrop)
            {
                if (!SystemConfig.getInstance().ModeDeveloperLevels)
                {
                    if (SystemConfig.getInstance().modeCompile == SystemConfig.ModeCompile.GameCenter && PlayerController.getInstance().dataSystem._enanoActual.CurrentBattle.statusBattle == ObjectBattle.StatusBattle.BattleAccepted)
                    {
                        // The answer arrives later through RequestAlert with
                        // alertOperation_CancelBattle.
                        MenuAlertsUI.getInstance().ShowAlert2Buttons( LTController.getInstance().getText("labelCancelBattle"), LTController.getInstance().getText("buttonYes"), LTController.getInstance().getText("buttonNo"), this, alertOperation_CancelBattle);
                    }
                    else
                    {
                        ChangeScreen(StatusMenuGames.GamePausa);
                    }
                }
                else
                {
                    ChangeScreen(StatusMenuGames.GamePausa);
                }
            }
            else
            {
                SceneManager.LoadScene("SceneMenuGamesDropEnd");
            }
        }
    }

    /// <summary>
    /// Exits the game.
    /// </summary>
    public void ExitGame()
    {
        // Unpauses before loading because Time.timeScale is global and would stay at 0 in the next
        // scene.
        SetPause(false);
        geSoundManagerBackGround.GetComponent<AudioManager>().AddMusica(MusicaGalactica);
        geSoundManagerBackGround.GetComponent<AudioManager>().PlayMusica();

        // Freemium builds go to the levels scene. Other builds go to the GamesDrop start scene on
        // that platform and to the main scene elsewhere.
        if (SystemConfig.getInstance().modeCompile != SystemConfig.ModeCompile.Freemium)
        {
            if (SystemConfig.getInstance().TipoCompilarPlataforma != SystemConfig.CompilarPlataforma.GamesDrop)
            {
                SceneManager.LoadScene("SceneMain");
            }
            else
            {
                //Si estoy en games drop, vuelvo a la scena de games drop
                if (SystemConfig.getInstance().TipoCompilarPlataforma == SystemConfig.CompilarPlataforma.GamesDrop)
                {
                    SceneManager.LoadScene("SceneMenuGamesDropStart");
                }
            }
        }
        else
        {
            SceneManager.LoadScene("SceneLevels");
        }
    }

    /// <summary>
    /// Sets the pause.
    /// </summary>
    /// <param name="pause">If set to <c>true</c> pause.</param>
    public void SetPause(bool pause)
    {
        // Acts only on a change of state. This makes calling it twice with the same value
        // harmless, as happens when OnClickMenuPause and ChangeScreen(GamePausa) both pause.
        if (statusPause != pause)
        {
            if (pause)
            {
                LockScreen();
                Time.timeScale = 0;
                statusPause = true;
                // Both camera audio controllers are optional; each is paused only if attached.
                if (Camera.main.GetComponent<AudiosInglesController>() != null)
                {
                    Camera.main.GetComponent<AudiosInglesController>().PauseAllAudios();
                }

                if (Camera.main.GetComponent<AudiosInglesResourcesController>() != null)
                {
                    Camera.main.GetComponent<AudiosInglesResourcesController>().PauseAudio();
                }

                geSoundManagerBackGround.GetComponent<AudioManager>().StopAllSounds();
            }
            else
            {
                UnlockScreen();
                Time.timeScale = 1;
                geSoundManagerBackGround.GetComponent<AudioManager>().CheckSoundAndMusic();
                statusPause = false;
            }
        }
    }

	/// <summary>
	/// Pauses from outside the menu only for a GameCenter build that is not in developer mode, not
	/// on GamesDrop and has no alert open, and also clears the login flag. A GamesPPD build instead
	/// resumes and replays music; any other case does nothing.
	/// </summary>
	public void ForcePause()
	{
        // NO EJECUTAMOS SI EL MENU ESTA ACTIVO O SI ESTAMOS EN MODO DESARROLLADOR
        if (!SystemConfig.getInstance().ModeDeveloper && SystemConfig.getInstance().TipoCompilarPlataforma != SystemConfig.CompilarPlataforma.GamesDrop && !MenuAlertsUI.getInstance().IsShowAlert() && SystemConfig.getInstance().modeCompile == SystemConfig.ModeCompile.GameCenter )
        {
                ChangeScreen(StatusMenuGames.GamePausa);
                PlayerController.getInstance().dataSystem._login = false;
        }
        else
        {
            if (SystemConfig.getInstance().modeCompile == SystemConfig.ModeCompile.GamesPPD)
            {
                SetPause(false);
                geSoundManagerBackGround.GetComponent<AudioManager>().PlayMusica();
            }
        }
	}

    /// <summary>
    /// Callback from MenuAlertsUI. Only button 1 of the cancel-battle alert acts: it reports the
    /// battle result through the level controller, then leaves the scene. Any other answer does
    /// nothing here.
    /// </summary>
    public void RequestAlert(object myobject, int operationAlert, int button)
    {
        if (operationAlert == alertOperation_CancelBattle)
        {
            if (button == 1)
            {
                lvlController.SendResultBattle(true);
                ExitGame();
            }

        }
    }
}
