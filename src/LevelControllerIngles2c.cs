/*
 * Runs one level of an answer-picking game in Unity: each move shows a question, places its
 * answers as rocks on free slots, and spawns ants that move at a speed set by the difficulty.
 * Start chooses the pool of moves by level, builds the scene and, after a short delay, shows the
 * first move. A click on a rock goes through OnClickButton, which hands it to RightPosition or
 * FailExercise. Both end in NextLevelGame or in a wait, and the chain of coroutines
 * WaitForStartContinueExercise, WaitForNextMoving and NextMoving then loads the next move. The
 * index move into actualJugadaRespuestas and the used flags of the slot lists are shared by all
 * these steps.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LevelControllerIngles2c : LevelController
{
	/// <summary>
	/// Only keys 0 and 1 are filled. Lookups use tipo - 1, so only moves of tipo 1 and 2 get a
	/// prefix line.
	/// </summary>
	private Dictionary<int, string> innerQuestions;

	AudiosInglesResourcesController englishController;

	// REFERENCIAS

	[Header("PROGRESSBAR")]
	public GameObject progressBarTimerGame;
	private GameObject GEInstantiateProgressBarTimerGame;

	// AUDIOS
	[Header("AUDIOS")]
	public AudioManager audioManager;
	public AudioClip hitSound;
	public AudioClip failSound;
	public AudioClip gameMusic;
	public AudioClip tbmSound;
	public AudioClip antSound;
	public AudioClip rockSound;

	// EFECTOS JUEGO
	[Header("EFFECTS GAME")]
	public GameObject GEEffectRightAnswer;
	public GameObject GEEffectFailAnswer;

	// LIVES
	[Header("LIVES")]
	public GameObject GEHeartController;
	private GameObject GEInstantiateHeartController;

	// ESPECIFICOS DEL JUEGO
	[Header("SPECIFIC GAME")]
	public Boolean blockButton = false;

	public GameObject GELevel; // nivel a instantiar
	private GameObject GEInstantiateLevel; // nivel instantiado

	public GameObject GEStarBonus;

	private float distance;

	private Instantiator instantiator;

	private UtilsCustom utils;

	// JUGADAS
	[Header("JUGADAS")]
	private List<JugadaRespuestasGeneral> actualJugadaRespuestas = new List<JugadaRespuestasGeneral>();

	// ROCK
	private List<PositionDataIngles2c> rockPositionList;

	public GameObject geRockRandomPosition;
	private List<GameObject> rockGeneratePositions;

	// ANTS
	private List<PositionDataIngles2c> antPositionList;

	public GameObject geAntRandomPosition;
	private List<GameObject> antGeneratePositions;

	// PREFABS Ingles2cd
	public GameObject[] rockTemplate;

	public GameObject geBackgroundsList;
	private GameObject geBackgrounds;

	private List<GameObject> geInstantiatedAntsList;
	private List<GameObject> geInstantiatedRocksList;

	public GameObject geAnts;

	private GameObject geScreenLimits;

	public GameObject geTBM;

	public GameObject geBaseArrow;

	public GameObject geBackgroundPararallax;

	private GameObject geInstatiatorRocks;
	private GameObject geInstatiatorAnts;
	private GameObject geInstatiatorTBM;
	private GameObject geInstantiateBackground;

	private int numAnswers = 0;

	/// <summary>
	/// Starts at 0 and drops by 10 on each NextLevelGame call, so the backgrounds slide to local X
	/// -10, then -20, and so on.
	/// </summary>
	private float traslateBackgroundDistance;

	/// <summary>
	/// Reset in InitGame. In level 5 it grows by 1 on each CreateAnts call, so each new batch of
	/// ants is larger.
	/// </summary>
	private int lvl5BaseAntCount = 0;

	/// <summary>
	/// Marks every slot in the list free, so later draws can pick any slot again.
	/// </summary>
	void ResetStatePositions(List<PositionDataIngles2c> list)
	{
		for (int i = 0; i < list.Count; i++)
			list[i].setState(false);
	}

	/// <summary>
	/// Builds one slot per child of each anchor object, taking the child's world position at this
	/// moment, with every slot free.
	/// </summary>
	void InitStatePositions()
	{
		rockPositionList = new List<PositionDataIngles2c>();
		rockGeneratePositions = utils.GetGameObjectChilds(geRockRandomPosition);

		for (int i = 0; i < rockGeneratePositions.Count; i++)
		{
			var p = new PositionDataIngles2c(false, rockGeneratePositions[i].transform.position);
			rockPositionList.Add(p);
		}

		antPositionList = new List<PositionDataIngles2c>();
		antGeneratePositions = utils.GetGameObjectChilds(geAntRandomPosition);

		for (int i = 0; i < antGeneratePositions.Count; i++)
		{
			var p = new PositionDataIngles2c(false, antGeneratePositions[i].transform.position);
			antPositionList.Add(p);
		}
	}

	/// <summary>
	/// Needs utils, instantiator and GEInstantiateLevel, which Start sets before it calls this.
	/// </summary>
	void InitGame()
	{
		InitStatePositions();

		//Instantiate Background
		geBackgrounds = instantiator.InstantiateObjectAsChildren(geBackgroundsList, GEInstantiateLevel);
		GameObject limitTop = geBackgrounds.transform.FindChild("ColiderLimitTop").gameObject;
		// When ads are shown, the top collider moves to GetHeightScreen() on Y.
		if(SystemConfig.getInstance().ShowAds())
			limitTop.transform.position = new Vector3(limitTop.transform.position.x, GetHeightScreen(), limitTop.transform.position.z);
	

		// The boring object starts just left of the view at viewport X -0.05 and slides in to 0.05
		// over 0.75 s, after a 0.5 s delay.
		geInstatiatorTBM = instantiator.InstantiateObjectAsChildrenAtPosition(geTBM, GEInstantiateLevel, UtilsCustom.getInstance().ScreenPositionVP(-0.05f, 0.5f, "fondo_level"));
		LeanTween.moveX(geInstatiatorTBM, UtilsCustom.getInstance().ScreenPositionVP(0.05f, 0.5f, "fondo_level").x, 0.75f).setDelay(0.5f);

		geScreenLimits = utils.CalculateScreenLimits(1.1f, -0.5f, 0.2f, -0.2f);
		// The generated top limit is turned off because the background's own top collider takes
		// its place at 146.
		geScreenLimits.transform.FindChild("limitTop").gameObject.SetActive(false);

		geScreenLimits.transform.FindChild("limitRight").gameObject.GetComponent<Rigidbody2D>().collisionDetectionMode = CollisionDetectionMode2D.Continuous;

		limitTop.transform.parent = geScreenLimits.transform;

		geScreenLimits.transform.parent = GEInstantiateLevel.transform;

		// initEmptyObjects
		geInstatiatorRocks = instantiator.InstantiateEmptyObject();
		geInstatiatorRocks.name = "GEInstantiatedRocks";
		geInstatiatorRocks.transform.parent = GEInstantiateLevel.transform;
		geInstantiatedRocksList = new List<GameObject>();

		geInstantiatedAntsList = new List<GameObject>();
		geInstatiatorAnts = instantiator.InstantiateEmptyObject();
		geInstatiatorAnts.name = "GEInstatiatorAnts";
		geInstatiatorAnts.transform.parent = GEInstantiateLevel.transform;
		lvl5BaseAntCount = 0;

		// The list was just created, so this check always passes here and the first batch of ants
		// is always spawned.
		if (geInstantiatedAntsList.Count == 0)
			CreateAnts();
	}

	private void CreateAnts()
	{
		// For example, level 2 with difficulty 0.5 gives 3 + 2 = 5 ants. On level 5, the first
		// call with difficulty 0.5 gives 1 + 1 = 2.
		int a = 3 + (int)(2 * level * difficulty );
		if(level == 5 ) {
			lvl5BaseAntCount = lvl5BaseAntCount + 1;
			a = lvl5BaseAntCount + (int)( 2 * difficulty);
		}
		for (int i = 0; i < a; i++)
		{
			// Once the batch is as large as the slot list, every slot is taken, so all are freed
			// and later ants can reuse slots.
			if(i == antPositionList.Count)
				ResetStatePositions(antPositionList);
			CreateAnt();
		}
		// Slots only keep ants apart within one batch, so they are all freed afterwards.
		ResetStatePositions(antPositionList);
	}

	private void CreateAnt()
	{
		PositionDataIngles2c pdata;
		int loop = 0;

		do
		{
			// Range with ints excludes its upper bound, so only indexes 0 to 12 are drawn and the
			// list must hold at least 13 slots.
			pdata = antPositionList[UnityEngine.Random.Range(0, 13)];
			loop++;
			// After as many draws as there are slots, all slots are freed. The last drawn slot
			// then reads as free, so the loop ends.
			if(loop == antPositionList.Count)
				ResetStatePositions(antPositionList);
		}
		while(pdata.getState());
		pdata.setState(true);
		GameObject ant = instantiator.InstantiateObjectAsChildrenAtPosition(geAnts, geInstatiatorAnts, pdata.getPosition());

		ant.GetComponent<AntControllerIngles2c>().SetVelocity(40 + difficulty*100);

		geInstantiatedAntsList.Add(ant);
	}

	private void CreateRock(Answer answer)
	{
		PositionDataIngles2c pdata;

		int loop = 100;
		do
		{
			// Only the first six slots are drawn. After 100 draws that hit only used slots, the
			// last one is taken even though it is in use.
			pdata = rockPositionList[UnityEngine.Random.Range(0, 6)];
			loop--;
		}
		while(pdata.getState() && loop > 0);

		pdata.setState(true);
		// Picks one of the first two rock templates at random.
		GameObject rock = instantiator.InstantiateObjectAsChildrenAtPosition(rockTemplate[UnityEngine.Random.Range(0, 2)], geInstatiatorRocks, pdata.getPosition());

		RockControllerIngles2c rockController = rock.GetComponent<RockControllerIngles2c>();

		if (rockController != null)
		{
			rockController.SetAnswer(answer);
		}

		geInstantiatedRocksList.Add(rock);
	}

	/// <summary>
	/// Each surviving ant runs its escape, then the list is cleared, so the next
	/// WaitForStartContinueExercise sees no ants and spawns a new batch.
	/// </summary>
	private void EscapeAnts()
	{
		if (geInstantiatedAntsList != null)
		{
			foreach (var item in geInstantiatedAntsList)
			{
				if (item != null)
				{
					AntControllerIngles2c ant = item.GetComponent<AntControllerIngles2c>();
					ant.EscapeAnt();
				}
			}

			geInstantiatedAntsList.Clear();
		}
	}

	private void EscapeRocks()
	{
		if (geInstantiatedRocksList != null)
		{
			foreach (var item in geInstantiatedRocksList)
			{
				if (item != null)
				{
					RockControllerIngles2c rock = item.GetComponent<RockControllerIngles2c>();
					rock.EscapeRock();
				}
			}

			geInstantiatedRocksList.Clear();
		}
	}

	/// <summary>
	/// instantiator and utils must be set before base.Start and InitGame use them. Levels 1 to 4
	/// each take one move set, and level 5 combines all four.
	/// </summary>
	public override void Start()
	{
		instantiator = Instantiator.getInstance();
		utils = UtilsCustom.getInstance();

		base.Start();

		StartOrthographicCamera(utils.GetBackgroundGame("fondo_level"), true);

		if (level == 1)
			actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[] { 1 }, loadCustomQuestion, false);

		if (level == 2)
			actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[] { 2 }, loadCustomQuestion, false);

		if (level == 3)
			actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[] { 3 }, loadCustomQuestion, false);

		if (level == 4)
			actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[] { 4 }, loadCustomQuestion, false);

		if (level == 5)
			actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[] { 1, 2, 3, 4 }, loadCustomQuestion, false);

		GEInstantiateLevel = instantiator.InstantiateObject(GELevel);

		//INIT BARRA DE TIEMPO
		GEInstantiateProgressBarTimerGame = Instantiate(progressBarTimerGame);
		GEInstantiateProgressBarTimerGame.GetComponent<ProgressBarTimerGameController>().Level = this.gameObject;

		//INIT CORAZONES
		if (!level5Bonus)
		{
			GEInstantiateHeartController = Instantiate(GEHeartController);
			GEInstantiateHeartController.transform.parent = this.gameObject.transform;
			GEInstantiateHeartController.GetComponent<HeartsController>().levelcontroller = this;
		}

		InitGame();
		LoadSounds();
		InitInnerQuestions();
		KeyListener.StartKeyListener();
		move = UnityEngine.Random.Range(0, actualJugadaRespuestas.Count);

		englishController = Camera.main.gameObject.GetComponent<AudiosInglesResourcesController>();

		StartCoroutine(WaitForStartSecuencialSpeak(0.5f));
	}

	/// <summary>
	/// After the delay, the first move's rocks are created and its question is shown. In the bonus,
	/// game time is also resumed.
	/// </summary>
	IEnumerator WaitForStartSecuencialSpeak(float sec) {
		yield return new WaitForSeconds(sec);
		startGame = true;
		SetAnswers(actualJugadaRespuestas[move]);
		SetQuestion(GetInnerQuestion(actualJugadaRespuestas[move].tipo - 1) + actualJugadaRespuestas[move].pregunta);
		if (level5Bonus)
		{
			startGame = true;
			ContinueGameTime();
		}
	}

	public override void Update()
	{
		// While waitToFinish is set, the base per-frame logic is skipped.
		if (!waitToFinish)
			base.Update();
	}

	void SetQuestion(string pregunta)
	{
		menuGames.menuGamesPanelGame.SetTextQuestion(pregunta);
		// Plays the question's audio id. Negative ids are skipped.
		PlayEnglishAudios(new int[]{actualJugadaRespuestas[move].preguntaaudio});
	}

	/// <summary>
	/// Creates one rock per answer. Its index is its position in respuestas, which OnClickButton
	/// checks against indicerespuestacorrecta.
	/// </summary>
	void SetAnswers(JugadaRespuestasGeneral ListRespuestasAux)
	{
		for (int i = 0; i < ListRespuestasAux.respuestas.Count; i++)
		{
			Answer answer = new Answer();
			
			answer.setAnswer("" + ListRespuestasAux.respuestas[i].ToString());
			answer.setAnswerIndex(i);
			
			CreateRock(answer);
		}
		
		
		// Clicks are accepted again only once a move's rocks exist.
		blockButton = false;
	}

	void NextMoving() {
		//Se remueve la jugada anterior
		actualJugadaRespuestas.RemoveAt(move);

		// Play goes on while hearts remain, or on level 5 while the player is not dead. Otherwise
		// the ants are sent away.
		if ((GEInstantiateHeartController != null && GEInstantiateHeartController.GetComponent<HeartsController>().actualLives > 0) || (level == 5 && !die))
		{
			//Se obtiene la nueva jugada
			move = UnityEngine.Random.Range(0, actualJugadaRespuestas.Count);


			SetAnswers(actualJugadaRespuestas[move]);
			SetQuestion(GetInnerQuestion(actualJugadaRespuestas[move].tipo - 1) + actualJugadaRespuestas[move].pregunta);
		}
		else
		{
			EscapeAnts();
			startGame = true;
		}
	}

	public void OnClickButton(GameObject GEButton, int answerindex)
	{
		// blockButton makes sure each move takes only one click until SetAnswers clears it.
		if (!blockButton)
		{
			blockButton = true;
			// Rock slots are freed at once, so the next move's rocks can use any slot.
			ResetStatePositions(rockPositionList);
			this.audioManager.PlayFX("rock");
			if (actualJugadaRespuestas[move].indicerespuestacorrecta.Contains(answerindex))
			{
				RightPosition(GEButton);
				// Plays only the audio id stored for the chosen answer.
				PlayEnglishAudios(actualJugadaRespuestas[move].respuestasaudios[answerindex]);
			}
			else
				FailExercise(GEButton);
		}
	}

	public override void RightPosition(GameObject GEButton = null)
	{
		audioManager.PlayFX("Hit");		
		menuGames.menuGamesPanelGame.SetTextQuestion("<color=lime>"+ LTController.getInstance().getText("ingles2c_correct") +"</color>");

		blockButton = true;

		// The effect is placed before the clicked rock is destroyed, while its position is still
		// valid.
		Instantiate(GEEffectRightAnswer, GEButton.transform.position, Quaternion.identity);

		numAnswers++;

		base.RightPosition(GEButton);
		// The clicked rock is taken out of the list so that EscapeRocks skips the destroyed
		// object. The other rocks then escape.
		if (GEButton != null)
			geInstantiatedRocksList.Remove(GEButton);

		if (instantiator != null && GEButton != null)
			instantiator.DestroyGameObject(GEButton, 0);

		EscapeRocks();

		numAnswers = 0;

		NextLevelGame();
	}

	/// <summary>
	/// Sends the ants away, scrolls the backgrounds and moves the boring object out and back in.
	/// Dragging stays off until WaitForNextMoving turns it on again.
	/// </summary>
	public void NextLevelGame()
	{
		bool hits = false;

		// Only level 5 passes true to PauseGameTime.
		if (level == 5)
			hits = true;

		PauseGameTime(hits);
		EscapeAnts();
		NextExercise(true);
		traslateBackgroundDistance = traslateBackgroundDistance - 10;
		LeanTween.moveLocalX(geBackgrounds, traslateBackgroundDistance, 2f).setDelay(0.5f);
		
		// Leaves to viewport X -0.2 over 2 s after a 0.5 s delay, then EnterTBM brings it back.
		LeanTween.moveX(geInstatiatorTBM, UtilsCustom.getInstance().ScreenPositionVP(-0.2f, 0.5f, "fondo_level").x, 2f).setDelay(0.5f).setOnComplete(EnterTBM);
		LeanTween.rotateZ(geInstatiatorTBM, 0, 0.5f);
		// A negative Y scale means the object is mirrored, so it is flipped back along with the
		// rotation reset.
		if (geInstatiatorTBM.transform.localScale.y < 0)
			geInstatiatorTBM.GetComponent<DragableIngles2c>().Flip();

		DragableIngles2c GETBMDragable = geInstatiatorTBM.GetComponent<DragableIngles2c>();

		GETBMDragable.enabled = false;
		// The 2.5 s wait matches the 0.5 s delay plus the 2 s tween.
		StartCoroutine(WaitForStartContinueExercise(2.5f));
	}

	/// <summary>
	/// Resets the drag state and slides back to the starting viewport X 0.05 over 0.5 s.
	/// </summary>
	private void EnterTBM()
	{
		geInstatiatorTBM.GetComponent<DragableIngles2c>().Reset();
		LeanTween.moveX(geInstatiatorTBM, UtilsCustom.getInstance().ScreenPositionVP(0.05f, 0.5f, "fondo_level").x, 0.5f);
	}

	public override void FailExercise(GameObject GEButton)
	{
		menuGames.menuGamesPanelGame.SetTextQuestion("<color=red>"+ LTController.getInstance().getText("ingles2c_incorrect") +"</color>");

		EscapeRocks();
		numAnswers = 0;

		Instantiate(GEEffectFailAnswer, GEButton.transform.position, Quaternion.identity);

		// Level 5 never removes a heart.
		if(level != 5)
			GEInstantiateHeartController.GetComponent<HeartsController>().RemoveLive();

		audioManager.PlayFX("Fail");

		base.FailExercise(GEButton);
		PauseGameTime(false);

		// If die is set after base.FailExercise, the game stops. The wait still reaches
		// NextMoving, whose else branch sends the ants away.
		if (die)
		{
			startGame = false;
			DragableIngles2c GETBMDragable = geInstatiatorTBM.GetComponent<DragableIngles2c>();

			GETBMDragable.enabled = false;
			StartCoroutine(WaitForStartContinueExercise(2f));
		}
		else
			NextLevelGame();
	}

	/// <summary>
	/// A timeout counts as a failed exercise: the player gets a vibration, the rocks escape and
	/// play resumes after 0.5 s. The timer bar is reset and paused in every case.
	/// </summary>
	public override void NextExerciseBonus5Level(bool timeout, bool excersiceRight)
	{
		base.NextExerciseBonus5Level(timeout, excersiceRight);

		if (timeout)
		{
			PauseGameTime(false);
			base.NextExercise(false);
			Vibrate();

			EscapeRocks();
			numAnswers = 0;

			StartCoroutine(WaitForStartContinueExercise(0.5f));
		}

		GEInstantiateProgressBarTimerGame.GetComponent<ProgressBarTimerGameController>().ResetProgressTime();
		PauseGameTime(false);
	}

	/// <summary>
	/// Spawns a new batch if every ant is gone, otherwise adds one more ant on level 5. Outside the
	/// bonus, when exerciseNow equals exercise and the player is alive, it only sets startGame. In
	/// every other case it schedules the next move.
	/// </summary>
	IEnumerator WaitForStartContinueExercise(float sec)
	{
		yield return new WaitForSeconds(sec);

		if (geInstantiatedAntsList.Count == 0)
			CreateAnts();
		else if(level == 5 )
			CreateAnt();

		if (!level5Bonus && exerciseNow == exercise && !die)
			startGame = true;
		else
			StartCoroutine(WaitForNextMoving(0.5f));
	}

	/// <summary>
	/// Resumes time, loads the next move, lets the boring object be dragged again and turns its
	/// loop sound off.
	/// </summary>
	IEnumerator WaitForNextMoving(float sec)
	{
		yield return new WaitForSeconds(sec);
		ContinueGameTime();
		NextMoving();
		DragableIngles2c GETBMDragable = geInstatiatorTBM.GetComponent<DragableIngles2c>();
		GETBMDragable.enabled = true;
		GETBMDragable.audioManager.SetToggle("tbm", false);
	}

	/// <summary>
	/// Destroys the objects this level created before base.ExitGame runs.
	/// </summary>
	public override void ExitGame()
	{
		audioManager.Destroy();
		Destroy(GEInstantiateProgressBarTimerGame);

		Destroy(GEInstantiateHeartController);

		StartOrthographicCamera(utils.GetBackgroundGame("fondo_level"), true);

		Destroy(geScreenLimits.gameObject);
		instantiator.DestroyAllGameObjects();

		base.ExitGame();
	}

	/// <returns>The play description.</returns>
	public override string getPlayDescription()
	{
		return actualJugadaRespuestas[move].ToString();
	}

	private void LoadSounds()
	{
		// Replaces any Inspector value with the scene's _AudioManager. The names registered here
		// are the ones used by PlayFX and SetToggle.
		audioManager = GameObject.Find("_AudioManager").GetComponent<AudioManager>();
		audioManager.AddFX("Fail", failSound, 1f);
		audioManager.AddFX("Hit", hitSound, 1f);
		audioManager.AddFX("ant", antSound, 0.4f);
		audioManager.AddToggle("tbm", tbmSound, 0.05f);
		audioManager.AddFX("rock", rockSound, 1f);
		audioManager.AddMusica(gameMusic);
		audioManager.PlayMusica();
	}

	private void InitInnerQuestions()
	{
		innerQuestions = new Dictionary<int, string>();
		innerQuestions.Add(0, LTController.getInstance().getText("innerQuestion_ingles2c_0"));
		innerQuestions.Add(1, LTController.getInstance().getText("innerQuestion_ingles2c_1"));
	}

	/// <summary>
	/// A missing key gives an empty string, so the question is shown alone. For example, tipo 1
	/// uses key 0 and gets a colored line plus a line break.
	/// </summary>
	private string GetInnerQuestion(int key)
	{
		if (!innerQuestions.ContainsKey(key))
		{
			return string.Empty;
		}
		else
		{
			return UtilsCustom.getInstance().ChangeTextPartialColor(innerQuestions[key], "#09FF00") + "\n";
		}
	}

	/// <summary>
	/// Returns the total length of the current move's answer audios and starts playing them one
	/// after another.
	/// </summary>
	private float PlayEnglishAudios()
	{
		float delay = 0f;

		foreach (var itemid in actualJugadaRespuestas[move].respuestasaudios)
		{
			if(itemid < 0)
				continue;
			delay += englishController.LenghtAudio("" + itemid);
		}

		StartCoroutine(Play());
		return delay;
	}

	/// <summary>
	/// Waits for each clip's length, so the clips never overlap.
	/// </summary>
	IEnumerator Play()
	{
		foreach (var itemid in actualJugadaRespuestas[move].respuestasaudios)
		{
			if(itemid < 0)
				continue;
			englishController.startAudio("" + itemid);
			yield return new WaitForSeconds(englishController.LenghtAudio(""+itemid));
		}
	}

	/// <summary>
	/// For example, with ids {5, -1, 7} and lengths 1.2 s and 0.8 s, it returns 2.0 s and skips -1.
	/// </summary>
	private float PlayEnglishAudios(params int[] audios)
	{
		float delay = 0f;

		foreach (var itemid in audios)
		{
			if(itemid < 0)
				continue;
			delay += englishController.LenghtAudio("" + itemid);
		}

		StartCoroutine(Play(audios));
		return delay;
	}

	IEnumerator Play(params int[] audios)
	{
		foreach (var itemid in audios)
		{
			if(itemid < 0)
				continue;
			englishController.startAudio("" + itemid);
			yield return new WaitForSeconds(englishController.LenghtAudio(""+itemid));
		}
	}
}
