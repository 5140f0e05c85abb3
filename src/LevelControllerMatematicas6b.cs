/*
 * Runs the road exercise. It loads the moves, turns the road edges and the sand width from
 * viewport fractions into world x, places the car with a steering wheel linked to it, and after
 * half a second sends a row of answer gates down the road. A row that finishes its descent
 * unanswered is rebuilt with the same move. RightPosition and a wrong-gate Accident end an
 * exercise only once, through the answered flag, while other accidents cost a life at any time.
 * After a pause the row is removed, and the level either stops on its last exercise or drops the
 * move and asks another.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Level controller for the car game: a row of answer gates, one per lane, comes down the road and
/// the child steers the car through the right one. The sand at the road sides slows the car and it
/// cannot leave the road. A row that passes by untouched comes again.
/// </summary>
public class LevelControllerMatematicas6b : LevelController
{
	[Header("PROGRESSBAR")]
	public GameObject progressBarTimerGame;
	private GameObject GEInstantiateProgressBarTimerGame;

	[Header("AUDIOS")]
	public AudioManager audioManager;
	public AudioClip hitSound, failSound, gameMusic;

	[Header("EFFECTS GAME")]
	public GameObject GEEffectRightAnswer;
	public GameObject GEEffectFailAnswer;

	[Header("LIVES")]
	public GameObject GEHeartController;
	private GameObject GEInstantiateHeartController;

	[Header("CAR")]
	public GameObject geCar;
	private GameObject geInstantiatedCar;
	public GameObject geSteeringWheel;
	public GameObject geInstantiatedSteeringWheel;

	[Header("ROAD (viewport x)")]
	public float roadLeft = 0.2f;
	public float roadRight = 0.8f;
	/// <summary>
	/// Width of each sand band, as a viewport fraction measured inward from each road edge.
	/// </summary>
	public float gravelWidth = 0.05f;
	private float roadLeftX, roadRightX, gravelWidthX;

	[Header("GATES")]
	// A gate with a 3D trigger collider and a TextMesh; it is named Goal_RIGHT or Goal_FAIL.
	public GameObject geGoal;
	private GameObject geInstantiatedGoals;
	/// <summary>
	/// Starts true so a wrong gate counts for nothing before the first row; SetAnswers clears it.
	/// </summary>
	private bool answered = true;

	private List<JugadaRespuestasGeneral> actualJugadaRespuestas = new List<JugadaRespuestasGeneral>();

	public override void Start()
	{
		base.Start();

		LoadQuestions();

		GEInstantiateProgressBarTimerGame = Instantiate(progressBarTimerGame);
		GEInstantiateProgressBarTimerGame.GetComponent<ProgressBarTimerGameController>().Level = gameObject;

		if (!level5Bonus) {
			GEInstantiateHeartController = Instantiate(GEHeartController);
			GEInstantiateHeartController.transform.parent = gameObject.transform;
			GEInstantiateHeartController.GetComponent<HeartsController>().levelcontroller = this;
		}

		audioManager = GameObject.Find("_AudioManager").GetComponent<AudioManager>();
		audioManager.AddFX("Fail", failSound, 1f);
		audioManager.AddFX("Hit", hitSound, 1f);
		audioManager.AddMusica(gameMusic);
		audioManager.PlayMusica();

		roadLeftX = UtilsCustom.getInstance().ScreenPositionVP(roadLeft, 0f, "fondo_level").x;
		roadRightX = UtilsCustom.getInstance().ScreenPositionVP(roadRight, 0f, "fondo_level").x;
		// A viewport width becomes a world width by measuring between two points; with the
		// defaults the sand covers 20–25% and 75–80% of the screen width.
		gravelWidthX = UtilsCustom.getInstance().ScreenPositionVP(roadLeft + gravelWidth, 0f, "fondo_level").x - roadLeftX;

		geInstantiatedCar = Instantiator.getInstance().InstantiateObjectAtPosition(geCar, UtilsCustom.getInstance().ScreenPositionVP(0.5f, 0.2f, "fondo_level"));
		geInstantiatedSteeringWheel = Instantiator.getInstance().InstantiateObjectAtPosition(geSteeringWheel, UtilsCustom.getInstance().ScreenPositionVP(0.88f, 0.15f, "fondo_level"));
		// The wheel steers this car's controller.
		geInstantiatedSteeringWheel.GetComponent<SteeringWheelMatematicas6b>().car = geInstantiatedCar.GetComponent<CarControllerMatematicas6b>();

		move = Random.Range(0, actualJugadaRespuestas.Count);

		StartCoroutine(WaitForStartSecuencialSpeak(0.5f));
	}

	private void LoadQuestions()
	{
		if (level == 5) {
			// Level 5 mixes the moves of levels 1 to 4.
			actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[]{1, 2, 3, 4}, loadCustomQuestion);
		} else {
			actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[]{level}, loadCustomQuestion);
		}
	}

	private IEnumerator WaitForStartSecuencialSpeak(float sec)
	{
		yield return new WaitForSeconds(sec);
		startGame = true;
		ContinueGameTime();
		SetQuestion(actualJugadaRespuestas[move].pregunta);
		SetAnswers(actualJugadaRespuestas[move]);
	}

	public override void Update()
	{
		if (!waitToFinish) {
			base.Update();
		}
	}

	public bool OutOfBounds(float x)
	{
		// Takes a world x; true outside the road edges.
		return x < roadLeftX || x > roadRightX;
	}

	public bool IsInGravel(float x)
	{
		// Takes a world x; true within gravelWidthX of either edge, and also anywhere outside the
		// road.
		return x < roadLeftX + gravelWidthX || x > roadRightX - gravelWidthX;
	}

	private void SetQuestion(string pregunta)
	{
		menuGames.menuGamesPanelGame.SetTextQuestion(pregunta);
	}

	/// <summary>
	/// One gate per answer, shuffled across the lanes, above the screen; the row then comes down
	/// the road in getActualDifficulty seconds.
	/// </summary>
	private void SetAnswers(JugadaRespuestasGeneral jugada)
	{
		answered = false;
		geInstantiatedGoals = Instantiator.getInstance().InstantiateEmptyObject();
		geInstantiatedGoals.name = "GEGoals";
		float topY = UtilsCustom.getInstance().ScreenPositionVP(0.5f, 1.1f, "fondo_level").y;
		// The row starts above the screen, so moving it to bottomY takes the gates down to it.
		geInstantiatedGoals.transform.position = new Vector3(0, topY, 0);
		int[] order = UtilsCustom.getInstance().GetUniqueRandomInt(jugada.respuestas.Count, 0, jugada.respuestas.Count);
		for (int i = 0; i < order.Length; i++) {
			// Lanes are centred: with 3 gates the fractions are 1/6, 1/2 and 5/6 of the road
			// width.
			float x = Mathf.Lerp(roadLeftX, roadRightX, (i + 0.5f) / order.Length);
			GameObject goal = Instantiator.getInstance().InstantiateObjectAsChildrenAtPosition(geGoal, geInstantiatedGoals, new Vector3(x, topY, 0));
			// Only the name marks the gate holding the correct answer; the original index is not
			// stored on the gate.
			goal.name = (order[i] == jugada.indicerespuestacorrecta[0]) ? "Goal_RIGHT" : "Goal_FAIL";
			goal.GetComponentInChildren<TextMesh>().text = jugada.respuestas[order[i]].ToString();
		}
		float bottomY = UtilsCustom.getInstance().ScreenPositionVP(0.5f, -0.1f, "fondo_level").y;
		// The row falls for getActualDifficulty() seconds to 10% below the screen, then RowPassed
		// runs.
		LeanTween.moveY(geInstantiatedGoals, bottomY, getActualDifficulty()).setOnComplete(RowPassed);
	}

	private void RowPassed()
	{
		// An answered row is left to WaitForStartContinueExercise; an unanswered one is replaced
		// by a new row of the same move, in a new random order.
		if (!answered) {
			Instantiator.getInstance().DestroyGameObject(geInstantiatedGoals);
			SetAnswers(actualJugadaRespuestas[move]);
		}
	}

	/// <summary>
	/// The car went through the right gate.
	/// </summary>
	public override void RightPosition(GameObject GEButton = null)
	{
		// Only the first right gate of a row counts.
		if (answered) return;
		answered = true;
		audioManager.PlayFX("Hit");
		Instantiate(GEEffectRightAnswer, GEButton.transform.position, Quaternion.identity);
		base.RightPosition(GEButton);
		PauseGameTime(level5Bonus);
		NextExercise(true);
		StartCoroutine(WaitForStartContinueExercise(1f));
	}

	/// <summary>
	/// The car hit something: a wrong gate (fail) ends the exercise, anything else only costs a
	/// fail and a life. Either way the car blinks a while, untouchable.
	/// </summary>
	public void Accident(bool fail)
	{
		// A wrong gate after the answer is ignored, but other accidents still cost a fail and a
		// life.
		if (fail && answered) return;
		// The fail effect plays at the car's position.
		FailExercise(geInstantiatedCar);
		geInstantiatedCar.GetComponent<CarControllerMatematicas6b>().StartBlinking();
		// Only a wrong gate ends the exercise; other hits leave the row moving.
		if (fail) {
			answered = true;
			PauseGameTime(level5Bonus);
			NextExercise(false);
			StartCoroutine(WaitForStartContinueExercise(1f));
		}
	}

	public override void FailExercise(GameObject GEButton)
	{
		audioManager.PlayFX("Fail");
		Instantiate(GEEffectFailAnswer, GEButton.transform.position, Quaternion.identity);
		Vibrate();
		if (GEInstantiateHeartController != null) {
			GEInstantiateHeartController.GetComponent<HeartsController>().RemoveLive();
		}
		base.FailExercise(GEButton);
	}

	public override void NextExerciseBonus5Level(bool timeout, bool excersiceRight)
	{
		base.NextExerciseBonus5Level(timeout, excersiceRight);
		// The answered check keeps a timeout from failing an exercise that was already answered.
		if (timeout && !answered) {
			answered = true;
			PauseGameTime(false);
			NextExercise(false);
			Vibrate();
			audioManager.PlayFX("Fail");
			StartCoroutine(WaitForStartContinueExercise(0.5f));
		}
		GEInstantiateProgressBarTimerGame.GetComponent<ProgressBarTimerGameController>().ResetProgressTime();
		PauseGameTime(level5Bonus);
	}

	private IEnumerator WaitForStartContinueExercise(float sec)
	{
		yield return new WaitForSeconds(sec);
		// The row's fall is cancelled before the row is destroyed.
		LeanTween.cancel(geInstantiatedGoals);
		Instantiator.getInstance().DestroyGameObject(geInstantiatedGoals);
		// On the last exercise of a normal level no new row is set; startGame goes back to true
		// and the end is left to the base controller.
		if (!level5Bonus && exerciseNow == exercise) {
			startGame = true;
		} else {
			StartCoroutine(WaitForNextMoving(0.5f));
		}
	}

	private IEnumerator WaitForNextMoving(float sec)
	{
		yield return new WaitForSeconds(sec);
		ContinueGameTime();
		NextMoving();
	}

	private void NextMoving()
	{
		if (level5Bonus) {
			SetMinTimeExcersice(20f);
			GEInstantiateProgressBarTimerGame.GetComponent<ProgressBarTimerGameController>().ResetProgressTime();
		}
		// Each move is asked once until the list is empty; then it is loaded again.
		actualJugadaRespuestas.RemoveAt(move);
		if (actualJugadaRespuestas.Count == 0) {
			LoadQuestions();
		}
		move = Random.Range(0, actualJugadaRespuestas.Count);
		SetQuestion(actualJugadaRespuestas[move].pregunta);
		SetAnswers(actualJugadaRespuestas[move]);
	}

	public override void ExitGame()
	{
		audioManager.Destroy();
		Destroy(GEInstantiateProgressBarTimerGame);
		Destroy(GEInstantiateHeartController);
		Instantiator.getInstance().DestroyAllGameObjects();
		base.ExitGame();
	}

	public override string getPlayDescription()
	{
		return actualJugadaRespuestas[move].ToString();
	}
}
