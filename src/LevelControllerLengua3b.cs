/*
 * Runs a fishing word game: each move shows a sentence as one swimming fish per word, the player
 * hooks fish and drops them into buckets, and scattered bad objects cost a life when caught. Start
 * loads the level's moves, builds the scene and audio, and starts the first move after a short
 * coroutine delay. A caught fish goes through SomethingWentOutOfTheWater, GrabFish, the buckets
 * and FishToBucket, then FishFished or FailExercise. RightPosition, FailExercise and the bonus
 * timeout lead through WaitForStartContinueExercise and WaitForNextMoving to NextMoving.
 * GECurrentFish, GEInstantiatedBuckets and the hook's collider are shared between these steps and
 * gate which catch is accepted.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections.Generic;

public class LevelControllerLengua3b : LevelController {
	
	[Header("PROGRESSBAR")]
	public GameObject progressBarTimerGame;
	private GameObject GEInstantiateProgressBarTimerGame;

	[Header("AUDIOS")]
	public AudioManager AudioManager;
	public AudioClip hitSound;
	public AudioClip failSound;
	public AudioClip gameMusic;
	public AudioClip toggleBell;
	public AudioClip toggleSeaGull;
	public AudioClip fxFius;
	public AudioClip fxSplash;

	[Header("EFFECTS GAME")]
	public GameObject GEEffectRightAnswer;
	public GameObject GEEffectFailAnswer;

	[Header("LIVES")]
	public GameObject GEHeartController;
	private GameObject GEInstantiateHeartController;

	[Header("SPECIFIC GAME")]
	public GameObject GELevel;
	private GameObject GEInstantiateLevel;
	public GameObject GEStarBonus;
	/// <summary>
	/// Index into the current move's indicerespuestacorrecta used by OnClickButton; nothing shown
	/// assigns it, so it keeps its default.
	/// </summary>
	private int indexAnswerToRight;
	public GameObject[] GEFishTemplates;
    public GameObject GEBoatTemplate;
	public GameObject[] GEBadObjectTemplate;
	public GameObject[] GEBucketsTemplates;
	public Transform[] instantiatePositions;
	/// <summary>
	/// Fish spawned for the current move, in word order, so an index here matches the word position
	/// used by CreateFish and JumpToSecondStep.
	/// </summary>
	private List<GameObject> instantiatedFishes;
	private GameObject GEInstantiatedHook;
	/// <summary>
	/// Non-null while a set of buckets is on screen; SomethingWentOutOfTheWater ignores new catches
	/// until HideBuckets or the bonus timeout clears it.
	/// </summary>
	public GameObject GEInstantiatedBuckets;
	private GameObject GEInstantiatedSea;
	/// <summary>
	/// Packs two start heights: x is the sea's y and y is the hook's y, read back by
	/// MoveWaterUpAndDown.
	/// </summary>
	private Vector2 seaAndHookStartY;
	private List<JugadaRespuestasGeneral> actualJugadaRespuestas = new List<JugadaRespuestasGeneral>();
	private Dictionary<int, string> innerQuestions;
	/// <summary>
	/// Correct fish placed in buckets during this move; reset by SetAnswers and compared with the
	/// answer count in FishFished.
	/// </summary>
	private int nFishFishedInThisMove;
	/// <summary>
	/// Fish currently lifted out of the water; cleared when its buckets finish hiding or on a bonus
	/// timeout.
	/// </summary>
	public GameObject GECurrentFish;
	public GameObject splashEffect;
	public bool showBottles;
	public float distance;
	private List<string> fishedWordList;
	public Sprite[] skyBackgrounds;
	public Sprite[] waterBackgrounds;
	public bool debugLevelBuckets;

	[Header("MEDIDOR AGUA")]
	public float leftLimit = -4.5f;
	public float rightLimit = 4.5f;
	public float topLimit = 15.0f;
	public float bottomLimit = 12.5f;
	
	private List<string> lowerAnswers = new List<string>();
	
	///////////////////////////////////////////////
	///  INIT VARIABLES AND CONFIGURE LEVEL
	///////////////////////////////////////////////
	public override void Start () {

		base.Start ();
		
		// Levels 1 to 4 each load one set of moves; level 5 mixes all four sets.
		if (level==1){
			actualJugadaRespuestas = JugadasLevelsGeneral.getInstance ().LevelMoves (new int[]{ 1 }, loadCustomQuestion);
		}else if (level==2){
			actualJugadaRespuestas = JugadasLevelsGeneral.getInstance ().LevelMoves (new int[]{ 2 }, loadCustomQuestion);
		}else if (level==3){
			actualJugadaRespuestas = JugadasLevelsGeneral.getInstance ().LevelMoves (new int[]{ 3 }, loadCustomQuestion);
		}else if (level==4){ 
			actualJugadaRespuestas = JugadasLevelsGeneral.getInstance ().LevelMoves (new int[]{ 4 }, loadCustomQuestion);
		}else if (level==5){ 
			actualJugadaRespuestas = JugadasLevelsGeneral.getInstance ().LevelMoves (new int[]{ 1 ,2 ,3 ,4 }, loadCustomQuestion);
		}
		
		GEInstantiateLevel = Instantiator.getInstance ().InstantiateObject (GELevel);
		
		// The debug shortcut that auto-grabs a fish only survives in debug mode.
		if (!SystemConfig.getInstance().ModeDebug) {
			debugLevelBuckets = false;		
		}

		
		GEInstantiateProgressBarTimerGame = Instantiate (progressBarTimerGame);
		GEInstantiateProgressBarTimerGame.GetComponent<ProgressBarTimerGameController> ().Level = gameObject;

		// Bonus level 5 has no hearts; FailExercise checks the reference before removing a life.
		if (!level5Bonus){
			GEInstantiateHeartController = Instantiate (GEHeartController);
			GEInstantiateHeartController.transform.parent = gameObject.transform;
			GEInstantiateHeartController.GetComponent<HeartsController> ().levelcontroller = this;
		}
				 
		GameObject background = GameObject.Find ("fondo_level");
		distance = (background.transform.position - Camera.main.transform.position).z;
		StartOrthographicCamera (background, true);

		AudioManager = GameObject.Find("_AudioManager").GetComponent<AudioManager>();
		AudioManager.AddFX("Fail", failSound, 1.0f);
		AudioManager.AddFX("Hit", hitSound, 1.0f);
		AudioManager.AddToggle("SeaGull", toggleSeaGull, 0.15f);
		AudioManager.AddToggle("Bell", toggleBell, 0.2f);
		AudioManager.AddFX("Fius", fxFius, 1.0f);
		AudioManager.AddFX("Splash", fxSplash, 1.0f);
		
		AudioManager.SetToggle ("SeaGull", true);
		AudioManager.AddMusica (gameMusic);
		AudioManager.PlayMusica ();
		
		// Picks a random move whose question has at most 12 space-separated words, as each word
		// becomes a fish.
		do {
			move = Random.Range (0, actualJugadaRespuestas.Count);
		} while (actualJugadaRespuestas[move].pregunta.Split(' ').Length > 12);

		KeyListener.StartKeyListener ();

		InitInnerQuestions ();

		// First bad object after a delay shrinking with level: level 1 waits 10 to 20 seconds,
		// level 5 waits 2 to 4; InstantiateBadObject reschedules itself the same way.
		Invoke ("InstantiateBadObject", Random.Range (10.0f / level, 20.0f / level));

		instantiatedFishes = new List<GameObject> ();
		
		GEInstantiatedHook = Instantiator.getInstance ().InstantiateObjectAsChildren (GEBoatTemplate, GEInstantiateLevel);
		// Places the boat and hook at 90% of the screen width, keeping its own height and depth.
		GEInstantiatedHook.transform.position = new Vector3 (UtilsCustom.getInstance().ScreenPositionVP (0.9f, 0.5f, "fondo_level").x, GEInstantiatedHook.transform.position.y, GEInstantiatedHook.transform.position.z);

		GEInstantiatedSea = GameObject.Find ("26_mar");
		GameObject GEInstantiatedSea2 = GameObject.Find ("26_mar_profundo");
		GameObject skyInstantiated = GameObject.Find ("26_cieloSprite");

		int randomBackgroundIndex;
		// Levels 1 to 4 use backgrounds 0 to 3; level 5 picks one of those four at random, since
		// the int upper bound of Random.Range is exclusive.
		if (level < 5) {
			randomBackgroundIndex = level-1;
		} else {
			randomBackgroundIndex = Random.Range(0,4);
		}

		GEInstantiatedSea.GetComponent<SpriteRenderer> ().sprite = waterBackgrounds[randomBackgroundIndex];
		GEInstantiatedSea2.GetComponent<SpriteRenderer> ().sprite = waterBackgrounds[randomBackgroundIndex];
		skyInstantiated.GetComponent<SpriteRenderer> ().sprite = skyBackgrounds[randomBackgroundIndex];

		// Sways the deep sea layer one unit left and back every two seconds, endlessly.
		LeanTween.moveLocalX (GEInstantiatedSea2, GEInstantiatedSea2.transform.position.x - 1.0f, 2.0f).setLoopPingPong ();

		seaAndHookStartY.x = GEInstantiatedSea.transform.position.y;
		seaAndHookStartY.y = GEInstantiatedHook.transform.position.y;
		
		// Slot 0 gives the spawn x; slots 1 and 2 give the y range for fish heights.
		instantiatePositions = new Transform[3];
		instantiatePositions[0] = GameObject.Find("rInit").transform;
		instantiatePositions[1] = GameObject.Find("rMin").transform;
		instantiatePositions[2] = GameObject.Find("rMax").transform;

		StartCoroutine (WaitForStartSecuencialSpeak (0.5f));
		
	}
	
	///////////////////////////////////////////////
	///  WAIT SECUENCIAL
	///////////////////////////////////////////////
	IEnumerator WaitForStartSecuencialSpeak(float sec){
	
		// Delays the first move by sec seconds, then shows the instruction text for the move's
		// tipo recoloured above the sentence and spawns its fish.
		yield return new WaitForSeconds(sec);
		startGame = true;
		
		SetQuestion (UtilsCustom.getInstance ().ChangeTextPartialColor (innerQuestions[actualJugadaRespuestas[move].tipo], "#09FF00", 0, -1) + "\n" + actualJugadaRespuestas[move].pregunta);
		SetAnswers (actualJugadaRespuestas[move]);
		if (level5Bonus) {
			startGame = true;
			ContinueGameTime();
		}
	}
	
	///////////////////////////////////////////////
	///  UPDATE
	///////////////////////////////////////////////
	public override void Update () {
		
		// While waitToFinish is set, the base per-frame update is skipped.
		if(!waitToFinish){
			base.Update ();
		}
	}
	
	///////////////////////////////////////////////
	///  SHOW QUESTION AND ANSWERS SCREEN
	///////////////////////////////////////////////
	private void SetQuestion (string pregunta) {
		menuGames.menuGamesPanelGame.SetTextQuestion (pregunta);
	}
	
	
	/// <summary>
	/// Reads the move from actualJugadaRespuestas[move] rather than the argument; callers pass that
	/// same move.
	/// </summary>
	private void SetAnswers (JugadaRespuestasGeneral ListRespuestasAux) {
		
		foreach (GameObject fish in instantiatedFishes){
			Destroy (fish);
		}
		instantiatedFishes.Clear ();
		
		// Also stops pending CreateFish calls and any running wait coroutine of the previous move,
		// so no old fish appears after the reset.
		StopAllCoroutines ();

		if (fishedWordList!= null){
			fishedWordList.Clear ();
		}
		fishedWordList = new List<string>();

		// Lowercased answers give CalculateAnswerID a case-insensitive lookup.
		lowerAnswers.Clear ();
		foreach (object o in actualJugadaRespuestas [move].respuestas) {
			lowerAnswers.Add (o.ToString().ToLower());
		}

		int index = 0;
		// One fish per space-separated word, released 1.5 seconds apart: the fourth word appears
		// after 4.5 seconds.
		foreach (string word in actualJugadaRespuestas[move].pregunta.Split (' ')) {
			StartCoroutine (CreateFish (word, index));
			index++;
		}

		nFishFishedInThisMove = 0;
	}
	
	private IEnumerator CreateFish(string word, int index ){
		// Delay grows with the word position so fish enter in sentence order.
		float waitTime = index * 1.5f;
		yield return new WaitForSeconds(waitTime);
		Vector3 newFishPosition = new Vector3 ( instantiatePositions[0].position.x,
		                                       Random.Range (instantiatePositions[1].position.y, instantiatePositions[2].position.y),
		                                       0.0f
		                                      );
		
		GameObject fish = Instantiator.getInstance().InstantiateObjectAsChildrenAtPosition (GEFishTemplates[Random.Range (0,GEFishTemplates.Length)], GEInstantiateLevel, newFishPosition);
		fish.GetComponent<FishControllerLengua3b> ().lvlController = this;
		
		fish.GetComponent<FishControllerLengua3b> ().swimSpeed = getActualDifficulty();
		// Underscores let a multi-word answer ride on one fish; the answer ID is -1 for words that
		// are not answers.
		fish.GetComponent<FishControllerLengua3b>().answerID = CalculateAnswerID(word.Replace ('_', ' ').ToLower ());
		fish.GetComponentInChildren<TextMesh>().text = word.Replace ('_', ' ');
		fish.name = "Fish-" + word;

		// Three sorting slots per fish: fish 2 gets 7 for its body and 9 for its text, fish 3
		// starts at 10, so every label stays above its own fish and below later ones.
		int startingSortingOrder = index * 3;
		fish.GetComponent<Reubicador>().ForceThisSortingOrder = true;
		fish.GetComponent<Reubicador>().SortingOrder = startingSortingOrder + 1;

		GameObject text = fish.GetComponentInChildren<TextMesh>().gameObject;
		text.GetComponent<Reubicador>().ForceThisSortingOrder = true;
		text.GetComponent<Reubicador>().SortingOrder = startingSortingOrder + 3;
		
		instantiatedFishes.Add(fish);
		
		// Debug only: the first fish carrying an answer is grabbed after a second, and the flag is
		// cleared so this happens once.
		if (debugLevelBuckets) {
			if (fish.GetComponent<FishControllerLengua3b>().answerID != -1) {
				StartCoroutine (JumpToSecondStep (index));
				debugLevelBuckets = false;
				
			}
		}
	}

	/// <summary>
	/// Stops the fish and makes its body non-kinematic before GrabFish takes it straight to the
	/// buckets, skipping the hook.
	/// </summary>
	private IEnumerator JumpToSecondStep(int index){
		yield return new WaitForSeconds (1.0f);
		instantiatedFishes[index].GetComponent<FishControllerLengua3b>().StopSwim ();	
		instantiatedFishes [index].GetComponent<Rigidbody2D> ().isKinematic = false;
		GrabFish (instantiatedFishes[index]);
	}
	
	/////////////////////////////////////////////////////////
	// FUNCIONES PRINCIPALES DE NAVEGACIÓN DEL LEVEL (Siguiente, Correcto, Incorrecto)
	/////////////////////////////////////////////////////////
	void NextMoving() {
		// Resetea el tiempo cuando se siguiente un ejercicio
		if (level5Bonus){
			// In bonus level 5 every new move restarts with a 20-second minimum and a full
			// progress bar.
			SetMinTimeExcersice(20f);
			GEInstantiateProgressBarTimerGame.GetComponent<ProgressBarTimerGameController> ().ResetProgressTime ();
		}

		// Removing the finished move keeps it from being drawn again in this level.
		actualJugadaRespuestas.RemoveAt(move);
 
		do {
			move = Random.Range (0, actualJugadaRespuestas.Count);
		} while (actualJugadaRespuestas[move].pregunta.Split(' ').Length > 12);
		
		SetAnswers (actualJugadaRespuestas[move]);
		SetQuestion (UtilsCustom.getInstance ().ChangeTextPartialColor (innerQuestions[actualJugadaRespuestas[move].tipo], "#09FF00", 0, -1) + "\n" + actualJugadaRespuestas[move].pregunta);
	}
	
	
	public void OnClickButton (GameObject GEButton, int answerindex) {
		
		// A click is right only when answerindex equals the correct index picked by
		// indexAnswerToRight.
		if (answerindex==actualJugadaRespuestas[move].indicerespuestacorrecta[indexAnswerToRight]) {
			RightPosition(GEButton);
		} else {		
			FailExercise(GEButton);
		}
	}
	
	/// <summary>
	/// Reads GEButton's position for the effect, so callers pass an object; FishFished passes the
	/// hook.
	/// </summary>
	public override void RightPosition (GameObject GEButton = null) {
		AudioManager.PlayFX ("Hit");		
		
		Instantiate (GEEffectRightAnswer, GEButton.transform.position, Quaternion.identity);
		base.RightPosition (GEButton);
		
		// Play pauses while the effect shows; WaitForStartContinueExercise then decides after 1.5
		// seconds whether to load the next move.
		PauseGameTime (true);
		NextExercise(true);
		StartCoroutine (WaitForStartContinueExercise(1.5f));
	
	}
	
	public override void FailExercise(GameObject GEButton) {
		
		// Removes a heart only outside bonus level 5, where the hearts controller exists.
		Instantiate (GEEffectFailAnswer, GEButton.transform.position, Quaternion.identity);

		if (GEInstantiateHeartController) {
			GEInstantiateHeartController.GetComponent<HeartsController>().RemoveLive();
		}
		
		AudioManager.PlayFX ("Fail");

		base.FailExercise (GEButton);
		
		PauseGameTime (true);
		NextExercise(true);
		StartCoroutine (WaitForStartContinueExercise(1.5f));


		
	}

	public override void NextExerciseBonus5Level (bool timeout, bool excersiceRight){
		
		base.NextExerciseBonus5Level(timeout, excersiceRight);

		// On timeout the move counts as failed: the hook comes back after 5 seconds and a fish
		// held out of the water shrinks and returns to swimming.
		if (timeout) {
			//Pausa el tiempo y carga el proximo ejercicio
			PauseGameTime (false);
			base.NextExercise (false);
			Vibrate();
			
			//bad_sound
			AudioManager.PlayFX ("Fail");
			
			if (GEInstantiatedBuckets){ 
					GEInstantiatedBuckets.GetComponent<BucketsControllerLengua3b>().HideBuckets(null);
					GEInstantiatedBuckets = null;
					Invoke ("RestartHook", 5.0f);
			}

			if (GECurrentFish){
				// Shrinks to localScale/2.8 and drops the fish back into the water sorting range
				// (4 for its body, 14 for its text).
				LeanTween.scale (GECurrentFish, GECurrentFish.transform.localScale/2.8f, 0.5f);
				GECurrentFish.GetComponent<Reubicador>().SortingOrder = 4;
				GECurrentFish.GetComponentInChildren<TextMesh>().gameObject.GetComponent<Reubicador>().SortingOrder = 14;

				JumpingAnimation (GECurrentFish);

				GECurrentFish.GetComponentInChildren<FishControllerLengua3b>().StartSwim(2.0f);
				if (GECurrentFish.GetComponent<Animator> ()){
					GECurrentFish.GetComponent<Animator>().SetTrigger("StopSplash");
				}
				GECurrentFish = null;
			}
			
			StartCoroutine (WaitForStartContinueExercise(1.0f));
			
		}
		
		// Runs for both timeout and answer, restarting the progress bar and calling
		// PauseGameTime(false).
		GEInstantiateProgressBarTimerGame.GetComponent<ProgressBarTimerGameController>().ResetProgressTime();
      	PauseGameTime(false);
	}
	
	
	private IEnumerator WaitForStartContinueExercise(float sec){
		yield return new WaitForSeconds(sec);
		
		// Outside bonus, when exerciseNow equals exercise (both from the base controller), it only
		// sets startGame and loads no new move.
		if (!level5Bonus && exerciseNow == exercise) {
			startGame = true;
		} else {
			foreach (GameObject fish in instantiatedFishes) {
				
				if (fish) {
					fish.GetComponent<FishControllerLengua3b>().StopSwim ();
					// Turns each fish by 90 degrees one way or the other depending on the way it
					// faces, then sends it down to y -7 over 2 seconds to clear the screen.
					LeanTweenController.getInstance().RotateObject (fish, (fish.transform.eulerAngles.y>180.0f? 90.0f : -90.0f),  0.5f);
					LeanTweenController.getInstance().MoveObjects (fish, fish.transform.position.x, -7.0f, 2.0f);
				}
			}
			
			StartCoroutine (WaitForNextMoving(2.0f));
		}
	}
	
	/// <summary>
	/// Waits for the fish to leave before resuming time and loading the next move.
	/// </summary>
	private IEnumerator WaitForNextMoving(float sec){
		yield return new WaitForSeconds(sec);
		ContinueGameTime ();
		NextMoving ();
	}
	
	///////////////////////////////////////////////
	///  EXIT GAME
	///////////////////////////////////////////////
	
	public override void ExitGame () {
		
		// Tears down in order: audio, progress bar, hearts, the self-rescheduling bad-object
		// timer, hook, everything made by the Instantiator, key listener, then the base exit.
		AudioManager.Destroy ();
		
		if (GEInstantiateProgressBarTimerGame) {
			Destroy (GEInstantiateProgressBarTimerGame);
		}
		
		if (GEInstantiateHeartController) {
			Destroy (GEInstantiateHeartController);
		}
		
		CancelInvoke ("InstantiateBadObject");
		
		AudioManager.SetToggle ("SeaGull", false);

		if (GEInstantiatedHook != null){
			Destroy (GEInstantiatedHook);
		}

		Instantiator.getInstance ().DestroyAllGameObjects ();
		
		KeyListener.DestroyKeyListener ();
		
		base.ExitGame();


	}

	public override string getPlayDescription(){
		return actualJugadaRespuestas[move].ToString ();
	}
	
	private void InitInnerQuestions() {
		// Keys 1 to 5 match a move's tipo; a move with another tipo would throw
		// KeyNotFoundException when its instruction is looked up.
		innerQuestions = new Dictionary<int, string>();
		innerQuestions.Add (1, LTController.getInstance ().getText ("Lengua3b_innerQuestion_1"));
		innerQuestions.Add (2, LTController.getInstance ().getText ("Lengua3b_innerQuestion_2"));
		innerQuestions.Add (3, LTController.getInstance ().getText ("Lengua3b_innerQuestion_3"));
		innerQuestions.Add (4, LTController.getInstance ().getText ("Lengua3b_innerQuestion_4"));
		innerQuestions.Add (5, LTController.getInstance ().getText ("Lengua3b_innerQuestion_5"));
		
	}

	private void InstantiateBadObject () {
		
		// Random.Range with int bounds excludes the top, so with three slots only index 0 or 1 is
		// chosen.
		Transform position = instantiatePositions[Random.Range(0, instantiatePositions.Length-1)];
		
		GameObject instantiatedBadObject = Instantiator.getInstance().InstantiateObjectAsChildrenAtPosition(GEBadObjectTemplate[Random.Range(0, GEBadObjectTemplate.Length)], GEInstantiateLevel, position.position);
		// Spawn points whose name contains "r" send the object in direction -1.
		instantiatedBadObject.GetComponent<BadObjectControllerLengua3b>().direction = position.name.Contains("r")? -1 : 1;
		
		Invoke("InstantiateBadObject", Random.Range(10.0f / level, 20.0f / level));
	}

	public void SomethingWentOutOfTheWater(GameObject thatSomething) {

		// Splash spawns 0.3 units above the object, is tilted -90 degrees on x and is destroyed
		// after 3 seconds.
		Instantiator.getInstance ().InstantiateAndDestroyAtPosition (splashEffect, thatSomething.transform.position + Vector3.up * 0.3f, 3.0f).transform.eulerAngles = Vector3.right * -90.0f;
		thatSomething.transform.parent = GEInstantiateLevel.transform;

		// && binds tighter than ||: this fails for a fish with no answer (ID below 0) or for any
		// object named with "Bad".
		if (thatSomething.name.Contains ("Fish") && thatSomething.GetComponent<FishControllerLengua3b>().answerID<0 || thatSomething.name.Contains ("Bad")) {
			showBottles = false;	
			// The wrong catch jumps back down, costs the exercise, then swims again after 2
			// seconds.
			JumpingAnimation (thatSomething);
			
			FailExercise(thatSomething);

			if (thatSomething.name.Contains("Fish")){
				thatSomething.GetComponent<FishControllerLengua3b>().StartSwim(2.0f);
			} else {
				thatSomething.GetComponent<BadObjectControllerLengua3b>().StartSwim(2.0f);
			}

		} else {
			
			// Only one fish at a time: while buckets are showing, further catches stay where they
			// are.
			if (GEInstantiatedBuckets){
				return;
			}
			
			showBottles = true;
			
			GrabFish (thatSomething);
		}
	}
	
	private void GrabFish(GameObject fish) {
		
		// Clears preSelected on every other fish so only the grabbed one counts.
		foreach (GameObject fish2 in instantiatedFishes) {
			
			if (fish2 && fish2.GetComponent<FishControllerLengua3b>()){
				fish2.GetComponent<FishControllerLengua3b>().preSelected = false;
			}
		}
		
		// The hook can't catch anything else until RestartHook turns its collider back on.
		GEInstantiatedHook.GetComponent<Collider2D>().enabled = false;
		
		GECurrentFish = fish;
		GECurrentFish.GetComponent<Rigidbody2D>().isKinematic = true;
		if (GECurrentFish.transform.childCount>0) {
			// Hides the first child while held; JumpingAnimation shows it again.
			GECurrentFish.transform.GetChild(0).gameObject.SetActive(false);
		}

		// Sorting orders 102 and 105 lift the held fish and its word above every swimming fish
		// (whose orders start at 1).
		GECurrentFish.GetComponent<Reubicador>().SortingOrder = 102;
		GECurrentFish.GetComponentInChildren<TextMesh>().gameObject.GetComponent<Reubicador>().SortingOrder = 105;
		
		// Cancels the swim tween before flying the fish to (0, 16) and doubling its size over 1.5
		// seconds.
		LeanTween.cancel (GECurrentFish);
		LeanTweenController.getInstance ().MoveObjects (GECurrentFish, 0.0f, 16.0f, 1.5f);
		LeanTween.scale (GECurrentFish, GECurrentFish.transform.localScale * 2.0f, 1.5f);

		if (GECurrentFish.GetComponent<Animator>()){
			GECurrentFish.GetComponent<Animator>().SetTrigger("Splash");
		}

		// Bucket set by tipo: tipos 1 to 3 use template 0, tipo 4 uses 1, any other uses 2.
		int count;
		switch (actualJugadaRespuestas[move].tipo) {
		case 1 :
		case 2 :
		case 3 :
			count = 0;
			break;
		case 4 :
			count = 1;
			break;
		default :
			count = 2;
			break;
		}
		
		GEInstantiatedBuckets = Instantiator.getInstance().InstantiateObjectAsChildren(GEBucketsTemplates[count], GEInstantiateLevel);
	}
	
	/////////////////////////////////////////////////////////
	//  JUMPING ANIMATION 2
	/////////////////////////////////////////////////////////
	public void JumpingAnimation(GameObject jumper){
		// Moves left and down by the same random 1 to 2.5 units over one second, with a back-ease
		// on the drop.
		float jumpingHeight = Random.Range (1.0f, 2.5f);
		jumper.GetComponent<Rigidbody2D>().isKinematic = true;
		if (jumper.transform.childCount>0) {
			jumper.transform.GetChild(0).gameObject.SetActive(true);
		}
		
		LeanTween.moveLocalX (jumper, jumper.transform.position.x - jumpingHeight, 1.0f);
		LeanTween.moveLocalY (jumper, jumper.transform.position.y - jumpingHeight, 1.0f).setEase(LeanTweenType.easeInBack);
	}
	
	///////////////////////////////////////////////
	///   CALCULATE ANSWER ID
	///////////////////////////////////////////////
	
	private int CalculateAnswerID(string word) {

		// CleanWord is applied before both the membership test and the index lookup so they agree;
		// a match returns the answer's bucket number from contadorrespuestacorrecta.
		if (!lowerAnswers.Contains(UtilsCustom.getInstance().CleanWord(word))){
			return -1;
		}
		
		return actualJugadaRespuestas[move].contadorrespuestacorrecta[lowerAnswers.IndexOf(UtilsCustom.getInstance().CleanWord(word))];
	}

	
	
	///////////////////////////////////////////////
	///   FISH TO BUCKETS
	///////////////////////////////////////////////
	public void FishToBucket(int bucketID, GameObject bucket) {
		
		// Ignores bucket hits when no fish is held.
		if (!GECurrentFish) {
			return;
		}
		
		showBottles = false;
		// The hook comes back after 5 seconds whether the bucket was right or wrong.
		Invoke ("RestartHook", 5.0f);
		
		LeanTween.scale (GECurrentFish, GECurrentFish.transform.localScale / 2.8f, 1.0f);
		LeanTween.rotateZ(GECurrentFish, -90.0f, 2.0f);
		
		
		// A right bucket drops the fish to 40% screen height, pulls the bucket to 25% and
		// straightens it, then sinks it below the screen after 2.2 seconds, when the fish is
		// destroyed.
		if (bucketID.Equals (GECurrentFish.GetComponent<FishControllerLengua3b>().answerID)) {
			LeanTween.moveLocalY(GECurrentFish, UtilsCustom.getInstance().ScreenPositionVP(0.5f, 0.4f, "fondo_level").y, 1.5f).setEase(LeanTweenType.easeInBack);
			
			LeanTween.cancel (bucket);
			LeanTween.move (bucket, UtilsCustom.getInstance().ScreenPositionVP(0.5f, 0.25f, "fondo_level"), 1.0f);
			LeanTween.rotateLocal (bucket, Vector3.zero, 1.0f);
			LeanTween.move (bucket, UtilsCustom.getInstance().ScreenPositionVP(0.5f, -1.0f, "fondo_level"), 1.0f).setDelay (2.2f).setEase(LeanTweenType.easeInBack);
			Instantiator.getInstance ().DestroyGameObject (GECurrentFish, 2.2f);
			
			// A zero delay still yields a frame, so GECurrentFish is still set when FishFished
			// reads its text below.
			StartCoroutine (HideBuckets(0.0f, bucket));

			FishFished (GECurrentFish.transform.Find ("answerText").GetComponent<TextMesh>().text.ToLower ());
			
		} else {
			
			GECurrentFish.GetComponent<Reubicador>().SortingOrder = 4;
			GECurrentFish.GetComponentInChildren<TextMesh>().gameObject.GetComponent<Reubicador>().SortingOrder = 14;

			JumpingAnimation (GECurrentFish);
			GECurrentFish.GetComponentInChildren<FishControllerLengua3b>().StartSwim(2.0f);
			if (GECurrentFish.GetComponent<Animator>()){
				GECurrentFish.GetComponent<Animator>().SetTrigger("StopSplash");
			}
			
			// A wrong bucket sends the fish back to the water, hides every bucket and counts a
			// failure.
			StartCoroutine (HideBuckets(0.0f, null));
			FailExercise(GECurrentFish);
		}
	}

	/// <summary>
	/// After time seconds plays the splash sound and spawns a splash 0.2 units above the bucket's
	/// third child.
	/// </summary>
	private IEnumerator Splash(GameObject bucket, float time){
		yield return new WaitForSeconds (time);
		AudioManager.PlayFX ("Splash");
		Instantiator.getInstance ().InstantiateObjectAtPosition (splashEffect, bucket.transform.GetChild(2).transform.position + Vector3.up * 0.2f).transform.eulerAngles = Vector3.right * -90.0f;
	}

	private IEnumerator HideBuckets(float delay, GameObject avoid = null) {
		yield return new WaitForSeconds(delay);
		// Waits as many seconds as the buckets controller returns for its hide animation, leaving
		// the avoid bucket to its own tween, then frees the slot for the next catch.
		yield return new WaitForSeconds(GEInstantiatedBuckets.GetComponent<BucketsControllerLengua3b>().HideBuckets(avoid));
		GEInstantiatedBuckets = null;
		GECurrentFish = null;
	}
	
	private void FishFished(string fishedWord) {
		nFishFishedInThisMove++;
		// Each correct fish is worth 5 points; in bonus level 5 it also adds time and restarts the
		// timers.
		score += 5;
		if (level5Bonus){
			AddTime ();
			ResetTimeLeftlevel5BonusExercise ();
			GEInstantiateProgressBarTimerGame.GetComponent<ProgressBarTimerGameController> ().ResetProgressTime ();
		}
		AudioManager.PlayFX("Hit");
		
		// The move ends when as many fish as answers are placed: with 3 answers the third correct
		// fish calls RightPosition.
		if (nFishFishedInThisMove >= actualJugadaRespuestas[move].respuestas.Count) {
			
			RightPosition(GEInstantiatedHook);
			
		} else {
			fishedWordList.Add(fishedWord);
			string aux = actualJugadaRespuestas[move].pregunta;
			// Keeps the sentence on screen and redraws the instruction in green with a colour tag.
			SetQuestion("<color=#09FF00>" + innerQuestions[actualJugadaRespuestas[move].tipo] + "</color>\n" + aux);
		}
	}
	///////////////////////////////////////////////
	///   MOVING LEVEL HELPER
	///////////////////////////////////////////////
	private IEnumerator MoveWaterUpAndDown(float nextIncrement, float delay){
		// Raises sea and hook together by nextIncrement from their start heights over 3 seconds,
		// then reschedules itself with the other offset, alternating 0.5 and 0 every 3 seconds.
		yield return new WaitForSeconds(delay);
		
		LeanTweenController.getInstance().MoveObjects(GEInstantiatedSea, GEInstantiatedSea.transform.position.x, seaAndHookStartY.x + nextIncrement, 3.0f);
		LeanTweenController.getInstance().MoveObjects(GEInstantiatedHook, GEInstantiatedHook.transform.position.x, seaAndHookStartY.y + nextIncrement, 3.0f);
		StartCoroutine (MoveWaterUpAndDown(nextIncrement.Equals(0.5f)? 0.0f : 0.5f, 3.0f));
	}
	
	private void RestartHook() {
		// Hook may already be destroyed by ExitGame when this delayed call runs.
		if (GEInstantiatedHook!=null) { GEInstantiatedHook.GetComponent<Collider2D> ().enabled = true; }
	}
}
