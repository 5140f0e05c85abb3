using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Level controller of the frog game: the answers wait on the far bank, six hops up, and logs float
/// along the lanes between. The frog rides the logs; landing on an answer answers, landing in the
/// water or drifting off the screen sinks it and costs a life.
/// </summary>
public class LevelControllerLengua5b : LevelController
{
	[Header("PROGRESSBAR")]
	public GameObject progressBarTimerGame;
	private GameObject GEInstantiateProgressBarTimerGame;

	[Header("AUDIOS")]
	public AudioManager AudioManager;
	public AudioClip hitSound;
	public AudioClip failSound;
	public AudioClip jumpSound;
	public AudioClip splashSound;
	public AudioClip gameMusic;

	[Header("LIVES")]
	public GameObject GEHeartController;
	private GameObject GEInstantiateHeartController;

	[Header("EFFECTS GAME")]
	public GameObject hitParticle;
	public GameObject failParticle;

	[Header("SPECIFIC GAME")]
	public GameObject geAnswer;
	public GameObject gePlatform;
	// The log the frog rides, if any.
	public GameObject attachedPlatform;
	public float laneHeight = 0.75f;
	public int lanes = 6;
	public int platformsPerLane = 2;
	private FrogControllerLengua5b frog;
	private float bankY;
	private float distance;
	private List<GameObject> platforms = new List<GameObject>();
	private List<GameObject> answers = new List<GameObject>();
	private List<JugadaRespuestasGeneral> actualJugadaRespuestas = new List<JugadaRespuestasGeneral>();

	public override void Start()
	{
		base.Start();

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
		AudioManager.AddFX("Jump", jumpSound);
		AudioManager.AddFX("Splash", splashSound);
		AudioManager.AddMusica(gameMusic);
		AudioManager.PlayMusica();

		distance = (GameObject.Find("fondo_level").transform.position - Camera.main.transform.position).z;
		frog = FindObjectOfType<FrogControllerLengua5b>();
		bankY = frog.transform.position.y;

		// The lanes between the banks take turns to flow right and left.
		for (int lane = 1; lane < lanes; lane++)
		{
			for (int i = 0; i < platformsPerLane; i++)
			{
				float x = Camera.main.ViewportToWorldPoint(new Vector3((i + 0.5f) / platformsPerLane, 0f, distance)).x;
				GameObject platform = Instantiate(gePlatform, new Vector3(x, bankY + lane * laneHeight, frog.transform.position.z), Quaternion.identity) as GameObject;
				platform.name = "Platform" + lane + "_" + i;
				platforms.Add(platform);
			}
		}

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
		if (waitToFinish)
			return;
		base.Update();

		// A log leaving one side comes back on the other; a harder game flows faster.
		float left = Camera.main.ViewportToWorldPoint(new Vector3(-0.2f, 0f, distance)).x;
		float right = Camera.main.ViewportToWorldPoint(new Vector3(1.2f, 0f, distance)).x;
		foreach (GameObject platform in platforms)
		{
			int lane = Mathf.RoundToInt((platform.transform.position.y - bankY) / laneHeight);
			float direction = lane % 2 == 0 ? -1f : 1f;
			platform.transform.position += Vector3.right * direction * (1f + getActualDifficulty()) * Time.deltaTime;
			if (platform.transform.position.x > right)
				platform.transform.position += Vector3.right * (left - right);
			else if (platform.transform.position.x < left)
				platform.transform.position += Vector3.right * (right - left);
		}
	}

	void SetQuestion()
	{
		JugadaRespuestasGeneral jugada = actualJugadaRespuestas[move];
		menuGames.menuGamesPanelGame.SetTextQuestion(jugada.pregunta);
		// Each answer takes a random free place on the bank, so the right one is not always first.
		int[] place = UtilsCustom.getInstance().GetUniqueRandomInt(jugada.respuestas.Count, 0, jugada.respuestas.Count);
		for (int i = 0; i < jugada.respuestas.Count; i++)
		{
			float x = Camera.main.ViewportToWorldPoint(new Vector3((place[i] + 1f) / (jugada.respuestas.Count + 1f), 0f, distance)).x;
			GameObject answer = Instantiate(geAnswer, new Vector3(x, bankY + lanes * laneHeight, frog.transform.position.z), Quaternion.identity) as GameObject;
			answer.name = "Answer" + i;
			answer.GetComponent<AnswerControllerLengua5b>().text = jugada.respuestas[i].ToString();
			answer.GetComponent<AnswerControllerLengua5b>().isCorrect = jugada.indicerespuestacorrecta.Contains(i);
			answers.Add(answer);
		}
	}

	/// <summary>
	/// Where the frog landed: an answer, a log, its own bank, or the water.
	/// </summary>
	public void FrogMovedTo(GameObject sittingObject)
	{
		if (sittingObject != null && sittingObject.GetComponent<AnswerControllerLengua5b>() != null)
		{
			if (sittingObject.GetComponent<AnswerControllerLengua5b>().isCorrect)
				RightPosition(sittingObject);
			else
				FailExercise(sittingObject);
		}
		else if (sittingObject != null && platforms.Contains(sittingObject))
		{
			attachedPlatform = sittingObject;
			frog.transform.parent = sittingObject.transform;
		}
		else if (frog.transform.position.y > bankY + laneHeight * 0.5f)
		{
			KillFrog();
		}
	}

	/// <summary>
	/// The frog fell in the water or drifted off the screen: it sinks, costs a life and starts again.
	/// </summary>
	public void KillFrog()
	{
		AudioManager.PlayFX("Splash");
		ActivateButtons(false);
		frog.SinkFrog();
		if (GEInstantiateHeartController != null)
			GEInstantiateHeartController.GetComponent<HeartsController>().RemoveLive();
		base.FailExercise(frog.gameObject);
	}

	public void ActivateButtons(bool activate)
	{
		FindObjectOfType<ButtonsControllerLengua5b>().enabled = activate;
	}

	public override void RightPosition(GameObject answer = null)
	{
		AudioManager.PlayFX("Hit");
		Instantiate(hitParticle, answer.transform.position, Quaternion.identity);
		base.RightPosition(answer);
		NextExercise(true);
		EndTurn();
	}

	public override void FailExercise(GameObject answer)
	{
		AudioManager.PlayFX("Fail");
		Instantiate(failParticle, answer.transform.position, Quaternion.identity);
		if (GEInstantiateHeartController != null)
			GEInstantiateHeartController.GetComponent<HeartsController>().RemoveLive();
		base.FailExercise(answer);
		NextExercise(false);
		EndTurn();
	}

	public override void NextExerciseBonus5Level(bool timeout, bool excersiceRight)
	{
		base.NextExerciseBonus5Level(timeout, excersiceRight);
		if (timeout)
		{
			NextExercise(false);
			Vibrate();
			EndTurn();
		}
		GEInstantiateProgressBarTimerGame.GetComponent<ProgressBarTimerGameController>().ResetProgressTime();
	}

	/// <summary>
	/// The frog goes back to its bank and, while exercises remain, the next question comes.
	/// </summary>
	void EndTurn()
	{
		ActivateButtons(false);
		PauseGameTime(level5Bonus);
		StartCoroutine(WaitForNextMoving(1f));
	}

	IEnumerator WaitForNextMoving(float sec)
	{
		yield return new WaitForSeconds(sec);
		frog.SinkFrog();
		foreach (GameObject answer in answers)
			Destroy(answer);
		answers.Clear();
		if (!level5Bonus && exerciseNow == exercise)
		{
			startGame = true;
			yield break;
		}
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
		foreach (GameObject platform in platforms)
			Destroy(platform);
		foreach (GameObject answer in answers)
			Destroy(answer);
		Destroy(GEInstantiateProgressBarTimerGame);
		Destroy(GEInstantiateHeartController);
		base.ExitGame();
	}

	public override string getPlayDescription()
	{
		return actualJugadaRespuestas[move].ToString();
	}
}
