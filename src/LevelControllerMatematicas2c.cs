/*
 * Runs the balloon math minigame. Start loads the moves for the current level, sets up the HUD,
 * lives, sounds, background, clouds and screen-relative spawn bounds, then shows the first
 * question after a short delay. SetAnswers spawns one balloon per answer, releasing them one after
 * another, and starts periodic seagull spawns. A balloon click comes back through OnClickButton,
 * which plays right or fail feedback, locks all balloons and, through
 * WaitForStartContinueExercise, either resumes play or clears the round and moves on with
 * NextMoving. The move index `move` and the list `actualJugadaRespuestas` are shared by every step
 * and must stay in sync.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LevelControllerMatematicas2c : LevelController 
{
	//PROGRESSBAR
	[Header("PROGRESSBAR")]
	public GameObject progressBarTimerGame ;
	private GameObject GEInstantiateProgressBarTimerGame ;

	//AUDIOS
	[Header("AUDIOS")]
	public AudioManager audioManager;
	public AudioClip gameMusic ;
	public AudioClip seagullTouchSound ;
	public AudioClip moveSeagullSound ;
	public AudioClip ballonsExplossion1Sound ;
	public AudioClip ballonsExplossion2Sound ;
	public AudioClip deflatingBallonSound ;

	//COMPONENTS
	[Header("EFFECTS GAME")]
	public GameObject geEffectRightAnswer;
	public GameObject geEffectFailAnswer;

	//HEART CONTROLLER
	[Header("LIVES")]
	public GameObject GEHeartController ;
	private GameObject GEInstantiateHeartController ;

	//BACKGROUND PREFS
	public GameObject geBackGroundGame ;
	public Sprite sprtBackGroundGame ;


	//OBJECTS TO INSTANTIATE
	public GameObject geBalloon;
	public GameObject seagullTemplate ;
	public Transform[] seagullGeneratePositions ;
	private GameObject geGroupBallons ;

	//PREFS
	private Sprite backgroundold ;

	private GameObject geBackGroundPause ;
	/// <summary>
	/// Depth from the camera to the pause background, used as the z of every ViewportToWorldPoint
	/// call so spawn points lie in that plane.
	/// </summary>
	private float distance ;

	/// <summary>
	/// World-space x range and y for spawning balloons, computed in Start and reused by
	/// GetPositionBalloon.
	/// </summary>
	private float instantiateBalloonsStart ;
	private float instantiateBalloonsFinish ;
	private float instantiateBalloonsY ;

	//CLOUDS
	[Header("CLOUDS")]
	public GameObject geClouds;
	private GameObject geInstantiateClouds;
	public bool windsToLeft;


	//MOUSE
	[Header("MOUSE PC")]
	public Texture textureMouseNormalPC;
	public Texture textureMouseClickPC;

	//JUGADAS
	[Header("JUGADAS")]
	private List<JugadaRespuestasGeneral> actualJugadaRespuestas = new List<JugadaRespuestasGeneral> ();

	//SPECIFIC GAME
	[Header("SPECIFIC GAME")]
	public int extraAnswerFails = 2 ;

	public override void Start () 
	{
		base.Start ();
		KeyListener.StartKeyListener () ;

		///JUGADAS MATHCAL
		if(level == 1)
		{
			// Levels 1 to 4 each draw from their own move set; level 5 mixes all four sets.
			actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[]{1 },loadCustomQuestion);
		}
		if(level == 2)
		{
			actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[]{2 },loadCustomQuestion);
		}
		if(level == 3)
		{
			actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[]{3 },loadCustomQuestion);
		}
		if(level == 4)
		{
			actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[]{4 },loadCustomQuestion);
		}
		if(level == 5)
		{
			actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[]{1, 2, 3, 4},loadCustomQuestion);
		}

		geBackGroundPause = GameObject.Find ("fondo_level") ;
		distance = (geBackGroundPause.transform.position - Camera.main.transform.position).z;

		//INSTANTIATE HUD
		GEInstantiateProgressBarTimerGame = GameObject.Instantiate (progressBarTimerGame) ;
		GEInstantiateProgressBarTimerGame.GetComponent<ProgressBarTimerGameController>().Level=this.gameObject;

		//INSTANTIATE LIVES
		if (level5Bonus == false) 
		{
			// Lives are only shown outside the bonus level, so GEInstantiateHeartController stays
			// null there and FailExercise checks it.
			GEInstantiateHeartController = GameObject.Instantiate (GEHeartController) ;
			GEInstantiateHeartController.transform.parent = this.gameObject.transform ;
			GEInstantiateHeartController.GetComponent<HeartsController> ().levelcontroller = this;
		}

		///SOUNDS
		audioManager = GameObject.Find ("_AudioManager").GetComponent<AudioManager> ();	
		audioManager.AddFX ("BallonExplosion1", ballonsExplossion1Sound);
		audioManager.AddFX ("BallonExplosion2", ballonsExplossion2Sound);
		audioManager.AddFX ("SeagullTouch", seagullTouchSound);
		audioManager.AddFX ("MoveSeagull", moveSeagullSound);
		audioManager.AddFX ("DeflatingBallon", deflatingBallonSound);
		audioManager.AddMusica(gameMusic);
		audioManager.PlayMusica ();

		//INSTANTIATE GAMEOBJECTS
		move = Random.Range (0, actualJugadaRespuestas.Count);
		// Empty parent for all balloons, so the whole set can be walked or disabled at once.
		geGroupBallons = Instantiator.getInstance().InstantiateObjectAtOrigin(new GameObject()) ;
		geGroupBallons.name = "GEGroupBallons" ;
		GameObject geInstantiateBackgroundGame = Instantiator.getInstance().InstantiateObjectAsChildrenAtPosition (geBackGroundGame, geBackGroundPause, geBackGroundPause.transform.position + Vector3.up) ;
		geInstantiateBackgroundGame.GetComponent<SpriteRenderer> ().sprite = sprtBackGroundGame ;
		geInstantiateBackgroundGame.transform.localPosition = Vector3.zero ;
		StartOrthographicCamera(geInstantiateBackgroundGame, true);

		//INSTANTIATE CLOUDS
		geInstantiateClouds = Instantiator.getInstance ().InstantiateObjectAtPosition (geClouds, Vector3.zero);
		geInstantiateClouds.GetComponent<MovingClouds>().cloudsToLeft = windsToLeft;
		geInstantiateClouds.GetComponent<MovingClouds>().StartClouds();

		//SPAWN POINTS
		GameObject upBorder = GameObject.Find ("TopBorder");
		// Places the top border above the visible area, at 128% of the viewport height; balloons
		// that touch it are sent back to the bottom.
		upBorder.transform.position = Camera.main.ViewportToWorldPoint(new Vector3(0.25f, 1.28f, distance));
		// Balloons spawn between 20% and 80% of the screen width, 5% below the bottom edge, so
		// they rise into view.
		instantiateBalloonsStart = Camera.main.ViewportToWorldPoint (new Vector3 (0.2f, 1, distance)).x;
		instantiateBalloonsFinish = Camera.main.ViewportToWorldPoint (new Vector3 (0.8f, 1, distance)).x;
		instantiateBalloonsY = Camera.main.ViewportToWorldPoint(new Vector3(0, -0.05f, distance)).y;

		//AUDIO
		StartCoroutine (WaitForStartSecuencialSpeak (0.5f));
	}

	/// <summary>
	/// Delays the first question by `sec` seconds; on the bonus level it also resumes the game
	/// timer.
	/// </summary>
	private IEnumerator WaitForStartSecuencialSpeak(float sec)
	{
		yield return new WaitForSeconds (sec) ;
		startGame = true;

		//FIRST MOVE
		SetAnswers (actualJugadaRespuestas[move]);
		SetQuestion (actualJugadaRespuestas[move].pregunta);

		if (level5Bonus == true) 
		{
			startGame = true ;
			ContinueGameTime ();
		}
	}

	public override void Update()
	{
		// While the base class waits to finish, its per-frame update is skipped.
		if (!waitToFinish) 
		{
			base.Update ();
		}
	}

	private void SetQuestion(string pregunta)
	{
		menuGames.menuGamesPanelGame.SetTextQuestion(pregunta);
	}

	private void SetAnswers(JugadaRespuestasGeneral ListRespuestasAux)
	{
		//Instantiate Elements
		InvokeRepeating ("GenerateSeagull", 3.0f, Mathf.Lerp (10, 5, difficulty));
		List<Answer> respuestasParaHeli = new List<Answer> ();
		respuestasParaHeli = UtilsCustom.getInstance().GetAnswersRandomMath(ListRespuestasAux, extraAnswerFails, false, true);
		int totalAnswers = respuestasParaHeli.Count;
		for (int i = 0; i < totalAnswers; i++)
		{
			// Random pick among the answers still left; removing it at the end of the loop means
			// each answer gets exactly one balloon, in a shuffled order.
			int randomIndex = Random.Range (0, totalAnswers - i);
			GameObject newBalloon = Instantiator.getInstance ().InstantiateObjectAsChildrenAtPosition (geBalloon, geGroupBallons, new Vector3(Random.Range(instantiateBalloonsStart,instantiateBalloonsFinish), instantiateBalloonsY, 0)) ;
			// Held kinematic so it waits at the bottom until WaitForStartAnimation releases it.
			newBalloon.GetComponent<Rigidbody2D>().isKinematic = true ;
			newBalloon.GetComponent<BalloonControllerMatematicas2c> ().lvlController = this ;
			newBalloon.GetComponentInChildren<TextMesh> ().text = respuestasParaHeli[randomIndex].getAnswer () ;
			newBalloon.GetComponent<BalloonControllerMatematicas2c> ().answerIndex = respuestasParaHeli[randomIndex].getAnswerIndex () ;
			//Start flying behavior
			StartCoroutine (WaitForStartAnimation (newBalloon, i * 1.5f));
			respuestasParaHeli.RemoveAt (randomIndex);
		}
	}

	IEnumerator WaitForStartAnimation(GameObject geBalloonAux, float sec)
	{
		yield return new WaitForSeconds (sec) ;
		// The balloon may already be destroyed when the wait ends, so each use is guarded.
		if (geBalloonAux != null)
			geBalloonAux.GetComponent<Rigidbody2D>().isKinematic = false ;
		if (geBalloonAux != null)
			geBalloonAux.GetComponent<Rigidbody2D> ().AddForce (new Vector2(0, 50)) ;
	}

	private void NextMoving()
	{
		//SET FOR BONUS LEVEL
		if (level5Bonus == true) 
		{
			// On the bonus level each new question resets the minimum time and the progress bar.
			SetMinTimeExcersice (40);
			GEInstantiateProgressBarTimerGame.GetComponent<ProgressBarTimerGameController> ().ResetProgressTime ();
		}

		//Delete Excersice
		actualJugadaRespuestas.RemoveAt (move);

		///IF THE EXCERSICE DONT HAVE MORE EXERCICES
		if (actualJugadaRespuestas.Count == 0) 
		{
			if (level == 1)
			{
				actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[]{1 },loadCustomQuestion);
			}
			if(level == 2)
			{
				actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[]{2 },loadCustomQuestion);
			}
			if(level == 3)
			{
				actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[]{3 },loadCustomQuestion);
			}
			if(level == 4)
			{
				actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[]{4 },loadCustomQuestion);
			}
			if(level == 5)
			{
				actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[]{1, 2, 3, 4},loadCustomQuestion);
			}
		}
		// Random.Range with an int upper bound excludes it, so move is always a valid index of a
		// non-empty list.
		move = Random.Range (0, actualJugadaRespuestas.Count);
		SetAnswers (actualJugadaRespuestas [move]);
		SetQuestion (actualJugadaRespuestas [move].pregunta);
	}

	public void OnClickButton(GameObject geBallooon, int answerindex)	
	{
		// Only the first entry of indicerespuestacorrecta is checked, so only one balloon per move
		// counts as correct.
		if (answerindex == actualJugadaRespuestas[move].indicerespuestacorrecta[0])
		{
			geBallooon.GetComponent<BalloonControllerMatematicas2c> ().RightBalloon () ;
			this.RightPosition (geBallooon);
		}
		else
		{
			geBallooon.GetComponent<BalloonControllerMatematicas2c> ().FailBalloon () ;
			this.FailExercise (geBallooon);
		}
	}

	/// <summary>
	/// Plays the right-answer feedback, pauses the timer and disables every balloon in the group so
	/// no second answer can be given before WaitForStartContinueExercise decides what comes next.
	/// </summary>
	public override void RightPosition (GameObject GEButton = null)
	{
		audioManager.PlayFX ("BallonExplosion1");
		Instantiate (geEffectRightAnswer, GEButton.transform.position, Quaternion.identity);
		base.RightPosition (GEButton);
		PauseGameTime (false);
		this.NextExercise (true);
		DisableAllInstantiatedBalloonsColliders ();
		StartCoroutine (WaitForStartContinueExercise (0.5f));
	}

	/// <summary>
	/// Same locking sequence as RightPosition; a life is removed only when the hearts HUD exists,
	/// which is outside the bonus level.
	/// </summary>
	public override void FailExercise (GameObject GEButton)
	{
		Instantiate (geEffectFailAnswer, GEButton.transform.position, Quaternion.identity);
		if (GEInstantiateHeartController)
		{
			GEInstantiateHeartController.GetComponent<HeartsController> ().RemoveLive ();
		}
		audioManager.PlayFX ("DeflatingBallon");
		base.FailExercise (GEButton);
		PauseGameTime (false);
		this.NextExercise (true);
		DisableAllInstantiatedBalloonsColliders ();
		StartCoroutine (WaitForStartContinueExercise (0.5f));
	}

	/// <summary>
	/// A timeout is handled like an unanswered question: the exercise advances through the base
	/// class, the device vibrates and the round is cleared. In every case the progress bar is
	/// reset.
	/// </summary>
	public override void NextExerciseBonus5Level(bool timeout, bool excersiceRight)
	{
		base.NextExerciseBonus5Level (timeout, excersiceRight);
		if (timeout)
		{
			PauseGameTime (false);
			base.NextExercise (false);
			Vibrate () ;
			DisableAllInstantiatedBalloonsColliders ();
			StartCoroutine (WaitForStartContinueExercise (0.5f));
		}

		GEInstantiateProgressBarTimerGame.GetComponent<ProgressBarTimerGameController> ().ResetProgressTime ();
		PauseGameTime (false);
	}

	/// <summary>
	/// If not on the bonus level and exerciseNow equals exercise, play resumes by setting
	/// startGame. Otherwise the round is cleared: invokes are cancelled, which also stops seagull
	/// spawning, and the remaining balloons fail one by one.
	/// </summary>
	private IEnumerator WaitForStartContinueExercise(float sec)
	{
		yield return new WaitForSeconds (sec) ;
		if (level5Bonus == false && exerciseNow == exercise) 
		{
			startGame = true ;
		}
		else
		{
			//Cancelamos todos los invokes del juego y coorutinas
		    CancelInvoke();
			StopCoroutine("WaitForStartAnimation");//Corrutinas
			float delay = 0.1f;
			// The clicked balloon has already left the group, so only unanswered balloons are
			// failed, at 0.1 s, 0.3 s, 0.5 s and so on.
			foreach (Transform balloon in geGroupBallons.transform) 
			{
				if (balloon.gameObject != null) 
				{
					StartCoroutine(balloon.GetComponent<BalloonControllerMatematicas2c>().FailBallonAndDestroy(delay));
					delay += 0.2f;
				}
			}
			// Two seconds covers the staggered deflations of the round before the next question
			// starts.
			StartCoroutine (WaitForNextMoving(2));
		}
	}
	private IEnumerator WaitForNextMoving(float sec)
	{
		yield return new WaitForSeconds (sec) ;
		ContinueGameTime ();	
		NextMoving();
	}

	//SALIR COMPLETAMENTE DEL MINIJUEGO
	public override void ExitGame()
	{
		audioManager.Destroy ();
		geInstantiateClouds.GetComponent<MovingClouds> ().DestroyClouds ();
		Destroy (GEInstantiateProgressBarTimerGame);
		Destroy (GEInstantiateHeartController);
		Instantiator.getInstance ().DestroyAllGameObjects ();
		StopOrthographicCamera ();
		base.ExitGame ();
	}

	//FUNCTIONS PERSONAL
	public override string getPlayDescription()
	{
		return actualJugadaRespuestas[move].ToString();
	}

	/// <summary>
	/// Gives the same random bottom position used at spawn; balloons call it to respawn after a
	/// seagull hit or the top border.
	/// </summary>
	public Vector3 GetPositionBalloon()
	{
		return new Vector3(Random.Range(instantiateBalloonsStart,instantiateBalloonsFinish), instantiateBalloonsY, 0) ;
	}

	private void GenerateSeagull()
	{
		// Spawn points are scene transforms; a name containing "r" makes the seagull fly LEFT, any
		// other name makes it fly RIGHT.
		Transform seagullPosition = seagullGeneratePositions [Random.Range (0, seagullGeneratePositions.Length)];
		GameObject geSeagull = Instantiator.getInstance ().InstantiateObjectAtPosition (seagullTemplate, seagullPosition.position);
		geSeagull.GetComponent<SeagullControllerMatematicas2c> ().direction = seagullPosition.name.Contains("r") ? SeagullControllerMatematicas2c.Directions.LEFT : SeagullControllerMatematicas2c.Directions.RIGHT ;
		// The difficulty is passed as the seagull's velocity, which that class uses as a duration:
		// a larger value makes the flight slower.
		geSeagull.GetComponent<SeagullControllerMatematicas2c> ().velocity = getActualDifficulty () ;
	}

	/// <summary>
	/// Walks the balloon group and turns off each balloon's collider so clicks no longer reach any
	/// of them.
	/// </summary>
	private void DisableAllInstantiatedBalloonsColliders()
	{
		foreach (Transform balloon in geGroupBallons.transform) 
		{
			if (balloon.gameObject)
			{
				balloon.GetComponent<Collider2D>().enabled = false ;
			}
		}
	}
}
