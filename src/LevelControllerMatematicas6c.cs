using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Level controller for the claw game: a claw holds the figure of the question (the move's tipo is
/// its index in geGeometrics) and the answer containers go round their lanes; the child moves the
/// claw with the buttons and drops the figure into the right container while it is lit. The
/// containers leave once the figure is in one, on the floor, or lost; then the next question comes.
/// </summary>
public class LevelControllerMatematicas6c : LevelController
{
	[Header("PROGRESSBAR")]
	public GameObject progressBarTimerGame;
	private GameObject GEInstantiateProgressBarTimerGame;

	[Header("AUDIOS")]
	public AudioManager audioManager;
	public AudioClip hitSound, failSound, clampsUpAndDownSound, gameMusic;

	[Header("EFFECTS GAME")]
	public GameObject GEEffectRightAnswer;
	public GameObject GEEffectFailAnswer;

	[Header("LIVES")]
	public GameObject GEHeartController;
	private GameObject GEInstantiateHeartController;

	[Header("SPECIFIC GAME")]
	public GameObject[] geGeometrics;
	public GameObject geContainer;
	// Lane where the containers take the figure (0 is the nearest).
	public int scaleColliderActive = 0;
	private GeometricControllerMatematicas6c geometric;
	private List<GameObject> containers = new List<GameObject>();
	private bool dropped;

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
		audioManager.AddFX("clampsUpAndDownSound", clampsUpAndDownSound, 1f);
		audioManager.AddMusica(gameMusic);
		audioManager.PlayMusica();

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

	private void SetQuestion(string pregunta)
	{
		menuGames.menuGamesPanelGame.SetTextQuestion(pregunta);
	}

	/// <summary>
	/// The claw comes down with the figure at the top centre, and the answers, shuffled, go round the
	/// lanes of the scene objects "GEPositions1", "GEPositions2"...
	/// </summary>
	private void SetAnswers(JugadaRespuestasGeneral jugada)
	{
		dropped = false;
		GameObject holder = Instantiator.getInstance().InstantiateObjectAtPosition(geGeometrics[jugada.tipo], UtilsCustom.getInstance().ScreenPositionVP(0.5f, 0.85f, "fondo_level"));
		geometric = holder.GetComponent<GeometricControllerMatematicas6c>();
		geometric.SetReubicadorSortingOrder(scaleColliderActive);
		geometric.AddShadowGeometricFigure(0);

		int[] order = UtilsCustom.getInstance().GetUniqueRandomInt(jugada.respuestas.Count, 0, jugada.respuestas.Count);
		for (int i = 0; i < order.Length; i++) {
			Answer answer = new Answer();
			answer.setAnswer(jugada.respuestas[order[i]].ToString());
			answer.setAnswerIndex(order[i]);
			GameObject container = Instantiator.getInstance().InstantiateObject(geContainer);
			container.GetComponent<ContainerControllerMatematicas6c>().SetAtributes(GameObject.Find("GEPositions" + (i + 1)), order[i], answer, scaleColliderActive);
			containers.Add(container);
		}
	}

	public void MoveHorizontal(int horizontal)
	{
		if (horizontal != 0 && geometric != null && !dropped) {
			geometric.Move(horizontal);
		}
	}

	public void StopMoveHorizontal()
	{
		if (geometric != null && !dropped) {
			geometric.StopMove();
		}
	}

	public void DropGeometry()
	{
		if (geometric == null || dropped || !startGame) {
			return;
		}
		dropped = true;
		geometric.StopMove();
		geometric.Drop(gameObject);
	}

	/// <summary>
	/// Called by the container the figure fell into.
	/// </summary>
	public void OnClickButton(GameObject geFigure, int answerindex)
	{
		if (answerindex == actualJugadaRespuestas[move].indicerespuestacorrecta[0]) {
			RightPosition(geFigure);
		} else {
			FailExercise(geFigure);
		}
	}

	public override void RightPosition(GameObject GEButton = null)
	{
		audioManager.PlayFX("Hit");
		Instantiate(GEEffectRightAnswer, GEButton.transform.position, Quaternion.identity);
		base.RightPosition(GEButton);
	}

	public override void FailExercise(GameObject GEButton)
	{
		audioManager.PlayFX("Fail");
		Instantiate(GEEffectFailAnswer, GEButton.transform.position, Quaternion.identity);
		if (GEInstantiateHeartController != null) {
			GEInstantiateHeartController.GetComponent<HeartsController>().RemoveLive();
		}
		base.FailExercise(GEButton);
	}

	/// <summary>
	/// End of the exercise, called once whatever became of the figure: the containers leave and
	/// the next question follows.
	/// </summary>
	public void MoveLeftContainers()
	{
		foreach (GameObject container in containers) {
			if (container != null) {
				container.GetComponent<ContainerControllerMatematicas6c>().MoveVerticalCancel();
				container.GetComponent<ContainerControllerMatematicas6c>().MoveLeftArea();
			}
		}
		containers.Clear();
		geometric = null;
		PauseGameTime(level5Bonus);
		NextExercise(rightsExercise > 0);
		StartCoroutine(WaitForStartContinueExercise(2f));
	}

	public override void NextExerciseBonus5Level(bool timeout, bool excersiceRight)
	{
		base.NextExerciseBonus5Level(timeout, excersiceRight);
		// Out of time before the drop, the claw goes up with the figure.
		if (timeout && geometric != null && !dropped) {
			Vibrate();
			audioManager.PlayFX("Fail");
			geometric.UPMove();
			MoveLeftContainers();
		}
		GEInstantiateProgressBarTimerGame.GetComponent<ProgressBarTimerGameController>().ResetProgressTime();
		PauseGameTime(level5Bonus);
	}

	private IEnumerator WaitForStartContinueExercise(float sec)
	{
		yield return new WaitForSeconds(sec);
		if (!level5Bonus && exerciseNow == exercise) {
			startGame = true;
		} else {
			ContinueGameTime();
			NextMoving();
		}
	}

	private void NextMoving()
	{
		if (level5Bonus) {
			SetMinTimeExcersice(20f);
			GEInstantiateProgressBarTimerGame.GetComponent<ProgressBarTimerGameController>().ResetProgressTime();
		}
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
