using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Level controller of the penalty game: the answers hang in the goal, the player aims and shoots
/// the ball (touch goes to BallControllerLengua2b) and the answer the ball reaches is checked. A
/// ball saved by the keeper is a wrong answer; a miss only angers the crowd (failCont).
/// </summary>
public class LevelAnswersControllerLengua2b : LevelController
{
	[Header("PROGRESSBAR")]
	public GameObject progressBarTimerGame;
	private GameObject GEInstantiateProgressBarTimerGame;

	[Header("AUDIOS")]
	public AudioManager AudioManager;
	public AudioClip hitSound;
	public AudioClip failSound;
	public AudioClip gameMusic;
	public AudioClip reboteSound;
	public AudioClip cogerSound;
	public AudioClip soltarSound;
	public AudioClip posteSound;
	public AudioClip chutSound;
	public AudioClip abucheoSound;

	[Header("LIVES")]
	public GameObject GEHeartController;
	private GameObject GEInstantiateHeartController;

	[Header("EFFECTS GAME")]
	public GameObject hitParticle;
	public GameObject failParticle;

	[Header("SPECIFIC GAME")]
	public GameObject geBall;
	public GameObject geGoalKeeper;
	public GameObject geAnswer;
	// Misses of the whole game; past three the crowd boos after each shot.
	public int failCont;
	private BallControllerLengua2b ball;
	private GameObject geInstantiatedGoalKeeper;
	private List<GameObject> geAnswers = new List<GameObject>();
	private List<JugadaRespuestasGeneral> actualJugadaRespuestas = new List<JugadaRespuestasGeneral>();

	void OnEnable()
	{
		KeyListener.onLeftPressed += OnPress;
		KeyListener.onLeftMoved += OnMove;
		KeyListener.onLeftReleased += OnRelease;
	}

	void OnDisable()
	{
		KeyListener.onLeftPressed -= OnPress;
		KeyListener.onLeftMoved -= OnMove;
		KeyListener.onLeftReleased -= OnRelease;
	}

	public override void Start()
	{
		base.Start();

		// Levels 1 to 4 draw from their own group and level 5 mixes the four.
		if (level == 5)
			actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[] { 1, 2, 3, 4 }, loadCustomQuestion);
		else
			actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[] { level }, loadCustomQuestion);

		GEInstantiateProgressBarTimerGame = Instantiate(progressBarTimerGame);
		GEInstantiateProgressBarTimerGame.GetComponent<ProgressBarTimerGameController>().Level = gameObject;

		if (!level5Bonus)
		{
			GEInstantiateHeartController = Instantiate(GEHeartController);
			GEInstantiateHeartController.transform.parent = gameObject.transform;
			GEInstantiateHeartController.GetComponent<HeartsController>().levelcontroller = this;
		}

		AudioManager = GameObject.Find("_AudioManager").GetComponent<AudioManager>();
		AudioManager.AddFX("Hit", hitSound);
		AudioManager.AddFX("Fail", failSound);
		AudioManager.AddFX("Rebote", reboteSound, 0.6f);
		AudioManager.AddFX("Coger", cogerSound, 0.6f);
		AudioManager.AddFX("Soltar", soltarSound);
		AudioManager.AddFX("Poste", posteSound);
		AudioManager.AddFX("Chut", chutSound);
		AudioManager.AddFX("Abucheo", abucheoSound);
		AudioManager.AddMusica(gameMusic);
		AudioManager.PlayMusica();

		GameObject geBallPosition = GameObject.Find("GECenterInstantiateBall");
		ball = (Instantiate(geBall, geBallPosition.transform.position, Quaternion.identity) as GameObject).GetComponent<BallControllerLengua2b>();
		ball.levelAnswersControllerLengua2b = this;

		// The keeper walks along the goal line; a harder game makes it quicker.
		Vector3 left = GameObject.Find("Left").transform.position;
		Vector3 right = GameObject.Find("Right").transform.position;
		geInstantiatedGoalKeeper = Instantiate(geGoalKeeper, new Vector3(left.x, left.y, left.z), Quaternion.identity) as GameObject;
		LeanTween.moveX(geInstantiatedGoalKeeper, right.x, 3f - 2f * getActualDifficulty()).setLoopPingPong();

		KeyListener.StartKeyListener();

		move = Random.Range(0, actualJugadaRespuestas.Count);
		StartCoroutine(WaitForStartGame(0.5f));
	}

	IEnumerator WaitForStartGame(float sec)
	{
		yield return new WaitForSeconds(sec);
		startGame = true;
		ContinueGameTime();
		SetQuestion();
	}

	public override void Update()
	{
		if (!waitToFinish)
			base.Update();

		// The ball reaches the goal once it has shrunk to goal depth, as the posts reckon it; the
		// answer it is over then counts, once per shot.
		if (ball == null || ball.goalPost || ball.transform.localScale.x >= 0.151f)
			return;
		foreach (GameObject geAnswerAux in geAnswers)
		{
			if (geAnswerAux.GetComponent<Collider2D>().bounds.Contains(new Vector3(ball.transform.position.x, ball.transform.position.y, geAnswerAux.transform.position.z)))
			{
				ball.goalPost = true;
				OnClickButton(geAnswerAux, geAnswers.IndexOf(geAnswerAux));
				return;
			}
		}
	}

	void OnPress(Vector3 position)
	{
		ball.OnMouseDownCustom(position);
	}

	void OnMove(Vector3 position)
	{
		ball.OnMouseDragCustom(position);
	}

	void OnRelease(Vector3 position)
	{
		ball.OnMouseUpCustom(position);
	}

	void SetQuestion()
	{
		JugadaRespuestasGeneral jugada = actualJugadaRespuestas[move];
		menuGames.menuGamesPanelGame.SetTextQuestion(jugada.pregunta);

		// The answers are spread evenly between the posts, in a random order.
		Vector3 left = GameObject.Find("Left").transform.position;
		Vector3 right = GameObject.Find("Right").transform.position;
		int[] place = UtilsCustom.getInstance().GetUniqueRandomInt(jugada.respuestas.Count, 0, jugada.respuestas.Count);
		for (int i = 0; i < jugada.respuestas.Count; i++)
		{
			Vector3 position = Vector3.Lerp(left, right, (place[i] + 1f) / (jugada.respuestas.Count + 1f));
			GameObject geAnswerAux = Instantiate(geAnswer, position, Quaternion.identity) as GameObject;
			geAnswerAux.name = "Answer" + i;
			geAnswerAux.GetComponentInChildren<TextMesh>().text = jugada.respuestas[i].ToString();
			geAnswers.Add(geAnswerAux);
		}
	}

	void ClearAnswers()
	{
		foreach (GameObject geAnswerAux in geAnswers)
			Destroy(geAnswerAux);
		geAnswers.Clear();
	}

	/// <summary>
	/// A saved ball comes here with answer -2, which is never right.
	/// </summary>
	public void OnClickButton(GameObject GEButton, int answerindex)
	{
		if (waitToFinish || !startGame)
			return;
		if (answerindex == actualJugadaRespuestas[move].indicerespuestacorrecta[0])
			RightPosition(GEButton);
		else
			FailExercise(GEButton);
	}

	public override void RightPosition(GameObject GEButton = null)
	{
		AudioManager.PlayFX("Hit");
		Instantiate(hitParticle, GEButton.transform.position, Quaternion.identity);
		base.RightPosition(GEButton);
		NextExercise(true);
		PauseGameTime(level5Bonus);
		StartCoroutine(WaitForStartContinueExercise(1.5f));
	}

	public override void FailExercise(GameObject GEButton)
	{
		AudioManager.PlayFX("Fail");
		Instantiate(failParticle, GEButton.transform.position, Quaternion.identity);
		if (GEInstantiateHeartController != null)
			GEInstantiateHeartController.GetComponent<HeartsController>().RemoveLive();
		base.FailExercise(GEButton);
		NextExercise(false);
		PauseGameTime(level5Bonus);
		StartCoroutine(WaitForStartContinueExercise(1.5f));
	}

	public override void NextExerciseBonus5Level(bool timeout, bool excersiceRight)
	{
		base.NextExerciseBonus5Level(timeout, excersiceRight);
		if (timeout)
		{
			PauseGameTime(false);
			NextExercise(false);
			Vibrate();
			StartCoroutine(WaitForStartContinueExercise(0.5f));
		}
		GEInstantiateProgressBarTimerGame.GetComponent<ProgressBarTimerGameController>().ResetProgressTime();
	}

	IEnumerator WaitForStartContinueExercise(float sec)
	{
		yield return new WaitForSeconds(sec);
		// Once the exercises are used up the base controller ends the game; else the next question.
		if (!level5Bonus && exerciseNow == exercise)
		{
			startGame = true;
			yield break;
		}
		ClearAnswers();
		ContinueGameTime();
		// A played question is not asked again while others remain.
		if (actualJugadaRespuestas.Count > 1)
			actualJugadaRespuestas.RemoveAt(move);
		move = Random.Range(0, actualJugadaRespuestas.Count);
		SetQuestion();
	}

	public override void ExitGame()
	{
		AudioManager.Destroy();
		ClearAnswers();
		Destroy(ball.gameObject);
		Destroy(geInstantiatedGoalKeeper);
		Destroy(GEInstantiateProgressBarTimerGame);
		Destroy(GEInstantiateHeartController);
		base.ExitGame();
	}

	public override string getPlayDescription()
	{
		return actualJugadaRespuestas[move].ToString();
	}
}
