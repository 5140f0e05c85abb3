/*
 * Runs a snake maths level. Start builds the arena: it picks a block layout, skins the walls and
 * blocks, and creates the snake, hearts, timer bar and sounds. After a short delay it shows a
 * randomly drawn question and spawns one satellite per answer. Eaten satellites report to
 * FinishAnswer, which routes to RightMove or FailMove. Coroutines then wait, resume the timer and
 * call NextMoving to draw the next question. Shared state is move (the current index into
 * actualJugadaRespuestas), indexAnswerToRight, wordComplete and bonusStarActive. A star satellite
 * may appear with each answer set, and eating it calls BonusStar for one of three timed effects.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LevelControllerMatematicas2b : LevelController {

	[Header("PROGRESSBAR")]
	public GameObject progressBarTimerGame;
	private GameObject geInstantiateProgressBarTimerGame;

	[Header("AUDIOS")]
	public AudioManager AudioManager;
	public AudioClip hitSound;
    public AudioClip failSound;
    public AudioClip eatSatelliteSound;
    public AudioClip getStarSound;
    public AudioClip destroySnakeSound;
	public AudioClip sacarBolaSound;
	public AudioClip golpeEstrellaSound;
	public AudioClip gameMusic;

	[Header("EFFECTS GAME")]
	public GameObject GEEffectRightAnswer;
	public GameObject GEEffectFailAnswer;

	[Header("LIVES")]
	public GameObject GEHeartController;
	/// <summary>
	/// Only created outside level5Bonus, so every heart removal below first checks that it exists.
	/// </summary>
	private GameObject geInstantiateHeartController;

	[Header("SNAKE")]
	public GameObject snakeInstantiate;
	public GameObject Snake;
	public GameObject GESnakePosition;
	public GameObject GEHeadSnake;

	[Header("BONUS")]
	public bool enableBonusGame;
	public Sprite sprtStar;
	/// <summary>
	/// At most one star exists at a time, because SetAnswers spawns a new one only while this is
	/// null.
	/// </summary>
	private GameObject geStarInstantiate;
	private float oldspeed;
	public GameObject PopupEstrella;
	public bool bonusactive = false;
	/// <summary>
	/// True while a star effect runs; SetAnswers spawns no new star while it is set.
	/// </summary>
	public bool bonusStarActive = false;

	[Header("WALLS")]
	public Sprite[] sprtWalls;

	[Header("BLOCKS")]
	public Sprite[] sprtBlocks;

	[Header("FRUIT")]
	public GameObject GESatelite;
	public Sprite[] SpritesSateliteBackground;
	private GameObject geGroupSatelite;
	/// <summary>
	/// Satellites for the current question, where the array position equals the satellite's
	/// answerindex; SetAnswers rebuilds it for each question.
	/// </summary>
	private GameObject[] geListSateliteInstantiate;

	[Header("SPECIFIC GAME")]
	public Sprite sprtBackGroundGame;
	public bool controlTouchLimit;
	private GameObject geFondoLevel;
	private float distance;
	/// <summary>
	/// Question pool. NextMoving removes each used entry and refills the pool through LoadQuestions
	/// when it runs empty.
	/// </summary>
	private List<JugadaRespuestasGeneral> actualJugadaRespuestas = new List<JugadaRespuestasGeneral>();
	private List<GameObject> myListBlocks = new List<GameObject>();
	/// <summary>
	/// Original block names, kept in the same order as myListBlocks so WaitForPutBlocks can undo
	/// the bonus renaming.
	/// </summary>
	private List<string> myListBlockNames = new List<string>();
	/// <summary>
	/// Number of correct satellites eaten for the current question; for type 2 questions it is also
	/// the position of the next required answer.
	/// </summary>
	private int indexAnswerToRight=0;

	/// <summary>
	/// Set when every correct answer of a question is eaten; WaitForResetGame then does not draw a
	/// question, and WaitForNextMoving clears it.
	/// </summary>
	public bool wordComplete;
	/// <summary>
	/// Candidate spawn points for answer satellites.
	/// </summary>
	public List<GameObject> itemsPositions;

	private GameObject blocks;


	// Use this for initialization
	public override void Start()
    	{
		base.Start ();
		geFondoLevel = GameObject.Find("fondo_level");
		// Depth of the background plane from the camera, used as the z of every
		// ViewportToWorldPoint call so the walls land on that plane.
		distance = geFondoLevel.transform.position.z - Camera.main.transform.position.z;
		geFondoLevel.GetComponent<SpriteRenderer>().enabled = false;

		GameObject background = GameObject.Find("geBackGroundGame");
		background.GetComponent<SpriteRenderer>().sprite = sprtBackGroundGame;
		StartOrthographicCamera(2.81f, true);

			snakeInstantiate = Instantiator.getInstance().InstantiateObject(Snake);
			snakeInstantiate.GetComponent<ControllerSnakeMatematicas2b>().lvl1Matematicas2b = this;
			snakeInstantiate.transform.parent = gameObject.transform;

		LoadQuestions();

		blocks = GameObject.Find("GEGroupBlocks");
		// The layout normally follows the level. The bonus level draws 1, 2 or 3, because the
		// integer Random.Range excludes its upper bound (3+1), so layout 4 appears only on level
		// 4.
		int l = level;
		if(level5Bonus){
			l = Random.Range(1, 3+1);
		}
		if(l == 1)
		{
			// Layout 1 hides every block. Layouts 2-4 keep only children whose names end in the
			// layout digit (with l = 2, a child named "GEBlock2" stays and "GEBlock3" is hidden)
			// and use the matching snake start marker.
			foreach (Transform child in blocks.transform) {
				child.gameObject.SetActive(false);
			}
			GESnakePosition = GameObject.Find("GEInstantiateSnakePosition");
		}
		if(l == 2)
		{
			foreach (Transform child in blocks.transform) {
				if(!child.name.EndsWith("2")){
					child.gameObject.SetActive(false);
				}
			}
			GESnakePosition = GameObject.Find("GEInstantiateSnakePosition2");
		}
		if(l == 3)
		{
			foreach (Transform child in blocks.transform) {
				if(!child.name.EndsWith("3")){
					child.gameObject.SetActive(false);
				}
			}
			GESnakePosition = GameObject.Find("GEInstantiateSnakePosition3");
		}
		if(l == 4)
		{
			foreach (Transform child in blocks.transform) {
				if(!child.name.EndsWith("4")){
					child.gameObject.SetActive(false);
				}
			}
			GESnakePosition = GameObject.Find("GEInstantiateSnakePosition4");
		}



		if (!level5Bonus) {
				geInstantiateHeartController = Instantiator.getInstance().InstantiateObject (GEHeartController);
				geInstantiateHeartController.GetComponent<HeartsController> ().levelcontroller = this;
		} 
		geInstantiateProgressBarTimerGame = Instantiator.getInstance().InstantiateObject (progressBarTimerGame);
		geInstantiateProgressBarTimerGame.GetComponent<ProgressBarTimerGameController> ().Level = this.gameObject;

		// Sprite index: levels 1-4 map to 0-3, and level 5 maps to 1.
		int id = level - 1;
		if(id == 4)
		{
			id = 1;
		}
		GameObject GELeftWall = GameObject.Find("GELeftWall");
		// The side walls sit at the far left and right of the viewport (x 0.004 and 0.996); the
		// top and bottom walls sit at y 0.8 and 0.005.
		GELeftWall.transform.position = Camera.main.ViewportToWorldPoint(new Vector3(0.004f,0.1f,distance));
		GELeftWall.GetComponent<SpriteRenderer>().sprite = sprtWalls[id];

		GameObject GERightWall = GameObject.Find("GERightWall");
		GERightWall.transform.position = Camera.main.ViewportToWorldPoint(new Vector3(0.996f,0.1f,distance));
		GERightWall.GetComponent<SpriteRenderer>().sprite = sprtWalls[id];

		GameObject GEUpWall = GameObject.Find("GEUpWall");
		GEUpWall.transform.position = Camera.main.ViewportToWorldPoint(new Vector3(0.2f ,0.8f ,distance));
		// With ads shown, only the top wall's height changes, to GetHeightScreen(); its x and z
		// stay.
		if(SystemConfig.getInstance().ShowAds())
		{
			GEUpWall.transform.position = new Vector3(GEUpWall.transform.position.x, GetHeightScreen() ,GEUpWall.transform.position.z);
		}
		GEUpWall.GetComponent<SpriteRenderer>().sprite = sprtWalls[id];
		GEUpWall.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = sprtWalls[id];

		GameObject GEDowntWall = GameObject.Find("GEDowntWall");
		GEDowntWall.transform.position = Camera.main.ViewportToWorldPoint(new Vector3(0.2f ,0.005f ,distance));
		GEDowntWall.GetComponent<SpriteRenderer>().sprite = sprtWalls[id];
		GEDowntWall.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = sprtWalls[id];

		GameObject geGroupBlocks = GameObject.Find("GEGroupBlocks");
		if(geGroupBlocks != null && geGroupBlocks.transform.childCount > 0)
		{
			// Enumerating a Transform also yields inactive children, so blocks hidden by the
			// layout are collected and skinned too.
			foreach (Transform child in geGroupBlocks.transform) {
				if(child.gameObject.name.StartsWith("GEBlock")){
					myListBlocks.Add(child.gameObject);
					myListBlockNames.Add(child.gameObject.name);
					child.gameObject.GetComponent<SpriteRenderer>().sprite = sprtBlocks[id]; 
				}
			}
		}

		// The keys registered here are the names PlayFX uses throughout the class.
		AudioManager = GameObject.Find ("_AudioManager").GetComponent<AudioManager> ();
		AudioManager.AddFX ("Fail", failSound);
		AudioManager.AddFX ("Hit", hitSound);
        AudioManager.AddFX("EatSatellite", eatSatelliteSound);
        AudioManager.AddFX("GetStar", getStarSound);
        AudioManager.AddFX("DestroySnake", destroySnakeSound);
        AudioManager.AddFX("GolpeEstrella", golpeEstrellaSound);
        AudioManager.AddFX("NuevaBola", sacarBolaSound);
        AudioManager.AddMusica(gameMusic);
        AudioManager.PlayMusica();

		// The integer Random.Range gives 0..Count-1, a valid index into the loaded pool.
		move = Random.Range(0, actualJugadaRespuestas.Count);
		// Empty parent for all answer satellites, so FailMove, DieSnake and the timeout path can
		// clear them by walking its children.
		geGroupSatelite = Instantiator.getInstance().InstantiateObject(new GameObject());
		geGroupSatelite.transform.parent = gameObject.transform;
		geGroupSatelite.name = "GEGroupSatelite";

		StartCoroutine(WaitForStartSecuencialSpeak(0.5f));
	}

	/// <summary>
	/// After the delay it enables play and shows the answers before the question text. In the bonus
	/// level it also starts the timer here.
	/// </summary>
	IEnumerator WaitForStartSecuencialSpeak(float sec)
	{		
		yield return new WaitForSeconds(sec);
		startGame = true;
		SetAnswers(actualJugadaRespuestas[move]);
		SetQuestion(actualJugadaRespuestas[move]);
		if(level5Bonus)
		{
            ContinueGameTime();
		}
	}

	/// <summary>
	/// Level n loads question set n; level 5 loads sets 1-4 together. Any other level value leaves
	/// the pool unchanged.
	/// </summary>
	private void LoadQuestions()
	{
		if(level == 1)
		{
			actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[]{1}, loadCustomQuestion); 
		}
		if(level == 2)
		{
			actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[]{2}, loadCustomQuestion); 
		}
		if(level == 3)
		{
			actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[]{3}, loadCustomQuestion); 
		}
		if(level == 4)
		{
			actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[]{4}, loadCustomQuestion); 
		}
		if(level == 5)
		{
			actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[]{1,2,3,4}, loadCustomQuestion);
		}
	}

	/// <summary>
	/// Receives the answerindex of the eaten satellite. Type 2 questions need the correct answers
	/// in list order: with indicerespuestacorrecta {2,0}, satellite 2 must come first, and eating 0
	/// first fails. Other types accept any listed index.
	/// </summary>
	public void FinishAnswer(Vector3 positionEffect,int answerindexSatelite)
	{
		if(actualJugadaRespuestas[move].tipo == 2)
			{
				if(answerindexSatelite == actualJugadaRespuestas[move].indicerespuestacorrecta[indexAnswerToRight])
				{
					RightMove(positionEffect);
				}
				else
				{
					FailMove(positionEffect);
				}
			}
			else
			{
				bool sigue = false;

				for(int i=0;i<actualJugadaRespuestas[move].indicerespuestacorrecta.Count;i++)
				{
					if(answerindexSatelite == actualJugadaRespuestas[move].indicerespuestacorrecta[i])
					{
						sigue = true;
						break;
					}
				}

				if(sigue)
				{
					RightMove(positionEffect);
				}
				else
				{
					FailMove(positionEffect);
				}
			}
	}

	/// <summary>
	/// Each right eat advances indexAnswerToRight. When it reaches the number of correct answers
	/// (the third eat of a three-answer question makes 3 == 3), the question is complete.
	/// </summary>
	void RightMove(Vector3 positionEffect)
	{
		GameObject temp = Instantiator.getInstance().InstantiateObjectAtPosition(GEEffectRightAnswer, positionEffect);
		temp.transform.localEulerAngles = new Vector3(90,0,0);
		AudioManager.PlayFX("Hit");
		AudioManager.PlayFX("EatSatellite");
		indexAnswerToRight += 1;
		snakeInstantiate.GetComponent<ControllerSnakeMatematicas2b>().AnimationEatSnake();
		if(actualJugadaRespuestas[move].indicerespuestacorrecta.Count == indexAnswerToRight)
		{
			RightPosition(null);
			indexAnswerToRight = 0;
			NextExercise(true);
            PauseGameTime(false);
			// Each completed exercise makes the snake 0.05 faster, and oldspeed gains the same step
			// for the speed-star reset.
			oldspeed += 0.05f;
			GEHeadSnake.GetComponent<HeadFollowLineControllerMatematicas2b>().factorspeedSnake += 0.05f;
			wordComplete = true;
			// Clears the leftover wrong-answer satellites before the next question spawns its own.
			foreach(GameObject fruit in geListSateliteInstantiate)
			{
				Instantiator.getInstance().DestroyGameObjectByID(fruit.GetInstanceID());
			}
			StartCoroutine(WaitForStartContinueExercise(0.5f));
		}
	}
	/// <summary>
	/// Takes a life if hearts exist and records the failure. It then clears every satellite with a
	/// fail effect and kills the snake with block left false, so DieSnake does not repeat this
	/// bookkeeping.
	/// </summary>
	void FailMove(Vector3 positionEffect)
	{
		if(geInstantiateHeartController){
			geInstantiateHeartController.GetComponent<HeartsController>().RemoveLiveIngles2();
		}
		AudioManager.PlayFX("Fail");
		FailExercise(null);
		if(!waitToFinish){
			NextExercise(true);
			PauseGameTime(false);
		}
		AudioManager.PlayFX("DestroySnake");
		if(geGroupSatelite.transform.childCount > 0)
		{
			foreach (Transform child in geGroupSatelite.transform) 
			{
				if (child.gameObject != null)
				{
					GameObject temp = Instantiator.getInstance().InstantiateObjectAtPosition(GEEffectFailAnswer, child.gameObject.transform.position);
					temp.transform.localEulerAngles = new Vector3(90,0,0);

					Instantiator.getInstance().DestroyGameObjectByID(child.gameObject.GetInstanceID());
				}
			}
		}
		DieSnake(positionEffect);
	}

	/// <summary>
	/// On a bonus-level timeout the exercise counts as not right, the satellites are cleared and
	/// play restarts after 2.5 s. The timer bar is reset and paused whether or not a timeout
	/// occurred.
	/// </summary>
	public override void NextExerciseBonus5Level(bool timeout, bool excersiceRight)
	{
		base.NextExerciseBonus5Level(timeout, excersiceRight);
		if (timeout) {
			PauseGameTime (false);

			NextExercise (false);
			Vibrate ();
			AudioManager.PlayFX ("Fail");
			AudioManager.PlayFX ("DestroySnake");
			if (geGroupSatelite.transform.childCount > 0) {
					foreach (Transform child in geGroupSatelite.transform) {
							if (child.gameObject != null) {
									GameObject temp1 = Instantiator.getInstance ().InstantiateObjectAtPosition (GEEffectFailAnswer, child.gameObject.transform.position);
									temp1.transform.localEulerAngles = new Vector3 (90, 0, 0);

									Instantiator.getInstance ().DestroyGameObjectByID (child.gameObject.GetInstanceID ());
							}
					}
			}
			StartCoroutine (WaitForStartContinueExercise (2.5f));
		}
		geInstantiateProgressBarTimerGame.GetComponent<ProgressBarTimerGameController> ().ResetProgressTime ();
		PauseGameTime(false);
	}

	/// <summary>
	/// Destroys the snake with effects. With block true it also clears the satellites, removes a
	/// life and records the failure, as FailMove does. It always resets answer progress to zero.
	/// </summary>
	public void DieSnake(Vector3 positionSnake, bool block=false)
	{ 
		AudioManager.PlayFX("DestroySnake");
		GameObject temp = Instantiator.getInstance().InstantiateObjectAtPosition(GEEffectFailAnswer, positionSnake);
		temp.transform.localEulerAngles = new Vector3(90,0,0);

		snakeInstantiate.GetComponent<ControllerSnakeMatematicas2b>().DestroyAll(GEEffectFailAnswer);
		if(block)
		{
		if(geGroupSatelite.transform.childCount > 0)
		{
			foreach (Transform child in geGroupSatelite.transform) 
			{
				if (child.gameObject != null)
				{
					AudioManager.PlayFX("DestroySnake");
					temp = Instantiator.getInstance().InstantiateObjectAtPosition(GEEffectFailAnswer, child.gameObject.transform.position);
					temp.transform.localEulerAngles = new Vector3(90,0,0);

					Instantiator.getInstance().DestroyGameObjectByID(child.gameObject.GetInstanceID());
				}
			}
		}
		if(geInstantiateHeartController){
				geInstantiateHeartController.GetComponent<HeartsController>().RemoveLiveIngles2();
			}
			FailExercise(null);
			if(!waitToFinish){
				NextExercise(true);
				PauseGameTime(false);
			}

		}

		indexAnswerToRight = 0;
		// If the head is on a cube, its trigger handling is restored through the head controller.
		if(GEHeadSnake.GetComponent<HeadFollowLineControllerMatematicas2b>().onCube)
		{
			GEHeadSnake.GetComponent<HeadFollowLineControllerMatematicas2b>().WaitForRestoreTriggers();
		}
	}
	/// <summary>
	/// Replaces the snake with a fresh instance unless the level is waiting to finish. After 0.5 s
	/// the timer resumes and, unless the question was just completed, a new question is drawn.
	/// </summary>
	public void ResetGame()
	{
		if(!waitToFinish){
			if(snakeInstantiate != null)
			{
				Destroy(snakeInstantiate);
			}
			snakeInstantiate = Instantiator.getInstance().InstantiateObject(Snake);
			snakeInstantiate.GetComponent<ControllerSnakeMatematicas2b>().lvl1Matematicas2b = this;
			snakeInstantiate.transform.parent = gameObject.transform;
			StartCoroutine(WaitForResetGame(0.5f));
		}
	}
	IEnumerator WaitForResetGame(float sec)
	{
		yield return new WaitForSeconds(sec);
		ContinueGameTime();
		if (!wordComplete) {
			NextMoving();
		}
	}

	/// <summary>
	/// Every effect lasts 20 seconds. Type 1 lets the snake pass blocks (renamed "GEBONUSW" while
	/// they blink). Type 2 and default make the tail untouchable. Type 3 doubles the speed.
	/// </summary>
	public void BonusStar(int typebonus)
	{
		AudioManager.PlayFX("EatSatellite");
		AudioManager.PlayFX("GetStar");
		GameObject temp = Instantiator.getInstance().InstantiateObjectAtPosition(GEEffectRightAnswer, geStarInstantiate.transform.position);
		temp.transform.localEulerAngles = new Vector3(90,0,0);
		float time = 20.0f;
		bonusStarActive = true;
		switch(typebonus)
		{
		case 1:
			for(int cb=0;cb<myListBlocks.Count;cb++)
			{
				myListBlocks[cb].name = "GEBONUSW";
				LeanTween.alpha(myListBlocks[cb], 0.25f, 0.5f).setEase(LeanTweenType.linear);
				// Fades the blocks to 0.25 alpha, then pulses them to 0.6 from 0.5 s on, then
				// restores full alpha from 19.5 s so they are opaque when WaitForPutBlocks runs at
				// 20 s.
				LeanTween.alpha(myListBlocks[cb], 0.6f, 0.5f).setEase(LeanTweenType.linear).setLoopPingPong().setDelay(0.5f);
				LeanTween.alpha(myListBlocks[cb], 1.0f, 0.5f).setEase(LeanTweenType.linear).setDelay(time-0.5f);
			}
				StartCoroutine (WaitForPutBlocks (time));
			GameObject bonuspopup=Instantiator.getInstance().InstantiateObjectAtPosition(PopupEstrella, GEHeadSnake.transform.position);
			bonuspopup.transform.localEulerAngles = new Vector3(0, 0, -5);
			bonuspopup.GetComponent<PopupStarControllerMatematicas2b>().Inicializar(LTController.getInstance().getText("matematicas2b_bonus_type1"),1.5f);
			break;
		case 2:
			snakeInstantiate.GetComponent<ControllerSnakeMatematicas2b>().HacerColaIntocable(time);
			GameObject bonuspopup2 = Instantiator.getInstance().InstantiateObjectAtPosition (PopupEstrella, GEHeadSnake.transform.position);
			bonuspopup2.transform.localEulerAngles = new Vector3 (0, 0, -5);
			bonuspopup2.GetComponent<PopupStarControllerMatematicas2b> ().Inicializar (LTController.getInstance().getText("matematicas2b_bonus_type2"), 1.5f);
			break;
		case 3:
			GameObject bonuspopup3=Instantiator.getInstance().InstantiateObjectAtPosition(PopupEstrella, GEHeadSnake.transform.position);
			bonuspopup3.transform.localEulerAngles = new Vector3(0, 0, -5);
			bonuspopup3.GetComponent<PopupStarControllerMatematicas2b>().Inicializar(LTController.getInstance().getText("matematicas2b_bonus_type3"),1.5f);

			// Speed doubles for the bonus and WaitForResetSnake restores the saved speed, including
			// any increase from an exercise finished in that time.
			oldspeed = GEHeadSnake.GetComponent<HeadFollowLineControllerMatematicas2b>().factorspeedSnake;
			GEHeadSnake.GetComponent<HeadFollowLineControllerMatematicas2b>().factorspeedSnake = oldspeed * 2.0f;
			StartCoroutine (WaitForResetSnake (time));

			break;
		default:
			snakeInstantiate.GetComponent<ControllerSnakeMatematicas2b>().HacerColaIntocable(time);
			GameObject bonuspopup4=Instantiator.getInstance().InstantiateObjectAtPosition(PopupEstrella, GEHeadSnake.transform.position);
			bonuspopup4.transform.localEulerAngles = new Vector3(0, 0, -5);
			bonuspopup4.GetComponent<PopupStarControllerMatematicas2b>().Inicializar(LTController.getInstance().getText("matematicas2b_bonus_type1"),1.5f);
			break;
		}
	}

	/// <summary>
	/// Stops the blinking and restores each block's original name by index, which relies on both
	/// lists being filled in the same order.
	/// </summary>
	IEnumerator WaitForPutBlocks(float sec)
	{
		yield return new WaitForSeconds(sec);
		for(int cb=0;cb<myListBlocks.Count;cb++)
		{
			LeanTween.cancel(myListBlocks[cb]);
			myListBlocks[cb].name = myListBlockNames[cb];
		}
		bonusStarActive=false;
	}

	IEnumerator WaitForResetSnake(float sec)
	{
		yield return new WaitForSeconds(sec);
		if(GEHeadSnake != null)
		{
			GEHeadSnake.GetComponent<HeadFollowLineControllerMatematicas2b>().factorspeedSnake = oldspeed;
		}
		bonusStarActive=false;
	}

	/// <summary>
	/// The base update runs only while the level is not waiting to finish.
	/// </summary>
	public override void Update () {
		if (!waitToFinish) {
			base.Update();

		}
	}

	void SetQuestion(JugadaRespuestasGeneral ListRespuestasAux)
	{
		menuGames.menuGamesPanelGame.SetTextQuestion(ListRespuestasAux.pregunta);
	}

	/// <summary>
	/// Uses only spawn points more than 2 units from the snake head and passes them through
	/// RespawnerWithSpecificPositions. Each answer then takes a random point that is removed from
	/// the list, so no two satellites share a point. This needs at least as many points as answers.
	/// </summary>
	void SetAnswers(JugadaRespuestasGeneral ListRespuestasAux)
	{
		if(GEHeadSnake != null)
		{
			List<GameObject> positionWithOutSnakePositions = new List<GameObject>();
			for(int i=0; i<itemsPositions.Count; i++)
			{
				if(Vector3.Distance(itemsPositions[i].transform.position, GEHeadSnake.transform.position) > 2.0f)
				{
					positionWithOutSnakePositions.Add(itemsPositions[i]);
				}
			}

			positionWithOutSnakePositions = UtilsCustom.getInstance().RespawnerWithSpecificPositions(GEHeadSnake.transform.position, positionWithOutSnakePositions, 0.5f);

			geListSateliteInstantiate = new GameObject[ListRespuestasAux.respuestas.Count];
			for(int i=0; i<ListRespuestasAux.respuestas.Count; i++)
			{
				int pos = Random.Range(0, positionWithOutSnakePositions.Count);
				GameObject PositionRandom = positionWithOutSnakePositions[pos];
				positionWithOutSnakePositions.RemoveAt(pos);

				geListSateliteInstantiate[i] = Instantiator.getInstance().InstantiateObjectAtPosition(GESatelite, PositionRandom.transform.position);
				LeanTween.scale(geListSateliteInstantiate[i], new Vector3(0.25f,0.25f,0.0f), 0.3f).setEase(LeanTweenType.easeOutBack);
				geListSateliteInstantiate[i].transform.parent = geGroupSatelite.gameObject.transform;
				geListSateliteInstantiate[i].GetComponent<SateliteControllerMatematicas2b>().answerindex = i;
				geListSateliteInstantiate[i].GetComponent<SateliteControllerMatematicas2b>().lvl = this;

				// int and double values are formatted with ToString (double uses the current
				// culture's decimal separator); strings are used as they are, and any other type
				// shows empty text.
				string respuestaGeneral = "";
				if(ListRespuestasAux.respuestas[i] is int){
					int auxnum = (int)ListRespuestasAux.respuestas[i];
					respuestaGeneral = auxnum.ToString();
				}
				if(ListRespuestasAux.respuestas[i] is double){
					double auxnum = (double)ListRespuestasAux.respuestas[i];
					respuestaGeneral = auxnum.ToString();
				}
				if(ListRespuestasAux.respuestas[i] is string){
					respuestaGeneral = (string)ListRespuestasAux.respuestas[i];
				}

				if(geListSateliteInstantiate[i].transform.childCount > 0)
				{
					foreach (Transform child in geListSateliteInstantiate[i].transform) 
					{
						if (child.gameObject.name.Equals("answertext")){
						
							child.gameObject.GetComponent<TextMesh>().text = respuestaGeneral;
						}
					}
				}

				// The same random background goes on the satellite and its second child.
				int y = Random.Range(0, SpritesSateliteBackground.Length);
				geListSateliteInstantiate[i].name = "answerMatematicas2b";
				geListSateliteInstantiate[i].GetComponent<SpriteRenderer>().sprite = SpritesSateliteBackground[y]; 
				geListSateliteInstantiate[i].transform.GetChild(1).GetComponent<SpriteRenderer>().sprite = SpritesSateliteBackground[y]; 
				// The collider is added after 0.3 s, which matches the scale-in tween.
				StartCoroutine(AddCircleCollider(0.3f, geListSateliteInstantiate[i]));
			}

			if(!bonusStarActive && enableBonusGame)
			{
				// Random.Range(0, 2) gives 0 or 1, so a star is tried half the time. Level 1 never
				// gets bonus type 1.
				int random = Random.Range(0, 1+1);
				if (geStarInstantiate == null && random == 1) {
					Vector3 position = UtilsCustom.getInstance ().Respawner (GEHeadSnake.transform.position, 0.3f, 0.85f, 0.1f, 0.6f, 1.5f);
					int typeBonusRandom =0;
					if(level > 1)
					{
						typeBonusRandom = Random.Range(1,3+1);
					}
					else
					{
						typeBonusRandom = Random.Range(2,3+1);
					}
					geStarInstantiate = Instantiator.getInstance().InstantiateObjectAtPosition(GESatelite, position);
					LeanTween.scale(geStarInstantiate, new Vector3(0.1f,0.1f,0.1f), 0.5f).setEase(LeanTweenType.easeOutElastic);
					geStarInstantiate.GetComponent<SpriteRenderer>().sprite = sprtStar; 
					geStarInstantiate.transform.GetChild(1).GetComponent<SpriteRenderer>().sprite = sprtStar; 
					geStarInstantiate.transform.GetChild(0).gameObject.SetActive(false);
					// answerindex -99 marks the star as not an answer; its first child is hidden.
					geStarInstantiate.GetComponent<SateliteControllerMatematicas2b>().answerindex = -99;
					geStarInstantiate.GetComponent<SateliteControllerMatematicas2b>().bonusType = typeBonusRandom;
					geStarInstantiate.GetComponent<SateliteControllerMatematicas2b>().lvl = this;
					geStarInstantiate.name = "starMatematicas2b";
				}
			}

		}
	}

	private IEnumerator AddCircleCollider(float sec, GameObject ge)

	{
		yield return new WaitForSeconds(sec);
		// Stops if the satellite was destroyed during the wait.
		if (!ge) {
			yield break;
		} 

		CircleCollider2D collider = ge.AddComponent<CircleCollider2D>();
		collider.GetComponent<CircleCollider2D>().isTrigger = true;
		// Shrinks the trigger to 85% of its default radius.
		collider.radius *= 0.85f;
	}
	/// <summary>
	/// In the bonus level, each new question gets a 20-second minimum and a reset timer bar. The
	/// finished question leaves the pool before a new random index is drawn.
	/// </summary>
	private void NextMoving()
	{
		if(level5Bonus)
		{
			SetMinTimeExcersice(20);
			geInstantiateProgressBarTimerGame.GetComponent<ProgressBarTimerGameController> ().ResetProgressTime ();
		}
		actualJugadaRespuestas.RemoveAt(move);
		if(actualJugadaRespuestas.Count == 0)
		{
			LoadQuestions();
		}
		move = Random.Range(0, actualJugadaRespuestas.Count);
		SetAnswers(actualJugadaRespuestas[move]);
		SetQuestion(actualJugadaRespuestas[move]);
	}

	private IEnumerator WaitForStartContinueExercise(float sec)
	{
		yield return new WaitForSeconds(sec);
		// Outside the bonus level, when exerciseNow equals exercise, no new question is drawn;
		// otherwise the next one follows after another 0.5 s.
		if (!level5Bonus && exerciseNow == exercise) {
			startGame = true;
		} else {
			StartCoroutine(WaitForNextMoving(0.5f));
		}
	}

	private IEnumerator WaitForNextMoving(float sec)
	{
		yield return new WaitForSeconds(sec);
		if(wordComplete){
			wordComplete = false;
		}
		ContinueGameTime();
		NextMoving();
	}

	/// <summary>
	/// Shows the background again, reactivates every block hidden in Start and destroys all
	/// instantiated objects before the base exit runs.
	/// </summary>
	public override void ExitGame()
	{
		AudioManager.Destroy();
		geFondoLevel.GetComponent<SpriteRenderer>().enabled = true;
		if(snakeInstantiate != null)
		{
			snakeInstantiate.GetComponent<ControllerSnakeMatematicas2b>().DestroyAll(GEEffectFailAnswer);
		}
		foreach (Transform child in blocks.transform) {
			child.gameObject.SetActive(true);
		}
		Instantiator.getInstance().DestroyAllGameObjects();
		base.ExitGame();
	}

    public override string getPlayDescription()
    {
        return actualJugadaRespuestas[move].ToString();
    }
}
