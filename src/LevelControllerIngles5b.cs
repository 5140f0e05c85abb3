/*
 * Runs an English quiz level in which the player steers a spaceship among drifting asteroids and
 * answer objects. Start builds the scene, loads the plays for the current level and starts a
 * delayed coroutine that shows the first question. The current play is the entry at index move;
 * after each round it is removed, and the list is reloaded from the level data once it is empty.
 * The ship's collision handlers call RightPosition, FailExercise and KillSpaceShip, which chain
 * coroutines that clear asteroids and answers and then either move to the next play or respawn.
 * screenLimits, filled once from the main camera, is shared by the clamping, wrapping, spawn and
 * force helpers.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;

public class LevelControllerIngles5b : LevelController {

	[Header("PROGRESSBAR")]
	public GameObject progressBarTimerGame;
	private GameObject GEInstantiateProgressBarTimerGame;
	
	[Header("AUDIOS")]	
	public AudioManager AudioManager;
	public AudioClip hitSound;
	public AudioClip failSound;
	public AudioClip gameMusic;
	public AudioClip fxExplossion;
	public AudioClip toogleMotor;
	
	[Header("EFFECTS GAME")]
	public GameObject GEEffectRightAnswer;
	public GameObject GEEffectFailAnswer;

	[Header("LIVES")]
	public GameObject GEHeartController;	
	private GameObject GEInstantiateHeartController;

	[Header("SPECIFIC GAME")]
	public GameObject GELevel;
	private GameObject GEInstantiateLevel;
	public bool blockButton = false;
	/// <summary>
	/// Z offset from the camera to the "fondo_level" background, used as the viewport depth so
	/// background planets sit on the background plane.
	/// </summary>
	private float distance = 0;

	[Header("SHIP")]
	public GameObject geSpaceShipTemplate;
	private GameObject geInstantiatedSpaceShip;
	[Header("ASTEROID")]
	public GameObject geAsteroidManager;
	private GameObject geInstantiatedAsteroidMgr;
	[Header("ANSWER")]
	public GameObject geAnswerManager;
	private GameObject geInstantiatedAnswerMgr;
	
	private Vector3 screenCenter;

	[Header("TEXTURES")]
	public Sprite[] backGroundTextures;
	public GameObject backGroundPlanetTemplate;
	public Sprite[] backGroundPlanetTextures;
	
	//INNER QUESTIONS
	private Dictionary<int,string> innerQuestions;
	
	//JUGADAS	
	[Header("JUGADAS")]
	private List<JugadaRespuestasGeneral> actualJugadaRespuestas = new List<JugadaRespuestasGeneral>();
	/// <summary>
	/// Holds the keys TOP, BOTTOM, RIGHT and LEFT, filled by CalculateScreenLimits; Dictionary.Add
	/// throws on a duplicate key, so that method can run only once per instance.
	/// </summary>
	public Dictionary<string, float> screenLimits = new Dictionary<string, float>();
	/// <summary>
	/// Margin in world units: the top limit is inset by four times this, the other sides by once,
	/// and wrapped objects use twice this beyond the limits.
	/// </summary>
	private float outOfScreenFactor = 0.5f;
	//ENGLISH CONTROLLER
	private AudiosInglesResourcesController englishController;
	/// <summary>
	/// Last text shown as the question, kept so RightPosition can replace its "_" with the correct
	/// answer.
	/// </summary>
	private string question;
	
	[Header("PARAMETERS SHIP")]	
	public float speedShip = 5f;
	public float accelerationShip = 4f;
	public float decelerationShip = 4f;

	public override void Start()
	{
		base.Start();
		StartOrthographicCamera(4,true,Vector3.zero);
		// The plays must be loaded before move is drawn below, because the random range uses the
		// list count.
		LoadQuestions();
		GEInstantiateLevel = Instantiator.getInstance().InstantiateObject(GELevel);		

		GameObject background = GameObject.Find("fondo_level");
		distance = (background.transform.position - Camera.main.transform.position).z;
		GEInstantiateProgressBarTimerGame = (GameObject)Instantiate(progressBarTimerGame);
		GEInstantiateProgressBarTimerGame.GetComponent<ProgressBarTimerGameController>().Level = this.gameObject;
		// The bonus mode has no hearts, so GEInstantiateHeartController stays null and
		// KillSpaceShip checks it before removing a life.
		if(!level5Bonus)
		{
			GEInstantiateHeartController = (GameObject)Instantiate(GEHeartController);	
			GEInstantiateHeartController.transform.parent = this.gameObject.transform;		
			GEInstantiateHeartController.GetComponent<HeartsController>().levelcontroller = this;
		}
		AudioManager = GameObject.Find("_AudioManager").GetComponent<AudioManager>();
		AudioManager.AddFX("Fail",failSound,1f);
		AudioManager.AddFX("Hit",hitSound,1f);
		AudioManager.AddFX("Explossion",fxExplossion,1f);
		AudioManager.AddToggle("Motor",toogleMotor,0.3f);
		AudioManager.AddMusica(gameMusic);
		AudioManager.PlayMusica();
		// The integer Random.Range excludes its upper bound, so with 4 plays move is 0 to 3.
		move = UnityEngine.Random.Range(0,actualJugadaRespuestas.Count);
		KeyListener.StartKeyListener();
		englishController = Camera.main.gameObject.GetComponent<AudiosInglesResourcesController>();
		InitInnerQuestions();
		CalculateScreenLimits();
		GenerateBackgroundPlanet();
		// Levels below 5 use a fixed texture at index level-1 (level 3 gives index 2); level 5 and
		// above pick a random one.
		GEInstantiateLevel.GetComponentInChildren<SpriteRenderer>().sprite = backGroundTextures[level<5?level-1:UnityEngine.Random.Range(0,backGroundTextures.Length)];
		// screenCenter is only set by CalculateScreenLimits, so that call has to come before the
		// ship is placed here.
		geInstantiatedSpaceShip = Instantiator.getInstance().InstantiateObjectAsChildrenAtPosition(geSpaceShipTemplate,GEInstantiateLevel,screenCenter);
		geInstantiatedSpaceShip.GetComponent<SpaceShipDragableIngles5b>().maxSpeed = speedShip;
		geInstantiatedSpaceShip.GetComponent<SpaceShipDragableIngles5b>().factorAcceleration = accelerationShip;
		geInstantiatedSpaceShip.GetComponent<SpaceShipDragableIngles5b>().factorDeceleration = decelerationShip;
		geInstantiatedAnswerMgr = Instantiator.getInstance().InstantiateObjectAsChildren(geAnswerManager,GEInstantiateLevel);
		geInstantiatedAnswerMgr.GetComponent<AnswerManagerIngles5b>().lvlController = this;
		// The asteroid manager must exist before the delayed coroutine runs, because SetAnswers
		// calls GenerateAsteroids on it.
		SetAsteroidManager();
		StartCoroutine(WaitForStartSecuencialSpeak(0.5f));
	}
	
	/// <summary>
	/// Levels 1 to 4 load only their own group of plays, and level 5 mixes groups 1 to 5; any other
	/// level leaves the list as it is.
	/// </summary>
	private void LoadQuestions()
	{
		if(level == 1)
			actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[]{1},loadCustomQuestion,false);
		if(level == 2)
			actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[]{2},loadCustomQuestion,false);
		if(level == 3)
			actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[]{3},loadCustomQuestion,false);
		if(level == 4)
			actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[]{4},loadCustomQuestion,false);
		if(level == 5)
			actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[]{1,2,3,4,5},loadCustomQuestion,false);
	}

	IEnumerator WaitForStartSecuencialSpeak(float sec)
	{
		yield return new WaitForSeconds(sec);		
		startGame = true;
		SetAnswers(actualJugadaRespuestas[move]);
		// Builds the question as the green instruction for the play's tipo, a newline, and then
		// the play's own question text.
		SetQuestion(UtilsCustom.getInstance().ChangeTextPartialColor(innerQuestions[actualJugadaRespuestas[move].tipo],"#09FF00",0,-1)+'\n'+actualJugadaRespuestas[move].pregunta);
		if(level5Bonus)
		{
			startGame = true;
			ContinueGameTime();
		}
		
	}

	public override void Update()
	{
		if(!waitToFinish)
			base.Update();
		
		
	}
	void SetQuestion(string pregunta)
	{
		question = pregunta;
		menuGames.menuGamesPanelGame.SetTextQuestion(pregunta);
		// Question audio plays now only for tipo 1 and 2; for higher tipos the question audio
		// plays after a right answer, in Play.
		if(actualJugadaRespuestas[move].tipo < 3)
			StartCoroutine(PlayQuestionAudio());		
	}
	IEnumerator PlayQuestionAudio()
	{
		englishController.startAudio(actualJugadaRespuestas[move].preguntaaudio.ToString());
		yield return new WaitForSeconds(englishController.LenghtAudio(actualJugadaRespuestas[move].preguntaaudio.ToString()));
		englishController.DeleteAudioToSpeak();
	}
	/// <summary>
	/// Each answer gets its position in respuestas as its index, and the answer manager receives
	/// the whole list. Asteroids are then regenerated and the answer buttons unblocked for the new
	/// round.
	/// </summary>
	void SetAnswers(JugadaRespuestasGeneral ListRespuestasAux)
	{
		List<Answer> answers = new List<Answer>();
		for(int i=0;i<ListRespuestasAux.respuestas.Count;i++)
		{
			Answer answer = new Answer();
			answer.setAnswer(string.Empty+ListRespuestasAux.respuestas[i].ToString());
			answer.setAnswerIndex(i);
			answers.Add(answer);
		}
		geInstantiatedAnswerMgr.GetComponent<AnswerManagerIngles5b>().GenerateAnswers(answers);
		geInstantiatedAsteroidMgr.GetComponent<AsteroidManagerIngles5b>().GenerateAsteroids();
		blockButton = false;
	}
	/// <summary>
	/// In bonus mode the exercise time is reset to 20 and the progress bar restarted. Then the
	/// finished play is dropped, the list is refilled when empty, and a new random play is set up.
	/// </summary>
	void NextMoving()
	{
		if(level5Bonus)
		{
			SetMinTimeExcersice(20);
			GEInstantiateProgressBarTimerGame.GetComponent<ProgressBarTimerGameController>().ResetProgressTime();
		}
		actualJugadaRespuestas.RemoveAt(move);
		if(actualJugadaRespuestas.Count == 0)
			LoadQuestions();
		move = UnityEngine.Random.Range(0,actualJugadaRespuestas.Count);
		SetAnswers(actualJugadaRespuestas[move]);
		SetQuestion(UtilsCustom.getInstance().ChangeTextPartialColor(innerQuestions[actualJugadaRespuestas[move].tipo],"#09FF00",0,-1)+'\n'+actualJugadaRespuestas[move].pregunta);
	}

	
	/// <summary>
	/// Blocks further answers, shows the effect at the ship, and for tipo above 2 fills the blank
	/// with the green correct answer. It then records the right answer, pauses the timer, plays the
	/// English audio and clears the board after 0.5 s.
	/// </summary>
	public override void RightPosition(GameObject GEButton)
	{
		AudioManager.PlayFX("Hit");
		this.blockButton = true;
		Instantiate(GEEffectRightAnswer, GEButton.transform.position,Quaternion.identity);
		if(actualJugadaRespuestas[move].tipo > 2)
			menuGames.menuGamesPanelGame.SetTextQuestion(question.Replace("_",UtilsCustom.getInstance().ChangeTextPartialColor(actualJugadaRespuestas[move].respuestas[actualJugadaRespuestas[move].indicerespuestacorrecta[0]].ToString(),"#09FF00",0,-1)));
		base.RightPosition(GEButton);
		PauseGameTime(false);
		NextExercise(true);
		PlayEnglishAudios();
		StartCoroutine(WaitForStartContinueExercise(0.5f));
	}
	/// <summary>
	/// Same sequence as a right answer but without audio, and with a 2.5 s wait before clearing so
	/// the failure stays visible.
	/// </summary>
	public override void FailExercise(GameObject GEButton)
	{	
		Instantiate(GEEffectFailAnswer, GEButton.transform.position,Quaternion.identity);
		AudioManager.PlayFX("Fail");
		base.FailExercise(GEButton);
		PauseGameTime(false);
		NextExercise(false);
		StartCoroutine(WaitForStartContinueExercise(2.5f));
	}

	/// <summary>
	/// A timeout counts as a failure: it vibrates, plays the fail sound and clears the board at
	/// once. In every case the progress bar is reset and the game time paused.
	/// </summary>
	public override void NextExerciseBonus5Level(bool timeout, bool excersiceRight)
	{
		base.NextExerciseBonus5Level(timeout, excersiceRight);

		if(timeout)
		{
			PauseGameTime(false);
			NextExercise(false);
			Vibrate();
			AudioManager.PlayFX("Fail");
			StartCoroutine(WaitForStartContinueExercise(0));
		}
		GEInstantiateProgressBarTimerGame.GetComponent<ProgressBarTimerGameController>().ResetProgressTime();
		PauseGameTime(false);
	}

	/// <summary>
	/// After the wait, asteroids and answers are removed if their managers exist. In bonus mode, or
	/// while exerciseNow differs from exercise, the next play follows in 2.5 s; otherwise only
	/// startGame is set.
	/// </summary>
	IEnumerator WaitForStartContinueExercise(float sec)
	{		
		yield return new WaitForSeconds(sec);
		if(geInstantiatedAsteroidMgr != null)			
			geInstantiatedAsteroidMgr.GetComponent<AsteroidManagerIngles5b>().RemoveAsteroids();
		if(geInstantiatedAnswerMgr != null)
			geInstantiatedAnswerMgr.GetComponent<AnswerManagerIngles5b>().RemoveAnswers();
		if(level5Bonus || exerciseNow != exercise)
			StartCoroutine(WaitForNextMoving(2.5f));
		else if(!level5Bonus && exerciseNow == exercise)
			startGame = true;
		
	}
	
	/// <summary>
	/// Resumes the game time and moves on unless die is set, so a finished game does not load
	/// another play.
	/// </summary>
	IEnumerator WaitForNextMoving(float sec)
	{		
		yield return new WaitForSeconds(sec);
		ContinueGameTime();
		if(!die)
			NextMoving();
	}


	/// <summary>
	/// Stops the music and English audio and destroys the spawned objects before the base class
	/// exits.
	/// </summary>
	public override void ExitGame()
	{
		AudioManager.Destroy();
		englishController.StopAudio();
		englishController.DeleteAudioToSpeak();
		Destroy(GEInstantiateProgressBarTimerGame);
		Destroy(GEInstantiateHeartController);
		Instantiator.getInstance().DestroyAllGameObjects();
		StopOrthographicCamera();
		base.ExitGame();
	}

	public override string getPlayDescription()
	{
		return actualJugadaRespuestas[move].ToString();
	}

	/// <summary>
	/// Keys 1 to 6 are the tipo values; a play with any other tipo makes the lookup in the question
	/// text throw KeyNotFoundException.
	/// </summary>
	void InitInnerQuestions()
	{		
		innerQuestions = new Dictionary<int, string>();
		innerQuestions.Add(1,LTController.getInstance().getText("Ingles5b_innerQuestion_1"));
		innerQuestions.Add(2,LTController.getInstance().getText("Ingles5b_innerQuestion_2"));
		innerQuestions.Add(3,LTController.getInstance().getText("Ingles5b_innerQuestion_3"));
		innerQuestions.Add(4,LTController.getInstance().getText("Ingles5b_innerQuestion_4"));
		innerQuestions.Add(5,LTController.getInstance().getText("Ingles5b_innerQuestion_5"));
		innerQuestions.Add(6,LTController.getInstance().getText("Ingles5b_innerQuestion_6"));
	}

	/// <summary>
	/// With an orthographic view spanning y from -4 to 4 and a factor of 0.5, TOP is 4 - 2 = 2 and
	/// BOTTOM is -4 + 0.5 = -3.5, which leaves room at the top for the question panel.
	/// </summary>
	void CalculateScreenLimits()
	{
		screenLimits.Add("TOP",Camera.main.ViewportToWorldPoint(Vector3.up).y - (outOfScreenFactor*4.0f));
		screenLimits.Add("BOTTOM",Camera.main.ViewportToWorldPoint(Vector3.zero).y + outOfScreenFactor);
		screenLimits.Add("RIGHT",Camera.main.ViewportToWorldPoint(Vector3.right).x - outOfScreenFactor);
		screenLimits.Add("LEFT",Camera.main.ViewportToWorldPoint(Vector3.zero).x + outOfScreenFactor);
		// screenCenter has z = 1, and the force helpers set position.z to 1 so their direction
		// vectors stay in the XY plane.
		screenCenter = Camera.main.ViewportToWorldPoint(new Vector3(0.5f,0.5f,1));
	}

	/// <summary>
	/// The ship, found by "SpaceShip" in its name, is clamped inside the limits. Any other object
	/// wraps to the opposite side once it passes a limit by 2 × 0.5 = 1 unit: at y above TOP + 1 it
	/// moves to BOTTOM - 1. Only the first axis that violates a limit is fixed per call, and the
	/// method returns true when it moved the object.
	/// </summary>
	public bool ReallocateFromLimits(GameObject geToAllocate)
	{
		if(geToAllocate.name.Contains("SpaceShip"))
		{
			if(geToAllocate.transform.position.y > screenLimits["TOP"])
			{
				// The two-argument Vector3 constructor sets z to 0.
				geToAllocate.transform.position = new Vector3(geToAllocate.transform.position.x,screenLimits["TOP"]);
				return true;
			}
			if(geToAllocate.transform.position.y < screenLimits["BOTTOM"])
			{
				geToAllocate.transform.position = new Vector3(geToAllocate.transform.position.x,screenLimits["BOTTOM"]);
				return true;
			}
			if(geToAllocate.transform.position.x > screenLimits["RIGHT"])
			{
				geToAllocate.transform.position = new Vector3(screenLimits["RIGHT"],geToAllocate.transform.position.y);
				return true;
			}
			if(geToAllocate.transform.position.x < screenLimits["LEFT"])
			{
				geToAllocate.transform.position = new Vector3(screenLimits["LEFT"],geToAllocate.transform.position.y);
				return true;
			}
		}
		else
		{
			 if(geToAllocate.transform.position.y > screenLimits["TOP"] + (outOfScreenFactor*2.0f))
			{
				geToAllocate.transform.position = new Vector3(geToAllocate.transform.position.x,screenLimits["BOTTOM"]-(outOfScreenFactor*2.0f));
				return true;
			}
			if(geToAllocate.transform.position.y < screenLimits["BOTTOM"]-(outOfScreenFactor*2.0f))
			{
				geToAllocate.transform.position = new Vector3(geToAllocate.transform.position.x,screenLimits["TOP"]+(outOfScreenFactor*2.0f));
				return true;
			}
			if(geToAllocate.transform.position.x > screenLimits["RIGHT"] + (outOfScreenFactor*2.0f))
			{
				geToAllocate.transform.position = new Vector3(screenLimits["LEFT"]-(outOfScreenFactor*2.0f),geToAllocate.transform.position.y);
				return true;
			}
			if(geToAllocate.transform.position.x < screenLimits["LEFT"]-(outOfScreenFactor*2.0f))
			{
				geToAllocate.transform.position = new Vector3(screenLimits["RIGHT"]+(outOfScreenFactor*2.0f),geToAllocate.transform.position.y);
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// The asteroid count and speeds grow with level and difficulty. For level 3 with difficulty 0
	/// there are 8 asteroids, minVelocity is 0.2 × 3 = 0.6 and maxVelocity is 0.2 + 0.6 = 0.8.
	/// </summary>
	void SetAsteroidManager()
	{
		geInstantiatedAsteroidMgr = Instantiator.getInstance().InstantiateObjectAsChildren(geAsteroidManager,GEInstantiateLevel);
		AsteroidManagerIngles5b asteroidMgr = geInstantiatedAsteroidMgr.GetComponent<AsteroidManagerIngles5b>();
		asteroidMgr.nAsteroids = 2  + 2*level;
		asteroidMgr.minVelocity = (0.2f + getActualDifficulty())*level;
		asteroidMgr.maxVelocity = 0.2f + getActualDifficulty() + asteroidMgr.minVelocity ;
		asteroidMgr.lvlController = this;
	}

	/// <summary>
	/// Draws edge points until a zero-length 2D raycast finds no rigidbody there; the loop has no
	/// attempt limit, so it keeps drawing while every point is occupied.
	/// </summary>
	public Vector3 GetRandomPosition()
	{
		Vector3 randPosition;
		RaycastHit2D hit;
		do
		{
			// Picks between a point on the top or bottom limit and a point on the left or right
			// limit, so every spawn is on the border of the play area.
			randPosition = (Vector3)UtilsCustom.getInstance().ChooseRandomlyBetweenTwoObjects(GetRandomPositionHorizontal(),GetRandomPositionVertical());
			hit = Physics2D.Raycast(randPosition, Vector2.zero);
		}while(hit.rigidbody != null);
		return randPosition;
	}

	/// <summary>
	/// y is exactly TOP or BOTTOM and x is random between LEFT and RIGHT; the vertical variant
	/// below swaps the axes.
	/// </summary>
	Vector3 GetRandomPositionHorizontal()
	{
		float y = (float)UtilsCustom.getInstance().ChooseRandomlyBetweenTwoObjects(screenLimits["TOP"],screenLimits["BOTTOM"]);
		return new Vector3(UnityEngine.Random.Range(screenLimits["LEFT"],screenLimits["RIGHT"]),y);
	}
	Vector3 GetRandomPositionVertical()
	{
		float x = (float)UtilsCustom.getInstance().ChooseRandomlyBetweenTwoObjects(screenLimits["LEFT"],screenLimits["RIGHT"]);
		return new Vector3(x,UnityEngine.Random.Range(screenLimits["BOTTOM"],screenLimits["TOP"]));
	}

	/// <summary>
	/// Unit direction to the screen center, scaled by a random speed between min and max plus 0.5,
	/// so even a speed of 0 gives 0.5.
	/// </summary>
	public Vector2 GetForceToCenter(Vector3 position, float minVelocity, float maxVelocity)
	{		
		position.z = 1;
		return (Vector2)((screenCenter - position).normalized*(UnityEngine.Random.Range(minVelocity,maxVelocity) + 0.5f));
	}

	/// <summary>
	/// Unit direction from the ship to the position, scaled to 10, which pushes the object straight
	/// away from the ship.
	/// </summary>
	public Vector2 GetForceToOuterSpace(Vector3 position)
	{
		position.z = 1;
		return ((Vector2)position -(Vector2)geInstantiatedSpaceShip.transform.position).normalized*10f;
	}

	/// <summary>
	/// On an asteroid hit, failExercise is false, so RestartMove also rebuilds asteroids and
	/// answers for the same play. On a wrong answer, FailExercise clears the board and advances the
	/// game, so RestartMove only brings back the ship.
	/// </summary>
	public void KillSpaceShip(bool failExercise)
	{
		if(GEInstantiateHeartController)
			GEInstantiateHeartController.GetComponent<HeartsController>().RemoveLive();
		StartCoroutine(RestartMove(!failExercise));
		if(failExercise)
			FailExercise(geInstantiatedSpaceShip);
	}

	/// <summary>
	/// Clears the board 1 s after the crash and respawns 2 s later. The ship always respawns, even
	/// when the round was failed.
	/// </summary>
	IEnumerator RestartMove(bool respawn)
	{
		yield return new WaitForSeconds(1f);
		geInstantiatedAsteroidMgr.GetComponent<AsteroidManagerIngles5b>().RemoveAsteroids();
		geInstantiatedAnswerMgr.GetComponent<AnswerManagerIngles5b>().RemoveAnswers();
		yield return new WaitForSeconds(2f);
		if(respawn)
		{
			geInstantiatedAsteroidMgr.GetComponent<AsteroidManagerIngles5b>().GenerateAsteroids();
			geInstantiatedAnswerMgr.GetComponent<AnswerManagerIngles5b>().ReSpawn();
		}
		geInstantiatedSpaceShip.GetComponent<SpaceShipControllerIngles5b>().ReSpawn();
	}

	/// <summary>
	/// One planet starts in the upper right of the view, at 50 to 90 percent, and drifts to the
	/// lower left over 300 s. Random.Range(0,100) gives 0 to 99, so a second planet appears for the
	/// 26 values 0 to 25. It is a child of the first and moves the opposite way.
	/// </summary>
	void GenerateBackgroundPlanet()
	{
		GameObject geBackgroundPlanet = Instantiator.getInstance().InstantiateObjectAsChildren(backGroundPlanetTemplate,GEInstantiateLevel.transform.GetChild(0).gameObject);
		geBackgroundPlanet.transform.position = Camera.main.ViewportToWorldPoint(new Vector3(UnityEngine.Random.Range(0.5f,0.9f),UnityEngine.Random.Range(0.5f,0.9f),distance));
		geBackgroundPlanet.GetComponent<SpriteRenderer>().sprite = backGroundPlanetTextures[UnityEngine.Random.Range(0,backGroundPlanetTextures.Length)];
		geBackgroundPlanet.transform.localScale *= 0.75f;
		geBackgroundPlanet.transform.eulerAngles = Vector3.forward*UnityEngine.Random.Range(0,360);
		LeanTween.move(geBackgroundPlanet,Camera.main.ViewportToWorldPoint(new Vector3(UnityEngine.Random.Range(0f,0.2f),UnityEngine.Random.Range(0f,0.2f),distance)),300f);

		if(UnityEngine.Random.Range(0,100) > 25)
			return;
		
		GameObject geBackgroundPlanet2 = Instantiator.getInstance().InstantiateObjectAsChildren(backGroundPlanetTemplate,geBackgroundPlanet);
		geBackgroundPlanet2.transform.position = Camera.main.ViewportToWorldPoint(new Vector3(UnityEngine.Random.Range(0f,0.2f),UnityEngine.Random.Range(0f,0.2f),distance));
		geBackgroundPlanet2.GetComponent<SpriteRenderer>().sprite = backGroundPlanetTextures[UnityEngine.Random.Range(0,backGroundPlanetTextures.Length)];
		geBackgroundPlanet2.transform.eulerAngles = Vector3.forward*UnityEngine.Random.Range(0,360);
		LeanTween.move(geBackgroundPlanet2,Camera.main.ViewportToWorldPoint(new Vector3(UnityEngine.Random.Range(0.5f,0.9f),UnityEngine.Random.Range(0.5f,0.9f),distance)),300f);
	}
	private void PlayEnglishAudios()
	{
		
		StartCoroutine(Play());
	}
	
	
	/// <summary>
	/// For tipo above 2 the question audio plays again after the blank is filled; otherwise each
	/// answer's audio plays in turn. Each clip waits its own length, and negative ids are skipped.
	/// </summary>
	private IEnumerator Play(){
		if(actualJugadaRespuestas[move].tipo > 2)
		{
			englishController.startAudio(actualJugadaRespuestas[move].preguntaaudio.ToString());
			yield return new WaitForSeconds(englishController.LenghtAudio(actualJugadaRespuestas[move].preguntaaudio.ToString()));
			englishController.DeleteAudioToSpeak();
		}else
		{
			foreach(int id in actualJugadaRespuestas[move].respuestasaudios){
				if(id<0){
					continue;
				}
				englishController.startAudio(id.ToString());
				yield return new WaitForSeconds(englishController.LenghtAudio(id.ToString()));
				englishController.DeleteAudioToSpeak();
			}
		}
	}
}
