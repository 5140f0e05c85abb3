/*
 * Holds the level prefabs and the index of the active one. Awake hides the prefabs, creates the
 * menu prefab that matches the build mode and, unless developer level mode is on, selects the
 * level from saved data and opens the start screen. StartGame then instantiates the selected level
 * and passes its index to the end-game panel. In demo mode, Start selects level 0 and moves the
 * camera to the game screen.
 */
using UnityEngine;

public class GameController: MonoBehaviour {
	/// <summary>
	/// Game levels
	/// </summary>
	public GameObject[] levels;

	private GameObject level;
	public bool isDemo = false;
	public MenuGames menugames;

	public CameraControllerGames cameraControllerGames;

	/// <summary>
	/// Lazily found on first use and then cached for later calls.
	/// </summary>
	static GameController gameController = null;
	public static GameController getInstance() {
		if(gameController == null) {
			gameController = FindObjectOfType(typeof(GameController)) as GameController;
		}
		return gameController;
	}
	
	void Awake () {
		for(int i = 0; i < levels.Length; i++) {
			// The entries are templates; StartGame only instantiates copies of them.
			levels[i].SetActive(false);
		}

		GameObject geMenusInstantiate = null;
		if(SystemConfig.getInstance().modeCompile == SystemConfig.ModeCompile.Freemium) {
			geMenusInstantiate = Instantiate(Resources.Load ("Prefabs/General/_MenuGamesFreemium"), Vector3.zero, Quaternion.identity) as GameObject;
		} else {
			geMenusInstantiate = Instantiate(Resources.Load ("Prefabs/General/_MenuGames"), Vector3.zero, Quaternion.identity) as GameObject;
		}
		// Both menu variants get the same name, so the rest of the scene sees one object name.
		geMenusInstantiate.name = "_MenuGames";
		menugames = geMenusInstantiate.GetComponent<MenuGames>();

		// Disabled debug level mode
		if(!SystemConfig.getInstance().ModeDeveloperLevels) {
			CameraControllerGames.getInstance().moveToMarker (4);

			// The saved level number is 1-based and _levelActive is 0-based; saved level 1 selects
			// index 0.
			ActiveLevel(PlayerController.getInstance().dataSystem._levelActualPlay - 1);
			
			menugames.ChangeScreen(StatusMenuGames.StartGame);
		}
	}
	/// <summary>
	/// -1 means no level is selected; SetExitGame sets it back to -1.
	/// </summary>
	private int _levelActive = -1;
	
	void Start () {
		if (isDemo) {
			GameObject go = GameObject.Find ("cameraController");
			if (go != null) {
				cameraControllerGames = go.GetComponent<CameraControllerGames> ();
			}

			ActiveLevel (0);
			EtiquetaDemo = Instantiate (Resources.Load ("_EtiquetaDemo")) as GameObject;
			if (cameraControllerGames != null) {
				cameraControllerGames.InstaGoToGameScreen (4);
			}
		}
	}


	public void StartGame() {
		// Sets the time scale back to normal before the level starts.
		Time.timeScale = 1;
		level = Instantiate(levels[this._levelActive], new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
		level.name = "Level";
		level.SetActive(true);


		menugames.gePanelEndGame.GetComponent<MenuEndController>()._level = _levelActive;

	}
	
	public void ActiveLevel(int level) {
		this._levelActive = level;
	}
	
	public int GetLevelActive() {
		return this._levelActive;
	}
	
	public void SetExitGame() {
		this._levelActive = -1;
	}
	public GameObject EtiquetaDemo;
	public TextAsset asset;
}
