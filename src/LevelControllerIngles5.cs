/*
 * Runs one level of a grid-walking vocabulary game. Start picks a map (map A for levels 1 and 2,
 * map B for 3 and 4, or a random level from 1 to 3 in bonus mode), loads the matching questions
 * and, after a short delay, spawns the player on a cell of the map grid. Panel buttons arrive
 * through OnClickButtonPanel, which turns the player or steps it with CalculateMove over
 * actualMaps, then redraws the highlighted next cell and the building label through
 * RedrawZoneCanMove and CheckBuildingOnFront. Done compares the building in front with the current
 * question's tipo and routes to RightAnswer or FailAnswer, whose delayed coroutines end in
 * NextMoving to drop the answered question and spawn the next. On map B the player must first walk
 * into a helper robot before the question is revealed, and camera pan, pinch zoom and a looping
 * decorative plane run from Update.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Overrides Start, Update, ExitGame and NextExerciseBonus5Level, and relies on inherited flags and
/// counters (level, level5Bonus, move, startGame, waitToFinish, die, exercise, exerciseNow) and on
/// inherited timer and scoring calls.
/// </summary>
public class LevelControllerIngles5 : LevelController
{
	/// <summary>
	/// Questions left in the current round. NextMoving removes the answered one at index move and,
	/// when the list empties, LoadQuestions refills it, so a question is always available for the
	/// next pick.
	/// </summary>
	private List<JugadaRespuestasGeneral> actualJugadaRespuestas = new List<JugadaRespuestasGeneral>();
    /// <summary>
    /// Map grid set in Start: actualMaps[y].CoordinatesX[x] is one cell. Answerindex -1 marks a
    /// walkable cell and any other value a building number, and IndexGameObjectPosition selects the
    /// marker object in groupListPositionsMapIngles5.myGroupListPositionsMaps whose position is the
    /// cell's world position.
    /// </summary>
    private List<InfoMapsCoordinatesXIngles5> actualMaps = new List<InfoMapsCoordinatesXIngles5>();
    /// <summary>
    /// Holds the per-cell marker objects; their sprites are hidden in Start and re-shown only as
    /// the highlighted cell ahead of the player.
    /// </summary>
    private GroupListPositionsMapIngles5 groupListPositionsMapIngles5;

    /// <summary>
    /// Input lock for the move, turn, done, reset and undo buttons, which each set it on entry. It
    /// is cleared when a step's tween completes, straight away for turns and refused steps, and by
    /// NextMoving for a new question. It starts true so those buttons do nothing before a player
    /// exists, and SetAnswers clears it.
    /// </summary>
    bool blockButton = true;

    [Header ("PROGRESSBAR")]
    public GameObject progressBarTimerGame;
    private GameObject GEInstantiateProgressBarTimerGame;

    [Header("LIVES")]
	public GameObject GEHeartController;
    private GameObject GEInstantiateHeartController;
	
	[Header ("AUDIOS")]
	public AudioManager AudioManager;
	public AudioClip hitSound;
	public AudioClip failSound;
    public AudioClip pasosSound;
    public AudioClip ambientalSound;
    public AudioClip clicSound;
    public AudioClip gameMusic;

    [Header ("EFFECTS GAME")]
    public GameObject GEEffectRightAnswer;
    public GameObject GEEffectFailAnswer;
    public GameObject GEEffectFailRobot;
    public GameObject GEEffectEnterBit;
    public GameObject GEEffectHelp;
    public GameObject GEEffectHelpShadow;
    public GameObject hitEffect;

    [Header ("MAPS")]
    public GameObject geLevelIngles5MapA;
    public GameObject geLevelIngles5MapB;
    GameObject GEInstantiateLevelIngles5;

    [Header ("CANVAS GAME")]
	public GameObject GEPanel;
	private GameObject GEInstantiateGEPanel;

	[Header ("PLAYER")]
	public GameObject GEPlayer;
	private GameObject GESpritePlayer;
	private GameObject GEInstantiatePlayer;

    [Header("BIT HELP")]
    public GameObject GEBitHelp;
    public GameObject GEInstantiateBitHelp;

    [Header ("SPECIFIC GAME")]
	private int actualPositionX;
	/// <summary>
	/// Zero-based row of the player; facing 1 moves toward row 0.
	/// </summary>
	private int actualPositionY;
    /// <summary>
    /// Facing from 0 to 3: 0 steps to column+1, 1 to row-1, 2 to column-1, 3 to row+1.
    /// RotationPlayer decrements it for a right turn and increments it for a left turn, wrapping at
    /// both ends.
    /// </summary>
    private int orientationMove;
    /// <summary>
    /// World position before the last step, restored by Undo.
    /// </summary>
    private Vector3 previousMove;
    /// <summary>
    /// World position a question starts from, restored by Reset; moveComplete moves it to the
    /// robot's cell once the robot is reached.
    /// </summary>
    private Vector3 startMove;
    /// <summary>
    /// Facing at question start, restored by Reset.
    /// </summary>
    private int startOrientation;
    /// <summary>
    /// Grid index before the last step, paired with previousMove for Undo.
    /// </summary>
    private Vector2 lastMoveIndexXY;
    /// <summary>
    /// Whether the last undoable action was a step (true) or a turn (false); Undo uses it to choose
    /// what to revert.
    /// </summary>
    private bool isMove;
    /// <summary>
    /// Facing before the last turn, restored by Undo when isMove is false.
    /// </summary>
    private int lastOrientationChange;
    /// <summary>
    /// Only one action can be undone: each successful step or turn sets this, and Undo, Reset, Done
    /// in help mode and NextMoving clear it.
    /// </summary>
    private bool canUndo;
    /// <summary>
    /// True while, on map B, the player still has to reach the robot; steps and turns are then not
    /// counted and Done pushes into the robot instead of answering.
    /// </summary>
    private bool help;
    /// <summary>
    /// Steps and turns counted toward the current question; CheckCountsMoves and RightAnswer
    /// compare it with the start point's distance for the asked building.
    /// </summary>
    public int countMoves;
    /// <summary>
    /// Cells crossed by the current step command; SetPlayerPosition scales the tween at 0.7 s per
    /// cell.
    /// </summary>
    private int countCellsMove;
    /// <summary>
    /// Full-screen rectangle for the red failure overlay drawn in OnGUI; FailAnswer and
    /// WaitForExitBackground tween its alpha.
    /// </summary>
    private LTRect bRectDanger;
    public Texture2D backgroundDanger;
    /// <summary>
    /// While true, OnGUI draws backgroundDanger over the whole screen.
    /// </summary>
    private bool showDanger;
    private Vector3 v3ViewPort;
    /// <summary>
    /// Largest orthographic size allowed by pinch and the zoom-out button, and the size that
    /// CenterCamera and resetZoom return to.
    /// </summary>
    private float minZoom;
    private float factorwidht;
    /// <summary>
    /// Camera position captured in Start before any panning; CenterCamera and
    /// WaitForStartContinueExercise move back to it.
    /// </summary>
    private Vector3 targetCameraPosition;
    /// <summary>
    /// While true, Update grows the orthographic size by one frame's deltaTime per frame, capped at
    /// minZoom; tweenFinished clears it.
    /// </summary>
    private bool resetZoom;

    /// <summary>
    /// Candidate camera position for the current drag, kept only if it lies within the limits.
    /// </summary>
    private Vector3 position; 
    /// <summary>
    /// Screen point where the current press began.
    /// </summary>
    private Vector3 hit_position = Vector3.zero;
    private Vector3 current_position = Vector3.zero;
    private Vector3 direction;
    /// <summary>
    /// Camera position when the press began; drags are measured from it, not from the previous
    /// frame.
    /// </summary>
    private Vector3 camera_position = Vector3.zero;
    public float perspectiveZoomSpeed = 0.5f;
    public float orthoZoomSpeed = 0.5f;
    /// <summary>
    /// When true, LeftMouseDrag does not pan.
    /// </summary>
    public bool buttonDown = false;

    /// <summary>
    /// Allowed range for the camera's x (limitsxL to limitsxR) and y (limitsyBottom to limitsyTop)
    /// while dragging.
    /// </summary>
    public float limitsxR = 5f;
    public float limitsxL = 5f;
    public float limitsyTop = 15f;
    public float limitsyBottom = 13f;

    [Header ("PLANE")]
    public GameObject plane12GE;
    public GameObject plane34GE;
    GameObject plane12;
    GameObject plane34;
    /// <summary>
    /// Set as soon as Flying starts and cleared by RestoreFlyVariable at the end of take-off, so
    /// Update runs one flight at a time.
    /// </summary>
    bool flying;
    /// <summary>
    /// Found by name in Start; both plane paths pass through its position.
    /// </summary>
    GameObject landingStrip;
    public GameObject landingEffectGE;
    /// <summary>
    /// Three landing points and four take-off points, filled once by InitializePlanePath from the
    /// camera's starting view, so they do not follow later pans.
    /// </summary>
    private Vector3[] planePathLanding = new Vector3[3];
    private Vector3[] planePathTakeOff = new Vector3[4];
    public float planeSpeed = 0.5f;
    public Sprite spriteZoneOk;

    /// <summary>
    /// Marker objects lit as the next cell in each direction; RedrawZoneCanMove lights at most one
    /// of them, the one ahead, and hides the rest.
    /// </summary>
    GameObject GEZoneOkPositionLeft;
    GameObject GEZoneOkPositionRight;
    GameObject GEZoneOkPositionUp;
    GameObject GEZoneOkPositionDown;
    public GameObject geLevel;

	[Header("FLECHA")]
	public GameObject FlechaEdificio;
	GameObject FlechaEdificioInstantiated;
	public float RecY = 1.6f;
	/// <summary>
	/// Building names keyed by Answerindex, one table per map; CheckBuildingOnFront uses them for
	/// the arrow label.
	/// </summary>
	Dictionary<int, string> NombresEdificiosMapa12;
	Dictionary<int, string> NombresEdificiosMapa34;

	/// <summary>
	/// Particle effect spawned under the player in SetAnswers; the first step, turn or Done
	/// destroys it after 3 s.
	/// </summary>
	GameObject EfectoCelestial;
	/// <summary>
	/// Help effect at the robot, spawned only by WaitForStartSecuencialSpeak and removed when the
	/// robot is reached or the game exits.
	/// </summary>
	GameObject EfectoAyudaInstanciado;

    /// <summary>
    /// Supplies the start points for player and robot, each with a one-based grid index, an initial
    /// rotation and a per-building distance table.
    /// </summary>
    DistancesControllerIngles5 distancesController;

    /// <summary>
    /// Player's start point for the current question.
    /// </summary>
    RespawnPoint actualRespawnPoint;
    /// <summary>
    /// Robot's position for the current question on map B.
    /// </summary>
    RespawnPoint actualRespawnPointRobot;

    /// <summary>
    /// Level actually played: it equals level, or in bonus mode a random value from 1 to 3. Values
    /// 1 and 2 use map A and direct questions; 3 and 4 use map B and the robot step.
    /// </summary>
    int randLevel;

    /// <summary>
    /// Running WaitforFinishAudio; it is stopped before a new question audio starts so an older
    /// timer does not call DeleteAudioToSpeak during the new clip.
    /// </summary>
    Coroutine coroutineFinishAudio;

	/// <summary>
	/// Sets up the camera, map, questions, HUD, plane, audio and building names; the first question
	/// is placed 0.5 s later by WaitForStartSecuencialSpeak, so the player, start point and
	/// counters are not yet set when Start returns.
	/// </summary>
	public override void Start()
    {
		base.Start();
        startGame = true;

        Camera.main.orthographic = true;
        // scaleheight is the window aspect divided by 16:9; a 4:3 screen gives 1.333 / 1.778 =
        // 0.75, which is at or below 0.76 and selects the larger 3.04 size in the else branch.
        float targetaspect = 16.0f / 9.0f;
        float windowaspect = (float)Screen.width / (float)Screen.height;
        float scaleheight = windowaspect / targetaspect;
        if(randLevel == 1 || randLevel == 2)
        {
            minZoom = 2.3f;
        }
        else
        {
            if (scaleheight <= 0.76f)
            {
                minZoom = 3.04f;
            }
            else
            {
                minZoom = 2.3f;
            }
        }
        
        Camera.main.orthographicSize = minZoom;
        // Captured right after the size is set and before any pan, so it serves as the home
        // position.
        targetCameraPosition = Camera.main.transform.position;
        
        distancesController = GameObject.Find("DistancesControllerIngles5").GetComponent<DistancesControllerIngles5>();

        // Random.Range with int bounds excludes the upper one, so bonus mode plays level 1, 2 or
        // 3.
        if (level5Bonus)
        {
            randLevel = UnityEngine.Random.Range(1, 4);
        }
        else
        {
            randLevel = level;
        }

        // Levels 1 and 2 share map A and levels 3 and 4 share map B. The map data must be loaded
        // into the singleton before Map is read below, and each branch halves the scale of its own
        // background object, found under a different name.
        if (randLevel == 1 || randLevel == 2)
        {
            MapsIngles5.getInstance().LoadMap1();
            GEInstantiateLevelIngles5 = (GameObject)Instantiate(geLevelIngles5MapA);
            GameObject bakcground12 = GameObject.Find("BackGround");
            bakcground12.transform.localScale *= 0.5f;
        }
        else
        {
            MapsIngles5.getInstance().LoadMap2();
            GEInstantiateLevelIngles5 = (GameObject)Instantiate(geLevelIngles5MapB);
            GameObject bakcground34 = GameObject.Find("Background");
            bakcground34.transform.localScale *= 0.5f;
        }

        actualMaps = MapsIngles5.getInstance().Map;

        // Reads randLevel, so it must follow the level choice above.
        LoadQuestions();

		// Narrow screens get a fixed factor; from 16:9 upward it grows in proportion, e.g.
		// scaleheight 1 gives 0.027 / 0.84375 = 0.032.
		if (scaleheight < 1.0f)
        {
			if (scaleheight <= 0.76f)
			{
				factorwidht = 0.04f;
				v3ViewPort.Set (factorwidht, 0,0);
			}
			else
			{
				factorwidht = 0.03f;
				v3ViewPort.Set (factorwidht, 0,0);
			}
			
		}
		else
        {
			factorwidht = (scaleheight*(0.027f))/0.843750f;
			v3ViewPort.Set (factorwidht, 0,0);
		}

		v3ViewPort.Set(0f, -0.055f, 0f);
		// The object named Level receives the plane's iTween completion messages, LandingEffects
		// and RestoreFlyVariable.
		geLevel = GameObject.Find ("Level");

		v3ViewPort.Set (0.055f, 0f, 0f);
		v3ViewPort.Set(0f, -0.09f, 0f);
        GEInstantiateProgressBarTimerGame = (GameObject)Instantiate(progressBarTimerGame);
        GEInstantiateProgressBarTimerGame.GetComponent<ProgressBarTimerGameController>().Level = this.gameObject;
        // Hearts exist only outside bonus mode; FailAnswer checks for the object before removing a
        // life.
        if (!level5Bonus)
        {
            GEInstantiateHeartController = (GameObject)Instantiate(GEHeartController);
            GEInstantiateHeartController.GetComponent<HeartsController>().levelcontroller = this;
        }

        GEInstantiateGEPanel = (GameObject)Instantiate(GEPanel);
		// The panel gets a reference back so its buttons can reach OnClickButtonPanel.
		GEInstantiateGEPanel.transform.parent = transform.parent;
		GEInstantiateGEPanel.GetComponent<GUIIngles5>().levelControllerIngles5 = this;

        if (randLevel == 1 || randLevel == 2)
        {
            plane12 = Instantiate(plane12GE);
            // Starts outside the view, at viewport coordinates beyond 0 to 1, at the first point
            // of the landing path.
            plane12.transform.position = Camera.main.ViewportToWorldPoint(new Vector3(-1.1f, 1.4f, 0));
            plane12.transform.parent = transform;
        }
        else
        {
            plane34 = Instantiate(plane34GE);
            plane34.transform.position = Camera.main.ViewportToWorldPoint(new Vector3(1.5f, 1.4f, 0));
            plane34.transform.parent = transform;
        }
        landingStrip = GameObject.Find("LandingStrip");
        // Must follow the landingStrip lookup and the level choice, both of which it reads.
        InitializePlanePath();

        GameObject _GroupListPositionsMap = GameObject.Find("GEListGroupPositionsWalk");
        groupListPositionsMapIngles5 = _GroupListPositionsMap.GetComponent<GroupListPositionsMapIngles5>();
        
        // All cell markers start hidden; RedrawZoneCanMove re-enables only the cell ahead of the
        // player.
        Component[] spritesInGroup = _GroupListPositionsMap.GetComponentsInChildren<SpriteRenderer>();

        foreach (SpriteRenderer spriteR in spritesInGroup)
        {
            spriteR.enabled = false;
        }

		AudioManager = GameObject.Find("_AudioManager").GetComponent<AudioManager>();
		// Sounds are registered under string keys that PlayFX and SetToggle use later; the
		// footstep toggle is switched on when a step starts and off in moveComplete.
		AudioManager.AddFX("Fail", this.failSound);
		AudioManager.AddFX("Hit", this.hitSound);
        AudioManager.AddToggle("Pasos", this.pasosSound, 1f);
        AudioManager.AddToggle("Ambiental", this.ambientalSound, 0.4f);
        AudioManager.AddFX("Click", this.clicSound);
		AudioManager.AddMusica(this.gameMusic);
		AudioManager.SetToggle("Ambiental", true);
		AudioManager.PlayMusica();

        // Random question index into the list LoadQuestions has just filled.
        move = UnityEngine.Random.Range(0, actualJugadaRespuestas.Count);

        StartCoroutine(WaitForStartSecuencialSpeak(0.5f));

		// Full-screen rectangle for the failure overlay.
		bRectDanger = new LTRect(0,0, Screen.width, Screen.height, 1, 0);

		FlechaEdificioInstantiated = (GameObject)Instantiate(FlechaEdificio, new Vector3(0,0,0), Quaternion.identity);
		FlechaEdificioInstantiated.transform.parent = transform;


        // Keys match the Answerindex values stored on map A's cells.
        NombresEdificiosMapa12 = new Dictionary<int, string>();

        NombresEdificiosMapa12.Add(1, "Hospital");
        NombresEdificiosMapa12.Add(2, "Theatre");
        NombresEdificiosMapa12.Add(3, "Cinema");
        NombresEdificiosMapa12.Add(4, "Castle");
        NombresEdificiosMapa12.Add(5, "Police Station");
        NombresEdificiosMapa12.Add(6, "Prison");
        NombresEdificiosMapa12.Add(7, "Library");
        NombresEdificiosMapa12.Add(8, "Park");
        NombresEdificiosMapa12.Add(9, "Coffee Shop");
        NombresEdificiosMapa12.Add(10, "Market");
        NombresEdificiosMapa12.Add(11, "Bus Station");
        NombresEdificiosMapa12.Add(12, "Swimming Pool");
        NombresEdificiosMapa12.Add(13, "Computer Shop");
        NombresEdificiosMapa12.Add(14, "Fire Station");
        NombresEdificiosMapa12.Add(15, "Zoo");
        NombresEdificiosMapa12.Add(16, "Sport Centre");
        NombresEdificiosMapa12.Add(17, "Museum");
        NombresEdificiosMapa12.Add(18, "School");
        NombresEdificiosMapa12.Add(19, "Hotel");
        NombresEdificiosMapa12.Add(20, "Beach");
        NombresEdificiosMapa12.Add(21, "Airport");


        // Keys match the Answerindex values stored on map B's cells.
        NombresEdificiosMapa34 = new Dictionary<int, string>();
        NombresEdificiosMapa34.Add(1, "Theatre");
        NombresEdificiosMapa34.Add(2, "Cinema");
        NombresEdificiosMapa34.Add(3, "Castle");
        NombresEdificiosMapa34.Add(4, "Police Station");
        NombresEdificiosMapa34.Add(5, "Library");
        NombresEdificiosMapa34.Add(6, "Bus Station");
        NombresEdificiosMapa34.Add(7, "Sport Centre");
        NombresEdificiosMapa34.Add(8, "Coffee Shop");
        NombresEdificiosMapa34.Add(9, "Market");
        NombresEdificiosMapa34.Add(10, "Computer Shop");
        NombresEdificiosMapa34.Add(11, "Fire Station");
        NombresEdificiosMapa34.Add(12, "Zoo");
        NombresEdificiosMapa34.Add(13, "Airport");
        NombresEdificiosMapa34.Add(14, "Museum");
        NombresEdificiosMapa34.Add(15, "School");
        NombresEdificiosMapa34.Add(16, "Hotel");
        NombresEdificiosMapa34.Add(17, "Hospital");
        NombresEdificiosMapa34.Add(18, "Bookshop");
        NombresEdificiosMapa34.Add(19, "Restaurant");
        NombresEdificiosMapa34.Add(20, "Train Station");
        NombresEdificiosMapa34.Add(21, "Park");
        NombresEdificiosMapa34.Add(22, "Supermarket");
        NombresEdificiosMapa34.Add(23, "Football Stadium");
        NombresEdificiosMapa34.Add(24, "Prison");
        NombresEdificiosMapa34.Add(25, "Swimming Pool");

        // Runs before any start point exists; the start point check inside guards this, and the
        // panel buttons are still refreshed.
        CheckCountsMoves();
	}

    /// <summary>
    /// Fills actualJugadaRespuestas for randLevel: one level's set normally, or the two levels
    /// sharing the map in bonus mode (1 and 2, or 3 and 4). Outside bonus mode a randLevel other
    /// than 1 to 4 leaves the list unchanged. It replaces the whole list, which is how NextMoving
    /// restarts an exhausted round.
    /// </summary>
    void LoadQuestions()
    {
        if (!level5Bonus)
        {
            if (randLevel == 1)
            {
                actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[] { 1 }, loadCustomQuestion);
            }

            if (randLevel == 2)
            {
                actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[] { 2 }, loadCustomQuestion);
            }

            if (randLevel == 3)
            {
                actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[] { 3 }, loadCustomQuestion);
            }

            if (randLevel == 4)
            {
                actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[] { 4 }, loadCustomQuestion);
            }
        }
        else
        {
            if (randLevel == 1 || randLevel == 2)
            {
                actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[] { 1,2 },loadCustomQuestion);
            }
            else
            {
                actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[] { 3, 4 },loadCustomQuestion);
            }
        }
    }

    /// <summary>
    /// Camera input and the plane loop are skipped while waitToFinish is set, and base.Update is
    /// skipped with them.
    /// </summary>
    public override void Update()
    {
        if (!waitToFinish)
        {
            PinchZoom();
            // The press start and camera position are stored once per press, so drag offsets are
            // always measured from where the press began.
            if (Input.GetMouseButtonDown(0))
            {
                hit_position = Input.mousePosition;
                camera_position = Camera.main.transform.position;
            }
            //Pans Camera if single touch       
            if (Input.GetMouseButton(0))

            {
                current_position = Input.mousePosition;
                if (current_position!= hit_position)
                {
                    LeftMouseDrag();
                }
            }
            // Zoom-out after an exercise: going from 1.5 to a minZoom of 2.3 takes about 0.8 s of
            // frames.
            if (resetZoom)
            {
                Camera.main.orthographicSize = Camera.main.orthographicSize + Time.deltaTime;

                if (Camera.main.orthographicSize > minZoom)
                {
                    Camera.main.orthographicSize = minZoom;
                }
            }
            // Flying sets flying before its first yield, so this starts a single flight and no
            // further one until RestoreFlyVariable runs.
            if (!flying)
            {
                StartCoroutine(Flying(1f));
            }
            base.Update();
        }
    }

    /// <summary>
    /// Waits sec, then moves the plane along planePathLanding at planeSpeed; iTween calls
    /// LandingEffects on geLevel at the end, which chains TakeOff and finally RestoreFlyVariable.
    /// </summary>
    IEnumerator Flying (float sec)
    {
        flying = true;
        yield return new WaitForSeconds(sec);
        if (randLevel == 1 || randLevel == 2)
        {
            iTween.MoveTo(plane12, iTween.Hash("path", planePathLanding, "speed", planeSpeed, "easetype", "linear", "onComplete", "LandingEffects", "onCompleteTarget", geLevel));
        }
        else
        {
            iTween.MoveTo(plane34, iTween.Hash("path", planePathLanding, "speed", planeSpeed, "easetype", "linear", "onComplete", "LandingEffects", "onCompleteTarget", geLevel));
        }
    }

    /// <summary>
    /// Spawns the landing effect where the plane stopped and schedules take-off after a random 1.5
    /// to 5.5 s.
    /// </summary>
    void LandingEffects()
    {
        if (randLevel == 1 || randLevel == 2)
        {
            Instantiate(landingEffectGE, plane12.transform.position, Quaternion.identity);
        }
        else
        {
            Instantiate(landingEffectGE, plane34.transform.position, Quaternion.identity);
        }
        StartCoroutine(TakeOff(UnityEngine.Random.Range(1.5f, 5.5f)));
    }

    /// <summary>
    /// Flies the take-off path off screen; its completion clears flying so Update starts the next
    /// loop.
    /// </summary>
    IEnumerator TakeOff(float sec)
    {
        yield return new WaitForSeconds(sec);
        if (randLevel == 1 || randLevel == 2)
        {
            iTween.MoveTo(plane12, iTween.Hash("path", planePathTakeOff, "speed", planeSpeed, "easetype", "linear", "onComplete", "RestoreFlyVariable", "onCompleteTarget", geLevel));
        }
        else
        {
            iTween.MoveTo(plane34, iTween.Hash("path", planePathTakeOff, "speed", planeSpeed, "easetype", "linear", "onComplete", "RestoreFlyVariable", "onCompleteTarget", geLevel));
        }
    }

    void RestoreFlyVariable()
    {
        flying = false;
    }

    /// <summary>
    /// Two-finger zoom. deltaMagnitudeDiff is the previous finger distance minus the current one,
    /// so pinching in gives a positive value and enlarges the orthographic size, zooming out. The
    /// new size must stay strictly between 1 and minZoom, otherwise that frame's change is dropped,
    /// not clamped: size 2.0 with fingers 0.4 px closer and speed 0.5 gives 2.2, which a minZoom of
    /// 2.3 accepts, while 1 px closer gives 2.5 and is ignored.
    /// </summary>
    private void PinchZoom()
    {
        if(Input.touchCount == 2)
        {
            Touch t1 = Input.GetTouch(0);
            Touch t2 = Input.GetTouch(1);

            Vector2 tOldPos1 = t1.position - t1.deltaPosition;
            Vector2 tOldPos2 = t2.position - t2.deltaPosition;

            var prevTouchDelta = (tOldPos1 - tOldPos2).magnitude;
            var touchDelta = (t1.position - t2.position).magnitude;

            var deltaMagnitudeDiff = prevTouchDelta - touchDelta;

            if (Camera.main.orthographic)
            {
                if(Camera.main.orthographicSize + deltaMagnitudeDiff*orthoZoomSpeed > 1)
                {
                    if ((Camera.main.orthographicSize + deltaMagnitudeDiff * orthoZoomSpeed < minZoom && (randLevel == 1 || randLevel == 2)) ||
                    (Camera.main.orthographicSize + deltaMagnitudeDiff * orthoZoomSpeed < minZoom && (randLevel == 3 || randLevel == 4)))
                    {
                        Camera.main.orthographicSize += deltaMagnitudeDiff * orthoZoomSpeed;
                    }
                }
            }   
            else
            {
                // Perspective cameras change field of view instead, clamped to a valid angle.
                Camera.main.fieldOfView += deltaMagnitudeDiff * perspectiveZoomSpeed;
                Camera.main.fieldOfView = Mathf.Clamp(Camera.main.fieldOfView, 0.1f, 179.9f);
            }
        }
    }
    /// <summary>
    /// Pans the camera so the map follows the pointer: the world-space offset between the press
    /// point and the current point is negated and added to the camera position saved at press time.
    /// A result inside all four limits is taken as it is. Otherwise only the first limit broken,
    /// checked in the order left, right, bottom, top, is pinned and the other axis keeps the
    /// camera's current value: a target x of 6 with limitsxR 5 sets x to 5 and leaves y unchanged
    /// this frame.
    /// </summary>
    void LeftMouseDrag()
    {
        if (!buttonDown)
        {
            current_position.z = hit_position.z = camera_position.y;
            direction = Camera.main.ScreenToWorldPoint(current_position) - Camera.main.ScreenToWorldPoint(hit_position);
            direction = direction * -1;
            position = camera_position + direction;

            if (position.x >= limitsxL && position.x <= limitsxR && position.y >= limitsyBottom && position.y <= limitsyTop)
            {
                Camera.main.transform.position = position;
            }
            else
            {
                if (position.x < limitsxL)
                {
                    Camera.main.transform.position = new Vector3(limitsxL, Camera.main.transform.position.y, Camera.main.transform.position.z);
                    position = new Vector3(limitsxL, position.y, position.z);
                }
                else if (position.x > limitsxR)
                {
                    Camera.main.transform.position = new Vector3(limitsxR, Camera.main.transform.position.y, Camera.main.transform.position.z);
                    position = new Vector3(limitsxR, position.y, position.z);
                }
                else if(position.y < limitsyBottom)
                {
                    Camera.main.transform.position = new Vector3(Camera.main.transform.position.x, limitsyBottom, Camera.main.transform.position.z);
                    position = new Vector3(position.x, limitsyBottom, position.z);
                }
                else if (position.y > limitsyTop)
                {
                    Camera.main.transform.position = new Vector3(Camera.main.transform.position.x, limitsyTop, Camera.main.transform.position.z);
                    position = new Vector3(position.x, limitsyTop, position.z);
                }
            }       
        }
    }


    /// <summary>
    /// Places the first question after the start delay. SetAnswers spawns the player first. Map A
    /// then speaks the question and runs the timer, while map B pauses the timer, shows the robot
    /// help text and places the robot, pulses its GEHelp child and parents a shadow effect to its
    /// GEShadow child.
    /// </summary>
    IEnumerator WaitForStartSecuencialSpeak(float sec)
	{
		yield return new WaitForSeconds(sec);

        startGame = true;
        
        SetAnswers(actualJugadaRespuestas[move]);

        if(randLevel == 1 || randLevel == 2)
        {
            ContinueGameTime();

            SetQuestion(actualJugadaRespuestas[move].pregunta);
            Camera.main.GetComponent<AudiosInglesController>().startAudioPregunta(actualJugadaRespuestas[move].preguntaaudio);

            // WaitforFinishAudio waits for the clip's length and then calls DeleteAudioToSpeak.
            float timeTofinishAudio = Camera.main.GetComponent<AudiosInglesController>().LenghtAudioPregunta(actualJugadaRespuestas[move].preguntaaudio);
            coroutineFinishAudio = StartCoroutine(WaitforFinishAudio(timeTofinishAudio));
            help = false;
        }
        else
        {
            help = true;
            PauseGameTime(true);
            SetQuestion(LTController.getInstance().getText("ingles5a-robotHelp"));

            GEInstantiateBitHelp = (GameObject)Instantiate(GEBitHelp);
            // Robot indices are one-based, hence the -1 on both row and column.
            actualRespawnPointRobot = distancesController.GetRobotRespawn();

            GEInstantiateBitHelp.transform.position =
                groupListPositionsMapIngles5.
                myGroupListPositionsMaps[
                    actualMaps[(int)actualRespawnPointRobot.indexPosition.y - 1].CoordinatesX[(int)actualRespawnPointRobot.indexPosition.x - 1].IndexGameObjectPosition].transform.position;
            GameObject GEEffectHelpInstantiateShadow = Instantiate(GEEffectHelpShadow, new Vector3(0, 0, 0), Quaternion.Euler(0, 90, 270)) as GameObject;

            EfectoAyudaInstanciado = (GameObject)Instantiate(GEEffectHelp, GEInstantiateBitHelp.transform.position, Quaternion.Euler(-90, 0, 0));

            if (GEInstantiateBitHelp.transform.childCount > 0)
            {
                foreach (Transform child in GEInstantiateBitHelp.transform)
                {
                    if (child.name.Equals("GEHelp"))
                    {
                        // Makes the help sprite pulse between its alpha and 0.4 every 0.5 s until
                        // the robot is destroyed.
                        LeanTween.alpha(child.gameObject, 0.4f, 0.5f).setLoopPingPong();
                    }

                    if (child.name.Equals("GEShadow"))
                    {
                        GEEffectHelpInstantiateShadow.transform.position = child.transform.position;
                        GEEffectHelpInstantiateShadow.transform.parent = child.transform;
                    }
                }
            }
        }
	}

    /// <summary>
    /// Spawns the player for a new question at the start point that distancesController gives for
    /// randLevel, converting its one-based index to actualPositionX and actualPositionY. It records
    /// the start position and facing for Reset and Undo, finds the GESpritePlayer child that
    /// SetPlayerRotation needs, and applies the start facing, which also redraws the next-cell
    /// marker and button states. countMoves is zeroed after SetPlayerRotation because that call
    /// counts a turn when help is false.
    /// </summary>
    void SetAnswers(JugadaRespuestasGeneral ListRespuestasAux)
    {
        actualRespawnPoint = distancesController.GetRespawn(randLevel);

		actualPositionX = (int)actualRespawnPoint.indexPosition.x - 1;
		actualPositionY = (int)actualRespawnPoint.indexPosition.y -1;

		GEInstantiatePlayer = (GameObject)Instantiate(GEPlayer);
		GEInstantiatePlayer.transform.position = groupListPositionsMapIngles5.myGroupListPositionsMaps[actualMaps[actualPositionY].CoordinatesX[actualPositionX].IndexGameObjectPosition].transform.position;

        EfectoCelestial = (GameObject)Instantiate(GEEffectEnterBit, GEInstantiatePlayer.transform.position - 0.3f*Vector3.up, Quaternion.Euler(270, 0, 0));
        EfectoCelestial.GetComponent<Reubicador>().SortingOrder = 90;

        startMove = GEInstantiatePlayer.transform.position;
        previousMove = GEInstantiatePlayer.transform.position;
        
		if(GEInstantiatePlayer.transform.childCount > 0)
		{
			foreach (Transform child in GEInstantiatePlayer.transform) 
			{
				if(child.gameObject.name.Equals("GESpritePlayer"))
				{
					GESpritePlayer = child.gameObject;
				}
			}
		}
		orientationMove = (int)actualRespawnPoint.initRotation;
        startOrientation = (int)actualRespawnPoint.initRotation;
        lastOrientationChange = (int)actualRespawnPoint.initRotation;
        SetPlayerRotation(true);
        

        countMoves = 0;
        CheckCountsMoves();
        GEInstantiateGEPanel.GetComponent<GUIIngles5>().CancelMoveLabelMoves(Color.white);
        lastMoveIndexXY = new Vector2(actualPositionX, actualPositionY);
        // Opens the move buttons for the new question.
        blockButton = false;
	}

    void SetQuestion(string texto)
    {
        menuGames.menuGamesPanelGame.SetTextQuestion(texto);
    }

    /// <summary>
    /// Sets up the next question after an answer. In bonus mode the timer is reset with
    /// SetMinTimeExcersice(20); then the old player is destroyed, undo disabled, the answered
    /// question removed and a random one picked, reloading the set if it ran out. The question or
    /// robot setup mirrors WaitForStartSecuencialSpeak, and SetAnswers runs last so the new player
    /// sees the current help state.
    /// </summary>
    void NextMoving()
	{
        if (level5Bonus)
        {

            SetMinTimeExcersice(20);
            GEInstantiateProgressBarTimerGame.GetComponent<ProgressBarTimerGameController>().ResetProgressTime();
        }

		if(GEInstantiatePlayer != null)
		{
			Destroy(GEInstantiatePlayer);
		}

        menuGames.menuGamesPanelGame.SetTextQuestion(String.Empty);
        canUndo = false;
        GEInstantiateGEPanel.GetComponent<GUIIngles5>().EnableButtonUndoMove(canUndo);
        // move still indexes the answered question here; it is replaced only after the removal.
        actualJugadaRespuestas.RemoveAt(move);
        
		if(actualJugadaRespuestas.Count == 0)
        {
			LoadQuestions();
		}

		move = UnityEngine.Random.Range(0,actualJugadaRespuestas.Count);

        GEInstantiateGEPanel.GetComponent<GUIIngles5>().CancelMoveLabelMoves(Color.white);

        if (randLevel == 1 || randLevel == 2)
        {
            ContinueGameTime();
            SetQuestion(actualJugadaRespuestas[move].pregunta);

            // Stops the previous timer so it does not call DeleteAudioToSpeak during the new clip.
            if (coroutineFinishAudio != null)
            {
                StopCoroutine(coroutineFinishAudio);
            }

            Camera.main.GetComponent<AudiosInglesController>().startAudioPregunta(actualJugadaRespuestas[move].preguntaaudio);

            float timeTofinishAudio = Camera.main.GetComponent<AudiosInglesController>().LenghtAudioPregunta(actualJugadaRespuestas[move].preguntaaudio);
            coroutineFinishAudio = StartCoroutine(WaitforFinishAudio(timeTofinishAudio));
            help = false;
        }
        else
        {
            help = true;
            PauseGameTime(true);
            SetQuestion(LTController.getInstance().getText("ingles5a-robotHelp"));

            GEInstantiateBitHelp = (GameObject)Instantiate(GEBitHelp);
            actualRespawnPointRobot = distancesController.GetRobotRespawn();

            GEInstantiateBitHelp.transform.position =
                groupListPositionsMapIngles5.
                myGroupListPositionsMaps[
                    actualMaps[(int)actualRespawnPointRobot.indexPosition.y - 1].CoordinatesX[(int)actualRespawnPointRobot.indexPosition.x - 1].IndexGameObjectPosition].transform.position;
            GameObject GEEffectHelpInstantiateShadow = Instantiate(GEEffectHelpShadow, new Vector3(0, 0, 0), Quaternion.Euler(0, 90, 270)) as GameObject;

            if (GEInstantiateBitHelp.transform.childCount > 0)
            {
                foreach (Transform child in GEInstantiateBitHelp.transform)
                {
                    if (child.name.Equals("GEHelp"))
                    {
                        LeanTween.alpha(child.gameObject, 0.4f, 0.5f).setLoopPingPong();
                    }

                    if (child.name.Equals("GEShadow"))
                    {
                        GEEffectHelpInstantiateShadow.transform.position = child.transform.position;
                        GEEffectHelpInstantiateShadow.transform.parent = child.transform;
                    }
                }
            }
        }
        // On map B help is already true here, so applying the start facing is not counted.
        SetAnswers(actualJugadaRespuestas[move]);
        blockButton = false;
    }

    /// <summary>
    /// Waits for the question audio's length, then clears the queued speech.
    /// </summary>
    IEnumerator WaitforFinishAudio(float sec)
    {
        yield return new WaitForSeconds(sec);
        Camera.main.GetComponent<AudiosInglesController>().DeleteAudioToSpeak();
    }

	/// <summary>
	/// Entry point for all panel buttons. Zoom and centre act at once; every other button is
	/// ignored while blockButton or waitToFinish is set, and sets blockButton before acting.
	/// </summary>
	public void OnClickButtonPanel(GameObject GEButton, GUIIngles5.actionButton button)
	{
		switch(button) 
		{
			// Each click shrinks the size by a single frame's deltaTime, but not once it is at 1
			// or below.
			case GUIIngles5.actionButton.ZoomMore:
                if (Camera.main.orthographicSize > 1)
                {
                    Camera.main.orthographicSize = Camera.main.orthographicSize - Time.deltaTime;
                }
                blockButton = false;
                break;

			// Grows the size by one frame's deltaTime while under minZoom and eases the camera a
			// little toward its home position.
			case GUIIngles5.actionButton.ZoomLess:
                if ((Camera.main.orthographicSize < minZoom && (randLevel == 1 || randLevel == 2)) ||
                    (Camera.main.orthographicSize < minZoom && (randLevel == 3 || randLevel == 4)))
                {
                    Camera.main.orthographicSize = Camera.main.orthographicSize + Time.deltaTime;
			        Camera.main.transform.position = Vector3.Lerp(Camera.main.transform.position, targetCameraPosition, Time.deltaTime*2);
			    }
			    blockButton = false;
				break;

        case GUIIngles5.actionButton.CenterCamera:
                Camera.main.orthographicSize = minZoom;
                Camera.main.transform.position = targetCameraPosition;
                blockButton = false;
                break;

            // Steps: type 0 moves one cell, type 1 walks until a crossing cell, type 2 walks until
            // blocked.
            case GUIIngles5.actionButton.ButtonGoStraightOn:
                if (!blockButton && !waitToFinish)
				{
                    blockButton = true;
                    MovePlayer(0);
                    AudioManager.PlayFX("Click");
                }
				break;
			case GUIIngles5.actionButton.ButtonGoToTheCorner:
                if (!blockButton && !waitToFinish)
                {
                    blockButton = true;
                    MovePlayer(1);
				}
				break;
			case GUIIngles5.actionButton.ButtonGoToEnd:
                if (!blockButton && !waitToFinish)
                {
                    blockButton = true;
                    MovePlayer(2);
                    AudioManager.PlayFX("Click");
                }
				break;
			case GUIIngles5.actionButton.ButtonTurnLeft:
                if (!blockButton && !waitToFinish)
                {
                    blockButton = true;
                    RotationPlayer(false);
                    AudioManager.PlayFX("Click");
                    Destroy(EfectoCelestial, 3f);
                }
				break;
			case GUIIngles5.actionButton.ButtonTurnRight:
                if (!blockButton && !waitToFinish)
                {
                    blockButton = true;
                    RotationPlayer(true);
                    AudioManager.PlayFX("Click");
                    Destroy(EfectoCelestial, 3f);
                }
				break;

            case GUIIngles5.actionButton.ButtonDone:
                if (!blockButton && !waitToFinish)
                {
                    blockButton = true;
                    OnClickButton();
                    AudioManager.PlayFX("Click");
                    if (EfectoCelestial != null)
                    {
                        Destroy(EfectoCelestial, 3f);
                    }
                }
				break;
			// Restores start position and facing without a tween. Once the robot has been reached
			// (randLevel above 2 and robot gone) the start is the robot's cell, so its indices are
			// used. SetPlayerRotation above ran with the old indices, so RedrawZoneCanMove is
			// repeated after they are restored, and countMoves is zeroed after the turn
			// SetPlayerRotation counted.
			case GUIIngles5.actionButton.ButtonResetMoves:
                if (!blockButton && !waitToFinish)
                {
                    blockButton = true;
                    orientationMove = startOrientation;
                    SetPlayerRotation(true);
                    GEInstantiatePlayer.transform.position = startMove;
                    if(randLevel > 2 && GEInstantiateBitHelp == null)
                    {
                        actualPositionX = (int)actualRespawnPointRobot.indexPosition.x - 1;
                        actualPositionY = (int)actualRespawnPointRobot.indexPosition.y - 1;
                    }
                    else
                    {
                        actualPositionX = (int)actualRespawnPoint.indexPosition.x - 1;
                        actualPositionY = (int)actualRespawnPoint.indexPosition.y - 1;
                    }

                    lastMoveIndexXY = new Vector2(actualPositionX, actualPositionY);
                    countMoves = 0;
                    GEInstantiateGEPanel.GetComponent<GUIIngles5>().CancelMoveLabelMoves(Color.white);
                    blockButton = false;
                    RedrawZoneCanMove();
                    canUndo = false;
                    CheckCountsMoves();
                    AudioManager.PlayFX("Click");
                }
				break;
			// Reverts exactly one step or turn. A step jumps back to previousMove with no tween; a
			// turn restores lastOrientationChange without counting it. The counter drops by one
			// only while moves are being counted.
			case GUIIngles5.actionButton.ButtonUndoMove:
                if (!blockButton && !waitToFinish)
                {
                    blockButton = true;
                    if (canUndo)
                    {
                        if (isMove)
                        {
                            GEInstantiatePlayer.transform.position = previousMove;
                            actualPositionY = (int)lastMoveIndexXY.y;
                            actualPositionX = (int)lastMoveIndexXY.x;
                        }
                        else
                        {
                            orientationMove = lastOrientationChange;
                            SetPlayerRotation(false);
                        }
                        if (!help)
                        {
                            countMoves--;
                            GEInstantiateGEPanel.GetComponent<GUIIngles5>().SetTextPanelMoves();
                        }
                        canUndo = false;
                        RedrawZoneCanMove();
                        CheckCountsMoves();
                    }
                    blockButton = false;
                    AudioManager.PlayFX("Click");
                }
				break;
		}
	}

	/// <summary>
	/// Turns a quarter and records the old facing for Undo. Facing 0 turned right gives -1 and
	/// wraps to 3; facing 3 turned left gives 4 and wraps to 0. SetPlayerRotation counts the turn,
	/// and the buttons unlock at once since no tween runs.
	/// </summary>
	void RotationPlayer(bool right)
    {
        canUndo = true;
        isMove = false;
        lastOrientationChange = orientationMove;
        if (right)
        {
			orientationMove--;
			if(orientationMove == -1)
            {
				orientationMove = 3;
			}
		}
        else
        {
			orientationMove++;
			if(orientationMove == 4)
            {
				orientationMove = 0;
			}
		}
		SetPlayerRotation();
		GEInstantiateGEPanel.GetComponent<GUIIngles5>().SetTextPanelMoves();
        blockButton = false;
	}

	/// <summary>
	/// Advances the grid index with CalculateMove and then tweens the player to the final cell.
	/// Type 0 takes one step and honours checkRobot; types 1 and 2 step repeatedly with the robot
	/// check on, type 1 stopping after reaching a Cross cell and type 2 when blocked.
	/// </summary>
	void MovePlayer(int type, bool checkRobot = true)
    {
        bool canMove = false;
        int actualYIndex = actualPositionY;
        int actualXIndex = actualPositionX;
        countCellsMove = 0;

        if (type == 0)
        {
            canMove = CalculateMove(checkRobot);
        }
        else
        {
            canMove = true;
            while (canMove && type != 0)
            {
                canMove = CalculateMove();

                // Setting type to 0 ends the loop once a crossing cell has been reached.
                if (type == 1 && canMove && actualMaps[actualPositionY].CoordinatesX[actualPositionX].Cross)
                {
                    type = 0;
                }
            }
        }

        // Tweens when the last step succeeded, always for type 2, or when the index has moved off
        // the player's current cell, which covers a walk that crossed cells before its last step
        // was refused. Example: type 1 advances two cells and then meets a building; canMove is
        // false, but the cell no longer matches the player, so the player tweens two cells over
        // 1.4 s. A refused first step unlocks the buttons instead.
        if (canMove || type == 2 || groupListPositionsMapIngles5.myGroupListPositionsMaps[actualMaps[actualPositionY].CoordinatesX[actualPositionX].IndexGameObjectPosition].transform.position != GEInstantiatePlayer.transform.position)
        {
            canMove = true;
            isMove = true;
            canUndo = true;
            // Undo data holds the index and world position from before the walk.
            lastMoveIndexXY = new Vector2(actualXIndex, actualYIndex);
            previousMove = GEInstantiatePlayer.transform.position;
            SetPlayerPosition(actualMaps[actualPositionY].CoordinatesX[actualPositionX].IndexGameObjectPosition);
        }
        else
        {
            blockButton = false;
        }
        if (canMove)
        {
            AudioManager.SetToggle("Pasos", true);
        }

        // Any step removes the spawn effect, letting its particles fade over 3 s.
        if (EfectoCelestial != null)
        {
            EfectoCelestial.GetComponent<ParticleSystem>().Stop();
            Destroy(EfectoCelestial, 3f);
        }

    }

    /// <summary>
    /// True when the cell at the given offset from the player holds the robot, compared by that
    /// cell's world position; false without a robot or when checkRobot is false. The offset must
    /// stay inside the grid, which CalculateMove checks first.
    /// </summary>
    bool CheckIfRobot(Vector2 newPosition,bool checkRobot = true)
    {
        if (checkRobot)
        {
            if (GEInstantiateBitHelp != null &&
                groupListPositionsMapIngles5.myGroupListPositionsMaps[actualMaps[actualPositionY + (int)newPosition.y].CoordinatesX[actualPositionX + (int)newPosition.x].IndexGameObjectPosition].transform.position ==
                GEInstantiateBitHelp.transform.position)
            {
                return true;
            }
            return false;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Takes one step in the facing direction if the target cell is inside the grid, walkable
    /// (Answerindex -1) and not the robot's cell, updating the index and countCellsMove, and
    /// returns whether it stepped. Column bounds use the current row's length and row bounds the
    /// number of rows.
    /// </summary>
    bool CalculateMove(bool checkRobot = true)
    {
        bool doMove = false;
        switch (orientationMove)
        {
            case 0:
                if (actualPositionX + 1 < actualMaps[actualPositionY].CoordinatesX.Count &&
                    actualMaps[actualPositionY].CoordinatesX[actualPositionX + 1].Answerindex == -1 &&
                    !CheckIfRobot(new Vector2(1, 0),checkRobot))
                {
                    actualPositionX++;
                    doMove = true;
                    countCellsMove++;
                }
                break;
            case 1:
                if (actualPositionY - 1 >= 0 &&
                    actualMaps[actualPositionY - 1].CoordinatesX[actualPositionX].Answerindex == -1 &&
                    !CheckIfRobot(new Vector2(0, -1),checkRobot))
                {
                    actualPositionY--;
                    doMove = true;
                    countCellsMove++;
                }
                break;
            case 2:
                if (actualPositionX - 1 >= 0 &&
                    actualMaps[actualPositionY].CoordinatesX[actualPositionX - 1].Answerindex == -1 &&
                    !CheckIfRobot(new Vector2(-1, 0),checkRobot))
                {
                    actualPositionX--;
                    doMove = true;
                    countCellsMove++;
                }
                break;
            case 3:
                if (actualPositionY + 1 < actualMaps.Count &&
                    actualMaps[actualPositionY + 1].CoordinatesX[actualPositionX].Answerindex == -1 &&
                    !CheckIfRobot(new Vector2(0, 1),checkRobot))
                {
                    actualPositionY++;
                    doMove = true;
                    countCellsMove++;
                }
                break;
        }
        return doMove;
    }

	/// <summary>
	/// Hides the given object's sprite after the delay.
	/// </summary>
	IEnumerator OcultarAlFinal(GameObject Cual, float Seconds)
	{
		yield return new WaitForSeconds(Seconds);
		Cual.GetComponent<SpriteRenderer>().enabled = false;
	}

    /// <summary>
    /// Scratch list for DeleteZoneCanMove, emptied at the end of each call.
    /// </summary>
    List<GameObject> ListaMarcasPrev;

	/// <summary>
	/// Hides all four next-cell markers: cancels their pulsing tweens, starts a tween back to full
	/// alpha and disables their renderers, skipping null fields.
	/// </summary>
	void DeleteZoneCanMove()
	{
		if(ListaMarcasPrev == null)
		{
			ListaMarcasPrev = new List<GameObject>();
		}

		ListaMarcasPrev.Add(GEZoneOkPositionRight);
		ListaMarcasPrev.Add(GEZoneOkPositionUp);
		ListaMarcasPrev.Add(GEZoneOkPositionLeft);
		ListaMarcasPrev.Add(GEZoneOkPositionDown);

		for (int i = 0; i < ListaMarcasPrev.Count; i++)
		{
			if(ListaMarcasPrev[i] != null)
			{
                LeanTween.cancel(ListaMarcasPrev[i]);
                LeanTween.alpha(ListaMarcasPrev[i], 1, 1);
				ListaMarcasPrev[i].GetComponent<SpriteRenderer>().enabled = false;
			}
		}

		ListaMarcasPrev.Clear();
	}

	/// <summary>
	/// Looks at the cell ahead and updates the arrow and buttons. A building labels the arrow with
	/// its name from the current map's table and enables Done only when no robot is on the map; the
	/// robot standing ahead changes the label to "Help me!" and enables Done. In both cases the
	/// move buttons are disabled; otherwise the arrow target is reset to the zero vector, Done is
	/// disabled and the move buttons are enabled.
	/// </summary>
	void CheckBuildingOnFront()
	{
		int nbuilding = -1;
		// Filled with the world position of the cell ahead whenever that cell is inside the grid,
		// building or not.
		Vector3 PositionBuilding = new Vector3();

		switch(orientationMove)
		{
		case 0:
			if(actualPositionX + 1 < actualMaps[actualPositionY].CoordinatesX.Count)
			{
				PositionBuilding = groupListPositionsMapIngles5.myGroupListPositionsMaps[actualMaps[actualPositionY].CoordinatesX[actualPositionX + 1].IndexGameObjectPosition].transform.position;

                if (actualMaps[actualPositionY].CoordinatesX[actualPositionX + 1].Answerindex != -1)
                {
				    nbuilding = actualMaps[actualPositionY].CoordinatesX[actualPositionX + 1].Answerindex;
                }
            }
			break;
		case 1:
			if(actualPositionY - 1 >= 0)
			{
				PositionBuilding = groupListPositionsMapIngles5.myGroupListPositionsMaps[actualMaps[actualPositionY - 1].CoordinatesX[actualPositionX].IndexGameObjectPosition].transform.position;
                if (actualMaps[actualPositionY - 1].CoordinatesX[actualPositionX].Answerindex != -1)
                {
                    nbuilding = actualMaps[actualPositionY - 1].CoordinatesX[actualPositionX].Answerindex;
                }
			}
			break;
		case 2:
			if(actualPositionX - 1 >= 0)
			{
				PositionBuilding = groupListPositionsMapIngles5.myGroupListPositionsMaps[actualMaps[actualPositionY].CoordinatesX[actualPositionX - 1].IndexGameObjectPosition].transform.position;
                if (actualMaps[actualPositionY].CoordinatesX[actualPositionX - 1].Answerindex != -1)
                {
                    nbuilding = actualMaps[actualPositionY].CoordinatesX[actualPositionX - 1].Answerindex;
                }
			}
			break;
		case 3:
			if(actualPositionY + 1 < actualMaps.Count)
			{
				PositionBuilding = groupListPositionsMapIngles5.myGroupListPositionsMaps[actualMaps[actualPositionY + 1].CoordinatesX[actualPositionX].IndexGameObjectPosition].transform.position;
                if (actualMaps[actualPositionY + 1].CoordinatesX[actualPositionX].Answerindex != -1)
                {
                    nbuilding = actualMaps[actualPositionY + 1].CoordinatesX[actualPositionX].Answerindex;
                }
			}
			break;
		}
		string Text = string.Empty;

        if (nbuilding != -1 || (GEInstantiateBitHelp != null && PositionBuilding == GEInstantiateBitHelp.transform.position))
        {            
            if (nbuilding != -1)
            {
				if(randLevel == 1 || randLevel == 2)
				{
					Text = NombresEdificiosMapa12[nbuilding];
				}
				else
				{
					Text = NombresEdificiosMapa34[nbuilding];
				}
                
                if (GEInstantiateBitHelp != null)
                {
                    GEInstantiateGEPanel.GetComponent<GUIIngles5>().EnableButtonDone(false);
                }
                else
                {
                    GEInstantiateGEPanel.GetComponent<GUIIngles5>().EnableButtonDone(true);
                }
            }

            if (GEInstantiateBitHelp != null && PositionBuilding == GEInstantiateBitHelp.transform.position)
            {
                Text = "Help me!";
				GEInstantiateGEPanel.GetComponent<GUIIngles5>().EnableButtonDone(true);
			}

            GEInstantiateGEPanel.GetComponent<GUIIngles5>().EnableButtonsMoves(false);
        }
        else
        {
			PositionBuilding = new Vector3();
            GEInstantiateGEPanel.GetComponent<GUIIngles5>().EnableButtonDone(false);
            GEInstantiateGEPanel.GetComponent<GUIIngles5>().EnableButtonsMoves(true);
        }

		// Places the arrow RecY above the target with its label; the label is empty when nothing
		// is ahead.
		FlechaEdificioInstantiated.GetComponent<FlechaEdificioIngles5>().Reset(PositionBuilding, RecY*Vector3.up, Text);


	}

    /// <summary>
    /// Recomputes what the player can do from the current cell and facing. Whichever markers were
    /// lit are reset to opaque white and hidden, then only the cell ahead is lit, pulsing between
    /// full alpha and 0.2, if it is inside the grid and walkable; the robot's cell is not excluded
    /// here. CheckBuildingOnFront then sets the arrow and buttons, and when no marker is lit the
    /// move buttons are disabled last, overriding any enable from CheckBuildingOnFront.
    /// </summary>
    void RedrawZoneCanMove()
    {
        if (GEZoneOkPositionRight!=null)
        {
            LeanTween.cancel(GEZoneOkPositionRight);
            GEZoneOkPositionRight.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1);
            GEZoneOkPositionRight.GetComponent<SpriteRenderer>().enabled = false;
        }
        if (GEZoneOkPositionUp!=null)
        {
            LeanTween.cancel(GEZoneOkPositionUp);
            GEZoneOkPositionUp.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1);
            GEZoneOkPositionUp.GetComponent<SpriteRenderer>().enabled = false;
        }
        if (GEZoneOkPositionLeft!=null)
        {
            LeanTween.cancel(GEZoneOkPositionLeft);
            GEZoneOkPositionLeft.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1);
            GEZoneOkPositionLeft.GetComponent<SpriteRenderer>().enabled = false;
        }
        if (GEZoneOkPositionDown!=null)
        {
            LeanTween.cancel(GEZoneOkPositionDown);
            GEZoneOkPositionDown.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1);
            GEZoneOkPositionDown.GetComponent<SpriteRenderer>().enabled = false;
        }

        if (ListaMarcasPrev == null)
        {
            ListaMarcasPrev = new List<GameObject>();
        }

        DeleteZoneCanMove();
        switch (orientationMove)
        {
            case 0:
                if (actualPositionX + 1 < actualMaps[actualPositionY].CoordinatesX.Count &&
                    actualMaps[actualPositionY].CoordinatesX[actualPositionX + 1].Answerindex == -1)
                {
                    GEZoneOkPositionRight = groupListPositionsMapIngles5.myGroupListPositionsMaps[actualMaps[actualPositionY].CoordinatesX[actualPositionX + 1].IndexGameObjectPosition];
                    GEZoneOkPositionRight.GetComponent<SpriteRenderer>().enabled = true;
                    GEZoneOkPositionRight.GetComponent<SpriteRenderer>().sprite = spriteZoneOk;
                    LeanTween.alpha(GEZoneOkPositionRight, 0.2f, 0.5f).setLoopPingPong();
                }
                break;
            case 1:
                if (actualPositionY - 1 >= 0 &&
                    actualMaps[actualPositionY - 1].CoordinatesX[actualPositionX].Answerindex == -1)
                {
                    GEZoneOkPositionUp = groupListPositionsMapIngles5.myGroupListPositionsMaps[actualMaps[actualPositionY - 1].CoordinatesX[actualPositionX].IndexGameObjectPosition] ;
                    GEZoneOkPositionUp.GetComponent<SpriteRenderer>().enabled = true;
                    GEZoneOkPositionUp.GetComponent<SpriteRenderer>().sprite = spriteZoneOk;
                    LeanTween.alpha(GEZoneOkPositionUp, 0.2f, 0.5f).setLoopPingPong();
                }
                break;
            case 2:
                if (actualPositionX - 1 >= 0 &&
                    actualMaps[actualPositionY].CoordinatesX[actualPositionX - 1].Answerindex == -1)
                {
                    GEZoneOkPositionLeft = groupListPositionsMapIngles5.myGroupListPositionsMaps[actualMaps[actualPositionY].CoordinatesX[actualPositionX - 1].IndexGameObjectPosition] ;
                    GEZoneOkPositionLeft.GetComponent<SpriteRenderer>().enabled = true;
                    GEZoneOkPositionLeft.GetComponent<SpriteRenderer>().sprite = spriteZoneOk;
                    LeanTween.alpha(GEZoneOkPositionLeft, 0.2f, 0.5f).setLoopPingPong();
                }
                break;
            case 3:
                if (actualPositionY + 1 < actualMaps.Count &&
                    actualMaps[actualPositionY + 1].CoordinatesX[actualPositionX].Answerindex == -1)
                {
                    GEZoneOkPositionDown = groupListPositionsMapIngles5.myGroupListPositionsMaps[actualMaps[actualPositionY + 1].CoordinatesX[actualPositionX].IndexGameObjectPosition] ;
                    GEZoneOkPositionDown.GetComponent<SpriteRenderer>().enabled = true;
                    GEZoneOkPositionDown.GetComponent<SpriteRenderer>().sprite = spriteZoneOk;
                    LeanTween.alpha(GEZoneOkPositionDown, 0.2f, 0.5f).setLoopPingPong();
                }
                break;
        }

		CheckBuildingOnFront();

		bool active = false;
		if(GEZoneOkPositionDown != null && GEZoneOkPositionDown.GetComponent<SpriteRenderer>().enabled) active = true;
		if(GEZoneOkPositionUp != null && GEZoneOkPositionUp.GetComponent<SpriteRenderer>().enabled) active = true;
		if(GEZoneOkPositionRight != null && GEZoneOkPositionRight.GetComponent<SpriteRenderer>().enabled) active = true;
		if(GEZoneOkPositionLeft != null && GEZoneOkPositionLeft.GetComponent<SpriteRenderer>().enabled) active = true;

		if(!active)
		{
			GEInstantiateGEPanel.GetComponent<GUIIngles5>().EnableButtonsMoves(false);
		}
    }

    /// <summary>
    /// Hides the markers during the walk and tweens the player to the target cell over 0.7 s per
    /// cell crossed, e.g. three cells take 2.1 s, then calls moveComplete.
    /// </summary>
    void SetPlayerPosition(int indexposition)
    {
        DeleteZoneCanMove();
        float durationMove = countCellsMove * 0.7f;
        LTDescr newMove = LeanTween.move(GEInstantiatePlayer , groupListPositionsMapIngles5.myGroupListPositionsMaps[indexposition].transform.position, durationMove).setEase(LeanTweenType.easeOutSine);
        newMove.setOnComplete(moveComplete);
    }

    /// <summary>
    /// Finishes a step: unlocks the buttons and counts the step, or, while help is set, checks
    /// whether the player stands on the robot's position. Only Done in help mode gets there, since
    /// it is the one call of MovePlayer with the robot check off. Reaching the robot speaks the
    /// question, removes the robot and help effect, makes the robot's cell and facing the new start
    /// for Reset, and ends help mode; the redraw and counter update follow in every case.
    /// </summary>
    void moveComplete()
    {
        blockButton = false;
        if (!help)
        {
            countMoves++;
            GEInstantiateGEPanel.GetComponent<GUIIngles5>().SetTextPanelMoves();
        }
        else
        {
            if (GEInstantiatePlayer.transform.position == GEInstantiateBitHelp.transform.position)
            {
                if (coroutineFinishAudio != null)
                {
                    StopCoroutine(coroutineFinishAudio);
                }

                Camera.main.GetComponent<AudiosInglesController>().startAudioPregunta(actualJugadaRespuestas[move].preguntaaudio);

                float timeTofinishAudio = Camera.main.GetComponent<AudiosInglesController>().LenghtAudioPregunta(actualJugadaRespuestas[move].preguntaaudio);
                coroutineFinishAudio = StartCoroutine(WaitforFinishAudio(timeTofinishAudio));
                SetQuestion(actualJugadaRespuestas[move].pregunta);

                if(GEInstantiateBitHelp != null)
                {
                    // Destroy takes effect only at the end of the frame, so the robot's transform
                    // is still read below.
                    Destroy(GEInstantiateBitHelp);
                }

                if (EfectoAyudaInstanciado != null)
                {
                    EfectoAyudaInstanciado.GetComponent<ParticleSystem>().Stop();
                    Destroy(EfectoAyudaInstanciado.gameObject, 3f);
                }

                startMove = GEInstantiateBitHelp.transform.position;

                orientationMove = (int)actualRespawnPointRobot.initRotation;
                startOrientation = (int)actualRespawnPointRobot.initRotation;
                lastOrientationChange = (int)actualRespawnPointRobot.initRotation;
                // Still in help mode here, so applying the robot's facing is not counted.
                SetPlayerRotation(true);
                help = false;
                Instantiate(hitEffect, GESpritePlayer.transform.position, Quaternion.identity);
            }
        }
        RedrawZoneCanMove();
        CheckCountsMoves();
        AudioManager.SetToggle("Pasos", false);
    }

    /// <summary>
    /// Applies orientationMove to the sprite and refreshes the counter colour and markers; Undo
    /// passes false so a restored facing is not counted. Requires GESpritePlayer, which SetAnswers
    /// sets.
    /// </summary>
    void SetPlayerRotation(bool sumPoints = true)
    {
        if (sumPoints&&!help)
        {
            countMoves++;
        }
        CheckCountsMoves();
        GESpritePlayer.GetComponent<PlayerControllerIngles5>().RotateBit(orientationMove);
        RedrawZoneCanMove();
    }

	/// <summary>
	/// Colours the move counter by comparing it with the start point's distance for the asked
	/// building, indexed by tipo - 1, plus the inverse difficulty. Yellow starts at half that
	/// distance, rounded down, plus the same term, and red once the count passes the full sum:
	/// distance 8 and inverse difficulty 2 give yellow from 6 moves and red from 11. Neither colour
	/// is reverted here; CancelMoveLabelMoves elsewhere sets it back to white.
	/// </summary>
	void CheckCountsMoves()
	{
		// Before the first start point is drawn, or when it carries no distances table, the counter
		// colour is left unchanged and only the reset and undo buttons are updated.
		if(actualRespawnPoint != null && actualRespawnPoint.distances != null)
		{
            if (countMoves > actualRespawnPoint.distances[actualJugadaRespuestas[move].tipo-1] + (int)getActualDifficultyInversed())
            {
                GEInstantiateGEPanel.GetComponent<GUIIngles5>().StartMoveLabelMoves(Color.red);
            }
            else
            {
                if (countMoves >= (int)(actualRespawnPoint.distances[actualJugadaRespuestas[move].tipo - 1] * 0.5f) + (int)getActualDifficultyInversed())
                {
                    GEInstantiateGEPanel.GetComponent<GUIIngles5>().StartMoveLabelMoves(Color.yellow);
                }
            }
        }
        // Reset is offered once any move is counted.
        GEInstantiateGEPanel.GetComponent<GUIIngles5>().EnableButtonResetMoves(countMoves == 0? false:true);
        GEInstantiateGEPanel.GetComponent<GUIIngles5>().EnableButtonUndoMove(canUndo);
	}

	/// <summary>
	/// Handles Done. Outside help mode it reads the cell ahead: a building number equal to the
	/// question's tipo is a right answer and any other building a wrong one. A street, number 0 or
	/// a facing off the grid also counts as wrong, at the zero position, with the buttons unlocked.
	/// In help mode it resumes the timer and steps into the robot's cell with the robot check off,
	/// so moveComplete can detect the arrival.
	/// </summary>
	public void OnClickButton()
	{
		int IndexBuilding = -1;
		Vector3 PositionBuilding = new Vector3();

		switch(orientationMove)
		{
		case 0:
			if(actualPositionX + 1 < actualMaps[actualPositionY].CoordinatesX.Count && !help)
			{
				IndexBuilding = actualMaps[actualPositionY].CoordinatesX[actualPositionX + 1].Answerindex;
				PositionBuilding = groupListPositionsMapIngles5.myGroupListPositionsMaps[actualMaps[actualPositionY].CoordinatesX[actualPositionX + 1].IndexGameObjectPosition].transform.position;
			}
			break;
		case 1:
			if(actualPositionY - 1 >= 0 && !help)
			{
				IndexBuilding = actualMaps[actualPositionY - 1].CoordinatesX[actualPositionX].Answerindex;
				PositionBuilding = groupListPositionsMapIngles5.myGroupListPositionsMaps[actualMaps[actualPositionY - 1].CoordinatesX[actualPositionX].IndexGameObjectPosition].transform.position;
			}
			break;
		case 2:
			if(actualPositionX - 1 >= 0 && !help)
			{
				IndexBuilding = actualMaps[actualPositionY].CoordinatesX[actualPositionX - 1].Answerindex;
				PositionBuilding = groupListPositionsMapIngles5.myGroupListPositionsMaps[actualMaps[actualPositionY].CoordinatesX[actualPositionX - 1].IndexGameObjectPosition].transform.position;
			}
			break;
		case 3:
			if(actualPositionY + 1 < actualMaps.Count && !help)
			{
				IndexBuilding = actualMaps[actualPositionY + 1].CoordinatesX[actualPositionX].Answerindex;
				PositionBuilding = groupListPositionsMapIngles5.myGroupListPositionsMaps[actualMaps[actualPositionY + 1].CoordinatesX[actualPositionX].IndexGameObjectPosition].transform.position;
			}
			break;
		}
        
        if (!help)
        {
            if (IndexBuilding != -1 && IndexBuilding != 0)
            {
                if (IndexBuilding == actualJugadaRespuestas[move].tipo)
                {
                    RightAnswer(PositionBuilding);
                }
                else
                {
                    FailAnswer(PositionBuilding);
                }
            }
            else
            {
                FailAnswer(PositionBuilding);
                blockButton = false;
            }
        }
        else
        {
            ContinueGameTime();
            MovePlayer(0,false);
            AudioManager.PlayFX("Hit");
            // MovePlayer enables undo, so it is turned off to keep the step into the robot from
            // being undone.
            canUndo = false;
            blockButton = false;
        }
	}

   
    /// <summary>
    /// Deactivates the given object after the delay.
    /// </summary>
    IEnumerator WaitForDisabledAnswer(GameObject GEAnswerRight, float sec)
    {
        yield return new WaitForSeconds(sec);
        GEAnswerRight.SetActive(false);
    }

    /// <summary>
    /// Plays the answer audio and hit sound, tweens the player into the building while shrinking
    /// it, and spawns the success effect. The bonus factor is 2 when countMoves is within the
    /// distance for the asked building plus the inverse difficulty, taken from the player's start
    /// point on map A and from the robot's on map B: distance 6 and inverse difficulty 1 give 2 for
    /// up to 7 moves and 1 for more. WaitForStartContinueExercise takes over after 2.5 s.
    /// </summary>
    void RightAnswer(Vector3 positionTarget)
    {
        Camera.main.GetComponent<AudiosInglesController>().startAudioRespuesta(actualJugadaRespuestas[move].preguntaaudio);
        AudioManager.PlayFX("Hit");
		LeanTween.move(GEInstantiatePlayer, positionTarget, 0.5f).setEase(LeanTweenType.easeInSine);
        LeanTween.scale(GEInstantiatePlayer, new Vector3(0, 0, 0), 0.45f).setEase(LeanTweenType.easeInSine);
        Instantiate(GEEffectRightAnswer, positionTarget, Quaternion.identity);
        RespawnPoint auxSpawnPoint;
        if (randLevel < 3)
        {
            auxSpawnPoint = actualRespawnPoint;
        }
        else
        {
            auxSpawnPoint = actualRespawnPointRobot;
        }
        if (countMoves <= auxSpawnPoint.distances[actualJugadaRespuestas[move].tipo - 1] + (int)getActualDifficultyInversed())
        {
            scalefactorBonus = 2;
        }
        else
        {
            scalefactorBonus = 1;
        }
        RightPosition();
        NextExercise();
        PauseGameTime(true);
        StartCoroutine(WaitForStartContinueExercise(2.5f));
    }

    /// <summary>
    /// Plays the failure sound and effects, shrinks the player and shows the red overlay for 1.5 s,
    /// fading it from 0.5 s on. The camera shakes with eight 0.1 s Z-rotation tweens started 0.1 s
    /// apart, alternating 1.5 above and below the starting value and returning to it in between,
    /// 0.8 s in all. A life is lost when hearts exist, and WaitForStartContinueExercise takes over
    /// after 1 s.
    /// </summary>
    void FailAnswer(Vector3 positionTarget)
    {
        AudioManager.PlayFX("Fail");
		Instantiate(GEEffectFailAnswer, positionTarget, Quaternion.identity);
		LeanTween.scale(GEInstantiatePlayer, new Vector3(0, 0, 0), 0.2f);
		Instantiate(GEEffectFailRobot, GEInstantiatePlayer.transform.position, Quaternion.Euler(0, 90, 270));
		showDanger = true;

		StartCoroutine(WaitForExitBackground(1.5f));

		// Read before any tween runs, so every shake target is relative to the same start.
		float RotOriginal = Camera.main.transform.localRotation.z;

		LeanTween.rotateZ(Camera.main.gameObject, Camera.main.transform.localRotation.z + 1.5f, 0.1f);
		LeanTween.rotateZ(Camera.main.gameObject, RotOriginal, 0.1f).setDelay(0.1f);
		LeanTween.rotateZ(Camera.main.gameObject, Camera.main.transform.localRotation.z - 1.5f, 0.1f).setDelay(0.2f);
		LeanTween.rotateZ(Camera.main.gameObject, RotOriginal, 0.1f).setDelay(0.3f);

		LeanTween.rotateZ(Camera.main.gameObject, Camera.main.transform.localRotation.z + 1.5f, 0.1f).setDelay(0.4f);
		LeanTween.rotateZ(Camera.main.gameObject, RotOriginal, 0.1f).setDelay(0.5f);
		LeanTween.rotateZ(Camera.main.gameObject, Camera.main.transform.localRotation.z - 1.5f, 0.1f).setDelay(0.6f);
		LeanTween.rotateZ(Camera.main.gameObject, RotOriginal, 0.1f).setDelay(0.7f);

		

		LeanTween.alpha(bRectDanger, 0, 1).setDelay(0.5f);
		if(GEInstantiateHeartController)
		{
			GEInstantiateHeartController.GetComponent<HeartsController>().RemoveLive();
		}
		
		FailExercise();
        PauseGameTime(true);
        NextExercise(false);
        
        StartCoroutine(WaitForStartContinueExercise(1f));
    }

    /// <summary>
    /// Hides the overlay and restores its alpha to 1 for the next failure.
    /// </summary>
    IEnumerator WaitForExitBackground(float sec)
	{
		yield return new WaitForSeconds(sec);
		showDanger = false;
		LeanTween.alpha(bRectDanger, 1, 0.1f);
	}

    /// <summary>
    /// Draws the failure overlay while showDanger is set.
    /// </summary>
    void OnGUI()
    {
        if (showDanger)
        {
            GUI.DrawTexture(bRectDanger.rect, backgroundDanger);
        }
    }

    /// <summary>
    /// After the delay, if exerciseNow equals exercise only startGame is set; otherwise the camera
    /// tweens home over 1 s while resetZoom zooms back out, and the next question is set up 0.5 s
    /// later.
    /// </summary>
    IEnumerator WaitForStartContinueExercise(float sec)
	{
		yield return new WaitForSeconds(sec);
        if (exerciseNow == exercise)
        {
            startGame = true;
        }
        else
        {
            LeanTween.move(Camera.main.gameObject , targetCameraPosition, 1).setEase(LeanTweenType.easeInSine).setOnComplete(tweenFinished);
            resetZoom = true;
            StartCoroutine(WaitForNextMoving(0.5f));
        }
        
    }

    /// <summary>
    /// Ends the zoom-out once the camera has arrived home.
    /// </summary>
    void tweenFinished()
    {
        resetZoom = false;
    }

    /// <summary>
    /// When die is set, no new question is set up and only the timer is resumed.
    /// </summary>
    IEnumerator WaitForNextMoving(float sec)
    {
        yield return new WaitForSeconds(sec);

        if (!die)
        {
            NextMoving();
        }
        else
        {
            ContinueGameTime();
        }
    }

    /// <summary>
    /// Destroys what this controller spawned, releases the audio manager and turns off the
    /// orthographic mode that Start switched on, before the base cleanup.
    /// </summary>
    public override void ExitGame()
    {
		if(EfectoCelestial != null)
		{
			Destroy(EfectoCelestial);
		}
		if(EfectoAyudaInstanciado != null)
		{
			Destroy(EfectoAyudaInstanciado);
		}
        if (GEInstantiateHeartController != null)
        {
            Destroy(GEInstantiateHeartController);
        }

		AudioManager.Destroy();
		if(GEInstantiatePlayer != null)
        {
			Destroy(GEInstantiatePlayer);
		}
        
        Destroy(GEInstantiateProgressBarTimerGame);
        Destroy(GEInstantiateGEPanel);

        if(GEInstantiateBitHelp != null)
        {
            Destroy(GEInstantiateBitHelp);
        }
        Destroy(GEInstantiateLevelIngles5);
        Camera.main.orthographic = false;
        base.ExitGame();
    }

    /// <summary>
    /// Requires a non-empty question list and move in range.
    /// </summary>
    public override string getPlayDescription()
    {
        return actualJugadaRespuestas[move].ToString();
    }

    /// <summary>
    /// Builds the plane's loop for the current map from the landing strip and the camera's current
    /// view. Map A enters above-left at viewport (-1.1, 1.4), passes 5.4 left of and 3.4 above the
    /// strip and lands; take-off passes 2 right of and 1.3 below the strip and leaves beyond the
    /// right edge. Map B enters above-right, approaches 2.4 right and 1.4 above, and leaves past 3
    /// left and 1.2 below through points below the view, and each first landing point equals the
    /// spawn point set in Start.
    /// </summary>
    void InitializePlanePath()
    {
        if (randLevel == 1 || randLevel == 2)
        {
            planePathLanding[0] = Camera.main.ViewportToWorldPoint(new Vector3(-1.1f,1.4f,0));
            planePathLanding[1] = new Vector3(landingStrip.transform.position.x - 5.4f, landingStrip.transform.position.y + 3.4f, 0);
            planePathLanding[2] = landingStrip.transform.position;

            planePathTakeOff[0] = landingStrip.transform.position;
            planePathTakeOff[1] = new Vector3(landingStrip.transform.position.x + 2, landingStrip.transform.position.y - 1.3f, 0);
            planePathTakeOff[2] = Camera.main.ViewportToWorldPoint(new Vector3(2, -1.2f, 0));
            planePathTakeOff[3] = Camera.main.ViewportToWorldPoint(new Vector3(2, 1.4f, 0));
        }
        else
        {
            planePathLanding[0] = Camera.main.ViewportToWorldPoint(new Vector3(1.5f, 1.4f, 0));
            planePathLanding[1] = new Vector3(landingStrip.transform.position.x + 2.4f, landingStrip.transform.position.y + 1.4f, 0);
            planePathLanding[2] = landingStrip.transform.position;

            planePathTakeOff[0] = landingStrip.transform.position;
            planePathTakeOff[1] = new Vector3(landingStrip.transform.position.x - 3, landingStrip.transform.position.y - 1.2f, 0);
            planePathTakeOff[2] = Camera.main.ViewportToWorldPoint(new Vector3(-2, -1.1f, 0));
            planePathTakeOff[3] = Camera.main.ViewportToWorldPoint(new Vector3(2, -1.2f, 0));
        }
        
    }

    /// <summary>
    /// After the base handling, a timeout is treated as a failed exercise: PauseGameTime(false),
    /// NextExercise(false), vibration, removal of the spawn and help effects, and the continuation
    /// after 2.5 s. The progress bar is reset in every case.
    /// </summary>
    public override void NextExerciseBonus5Level(bool timeout, bool excersiceRight)
    {
        base.NextExerciseBonus5Level(timeout,excersiceRight);
        if (timeout)
        {
            PauseGameTime(false);
            NextExercise(false);
            Vibrate();
            if (EfectoCelestial != null)
            {
                Destroy(EfectoCelestial);
            }
            if (EfectoAyudaInstanciado != null)
            {
                Destroy(EfectoAyudaInstanciado);
            }
            
            StartCoroutine(WaitForStartContinueExercise(2.5f));

        }
        GEInstantiateProgressBarTimerGame.GetComponent<ProgressBarTimerGameController>().ResetProgressTime();
    }
}
