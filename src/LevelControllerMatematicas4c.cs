/*
 * Runs a level where answer pictures slide across three horizontal rows and the player taps the
 * one whose answer index equals the current move's correct index. Start loads the level's moves
 * and sets up the UI, audio, camera and cubes, then after a short delay SetAnswers creates the
 * round's pictures. WaitForStartAnimation feeds those pictures one by one into myListQueueAnswers,
 * which Update drains through QueueAnswer and AnimationPictures. When a slide ends,
 * AnimationPicturesFinish puts the picture back in the queue, so pictures keep crossing the screen
 * until a tap or a timeout. OnClickButtonAnswer and FinishTurnGame score the pick, and
 * WaitForStartContinueExercise and WaitForNextMoving move on to the next move through NextMoving.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LevelControllerMatematicas4c : LevelController
{
	[Header("PROGRESSBAR")]
	public GameObject progressBarTimerGame;
	private GameObject geInstantiateProgressBarTimerGame;
	[Header ("AUDIOS")]
	public AudioManager audioManager;
	public AudioClip acSplash;
	public AudioClip acBrokenGlass;
	public AudioClip gameMusic;
	public AudioClip acRotatePicture;
	public AudioClip acTakeCube;
	public AudioClip movMecanicoSound;
	[Header ("EFFECTS GAME")]
	public GameObject geEffectCubeSelect;
	private GameObject geEffectCubeInstantiate;
	[Header ("LIVES")]
	public GameObject GEHeartController;
	private GameObject geInstantiateHeartController;
	[Header ("SPECIFIC GAME")]
	public int countAnswersFails = 0;
	[Header ("JUGADAS")]
	public List<Sprite> myListAnswersSprites = new List<Sprite>();
	[Header ("PICTURES")]
	public GameObject geAnswerLevel1;
	/// <summary>
	/// Pictures of the current round, indexed by creation order and named "Picture"+i;
	/// FinishTurnGame, StopQueue and the timeout path all iterate it.
	/// </summary>
	GameObject[] geAnswers;
	/// <summary>
	/// Pool of moves still to play; NextMoving removes each move once it is played and reloads the
	/// pool when it runs empty.
	/// </summary>
	List<JugadaRespuestasGeneral> actualJugadaRespuestas = new List<JugadaRespuestasGeneral>();
	/// <summary>
	/// Pictures waiting to be launched onto a row; Update locks its SyncRoot while QueueAnswer
	/// removes from it.
	/// </summary>
	ArrayList myListQueueAnswers = new ArrayList();
	/// <summary>
	/// Time of the last launch on each row; QueueAnswer compares it with timeMinToInstantiate to
	/// space out pictures on the same row.
	/// </summary>
	float timeInstantiateRow1 = 0;
	float timeInstantiateRow2 = 0;
	float timeInstantiateRow3 = 0;
	/// <summary>
	/// Per-row travel direction, chosen again by each SetAnswers call; true means the picture
	/// starts at the right edge and moves left.
	/// </summary>
	bool moveToLeftRow1 = true;
	bool moveToLeftRow2 = true;
	bool moveToLeftRow3 = true;
	/// <summary>
	/// Minimum seconds between two launches on the same row.
	/// </summary>
	public float timeMinToInstantiate = 0.15f;
	/// <summary>
	/// Passed to every slide tween; Start replaces it with getActualDifficulty.
	/// </summary>
	private float velocityTargetPicture = 4f;
	private GameObject geTargetAnswer1;
	private GameObject geTargetAnswer2;
	private GameObject geTargetAnswer3;
	public bool sameDirectionsPicture = false;
	public bool randomPositionsInstantiate = false;
	public bool randomFlipAnswers = false;
	/// <summary>
	/// World x of the off-screen launch points, 5% beyond the left and right viewport edges.
	/// </summary>
	float instantiateHorizontalLeftX;
	float instantiateHorizontalRightX;
	[Header ("ANSWERS FAKES")]
	public int countAnswersFakes = 0;
	public List<Sprite> myListSprtFakes = new List<Sprite>();
	public bool modeCubes = false;
	[Header ("CUBES")]
	public int cubeSelected = -1;
	private GameObject geCube1;
	private GameObject geCube2;
	private GameObject geCube3;
	/// <summary>
	/// Last cube clicked; it receives CubeMovement when a different cube is clicked.
	/// </summary>
	private GameObject prevCube;
	[Header("SHOOT")]
	public GameObject geShoot;
	public List<Sprite> myListSprtShoot = new List<Sprite>();
	[Header("BOLIN")]
	public GameObject geBolin;
	GameObject geInstantiateBolin;
	//background
	private GameObject geBackGroundMenuPause;
	/// <summary>
	/// Depth from the camera to the background, used as the z value when viewport points are
	/// converted to world points.
	/// </summary>
	float distance;
	bool instatiateObject = false;
	[Header("MOUSE PC")]
	public Texture textureMousePC;
	public Texture textureClickMousePC;

	public override void Start ()
	{
		base.Start ();

		// Level 1 to 4 each load one move group, and level 5 mixes groups 1 to 4.
		if (level == 1) {
			actualJugadaRespuestas = JugadasLevelsGeneral.getInstance ().LevelMoves (new int[1]{ 1 }, loadCustomQuestion, false);
		}

		if (level == 2) {
			actualJugadaRespuestas = JugadasLevelsGeneral.getInstance ().LevelMoves (new int[1]{ 2 }, loadCustomQuestion, false);
		}

		if (level == 3) {
			actualJugadaRespuestas = JugadasLevelsGeneral.getInstance ().LevelMoves (new int[1]{ 3 }, loadCustomQuestion, false);
		}

		if (level == 4) {
			actualJugadaRespuestas = JugadasLevelsGeneral.getInstance ().LevelMoves (new int[1]{ 4 }, loadCustomQuestion, false);
		}

		if (level == 5) {
			actualJugadaRespuestas = JugadasLevelsGeneral.getInstance ().LevelMoves (new int[4]{ 1, 2, 3, 4 }, loadCustomQuestion, false);
		}

		GameObject backGroundGame = GameObject.Find ("fondo_level");
		distance = backGroundGame.transform.position.z - Camera.main.transform.position.z;

		// The progress bar is created only once and parented to this level.
		if (geInstantiateProgressBarTimerGame == null) {
			geInstantiateProgressBarTimerGame = Instantiator.getInstance ().InstantiateObject (progressBarTimerGame);
			geInstantiateProgressBarTimerGame.transform.parent = this.gameObject.transform;
			geInstantiateProgressBarTimerGame.GetComponent<ProgressBarTimerGameController> ().Level = this.gameObject;
		}

		geBackGroundMenuPause = GameObject.Find ("GEBackgroundMenuPause");
		if (geBackGroundMenuPause != null) {
			geBackGroundMenuPause.SetActive (false);
		}
		velocityTargetPicture = getActualDifficulty ();
		audioManager = GameObject.Find ("_AudioManager").GetComponent<AudioManager> ();
		// These names are used later: "CogerCubo" in OnClickButtonCubes, and the
		// "MovimientoMecanico" loop, which is turned on in SetAnswers and off in FinishTurnGame.
		audioManager.AddFX ("Salpicar", acSplash);
		audioManager.AddFX ("CristalRoto", acBrokenGlass);
		audioManager.AddFX ("CogerCubo", acTakeCube);
		audioManager.AddFX ("RotacionCuadro", acRotatePicture);
		audioManager.AddToggle ("MovimientoMecanico", movMecanicoSound, 0.2f);
		audioManager.AddMusica (gameMusic);
		audioManager.PlayMusica ();
		//Ajustar tamaño de la camara
		GameObject fondo = GameObject.Find ("GEGameBackGround");
		StartOrthographicCamera (fondo);
		// When ads are shown, the camera is moved and its orthographic size reduced after the
		// normal fit.
		if (SystemConfig.getInstance ().ShowAds ()) {
			Camera.main.transform.localPosition = new Vector3 (Camera.main.transform.localPosition.x, 20.56f, Camera.main.transform.localPosition.z);
			Camera.main.orthographicSize = 3.39f;
		}

		// Hearts exist only outside bonus mode, which is why FailExercise checks for them.
		if (!level5Bonus) {
			geInstantiateHeartController = Instantiator.getInstance ().InstantiateObject (GEHeartController);
			geInstantiateHeartController.transform.position = new Vector3 (geInstantiateHeartController.transform.position.x, geInstantiateHeartController.transform.position.y, 0);
			geInstantiateHeartController.transform.parent = this.gameObject.transform;
			geInstantiateHeartController.GetComponent<HeartsController> ().levelcontroller = this;
		}

		geTargetAnswer1 = GameObject.Find ("GEInstantiateTarget1");
		geTargetAnswer2 = GameObject.Find ("GEInstantiateTarget2");
		geTargetAnswer3 = GameObject.Find ("GEInstantiateTarget3");
		// Viewport x of -0.05 and 1.05 places the launch and end points just outside the visible
		// area.
		instantiateHorizontalLeftX = Camera.main.ViewportToWorldPoint (new Vector3 (-0.05f, 0, distance)).x;
		instantiateHorizontalRightX = Camera.main.ViewportToWorldPoint (new Vector3 (1.05f, 0, distance)).x;

		geCube1 = GameObject.Find ("GECube1");
		geCube1.GetComponent<CubeControllerMatematicas4c> ().lvlController = this;

		geCube2 = GameObject.Find ("GECube2");
		geCube2.GetComponent<CubeControllerMatematicas4c> ().lvlController = this;

		geCube3 = GameObject.Find ("GECube3");
		geCube3.GetComponent<CubeControllerMatematicas4c> ().lvlController = this;

		KeyListener.StartKeyListener ();

		// Cubes are hidden unless cube mode is on; ExitGame makes them active again.
		if (!modeCubes) {
			geCube1.SetActive (false);
			geCube2.SetActive (false);
			geCube3.SetActive (false);
		} else {
			geCube1.GetComponent<CubeControllerMatematicas4c> ().StartClick ();
			geCube2.GetComponent<CubeControllerMatematicas4c> ().StartClick ();
			geCube3.GetComponent<CubeControllerMatematicas4c> ().StartClick ();
		}

		// move is the index into actualJugadaRespuestas for the current question.
		move = UnityEngine.Random.Range (0, actualJugadaRespuestas.Count);
		StartCoroutine (WaitForStartSecuencialSpeak (0.5f));
	}

	/// <summary>
	/// After the delay, starts the round by building the pictures and showing the question; in
	/// bonus mode it also resumes the game clock.
	/// </summary>
	IEnumerator WaitForStartSecuencialSpeak (float sec)
	{
		yield return new WaitForSeconds (sec);
		startGame = true;
		SetAnswers ();
		SetQuestion (actualJugadaRespuestas [move].pregunta);
		if (level5Bonus) {
			startGame = true;
			ContinueGameTime ();
		}
	}

	public override void Update ()
	{
		// Nothing runs while waitToFinish is set. The early return skips the lock on frames with
		// an empty queue.
		if (!waitToFinish) {
			base.Update ();
	
			if (myListQueueAnswers.Count == 0) {
				return;
			}

			lock (myListQueueAnswers.SyncRoot) {
				QueueAnswer ();
			}
		}
	}

	private void SetAnswers ()
	{
		// Either each row gets its own random direction or all three rows share one;
		// Random.Range(0, 2) yields 0 or 1.
		if (!sameDirectionsPicture) {
			int direction = UnityEngine.Random.Range (0, 2);
			if (direction == 1) {
				moveToLeftRow1 = true;
			} else {
				moveToLeftRow1 = false;
			}
			direction = UnityEngine.Random.Range (0, 2);
			if (direction == 1) {
				moveToLeftRow2 = true;
			} else {
				moveToLeftRow2 = false;
			}
			direction = UnityEngine.Random.Range (0, 2);
			if (direction == 1) {
				moveToLeftRow3 = true;
			} else {
				moveToLeftRow3 = false;
			}
		} else {
			int direction = UnityEngine.Random.Range (0, 2);
			if (direction == 1) {
				moveToLeftRow1 = true;
				moveToLeftRow2 = true;
				moveToLeftRow3 = true;
			} else {
				moveToLeftRow1 = false;
				moveToLeftRow2 = false;
				moveToLeftRow3 = false;
			}
		}

		//Creación de respuestas según tamaño resultados
		List<Answer> myListAnswers = new List<Answer> ();
		// Collects the correct index of every other move that differs from the current one. Two
		// moves sharing an index both add an entry, so that index is more likely to be drawn.
		List<Answer> myListAnswersAux = new List<Answer> ();
		Answer myAnswer = new Answer ();
		for (int i = 0; i < actualJugadaRespuestas.Count; i++) {
			if (actualJugadaRespuestas [move].contadorrespuestacorrecta [0] != actualJugadaRespuestas [i].contadorrespuestacorrecta [0]) {
				myAnswer = new Answer ();
				myAnswer.setAnswer (string.Empty);
				myAnswer.setAnswerIndex (actualJugadaRespuestas [i].contadorrespuestacorrecta [0]);
				myListAnswersAux.Add (myAnswer);
			}
		}

		int totalAnswers = countAnswersFails + 1;
		//Generamos las respuestas falsas
		for (int i = 0; i < countAnswersFails; i++) {
			int rand = UnityEngine.Random.Range (0, myListAnswersAux.Count);
			myAnswer = new Answer ();
			myAnswer.setAnswer (string.Empty);
			myAnswer.setAnswerIndex (myListAnswersAux [rand].getAnswerIndex ());
			myListAnswers.Add (myAnswer);
		}

		for (int i = 0; i < countAnswersFakes; i++) {
			myAnswer = new Answer ();
			myAnswer.setAnswer (string.Empty);
			myAnswer.setAnswerIndex (-1);
			myListAnswers.Add (myAnswer);
		}
		// Total is wrong + fakes + the one correct answer; for example 2 wrong and 1 fake gives 4
		// pictures.
		totalAnswers = totalAnswers + countAnswersFakes;

		myAnswer = new Answer ();
		myAnswer.setAnswer (string.Empty);
		myAnswer.setAnswerIndex (actualJugadaRespuestas [move].contadorrespuestacorrecta [0]);
		myListAnswers.Add (myAnswer);

		//Instanciación de respuestas
		geAnswers = new GameObject[totalAnswers];
		for (int i = 0; i < totalAnswers; i++) {
			int randAnswer = UnityEngine.Random.Range (0, totalAnswers - i);
			geAnswers [i] = Instantiator.getInstance ().InstantiateObject (geAnswerLevel1);
			geAnswers [i].name = "Picture" + i;
			geAnswers [i].GetComponent<AnswerControllerMatematicas4c> ().lvlController = this;
			geAnswers [i].GetComponent<AnswerControllerMatematicas4c> ().answerIndex = myListAnswers [randAnswer].getAnswerIndex ();
			// Integer Random.Range excludes its maximum, so the row is 1, 2 or 3.
			geAnswers [i].GetComponent<AnswerControllerMatematicas4c> ().rowShow = UnityEngine.Random.Range (1, 4);
			// The answer index also selects the sprite in myListAnswersSprites; fakes (-1) use a
			// random fake sprite instead.
			if (myListAnswers [randAnswer].getAnswerIndex () != -1) {
				geAnswers [i].GetComponent<AnswerControllerMatematicas4c> ().sprRendererFront.sprite = myListAnswersSprites [myListAnswers [randAnswer].getAnswerIndex ()];
			} else {
				geAnswers [i].GetComponent<AnswerControllerMatematicas4c> ().sprRendererFront.sprite = myListSprtFakes [UnityEngine.Random.Range (0, myListSprtFakes.Count)];
			}
			if (modeCubes) {
				// Cube is 0, 1 or 2 and must equal cubeSelected for a pick to count.
				geAnswers [i].GetComponent<AnswerControllerMatematicas4c> ().cube = UnityEngine.Random.Range (0, 3);
			}
			// Picture i joins the queue after i*1.5 seconds, so the fourth joins at 4.5 s. The
			// coroutine is started by name so StopQueue can stop it by name.
			object[] parms = new object[2]{ geAnswers[i], i*1.5f };
			StartCoroutine ("WaitForStartAnimation", parms);
			myListAnswers.RemoveAt (randAnswer);
		}

		// Resetting the row timers makes the first launch on each row wait at least
		// timeMinToInstantiate.
		timeInstantiateRow1 = Time.time;
		timeInstantiateRow2 = Time.time;
		timeInstantiateRow3 = Time.time;

		audioManager.SetToggle ("MovimientoMecanico", true);
	}

	/// <summary>
	/// A coroutine started by name takes a single argument, so the picture and its delay are packed
	/// into an object array.
	/// </summary>
	IEnumerator WaitForStartAnimation (object[] parms)
	{
		GameObject gePictureAux = (GameObject)parms [0];
		float sec = (float)parms [1];
		yield return new WaitForSeconds (sec);
		myListQueueAnswers.Add (gePictureAux);
	}

	/// <summary>
	/// Launches a queued picture when its row's last launch is older than timeMinToInstantiate. The
	/// row timestamp is then updated, so at most one picture per row is launched per call. The
	/// launch itself comes after a random 0 to 0.7 second delay.
	/// </summary>
	void QueueAnswer ()
	{
		instatiateObject = false;
		if (myListQueueAnswers.Count != 0) {
			for (int i = 0; i < myListQueueAnswers.Count; i++) {
				GameObject geAnswer = (GameObject)myListQueueAnswers [i];

				if (geAnswer.GetComponent<AnswerControllerMatematicas4c> ().rowShow == 1 && Time.time - timeInstantiateRow1 > timeMinToInstantiate) {
					timeInstantiateRow1 = Time.time;
					instatiateObject = true;
				}
				if (geAnswer.GetComponent<AnswerControllerMatematicas4c> ().rowShow == 2 && Time.time - timeInstantiateRow2 > timeMinToInstantiate) {
					timeInstantiateRow2 = Time.time;
					instatiateObject = true;
				}
				if (geAnswer.GetComponent<AnswerControllerMatematicas4c> ().rowShow == 3 && Time.time - timeInstantiateRow3 > timeMinToInstantiate) {
					timeInstantiateRow3 = Time.time;
					instatiateObject = true;
				}
				if (instatiateObject) {
					object[] parms = new object[2]{ geAnswer,UnityEngine.Random.Range(0f,0.7f) };
					StartCoroutine ("WaitForStartAnimationPictures", parms);
					// Removing at i shifts the later items down, so the item that moves into slot
					// i is not checked until the next call.
					myListQueueAnswers.RemoveAt (i);
				}
				instatiateObject = false;
			}
		}
	}

	IEnumerator WaitForStartAnimationPictures (object[] parms)
	{
		GameObject item = (GameObject)parms [0];
		float sec = (float)parms [1];
		yield return new WaitForSeconds (sec);
		AnimationPictures (item);
	}

	/// <summary>
	/// Stops the pending queue and launch coroutines, destroys the queued pictures, and destroys
	/// any picture never shown (showItem false). Pictures with showItem true are kept.
	/// </summary>
	void StopQueue ()
	{
		StopCoroutine ("WaitForStartAnimation");
		StopCoroutine ("WaitForStartAnimationPictures");
		foreach (GameObject item in myListQueueAnswers) {
			Instantiator.getInstance ().DestroyGameObject (item, 0);
		}
		myListQueueAnswers.Clear ();

		foreach (GameObject item in geAnswers) {
			if (item != null && item.GetComponent<AnswerControllerMatematicas4c> ().showItem == false) {
				Instantiator.getInstance ().DestroyGameObject (item, 0);
			}
		}
	}

	/// <summary>
	/// Makes the picture clickable and physical, then slides it across its row. When the row's
	/// direction is left, it starts at the right edge with no rotation. Otherwise it starts at the
	/// left edge turned 180 degrees around y and slides right. The y and z come from the row's
	/// target object, and any row other than 2 or 3 uses target 1.
	/// </summary>
	void AnimationPictures (object obpicture)
	{
		GameObject item = (GameObject)obpicture;
		if (item != null) {
			item.GetComponent<BoxCollider2D> ().enabled = true;
			if (item.GetComponent<Rigidbody2D> ().isKinematic) {
				item.GetComponent<Rigidbody2D> ().isKinematic = false;
			}
			LTDescr ltMoveCallback;
			if ((item.GetComponent<AnswerControllerMatematicas4c> ().rowShow == 1 && moveToLeftRow1) ||
			    (item.GetComponent<AnswerControllerMatematicas4c> ().rowShow == 2 && moveToLeftRow2) ||
			    (item.GetComponent<AnswerControllerMatematicas4c> ().rowShow == 3 && moveToLeftRow3)) {
				item.transform.localEulerAngles = new Vector3 (0, 0, 0);
				if (item.GetComponent<AnswerControllerMatematicas4c> ().rowShow == 2) {
					item.transform.position = new Vector3 (instantiateHorizontalRightX, geTargetAnswer2.transform.position.y, geTargetAnswer2.transform.position.z);
					ltMoveCallback = LeanTweenController.getInstance ().MoveObjectsWithCallBack (item, instantiateHorizontalLeftX, item.transform.position.y, velocityTargetPicture);
				} else if (item.GetComponent<AnswerControllerMatematicas4c> ().rowShow == 3) {
					item.transform.position = new Vector3 (instantiateHorizontalRightX, geTargetAnswer3.transform.position.y, geTargetAnswer3.transform.position.z);
					ltMoveCallback = LeanTweenController.getInstance ().MoveObjectsWithCallBack (item, instantiateHorizontalLeftX, geTargetAnswer3.transform.position.y, velocityTargetPicture);
				} else {
					item.transform.position = new Vector3 (instantiateHorizontalRightX, geTargetAnswer1.transform.position.y, geTargetAnswer1.transform.position.z);
					ltMoveCallback = LeanTweenController.getInstance ().MoveObjectsWithCallBack (item, instantiateHorizontalLeftX, geTargetAnswer1.transform.position.y, velocityTargetPicture);
				}
			} else {
				item.transform.localEulerAngles = new Vector3 (0, 180, 0);
				if (item.GetComponent<AnswerControllerMatematicas4c> ().rowShow == 2) {
					item.transform.position = new Vector3 (instantiateHorizontalLeftX, geTargetAnswer2.transform.position.y, geTargetAnswer2.transform.position.z);
					ltMoveCallback = LeanTweenController.getInstance ().MoveObjectsWithCallBack (item, instantiateHorizontalRightX, item.transform.position.y, velocityTargetPicture);
				} else if (item.GetComponent<AnswerControllerMatematicas4c> ().rowShow == 3) {
					item.transform.position = new Vector3 (instantiateHorizontalLeftX, geTargetAnswer3.transform.position.y, geTargetAnswer3.transform.position.z);
					ltMoveCallback = LeanTweenController.getInstance ().MoveObjectsWithCallBack (item, instantiateHorizontalRightX, geTargetAnswer3.transform.position.y, velocityTargetPicture);
				} else {
					item.transform.position = new Vector3 (instantiateHorizontalLeftX, geTargetAnswer1.transform.position.y, geTargetAnswer1.transform.position.z);
					ltMoveCallback = LeanTweenController.getInstance ().MoveObjectsWithCallBack (item, instantiateHorizontalRightX, geTargetAnswer1.transform.position.y, velocityTargetPicture);
				}
			}
			// showItem marks the picture as having been on screen, which keeps StopQueue from
			// destroying it.
			item.GetComponent<AnswerControllerMatematicas4c> ().showItem = true;
			if (randomFlipAnswers) {
				item.GetComponent<AnswerControllerMatematicas4c> ().BackFlip ();
			}
			// The completion callback returns the picture to the queue, which gives the endless
			// crossing loop.
			ltMoveCallback.setOnComplete (AnimationPicturesFinish).setOnCompleteParam (item);
		}
	}

	/// <summary>
	/// Disables the collider once the slide ends and queues the picture again. With
	/// randomPositionsInstantiate on, it first picks a new row from 1 to 3, so the picture can come
	/// back on a different row.
	/// </summary>
	void AnimationPicturesFinish (object obpicture)
	{
		GameObject item = (GameObject)obpicture;
		if (item != null) {
			item.GetComponent<BoxCollider2D> ().enabled = false;
			if (randomPositionsInstantiate) {
				item.GetComponent<AnswerControllerMatematicas4c> ().rowShow = UnityEngine.Random.Range (1, 4);
			}
			myListQueueAnswers.Add (item);
		}
	}

	/// <summary>
	/// Shows the fixed prompt followed by the move's text; TextColorAndPutInLine gets the two
	/// colours and 0 as extra arguments.
	/// </summary>
	private void SetQuestion (string question)
	{
		List<string> normalText = new List<string> ();
		normalText.Add (question);
		menuGames.menuGamesPanelGame.SetTextQuestion (UtilsCustom.getInstance ().TextColorAndPutInLine ("Mancha los cuadros que contengan:", normalText, "#09FF00", "#FFFFFF", 0));
	}

	void NextMoving ()
	{
		// In bonus mode each new move gets a minimum time of 10 and a fresh progress bar.
		if (level5Bonus) {
			SetMinTimeExcersice (10);
			if (geInstantiateProgressBarTimerGame != null) {
				geInstantiateProgressBarTimerGame.GetComponent<ProgressBarTimerGameController> ().ResetProgressTime ();
			}
		}
		// Removes the move just played so it is not repeated until the pool is reloaded.
		actualJugadaRespuestas.RemoveAt (move);
		if (actualJugadaRespuestas.Count == 0) {
			if (level == 1) {
				actualJugadaRespuestas = JugadasLevelsGeneral.getInstance ().LevelMoves (new int[1]{ 1 }, loadCustomQuestion, false);
			}

			if (level == 2) {
				actualJugadaRespuestas = JugadasLevelsGeneral.getInstance ().LevelMoves (new int[1]{ 2 }, loadCustomQuestion, false);
			}

			if (level == 3) {
				actualJugadaRespuestas = JugadasLevelsGeneral.getInstance ().LevelMoves (new int[1]{ 3 }, loadCustomQuestion, false);
			}

			if (level == 4) {
				actualJugadaRespuestas = JugadasLevelsGeneral.getInstance ().LevelMoves (new int[1]{ 4 }, loadCustomQuestion, false);
			}

			if (level == 5) {
				actualJugadaRespuestas = JugadasLevelsGeneral.getInstance ().LevelMoves (new int[4]{ 1, 2, 3, 4 }, loadCustomQuestion, false);
			}
		}
		move = UnityEngine.Random.Range (0, actualJugadaRespuestas.Count);
		SetQuestion (actualJugadaRespuestas [move].pregunta);
		SetAnswers ();
	}

	/// <summary>
	/// Handles a cube click. It plays the pickup sound and replaces the selection effect. It scales
	/// the cube up to 0.3, then back to about 0.18 after 0.25 s. The previously clicked cube gets
	/// CubeMovement, and this cube's index is stored as the selection.
	/// </summary>
	public void OnClickButtonCubes (GameObject GEButton, int answerIndexCubeAux)
	{
		audioManager.PlayFX ("CogerCubo");

		if (geEffectCubeInstantiate != null) {
			Instantiator.getInstance ().DestroyGameObject (geEffectCubeInstantiate, 0f);
		}
		// Cancelling the cube's running tweens keeps a quick second click from stacking scale
		// animations.
		LeanTween.cancel (GEButton);
		LeanTween.scale (GEButton, new Vector3 (0.3f, 0.3f, 1f), 0.25f).setEase (LeanTweenType.easeInQuad);
		LeanTween.scale (GEButton, new Vector3 (0.1800708f, 0.1800708f, 1f), 0.25f).setEase (LeanTweenType.easeOutQuad).setDelay (0.25f);

		geEffectCubeInstantiate = Instantiator.getInstance ().InstantiateObjectAsChildrenAtPosition (geEffectCubeSelect, GEButton, GEButton.gameObject.transform.position);

		if (prevCube != null) {
			prevCube.GetComponent<CubeControllerMatematicas4c> ().CubeMovement ();
		}
		prevCube = GEButton;

		cubeSelected = answerIndexCubeAux;
	}

	public void OnClickButtonAnswer (GameObject geAnswer, int answerindex)
	{
		// In cube mode a tap counts only after a cube has been chosen.
		if (modeCubes && cubeSelected == -1) {
			//Debe elegir antes un cubo
			return;
		}
		// Stopping the queue first means no new pictures are launched while the result plays.
		StopQueue ();
		GameObject shootEffect;
		shootEffect = Instantiator.getInstance ().InstantiateObjectAtPosition (geShoot, geAnswer.transform.position);
		shootEffect.transform.parent = geAnswer.transform;
		// The shot sprite is chosen by cube index in cube mode, so myListSprtShoot needs an entry
		// for each cube index in use.
		if (modeCubes) {
			shootEffect.GetComponent<SpriteRenderer> ().sprite = myListSprtShoot [cubeSelected];
		} else {
			shootEffect.GetComponent<SpriteRenderer> ().sprite = myListSprtShoot [0];
		}
		LeanTween.scale (shootEffect, new Vector3 (1, 1, 1f), 0.1f).setEase (LeanTweenType.easeOutQuad);

		if (modeCubes) {
			// In cube mode both the cube and the answer index must match. For example, with cube 1
			// selected, a correct picture on cube 2 still fails.
			if (geAnswer.GetComponent<AnswerControllerMatematicas4c> ().cube == cubeSelected) {
				if (answerindex == actualJugadaRespuestas [move].contadorrespuestacorrecta [0]) {
					FinishTurnGame (geAnswer, true);
				} else {
					FinishTurnGame (geAnswer, false);
				}
			} else {
				FinishTurnGame (geAnswer, false);
			}
		} else {
			if (answerindex == actualJugadaRespuestas [move].contadorrespuestacorrecta [0]) {
				FinishTurnGame (geAnswer, true);
			} else {
				FinishTurnGame (geAnswer, false);
			}
		}
	}

	/// <summary>
	/// Sends the jumping character across at y 12.13 from a random edge to beyond the opposite edge
	/// by its own width, and destroys it 3.1 seconds later.
	/// </summary>
	void ShowBolin ()
	{
		int direction = UnityEngine.Random.Range (0, 2);
		if (direction == 1) {
			geInstantiateBolin = Instantiator.getInstance ().InstantiateObjectAtPosition (geBolin, new Vector3 (instantiateHorizontalRightX, 12.13f, 0f));
			LeanTweenController.getInstance ().GoJumpingToPositionEasy (geInstantiateBolin, new Vector3 (instantiateHorizontalLeftX - geInstantiateBolin.GetComponent<Renderer> ().bounds.size.x, 12.13f, 0f),2f,4,3f);
		} else {
			geInstantiateBolin = Instantiator.getInstance ().InstantiateObjectAtPosition (geBolin, new Vector3 (instantiateHorizontalLeftX, 12.13f, 0f));
			LeanTweenController.getInstance ().GoJumpingToPositionEasy (geInstantiateBolin, new Vector3 (instantiateHorizontalRightX + geInstantiateBolin.GetComponent<Renderer> ().bounds.size.x, 12.13f, 0f),2f, 4, 3f);
		}
		StartCoroutine (WaitForDestroyBolin (3.1f));
	}

	IEnumerator WaitForDestroyBolin (float sec)
	{
		yield return new WaitForSeconds (sec);
		Instantiator.getInstance ().DestroyGameObject (geInstantiateBolin, 0f);
	}

	/// <summary>
	/// Marks the tapped picture as right or wrong and scores it; right answers also show the
	/// jumping character except on level 5. Every other picture, matched by name, gets
	/// FailAnswer(false). Then it stops the mechanical loop, records the result, pauses time and
	/// continues after 2.5 seconds.
	/// </summary>
	void FinishTurnGame (GameObject geAnswer, bool rightTurn)
	{
		if (rightTurn) {
			geAnswer.GetComponent<AnswerControllerMatematicas4c> ().RightAnswer ();
			RightPosition ();
			if (level != 5) {
				ShowBolin ();
			}
		} else {
			geAnswer.GetComponent<AnswerControllerMatematicas4c> ().FailAnswer (true);
			FailExercise (geAnswer);
		}

		foreach (GameObject item in geAnswers) {
			if (!item.name.Equals (geAnswer.name)) {
				item.GetComponent<AnswerControllerMatematicas4c> ().FailAnswer (false);
			}
		}

		audioManager.SetToggle ("MovimientoMecanico", false);
		NextExercise (rightTurn);
		PauseGameTime (false);
		StartCoroutine (WaitForStartContinueExercise (2.5f));
	}

	public override void RightPosition (GameObject GEButton = null)
	{
		base.RightPosition (GEButton);
	}

	/// <summary>
	/// Removes a life only when the heart controller exists; in bonus mode it does not.
	/// </summary>
	public override void FailExercise (GameObject GEButton)
	{
		if (geInstantiateHeartController) {
			geInstantiateHeartController.GetComponent<HeartsController> ().RemoveLive ();
		}
		base.FailExercise (GEButton);
	}

	/// <summary>
	/// Outside bonus mode, when exerciseNow equals exercise, it only sets startGame and does not
	/// load another move; otherwise the next move follows after 0.5 s. In bonus mode it always
	/// advances.
	/// </summary>
	IEnumerator WaitForStartContinueExercise (float sec)
	{
		yield return new WaitForSeconds (sec);
		if (level5Bonus) {
			StartCoroutine (WaitForNextMoving (0.5f));
		} else {
			if (exerciseNow == exercise) {
				startGame = true;
			} else {
				StartCoroutine (WaitForNextMoving (0.5f));
			}
		}
	}

	/// <summary>
	/// Resumes game time before NextMoving builds the next question and its pictures.
	/// </summary>
	IEnumerator WaitForNextMoving (float sec)
	{
		yield return new WaitForSeconds (sec);
		ContinueGameTime ();
		NextMoving ();
	}

	/// <summary>
	/// A timeout ends the round with no picture picked. It clears the queue, sends
	/// FailAnswer(false) to all pictures, records a failed exercise, vibrates and continues after
	/// 0.5 s. In every case the progress bar is reset and time is paused.
	/// </summary>
	public override void NextExerciseBonus5Level (bool timeout, bool excersiceRight)
	{
		base.NextExerciseBonus5Level (timeout, excersiceRight);

		if (timeout) {
			StopQueue ();
			foreach (GameObject item in geAnswers) {
				item.GetComponent<AnswerControllerMatematicas4c> ().FailAnswer (false);
			}

			PauseGameTime (false);
			base.NextExercise (false);
			Vibrate ();

			StartCoroutine (WaitForStartContinueExercise (0.5f));
		}
		geInstantiateProgressBarTimerGame.GetComponent<ProgressBarTimerGameController> ().ResetProgressTime ();
		PauseGameTime (false);
	}

	/// <summary>
	/// Releases audio and every instantiated object, and puts the cubes back in their scene state:
	/// hidden cubes are shown again and cubes in cube mode stop click handling. It then restores
	/// the camera and the pause background before the base exit.
	/// </summary>
	public override void ExitGame ()
	{
		audioManager.Destroy ();
		StopQueue ();

		Instantiator.getInstance ().DestroyAllGameObjects ();
		if (!modeCubes) {
			geCube1.SetActive (true);
			geCube2.SetActive (true);
			geCube3.SetActive (true);
		} else {
			geCube1.GetComponent<CubeControllerMatematicas4c> ().StopClick ();
			geCube2.GetComponent<CubeControllerMatematicas4c> ().StopClick ();
			geCube3.GetComponent<CubeControllerMatematicas4c> ().StopClick ();
		}
		StopOrthographicCamera ();
		if (geBackGroundMenuPause != null) {
			geBackGroundMenuPause.SetActive (true);
		}

		base.ExitGame ();
	}

	/// <summary>
	/// Describes the current move using its ToString.
	/// </summary>
	public override string getPlayDescription ()
	{
		return actualJugadaRespuestas [move].ToString ();
	}
}
