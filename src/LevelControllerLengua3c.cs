/*
 * Runs one answer-choice level. Start loads the question pool for the current level and builds two
 * or three answer gates along the bottom of the screen. Half a second later the first question and
 * its shuffled answers are shown. A choice arrives through OnClickButtonAnswer: a wrong one ends
 * the turn at once, while a right one ends it later when FinishTurnGame(true) is called, as
 * ShipControllerLengua3c does. FinishTurnGame scores the turn and after a delay reaches
 * NextMoving, which drops used questions and refills the pool when it is empty. Enemies spawn on
 * timers up to a cap set by the difficulty and are replaced as they die.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LevelControllerLengua3c : LevelController
{
    //Barra de tiempo de ejercicio
    [Header("PROGRESSBAR")]
    public GameObject progressBarTimerGame;
    /// <summary>
    /// Created once in Start, behind a null check, and parented to this object; NextMoving and
    /// NextExerciseBonus5Level reset its progress.
    /// </summary>
    private GameObject geInstantiateProgressBarTimerGame;

    //audios
    [Header("AUDIOS")]
    public AudioManager audioManager;
    public AudioClip acTakeOff;
    public AudioClip acOpenCloseDoor;
    public AudioClip acExplosion;    
    public AudioClip acGame;

    [Header("EFFECTS GAME")]   
    public GameObject hitParticle;
    public GameObject failParticle;

    //Corazones
    [Header("LIVES")]
    public GameObject GEHeartController;
    /// <summary>
    /// Only created outside the bonus level, so FailExercise checks it before removing a life.
    /// </summary>
    private GameObject geInstantiateHeartController;

    [Header("SPECIFIC GAME")]
    private GameObject geBackGroundMenuPause;
    public GameObject geAnswerLevel;
    private Vector3 instantiateShipPosition1;
    private Vector3 instantiateShipPosition2;
    /// <summary>
    /// The third gate position is only set and used when show3Answers is true.
    /// </summary>
    private Vector3 instantiateShipPosition3;
    /// <summary>
    /// When false, only two gates are built and the answer at position 2 is dropped from every
    /// question.
    /// </summary>
    public bool show3Answers;

    public GameObject geEnemy;
    /// <summary>
    /// Counts the live enemies: StartEnemies raises it and EnemyDie lowers it, and both keep it
    /// within totalEnemies.
    /// </summary>
    private int totalInstantiatedEnemies;
    /// <summary>
    /// The depth from the camera to the fondo_level background, used as the viewport z so that
    /// spawned objects land on that plane.
    /// </summary>
    private float distance;

    // mouse
    [Header("MOUSE PC")]
    public Texture textureMouseNormalPC;
    public Texture textureMouseClickPC;


    //movimientos que quedan por realizar
    [Header("JUGADAS")]
    private List<JugadaRespuestasGeneral> actualJugadaRespuestas = new List<JugadaRespuestasGeneral>();

    //lista de respuestas
    private List<GameObject> myListAnswers = new List<GameObject>();
    private List<GameObject> myListEnemies = new List<GameObject>();

    /// <summary>
    /// Overwritten in Start from the difficulty; zero turns enemies off.
    /// </summary>
    private int totalEnemies = 1;
    // Use this for initialization
    public override void Start()
    {
        base.Start();

        // Each level draws from its own question set and level 5 mixes sets 1 to 4; NextMoving
        // repeats this choice when the pool runs out.
        if (level == 1)
        {
            //Oraciones completas
            actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[] { 1 }, loadCustomQuestion);
        }
        if (level == 2)
        {
            //Oraciones interrogativas 
            actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[] { 2 }, loadCustomQuestion);
        }

        if (level == 3)
        {
            //Oraciones exclamativas 
            actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[] { 3 }, loadCustomQuestion);
        }
        if (level == 4)
        {
            //Oraciones imperativas
            actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[] { 4 }, loadCustomQuestion);
        }
        if (level == 5)
        {
            actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[] { 1, 2, 3, 4 }, loadCustomQuestion);
        }
        GameObject geGameBackGround = GameObject.Find("fondo_level");
        // Only the z component is kept, because ViewportToWorldPoint takes the distance from the
        // camera, not a world z.
        distance = (geGameBackGround.transform.position - Camera.main.transform.position).z;

        if (geInstantiateProgressBarTimerGame == null)
        {
            geInstantiateProgressBarTimerGame = Instantiator.getInstance().InstantiateObject(progressBarTimerGame);
            geInstantiateProgressBarTimerGame.transform.parent = gameObject.transform;
            geInstantiateProgressBarTimerGame.GetComponent<ProgressBarTimerGameController>().Level = gameObject;
        }

        geBackGroundMenuPause = GameObject.Find("GEBackgroundMenuPause");
        // Hidden while playing; ExitGame shows it again.
        if (geBackGroundMenuPause != null) { geBackGroundMenuPause.SetActive(false); }

        //Sonidos
        audioManager = GameObject.Find("_AudioManager").GetComponent<AudioManager>();
        // PlayFX looks effects up by these names; ShipControllerLengua3c plays "Ignicion" and
        // "Explosion".
        audioManager.AddFX("Ignicion", acTakeOff, 1.0f);
        audioManager.AddFX("AbrirCerrarPuertas", acOpenCloseDoor, 0.15f);
        audioManager.AddFX("Explosion", acExplosion, 1.0f);
        audioManager.AddMusica(acGame);
        audioManager.PlayMusica();

        GameObject geGameBackGrounds = GameObject.Find("GEGameBackGround");
        StartOrthographicCamera(geGameBackGrounds, true, Vector3.zero);

        // The bonus level has no lives, so no heart controller is created.
        if (!level5Bonus)
        {
            //Efectos de derrota
            geInstantiateHeartController = Instantiator.getInstance().InstantiateObject(GEHeartController);
            geInstantiateHeartController.GetComponent<HeartsController>().levelcontroller = this;
        }

        if (show3Answers) {
            // Three gates sit at viewport x 0.25, 0.5 and 0.75, 5% above the bottom; two gates sit
            // at 0.35 and 0.65.
            instantiateShipPosition1 = Camera.main.ViewportToWorldPoint(new Vector3(0.25f, 0.05f, distance));
            instantiateShipPosition2 = Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 0.05f, distance));
            instantiateShipPosition3 = Camera.main.ViewportToWorldPoint(new Vector3(0.75f, 0.05f, distance));

        } else {
            instantiateShipPosition1 = Camera.main.ViewportToWorldPoint(new Vector3(0.35f, 0.05f, distance));
            instantiateShipPosition2 = Camera.main.ViewportToWorldPoint(new Vector3(0.65f, 0.05f, distance));
        }

        // Creation order fixes the indices in myListAnswers, which SetAnswers fills by position.
        GameObject geInstantiateGateLevelF = Instantiator.getInstance().InstantiateObjectAtPosition(geAnswerLevel, instantiateShipPosition1);
        geInstantiateGateLevelF.GetComponent<AnswerControllerLengua3c>().lvlController = this;
        myListAnswers.Add(geInstantiateGateLevelF);

        geInstantiateGateLevelF = Instantiator.getInstance().InstantiateObjectAtPosition(geAnswerLevel, instantiateShipPosition2);
        geInstantiateGateLevelF.GetComponent<AnswerControllerLengua3c>().lvlController = this;
        myListAnswers.Add(geInstantiateGateLevelF);

        if (show3Answers) {
            geInstantiateGateLevelF = Instantiator.getInstance().InstantiateObjectAtPosition(geAnswerLevel, instantiateShipPosition3);
            geInstantiateGateLevelF.GetComponent<AnswerControllerLengua3c>().lvlController = this;
            myListAnswers.Add(geInstantiateGateLevelF);
        }

        KeyListener.StartKeyListener();

        // The int overload of Random.Range excludes its upper bound, so move is an index into the
        // pool.
        move = Random.Range(0, actualJugadaRespuestas.Count);

        // The cast truncates: a difficulty of 2.7 gives 2 enemies.
        totalEnemies = (int)getActualDifficulty();

        StartCoroutine(WaitForStartSecuencialSpeak(0.5f));
    }

    IEnumerator WaitForStartSecuencialSpeak(float sec)
    {
        yield return new WaitForSeconds(sec);
        startGame = true;

        SetAnswers(actualJugadaRespuestas[move]);
        SetQuestion(actualJugadaRespuestas[move].pregunta);

        if (level5Bonus)
        {
            startGame = true;
            ContinueGameTime();
        }
        else
        {
            PauseGameTime(false);
        }
    }

    // Update is called once per frame
    public override void Update()
    {
        if (!waitToFinish)
        {
            base.Update();
        }
    }

    /// <summary>
    /// Fills the gates with the question's answers in random order, while each gate keeps the
    /// answer's original index for OnClickButtonAnswer to compare with indicerespuestacorrecta[0];
    /// the answers left after skipping must not outnumber the gates.
    /// </summary>
    private void SetAnswers(JugadaRespuestasGeneral ListRespuestasAux)
    {
        List<Answer> listAnswersAux = new List<Answer>();
        Answer answerAux = new Answer();

        for (int i = 0; i < ListRespuestasAux.respuestas.Count; i++)
        {
            // With two gates the answer at position 2 is skipped, so it is never offered.
            if (!show3Answers && i == 2) {
                continue;
            }

            answerAux = new Answer();
            answerAux.setAnswer(ListRespuestasAux.respuestas[i].ToString());
            answerAux.setAnswerIndex(i);
            listAnswersAux.Add(answerAux);
        }

        int count = listAnswersAux.Count;

        // Each pass takes a random remaining answer and removes it. With answers [0,1,2], drawing
        // 1 and then 0 leaves 2 for the last gate, so the gates hold 1, 0 and 2.
        for (int i = 0; i < count; i++)
        {
            int random = Random.Range(0, count - i);
            myListAnswers[i].GetComponent<AnswerControllerLengua3c>().answerIndex = listAnswersAux[random].getAnswerIndex();
            myListAnswers[i].GetComponent<AnswerControllerLengua3c>().answerText = listAnswersAux[random].getAnswer();
            myListAnswers[i].GetComponent<AnswerControllerLengua3c>().OpenGate();
            listAnswersAux.RemoveAt(random);

        }

        // This runs for every question; the cap check inside StartEnemies keeps repeated calls
        // from going past totalEnemies.
        if (totalEnemies != 0)
        {
            Invoke("StartEnemies", Random.Range(0.5f, 1.5f));
        }
    }

    /// <summary>
    /// Spawns one enemy just outside a random side of the screen and reschedules itself every 0.5
    /// to 1.5 s until the live count reaches totalEnemies.
    /// </summary>
    void StartEnemies()
    {
        if (totalEnemies != 0 && totalInstantiatedEnemies < totalEnemies)
        {
            float randomHigh =0;

            // The height is a viewport fraction between 0.40 and 0.70 when ads are shown, or up to
            // 0.80 otherwise.
            if (SystemConfig.getInstance().ShowAds())
            {
                randomHigh = Random.Range(0.70f, 0.40f);
            }
            else
            {
                randomHigh = Random.Range(0.80f, 0.40f);
            }

            // The x values -0.05 and 1.05 lie just outside the view; both points are passed to the
            // enemy as the ends of its path.
            Vector3 pointLeftScreen = Camera.main.ViewportToWorldPoint(new Vector3(-0.05f, randomHigh, distance));
            Vector3 pointRightScreen = Camera.main.ViewportToWorldPoint(new Vector3(1.05f, randomHigh, distance));

            // A value of 1 starts the enemy on the right, heading left.
            int directToRandom = Random.Range(0, 2);
            GameObject geInstantiateEnemie;

            if (directToRandom == 1)
            {
                geInstantiateEnemie = Instantiator.getInstance().InstantiateObjectAtPosition(geEnemy, pointRightScreen);
                geInstantiateEnemie.GetComponent<EnemyControllerLengua3c>().directoToLeft = true;
            }
            else
            {
                geInstantiateEnemie = Instantiator.getInstance().InstantiateObjectAtPosition(geEnemy, pointLeftScreen);
                geInstantiateEnemie.GetComponent<EnemyControllerLengua3c>().directoToLeft = false;
            }

            geInstantiateEnemie.GetComponent<EnemyControllerLengua3c>().lvlController = this;
            geInstantiateEnemie.GetComponent<EnemyControllerLengua3c>().pointLeftScreen = pointLeftScreen;
            geInstantiateEnemie.GetComponent<EnemyControllerLengua3c>().pointRightScreen = pointRightScreen;


            myListEnemies.Add(geInstantiateEnemie);

            totalInstantiatedEnemies++;
            if (totalInstantiatedEnemies < totalEnemies)
            {
                Invoke("StartEnemies", Random.Range(0.5f, 1.5f));
            }
        }
    }

    /// <summary>
    /// Called when an enemy dies; it schedules a replacement 1.5 to 2.5 s later, so the enemy count
    /// refills while the level runs.
    /// </summary>
    public void EnemyDie(GameObject geEnemieAux)
    {
        myListEnemies.Remove(geEnemieAux);
        totalInstantiatedEnemies--;
        if (totalInstantiatedEnemies < totalEnemies)
        {
            Invoke("StartEnemies", Random.Range(1.5f, 2.5f));
        }
    }
    private void SetQuestion(string question)
    {
        menuGames.menuGamesPanelGame.SetTextQuestion(question);
    }

    private void NextMoving()
    {
		// On the bonus level each question gets a fresh timer with a minimum of 20.
		if (level5Bonus) {
			SetMinTimeExcersice (20);
			geInstantiateProgressBarTimerGame.GetComponent<ProgressBarTimerGameController>().ResetProgressTime();
		}

        // The answered question is removed before the next pick, so no question repeats until the
        // pool is used up.
        actualJugadaRespuestas.RemoveAt(move);

       
        if (actualJugadaRespuestas.Count == 0)
        {
            if (level == 1)
            {
                actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[] { 1 }, loadCustomQuestion);
            }
            if (level == 2)
            {
                //Oraciones interrogativas
                actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[] { 2 }, loadCustomQuestion);
            }

            if (level == 3)
            {
                //Oraciones exclamativas
                actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[] { 3 }, loadCustomQuestion);
            }
            if (level == 4)
            {
                //Oraciones imperativas
                actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[] { 4 }, loadCustomQuestion);
            }
            if (level == 5)
            {
                actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[] { 1, 2, 3, 4 }, loadCustomQuestion);
            }
        }

		// The new question is picked from the pool, which the refill above keeps from being empty.
		move = UnityEngine.Random.Range(0, actualJugadaRespuestas.Count);
        SetQuestion(actualJugadaRespuestas[move].pregunta);
        SetAnswers(actualJugadaRespuestas[move]);
    }

    public void OnClickButtonAnswer(GameObject geAnswer, int answerindex)
    {
        // Only the first entry of indicerespuestacorrecta is checked.
        if (answerindex == actualJugadaRespuestas[move].indicerespuestacorrecta[0])
        {
			geAnswer.GetComponent<AnswerControllerLengua3c>().ThrowOff();
        }
        else
        {
			geAnswer.GetComponent<AnswerControllerLengua3c>().EffectErrorShip();
            // A right answer does not end the turn here; FinishTurnGame(true) comes later, for
            // example from ShipControllerLengua3c when a ship reaches GEBlockUp.
            FinishTurnGame(false);
        }

		// Every gate collects its ships after any choice, right or wrong.
		foreach(GameObject geAnswerAux in myListAnswers){
			
			geAnswerAux.GetComponent<AnswerControllerLengua3c>().CollectShips();
		}
			
    }

	/// <summary>
	/// Scores the turn, counts it through NextExercise, pauses game time and hands over to
	/// WaitForStartContinueExercise after 2 s.
	/// </summary>
	public void FinishTurnGame(bool right){		
		if(right){ 			
			RightPosition();
		}
		else{			
			FailExercise(null);
		}

		NextExercise (right);
		PauseGameTime(true);

		StartCoroutine(WaitForStartContinueExercise(2.0f));
	}

    public override void RightPosition(GameObject GEButton = null)
    {
        base.RightPosition(GEButton);
    }

    public override void FailExercise(GameObject geShipAux)
    {     
        // The heart controller is null on the bonus level, so there no life is lost.
        if(geInstantiateHeartController){geInstantiateHeartController.GetComponent<HeartsController>().RemoveLive();}

        base.FailExercise(geShipAux);
    }
    IEnumerator WaitForStartContinueExercise(float sec)
    {
        yield return new WaitForSeconds(sec);
        // On a normal level, when exerciseNow equals exercise, only startGame is set and no
        // further question is loaded; in every other case the next question follows 0.1 s later.
        if (!level5Bonus && exerciseNow == exercise) {
            startGame = true;
		}else {
			StartCoroutine(WaitForNextMoving(0.1f));
		}
    }

    IEnumerator WaitForNextMoving(float sec)
    {
        yield return new WaitForSeconds(sec);
        // On the bonus level game time resumes here, just before the next question loads.
        if (level5Bonus) { ContinueGameTime(); }
        NextMoving();
    }

    public void FinishAnimationShipsOnGate() {
        // Outside the bonus level game time resumes only once the ships' gate animation has
        // finished.
        if (!level5Bonus) { ContinueGameTime(); }
    }

    public override void NextExerciseBonus5Level(bool timeout, bool excersiceRight)
    {
        base.NextExerciseBonus5Level(timeout, excersiceRight);

        //Si se ha acabado el tiempo para este ejercicio, le cuento como mal y continúo con el siguiente.
        if (timeout)
        {
            // When the question timer runs out, the answer counts as wrong, the ships are
            // collected and the next question follows after 1 s.
            PauseGameTime(false);
            NextExercise(false);
            Vibrate();
            audioManager.PlayFX("Fail");         

            foreach (GameObject geAnswerAux in myListAnswers)
            {
                geAnswerAux.GetComponent<AnswerControllerLengua3c>().CollectShips();
            }

			StartCoroutine(WaitForStartContinueExercise(1.0f));
        }

        // The progress bar resets on every call, with or without a timeout.
        geInstantiateProgressBarTimerGame.GetComponent<ProgressBarTimerGameController>().ResetProgressTime();
        PauseGameTime(false);
    }


    //Llamado desde el boton IconClose en el scene Level
    public override void ExitGame()
    {
        audioManager.Destroy();

        // Cancelling pending Invokes stops any scheduled StartEnemies from spawning after the
        // objects are destroyed.
        CancelInvoke();
        Instantiator.getInstance().DestroyAllGameObjects();
        StopOrthographicCamera();

        //Recuerdo que este método es llamado cuando exito exitGame en el componente de menuGames
        if (geBackGroundMenuPause != null) { geBackGroundMenuPause.SetActive(true); }

        base.ExitGame();
    }

    //Informacion que devuelve al dar play comprueba que tenemos bien la informacion de los csv cargado en el controlador correspondiente al level
    public override string getPlayDescription()
    {
        // Describes the question currently on screen, taken from the current move.
        return actualJugadaRespuestas[move].ToString();
    }
}
