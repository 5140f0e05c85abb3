/*
 * Runs one question round after another for this science level: a patient walks in, the camera and
 * the stethoscope zoom for the question type, the player taps a body part, and the patient reacts
 * and walks out. Start picks the question pool, spawns hearts, timer bar, audio and stethoscope,
 * then a coroutine shows the first question. SetAnswers, then the walk coroutine (or the X-ray
 * panel for type 2), resumes the timer and reveals the parts. CheckAnswer routes to RightPosition
 * or FailExercise. Each of these resets the camera and the stethoscope and waits before NextMoving
 * draws the next random entry. The shared index `move` must stay valid for actualJugadaRespuestas
 * throughout.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelControllerScience1a : LevelController
{
	private Dictionary<int, string> innerQuestions;
	private Dictionary<int, int> innerCoins;

	[Header("PROGRESS BAR")]
	public GameObject progressBarTimerGame;
	private GameObject GEInstantiateProgressBarTimerGame;

	[Header("HEARTS")]
	public GameObject GEHeartController;
	private GameObject GEInstantiateHeartController;

	[Header("PANEL QUESTION")]
	public GameObject gePanelQuestion;
	private GameObject geInstantiatedPanelQuestion;

	[Header("EFFECTS")]
	public GameObject GEEffectRightAnswer;
	public GameObject GEEffectFailAnswer;

	[Header("AUDIOS")]
	public AudioManager AudioManager;
	public AudioClip hitSound;
	public AudioClip failSound;
	public AudioClip gameMusic;

	[Header("BONUS LEVEL (no se usa por ahora)")]
	public GameObject GEBonusLevel;
	public int exerciseNowBonus;
	private float secondsBeforeBonus;
	public bool bonusactive = false;

	[Header("SPECIFIC GAME")]
	public Sprite sprtBackGroundGame;
	public GameObject geAnswer;
	private Sprite backgroundold;
	private GameObject geBackGroundPause;

	[Header("STETHOSCOPE")]
	public GameObject geStethoscope;
	private GameObject geInstantiateStethoscope;

	[Header("PERSON")]
	public GameObject gePerson;
	private Vector3 positionPersonStart;
	private Vector3 positionPersonExit;
	private GameObject geInstantiatePerson;

	[Header("CAMERA - QUESTION TYPE 1 and 2")]
	private Vector3 defaultPositionCamera;
	private float defaultSizeOrthographic;
	private Vector3 initialPositionStethoscope;
	public float initialScaleStethoscope;

	[Header("CAMERA - QUESTION TYPE 3")]
	public Vector3 positionCameraType3;
	public float sizeOrthographicType3;
	public Vector3 initialPositionStethoscopeType3;
	public float initialScaleStethoscopeType3;

	[Header("CAMERA - QUESTION TYPE 4")]
	public Vector3 positionCameraType4;
	public float sizeOrthographicType4;
	public Vector3 initialPositionStethoscopeType4;
	public float initialScaleStethoscopeType4;

	[Header("Panel X-rays")]
	public GameObject gePanelXRays;
	private GameObject geInstantiatePanelXRays;
	private Vector3 positionPanelXRaysExit;
	private Vector3 positionPanelXRaysStart;

	private JugadasLevelScience1a jugadasLevel;

	[Header("GENERAL")]
	private List<JugadaRespuestasGeneral> actualJugadaRespuestas = new List<JugadaRespuestasGeneral>();
	public int exerciseTotalBonus = 3;
	/// <summary>
	/// The inspector value is replaced in Start; PersonControllerScience1a reads it as the number
	/// of wrong parts shown next to the right one.
	/// </summary>
	public int totalAnswersFails = 2;


	public override void Start()									
	{	
		base.Start();

		jugadasLevel = JugadasLevelScience1a.getInstance();
		jugadasLevel.ResetJugadasLevel();

		// For levels 1 to 4 the field points at the pool's own list, so removals in NextMoving
		// shrink that list too.
		if(level == 1){
			actualJugadaRespuestas = jugadasLevel.LevelMoves1;
		}
		if(level == 2){
			actualJugadaRespuestas = jugadasLevel.LevelMoves2;
		}
		if(level == 3){
			actualJugadaRespuestas = jugadasLevel.LevelMoves3;
		}
		if(level == 4){
			actualJugadaRespuestas = jugadasLevel.LevelMoves4;
		}
		// Level 5 copies levels 1 to 3 into the field's own list, so removals leave the source
		// lists intact.
		if(level == 5){
			actualJugadaRespuestas.AddRange(jugadasLevel.LevelMoves1.GetRange(0, jugadasLevel.LevelMoves1.Count));
			actualJugadaRespuestas.AddRange(jugadasLevel.LevelMoves2.GetRange(0, jugadasLevel.LevelMoves2.Count));
			actualJugadaRespuestas.AddRange(jugadasLevel.LevelMoves3.GetRange(0, jugadasLevel.LevelMoves3.Count));
		}

		// Hearts exist only outside the level-5 bonus, which is why FailExercise and RemoveLive
		// guard on this flag or on null.
		if(!level5Bonus){
			GEInstantiateHeartController = Instantiate(GEHeartController);
			GEInstantiateHeartController.transform.parent = this.gameObject.transform;
			GEInstantiateHeartController.GetComponent<HeartsController>().levelcontroller = this;
		}
		
		// Difficulty is forced to 1 before the lookup, so the number of decoy parts always comes
		// from that setting.
		difficulty = 1;
		totalAnswersFails = (int)getActualDifficulty();

		geBackGroundPause = GameObject.Find ("fondo_level");
		geBackGroundPause.GetComponent<SpriteRenderer>().enabled = false;

		GEInstantiateProgressBarTimerGame = Instantiate(progressBarTimerGame);
		GEInstantiateProgressBarTimerGame.GetComponent<ProgressBarTimerGameController>().Level = this.gameObject;

		AudioManager = GameObject.Find("_AudioManager").GetComponent<AudioManager>();
		AudioManager.AddFX("Fail",failSound, 1);
		AudioManager.AddFX("Hit",hitSound, 1);
		AudioManager.AddMusica(gameMusic);
		AudioManager.PlayMusica();

		GameObject geBackGround = GameObject.Find ("GELevelBackGround");
		geBackGround.GetComponent<SpriteRenderer>().sprite = sprtBackGroundGame;

		// The camera must be set up before its position and size are stored, because every
		// ChangeCamera back to default uses these stored values.
		StartOrthographicCamera(geBackGround, true, new Vector3());

		defaultPositionCamera = Camera.main.transform.localPosition;
		defaultSizeOrthographic = Camera.main.orthographicSize;

		// Range with integer bounds excludes the maximum, so with 5 entries `move` is 0 to 4.
		move = UnityEngine.Random.Range(0,actualJugadaRespuestas.Count);

		positionPersonStart = GameObject.Find("GEpositionPersonMedical").transform.position;
		positionPersonExit = GameObject.Find("GEpositionPersonExit").transform.position;

		GameObject geStartStethoscopePosition = GameObject.Find("GEpositionStethoscope");
		geInstantiateStethoscope = Instantiator.getInstance().InstantiateObject(geStethoscope);
		geInstantiateStethoscope.transform.position = geStartStethoscopePosition.transform.position;
		geInstantiateStethoscope.GetComponent<StethoscopeControllerScience1a>().lvlController = this;
		// The spawn position is kept as the rest position for question types 1 and 2.
		initialPositionStethoscope = geInstantiateStethoscope.transform.position;

		// The panel waits on the exit height and slides up to the fixed start height, then back
		// down in HidePanelXRay.
		positionPanelXRaysExit = new Vector3(-1.642772f,positionPersonExit.y,0);
		positionPanelXRaysStart = new Vector3(-1.642772f,13.54099f,0);		

		InitInnerQuestions();

		StartCoroutine(WaitForStartSecuencialSpeak(0.5f));
	}

	/// <summary>
	/// Waits briefly so the scene settles, then shows the first question. In the bonus the timer
	/// resumes at once; otherwise it waits for the walk to finish.
	/// </summary>
	private IEnumerator WaitForStartSecuencialSpeak(float sec)
	{
		yield return new WaitForSeconds(sec);
		startGame = true;

		if(level5Bonus){
			ContinueGameTime();
		}

		SetQuestion(actualJugadaRespuestas[move].pregunta);
		SetAnswers(actualJugadaRespuestas[move]);
	}

	public override void Update()								
	{
		// While the base is waiting to finish, its per-frame logic is skipped.
		if(!waitToFinish){
			base.Update();
		}
	}

	/*---------------SET Info Game---------*/
	private void SetQuestion(string pregunta)
	{
		List<string> listaux = new List<string>();
		// An empty question adds nothing, so only the fixed inner question is shown.
		if(!StringCompare.IsEqual(pregunta, string.Empty)){
			listaux.Add(pregunta);
		}

		menuGames.menuGamesPanelGame.SetTextQuestion(UtilsCustom.getInstance().TextColorAndPutInLine(GetInnerQuestion(0),listaux,"#09FF00","#FFFFFF",0,-1, 70));
	}

	/// <summary>
	/// Replaces the patient and starts the question's timeline. The walk-in takes 2 s, the camera
	/// zooms at 2 s and the stethoscope at 3 s, each over 1 s.
	/// </summary>
	private void SetAnswers(JugadaRespuestasGeneral ListRespuestasAux)
	{
		if(geInstantiatePerson != null){
			Instantiator.getInstance().DestroyGameObject(geInstantiatePerson, 0);
		}

		geInstantiatePerson = Instantiator.getInstance().InstantiateObject(gePerson);
		geInstantiatePerson.GetComponent<PersonControllerScience1a>().levelControllerScience1a = this;
		// Only the first answer value is passed as the id of the right part.
		geInstantiatePerson.GetComponent<PersonControllerScience1a>().SetAnswers((int)ListRespuestasAux.respuestas[0], ListRespuestasAux.tipo);
		geInstantiatePerson.transform.position = positionPersonExit;
		LeanTween.move(geInstantiatePerson, new Vector3(positionPersonStart.x, positionPersonStart.y, positionPersonStart.z), 2.0f);
		LeanTweenController.getInstance().RotateObjectWithPreviousRotation(geInstantiatePerson,-8,8,0.4f,0);

		StartCoroutine(WaitForFinishWalkPeople(2));

		// Types 1 and 2 use the default view; type 2 also brings in the X-ray panel. Types 3 and 4
		// zoom to their inspector framing, and any other type leaves the camera unchanged.
		switch(ListRespuestasAux.tipo){
			case 1:
				ChangeCamera(defaultPositionCamera, defaultSizeOrthographic, 2f);
				ChangeSizeStethoscope(initialPositionStethoscope, initialScaleStethoscope, 3f);
				break;
			case 2:
				ChangeCamera(defaultPositionCamera, defaultSizeOrthographic, 2f);
				ChangeSizeStethoscope(initialPositionStethoscope, initialScaleStethoscope, 3f);
				ShowPanelXRay();
				break;
			case 3:
				ChangeCamera(positionCameraType3, sizeOrthographicType3, 2f);
				ChangeSizeStethoscope(initialPositionStethoscopeType3, initialScaleStethoscopeType3, 3f);
				break;
			case 4:
				ChangeCamera(positionCameraType4, sizeOrthographicType4, 2f);
				ChangeSizeStethoscope(initialPositionStethoscopeType4, initialScaleStethoscopeType4, 3f);
				break;
		}
	}

	private IEnumerator WaitForFinishWalkPeople(float sec)
	{
		yield return new WaitForSeconds(sec);
		// Cancelling stops the rocking tween started in SetAnswers before the rotation is reset to
		// upright.
		LeanTween.cancel(geInstantiatePerson);
		LeanTween.rotate(geInstantiatePerson, new Vector3(0,0,0), 0.2f);

		// Type 2 skips this because HidePanelTV resumes the timer and shows the parts once the
		// panel has arrived.
		if(actualJugadaRespuestas[move].tipo != 2){
			ContinueGameTime();
			geInstantiatePerson.GetComponent<PersonControllerScience1a>().ShowDangers();
		}
	}

	/// <summary>
	/// Gives other components the rest position that matches the current question type. Types 1, 2
	/// and unknown types share the default.
	/// </summary>
	public Vector3 GetPositionStethoscope()
	{
		switch(actualJugadaRespuestas[move].tipo){
			case 1:
				return initialPositionStethoscope;
			case 2:
				return initialPositionStethoscope;
			case 3:
				return initialPositionStethoscopeType3;
			case 4:
				return initialPositionStethoscopeType4;
			default:
				return initialPositionStethoscope;
		}
	}

	/// <summary>
	/// Same mapping as GetPositionStethoscope, but for scale.
	/// </summary>
	public float GetScaleStethoscope()
	{
		switch(actualJugadaRespuestas[move].tipo){
			case 1:
				return initialScaleStethoscope;
			case 2:
				return initialScaleStethoscope;
			case 3:
				return initialScaleStethoscopeType3;
			case 4:
				return initialScaleStethoscopeType4;
			default:
				return initialScaleStethoscope;
		}
	}


	/*---------------CHANGE CAMERA AND STETHOSCOPE---------*/

	private void ChangeCamera(Vector3 position, float sizeOrthographic, float delay = 2f)
	{
		// Both tweens run for 1 s after the same delay, so the position and the zoom change
		// together.
		LeanTween.moveLocal(Camera.main.gameObject, position, 1).setDelay(delay);

		LeanTween.value(Camera.main.gameObject, Camera.main.orthographicSize, sizeOrthographic, 1)
		                 .setOnUpdate((float val) => {Camera.main.orthographicSize = val;})
		                 .setDelay(delay);
	}

	private void ChangeSizeStethoscope(Vector3 position, float scale, float delay = 3f)
	{
		LeanTween.moveLocal(geInstantiateStethoscope, position, 1).setDelay(delay);

		// Scale is uniform in x and y, starting from the current x scale; z is set to 0.
		LeanTween.value(geInstantiateStethoscope, geInstantiateStethoscope.transform.localScale.x, scale, 1)
		                 .setOnUpdate((float val) => {geInstantiateStethoscope.transform.localScale = new Vector3(val,val,0);})
		                 .setDelay(delay);
	}


	/*---------------SHOW AND HIDE PANEL TV---------*/

	private void ShowPanelXRay()
	{
		geInstantiatePanelXRays = Instantiator.getInstance().InstantiateObject(gePanelXRays);
		geInstantiatePanelXRays.transform.position = positionPanelXRaysExit;
		// The panel starts moving at 1.5 s and arrives at 3.5 s, which is exactly when HidePanelTV
		// is invoked.
		LeanTween.move(geInstantiatePanelXRays, positionPanelXRaysStart, 2).setDelay(1.5f);
		Invoke("HidePanelTV", 3.5f);
	}

	/// <summary>
	/// Resumes the timer and reveals the parts only after the X-ray has been shown, then hides
	/// child 2 of the panel. HidePanelXRay re-enables that child.
	/// </summary>
	private void HidePanelTV()
	{
		ContinueGameTime();
		geInstantiatePerson.GetComponent<PersonControllerScience1a>().ShowDangers();

		geInstantiatePanelXRays.transform.GetChild(2).gameObject.SetActive(false);
	}

	private void HidePanelXRay()
	{
		// Only type-2 questions spawn the panel, so other types must not touch it.
		if(actualJugadaRespuestas[move].tipo == 2){
			geInstantiatePanelXRays.transform.GetChild(2).gameObject.SetActive(true);
			LeanTween.move(geInstantiatePanelXRays, positionPanelXRaysExit, 2).setDelay(1);
		}
	}


	/*---------------START NEXT MOVE AFTER SOME TIME---------*/

	private void NextMoving()
	{
		// Removes the answered entry before drawing again; the new `move` indexes the shortened
		// list.
		actualJugadaRespuestas.RemoveAt(move);
		move = UnityEngine.Random.Range(0,actualJugadaRespuestas.Count);
		SetAnswers(actualJugadaRespuestas[move]);
		SetQuestion(actualJugadaRespuestas[move].pregunta);
	}


	/*---------------IF ANSWER IS RIGHT OR WRONG---------*/

	public void CheckAnswer(GameObject geAnswer)
	{	
		Debug.Log("toca esto " + geAnswer.name + " " + geAnswer.GetComponent<AnswerLevelScience1a>().idAnswer + " " + actualJugadaRespuestas[move].indicerespuestacorrecta[0]);

		// The tapped part's id must equal the answer value at the first correct index; for example
		// respuestas {3,7} with indicerespuestacorrecta {1} needs id 7.
		if(geAnswer.GetComponent<AnswerLevelScience1a>().idAnswer == (int)actualJugadaRespuestas[move].respuestas[actualJugadaRespuestas[move].indicerespuestacorrecta[0]]){
		   RightPosition(geAnswer);
		}else{
		   FailExercise(geAnswer);
		}
	}

	public override void RightPosition(GameObject GEButton = null)						
	{	
		this.AudioManager.PlayFX("Hit");
			Instantiator.getInstance().InstantiateObjectAtPosition(GEEffectRightAnswer, GEButton.transform.position);
			base.RightPosition(GEButton);
			// The timer is paused before the exercise is counted, so the reaction time is not
			// charged.
			PauseGameTime(level5Bonus);
			base.NextExercise(true);

			// The camera returns at once and the stethoscope after 0.5 s, so the zoom undoes
			// before the happy face and the walk-out.
			ChangeCamera(defaultPositionCamera, defaultSizeOrthographic, 0);
			ChangeSizeStethoscope(initialPositionStethoscope, initialScaleStethoscope, 0.5f);
			geInstantiatePerson.GetComponent<PersonControllerScience1a>().ShowHappy();
			StartCoroutine(WaitForStartContinueExercise(2.5f));
	}

	/// <summary>
	/// A timeout in the bonus counts as a failure with the same reaction as a wrong tap. The timer
	/// bar is reset and paused in every case.
	/// </summary>
	public override void NextExerciseBonus5Level (bool timeout, bool excersiceRight)									
	{
		base.NextExerciseBonus5Level(timeout, excersiceRight);
		if (timeout){
			Vibrate();
			this.AudioManager.PlayFX("Fail");
			base.NextExercise(false);
			ChangeCamera(defaultPositionCamera, defaultSizeOrthographic, 0);
			ChangeSizeStethoscope(initialPositionStethoscope, initialScaleStethoscope, 0.5f);
			geInstantiatePerson.GetComponent<PersonControllerScience1a>().ShowUnhappy();
			StartCoroutine(WaitForStartContinueExercise(2.5f));
		}
		GEInstantiateProgressBarTimerGame.GetComponent<ProgressBarTimerGameController>().ResetProgressTime();
		PauseGameTime(level5Bonus);
	}

	public override void FailExercise(GameObject GEButton)
	{	
		this.AudioManager.PlayFX("Fail");
		Instantiator.getInstance().InstantiateObjectAtPosition(GEEffectFailAnswer, GEButton.transform.position);
		ChangeCamera(defaultPositionCamera, defaultSizeOrthographic, 0);
		ChangeSizeStethoscope(initialPositionStethoscope, initialScaleStethoscope, 0.5f);
		geInstantiatePerson.GetComponent<PersonControllerScience1a>().ShowUnhappy();

		if(!level5Bonus){
			// The heart is removed before the base failure runs.
			GEInstantiateHeartController.GetComponent<HeartsController>().RemoveLive();
		}

		base.FailExercise(GEButton);
		PauseGameTime(level5Bonus);

		base.NextExercise(false);
		StartCoroutine(WaitForStartContinueExercise(2.5f));
	}

	/// <summary>
	/// After 2.5 s the patient walks out over 2 s. Unless it was the last exercise outside the
	/// bonus, the next patient comes 3 s later, so about 5.5 s after the answer.
	/// </summary>
	private IEnumerator WaitForStartContinueExercise(float sec)
	{
		yield return new WaitForSeconds(sec);

		HidePanelXRay();
		LeanTweenController.getInstance().RotateObjectWithPreviousRotation(geInstantiatePerson,-8,8,0.4f,0);
		LeanTween.move(geInstantiatePerson, new Vector3(positionPersonExit.x, positionPersonExit.y, positionPersonExit.z), 2.0f);

		// On the last exercise outside the bonus, no new question is drawn; only startGame is set
		// again.
		if(!level5Bonus && exerciseNow == exercise){
			startGame = true;
		}else{
			StartCoroutine(WaitForNextMoving(3));
		}
	}

	private IEnumerator WaitForNextMoving(float sec)
	{
		yield return new WaitForSeconds(sec);
		NextMoving();
	}

	public override void ExitGame()
	{	
		// The pause background hidden in Start is shown again before the spawned objects are
		// destroyed.
		this.AudioManager.Destroy ();
		geBackGroundPause.GetComponent<SpriteRenderer>().enabled = true;

		Destroy (GEInstantiateProgressBarTimerGame);
		Destroy (GEInstantiateHeartController);

		StopOrthographicCamera();


		Instantiator.getInstance().DestroyAllGameObjects();
		base.ExitGame();
	}

	public override string getPlayDescription()
	{
		return actualJugadaRespuestas[move].ToString();
	}

	/*---------------INNER QUESTIONS AND COINS---------*/

	private void InitInnerQuestions()
	{
		// Only key 0 exists; it is the fixed prompt shown above each question.
		innerQuestions = new Dictionary<int, string>(); 
		innerQuestions.Add(0, "Choose the right answer to help the boy grow up healthy."); 
	}

	private string GetInnerQuestion(int key)
	{
		// Unknown keys give an empty string instead of throwing.
		if(!innerQuestions.ContainsKey(key)){
			return string.Empty;
		}

		return UtilsCustom.getInstance().ChangeTextPartialColor(innerQuestions[key],"#09FF00",0,-1);
	} 

	public void RemoveLive()													
	{	
		// Null outside a heart game, because hearts are only spawned when level5Bonus is false.
		if(GEInstantiateHeartController != null){
			GEInstantiateHeartController.GetComponent<HeartsController>().RemoveLive();
		}
	}
}
