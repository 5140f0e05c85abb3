/*
 * Runs a timed multiple-choice game: three robots, each in front of a door, hold one candidate
 * answer, and the player picks one by tapping while a controller sweeps across the screen. Start
 * loads the question pool for the level and finds the scene objects. Two seconds later SetAnswers
 * and SetQuestion fill the first round; SetQuestion starts the controller's motion, and SetAnswers
 * starts a coroutine loop per door that keeps opening and closing it. OnClickButton judges a pick
 * by its answer index and hands it to RightPosition or FailExercise. Both block input, pause the
 * game, close the doors, run a background transition and then call NextMoving, which serves the
 * next question from the pool.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LevelAnswersControllerMatematicas2 : LevelController {
	/// <summary>
	/// Pool of question entries for this level; the entry at index move is the current round, and
	/// NextMoving removes it once answered so it is not asked again.
	/// </summary>
	private List<JugadaRespuestasGeneral> actualJugadaRespuestas = new List<JugadaRespuestasGeneral> ();

	/// <summary>
	/// Filled in Start by looking up objects named Door1 to Door15; slots with no matching object
	/// stay null. The first three are the doors given to the left, centre and right robots.
	/// </summary>
	private GameObject[] GEDoors = new GameObject[15];

	public float maxAngle = 100f;
	public float TimeOpenDoors = 4;
	/// <summary>
	/// Upper bound for the random delays, in whole seconds, before a door opens; see
	/// startRandomOpenDoors and WaitForCloseDoor.
	/// </summary>
	public int TimeRandomDoors = 4;

	[Header("PROGRESSBAR")]
	public GameObject progressBarTimerGame;
	private GameObject GEInstantiateProgressBarTimerGame;

	[Header("AUDIO")]
	public AudioManager AudioManager;
	public AudioClip hitSound;
	public AudioClip failSound;
	public AudioClip puertaAbriendoSound;
	public AudioClip puertaCerrandoSound;
	public AudioClip gritoAlejandoseSound;
	public AudioClip felizAcercandoseSound;
	public AudioClip gameMusic;

	[Header("LIVES")]
	public GameObject GEHeartController;
	private GameObject GEInstantiateHeartController;

	[Header("SPECIFIC GAME")]
	public GameObject PreguntaSuperior;
	public GameObject BarraPuntuacion;

	[Header("ROBOTS")]
	public GameObject RobotIzq;
	public GameObject RobotCentro;
	public GameObject RobotDer;
	private GameObject PuertaElegida;
	public GameObject RelojPreguntaAnalog;
	/// <summary>
	/// Scales the clocks had in the scene, saved before Start shrinks them to zero so SetQuestion
	/// can grow them back and ExitGame can restore them.
	/// </summary>
	private Vector3 initAnalogSize;
	private Vector3 initDigitalSize;
	public GameObject RelojPreguntaDigital;

	[Header("SCENE")]
	public Sprite[] spriteDoors;
	public Sprite[] spriteBackGroundSky;
	private GameObject GEBackground;
	/// <summary>
	/// While true, OnClick ignores taps; set when a pick is judged and cleared at the end of
	/// SetAnswers.
	/// </summary>
	public bool blockButton;
	/// <summary>
	/// When true, Update eases every door back to zero rotation each frame; set by closeAllDoors
	/// and cleared at the start of WaitForStartContinueExercise.
	/// </summary>
	private bool closeDoors = false;
	/// <summary>
	/// Sign flipped on each StartMandoRotation call.
	/// </summary>
	private int direction = 1;

	public GameObject GEMandoPrefab;
	private GameObject GEInstantiatedMando;
	private GameObject geBackGroundMenuPause;
	private GameObject GEdoorBackground1;
	private GameObject GEdoorBackground2; 
	private GameObject GEdoorBackground3;
	public Sprite[] spriteDoorBackgrounds;

	/// <summary>
	/// Index of the art set for doors, sky and robots: equal to level for levels 1 to 4, and for
	/// level 5 drawn with Random.Range(1, 5), so 1 to 4, keeping spriteDoors[randLevel - 1] within
	/// the first four entries.
	/// </summary>
	private int randLevel; 
	/// <summary>
	/// World points on the question's depth plane at the bottom edge of the view, 10%, 90% and 50%
	/// across; the controller sweeps between them.
	/// </summary>
	private Vector3 leftPoint;
	private Vector3 rightPoint;
	private Vector3 centerPoint;
	/// <summary>
	/// Guards against starting a second rotation chain each time ContinueMandoMoving loops;
	/// StopMandoMoving clears it.
	/// </summary>
	private bool mandoRotationRunning = false;

	#region UNITY
	/// <summary>
	/// Taps are only received while this component is enabled; OnDisable unhooks the same handler
	/// so a disabled level leaves no stale subscriber.
	/// </summary>
	void OnEnable(){
		KeyListener.onLeftPressedWithGameObject += OnClick;
	}

	void OnDisable(){
		KeyListener.onLeftPressedWithGameObject -= OnClick;
	}

	// Use this for initialization
	public override void Start () {
		// Runs the base setup first, since level, loadCustomQuestion and menuGames are read right
		// after it.
		base.Start ();

		startGame = true;
		menuGames.menuGamesPanelGame.HidePanelQuestion (false,true);
		PauseGameTime (level == 5);

		// Levels 1 to 4 each draw from their own question group, and level 5 mixes all four
		// groups.
		if (level == 1) {
			actualJugadaRespuestas = JugadasLevelsGeneral.getInstance ().LevelMoves (new int[] {1}, loadCustomQuestion, false);
		} 

		if (level == 2) {
			actualJugadaRespuestas = JugadasLevelsGeneral.getInstance ().LevelMoves (new int[] {2}, loadCustomQuestion, false);
		}

		if (level == 3) {
			actualJugadaRespuestas = JugadasLevelsGeneral.getInstance ().LevelMoves (new int[] {3}, loadCustomQuestion, false);
		}

		if (level == 4) {
			actualJugadaRespuestas = JugadasLevelsGeneral.getInstance ().LevelMoves (new int[] {4}, loadCustomQuestion, false);
		}

		if (level == 5) {
			actualJugadaRespuestas = JugadasLevelsGeneral.getInstance ().LevelMoves (new int[] {1, 2, 3, 4}, loadCustomQuestion, false);
		}

		// The pause menu background is hidden while playing and shown again in ExitGame.
		geBackGroundMenuPause = GameObject.Find ("GEBackgroundMenuPause");

		if (geBackGroundMenuPause != null) {
			geBackGroundMenuPause.SetActive(false);
		}

		GEBackground = GameObject.Find ("BackgroundLevel");

		if (level != 5) {
			randLevel = level;
		} else {
			randLevel = Random.Range (1, level);
		}

		if (GEBackground != null) {
			if (level != 5) {
				// Sky sprite index is the art set minus one: level 3 uses entry 2, and level 5
				// uses a random entry from 0 to 3.
				GEBackground.GetComponent<SpriteRenderer>().sprite = spriteBackGroundSky [level - 1];
			} else {
				GEBackground.GetComponent<SpriteRenderer>().sprite = spriteBackGroundSky [randLevel - 1];
			}


			// Child renderers copy the parent's sky sprite so the whole backdrop matches.
			foreach (Transform child in GEBackground.transform) {
				child.GetComponent<SpriteRenderer>().sprite = GEBackground.GetComponent<SpriteRenderer>().sprite;
			}


		}

		// Level 5 has no hearts, which is why FailExercise only removes a life outside level 5.
		if (level != 5) {
			GEInstantiateHeartController = (GameObject)Instantiate (GEHeartController);
			GEInstantiateHeartController.transform.parent = this.gameObject.transform;
			GEInstantiateHeartController.GetComponent<HeartsController> ().levelcontroller = this;
		}

		// Created once; NextExerciseBonus5Level resets its time.
		if (GEInstantiateProgressBarTimerGame == null) {
			GEInstantiateProgressBarTimerGame = (GameObject)Instantiate(progressBarTimerGame);
			GEInstantiateProgressBarTimerGame.GetComponent<ProgressBarTimerGameController>().Level = this.gameObject;
		}

		// First question chosen at random; the count must be above zero or the later lookups fail.
		move = Random.Range (0, actualJugadaRespuestas.Count); 
		for (int i = 0; i < GEDoors.Length; i++) {
			GEDoors[i] = GameObject.Find("Door" + (i+1));
		}

		GEdoorBackground1 = GameObject.Find("Door1Background");
		GEdoorBackground2 = GameObject.Find("Door2Background");
		GEdoorBackground3 = GameObject.Find("Door3Background");
		RelojPreguntaAnalog = GameObject.Find ("RelojPreguntaAnalogico");
		// Scales are saved before being zeroed so the clocks start hidden and can later be scaled
		// back to their real size.
		initAnalogSize = RelojPreguntaAnalog.transform.localScale;
		RelojPreguntaAnalog.transform.localScale = Vector3.zero;
		RelojPreguntaDigital = GameObject.Find ("RelojPreguntaDigital");
		initDigitalSize = RelojPreguntaDigital.transform.localScale;
		RelojPreguntaDigital.transform.localScale = Vector3.zero;

		// The camera is moved before the viewport conversions below, so the question text,
		// controller and sweep points are all placed for the moved camera.
		if (SystemConfig.getInstance ().ShowAds ()) {
			Camera.main.transform.position = new Vector3 (Camera.main.transform.position.x, 19.5f, Camera.main.transform.position.z);
		}

		RobotIzq = GameObject.Find ("RobotIzq");
		RobotCentro = GameObject.Find ("RobotCentro");
		RobotDer = GameObject.Find ("RobotDer");

		if (GEDoors != null) {
			foreach(GameObject door in GEDoors){
				if(door != null)
				{ 
					if (level != 5) {
						door.GetComponent<SpriteRenderer>().sprite = spriteDoors[level - 1];
					} else {
						door.GetComponent<SpriteRenderer>().sprite = spriteDoors[randLevel - 1];
					}
				}
			}
		}

		// Two seconds pass before the first round appears; the coroutine fills answers and
		// question, then starts the timer and the robots.
		StartCoroutine (WaitForStartSecuencialSpeak (2));
		this.AudioManager = GameObject.Find("_AudioManager").GetComponent<AudioManager>();
		this.AudioManager.AddFX("Fail", this.failSound,1f);
		this.AudioManager.AddFX("Hit", this.hitSound,1f);
		this.AudioManager.AddFX("PuertaAbriendo", this.puertaAbriendoSound,1f);
		this.AudioManager.AddFX("PuertaCerrando", this.puertaCerrandoSound,1f);
		this.AudioManager.AddFX("Grito", this.gritoAlejandoseSound,1f);
		this.AudioManager.AddFX("Feliz", this.felizAcercandoseSound,1f);
		this.AudioManager.AddMusica (gameMusic);
		this.AudioManager.PlayMusica();

		PreguntaSuperior = GameObject.Find("TextoPregunta");
		// Distance along z from camera to question text; reused for every viewport conversion so
		// all points share that plane.
		float depth = (PreguntaSuperior.transform.position - Camera.main.transform.position).z;
		PreguntaSuperior.transform.position =  Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 0.9f, depth));

		GEInstantiatedMando = Instantiate (GEMandoPrefab);
		// The controller starts below the view, at viewport y -0.4; StopMandoMoving then moves it
		// to just under centerPoint and raises it into place.
		GEInstantiatedMando.transform.position = Camera.main.ViewportToWorldPoint(new Vector3(0.5f, -0.4f, depth));
		// The touch script on the controller's second child is given this level object.
		GEInstantiatedMando.transform.GetChild(1).GetComponent<touchControllerMatematicas2> ().GELevel = this.gameObject;

		// Viewport x of 0.1, 0.9 and 0.5 at y 0 gives the left, right and centre stops of the
		// sweep.
		leftPoint = Camera.main.ViewportToWorldPoint (new Vector3 (0.1f, 0.0f, depth));
		rightPoint = Camera.main.ViewportToWorldPoint (new Vector3 (0.9f, 0.0f, depth));
		centerPoint = Camera.main.ViewportToWorldPoint (new Vector3 (0.5f, 0.0f, depth));

		KeyListener.StartKeyListener();
	}

	IEnumerator WaitForStartSecuencialSpeak(float sec)
	{
		yield return new WaitForSeconds (sec);
		SetAnswers(actualJugadaRespuestas[move].respuestas);
		SetQuestion(actualJugadaRespuestas[move].pregunta);

		// Level 5 resets its game timer to 60 and reopens play each round start.
		if (level == 5) {
			ResetTimeGame (60);
			startGame = true;
		}

		ContinueGameTime ();

		IniciarRobots ();
	}

	void IniciarRobots() {
		RobotDer.GetComponent<NuevoRobotMatematicas2> ().Iniciar ();
		// Each robot gets the same art set as the doors; nivel is set after Iniciar on each robot.
		RobotDer.GetComponent<NuevoRobotMatematicas2> ().nivel = randLevel;
		RobotCentro.GetComponent<NuevoRobotMatematicas2> ().Iniciar ();
		RobotCentro.GetComponent<NuevoRobotMatematicas2> ().nivel = randLevel;
		RobotIzq.GetComponent<NuevoRobotMatematicas2> ().Iniciar ();
		RobotIzq.GetComponent<NuevoRobotMatematicas2> ().nivel = randLevel;
	}

	/// <summary>
	/// Recibe una lista de respuestas y las asigna a los diferentes robots
	/// </summary>
	/// <param name="ListRespuestasAux">Lista de respuestas</param>
	void SetAnswers(List<object> ListRespuestasAux) {
		// Cancels door coroutines still pending from the previous round before
		// startRandomOpenDoors below starts new ones.
		StopAllCoroutines ();
		List<Answer> Respuestas = new List<Answer> ();
		
		// Each answer keeps its original position as its index, which is what OnClickButton
		// compares with indicerespuestacorrecta[0].
		for (int i = 0; i < ListRespuestasAux.Count; i++) {
			Answer answer = new Answer ();
			answer.setAnswer (ListRespuestasAux [i].ToString());
			answer.setAnswerIndex(i);
			Respuestas.Add (answer);
		}

		// Each robot takes a random remaining answer, which is then removed, so the three robots
		// show three different answers. Example: answers 3, 5, 7 and rand 1 gives the left robot
		// "5" with index 1, leaving 3 and 7 for the others. The list needs at least three entries.
		int rand = UnityEngine.Random.Range (0, Respuestas.Count);

		// tipo 0 or 2 shows the answers in digital form; any other tipo shows them in analog form,
		// with top or bottom placement chosen at random.
		if (actualJugadaRespuestas [move].tipo == 0 || actualJugadaRespuestas [move].tipo == 2) {
			int rand2 = UnityEngine.Random.Range(0, 2);

			switch (rand2) {
			case 0:
				// The answer text goes through ResolveTextSize with 20 before reaching the robot.
				RobotIzq.GetComponent<NuevoRobotMatematicas2>().CambiarRobot(UtilsCustom.getInstance().ResolveTextSize(Respuestas[rand].getAnswer(), 20), TipoRobot.DigitalAbajo);
				break;
			case 1:
				RobotIzq.GetComponent<NuevoRobotMatematicas2>().CambiarRobot(UtilsCustom.getInstance().ResolveTextSize(Respuestas[rand].getAnswer(), 20), TipoRobot.DigitalArriba);
				break;
			default:
				break;
			}

			RobotIzq.GetComponent<NuevoRobotMatematicas2>().GELevel = gameObject;
			// Each robot is tied to a door (left to GEDoors[0], centre to [1], right to [2]),
			// which OnClickButton and RightPosition read back.
			RobotIzq.GetComponent<NuevoRobotMatematicas2> ().GEDoor = GEDoors [0];
			RobotIzq.GetComponent<NuevoRobotMatematicas2> ().answerindex = Respuestas [rand].getAnswerIndex();
		} else {
			int rand2 = UnityEngine.Random.Range(0, 2);

			switch (rand2) {
			case 0:
				RobotIzq.GetComponent<NuevoRobotMatematicas2>().CambiarRobot(UtilsCustom.getInstance().ResolveTextSize(Respuestas[rand].getAnswer(), 20), TipoRobot.AnalogicoAbajo);
				break;
			case 1:
				RobotIzq.GetComponent<NuevoRobotMatematicas2>().CambiarRobot(UtilsCustom.getInstance().ResolveTextSize(Respuestas[rand].getAnswer(), 20), TipoRobot.AnalogicoArriba);
				break;
			default:
				break;
			}

			RobotIzq.GetComponent<NuevoRobotMatematicas2>().GELevel = gameObject;
			RobotIzq.GetComponent<NuevoRobotMatematicas2> ().GEDoor = GEDoors [0];
			RobotIzq.GetComponent<NuevoRobotMatematicas2> ().answerindex = Respuestas [rand].getAnswerIndex();
		}

		// Door background slots 1, 2 and 3 match the left, centre and right robots.
		LoadDoorBackground (Respuestas [rand].getAnswer(), 1);

		Respuestas.RemoveAt (rand);

		rand = Random.Range (0, Respuestas.Count);

		if (actualJugadaRespuestas [move].tipo == 0 || actualJugadaRespuestas [move].tipo == 2) {
			int rand2 = UnityEngine.Random.Range(1, 2);
			
			switch (rand2) {
			case 1:
				RobotCentro.GetComponent<NuevoRobotMatematicas2>().CambiarRobot(UtilsCustom.getInstance().ResolveTextSize(Respuestas[rand].getAnswer(), 20), TipoRobot.DigitalAbajo);
				break;
			case 2:
				RobotCentro.GetComponent<NuevoRobotMatematicas2>().CambiarRobot(UtilsCustom.getInstance().ResolveTextSize(Respuestas[rand].getAnswer(), 20), TipoRobot.DigitalArriba);
				break;
			default:
				break;
			}
			
			RobotCentro.GetComponent<NuevoRobotMatematicas2>().GELevel = gameObject;
			RobotCentro.GetComponent<NuevoRobotMatematicas2> ().GEDoor = GEDoors [1];
			RobotCentro.GetComponent<NuevoRobotMatematicas2> ().answerindex = Respuestas [rand].getAnswerIndex();
		} else {
			int rand2 = UnityEngine.Random.Range(0, 2);
			
			switch (rand2) {
			case 0:
				RobotCentro.GetComponent<NuevoRobotMatematicas2>().CambiarRobot(UtilsCustom.getInstance().ResolveTextSize(Respuestas[rand].getAnswer(), 20), TipoRobot.AnalogicoAbajo);
				break;
			case 1:
				RobotCentro.GetComponent<NuevoRobotMatematicas2>().CambiarRobot(UtilsCustom.getInstance().ResolveTextSize(Respuestas[rand].getAnswer(), 20), TipoRobot.AnalogicoArriba);
				break;
			default:
				break;
			}
			
			RobotCentro.GetComponent<NuevoRobotMatematicas2>().GELevel = gameObject;
			RobotCentro.GetComponent<NuevoRobotMatematicas2> ().GEDoor = GEDoors [1];
			RobotCentro.GetComponent<NuevoRobotMatematicas2> ().answerindex = Respuestas [rand].getAnswerIndex();
		}
		
		LoadDoorBackground (Respuestas [rand].getAnswer(), 2);
		
		Respuestas.RemoveAt (rand);
		
		rand = Random.Range (0, Respuestas.Count);
		
		if (actualJugadaRespuestas [move].tipo == 0 || actualJugadaRespuestas [move].tipo == 2) {
			int rand2 = UnityEngine.Random.Range(0, 2);
			
			switch (rand2) {
			case 0:
				RobotDer.GetComponent<NuevoRobotMatematicas2>().CambiarRobot(UtilsCustom.getInstance().ResolveTextSize(Respuestas[rand].getAnswer(), 20), TipoRobot.DigitalAbajo);
				break;
			case 1:
				RobotDer.GetComponent<NuevoRobotMatematicas2>().CambiarRobot(UtilsCustom.getInstance().ResolveTextSize(Respuestas[rand].getAnswer(), 20), TipoRobot.DigitalArriba);
				break;
			default:
				break;
			}
			
			RobotDer.GetComponent<NuevoRobotMatematicas2>().GELevel = gameObject;
			RobotDer.GetComponent<NuevoRobotMatematicas2> ().GEDoor = GEDoors [2];
			RobotDer.GetComponent<NuevoRobotMatematicas2> ().answerindex = Respuestas [rand].getAnswerIndex();
		} else {
			int rand2 = UnityEngine.Random.Range(0, 2);
			
			switch (rand2) {
			case 0:
				RobotDer.GetComponent<NuevoRobotMatematicas2>().CambiarRobot(UtilsCustom.getInstance().ResolveTextSize(Respuestas[rand].getAnswer(), 20), TipoRobot.AnalogicoAbajo);
				break;
			case 1:
				RobotDer.GetComponent<NuevoRobotMatematicas2>().CambiarRobot(UtilsCustom.getInstance().ResolveTextSize(Respuestas[rand].getAnswer(), 20), TipoRobot.AnalogicoArriba);
				break;
			default:
				break;
			}
			
			RobotDer.GetComponent<NuevoRobotMatematicas2>().GELevel = gameObject;
			RobotDer.GetComponent<NuevoRobotMatematicas2> ().GEDoor = GEDoors [2];
			RobotDer.GetComponent<NuevoRobotMatematicas2> ().answerindex = Respuestas [rand].getAnswerIndex();
		}
		
		LoadDoorBackground (Respuestas [rand].getAnswer(), 3);
		
		Respuestas.RemoveAt (rand);

		// The third grandchild of each robot is switched back on here after FailExercise turned it
		// off for the rejected robot.
		RobotDer.transform.GetChild(0).GetChild(2).gameObject.SetActive(true);
		RobotIzq.transform.GetChild(0).GetChild(2).gameObject.SetActive(true);
		RobotCentro.transform.GetChild(0).GetChild(2).gameObject.SetActive(true);
		// Input is unblocked only once all three robots carry answers, then the door loops start.
		blockButton = false;
		startRandomOpenDoors ();
	}

	/// <summary>
	/// From level 2 on, each door gets a random background sprite behind it and its robot's
	/// animation is reset; level 1 keeps the scene's own backgrounds.
	/// </summary>
	void LoadDoorBackground(string answer, int door) {
		if (level > 1) {
			Sprite spriteDoorBackground = spriteDoorBackgrounds [Random.Range (0, spriteDoorBackgrounds.Length - 1)];

			switch (door) {
			case 1:
				GEdoorBackground1.GetComponent<SpriteRenderer> ().sprite = spriteDoorBackground;
				RobotIzq.GetComponent<NuevoRobotMatematicas2>().ResetAnimacion();
				break;
			case 2:
				GEdoorBackground2.GetComponent<SpriteRenderer> ().sprite = spriteDoorBackground;
				RobotCentro.GetComponent<NuevoRobotMatematicas2>().ResetAnimacion();
				break;
			case 3:
				GEdoorBackground3.GetComponent<SpriteRenderer> ().sprite = spriteDoorBackground;
				RobotDer.GetComponent<NuevoRobotMatematicas2>().ResetAnimacion();
				break;
			default:break;
			}
		}
	}

	/// <summary>
	/// Marks each door with a StatusDoor as closed and schedules its first opening after 0 to
	/// TimeRandomDoors - 1 whole seconds (0 to 3 with the default 4), so doors open out of step.
	/// </summary>
	void startRandomOpenDoors(){
		foreach (GameObject par in GEDoors) {
			if(par.GetComponent<StatusDoor>()){
				par.GetComponent<StatusDoor>().ClosedDoor = true;
				int randomTime = UnityEngine.Random.Range(0, TimeRandomDoors);
				StartCoroutine(WaitForOpenDoor(randomTime, par));
				
			}
		}
		
	}

	/// <summary>
	/// Stops every coroutine on this component, which ends the door open and close loops, then
	/// stops each door animation; the flag makes Update ease the doors shut.
	/// </summary>
	void closeAllDoors() {
		closeDoors = true;
		StopAllCoroutines ();
		foreach (GameObject par in GEDoors) {
			if(par.GetComponent<StatusDoor>()){
				par.GetComponent<StatusDoor>().ClosedDoor = false;
				par.GetComponent<Animation>().Stop();
			}
		}
	}
	#endregion

	/// <summary>
	/// Base update runs first. While closeDoors is set, doors with a positive rotation.y are
	/// slerped toward identity by a fraction of Time.deltaTime * 5 each frame, about 8% at 60
	/// frames a second; the rest are snapped straight to zero rotation.
	/// </summary>
	public override void Update() {
		base.Update ();
		if (closeDoors) {
			foreach (GameObject door in GEDoors) {
				if (door.transform.rotation.y > 0 && door.transform.rotation.y < 110) {
					Quaternion rot = Quaternion.Euler(0, 0, 0);
					door.transform.rotation = Quaternion.Slerp(door.transform.rotation, rot, Time.deltaTime * 5);
				} else {
					door.transform.eulerAngles = new Vector3(0, 0, 0);
				}
			}
		}
	}

	#region methods

	/// <summary>
	/// Espera un tiempo para abrir las puertas
	/// </summary>
	/// <returns>The for open door.</returns>
	/// <param name="sec">Se.</param>
	/// <param name="gedoor">Gedoor.</param>
	IEnumerator WaitForOpenDoor(float sec, GameObject gedoor)
	{
		yield return new WaitForSeconds(sec);
		this.AudioManager.PlayFX("PuertaAbriendo");
		// The robot behind the door that is about to open has its animation reset first.
		switch (gedoor.name) {
		case "Door1":
			RobotIzq.GetComponent<NuevoRobotMatematicas2>().ResetAnimacion();			
			break;
		case "Door2":
			RobotCentro.GetComponent<NuevoRobotMatematicas2>().ResetAnimacion();			
			break;
		case "Door3":
			RobotDer.GetComponent<NuevoRobotMatematicas2>().ResetAnimacion();		
			break;
		default:break;
		}


		// ClosedDoor guards against opening an already open door. After the open animation starts
		// the flag flips, and a close is scheduled TimeOpenDoors seconds later, so each door
		// cycles open, wait, close, random wait, open until the coroutines are stopped.
		if(gedoor.GetComponent<StatusDoor>().ClosedDoor)
		{
			// Each clip whose name starts with OpenDoor is played unless it is already running.
			foreach(AnimationState state in gedoor.GetComponent<Animation>())
			{
				if(state.name.StartsWith("OpenDoor"))
				{
					if(!gedoor.GetComponent<Animation>().IsPlaying(state.name))
					{
						gedoor.GetComponent<Animation>().Play(state.name);
					}
				}
				
			}
			gedoor.GetComponent<StatusDoor>().ClosedDoor = false;
			StartCoroutine(WaitForCloseDoor(TimeOpenDoors, gedoor));
			
		}
	}

	/// <summary>
	/// Espera para cerrar las puertas
	/// </summary>
	/// <returns>The for close door.</returns>
	/// <param name="sec">Se.</param>
	/// <param name="gedoor">Gedoor.</param>
	IEnumerator WaitForCloseDoor(float sec, GameObject gedoor)
	{
		yield return new WaitForSeconds(sec);
		this.AudioManager.PlayFX("PuertaCerrando");
		// Closes only a door still marked open. OnClickButton also marks the picked door open, so
		// a pending open for it does nothing.
		if(!gedoor.GetComponent<StatusDoor>().ClosedDoor)
		{
			foreach(AnimationState state in gedoor.GetComponent<Animation>())
			{
				if(state.name.StartsWith("CloseDoor"))
				{
					if(!gedoor.GetComponent<Animation>().IsPlaying(state.name))
					{
						gedoor.GetComponent<Animation>().Play(state.name);
					}
				}
				
			}
			gedoor.GetComponent<StatusDoor>().ClosedDoor  = true;
			// Reopening waits 1 to TimeRandomDoors whole seconds (1 to 4 with the default 4),
			// since the int Random.Range excludes its upper bound.
			int randomTime = UnityEngine.Random.Range(1, TimeRandomDoors + 1);
			StartCoroutine(WaitForOpenDoor(randomTime, gedoor));
		}
	}

	/// <summary>
	/// Both clocks are hidden first so only the one used for this question grows back. Questions
	/// from group 1 go to the menu panel as text; otherwise tipo 0 shows the question on the analog
	/// clock and any other tipo on the digital one. With tipo 0 the question is analog and the
	/// answers digital.
	/// </summary>
	private void SetQuestion (string Pregunta)
	{
		RelojPreguntaDigital.transform.localScale = Vector3.zero;
		RelojPreguntaAnalog.transform.localScale = Vector3.zero;

		if (JugadasLevelsGeneral.getInstance ().belongToJugadasLevel(this.actualJugadaRespuestas[this.move],1)) {
			menuGames.menuGamesPanelGame.SetTextQuestion(Pregunta);
		} else {
			if (actualJugadaRespuestas [move].tipo == 0) {
				LeanTween.scale (RelojPreguntaAnalog, initAnalogSize, 1f).setEase (LeanTweenType.easeOutBack);
				RelojPreguntaAnalog.GetComponent<ClockAnalogRobotito>().UpdateClockAnalog(Pregunta);
			} else {
				LeanTween.scale (RelojPreguntaDigital, initDigitalSize, 1f).setEase (LeanTweenType.easeOutBack);
				RelojPreguntaDigital.transform.GetChild(0).GetComponent<TextMesh>().text = Pregunta;
			}
			// On a squared screen the question panel is left hidden; otherwise it is shown.
			if (UtilsCustom.getInstance().IsSquaredScreen()) {
				menuGames.menuGamesPanelGame.HidePanelQuestion (false,true);
			} else {
				menuGames.menuGamesPanelGame.HidePanelQuestion (true,true);
			}
		}

		// Every new question restarts the controller's sweep.
		StartMandoMoving ();
	}

	/// <summary>
	/// Cancelling all tweens on the controller also breaks the rotation chain, so the flag is
	/// cleared to let ContinueMandoMoving start a new one. With hide, it drops 2 units over one
	/// second, then is reset to centerPoint and deactivated. Without it, it is placed 2 units below
	/// centerPoint and rises over one second, and when it arrives its third child's sprite is shown
	/// only while difficulty is below 0.4.
	/// </summary>
	void StopMandoMoving(bool hide = false) {
		LeanTween.cancel (GEInstantiatedMando);
		mandoRotationRunning = false;

		if (hide) {
			LeanTween.moveY (GEInstantiatedMando, centerPoint.y - 2, 1f).setEase (LeanTweenType.easeInBack).setOnComplete (() => {
				GEInstantiatedMando.transform.eulerAngles = Vector3.zero;
				GEInstantiatedMando.transform.position = centerPoint;
				GEInstantiatedMando.SetActive (false);
			});
		} else {
			GEInstantiatedMando.transform.eulerAngles = Vector3.zero;
			GEInstantiatedMando.transform.position = centerPoint - new Vector3(0, 2, 0);
			GEInstantiatedMando.SetActive (true);
			LeanTween.moveY (GEInstantiatedMando, centerPoint.y, 1f).setEase (LeanTweenType.easeOutBack).setOnComplete (() => {
				GEInstantiatedMando.transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = difficulty < 0.4f;
			});
		}
	}

	/// <summary>
	/// The one-second Invoke matches the one-second rise in StopMandoMoving, so the sweep starts
	/// once the controller is in place.
	/// </summary>
	private void StartMandoMoving() {
		StopMandoMoving ();
		Invoke ("ContinueMandoMoving", 1);
	}

	/// <summary>
	/// One sweep goes centre to left in t/2, left to right in t and right to centre in t/2, where t
	/// is getActualDifficulty(); the last tween calls this method again, so the loop lasts 2t per
	/// pass and runs until StopMandoMoving cancels it. t is read again on each pass.
	/// </summary>
	private void ContinueMandoMoving() {
		float difficultyTime = getActualDifficulty ();
		bool canMove = true;

		if (canMove) {
			LeanTween.moveX (GEInstantiatedMando, leftPoint.x, difficultyTime / 2f).setOnComplete (() => {
				LeanTween.moveX (GEInstantiatedMando, rightPoint.x, difficultyTime).setOnComplete (() => {
					LeanTween.moveX (GEInstantiatedMando, centerPoint.x, difficultyTime / 2f).setOnComplete (ContinueMandoMoving);	
				});
			});
		}

		if (!mandoRotationRunning) {
			mandoRotationRunning = true;
			StartMandoRotation ();
		}
	}

	/// <summary>
	/// The cast applies to maxAngle before the sign. Since direction flips between the two
	/// multiplications, angleVariation is always -maxAngle: with 100 the controller turns -50
	/// degrees over t/4, +100 over t/2 and -50 over t/4, ending each cycle where it began before
	/// calling itself again.
	/// </summary>
	private void StartMandoRotation() {
		int angleVariation = (int) maxAngle * direction;
		direction = -1 * direction;
		angleVariation = direction * angleVariation;

		float difficultyTime = getActualDifficulty ();

		LeanTween.rotateAround (GEInstantiatedMando, new Vector3(0, 0, 1), angleVariation / 2, difficultyTime / 4f).setOnComplete (() => {
			LeanTween.rotateAround (GEInstantiatedMando, new Vector3(0, 0, 1), -angleVariation, difficultyTime / 2f).setOnComplete (() => {
				LeanTween.rotateAround (GEInstantiatedMando, new Vector3(0, 0, 1), angleVariation / 2, difficultyTime / 4f).setOnComplete (StartMandoRotation);
			});
		});
	}

	/// <summary>
	/// The answered entry is dropped before a new one is picked. On level 5 an empty pool is
	/// refilled from all four groups. The question is set before the answers here, and SetAnswers
	/// starts new door loops.
	/// </summary>
	void NextMoving() {
		actualJugadaRespuestas.RemoveAt (move);
		if (level == 5 && actualJugadaRespuestas.Count == 0) {
			actualJugadaRespuestas = JugadasLevelsGeneral.getInstance ().LevelMoves (new int[] {1,2,3,4}, loadCustomQuestion, false);
		} else {
			move = Random.Range (0, actualJugadaRespuestas.Count);
		}
		SetQuestion(actualJugadaRespuestas[move].pregunta);
		SetAnswers(actualJugadaRespuestas[move].respuestas);

		// Level 5 draws a new art set after each round.
		if (level == 5) {
			randLevel = Random.Range(1, level);
		}

		ContinueGameTime ();
	}

	/// <summary>
	/// The chosen robot's door is marked open before the answer is judged; only the first entry of
	/// indicerespuestacorrecta is compared.
	/// </summary>
	public void OnClickButton(GameObject GEButton, int answerindex){
		GameObject door = GEButton.GetComponent<NuevoRobotMatematicas2> ().GEDoor;
		door.GetComponent<StatusDoor> ().ClosedDoor = false;
		if (answerindex == actualJugadaRespuestas[move].indicerespuestacorrecta[0]) {
			RightPosition(GEButton);
		} else {
			FailExercise(GEButton);
		}
	}

	#endregion
	
	#region Override methods

	/// <summary>
	/// Sobreescribe el correcto tras un delay
	/// </summary>
	public override void RightPosition(GameObject GEButton = null) {
		this.AudioManager.PlayFX("Hit");
		this.AudioManager.PlayFX("Feliz");

		LeanTween.scale (RelojPreguntaDigital, Vector3.zero, 1f).setEase (LeanTweenType.easeInBack);
		LeanTween.scale (RelojPreguntaAnalog, Vector3.zero, 1f).setEase (LeanTweenType.easeInBack);

		GEButton.GetComponent<NuevoRobotMatematicas2> ().DejarEntrarRobot();
		PuertaElegida = GEButton.GetComponent<NuevoRobotMatematicas2> ().GEDoor;
		PuertaElegida.GetComponent<SpriteRenderer>().sortingOrder = -3;
		blockButton = true;
		base.RightPosition ();

		PauseGameTime(level == 5);
		base.NextExercise(true);

		StopMandoMoving (true);

		StartCoroutine (WaitShowCorrectExercise (2));
	}

	/// <summary>
	/// A copy of the background container slides to x 19 over sec seconds while the real one is
	/// hidden; when the copy arrives, the real one is shown again and the copy is destroyed, giving
	/// a sideways scene change.
	/// </summary>
	private void StartHorizontalBackgroundAnimation(float sec) {
		Transform container = GEBackground.transform.parent;
		GameObject fakeBackground = (GameObject) Instantiate (container.gameObject, container.transform.position, Quaternion.identity);
		container.gameObject.SetActive (false);
		LeanTween.moveX (fakeBackground, 19, sec).setEase (LeanTweenType.easeInSine).setOnComplete (() => {
			container.gameObject.SetActive(true);
			Destroy(fakeBackground);
		});
	}

	/// <summary>
	/// The real container is lifted 8.5 units and slides down into place while a copy slides 8.5
	/// units down out of view, so the new scene drops in from above; afterwards the copy and its
	/// three robot copies are destroyed.
	/// </summary>
	private void StartVerticalBackgroundAnimation(float sec) {
		Transform container = GEBackground.transform.parent;
		GameObject fakeBackground = (GameObject) Instantiate (container.gameObject, container.transform.position, Quaternion.identity);
		container.transform.position = fakeBackground.transform.position + new Vector3 (0, 8.5f, 0);
		LeanTween.moveY (container.gameObject, fakeBackground.transform.position.y, sec).setEase (LeanTweenType.easeInSine);
		LeanTween.moveY (fakeBackground, fakeBackground.transform.position.y - 8.5f, sec).setEase (LeanTweenType.easeInSine).setOnComplete (() => {
			Destroy(fakeBackground);
			Destroy(fakeBackground.transform.FindChild("CollectionsDoors").FindChild("RobotIzq").gameObject);
			Destroy(fakeBackground.transform.FindChild("CollectionsDoors").FindChild("RobotCentro").gameObject);
			Destroy(fakeBackground.transform.FindChild("CollectionsDoors").FindChild("RobotDer").gameObject);
		});
	}

	/// <summary>
	/// Two seconds after a right pick, the robots and the door order are reset and the doors
	/// closed. When the last exercise of a non-bonus game is reached, only startGame is set and no
	/// next round is queued. Otherwise a three-second transition runs, vertical on level 5 and
	/// horizontal on others, and the next round starts when it ends.
	/// </summary>
	IEnumerator WaitShowCorrectExercise(float sec)
	{
		yield return new WaitForSeconds(sec);
		RobotDer.GetComponent<NuevoRobotMatematicas2> ().ResetAnimacion ();
		RobotCentro.GetComponent<NuevoRobotMatematicas2> ().ResetAnimacion ();
		RobotIzq.GetComponent<NuevoRobotMatematicas2> ().ResetAnimacion ();
		PuertaElegida.GetComponent<SpriteRenderer>().sortingOrder = 2;
		closeAllDoors ();

		if (!level5Bonus && exerciseNow == exercise) {
			startGame = true;
		} else {
			if (level == 5) {
				StartVerticalBackgroundAnimation(3);
			} else {
				StartHorizontalBackgroundAnimation(3);
			}

			StartCoroutine (WaitForStartContinueExercise(3, true));
		}
	}

	/// <summary>
	/// Called after a transition of the same length; it clears closeDoors so doors stop being
	/// pulled shut, then either ends the game when the count is reached outside level 5 or serves
	/// the next question.
	/// </summary>
	IEnumerator WaitForStartContinueExercise(float sec, bool right)
	{
		yield return new WaitForSeconds (sec);
		closeDoors = false;		
		if (level == 5) {
			NextMoving ();
		} else {
			if (exerciseNow == exercise) {
				FinishGame ();
			} else {
				NextMoving ();
			}
		}
	}

	/// <summary>
	/// Throws the wrong robot out, hides its third grandchild and plays fail sounds; a life is lost
	/// only outside level 5. Input is blocked, the game time is paused and the exercise is counted
	/// as failed before the one-second wait.
	/// </summary>
	public override void FailExercise(GameObject GEButton) {
		GEButton.GetComponent<NuevoRobotMatematicas2>().LanzarRobot();
		GEButton.transform.GetChild(0).GetChild(2).gameObject.SetActive(false);
		this.AudioManager.PlayFX("Fail");
		this.AudioManager.PlayFX("Grito");
		if (level != 5) {
			GEInstantiateHeartController.GetComponent<HeartsController> ().RemoveLive ();
		}

		PuertaElegida = GEButton.GetComponent<NuevoRobotMatematicas2> ().GEDoor;
		blockButton = true;
		base.FailExercise (GEButton);
		PauseGameTime (level == 5);
		base.NextExercise (false);
		
		StartCoroutine (WaitForContinueAfterFail(1));
	}

	/// <summary>
	/// The controller drops away at once. After one second the doors close, and unless the game has
	/// reached its last exercise, a four-second horizontal transition runs on every level before
	/// the next round.
	/// </summary>
	IEnumerator WaitForContinueAfterFail(float sec)
	{
		StopMandoMoving (true);

		yield return new WaitForSeconds (sec);
		closeAllDoors ();

		if (!level5Bonus && exerciseNow == exercise) {
			startGame = true;
		} else {
			StartHorizontalBackgroundAnimation(4);

			StartCoroutine (WaitForStartContinueExercise(4, false));
		}
	}


	/// <summary>
	/// Cierra el juego
	/// </summary>
	public override void ExitGame() {
		closeAllDoors ();
		foreach (GameObject door in GEDoors) {
			door.transform.eulerAngles = new Vector3(0, 0, 0);
		}
		if (geBackGroundMenuPause != null) {
			geBackGroundMenuPause.SetActive(true);
		}
		Destroy (GEInstantiateHeartController);
		Destroy (GEInstantiatedMando);

		PreguntaSuperior.GetComponent<Animation>().Play("DesaparecerHud");

		if (PuertaElegida != null) {
			PuertaElegida.GetComponent<SpriteRenderer> ().sortingOrder = 2;
		}

		RobotDer.GetComponent<NuevoRobotMatematicas2> ().DestruirRobot ();
		RobotCentro.GetComponent<NuevoRobotMatematicas2> ().DestruirRobot ();
		RobotIzq.GetComponent<NuevoRobotMatematicas2> ().DestruirRobot ();

		RelojPreguntaDigital.transform.localScale = initDigitalSize;
		RelojPreguntaAnalog.transform.localScale = initAnalogSize;

		this.AudioManager.Destroy();	

		base.ExitGame ();
	} 

	/// <summary>
	/// Describes the current question entry.
	/// </summary>
	public override string getPlayDescription ()
	{
		return actualJugadaRespuestas [move].ToString ();
	}

	/// <summary>
	/// A tap is forwarded to the controller's touch handler only when no immediate-mode GUI control
	/// holds the input, the hit object's name starts with TouchZone, input is not blocked and the
	/// game is not waiting to finish.
	/// </summary>
	private void OnClick(Vector3 mousePosition, GameObject ge) {
		if (ge) {
			if (GUIUtility.hotControl == 0 && ge.name.StartsWith ("TouchZone") && !blockButton && !waitToFinish) {
				GEInstantiatedMando.transform.GetChild(1).GetComponent<touchControllerMatematicas2>().onTouch();
			}
		}

	}

	/// <summary>
	/// After the base handling, a timeout pauses the timer, counts the exercise as failed, vibrates
	/// and moves on after 2.5 seconds; the progress bar time is reset in every case.
	/// </summary>
	public override void NextExerciseBonus5Level(bool timeout,bool excersiceRight) {
		base.NextExerciseBonus5Level (timeout, excersiceRight);

		if (timeout) {
			PauseGameTime (true);
			base.NextExercise (false);
			Vibrate ();
			StartCoroutine (WaitToNextLevel5Moving(2.5f));
		}
		GEInstantiateProgressBarTimerGame.GetComponent<ProgressBarTimerGameController>().ResetProgressTime();
	}

	/// <summary>
	/// The controller drops and a horizontal transition of the same length runs before the next
	/// question is served.
	/// </summary>
	IEnumerator WaitToNextLevel5Moving(float sec) {
		StopMandoMoving (true);
		StartHorizontalBackgroundAnimation (sec);
		yield return new WaitForSeconds (sec);
		NextMoving ();
	}
	#endregion

}
