/*
 * Runs the space exercise: it loads the moves for the level, builds the ship with its jump and
 * shoot buttons, and after half a second sends a wave of answer bubbles in from beyond the right
 * edge while asteroids spawn at a fixed interval. The answered flag ties the parts together.
 * OnClickButton sets it on the first bubble hit. Update sends the same wave again while it is
 * clear and the wave object is gone. The timeout path checks it so an exercise ends only once.
 * Ending an exercise waits, bursts the remaining bubbles, then either stops on the last exercise
 * of a normal level or drops the move and asks another.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Level controller for the space game: a wave of answer bubbles crosses the screen from the right
/// with asteroids between waves, and the child flies the ship into the right bubble, shooting the
/// asteroids on the way. A wave that leaves the screen unanswered comes again.
/// </summary>
public class LevelControllerMatematicas6 : LevelController
{
	[Header("PROGRESSBAR")]
	public GameObject progressBarTimerGame;
	private GameObject GEInstantiateProgressBarTimerGame;

	[Header("AUDIOS")]
	public AudioManager audioManager;
	public AudioClip hitSound, failSound, explosionSound, explosionBurbujaSound, impactoMeteoritoSound, gameMusic;

	[Header("EFFECTS GAME")]
	public GameObject GEEffectRightAnswer;
	public GameObject ChispasGolpe;
	public GameObject ParticulasGolpe;

	[Header("LIVES")]
	public GameObject GEHeartController;
	private GameObject GEInstantiateHeartController;

	[Header("SHIP")]
	public GameObject geShip;
	public GameObject geShipInstantiated;
	public GameObject geJumpButton;
	public GameObject geShootButton;
	private GameObject geInstantiatedJumpButton;
	private GameObject geInstantiatedShootButton;
	/// <summary>
	/// Set while the jump button is held; Update pushes the ship every frame until any release
	/// clears it.
	/// </summary>
	private bool jumpPressed;

	[Header("SPACE")]
	// Spin of the asteroids.
	public float speed = 1f;
	public GameObject geBlockAnswers;
	public GameObject geBubble;
	public GameObject geAsteroid;
	public float timeAsteroids = 4f;
	// The waves and asteroids moving across the screen; each removes itself when destroyed.
	public List<GameObject> SpaceObject = new List<GameObject>();
	private GameObject geInstantiatedBlockAnswers;
	/// <summary>
	/// Starts true so Update builds no wave before the first question is set; SetAnswers clears it,
	/// and the first answer or a timeout sets it again.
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
		audioManager.AddFX("Explosion", explosionSound, 1f);
		audioManager.AddFX("ExplosionBurbuja", explosionBurbujaSound, 1f);
		audioManager.AddFX("ImpactoMeteorito", impactoMeteoritoSound, 1f);
		audioManager.AddMusica(gameMusic);
		audioManager.PlayMusica();

		geShipInstantiated = Instantiator.getInstance().InstantiateObjectAtPosition(geShip, UtilsCustom.getInstance().ScreenPositionVP(0.15f, 0.5f, "fondo_level"));
		geShipInstantiated.GetComponent<NaveControllerMatematicas6>().level = this;
		geInstantiatedJumpButton = Instantiator.getInstance().InstantiateObject(geJumpButton);
		geInstantiatedJumpButton.GetComponent<JumpControllerMatematicas6>().nave = geShipInstantiated;
		geInstantiatedShootButton = Instantiator.getInstance().InstantiateObject(geShootButton);
		geInstantiatedShootButton.GetComponent<ShootControllerMatematicas6>().nave = geShipInstantiated;

		// Index of the current move; NextMoving removes that entry before picking the next one.
		move = Random.Range(0, actualJugadaRespuestas.Count);

		StartCoroutine(WaitForStartSecuencialSpeak(0.5f));
	}

	/// <summary>
	/// Subscribed while enabled and removed in OnDisable, so a disabled level receives no input
	/// events.
	/// </summary>
	private void OnEnable() {
		KeyListener.onLeftPressedWithGameObject += OnPressButton;
		KeyListener.onLeftReleased += OnReleaseButton;
	}

	private void OnDisable() {
		KeyListener.onLeftPressedWithGameObject -= OnPressButton;
		KeyListener.onLeftReleased -= OnReleaseButton;
	}

	private void LoadQuestions()
	{
		// Level 5 draws from the moves of levels 1 to 4 together.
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
		// Asteroids start after one interval and then repeat; with timeAsteroids at 4 the first
		// comes 4 seconds after the first wave, then one every 4 seconds until ExitGame cancels
		// it.
		InvokeRepeating("SpawnAsteroid", timeAsteroids, timeAsteroids);
	}

	public override void Update()
	{
		if (!waitToFinish) {
			base.Update();
			// The jump button pushes for as long as it is held.
			if (jumpPressed) {
				geInstantiatedJumpButton.GetComponent<JumpControllerMatematicas6>().Jumping();
			}
			// The question is unanswered but the wave object is gone, so the same move is sent
			// again; Unity's null test is also true for a destroyed object.
			if (!answered && geInstantiatedBlockAnswers == null) {
				SetAnswers(actualJugadaRespuestas[move]);
			}
		}
	}

	private void OnPressButton(Vector3 position, GameObject touched)
	{
		// A press on nothing, or after the game has ended, is ignored.
		if (touched == null || waitToFinish) return;
		if (touched == geInstantiatedJumpButton) {
			jumpPressed = true;
		} else if (touched == geInstantiatedShootButton) {
			// Shooting fires once per press, while the jump acts for as long as it is held.
			geInstantiatedShootButton.GetComponent<ShootControllerMatematicas6>().Shooting();
		}
	}

	private void OnReleaseButton(Vector3 position)
	{
		if (jumpPressed) {
			jumpPressed = false;
			geInstantiatedJumpButton.GetComponent<JumpControllerMatematicas6>().SoltarBoton();
		}
		// Every release also lets go of the shoot button, whichever button was pressed.
		geInstantiatedShootButton.GetComponent<ShootControllerMatematicas6>().SoltarBoton();
	}

	private void SetQuestion(string pregunta)
	{
		menuGames.menuGamesPanelGame.SetTextQuestion(pregunta);
	}

	/// <summary>
	/// A wave enters at the right edge with one bubble per answer, shuffled and spread from 20% to
	/// 80% of the height.
	/// </summary>
	private void SetAnswers(JugadaRespuestasGeneral jugada)
	{
		answered = false;
		// The wave starts just past the right edge at mid-height, and every bubble shares its x.
		Vector3 start = UtilsCustom.getInstance().ScreenPositionVP(1.1f, 0.5f, "fondo_level");
		geInstantiatedBlockAnswers = Instantiator.getInstance().InstantiateObjectAtPosition(geBlockAnswers, start);
		int[] order = UtilsCustom.getInstance().GetUniqueRandomInt(jugada.respuestas.Count, 0, jugada.respuestas.Count);
		for (int i = 0; i < order.Length; i++) {
			// Heights are spread evenly: with 3 bubbles the fractions are 0, 0.5 and 1, giving
			// 20%, 50% and 80% of the height. A single bubble sits at 50%, which also keeps the
			// divisor from being zero.
			float y = UtilsCustom.getInstance().ScreenPositionVP(1.1f, Mathf.Lerp(0.2f, 0.8f, order.Length == 1 ? 0.5f : (float)i / (order.Length - 1)), "fondo_level").y;
			GameObject bubble = Instantiator.getInstance().InstantiateObjectAsChildrenAtPosition(geBubble, geInstantiatedBlockAnswers, new Vector3(start.x, y, 0));
			bubble.GetComponent<BubbleControllerMatematicas6>().value = jugada.respuestas[order[i]].ToString();
			// The bubble keeps the answer's original index, which OnClickButton compares with the
			// correct index.
			bubble.GetComponent<BubbleControllerMatematicas6>().index = order[i];
		}
		AddSpaceObject(geInstantiatedBlockAnswers);
	}

	private void SpawnAsteroid()
	{
		// No asteroid is spawned while startGame is false.
		if (!startGame) return;
		GameObject asteroid = Instantiator.getInstance().InstantiateObjectAtPosition(geAsteroid, UtilsCustom.getInstance().ScreenPositionVP(1.1f, Random.Range(0.15f, 0.85f), "fondo_level"));
		AddSpaceObject(asteroid);
	}

	/// <summary>
	/// Every piece of a new space object gets this level.
	/// </summary>
	private void AddSpaceObject(GameObject spaceObject)
	{
		// The search includes the object itself, so a lone asteroid is covered as well as the
		// bubbles inside a wave.
		foreach (SpeedControllerMatematicas6 piece in spaceObject.GetComponentsInChildren<SpeedControllerMatematicas6>()) piece.level = this;
		foreach (BubbleControllerMatematicas6 piece in spaceObject.GetComponentsInChildren<BubbleControllerMatematicas6>()) piece.level = this;
		foreach (AsteroidControllerMatematicas6 piece in spaceObject.GetComponentsInChildren<AsteroidControllerMatematicas6>()) piece.level = this;
		foreach (EnemyControllerMatematicas6 piece in spaceObject.GetComponentsInChildren<EnemyControllerMatematicas6>()) piece.level = this;
		SpaceObject.Add(spaceObject);
	}

	/// <summary>
	/// Called by the ship when it flies into a bubble; only the first bubble of a wave counts.
	/// </summary>
	public void OnClickButton(GameObject bubble, int answerindex)
	{
		if (answered) return;
		answered = true;
		// Only the first entry of indicerespuestacorrecta is checked.
		if (answerindex == actualJugadaRespuestas[move].indicerespuestacorrecta[0]) {
			RightPosition(bubble);
			NextExercise(true);
		} else {
			FailExercise(bubble);
			NextExercise(false);
		}
		// The feedback and NextExercise run first; the timer pauses and the wave is cleared one
		// second later.
		PauseGameTime(level5Bonus);
		StartCoroutine(WaitForStartContinueExercise(1f));
	}

	public override void RightPosition(GameObject GEButton = null)
	{
		audioManager.PlayFX("Hit");
		// The effect is placed at GEButton's position, so callers must pass an object despite the
		// null default.
		Instantiate(GEEffectRightAnswer, GEButton.transform.position, Quaternion.identity);
		base.RightPosition(GEButton);
	}

	/// <summary>
	/// A wrong bubble or an asteroid crashing into the ship: a fail and a life.
	/// </summary>
	public override void FailExercise(GameObject GEButton)
	{
		// Gives only the fail feedback and costs a life on normal levels; it does not end the
		// exercise by itself.
		audioManager.PlayFX("Fail");
		Vibrate();
		if (GEInstantiateHeartController != null) {
			GEInstantiateHeartController.GetComponent<HeartsController>().RemoveLive();
		}
		base.FailExercise(GEButton);
	}

	public override void NextExerciseBonus5Level(bool timeout, bool excersiceRight)
	{
		base.NextExerciseBonus5Level(timeout, excersiceRight);
		// The answered check keeps a timeout from counting an exercise that was already answered.
		if (timeout && !answered) {
			answered = true;
			PauseGameTime(false);
			NextExercise(false);
			Vibrate();
			audioManager.PlayFX("Fail");
			StartCoroutine(WaitForStartContinueExercise(0.5f));
		}
		// Runs on every call, timeout or not: the bar restarts and time pauses only on a bonus
		// level.
		GEInstantiateProgressBarTimerGame.GetComponent<ProgressBarTimerGameController>().ResetProgressTime();
		PauseGameTime(level5Bonus);
	}

	/// <summary>
	/// The bubbles left in the wave burst before the next question.
	/// </summary>
	private IEnumerator WaitForStartContinueExercise(float sec)
	{
		yield return new WaitForSeconds(sec);
		// The wave may already be gone, so the bubbles are only burst when it is present.
		if (geInstantiatedBlockAnswers != null) {
			foreach (BubbleControllerMatematicas6 bubble in geInstantiatedBlockAnswers.GetComponentsInChildren<BubbleControllerMatematicas6>()) {
				bubble.Die();
			}
			Instantiator.getInstance().DestroyGameObject(geInstantiatedBlockAnswers);
		}
		// On the last exercise of a normal level no new wave is set; startGame goes back to true
		// and the end is left to the base controller.
		if (!level5Bonus && exerciseNow == exercise) {
			startGame = true;
		} else {
			StartCoroutine(WaitForNextMoving(1f));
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
			// On the bonus level each exercise gets at least 20 seconds and a fresh bar.
			SetMinTimeExcersice(20f);
			GEInstantiateProgressBarTimerGame.GetComponent<ProgressBarTimerGameController>().ResetProgressTime();
		}
		// Each move is asked once; with 3 moves, the third removal empties the list and
		// LoadQuestions refills it before the next pick.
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
		// Asteroid spawning is stopped before the level's objects are destroyed.
		CancelInvoke("SpawnAsteroid");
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
