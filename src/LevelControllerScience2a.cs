/*
 * Runs one science quiz level: Start picks the level's pool of moves and builds the hearts, the
 * timer, the audio and the background, then half a second later shows a random move's question
 * with its answers shuffled in a row. A touch on an answer goes through OnTouch to RightPosition
 * or FailExercise. These pause the timer and advance the exercise count, and through
 * WaitForStartContinueExercise and WaitForNextMoving they drop the used move and show another.
 * SetObjects and OnTouch share the answered flag and listGEAnswers, so only one touch per move
 * counts. ExitGame undoes what Start set up.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine.UI;

public class LevelControllerScience2a : LevelController
{

	Dictionary<int, string> innerQuestions;
	Dictionary<int, int> innerCoins;
	[Header("GENERAL")]
	private List<JugadaRespuestasGeneral> actualJugadaRespuestas = new List<JugadaRespuestasGeneral>();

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
	public int exerciseTotalBonus = 3;
	private float secondsBeforeBonus;
	public bool bonusactive;

	[Header("SPECIFIC GAME")]
	public Sprite sprtBackGroundGame;
	public GameObject geAnswer;
	private List<GameObject> listGEAnswers = new List<GameObject>();
	/// <summary>
	/// Starts true, so touches are ignored until SetObjects lays out the first move.
	/// </summary>
	private bool answered = true;
	private Sprite backgroundold;
	private GameObject geBackGroundPause;

	public override void Start()
	{
		// Let the parent class do its thing first.
		base.Start();
		KeyListener.onLeftPressedWithGameObject += OnTouch;

		// Levels 1 to 4 each draw from their matching group, and level 5 mixes all four groups.
		if (level == 1)
		{
			actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[] { 1}, loadCustomQuestion, false);
		}
		if (level == 2)
		{
			actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[] { 2 }, loadCustomQuestion, false);
		}
		if (level == 3)
		{
			actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[] { 3 }, loadCustomQuestion, false);
		}
		if (level == 4)
		{
			actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[] { 4 }, loadCustomQuestion, false);
		}
		if (level == 5)
		{
			actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[] { 1, 2, 3, 4 }, loadCustomQuestion, false);
		}

		if (!level5Bonus)
		{
		    // Instanciamos el controlador de vidas
		    GEInstantiateHeartController = Instantiate(GEHeartController);
		    GEInstantiateHeartController.transform.parent = this.gameObject.transform;

			GEInstantiateHeartController.GetComponent<HeartsController>().levelcontroller = this;
		}

        // fondo_level stays in the scene but is hidden during play; SetObjects still uses it as
        // the frame for answer positions, and ExitGame shows it again.
        geBackGroundPause = GameObject.Find("fondo_level");
        geBackGroundPause.GetComponent<SpriteRenderer>().enabled = false;

        // Instanciamos el controlador del timer
        GEInstantiateProgressBarTimerGame = Instantiate(progressBarTimerGame);
		GEInstantiateProgressBarTimerGame.GetComponent<ProgressBarTimerGameController>().Level = this.gameObject;

		// Get the AudioManager component reference.
		AudioManager = GameObject.Find ("_AudioManager").GetComponent<AudioManager> ();

		// Add a bunch of FX to the AudioManager.
		AudioManager.AddFX ("Fail", failSound, 1f);
		AudioManager.AddFX ("Hit", hitSound, 1f);
		AudioManager.AddMusica(gameMusic);
		AudioManager.PlayMusica();

		//new back ground according to instructions
		GameObject GEBackGround = GameObject.Find("GELevelBackGround");
		GEBackGround.GetComponent<SpriteRenderer>().sprite = sprtBackGroundGame;

		StartOrthographicCamera(GEBackGround, true, new Vector3());

		// move indexes actualJugadaRespuestas and must be set before the delayed coroutine reads
		// it.
		move = UnityEngine.Random.Range(0, actualJugadaRespuestas.Count);
		InitInnerQuestions();
		StartCoroutine(WaitForStartSecuencialSpeak(0.5f));
	}

	IEnumerator WaitForStartSecuencialSpeak(float sec)
	{
		yield return new WaitForSeconds(sec);
		startGame = true;
		if (level5Bonus)
		{
			ContinueGameTime();
		}
		SetAnswers(actualJugadaRespuestas[move]);
		SetQuestion(GetInnerQuestion(actualJugadaRespuestas[move].tipo) + actualJugadaRespuestas[move].pregunta);
	}

	public override void Update()
	{
		// Be sure to let LevelController do its thing before we do things in here.
		if (!waitToFinish)
		{
			base.Update();
		}
	}
	
	private void SetQuestion(string pregunta)
	{
		menuGames.menuGamesPanelGame.SetTextQuestion(pregunta);
	}
	
	private void SetAnswers(JugadaRespuestasGeneral ListRespuestasAux)
	{
		// Each Answer keeps its position in the move as its index, so shuffling the display order
		// does not lose which one is correct.
		List<Answer> ListAnswerOrderOriginal = new List<Answer>();
		List<Answer> ListAnswerOrderRandom = new List<Answer>();
		
		for (int i=0; i<ListRespuestasAux.respuestas.Count; i++)
		{
			Answer answer = new Answer();
			answer.setAnswer(""+ListRespuestasAux.respuestas[i]);
			answer.setAnswerIndex(i);
			ListAnswerOrderOriginal.Add(answer);
		}
		
		// Each pass draws one of the answers still left, so every order is equally likely; with
		// three answers the picks come from Range(0, 3), then Range(0, 2), then the last one
		// remains.
		while(ListAnswerOrderOriginal.Count>0)
		{
			int value = UnityEngine.Random.Range(0, ListAnswerOrderOriginal.Count);
			ListAnswerOrderRandom.Add(ListAnswerOrderOriginal[value]);
			ListAnswerOrderOriginal.RemoveAt(value);
		}
		SetObjects(ListAnswerOrderRandom);
	}
	
	private void NextMoving()
	{
		// The finished move is removed so it is not asked again, and the new index is drawn from
		// the moves that remain.
		actualJugadaRespuestas.RemoveAt(move);
		move = UnityEngine.Random.Range(0, actualJugadaRespuestas.Count);

		SetAnswers(actualJugadaRespuestas[move]);
		SetQuestion(GetInnerQuestion(actualJugadaRespuestas[move].tipo) + actualJugadaRespuestas[move].pregunta);
		
		ContinueGameTime();
	}

	public override void RightPosition(GameObject GEButton = null)
	{
		AudioManager.PlayFX ("Hit");
		Instantiator.getInstance().InstantiateObjectAtPosition(GEEffectRightAnswer, GEButton.transform.position);
		base.RightPosition(GEButton);

		PauseGameTime(false);

		// With the timer paused and the count advanced, the 2.5 second wait lets the effect play;
		// when the level goes on, the next move appears 0.5 seconds later, 3 seconds after the
		// touch.
		NextExercise(true);

		StartCoroutine(WaitForStartContinueExercise(2.5f));
	}

	public override void NextExerciseBonus5Level(bool timeout, bool excersiceRight)
	{
		base.NextExerciseBonus5Level(timeout, excersiceRight);

		// Only a timeout counts as a failure here, with vibration, sound and a shorter 1 second
		// wait; the timer is reset and paused in either case.
		if (timeout)
		{
			Vibrate();
			AudioManager.PlayFX("Fail");
			
			NextExercise(true);
			
			StartCoroutine(WaitForStartContinueExercise(1.0f));
		}
		
		GEInstantiateProgressBarTimerGame.GetComponent<ProgressBarTimerGameController>().ResetProgressTime();
		
		PauseGameTime(false);
	}

	public override void FailExercise(GameObject GEButton)
	{
		AudioManager.PlayFX("Fail");
		Instantiator.getInstance().InstantiateObjectAtPosition(GEEffectFailAnswer, GEButton.transform.position);

        // The bonus mode builds no heart controller in Start, so no life is taken there.
        if (!level5Bonus)
        {
			GEInstantiateHeartController.GetComponent<HeartsController>().RemoveLive();
        }

		base.FailExercise(GEButton);

		PauseGameTime(false);

		NextExercise(true);

		StartCoroutine(WaitForStartContinueExercise(2.5f));
	}

	IEnumerator WaitForFinish(float sec)
	{
		yield return new WaitForSeconds(sec);
		finished = true;
	}

	IEnumerator WaitForStartContinueExercise(float sec)
	{
		yield return new WaitForSeconds(sec);

		// When a normal level has reached its last exercise, no new move is shown and only
		// startGame is set.
		if (!level5Bonus && exerciseNow == exercise)
		{
			startGame = true;
		}
		else
		{
			StartCoroutine(WaitForNextMoving(0.5f));
		}
	}

	IEnumerator WaitForNextMoving(float sec)
	{
		yield return new WaitForSeconds(sec);
		
		NextMoving();
	}

	// ExitGame stops the audio, shows the pause background again and destroys
	// the instantiated timer and heart controllers before leaving the level.
	public override void ExitGame()
	{
		// Pairs with the subscription in Start, so touches after leaving no longer reach this
		// controller.
		KeyListener.onLeftPressedWithGameObject -= OnTouch;
		AudioManager.Destroy ();
		geBackGroundPause.GetComponent<SpriteRenderer>().enabled = true;

		Destroy(GEInstantiateProgressBarTimerGame);
		Destroy(GEInstantiateHeartController);
		StopOrthographicCamera();
		Instantiator.getInstance().DestroyAllGameObjects();
		base.ExitGame();
	}

	public override string getPlayDescription()
	{
		// Describes the move now on screen, as picked by move.
		return actualJugadaRespuestas[move].ToString();
	}

	void InitInnerQuestions()
	{
		innerQuestions = new Dictionary<int, string>();
		// Only key 0 has an inner question, so any other tipo gets an empty prefix from
		// GetInnerQuestion.
		innerQuestions.Add(0, "Pregunta interna de  ejemplo  Science2a");
	}

	string GetInnerQuestion(int key)
	{
		if (!innerQuestions.ContainsKey(key))
			return string.Empty;
		
		// The found text is colored and followed by a newline, so the move's own question starts
		// on the next line.
		return UtilsCustom.getInstance().ChangeTextPartialColor(innerQuestions[key], "#09FF00", 0, -1) + "\n";
	}

	/// <summary>
	/// The answers of the last move are removed; the new ones are laid in a row in their shuffled
	/// order, each named by its index in the move.
	/// </summary>
	void SetObjects(List<Answer> answers)
	{
		foreach (GameObject geAnswerOld in listGEAnswers)
			Instantiator.getInstance().DestroyGameObject(geAnswerOld);
		listGEAnswers.Clear();
		answered = false;

		for (int i=0; i<answers.Count; i++)
		{
			// Answers are spaced evenly across the width at 35% height: with three answers the
			// viewport x values are 0.25, 0.5 and 0.75.
			GameObject geAnswerAux = Instantiator.getInstance().InstantiateObjectAtPosition(geAnswer, UtilsCustom.getInstance().ScreenPositionVP((i + 1f) / (answers.Count + 1f), 0.35f, "fondo_level"));
			// The name carries the answer's original index, which OnTouch compares with the move's
			// first correct index.
			geAnswerAux.name = "GEAnswer" + answers[i].getAnswerIndex();
			geAnswerAux.GetComponent<TextMesh>().text = answers[i].getAnswer();
			listGEAnswers.Add(geAnswerAux);
		}
	}

	// The first answer touched is the one that counts; the first right index is the right answer.
	void OnTouch(Vector3 pos, GameObject geTouched)
	{
		// Touches on nothing, touches after the move is answered, and touches on objects that are
		// not current answers are all ignored.
		if (geTouched==null || answered || !listGEAnswers.Contains(geTouched))
			return;
		// Set before scoring, so a second touch during the waits that follow does nothing until
		// SetObjects clears it.
		answered = true;
		if (geTouched.name == "GEAnswer" + actualJugadaRespuestas[move].indicerespuestacorrecta[0])
			RightPosition(geTouched);
		else
			FailExercise(geTouched);
	}

}
