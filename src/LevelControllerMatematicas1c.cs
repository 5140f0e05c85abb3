using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Level controller for the trolley game: the answers fall from the sky on labels and the child
/// drives the trolley under the right one. A label caught ends the exercise, right or wrong; a
/// label that reaches the ground goes up again.
/// </summary>
public class LevelControllerMatematicas1c : LevelController
{
	[Header("PROGRESSBAR")]
	public GameObject progressBarTimerGame;
	private GameObject GEInstantiateProgressBarTimerGame;

	[Header("AUDIOS")]
	public AudioManager AudioManager;
	public AudioClip hitSound;
	public AudioClip failSound;
	public AudioClip trolleySound;
	public AudioClip gameMusic;

	[Header("EFFECTS GAME")]
	public GameObject GEEffectRightAnswer;
	public GameObject GEEffectFailAnswer;

	[Header("LIVES")]
	public GameObject GEHeartController;
	private GameObject GEInstantiateHeartController;

	[Header("SPECIFIC GAME")]
	// Levels where the trolley is driven; the trolley stands still otherwise.
	public bool trolleyLevel = true;
	public GameObject geLabel;
	// Seconds a label takes to fall from the top of the screen to the ground.
	public float timeFallLabel = 6f;
	private List<GameObject> labels = new List<GameObject>();
	private List<int> labelsAnswerIndex = new List<int>();
	private float labelsTopY;
	private float labelsGroundY;
	private float labelsLeftX;
	private float labelsRightX;
	private bool answered;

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

		AudioManager = GameObject.Find("_AudioManager").GetComponent<AudioManager>();
		AudioManager.AddFX("Fail", failSound, 1f);
		AudioManager.AddFX("Hit", hitSound, 1f);
		AudioManager.AddToggle("Trolley", trolleySound, 0.5f);
		AudioManager.AddMusica(gameMusic);
		AudioManager.PlayMusica();

		// Labels fall between 10% and 90% of the width, from just above the screen to the trolley's
		// ground at 10% of the height.
		labelsTopY = UtilsCustom.getInstance().ScreenPositionVP(0.5f, 1.1f, "fondo_level").y;
		labelsGroundY = UtilsCustom.getInstance().ScreenPositionVP(0.5f, 0.1f, "fondo_level").y;
		labelsLeftX = UtilsCustom.getInstance().ScreenPositionVP(0.1f, 0f, "fondo_level").x;
		labelsRightX = UtilsCustom.getInstance().ScreenPositionVP(0.9f, 0f, "fondo_level").x;

		move = Random.Range(0, actualJugadaRespuestas.Count);

		StartCoroutine(WaitForStartSecuencialSpeak(0.5f));
	}

	private void LoadQuestions()
	{
		if (level == 5) {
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

	public bool IsTrolleyLevel()
	{
		return trolleyLevel;
	}

	private void SetQuestion(string pregunta)
	{
		menuGames.menuGamesPanelGame.SetTextQuestion(pregunta);
	}

	/// <summary>
	/// One label per answer, in shuffled order across the width; each starts falling one second
	/// after the one before.
	/// </summary>
	private void SetAnswers(JugadaRespuestasGeneral jugada)
	{
		answered = false;
		List<Answer> answers = new List<Answer>();
		for (int i = 0; i < jugada.respuestas.Count; i++) {
			Answer answer = new Answer();
			answer.setAnswer(jugada.respuestas[i].ToString());
			answer.setAnswerIndex(i);
			answers.Add(answer);
		}
		answers = UtilsCustom.getInstance().RandomOrderAnswerList(answers);

		for (int i = 0; i < answers.Count; i++) {
			float x = Mathf.Lerp(labelsLeftX, labelsRightX, (i + 0.5f) / answers.Count);
			GameObject label = Instantiator.getInstance().InstantiateObjectAtPosition(geLabel, new Vector3(x, labelsTopY, 0));
			label.GetComponentInChildren<TextMesh>().text = answers[i].getAnswer();
			labels.Add(label);
			labelsAnswerIndex.Add(answers[i].getAnswerIndex());
			FallLabel(label, i * 1f);
		}
	}

	private void FallLabel(GameObject label, float delay)
	{
		label.transform.position = new Vector3(label.transform.position.x, labelsTopY, 0);
		LeanTween.moveY(label, labelsGroundY, timeFallLabel).setDelay(delay).setOnComplete(() => FallLabel(label, 0f));
	}

	/// <summary>
	/// Called by the trolley on every trigger contact; only the labels of this exercise count, and
	/// only the first one caught.
	/// </summary>
	public void CheckLabel(GameObject other)
	{
		int index = labels.IndexOf(other);
		if (index == -1 || answered) {
			return;
		}
		answered = true;
		LeanTween.cancel(other);
		if (labelsAnswerIndex[index] == actualJugadaRespuestas[move].indicerespuestacorrecta[0]) {
			RightPosition(other);
		} else {
			FailExercise(other);
		}
	}

	public override void RightPosition(GameObject GEButton = null)
	{
		AudioManager.PlayFX("Hit");
		Instantiate(GEEffectRightAnswer, GEButton.transform.position, Quaternion.identity);
		base.RightPosition(GEButton);
		PauseGameTime(level5Bonus);
		NextExercise(true);
		StartCoroutine(WaitForStartContinueExercise(1f));
	}

	public override void FailExercise(GameObject GEButton)
	{
		AudioManager.PlayFX("Fail");
		Instantiate(GEEffectFailAnswer, GEButton.transform.position, Quaternion.identity);
		if (GEInstantiateHeartController != null) {
			GEInstantiateHeartController.GetComponent<HeartsController>().RemoveLive();
		}
		base.FailExercise(GEButton);
		PauseGameTime(level5Bonus);
		NextExercise(false);
		StartCoroutine(WaitForStartContinueExercise(1f));
	}

	public override void NextExerciseBonus5Level(bool timeout, bool excersiceRight)
	{
		base.NextExerciseBonus5Level(timeout, excersiceRight);
		if (timeout) {
			answered = true;
			PauseGameTime(false);
			NextExercise(false);
			Vibrate();
			AudioManager.PlayFX("Fail");
			StartCoroutine(WaitForStartContinueExercise(0.5f));
		}
		GEInstantiateProgressBarTimerGame.GetComponent<ProgressBarTimerGameController>().ResetProgressTime();
		PauseGameTime(level5Bonus);
	}

	private IEnumerator WaitForStartContinueExercise(float sec)
	{
		yield return new WaitForSeconds(sec);
		foreach (GameObject label in labels) {
			LeanTween.cancel(label);
			Instantiator.getInstance().DestroyGameObject(label);
		}
		labels.Clear();
		labelsAnswerIndex.Clear();
		// The last exercise of a normal level leaves the end to the base controller.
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
		// Each move is asked once; the list is loaded again when all have been asked.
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
		AudioManager.Destroy();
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
