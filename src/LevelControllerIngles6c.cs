/*
 * Runs one level of a balloon-and-meteorite English game. The level picks a random move from its
 * pool and, for type 1, blanks up to five words of the question. It then spawns one balloon per
 * answer, and OnClickButton checks each chosen answer index against the move's ordered correct
 * indices. Alongside this, meteorites are scheduled with Invoke from random start points to final
 * slots, and Update schedules replacements whenever a slot is freed. A right or wrong answer
 * clears the balloons, pauses the timer and, after a delay, either resumes the same move or
 * advances with NextMoving. Start must create GEInstantiateLevel and the sounds before InitGame,
 * because InitGame parents objects to it and begins the meteorite schedule.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelControllerIngles6c : LevelController
{
	[Header("PROGRESSBAR")]
	public GameObject progressBarTimerGame;
	private GameObject GEInstantiateProgressBarTimerGame;

    [Header("AUDIOS")]
    public AudioManager AudioManager;
	public AudioClip hitSound;
	public AudioClip failSound;
	public AudioClip gameMusic;
	[Space(1)]
	public AudioClip caidaMeteoro;
	public AudioClip disparoTanke;
	public AudioClip globoExplosion1;
	public AudioClip globoExplosion2;
	public AudioClip movimientoTanke;
	public AudioClip quebrandoMeteorito;
	public AudioClip roturaMeteorito;

	[Header("EFFECTS GAME")]
	public GameObject GEEffectRightAnswer;
	public GameObject GEEffectFailAnswer;

	[Header("LIVES")]
	public GameObject GEHeartController;
	private GameObject GEInstantiateHeartController;


	[Header("SPECIFIC GAME")]
	public bool blockButton;
	public GameObject GELevel;
	private GameObject GEInstantiateLevel;

	/// <summary>
	/// Maps a question type to a prefix shown above the question; InitInnerQuestions only adds key
	/// 0, so every other type gets an empty prefix.
	/// </summary>
	Dictionary<int, string> innerQuestions;

	AudiosInglesResourcesController englishController;
	UtilsCustom utils;
	Instantiator instantiator;
	/// <summary>
	/// Answers of the current move in shuffled order; CreateBalloon reads them by numBalloon, so
	/// balloon n carries the n-th shuffled answer.
	/// </summary>
	List<Answer> ListRespuestas;
	/// <summary>
	/// Position in indicerespuestacorrecta of the next answer expected; reset to 0 for each new
	/// move.
	/// </summary>
	int indexAnswerToRight;
	public bool controlTouchLimit;
	GameObject geScreenLimit;
	[Header("BACKGROUND")]
	Sprite backgroundold;
	public Sprite[] backgroundList;

	[Header("BUTTONS")]
	public GameObject geButtons;

    [Header("TANK")]
    public GameObject geTank;
    GameObject geInstantiatedTank;
    bool flagHorizontal;
    TankControllerIngles6c tank;

    [Header("BALLOON")]
    public GameObject geBalloonTemplate;
    List<GameObject> balloonsList;
    public PhysicsMaterial2D balloon;
    /// <summary>
    /// Index of the next answer CreateBalloon will use; CreateBalloons resets it before scheduling.
    /// </summary>
    int numBalloon;
    Vector3 instantiateBalloonPositionLeft;
    Vector3 instantiateBalloonPositionRight;
    /// <summary>
    /// Toggled by every CreateBalloon; it starts false, so the first balloon of the level comes
    /// from the right.
    /// </summary>
    bool flagPosition;

    [Header("METEORITE")]
    public GameObject meteoriteTemplate;
    GameObject geInstantiatorMeteorite;
    public GameObject geInitPositions;
    List<Vector3> initPositions;
    public GameObject geFinalPositions;
    List<Vector3> finalPositions;
    /// <summary>
    /// Meteorites scheduled and not yet released; it rises when an Invoke is queued and falls in
    /// ChangeStageMeteoritePosition, and it is kept at most finalPositions.Count.
    /// </summary>
    int meteoritesCount;
    /// <summary>
    /// Final-position indices currently taken, passed to GetUniqueRandomInt when picking a slot;
    /// indices are added on spawn and removed on release.
    /// </summary>
    List<int> stagePosition;
    /// <summary>
    /// Set once the initial batch has been queued; from then on Update handles refilling.
    /// </summary>
    bool flagActivateUpdateCreateMeteorite;
    /// <summary>
    /// Delay for the next Invoke of CreateMeteorite; it grows by timeCreateMeteoriteLevel with each
    /// one queued.
    /// </summary>
    float timeCreator;
    float timeCreateMeteoriteLevel;
    /// <summary>
    /// Set when Update queues a replacement, so the delay is reset only once after the slots are
    /// full again.
    /// </summary>
    bool flagResetTimeCreator;

	[Header("JUGADAS")]
	List<JugadaRespuestasGeneral> actualJugadaRespuestas = new List<JugadaRespuestasGeneral>();

	void OnEnable()
    {
        KeyListener.onLeftPressedWithGameObject += OnClick;
    }

    void OnDisable()
    {
        KeyListener.onLeftPressedWithGameObject -= OnClick;
    }

    /// <summary>
    /// Only touched objects carrying a meteorite controller take damage, at the touch position;
    /// other touches are ignored.
    /// </summary>
    void OnClick(Vector3 mousePosition, GameObject geTouched)
    {
        if (geTouched && geTouched.GetComponent<MeteoriteControllerIngles6c>())
        {
            geTouched.GetComponent<MeteoriteControllerIngles6c>().MeteoriteDamage(mousePosition);
        }
    }

    /// <summary>
    /// Queues one CreateBalloon per answer, 2 seconds apart; with 3 answers they appear at 0 s, 2 s
    /// and 4 s. DestroyBalloons cancels any still pending.
    /// </summary>
    void CreateBalloons()
    {
        balloonsList = new List<GameObject>();
        float time = 0;
        numBalloon = 0;

        for (int i = 0; i < ListRespuestas.Count; i++)
        {
            Invoke("CreateBalloon", time);
            time += 2.0f;
        }
    }

    /// <summary>
    /// Copies the world positions of the children of both markers; this must run before
    /// CreateMeteorites, which reads both lists.
    /// </summary>
    void InitializePositions()
    {
        List<GameObject> initpositionsH = UtilsCustom.getInstance().GetGameObjectChilds(geInitPositions);
        List<GameObject> finalpositionsH = UtilsCustom.getInstance().GetGameObjectChilds(geFinalPositions);

        stagePosition = new List<int>();
        initPositions = new List<Vector3>();
        finalPositions = new List<Vector3>();

        foreach (GameObject go in initpositionsH)
        {
            initPositions.Add(go.transform.position);
        }

        foreach (GameObject go2 in finalpositionsH)
        {
            finalPositions.Add(go2.transform.position);
        }

        meteoritesCount = 0;
    }

    void CreateMeteorites()
    {
        int[] randomInt = UtilsCustom.getInstance().GetUniqueRandomInt(initPositions.Count,0, initPositions.Count);
        geInstantiatorMeteorite = instantiator.InstantiateEmptyObject();
        geInstantiatorMeteorite.transform.parent = GEInstantiateLevel.transform;
        geInstantiatorMeteorite.name = "GEMeteorites";
        // TimeDashMeteorite also sets timeCreateMeteoriteLevel, which the loop below relies on.
        timeCreator = TimeDashMeteorite();
        // Fills every final slot at level spacing. At level 2 with 4 final positions, meteorites
        // are queued at 10, 20, 30 and 40 s, and ActivateUpdateCreateMeteorite runs at 50 s.
        while(meteoritesCount < finalPositions.Count)
        {
            Invoke("CreateMeteorite", timeCreator);
            timeCreator += timeCreateMeteoriteLevel;
            meteoritesCount++;
        }
        Invoke("ActivateUpdateCreateMeteorite",timeCreator);
    }

    /// <summary>
    /// Hands refilling over to Update, starting with a delay of one level interval.
    /// </summary>
    void ActivateUpdateCreateMeteorite()
    {
        flagActivateUpdateCreateMeteorite = true;
        timeCreator = TimeDashMeteorite();
    }

    /// <summary>
    /// Interval in seconds by level: 15 below level 2, 10 at level 2, 7 at level 3 and 5 from level
    /// 4 up. It also stores that value in timeCreateMeteoriteLevel.
    /// </summary>
    float TimeDashMeteorite()
    {
        float time = 15.0f;

        if(level == 2)
        {
            time = 10.0f;
        }

        if(level == 3)
        {
            time = 7.0f;
        }

        if(level >= 4)
        {
            time = 5.0f;
        }

        timeCreateMeteoriteLevel = time;
        
        return time;
    }

    /// <summary>
    /// The start point is any init position and may repeat; the final slot comes from
    /// GetUniqueRandomInt with stagePosition passed in. A null result spawns nothing.
    /// </summary>
    void CreateMeteorite()
    {
        Vector3 initposition = initPositions[Random.Range(0, initPositions.Count)];
        int positionInt;

        int[] positionIntArray = UtilsCustom.getInstance().GetUniqueRandomInt(1, 0, finalPositions.Count,stagePosition);

        if(positionIntArray != null)
        {
            positionInt = positionIntArray[0];
            ChangeStageMeteoritePosition(positionInt);
            Vector3 finalPosition = finalPositions[positionInt];
            GameObject meteorite = instantiator.InstantiateObjectAsChildrenAtPosition(meteoriteTemplate, geInstantiatorMeteorite, initposition);
            meteorite.GetComponent<MeteoriteControllerIngles6c>().Fall(positionInt,finalPosition);
        }
    }

    /// <summary>
    /// With stage false the slot is marked taken. With true it is freed and the count drops, so
    /// Update's next frame can queue a replacement.
    /// </summary>
    public void ChangeStageMeteoritePosition(int position, bool stage = false)
    {
        if(!stage)
        {
            stagePosition.Add(position);
        }
        else
        {
            stagePosition.Remove(position);
            meteoritesCount--;
        }
    }

    /// <summary>
    /// Balloons alternate between the off-screen left and right spawn points set in InitGame. Speed
    /// comes from the current difficulty, and the index suffix makes each name distinct.
    /// </summary>
    void CreateBalloon()
    {
        Vector3 instantiateBalloonPosition;
        if(flagPosition)
        {
            instantiateBalloonPosition = instantiateBalloonPositionLeft;
        }
        else
        {
            instantiateBalloonPosition = instantiateBalloonPositionRight;
        }

        flagPosition = !flagPosition;

        GameObject geBalloon = instantiator.InstantiateObjectAsChildrenAtPosition(geBalloonTemplate, GEInstantiateLevel, instantiateBalloonPosition);
        geBalloon.GetComponent<BalloonControllerIngles6c>().speed = getActualDifficulty();
        geBalloon.GetComponent<BalloonControllerIngles6c>().SetAnswerBalloon(ListRespuestas[numBalloon]);
        geBalloon.name += numBalloon;

        balloonsList.Add(geBalloon);
        numBalloon++;
    }

    /// <summary>
    /// Cancelling first stops queued balloons of the finished move from appearing later. The null
    /// check skips entries whose objects are already destroyed.
    /// </summary>
    void DestroyBalloons()
    {
        CancelInvoke("CreateBalloon");
        foreach (GameObject geBalloon in balloonsList)
        {
            if(geBalloon != null)
            {
                geBalloon.GetComponent<BalloonControllerIngles6c>().UpAndDestroy();
			}
        }
    }

    int GetTypeQuestion()
	{
		// The question type of the current move decides how OnClickButton checks answers.
		return actualJugadaRespuestas[move].tipo;
    }

    void InitGame()
	{
		// With ads, the camera is raised to y 20.76 and balloons spawn lower, at 0.65 instead of
		// 0.75 of the viewport height. In both cases they spawn just outside the left and right
		// edges (x -0.1 and 1.1).
		if(SystemConfig.getInstance().ShowAds())
		{
			Camera.main.transform.localPosition = new Vector3(Camera.main.transform.localPosition.x, 20.76f, Camera.main.transform.localPosition.z);
			instantiateBalloonPositionLeft = Camera.main.ViewportToWorldPoint(new Vector3(-0.1f, 0.65f, 1.0f));
            instantiateBalloonPositionRight = Camera.main.ViewportToWorldPoint(new Vector3(1.1f, 0.65f, 1.0f));
		}
		else
		{
			instantiateBalloonPositionLeft = Camera.main.ViewportToWorldPoint(new Vector3(-0.1f, 0.75f, 1.0f));
            instantiateBalloonPositionRight = Camera.main.ViewportToWorldPoint(new Vector3(1.1f, 0.75f, 1.0f));
		}
        
		InitializePositions();

        // Kinematic box colliders placed just beyond the left and right viewport edges (x -0.02
        // and 1.02) at balloon height.
        GameObject geLimitLeft = new GameObject("limitLeft");
        geLimitLeft.transform.position = Camera.main.ViewportToWorldPoint(new Vector3(-0.02f, 0.75f, 1.0f));
        geLimitLeft.AddComponent<BoxCollider2D>();
        geLimitLeft.AddComponent<Rigidbody2D>();
        geLimitLeft.GetComponent<Rigidbody2D>().isKinematic = true;

        GameObject geLimitRight = new GameObject("limitRight");
        geLimitRight.transform.position = Camera.main.ViewportToWorldPoint(new Vector3(1.02f, 0.75f, 1.0f));
        geLimitRight.AddComponent<BoxCollider2D>();
        geLimitRight.AddComponent<Rigidbody2D>();
        geLimitRight.GetComponent<Rigidbody2D>().isKinematic = true;

        indexAnswerToRight = 0;
		
		CreateButtons();
		
		// The side limits from CalculateScreenLimits become 0.16 by 23 triggers and are then
		// deactivated. The container is parented to the level object.
		geScreenLimit = utils.CalculateScreenLimits(4, 0.1f, 0.0f, 1.0f);
		geScreenLimit.transform.FindChild("limitLeft").GetComponent<BoxCollider2D>().isTrigger = true;
		geScreenLimit.transform.FindChild("limitRight").GetComponent<BoxCollider2D>().isTrigger = true;
		geScreenLimit.transform.FindChild("limitLeft").GetComponent<BoxCollider2D>().size = new Vector2(0.16f, 23);
		geScreenLimit.transform.FindChild("limitRight").GetComponent<BoxCollider2D>().size = new Vector2(0.16f, 23);
		geScreenLimit.transform.FindChild("limitLeft").gameObject.SetActive(false);
		geScreenLimit.transform.FindChild("limitRight").gameObject.SetActive(false);
		geScreenLimit.transform.parent = GEInstantiateLevel.transform;

        // Expects an object named limitBotton to exist at this point; it is moved to y 11.5 and
        // stretched to 23 wide.
        GameObject geLimitBotton = GameObject.Find("limitBotton");
        geLimitBotton.transform.position = new Vector3(0, 11.5f, 0);
        geLimitBotton.GetComponent<BoxCollider2D>().size = new Vector2(23, 0.06f);

		GameObject geInitPositionTank = GameObject.Find("GEInstantiatedPositionTank");
		// The tank starts at the horizontal centre of the view, with y and z taken from the scene
		// marker.
		geInstantiatedTank = instantiator.InstantiateObjectAsChildrenAtPosition(geTank, GEInstantiateLevel, new Vector3(Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 0.25f,1.0f)).x, geInitPositionTank.transform.position.y, geInitPositionTank.transform.position.z));
        tank = geInstantiatedTank.GetComponent<TankControllerIngles6c>();

        ActivateMoveHorizontal();
        CreateMeteorites();
    }

    public void ActivateMoveHorizontal()
    {
        flagHorizontal = true;
    }

	void CreateButtons()
    {
		instantiator.InstantiateObjectAsChildren(geButtons, GEInstantiateLevel);
    }

    public void ShootTack()
    {
        tank.Shoot();
    }

    /// <summary>
    /// The three movement handlers ignore input until ActivateMoveHorizontal has run, and re-read
    /// the tank component if the cached one is gone.
    /// </summary>
    public void MoveHorizontal(int horizontal)
    {
        if (flagHorizontal)
        {
            if (tank == null)
            {
                tank = geInstantiatedTank.GetComponent<TankControllerIngles6c>();
            }
            tank.Move(horizontal);
        }
    }

    public void MoveHorizontalMousePC(float positionX)
    {
        if (flagHorizontal)
        {
            if (tank == null)
            {
                tank = geInstantiatedTank.GetComponent<TankControllerIngles6c>();
            }
            tank.MoveMousePC(positionX);
        }
    }
    public void StopMoveHorizontal()
    {
        if (flagHorizontal)
        {
            if (tank == null)
            {
                tank = geInstantiatedTank.GetComponent<TankControllerIngles6c>();
            }
            tank.StopMove();
        }
    }

	/// <summary>
	/// Forwards level5Bonus to the base overload.
	/// </summary>
	public void PauseGameTime()
	{
		if(!level5Bonus)
		{
			PauseGameTime(false);
		}
		else
		{
			PauseGameTime(true);
		}
	}

	public override void Awake()
	{
		base.Awake();
		instantiator = Instantiator.getInstance();
		utils = UtilsCustom.getInstance();
	}

	public override void Start()
	{
		base.Start();

		StartOrthographicCamera(utils.GetBackgroundGame("fondo_level"));

		// Levels 1 to 4 each draw from their own pool; level 5 mixes all four.
		if(level == 1)
		{
			actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[]{1}, loadCustomQuestion);
		}

		if(level == 2)
		{
			actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[]{2}, loadCustomQuestion);
		}

		if(level == 3)
		{
			actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[]{3}, loadCustomQuestion);
		}

		if(level == 4)
		{
			actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[]{4}, loadCustomQuestion);
		}

		if(level == 5)
		{
			actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[]{1,2,3,4}, loadCustomQuestion);
		}

		// The level container must exist before InitGame, which parents balloons, buttons, the
		// tank and the meteorite holder to it.
		GEInstantiateLevel = Instantiator.getInstance().InstantiateObject(GELevel);
		GEInstantiateProgressBarTimerGame = Instantiate(progressBarTimerGame);
		GEInstantiateProgressBarTimerGame.GetComponent<ProgressBarTimerGameController>().Level = gameObject;

        // Hearts exist only outside bonus mode; FailExercise removes a life whenever the level is
        // not 5.
        if(!level5Bonus)
        {
            GEInstantiateHeartController = Instantiate(GEHeartController);
            GEInstantiateHeartController.transform.parent = gameObject.transform;
            GEInstantiateHeartController.GetComponent<HeartsController>().levelcontroller = this;
            GEInstantiateHeartController.transform.localScale = new Vector3(1.5f, 1.5f, 0);
        }

        LoadSounds();
        
        InitGame();

        InitInnerQuestions();

		KeyListener.StartKeyListener();

		// The first move is random; NextMoving removes each played move before picking again.
		move = Random.Range(0, actualJugadaRespuestas.Count);
		englishController = Camera.main.gameObject.GetComponent<AudiosInglesResourcesController>() as AudiosInglesResourcesController;

		StartCoroutine(WaitForStartSecuencialSpeak(0.5f));
	}

	/// <summary>
	/// After half a second, prepares the first question and its balloons; in bonus mode it also
	/// restarts the game timer.
	/// </summary>
	System.Collections.IEnumerator WaitForStartSecuencialSpeak(float sec)
	{
		yield return new WaitForSeconds(sec);

		startGame = true;
		TreatmentOfJugadaRespuestaGeneral();
        CreateBalloons();
		if(level5Bonus)
		{
			startGame = true;
			ContinueGameTime();
		}
	}

	/// <summary>
	/// For type 1, leading '@' characters are stripped and the question is split on spaces. Up to
	/// five distinct word positions are then picked and sorted, so the answers follow sentence
	/// order and the correct indices are simply 0..n-1. For example, with 7 words and picks sorted
	/// to [1,2,4,5,6], the answers are words 1,2,4,5,6 and the text becomes "w0 _ _ w3 _ _ _". The
	/// move is changed in place.
	/// </summary>
	void TreatmentOfJugadaRespuestaGeneral()
	{
		int tipo = actualJugadaRespuestas[move].tipo;
		string pregunta = actualJugadaRespuestas[move].pregunta;

		if(tipo == 1)
		{
			List<object> respuestas = new List<object>();
			List<int> indicerespuestacorrecta = new List<int>();
			List<int> contadorrespuestacorrecta = new List<int>();

			//Ahora modificamos la pregunta y respuesta en base a los atributos de la jugada
			pregunta = RemoveInitCharacter(pregunta, '@');

			char[] delimiterChars = {' '};
			string[] palabras = pregunta.Split(delimiterChars);
			int numeroPalabras = palabras.Length;

			int cantidadPalabrasAAdivinar;
			int[] numeroPalabraAAdivinar;

			if(numeroPalabras > 5)
			{
				cantidadPalabrasAAdivinar = 5;
				numeroPalabraAAdivinar = UtilsCustom.getInstance().GetUniqueRandomInt(cantidadPalabrasAAdivinar, 0, numeroPalabras);
			}
			else
			{
				cantidadPalabrasAAdivinar = numeroPalabras;
				numeroPalabraAAdivinar = UtilsCustom.getInstance().GetUniqueRandomInt(cantidadPalabrasAAdivinar, 0, numeroPalabras);
			}

			System.Array.Sort(numeroPalabraAAdivinar);
			for(int i = 0; i < numeroPalabraAAdivinar.Length; i++)
			{
				contadorrespuestacorrecta.Add(1);
				indicerespuestacorrecta.Add(i);
				respuestas.Add(palabras[numeroPalabraAAdivinar[i]]);
				palabras[numeroPalabraAAdivinar[i]] = "_";
			}

			string preguntaResolvida = string.Empty;
			for(int i = 0; i < numeroPalabras; i++)
			{
				preguntaResolvida += palabras[i];
				if(i < numeroPalabras-1)
				{
					preguntaResolvida+=" ";
				}
			}

			pregunta = preguntaResolvida;

			actualJugadaRespuestas[move].pregunta = pregunta;
			actualJugadaRespuestas[move].respuestas = respuestas;
			actualJugadaRespuestas[move].indicerespuestacorrecta = indicerespuestacorrecta;
			actualJugadaRespuestas[move].contadorrespuestacorrecta = contadorrespuestacorrecta;
		}

		SetAnswers(actualJugadaRespuestas[move]);
		// The inner prefix, if any, is shown above the processed question.
		SetQuestion(GetInnerQuestion(tipo) + pregunta);
	}

    /// <summary>
    /// Requires non-empty text, since it reads text[0]; TrimStart removes every leading occurrence,
    /// not just one.
    /// </summary>
    string RemoveInitCharacter(string text, char character)
    {
        if (text[0] == character)
        {
            text = text.TrimStart(character);
        }
        return text;
    }

	public override void Update ()
	{
		// While waitToFinish is set, only the meteorite refill below runs.
		if(!waitToFinish)
		{
			base.Update();
		}
		
        // When a slot is free, one meteorite is queued per frame at a growing delay. Once all
        // slots are full, the delay resets to twice the interval. At level 3, a freed slot gets a
        // replacement 14 s later; a second slot freed in the same frame gets one at 21 s, and the
        // reset back to 14 follows.
        if (flagActivateUpdateCreateMeteorite)
        {
			if(meteoritesCount < finalPositions.Count)
			{
				Invoke("CreateMeteorite",timeCreator);
				timeCreator += timeCreateMeteoriteLevel;
				meteoritesCount ++;
				flagResetTimeCreator = true;
			}
			else
			{
				if(flagResetTimeCreator)
				{
					timeCreator = TimeDashMeteorite()*2;
					flagResetTimeCreator = false;
				}
			}
        }
	}

    void SetQuestion(string pregunta)
	{
		menuGames.menuGamesPanelGame.SetTextQuestion(pregunta);
	}

	/// <summary>
	/// Each Answer keeps its original position in respuestas as its index, so shuffling the display
	/// order does not change how answers are checked. Buttons are unblocked afterwards.
	/// </summary>
	void SetAnswers(JugadaRespuestasGeneral ListRespuestasAux)
	{
		ListRespuestas = new List<Answer>();
		for (int i = 0; i < ListRespuestasAux.respuestas.Count; i++)
		{
			Answer answer = new Answer();
			answer.setAnswer(string.Empty + ListRespuestasAux.respuestas[i]);
			answer.setAnswerIndex(i);
			ListRespuestas.Add(answer);
		}

		ListRespuestas = utils.RandomOrderAnswerList(ListRespuestas);
		blockButton = false;		
	}

	/// <summary>
	/// The played move is removed so it is not repeated, then the next one is processed and its
	/// balloons spawned.
	/// </summary>
	void NextMoving()
	{
		actualJugadaRespuestas.RemoveAt(move);
		move = Random.Range(0, actualJugadaRespuestas.Count);

		TreatmentOfJugadaRespuestaGeneral();
		indexAnswerToRight = 0;
        CreateBalloons();
	}

	/// <summary>
	/// A timeout counts as a failed exercise, clears the balloons and waits 3 s. In every case the
	/// progress bar is reset and the timer paused.
	/// </summary>
	public override void NextExerciseBonus5Level(bool timeout, bool excersiceRight)
	{
		base.NextExerciseBonus5Level(timeout, excersiceRight);
		if(timeout)
		{
			PauseGameTime();

			base.NextExercise(false);
			Vibrate();
            DestroyBalloons();
			StartCoroutine(WaitForStartContinueExercise(3));
        }
		GEInstantiateProgressBarTimerGame.GetComponent<ProgressBarTimerGameController>().ResetProgressTime();
        PauseGameTime();
	}

	/// <summary>
	/// Type 2 ends on its first correct answer. Other types need every correct index in order: each
	/// hit highlights its word and advances indexAnswerToRight, and only the last one calls
	/// RightPosition. Any wrong index fails the move.
	/// </summary>
	public void OnClickButton(GameObject GEButton, int answerindex)
	{
		blockButton = true;
		if(GetTypeQuestion() == 2)
		{
			if(answerindex == actualJugadaRespuestas[move].indicerespuestacorrecta[indexAnswerToRight])
			{
				PlayEnglishAudios(actualJugadaRespuestas[move].preguntaaudio);
				RightPosition(GEButton);
				Instantiate(GEEffectRightAnswer,GEButton.transform.position, Quaternion.identity);
				// The highlight uses the balloon's own answerIndex, not the answerindex argument.
				ResetQuestion(actualJugadaRespuestas[move], GEButton.GetComponent<BalloonControllerIngles6c>().answerIndex);
			}
			else
			{
				FailExercise(GEButton);
			}
		}
		else
		{
			if(answerindex == actualJugadaRespuestas[move].indicerespuestacorrecta[indexAnswerToRight])
			{
				if(indexAnswerToRight == actualJugadaRespuestas[move].indicerespuestacorrecta.Count-1)
				{
					PlayEnglishAudios(actualJugadaRespuestas[move].preguntaaudio);
					RightPosition(GEButton);
				}
				else
				{
					GEButton.GetComponent<BalloonControllerIngles6c>().DestroyBalloon(false);
				}
				ResetQuestion(actualJugadaRespuestas[move], GEButton.GetComponent<BalloonControllerIngles6c>().answerIndex);
				AudioManager.PlayFX("Hit");
				Instantiate(GEEffectRightAnswer,GEButton.transform.position, Quaternion.identity);
				indexAnswerToRight++;
			}
			else
			{
				FailExercise(GEButton);
			}
		}
	}

	/// <summary>
	/// Replaces the first remaining "_" with the answer at index solution, coloured lime. Because
	/// blanks and expected answers both follow sentence order, the first blank matches. The result
	/// is saved back into pregunta, so highlights build up. The size passed on is 90 when a
	/// replacement happened and 70 otherwise.
	/// </summary>
	void ResetQuestion(JugadaRespuestasGeneral ListRespuestasAux, int solution)
	{
		string datos = ListRespuestasAux.pregunta;
		string datosAux = datos;
		int counter = 0;

		for(int i = 0; i < ListRespuestasAux.indicerespuestacorrecta.Count; i++)
		{
			if(solution == i)
			{
				int indexOfLetter = datosAux.IndexOf("_");
				datosAux = datosAux.Remove(indexOfLetter,1);
				datosAux = datosAux.Insert(indexOfLetter, "<color=lime>" + ListRespuestasAux.respuestas[i] + "</color>");
				counter += 20;
			}
		}
		ListRespuestasAux.pregunta = datosAux;
		datosAux = UtilsCustom.getInstance().ResolveTextSize(datosAux, counter+70);
		menuGames.menuGamesPanelGame.SetTextQuestion(datosAux);
	}

	/// <summary>
	/// Shows the correct message, blocks input and clears all balloons, then pauses the timer and
	/// reports success before waiting 2.5 s to continue.
	/// </summary>
	public override void RightPosition(GameObject GEButton = null)
	{
		AudioManager.PlayFX("Hit");
		menuGames.menuGamesPanelGame.SetTextQuestion("<color=lime>" + LTController.getInstance().getText("ingles6c_correct") + "</color>");
		blockButton = true;
		base.RightPosition(GEButton);
        GEButton.GetComponent<BalloonControllerIngles6c>().DestroyBalloon(false);
        DestroyBalloons();
		PauseGameTime();
        NextExercise(true);
        StartCoroutine(WaitForStartContinueExercise(2.5f));
    }

	/// <summary>
	/// Mirrors RightPosition on failure; the touched balloon is destroyed with true, and a life is
	/// lost outside level 5.
	/// </summary>
	public override void FailExercise(GameObject GEButton)
	{
		menuGames.menuGamesPanelGame.SetTextQuestion("<color=red>" + LTController.getInstance().getText("ingles6c_incorrect") + "</color>");
		Instantiate(GEEffectFailAnswer, GEButton.transform.position, Quaternion.identity);

        if(level != 5)
        {
            GEInstantiateHeartController.GetComponent<HeartsController>().RemoveLive();
        }

		AudioManager.PlayFX("Fail");

		base.FailExercise(GEButton);
		GEButton.GetComponent<BalloonControllerIngles6c>().DestroyBalloon(true);
        DestroyBalloons();
		PauseGameTime();
		NextExercise(true);
		StartCoroutine(WaitForStartContinueExercise(2.5f));
	}

	/// <summary>
	/// When the base's exerciseNow still equals exercise, play resumes on the same move. Otherwise,
	/// after another 0.5 s, the timer restarts and the next move begins.
	/// </summary>
	System.Collections.IEnumerator WaitForStartContinueExercise(float sec)
	{
		yield return new WaitForSeconds(sec);
        if (exerciseNow == exercise)
        {
			startGame = true;
        }
        else
        {
			StartCoroutine(WaitForNextMoving(0.5f));        
		}
	}

	System.Collections.IEnumerator WaitForNextMoving(float sec)
	{
		yield return new WaitForSeconds(sec);
		ContinueGameTime();
		NextMoving();
	}

	/// <summary>
	/// Balloon invokes are cancelled and the level's objects torn down before the base exit runs.
	/// </summary>
	public override void ExitGame()
	{
        DestroyBalloons();
        AudioManager.Destroy();
		Destroy(GEInstantiateProgressBarTimerGame);
		Destroy(GEInstantiateHeartController);
		StopOrthographicCamera();
		Instantiator.getInstance().DestroyAllGameObjects();

		base.ExitGame();
	}
	
	/// <summary>
	/// Looks up the scene's _AudioManager, replacing any reference set in the inspector. It
	/// registers the "Hit" and "Fail" keys used by PlayFX, registers the tank movement clip as a
	/// toggle, and starts the music.
	/// </summary>
	private void LoadSounds()
	{
		AudioManager = GameObject.Find("_AudioManager").GetComponent<AudioManager>();
		AudioManager.AddFX("Fail",failSound, 1f);
		AudioManager.AddFX("Hit",hitSound, 1f);
        AudioManager.AddFX("caidaMeteoro", caidaMeteoro, 1f);
        AudioManager.AddFX("disparoTanke", disparoTanke, 0.7f);
        AudioManager.AddFX("globoExplosion1", globoExplosion1, 0.7f);
        AudioManager.AddFX("globoExplosion2", globoExplosion2, 0.7f);
        AudioManager.AddToggle("movimientoTanke", movimientoTanke, 0.025f);
        AudioManager.AddFX("quebrandoMeteorito", quebrandoMeteorito, 1f);
        AudioManager.AddFX("roturaMeteorito", roturaMeteorito, 1f);
        AudioManager.AddMusica(gameMusic);
        
		AudioManager.PlayMusica();
	}

	void InitInnerQuestions()
	{
		innerQuestions = new Dictionary<int, string>();

		innerQuestions.Add(0,"Pregunta interna de  ejemplo  Ingles6c");
	}

	/// <summary>
	/// Unknown types get an empty string, so no blank line is added before the question.
	/// </summary>
	string GetInnerQuestion(int key)
	{
		if(!innerQuestions.ContainsKey(key))
		{
			return string.Empty;
		}

		return UtilsCustom.getInstance().ChangeTextPartialColor(innerQuestions[key], "#09FF00",0,-1) + "\n";
	}

	/// <summary>
	/// Returns the summed length of all non-negative audio ids of the current move while a
	/// coroutine plays them one after another; negative ids are skipped by both.
	/// </summary>
	float PlayEnglishAudios()
	{
		float timewaitaux = 0.0f;

		//Si pueden venir audios anulados
		foreach(int audioindex in actualJugadaRespuestas[move].respuestasaudios)
		{
			if(audioindex < 0)
			{
				continue;
			}
			timewaitaux += englishController.LenghtAudio(audioindex.ToString());
		}

		StartCoroutine(Play());

		return timewaitaux;
	}

	/// <summary>
	/// Each clip starts only after the previous one's length has elapsed.
	/// </summary>
	System.Collections.IEnumerator Play()
	{
		foreach(int id in actualJugadaRespuestas[move].respuestasaudios)
		{
			if(id < 0)
			{
				continue;
			}
			englishController.startAudio(""+ id);
			yield return new WaitForSeconds(englishController.LenghtAudio("" + id));
		}   
	}

	/// <summary>
	/// Same timing as the parameterless overload but for the ids given; its coroutine also calls
	/// DeleteAudioToSpeak after each clip.
	/// </summary>
	float PlayEnglishAudios(params int[] audios)
	{
		float timewaitaux = 0.0f;

		foreach(int audioindex in audios)
		{
			if(audioindex < 0)
			{
				continue;
			}
			timewaitaux += englishController.LenghtAudio(audioindex.ToString());
		}

		StartCoroutine(Play(audios));

		return timewaitaux;
	}

	System.Collections.IEnumerator Play(params int[] audios)
	{
		foreach(int id in audios)
		{
			if(id < 0)
			{
				continue;
			}
			englishController.startAudio(""+ id);
			yield return new WaitForSeconds(englishController.LenghtAudio("" + id));
			englishController.DeleteAudioToSpeak();
		}   
	}

	/// <summary>
	/// Describes the current move through its ToString.
	/// </summary>
	public override string getPlayDescription ()
	{
		return actualJugadaRespuestas[move].ToString();
	}
}
