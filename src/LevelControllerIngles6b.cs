/*
 * Runs one round of the landing quiz. Start loads the move set for `level` and builds the level
 * object, borders, a random floor with hidden landing platforms, the ship and its GUI, then shows
 * the first question after 3 s. MoveWorldDown lifts the ship and lowers the level. SetAnswers
 * raises the level again, labels random platforms with the answers and names each RIGHT or FAIL.
 * OnClickButton leads to RightPosition or FailExercise, which pause the timer and then either end
 * the round or lower the world and call NextMoving. The `move` index and the `question` string are
 * shared by all these steps.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LevelControllerIngles6b : LevelController {

	[Header("PROGRESSBAR")]
	public GameObject progressBarTimerGame;
	private GameObject GEInstantiateProgressBarTimerGame;

	[Header("AUDIOS")]
	public AudioManager AudioManager;
	public AudioClip hitSound;
	public AudioClip failSound;
	public AudioClip gameMusic;
	public AudioClip fxExplossion;
	public AudioClip fxLand;
	public AudioClip toogleSpace;
	public AudioClip toogleMotor;

	//GAME EFFECTS
	[Header("EFFECTS GAME")]
	public GameObject GEEffectRightAnswer;
	public GameObject GEEffectFailAnswer;
	
	//LIFE MANAGEMENT
	[Header("LIVES")]
	public GameObject GEHeartController;
	private GameObject GEInstantiateHeartController;

	//LEVEL SPECIFICS
	[Header("SPECIFIC GAME")]
	public GameObject GELevel;
	private GameObject GEInstantiateLevel;

	//MANAGEMENT
	private List<JugadaRespuestasGeneral> actualJugadaRespuestas = new List<JugadaRespuestasGeneral>();
	/// <summary>
	/// Never assigned in this class, so it stays 0 and OnClickButton compares against the first
	/// entry of indicerespuestacorrecta.
	/// </summary>
	private int indexAnswerToRight;
	public GameObject GEStarBonus;
	/// <summary>
	/// Multiplies the gravity scale of the ship and of asteroids: (0.4 + level * 0.1) * 10 gives 5
	/// at level 1 and 7 at level 3.
	/// </summary>
	public float gravityFactor = 10f;

	//QUESTIONS INITIALIZER
	private Dictionary<int, string> innerQuestions;

	//SPACESHIP TEMPLATE
	public GameObject spaceShipTemplate;
	private GameObject geInstantiatedSpaceShip;
	public GameObject geGUIController;
	private GameObject geInstantiatedGUIController;

	//LANDINGPLATFORMS
	public GameObject landingPlatformTemplate;
	/// <summary>
	/// One TextMesh per spawned landing platform; each one's parent is the platform object that
	/// gets shown, hidden and renamed.
	/// </summary>
	private List<TextMesh> landingText = new List<TextMesh>();

	//FLOOR
	public GameObject[] floorsTemplate;
	private GameObject geFloor;

	//PARTICLES
	public GameObject explosionParticlesTemplate;

	//ASTEROID
	public GameObject asteroidTemplate;

	//BORDERS
	private GameObject borders;
	/// <summary>
	/// Spawned twice in Start, just outside the view at viewport x -0.1 and 1.1.
	/// </summary>
	public GameObject borderTemplate;

	//SNOW PARTICLES
	public GameObject snowParticles;

	//AUDIOS
	private AudiosInglesResourcesController englishController;

	//PS MODULES
	private ParticleSystem.EmissionModule pEBottomShip;
	/// <summary>
	/// Emission modules of the ship's bottom, left and right particle systems, cached in Start so
	/// MoveWorldDown and MoveWorldUp can switch them.
	/// </summary>
	private ParticleSystem.EmissionModule pELeftShip;
	private ParticleSystem.EmissionModule pERightShip;

	//SPEAK CONTROLLER
	private string question;

	public override void Start () {
		base.Start ();

		StartOrthographicCamera(4f, true, Vector3.zero);
	
		// Levels 1 to 4 each load the move set of the same number; level 5 mixes sets 1 to 5.
		if(level == 1)
		   actualJugadaRespuestas = JugadasLevelsGeneral.getInstance ().LevelMoves (new int[]{1}, loadCustomQuestion);
		
		if(level == 2)
		   actualJugadaRespuestas = JugadasLevelsGeneral.getInstance ().LevelMoves (new int[]{2}, loadCustomQuestion);

		if(level == 3)
		   actualJugadaRespuestas = JugadasLevelsGeneral.getInstance ().LevelMoves (new int[]{3}, loadCustomQuestion);

		if(level == 4)
		   actualJugadaRespuestas = JugadasLevelsGeneral.getInstance ().LevelMoves (new int[]{4}, loadCustomQuestion);

		if(level == 5)
			actualJugadaRespuestas = JugadasLevelsGeneral.getInstance ().LevelMoves (new int[]{1, 2, 3, 4, 5}, loadCustomQuestion);

		// Parent of the borders, floor and snow; MoveWorldDown and MoveWorldUp tween this object,
		// so all of them move together.
		GEInstantiateLevel = Instantiator.getInstance ().InstantiateObject (GELevel);
		
		GEInstantiateProgressBarTimerGame = Instantiate(progressBarTimerGame) as GameObject;
		GEInstantiateProgressBarTimerGame.GetComponent<ProgressBarTimerGameController>().Level = gameObject;


		// Hearts exist only outside the bonus mode; KillSpaceShip checks for them before removing
		// a life.
		if(!level5Bonus){

			GEInstantiateHeartController = Instantiate(GEHeartController) as GameObject;
			GEInstantiateHeartController.transform.parent = gameObject.transform;
			GEInstantiateHeartController.GetComponent<HeartsController>().levelcontroller = this;

		}

		AudioManager = GameObject.Find("_AudioManager").GetComponent<AudioManager>();
		// These keys are the names later passed to PlayFX.
		AudioManager.AddFX ("Fail", failSound, 1f);
		AudioManager.AddFX ("Hit", hitSound, 1f);
		AudioManager.AddFX ("Land", fxLand, 1f);
		AudioManager.AddFX ("Explossion", fxExplossion, 1f);
		AudioManager.AddToggle ("Motor", toogleMotor, 0.15f);
		AudioManager.AddToggle ("Space", toogleSpace, 0.15f);
		
		AudioManager.SetToggle ("Space");
		
		AudioManager.AddMusica (gameMusic);
		AudioManager.PlayMusica ();
		
		KeyListener.StartKeyListener ();
		// Integer Random.Range excludes the upper bound, so `move` falls in 0..Count-1.
		move = Random.Range(0, actualJugadaRespuestas.Count);

		englishController = Camera.main.gameObject.GetComponent<AudiosInglesResourcesController>();

		//INSTANTIATE BORDERS LEFT AND RIGHT
		Instantiator.getInstance ().InstantiateObjectAsChildrenAtPosition (borderTemplate, 
		                                                                   GEInstantiateLevel, 
		                                                                   UtilsCustom.getInstance ().ScreenPositionVP (-0.1f, 0.5f, "fondo_level"));
		Instantiator.getInstance ().InstantiateObjectAsChildrenAtPosition (borderTemplate, 
		                                                                   GEInstantiateLevel, 
		                                                                   UtilsCustom.getInstance ().ScreenPositionVP (1.1f, 0.5f, "fondo_level"));

		// Must run before WaitForStartSecuencialSpeak and NextMoving look up innerQuestions.
		InitInnerQuestions ();

		//INSTANTIATE FLOOR
		InstantiateFloor();

		//INSTANTIATE SPACESHIP IN THE SKY
		geInstantiatedSpaceShip = Instantiator.getInstance()
			.InstantiateObjectAtPosition(spaceShipTemplate, Vector3.up * 14);
		// The ship reports back to this controller through lvlController.
		geInstantiatedSpaceShip.GetComponent<SpaceShipControllerIngles6b>().lvlController = this;

		//FILL PS MODULES
		pEBottomShip = geInstantiatedSpaceShip.GetComponent<SpaceShipControllerIngles6b>().bottomSystem.emission;
		pELeftShip = geInstantiatedSpaceShip.GetComponent<SpaceShipControllerIngles6b>().leftSystem.emission;
		pERightShip = geInstantiatedSpaceShip.GetComponent<SpaceShipControllerIngles6b>().rightSystem.emission;

		//ROTATE SPACE SHIP TO TOP
		geInstantiatedSpaceShip.transform.eulerAngles = Vector3.forward * 90;

		//ADJUST GRAVITY TO LEVEL
		geInstantiatedSpaceShip.GetComponent<Rigidbody2D>().gravityScale = (0.4f + (level * 0.1f)) * gravityFactor;

		//INSTANTIATE GUI ELEMENTS
		geInstantiatedGUIController = Instantiator.getInstance()
			.InstantiateObject(geGUIController);
		
		// Set right after instantiation, before the GUI controller's Start reads it to get the
		// ship controller.
		geInstantiatedGUIController.GetComponent<GUIControllerIngles6b>().geSpaceShip = geInstantiatedSpaceShip;

		Invoke ("MoveWorldDown", 0);

		if (level > 2) {
			// The first delay and the repeat interval are each drawn once from the integers 30 to
			// 59, so the interval stays fixed for the whole level.
			InvokeRepeating ("InstantiateAsteroid", (float)Random.Range (30, 60), (float)Random.Range (30, 60));
			Instantiator.getInstance ().InstantiateObjectAsChildrenAtPosition (snowParticles, 
			                                                                  GEInstantiateLevel, 
			                                                                  UtilsCustom.getInstance ().ScreenPositionVP (1, 1, "fondo_level"));
		}

			// The 3 s wait matches the 3 s tweens started by MoveWorldDown.
			StartCoroutine (WaitForStartSecuencialSpeak (3f));
		}

		/// <summary>
		/// After the delay it lays out the answers for `move` and builds the question as the green
		/// inner question plus the move's pregunta.
		/// </summary>
		IEnumerator WaitForStartSecuencialSpeak(float sec){
			yield return new WaitForSeconds (sec);

			startGame = true;


			SetAnswers (actualJugadaRespuestas [move]);
			question = UtilsCustom.getInstance ().ChangeTextPartialColor (innerQuestions [actualJugadaRespuestas [move].tipo], "#09FF00", 0, -1) + actualJugadaRespuestas [move].pregunta;
			
			SetQuestion (question);

		// In bonus mode the game timer is also resumed here.
		if (level5Bonus) {
				startGame = true;
				ContinueGameTime();
			}
		}

	/// <summary>
	/// While waitToFinish is set, the base update logic is skipped entirely.
	/// </summary>
	public override void Update(){
		if(!waitToFinish)
			base.Update ();
	}

	private void SetQuestion(string pregunta){
		menuGames.menuGamesPanelGame.SetTextQuestion(pregunta);
	}

	/// <summary>
	/// Starts MoveWorldUp, hides every platform, then gives each answer a random unused platform.
	/// The platform's name records whether the answer index is among the move's correct indices.
	/// There must be at least as many platforms as answers: with none left, disponibles[0] throws.
	/// </summary>
	private void SetAnswers(JugadaRespuestasGeneral ListRespuestasAux){

		//MOVE WORLD
		StartCoroutine(MoveWorldUp());

		//DISABLE ALL PLATAFORMS
		DisableAllPlatforms ();

		List<Answer> answers = new List<Answer>();
		for(int i = 0; i < ListRespuestasAux.respuestas.Count; i++){
			Answer answer = new Answer(); 
			answer.setAnswer(""+ListRespuestasAux.respuestas[i].ToString());
			answer.setAnswerIndex(i);
			answers.Add(answer);
		}
		
		// Working copy, so that each platform is drawn at most once per question.
		var disponibles = new List<TextMesh>(landingText);
		
		TextMesh textToApply;
		foreach(Answer a in answers){
			textToApply = disponibles[Random.Range(0, disponibles.Count)];

			//ACTIVATE AND SET TEXT
			textToApply.transform.parent.gameObject.SetActive(true);
			textToApply.text = a.getAnswer();
			textToApply.transform.parent.gameObject.name = "LandingPlatform_" + 
				(actualJugadaRespuestas[move].indicerespuestacorrecta.Contains(a.getAnswerIndex()) ? "RIGHT" : "FAIL");
			disponibles.Remove(textToApply);
		}
	}

	/// <summary>
	/// Removes the finished move so it never repeats, then picks another at random from the
	/// remaining moves. At least one move must remain; otherwise the index 0 used on the empty list
	/// throws.
	/// </summary>
	private void NextMoving(){
		if (level5Bonus) {
			// In bonus mode each question gets a 20 s minimum time and a fresh progress bar.
			SetMinTimeExcersice (20f);
			//Reiniciar barra progreso
			GEInstantiateProgressBarTimerGame.GetComponent<ProgressBarTimerGameController>().ResetProgressTime();
		}

		actualJugadaRespuestas.RemoveAt (move);

		move = Random.Range(0, actualJugadaRespuestas.Count);
		SetAnswers (actualJugadaRespuestas[move]);
		question = UtilsCustom.getInstance ().ChangeTextPartialColor (innerQuestions [actualJugadaRespuestas [move].tipo], "#09FF00", 0, -1) + actualJugadaRespuestas [move].pregunta;

		SetQuestion(question);

	}

	public void OnClickButton(GameObject GEButton, int answerindex){
		// Correct only when answerindex equals the correct index at position indexAnswerToRight.
		if(answerindex == actualJugadaRespuestas[move].indicerespuestacorrecta[indexAnswerToRight]){
			RightPosition(GEButton);
		} else {
			FailExercise(GEButton);
		}
	}

	/// <summary>
	/// Freezes the ship, shows the hit effect at GEButton and reveals the first correct answer in
	/// green in place of "_". It then waits for the question audio's length before continuing.
	/// GEButton must be non-null, because its position is read.
	/// </summary>
	public override void RightPosition(GameObject GEButton = null){
		//PLAY HIT SOUND
		AudioManager.PlayFX ("Hit");

		//DISABLE SPACE SHIP COLLIDER
		geInstantiatedSpaceShip.GetComponent<Collider2D>().enabled = false;
		geInstantiatedSpaceShip.GetComponent<Rigidbody2D>().isKinematic = true;
		geInstantiatedSpaceShip.GetComponent<SpaceShipControllerIngles6b>().playing = false;

		//SHOW EFFECT
		Instantiate(GEEffectRightAnswer, GEButton.transform.position, Quaternion.identity);

		//REPLACE _ WITH CORRECT ANSWER
		SetQuestion(question.Replace("_", UtilsCustom.getInstance().ChangeTextPartialColor(actualJugadaRespuestas[move].respuestas[actualJugadaRespuestas[move].indicerespuestacorrecta[0]].ToString(), "#09FF00", 0, -1)));

		//SET ANSWERS CALLED
		base.RightPosition (GEButton);

		//PAUSE GAME TIMER
		this.PauseGameTime (true);
		// Pauses the timer first, so no time is counted during the answer audio.
		this.NextExercise (true);

		//DELAY THE NEXT EXERCISE
		StartCoroutine( WaitForStartContinueExercise ( PlayEnglishAudios() ));
	}

	/// <summary>
	/// Shows the fail effect for 1 s and counts the failure through the base class. It lifts the
	/// ship to y = 15 so the wrong landing is visible, then continues after 2.5 s.
	/// </summary>
	public override void FailExercise(GameObject GEButton){

		//INSTANTIATE EFFECT
		Instantiator.getInstance()
			.InstantiateAndDestroyAtPosition(GEEffectFailAnswer, GEButton.transform.position, 1f);
		AudioManager.PlayFX ("Fail");

		//CALL BASE METHOD - DISCOUNT LIFE AND SET NULL SPACE FOCUS
		base.FailExercise (GEButton);

		//PAUSE GAME TIMER
		this.PauseGameTime (true);
		this.NextExercise (false);

		//MOVE SPACESHIP UP JUST TO SEE WRONG ANSWER
		geInstantiatedSpaceShip.transform.position = Vector3.up * 15;

		//DELAY THE NEXT EXERCISE
		StartCoroutine( WaitForStartContinueExercise (2.5f ));
	}

	/// <summary>
	/// On timeout the ship is exploded with changeMove true; in every case the progress bar is
	/// reset and the timer resumed.
	/// </summary>
	public override void NextExerciseBonus5Level (bool timeout, bool excersiceRight){
		base.NextExerciseBonus5Level (timeout, excersiceRight);
		if (timeout){
			//PAUSE GAME TIMER
			this.PauseGameTime (false);
			Vibrate ();
			AudioManager.PlayFX ("Fail");
			// Killing the ship fails the exercise: FailExercise counts it and delays the next one.
			KillSpaceShip(true);
		}

		//REINICIO DE PROGRESSBAR
		GEInstantiateProgressBarTimerGame.GetComponent<ProgressBarTimerGameController>().ResetProgressTime();
		
		//START GAME TIME
		PauseGameTime (false);
	}

	/// <summary>
	/// Clears the spoken audio first. Outside bonus mode the round stops here once exerciseNow
	/// equals exercise or die is set; otherwise it lowers the world and loads the next question 3 s
	/// later.
	/// </summary>
	IEnumerator WaitForStartContinueExercise(float sec){
		yield return new WaitForSeconds (sec);
		englishController.DeleteAudioToSpeak();
			if(!level5Bonus){
				if(exerciseNow == exercise || die){
					startGame = true;
					yield break;
				}
			}
		//RETURN TO INITIAL POINT
		Invoke("MoveWorldDown", 0);

		//WAIT AFTER THAT START NEXT EXERCISE
		StartCoroutine (WaitForNextMoving (3f));
	}
	
	/// <summary>
	/// The 3 s matches the MoveWorldDown tween, so the next answers appear once the ship is back
	/// up.
	/// </summary>
	IEnumerator WaitForNextMoving(float sec){
		yield return new WaitForSeconds (sec);
		
		//START COUNTER AGAIN
		ContinueGameTime ();
		
		NextMoving ();
	}

	/// <summary>
	/// CancelInvoke stops the repeating asteroid spawns and any pending MoveWorldDown before all
	/// objects are destroyed.
	/// </summary>
	public override void ExitGame(){
		AudioManager.Destroy();
		
		Destroy(GEInstantiateProgressBarTimerGame);
		Destroy(GEInstantiateHeartController);

		//CANCEL INVOKED METHODS
		CancelInvoke();

		//RESET CAMERA
		StopOrthographicCamera();

		//DESTROY ALL GAMEOBJECTS
		Instantiator.getInstance().DestroyAllGameObjects();

		//CALL PARENT EXIT METHOD
		base.ExitGame();
	}

	public override void OnDestroy ()
	{
		base.OnDestroy ();
	}

	public override string getPlayDescription(){
		return actualJugadaRespuestas[move].ToString ();
	}

	/// <summary>
	/// Keys 1 to 4 must cover every tipo in the loaded moves; any other tipo throws when looked up.
	/// </summary>
	private void InitInnerQuestions(){
		innerQuestions = new Dictionary<int, string> ();
		innerQuestions.Add (1, LTController.getInstance ().getText ("Ingles6b_innerQuestion_1"));
		innerQuestions.Add (2, LTController.getInstance ().getText ("Ingles6b_innerQuestion_2"));
		innerQuestions.Add (3, LTController.getInstance ().getText ("Ingles6b_innerQuestion_3"));
		innerQuestions.Add (4, LTController.getInstance ().getText ("Ingles6b_innerQuestion_4"));
	}

	//INSTANTIATE AND PRE-LOAD TEXTMESH
	private void InstantiateFloor(){
		// Start calls this once, while geFloor is still null, so the destroy branch only matters
		// on later calls.
		if(geFloor){
			Instantiator.getInstance().DestroyGameObject(geFloor);
		}

		// A random floor template is placed under the level at y = 12.
		geFloor = Instantiator.getInstance()
			.InstantiateObjectAsChildrenAtPosition(floorsTemplate[Random.Range(0, floorsTemplate.Length)],
			                                       GEInstantiateLevel,
			                                       Vector3.up * 12);
		landingText.Clear();

		GameObject aux;
		// Only children named LandingPoint get a platform; each platform starts hidden, and its
		// TextMesh is kept for SetAnswers.
		foreach(Transform t in geFloor.transform){
			if(!t.name.Contains("LandingPoint"))
				continue;

			aux = Instantiator.getInstance()
				.InstantiateObjectAsChildrenAtPosition(landingPlatformTemplate, t.gameObject, t.transform.position);

			landingText.Add(aux.GetComponentInChildren<TextMesh>());

			//DEACTIVATE 'LandingPoints'
			aux.SetActive(false);
		}

		// Only the level's first child is stored here; MoveWorldDown hides it and MoveWorldUp
		// shows it.
		borders = GEInstantiateLevel.transform.GetChild(0).gameObject;
	}

	//SET FALSE ALL PLATFORMS
	private void DisableAllPlatforms(){
		// Unity's null check skips platforms whose TextMesh was destroyed.
		foreach(TextMesh tm in landingText){
			if(tm)
				tm.transform.parent.gameObject.SetActive(false);
		}
	}

	//SETUP SPACESHIP TO START GAME
	private void MoveWorldDown(){
		// Makes the ship kinematic and still, then over 3 s tweens it to y = 17 pointing up while
		// the level slides to y = -5. Only the bottom thrust particles are emitting.
		geInstantiatedSpaceShip.SetActive(true);
		geInstantiatedSpaceShip.GetComponent<Rigidbody2D>().isKinematic = true;
		geInstantiatedSpaceShip.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
		LeanTween.move (geInstantiatedSpaceShip, Vector2.up * 17, 3f);
		LeanTween.rotate (geInstantiatedSpaceShip, Vector3.forward * 90, 3f);

		borders.SetActive(false);
		LeanTween.move (GEInstantiateLevel, Vector2.up * -5, 3f);

		pEBottomShip.enabled = true;
		pELeftShip.enabled = false;
		pERightShip.enabled = false;
	}

	//SETUP LEVEL WHEN SPACESHIP IS READY TO PLAY
	private IEnumerator MoveWorldUp(){
		// Physics is re-enabled after 2.8 s, just before the 3 s tween ends, so the ship starts
		// falling onto the platforms as they settle.
		LeanTween.move (GEInstantiateLevel, Vector2.zero, 3f);

		pEBottomShip.enabled = false;

		yield return new WaitForSeconds(2.8f);

		borders.SetActive(true);
		geInstantiatedSpaceShip.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
		geInstantiatedSpaceShip.GetComponent<Collider2D>().enabled = true;
		geInstantiatedSpaceShip.GetComponent<Rigidbody2D>().isKinematic = false;
		geInstantiatedSpaceShip.GetComponent<SpaceShipControllerIngles6b>().playing = true;
	}

	//WHEN FIRE COLLIDE WITH SPACESHIP OR ASTEROID
	public void KillSpaceShip(bool changeMove, GameObject other = null){
		// Plays the explosion, hides the ship and spawns particles for 3 s at its position. A life
		// is removed only when hearts exist.
		AudioManager.PlayFX ("Explossion");
		geInstantiatedSpaceShip.SetActive(false);
		
		geInstantiatedSpaceShip.GetComponent<SpaceShipControllerIngles6b>().playing = false;

		Instantiator.getInstance()
			.InstantiateAndDestroyAtPosition(explosionParticlesTemplate, geInstantiatedSpaceShip.transform.position, 3f);

		//RETURN MOVE TO LEVEL LOGIC
		if(GEInstantiateHeartController){
			GEInstantiateHeartController.GetComponent<HeartsController>().RemoveLive();
		}

		// An asteroid that hit the ship explodes as well and is destroyed.
		if(other && other.name.Contains("Asteroid")){
			Instantiator.getInstance()
				.InstantiateAndDestroyAtPosition(explosionParticlesTemplate, other.transform.position, 3f);

			Instantiator.getInstance()
				.DestroyGameObject(other);
		}

		// With changeMove true the question counts as failed; otherwise the ship respawns on the
		// same question.
		if(changeMove){
			FailExercise(geInstantiatedSpaceShip);
		} else{
			StartCoroutine(ReSpawnSpaceShip());
		}
	}

	/// <summary>
	/// After 1.5 s the ship reappears at y = 17 pointing up, still, blinking, and controllable
	/// again.
	/// </summary>
	IEnumerator ReSpawnSpaceShip(){
		yield return new WaitForSeconds(1.5f);
		geInstantiatedSpaceShip.SetActive(true);
		geInstantiatedSpaceShip.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
		geInstantiatedSpaceShip.transform.position = Vector3.up * 17;
		geInstantiatedSpaceShip.transform.eulerAngles = Vector3.forward * 90;
		geInstantiatedSpaceShip.GetComponent<SpaceShipControllerIngles6b>().StartBlink(10);
		geInstantiatedSpaceShip.GetComponent<SpaceShipControllerIngles6b>().playing = true;

	}

	private void InstantiateAsteroid(){
		// Spawns at x = -8 or 8, y = 17, and is removed after 20 s.
		GameObject asteroid = Instantiator.getInstance().InstantiateAndDestroyAtPosition(asteroidTemplate, new Vector3((float)UtilsCustom.getInstance().ChooseRandomlyBetweenTwoObjects(-8f, 8f), 17), 20f);
		asteroid.GetComponent<Rigidbody2D> ().gravityScale = (0.4f + (level * 0.1f)) * gravityFactor;
		// The sideways impulse points toward the centre with a magnitude equal to level: at x = 8
		// and level 4 it is -4.
		asteroid.GetComponent<Rigidbody2D> ().AddForce (Vector2.right * (asteroid.transform.position.x > 0 ? (-level) : (level)), ForceMode2D.Impulse);
	}

	//AUDIOS

	private float PlayEnglishAudios(){
		// Starts the question audio and returns its length, which RightPosition uses as the delay
		// before continuing.
		StartCoroutine(Play());

		return englishController.LenghtAudio(actualJugadaRespuestas [move].preguntaaudio.ToString());
	}

	IEnumerator Play(){
		englishController.startAudio (""+actualJugadaRespuestas [move].preguntaaudio.ToString());
		yield return new WaitForSeconds (1);
	}

}
