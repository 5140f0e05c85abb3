/*
 * Runs the duck game one question at a time. Start loads the questions, sets up the timer bar,
 * hearts and sounds, then shows the first question half a second later. SetQuestion lays out one
 * portal per answer and a new duck; once the duck swims, canTouch lets a single tap through
 * OnClick, which passes the tapped portal and whether it is right to the duck. RightPosition and
 * FailExercise both finish through EndTurn, which blocks taps, pauses time, shrinks the portals
 * and, after 1.5 s, either sets the next question or stops asking. The fields move, canTouch, duck
 * and portals carry the turn's state between these steps.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Level controller of the duck game: a line of ducks swims towards the waterfall while the
/// answers float above the river as whirl portals. Tapping a portal sends the ducks into it and
/// the answer is checked; ducks that reach the waterfall or hit an obstacle fail.
/// </summary>
public class LevelControllerLengua1c : LevelController
{
	[Header("PROGRESSBAR")]
	public GameObject progressBarTimerGame;
	private GameObject GEInstantiateProgressBarTimerGame;

	[Header("AUDIOS")]
	public AudioManager AudioManager;
	public AudioClip hitSound;
	public AudioClip failSound;
	public AudioClip gameMusic;
	public AudioClip woodHitSound;
	public AudioClip waterFallSound;
	public AudioClip spiralSound;
	public AudioClip duckSound;

	[Header("LIVES")]
	public GameObject GEHeartController;
	private GameObject GEInstantiateHeartController;

	[Header("EFFECTS GAME")]
	public GameObject hitParticle;
	public GameObject failParticle;
	public GameObject splashEffect;

	[Header("SPECIFIC GAME")]
	public GameObject geDuck;
	public GameObject gePortal;
	// Portals take taps only while the ducks swim.
	public bool canTouch;
	private DuckControllerLengua1c duck;
	private List<GameObject> portals = new List<GameObject>();
	private List<JugadaRespuestasGeneral> actualJugadaRespuestas = new List<JugadaRespuestasGeneral>();

	void OnEnable()
	{
		KeyListener.onLeftPressedWithGameObject += OnClick;
	}

	void OnDisable()
	{
		KeyListener.onLeftPressedWithGameObject -= OnClick;
	}

	public override void Start()
	{
		base.Start();

		// Level 5 draws from the question groups of levels 1 to 4; any other level draws only from
		// its own group.
		if (level == 5)
			actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[] { 1, 2, 3, 4 }, loadCustomQuestion);
		else
			actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[] { level }, loadCustomQuestion);

		GEInstantiateProgressBarTimerGame = Instantiate(progressBarTimerGame);
		GEInstantiateProgressBarTimerGame.GetComponent<ProgressBarTimerGameController>().Level = gameObject;

		// In the level 5 bonus there are no hearts, so the heart controller stays null and
		// FailExercise checks for that before removing a life.
		if (!level5Bonus)
		{
			GEInstantiateHeartController = Instantiate(GEHeartController);
			GEInstantiateHeartController.transform.parent = gameObject.transform;
			GEInstantiateHeartController.GetComponent<HeartsController>().levelcontroller = this;
		}

		AudioManager = GameObject.Find("_AudioManager").GetComponent<AudioManager>();
		AudioManager.AddFX("Hit", hitSound);
		AudioManager.AddFX("Fail", failSound);
		AudioManager.AddFX("WoodHit", woodHitSound);
		AudioManager.AddFX("WaterFall", waterFallSound);
		AudioManager.AddFX("Spiral", spiralSound);
		AudioManager.AddFX("Duck", duckSound, 0.3f);
		AudioManager.AddMusica(gameMusic);
		AudioManager.PlayMusica();

		KeyListener.StartKeyListener();

		// Random.Range with ints excludes the upper bound, so move is always a valid index into
		// actualJugadaRespuestas.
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
	}

	void SetQuestion()
	{
		JugadaRespuestasGeneral jugada = actualJugadaRespuestas[move];
		menuGames.menuGamesPanelGame.SetTextQuestion(jugada.pregunta);

		// The portals are spread over the river, above the ducks' way, the answers in a random order.
		int[] place = UtilsCustom.getInstance().GetUniqueRandomInt(jugada.respuestas.Count, 0, jugada.respuestas.Count);
		// place[i] gives answer i a distinct slot, and the slots sit evenly across the screen:
		// with 3 answers the portals stand at viewport x 0.25, 0.5 and 0.75.
		for (int i = 0; i < jugada.respuestas.Count; i++)
		{
			// Made through the Instantiator, which HidePortals and the ducks destroy them with.
			GameObject portal = Instantiator.getInstance().InstantiateObjectAtPosition(gePortal, UtilsCustom.getInstance().ScreenPositionVP((place[i] + 1f) / (jugada.respuestas.Count + 1f), 0.8f, "fondo_level"));
			portal.name = "Portal" + i;
			portal.GetComponent<AnswerControllerLengua1c>().answerID = i;
			portal.GetComponentInChildren<TextMesh>().text = jugada.respuestas[i].ToString();
			portals.Add(portal);
		}

		// Each question gets a fresh duck at the start marker; the field keeps only the latest
		// one.
		duck = Instantiator.getInstance().InstantiateObjectAtPosition(geDuck, GameObject.Find("MarkerStartDucksBot").transform.position).GetComponent<DuckControllerLengua1c>();
		StartCoroutine(WaitForStartDuck(0.1f));
	}

	IEnumerator WaitForStartDuck(float sec)
	{
		// The ducks build their parts in Start, so they set off a moment later.
		yield return new WaitForSeconds(sec);
		duck.StartMovement();
		canTouch = true;
	}

	void OnClick(Vector3 position, GameObject touched)
	{
		// A tap counts only while the ducks swim and only on an object carrying an answer; taps on
		// the water or on other objects are ignored.
		if (!canTouch || touched == null || touched.GetComponent<AnswerControllerLengua1c>() == null)
			return;
		// canTouch is cleared before the duck is sent, so a second tap cannot send it to another
		// portal.
		canTouch = false;
		// Only the first correct index is compared, so a question with several right answers
		// accepts just that one.
		duck.MoveDuckToSpiral(touched, touched.GetComponent<AnswerControllerLengua1c>().answerID == actualJugadaRespuestas[move].indicerespuestacorrecta[0]);
	}

	/// <summary>
	/// Called as each duck part reaches the portal; the head (true) whirls, the others quack.
	/// </summary>
	public void DuckSoundSpiral(object head)
	{
		// The argument is cast straight to bool, so anything other than a boxed bool throws here.
		AudioManager.PlayFX((bool)head ? "Spiral" : "Duck");
	}

	public IEnumerator InstantiateSplashEffect(float delay, GameObject target, Vector3 offset)
	{
		yield return new WaitForSeconds(delay);
		Instantiate(splashEffect, target.transform.position + offset, Quaternion.identity);
	}

	public void PauseGameT()
	{
		PauseGameTime(level5Bonus);
	}

	public void HidePortals()
	{
		foreach (GameObject portal in portals)
		{
			LeanTween.scale(portal, Vector3.zero, 0.5f).setEase(LeanTweenType.easeInBack);
			// The destroy waits the same 0.5 s as the shrink, so each portal vanishes only after
			// it has reached zero size.
			Instantiator.getInstance().DestroyGameObject(portal, 0.5f);
		}
		// The list is emptied at once, so the portals of the next question start from a clean
		// list.
		portals.Clear();
	}

	public override void RightPosition(GameObject word = null)
	{
		AudioManager.PlayFX("Hit");
		Instantiate(hitParticle, duck.transform.position, Quaternion.identity);
		base.RightPosition(word);
		NextExercise(true);
		EndTurn();
	}

	public override void FailExercise(GameObject word)
	{
		AudioManager.PlayFX("Fail");
		Instantiate(failParticle, duck.transform.position, Quaternion.identity);
		if (GEInstantiateHeartController != null)
			GEInstantiateHeartController.GetComponent<HeartsController>().RemoveLive();
		base.FailExercise(word);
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
			// On a timeout no portal will take the duck, so it is removed at once.
			Instantiator.getInstance().DestroyGameObject(duck.gameObject, 0);
			EndTurn();
		}
		GEInstantiateProgressBarTimerGame.GetComponent<ProgressBarTimerGameController>().ResetProgressTime();
	}

	void EndTurn()
	{
		canTouch = false;
		// In the bonus level the game time keeps running between questions.
		PauseGameTime(level5Bonus);
		HidePortals();
		StartCoroutine(WaitForNextMoving(1.5f));
	}

	IEnumerator WaitForNextMoving(float sec)
	{
		yield return new WaitForSeconds(sec);
		// Outside the bonus, once every exercise is played, no new question is set and the portals
		// stay hidden.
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
		HidePortals();
		// The duck exists only after the first question has been set.
		if (duck != null)
			Destroy(duck.gameObject);
		Destroy(GEInstantiateProgressBarTimerGame);
		Destroy(GEInstantiateHeartController);
		base.ExitGame();
	}

	public override string getPlayDescription()
	{
		return actualJugadaRespuestas[move].ToString();
	}
}
