/*
 * Runs a snake word game. Start builds the level: block layout, walls, hearts, snake, timer and
 * sounds. Half a second later it spreads answer satellites around the snake and shows the question
 * with its answers blanked out. FinishAnswer receives eaten satellites and checks them in order
 * against the correct indexes, highlighting found words; once all are found it speeds the snake up
 * and moves on through NextMoving. Wrong picks and block hits go through DieSnake and the base
 * failure handling, star pickups run BonusStar's timed effects, and ExitGame undoes the scene
 * changes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LevelControllerIngles6 : LevelController
{
    [Header("PROGRESSBAR")]
    public GameObject progressBarTimerGame;
    /// <summary>
    /// Timer bar instance created in Start; NextMoving and NextExerciseBonus5Level restart its
    /// progress and ExitGame destroys it.
    /// </summary>
    private GameObject geInstantiateProgressBarTimerGame;

    [Header("AUDIOS")]
    public AudioManager AudioManager;
    public AudioClip hitSound;
    public AudioClip failSound;
    public AudioClip eatSatelliteSound;
    public AudioClip getStarSound;
    public AudioClip destroySnakeSound;
    public AudioClip sacarBolaSound;
    public AudioClip golpeEstrellaSound;
    public AudioClip gameMusic;

    [Header("EFFECTS GAME")]
    public GameObject GEEffectRightAnswer;
    public GameObject GEEffectFailAnswer;

    [Header("LIVES")]
    public GameObject GEHeartController;
    /// <summary>
    /// Created only when level5Bonus is off, so every use is null-checked and the bonus mode loses
    /// no lives.
    /// </summary>
    private GameObject GEInstantiateHeartController;

    [Header("SATELITES")]
    public Sprite[] SpritesSateliteBackground;
    /// <summary>
    /// Parent of the answer satellites spawned by SetAnswers; the failure paths destroy its
    /// children to clear the board.
    /// </summary>
    GameObject geGroupSatelite;
    /// <summary>
    /// Candidate spots for answer satellites; SetAnswers uses up one spot per answer.
    /// </summary>
    public List<GameObject> itemsPositions;

    [Header("SNAKE")]
    public GameObject snakeInstantiate;
    public GameObject Snake;
    public GameObject GESnakePosition;
    public GameObject GESatelite;
    public GameObject GEHeadSnake;

    [Header("BONUS")]

    public bool enableBonusGame;
    public Sprite sprtStar;
    /// <summary>
    /// The single star pickup; SetAnswers spawns a new star only while this is null.
    /// </summary>
    private GameObject geStarInstantiate;
    /// <summary>
    /// True while a star bonus runs, which stops SetAnswers from spawning new stars;
    /// WaitForPutBlocks and WaitForResetSnake set it back to false.
    /// </summary>
    public bool bonusStarActive;
    /// <summary>
    /// Speed factor that bonus type 3 restores when it ends; FinishAnswer also writes the raised
    /// speed here.
    /// </summary>
    private float oldspeed;
    public GameObject PopupEstrella;
    public bool bonusactive;

    [Header("SPECIFIC GAME")]
    private GameObject geFondoLevel;
    /// <summary>
    /// Depth from the main camera to the level background, used as z in every ViewportToWorldPoint
    /// call so placed objects land on that plane.
    /// </summary>
    private float distance;
    public Sprite sprtBackGroundGame;


    /// <summary>
    /// Questions left in this round; NextMoving removes the current one and reloads the set once
    /// the list is empty.
    /// </summary>
    private List<JugadaRespuestasGeneral> actualJugadaRespuestas = new List<JugadaRespuestasGeneral>();
    private List<GameObject> myListWalls = new List<GameObject>();
    /// <summary>
    /// Set when every correct answer of the current question has been eaten; while it is true,
    /// ResetGame does not load a new question because WaitForNextMoving will.
    /// </summary>
    public bool wordComplete;
    /// <summary>
    /// Count of correct answers eaten so far for the current question, used as the index into its
    /// indicerespuestacorrecta list; reset to 0 on completion or death.
    /// </summary>
    private int indexAnswerToRight;

    GameObject blocks;

    public override void Start()
    {
        base.Start();

        this.LoadQuestions();

        this.StartOrthographicCamera(2.81f);

        blocks = GameObject.Find("GEGroupBlocks");
        // Chooses the block layout: the level number, or in level5Bonus a random 1 to 3 (the int
        // Random.Range excludes its upper bound, so layout 4 never comes up there). Layout 1 hides
        // every block, layout n keeps only blocks whose names end in n, and the snake start is the
        // matching GEInstantiateSnakePosition object.
        int differentBlocks = level;
        if (level5Bonus)
        {
            differentBlocks = UnityEngine.Random.Range(1, 4);
        }
        if (differentBlocks == 1)
        {
            foreach (Transform child in blocks.transform)
            {
                child.gameObject.SetActive(false);
            }
            GESnakePosition = GameObject.Find("GEInstantiateSnakePosition");
        }
        if (differentBlocks == 2)
        {
            foreach (Transform child in blocks.transform)
            {
                if (!child.name.EndsWith("2"))
                {
                    child.gameObject.SetActive(false);
                }
            }
            GESnakePosition = GameObject.Find("GEInstantiateSnakePosition2");
        }
        if (differentBlocks == 3)
        {
            foreach (Transform child in blocks.transform)
            {
                if (!child.name.EndsWith("3"))
                {
                    child.gameObject.SetActive(false);
                }
            }
            GESnakePosition = GameObject.Find("GEInstantiateSnakePosition3");
        }
        if (differentBlocks == 4)
        {
            foreach (Transform child in blocks.transform)
            {
                if (!child.name.EndsWith("4"))
                {
                    child.gameObject.SetActive(false);
                }
            }
            GESnakePosition = GameObject.Find("GEInstantiateSnakePosition4");
        }

        if (!level5Bonus)
        {
            GEInstantiateHeartController = Instantiate(GEHeartController) as GameObject;
            GEInstantiateHeartController.GetComponent<HeartsController>().levelcontroller = this;
        }
       

        geFondoLevel = GameObject.Find ("fondo_level");
		// The background-to-camera depth is measured first, then only the background's renderer is
		// hidden; the object itself stays in place.
		distance = (geFondoLevel.transform.position - Camera.main.transform.position).z;
		geFondoLevel.GetComponent<SpriteRenderer> ().enabled = false;

        snakeInstantiate = Instantiate(Snake);
        snakeInstantiate.GetComponent<ControllerSnakeIngles6>().lvl1Ingles6 = this;
        snakeInstantiate.transform.parent = gameObject.transform;

        this.geInstantiateProgressBarTimerGame = UnityEngine.Object.Instantiate<GameObject>(this.progressBarTimerGame);
        this.geInstantiateProgressBarTimerGame.GetComponent<ProgressBarTimerGameController>().Level = base.gameObject;

        GameObject geBackGroundGame = GameObject.Find("geBackGroundGame");
        geBackGroundGame.GetComponent<SpriteRenderer>().sprite = sprtBackGroundGame;

        // The walls are pinned to the screen through viewport coordinates: x 0.005 and 0.995 put
        // the side walls just inside the left and right edges, and the bottom wall sits at y
        // 0.005.
        GameObject GELeftWall = GameObject.Find("GELeftWall");
        GELeftWall.transform.position = Camera.main.ViewportToWorldPoint(new Vector3(0.005f, -0.295f, this.distance));

        GameObject GERightWall = GameObject.Find("GERightWall");
        GERightWall.transform.position = Camera.main.ViewportToWorldPoint(new Vector3(0.995f, -0.295f, this.distance));

        GameObject GEUpWall = GameObject.Find("GEUpWall");
        GEUpWall.transform.position = Camera.main.ViewportToWorldPoint(new Vector3(1f, 0.8f, this.distance));
        // When ads are shown, the top wall's y is replaced by GetHeightScreen() while its x and z
        // are kept.
        if (SystemConfig.getInstance().ShowAds())
            GEUpWall.transform.position = new Vector3(GEUpWall.transform.position.x, GetHeightScreen(), GEUpWall.transform.position.z);

        GameObject GEDowntWall = GameObject.Find("GEDowntWall");
        GEDowntWall.transform.position = Camera.main.ViewportToWorldPoint(new Vector3(0.975f, 0.005f, this.distance));

        // Only children named exactly GEBlock are collected, so names with a suffix are left out;
        // inactive children are included because enumerating a Transform covers them too.
        GameObject GEGroupBlocks = GameObject.Find("GEGroupBlocks");
        if (GEGroupBlocks != null && GEGroupBlocks.transform.childCount > 0)
        {
            foreach (Transform child in GEGroupBlocks.transform)
            {
                if (child.gameObject.name.Equals("GEBlock")) 
                {
                    this.myListWalls.Add(child.gameObject);
                }
            }
        }

        // The names registered here are the keys later passed to PlayFX.
        this.AudioManager = GameObject.Find("_AudioManager").GetComponent<AudioManager>();
        this.AudioManager.AddFX("Fail", this.failSound, 1f);
        this.AudioManager.AddFX ("Hit", this.hitSound, 1f);
        this.AudioManager.AddFX ("EatSatellite", this.eatSatelliteSound, 1f);
        this.AudioManager.AddFX ("GetStar", this.getStarSound, 1f);
        this.AudioManager.AddFX ("DestroySnake", this.destroySnakeSound, 1f);
        this.AudioManager.AddFX ("GolpeEstrella", this.golpeEstrellaSound, 1f);
        this.AudioManager.AddFX("NuevaBola", this.sacarBolaSound, 1f);
        this.AudioManager.AddMusica(this.gameMusic);
        this.AudioManager.PlayMusica();

        // Picks a random starting question from the loaded set.
        this.move = UnityEngine.Random.Range(0, this.actualJugadaRespuestas.Count);

        geGroupSatelite = Instantiate(new GameObject()) as GameObject;
        geGroupSatelite.transform.parent = gameObject.transform;
        geGroupSatelite.name = "GEGroupSatelite";

        StartCoroutine(WaitForStartSecuencialSpeak(0.5f));
	}

    /// <summary>
    /// Starts play after the delay, and in level5Bonus also resumes the game timer. It indexes
    /// actualJugadaRespuestas by move, so at least one question must be loaded.
    /// </summary>
    IEnumerator WaitForStartSecuencialSpeak(float sec)
    {
        yield return new WaitForSeconds(sec);
        
        this.startGame = true;
        if (this.level5Bonus)
        {
            ContinueGameTime();
        }
        this.SetAnswers(this.actualJugadaRespuestas[this.move]);
        this.SetQuestion(this.actualJugadaRespuestas[this.move]);
    }

    /// <summary>
    /// Levels 1 to 4 load their own question set and level 5 loads all four together; any other
    /// level leaves the list as it was.
    /// </summary>
    private void LoadQuestions()
    {
        if (this.level == 1)
        {
            this.actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[1] { 1 }, this.loadCustomQuestion, false);
        }
        if (this.level == 2)
        {
            this.actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[1] { 2 }, this.loadCustomQuestion, false);
        }
        if (this.level == 3)
        {
            this.actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[1] { 3 }, this.loadCustomQuestion, false);
        }
        if (this.level == 4)
        {
            this.actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[1] { 4 }, this.loadCustomQuestion, false);
        }
        if (this.level == 5)
        {
            this.actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[4] { 1, 2, 3, 4 }, this.loadCustomQuestion, false);
        }
    }

	/// <summary>
	/// Called with the index of an eaten satellite. Correct answers must come in the order of
	/// indicerespuestacorrecta: with [2, 0], eating satellite 2 raises indexAnswerToRight to 1,
	/// then satellite 0 raises it to 2, which equals the count and completes the question. Eating
	/// satellite 0 first takes the wrong-answer branch.
	/// </summary>
	public void FinishAnswer(Vector3 positionEffect, int answerindexSatelite)
	{
		if (answerindexSatelite == this.actualJugadaRespuestas [this.move].indicerespuestacorrecta [this.indexAnswerToRight]) {
            UnityEngine.Object.Instantiate(this.GEEffectRightAnswer, positionEffect, Quaternion.Euler(90f, 0f, 0f));
            this.AudioManager.PlayFX ("Hit");
            this.AudioManager.PlayFX ("EatSatellite");
			this.indexAnswerToRight++;

            // Runs after the increment so the word just found is shown highlighted.
            this.ResetQuestion(this.actualJugadaRespuestas[this.move]);

            snakeInstantiate.GetComponent<ControllerSnakeIngles6>().AnimationEatSnake();
			// Completion: the exercise is scored and the speed factor rises by 0.1 (1.0 becomes
			// 1.1). The answer audio then plays, and play continues after its length plus 0.5
			// seconds. wordComplete keeps ResetGame from loading a question during that wait.
			if (this.actualJugadaRespuestas[this.move].indicerespuestacorrecta.Count == this.indexAnswerToRight) {
                RightPosition(null);
                this.indexAnswerToRight = 0;
                NextExercise(true);
                PauseGameTime(false);

                this.oldspeed = GEHeadSnake.GetComponent<HeadFollowLineControllerIngles6>().factorspeedSnake + 0.1f;
                GEHeadSnake.GetComponent<HeadFollowLineControllerIngles6>().factorspeedSnake = this.oldspeed;
                Camera.main.GetComponent<AudiosInglesController>().startAudioRespuesta(this.actualJugadaRespuestas[this.move].preguntaaudio);
                float lenght = Camera.main.GetComponent<AudiosInglesController>().LenghtAudioRespuesta(this.actualJugadaRespuestas[this.move].preguntaaudio);
                this.wordComplete = true;
                this.StartCoroutine(this.WaitForStartContinueExercise(lenght + 0.5f));
            }
		} else {
            // Wrong pick: a life is lost if lives exist and the failure is recorded. Unless the
            // game is waiting to finish, the exercise count advances. Every satellite is then
            // blown up and the snake dies.
            if (this.GEInstantiateHeartController != null)
            {
                GEInstantiateHeartController.GetComponent<HeartsController>().RemoveLiveIngles2();
            }
			this.AudioManager.PlayFX ("Fail");
            base.FailExercise(null);
            if (!waitToFinish)
            {
                NextExercise(true);
                PauseGameTime(false);
            }
            if (geGroupSatelite.transform.childCount > 0)
            {
                foreach (Transform child in geGroupSatelite.transform)
                {
                    if (child.gameObject != null)
                    {
                        AudioManager.PlayFX("DestroySnake");
                        UnityEngine.Object.Instantiate(this.GEEffectFailAnswer, child.gameObject.transform.position, Quaternion.Euler(90f, 0f, 0f));
                        Destroy(child.gameObject);
                    }
                }

            }
            // No block flag here, because the satellites, the life and the failure were already
            // handled above.
            DieSnake(positionEffect);
		}
		
	}

    /// <summary>
    /// Plays the death effect at the given spot and tears the snake down with DestroyAll. With
    /// block set, the wrong-answer handling also runs here: satellites cleared, a life lost,
    /// FailExercise and, unless waitToFinish, the next exercise. In both cases progress on the
    /// current question restarts at 0, and if the head is on a cube its triggers are restored after
    /// a wait.
    /// </summary>
    public void DieSnake(Vector3 positionSnake, bool block=false)
    {
		this.AudioManager.PlayFX ("DestroySnake");
          UnityEngine.Object.Instantiate(this.GEEffectFailAnswer, positionSnake, Quaternion.Euler(90f, 0f, 0f));
        snakeInstantiate.GetComponent<ControllerSnakeIngles6>().DestroyAll(GEEffectFailAnswer);

        if (block)
        {
            if (geGroupSatelite.transform.childCount > 0)
            {
                foreach (Transform child in geGroupSatelite.transform)
                {
                    if (child.gameObject != null)
                    {
                        AudioManager.PlayFX("DestroySnake");
                        UnityEngine.Object.Instantiate(this.GEEffectFailAnswer, child.gameObject.transform.position, Quaternion.Euler(90f, 0f, 0f));
                        Destroy(child.gameObject);
                    }
                }

            }
            if (this.GEInstantiateHeartController != null)
            {
                GEInstantiateHeartController.GetComponent<HeartsController>().RemoveLiveIngles2();
            }
            base.FailExercise(null);
            if (!waitToFinish)
            {
                NextExercise(true);
                PauseGameTime(false);
            }
        }

        indexAnswerToRight = 0;
        if (GEHeadSnake.GetComponent<HeadFollowLineControllerIngles6>().onCube)
        {
            GEHeadSnake.GetComponent<HeadFollowLineControllerIngles6>().WaitForRestoreTriggers();
        }
    }

    /// <summary>
    /// Unless the game is waiting to finish, swaps in a fresh snake. After 0.5 seconds the timer
    /// resumes and, if the question was not just completed, a new question replaces the current
    /// one.
    /// </summary>
    public void ResetGame()
    {
        if (!waitToFinish)
        {
            if (snakeInstantiate != null)
            {
                Destroy(snakeInstantiate);
            }
            snakeInstantiate = Instantiate(Snake);
            snakeInstantiate.GetComponent<ControllerSnakeIngles6>().lvl1Ingles6 = this;
            snakeInstantiate.transform.parent = gameObject.transform;

            StartCoroutine(WaitForResetGame(0.5f));
        }
    }

    IEnumerator WaitForResetGame(float sec)
    {
        yield return new WaitForSeconds(sec);
        this.ContinueGameTime();
        if (!this.wordComplete)
            NextMoving();
    }

	/// <summary>
	/// Gives a 20 second bonus and shows a localized popup at the snake's head. Type 1 lets the
	/// blocks be passed, and type 2 and the default case call HacerColaIntocable for that time.
	/// Type 3 doubles the speed factor (1.2 becomes 2.4) until WaitForResetSnake writes the saved
	/// value back.
	/// </summary>
	public void BonusStar (int typebonus)
	{
		this.AudioManager.PlayFX("EatSatellite");
		this.AudioManager.PlayFX ("GetStar");
        UnityEngine.Object.Instantiate(this.GEEffectRightAnswer, this.geStarInstantiate.transform.position, Quaternion.Euler(90f, 0f, 0f));
        float time = 20f;
        bonusStarActive = true;
        switch (typebonus)
        {
            case 1:

                for (int i = 0; i < this.myListWalls.Count; i++)
                {
                    // Blocks carry another name during the bonus and get GEBlock back in
                    // WaitForPutBlocks. They fade to alpha 0.25 over 0.5 s and pulse toward 0.6
                    // from 0.5 s on; a last tween targets full alpha half a second before the 20
                    // seconds end.
                    myListWalls[i].name = "GEBONUSW";
                    LeanTween.alpha(this.myListWalls[i], 0.25f, 0.5f).setEase(LeanTweenType.easeOutBack);
                    LeanTween.alpha(this.myListWalls[i], 0.6f, 0.5f).setEase(LeanTweenType.easeOutBack).setLoopPingPong().setDelay(0.5f);
                    LeanTween.alpha(this.myListWalls[i], 1f, 0.5f).setEase(LeanTweenType.easeOutBack).setDelay(time -0.5f);
                }
                StartCoroutine(WaitForPutBlocks(time));
                GameObject popupbonus = (GameObject)Instantiate(PopupEstrella, GEHeadSnake.transform.position, Quaternion.Euler(0, 0, -5));
                popupbonus.GetComponent<PopupStarControllerIngles6>().Inicializar(LTController.getInstance().getText("ingles6a_bonus_type1"), 1.5f);
                break;
            case 2:
                this.snakeInstantiate.GetComponent<ControllerSnakeIngles6>().HacerColaIntocable(time);
                GameObject popupbonus2 = (GameObject)Instantiate(PopupEstrella, GEHeadSnake.transform.position, Quaternion.Euler(0, 0, -5));
                popupbonus2.GetComponent<PopupStarControllerIngles6>().Inicializar(LTController.getInstance().getText("ingles6a_bonus_type2"), 1.5f);
                break;
            case 3:
                GameObject popupbonus3 = (GameObject)Instantiate(PopupEstrella, GEHeadSnake.transform.position, Quaternion.Euler(0, 0, -5));
                popupbonus3.GetComponent<PopupStarControllerIngles6>().Inicializar(LTController.getInstance().getText("ingles6a_bonus_type3"), 1.5f);
                this.oldspeed = GEHeadSnake.GetComponent<HeadFollowLineControllerIngles6>().factorspeedSnake;
                GEHeadSnake.GetComponent<HeadFollowLineControllerIngles6>().factorspeedSnake = this.oldspeed * 2;
                StartCoroutine(WaitForResetSnake(time));
                break;
            default:
                this.snakeInstantiate.GetComponent<ControllerSnakeIngles6>().HacerColaIntocable(time);
                GameObject popupbonus4 = (GameObject)Instantiate(PopupEstrella, GEHeadSnake.transform.position, Quaternion.Euler(0, 0, -5));
                popupbonus4.GetComponent<PopupStarControllerIngles6>().Inicializar(LTController.getInstance().getText("ingles6a_bonus_type1"), 1.5f);

                break;
        }

	}

    /// <summary>
    /// Ends the wall bonus: cancels the pulse tweens, brings alpha back to 1 within 0.1 s, restores
    /// the GEBlock name and allows new stars again.
    /// </summary>
    IEnumerator WaitForPutBlocks(float sec)
    {
        yield return new WaitForSeconds(sec);
        for (int i = 0; i < this.myListWalls.Count; i++)
        {
            LeanTween.cancel(myListWalls[i]);
            LeanTween.alpha(this.myListWalls[i], 1f, 0.1f);
            myListWalls[i].name = "GEBlock";
        }
        bonusStarActive = false;
    }

    /// <summary>
    /// Ends the speed bonus with the speed saved before doubling; the write is skipped if the head
    /// object no longer exists.
    /// </summary>
    IEnumerator WaitForResetSnake(float sec)
    {
        yield return new WaitForSeconds(sec);
        if (GEHeadSnake != null)
        {
            GEHeadSnake.GetComponent<HeadFollowLineControllerIngles6>().factorspeedSnake = oldspeed;
        }
        bonusStarActive = false;
    }

	/// <summary>
	/// Once waitToFinish is set, the base per-frame logic is skipped entirely.
	/// </summary>
	public override void Update ()
	{
		if (!waitToFinish) {
			base.Update ();
		}
	}

    private void SetQuestion(JugadaRespuestasGeneral ListRespuestasAux)
    {
        string text = ListRespuestasAux.pregunta;
        for (int i = 0; i < ListRespuestasAux.respuestas.Count; i++)
        {
            text = text.Replace(ListRespuestasAux.respuestas[i].ToString(), "_____");
        }
        this.menuGames.menuGamesPanelGame.SetTextQuestion(text);
    }

    /// <summary>
    /// Redraws the question after a correct pick. Answers from indexAnswerToRight on stay blanked,
    /// the text goes through ResolveTextSize with 30, and the answers before that index are wrapped
    /// in lime color tags. In the example above with indexAnswerToRight 1, this gives "I
    /// &lt;color=lime&gt;like&lt;/color&gt; _____ apples", apart from what ResolveTextSize changes.
    /// </summary>
    private void ResetQuestion(JugadaRespuestasGeneral ListRespuestasAux)
    {
        string text = ListRespuestasAux.pregunta;
        for (int i = indexAnswerToRight;  i < ListRespuestasAux.respuestas.Count; i++)
        {
            text = text.Replace(ListRespuestasAux.respuestas[i].ToString(), "_____");
        }
        string textsize = UtilsCustom.getInstance().ResolveTextSize(text,30);
        for (int i = 0; i < indexAnswerToRight; i++)
        {
            textsize = textsize.Replace(ListRespuestasAux.respuestas[i].ToString(), "<color=lime>" + ListRespuestasAux.respuestas[i].ToString() + "</color>");
        }
        this.menuGames.menuGamesPanelGame.SetTextQuestion(textsize);
    }

    /// <summary>
    /// Clears earlier spawned objects, then places one satellite per answer and sometimes a bonus
    /// star; nothing is placed while GEHeadSnake is unset.
    /// </summary>
    private void SetAnswers(JugadaRespuestasGeneral ListRespuestasAux)
    {
        Instantiator.getInstance().DestroyAllGameObjects();
        List<Vector3> itemsPositioned = new List<Vector3>();

        if (GEHeadSnake != null)
        {
            List<GameObject> possiblePositionAux = new List<GameObject>();

            // Candidate spots must be more than 2 units from the snake's head;
            // RespawnerWithSpecificPositions then reworks that list around the head with 0.5.
            float initialDistance = 2;
            for (int i = 0; i < itemsPositions.Count; i++)
            {
                if (Vector3.Distance(itemsPositions[i].transform.position, GEHeadSnake.transform.position) > initialDistance)
                {
                    possiblePositionAux.Add(itemsPositions[i]);
                }
            }

            possiblePositionAux = UtilsCustom.getInstance().RespawnerWithSpecificPositions(GEHeadSnake.transform.position, possiblePositionAux, 0.5f);

            for (int i = 0; i < ListRespuestasAux.respuestas.Count; i++)            
            {
                // Removing the chosen spot keeps satellites from sharing one, so the list needs at
                // least as many spots as there are answers.
                int index = UnityEngine.Random.Range(0, possiblePositionAux.Count);
                GameObject posiblePositionToUse = possiblePositionAux[index];
                possiblePositionAux.RemoveAt(index);

                GameObject satelite = Instantiator.getInstance().InstantiateObjectAtPosition(GESatelite, posiblePositionToUse.transform.position);
                LeanTween.scale(satelite, new Vector3(0.2f, 0.2f, 0.2f), 0.5f).setEase(LeanTweenType.easeOutBounce);
                satelite.GetComponent<SateliteControllerIngles6>().lvl = this;
                satelite.transform.parent = geGroupSatelite.gameObject.transform;
                // answerindex is the answer's position in respuestas, the value FinishAnswer
                // compares with indicerespuestacorrecta.
                satelite.GetComponent<SateliteControllerIngles6>().answerindex = i;

                if (satelite.transform.childCount > 0)
                {
                    foreach (Transform child in satelite.transform)
                    {
                        if (child.gameObject.name.Equals("answertext"))
                        {
                            child.gameObject.GetComponent<TextMesh>().text = ListRespuestasAux.respuestas[i].ToString();
                            // Long words get a smaller font: 10 or 11 characters use 80, and 12 or
                            // more use 70 because the second check overrides the first.
                            if (ListRespuestasAux.respuestas[i].ToString().Length > 9)
                            {
                                child.gameObject.GetComponent<TextMesh>().fontSize = 80;
                            }
                            if (ListRespuestasAux.respuestas[i].ToString().Length > 11)
                            {
                                child.gameObject.GetComponent<TextMesh>().fontSize = 70;
                            }
                        }
                    }
                }

                int randLetterLevel = UnityEngine.Random.Range(0, SpritesSateliteBackground.Length);
                satelite.name = "answerIngles6";
                satelite.GetComponent<SpriteRenderer>().sprite = SpritesSateliteBackground[randLetterLevel];
            }

            // A star appears only if no bonus is running, the bonus game is on, no star exists yet
            // and Random.Range(0, 2) returns 1, a one in two chance.
            if (!this.bonusStarActive && enableBonusGame)
            {
                int randomBonus = UnityEngine.Random.Range(0, 2);
                if (this.geStarInstantiate == null && randomBonus == 1)
                {
                    float posicionX = UnityEngine.Random.Range(0.3f, 0.85f);
                    float posicionY = UnityEngine.Random.Range(0.1f, 0.7f);
                    Vector3 position = Camera.main.ViewportToWorldPoint(new Vector3(posicionX, posicionY, distance));
                    bool encontradaposicion = true;
                    while (encontradaposicion)
                    {
                        encontradaposicion = false;
                        for (int i = 0; i < itemsPositioned.Count; i++)
                        {
                            if (position.x < itemsPositioned[i].x + 1.5f)
                            {
                                if (position.x > itemsPositioned[i].x - 1.5f)
                                {
                                    if (position.y < itemsPositioned[i].y + 1.5f)
                                    {
                                        if (position.y > itemsPositioned[i].y - 1.5f)
                                        {
                                            encontradaposicion = true;
                                            break;
                                        }
                                    }
                                }
                            }
                        }

                        if (encontradaposicion)
                        {
                            posicionX = UnityEngine.Random.Range(0.3f, 0.85f);
                            posicionY = UnityEngine.Random.Range(0.1f, 0.7f);
                            position = Camera.main.ViewportToWorldPoint(new Vector3(posicionX, posicionY, distance));
                        }

                    }
                    // Level 1 draws bonus type 2 or 3 only, and higher levels draw 1 to 3; the
                    // upper bound 4 is exclusive.
                    int bonusType = 1;
                    if (level > 1)
                    {
                        bonusType = UnityEngine.Random.Range(1, 4);
                    }
                    else
                    {
                        bonusType = UnityEngine.Random.Range(2, 4);
                    }
                    this.geStarInstantiate = (GameObject)UnityEngine.Object.Instantiate(this.GESatelite, position, Quaternion.identity);
                    LeanTween.scale(this.geStarInstantiate, new Vector3(.1f, .1f, .1f), 0.5f).setEase(LeanTweenType.easeOutBounce);
                    this.geStarInstantiate.GetComponent<SpriteRenderer>().sprite = this.sprtStar;
                    // The star reuses the satellite prefab; answer satellites get indexes from 0
                    // upward, so -99 sets the star apart from them.
                    this.geStarInstantiate.GetComponent<SateliteControllerIngles6>().answerindex = -99;
                    this.geStarInstantiate.GetComponent<SateliteControllerIngles6>().bonusType = bonusType;
                    this.geStarInstantiate.GetComponent<SateliteControllerIngles6>().lvl = this;
                    this.geStarInstantiate.name = "starIngles6";
                }
            }

            
        }
    }

    /// <summary>
    /// In level5Bonus the minimum exercise time becomes 20 and the timer bar restarts. The current
    /// question is removed so it does not repeat until the whole set has been used, and then
    /// LoadQuestions refills it.
    /// </summary>
    void NextMoving()
    {
        if (this.level5Bonus)
        {
            this.SetMinTimeExcersice (20);
            this.geInstantiateProgressBarTimerGame.GetComponent<ProgressBarTimerGameController>().ResetProgressTime();
        }
        this.actualJugadaRespuestas.RemoveAt (this.move);
		if (this.actualJugadaRespuestas.Count == 0) {
			this.LoadQuestions();
		}
        this.move = UnityEngine.Random.Range(0, this.actualJugadaRespuestas.Count);

        this.SetAnswers(this.actualJugadaRespuestas[this.move]);
        this.SetQuestion(this.actualJugadaRespuestas[this.move]);

    }

    /// <summary>
    /// Clears the queued speech after the answer audio. If exerciseNow equals exercise, play
    /// resumes through startGame; otherwise the next question follows 0.5 seconds later.
    /// </summary>
    IEnumerator WaitForStartContinueExercise(float sec)
    {
        yield return new WaitForSeconds(sec);

        Camera.main.GetComponent<AudiosInglesController>().DeleteAudioToSpeak();
        if (this.exerciseNow == this.exercise)
        {
            this.startGame = true;
        }
        else
        {
            this.StartCoroutine(this.WaitForNextMoving(0.5f));
        }
    }

    /// <summary>
    /// Clears wordComplete before resuming the timer and loading the next question.
    /// </summary>
    IEnumerator WaitForNextMoving(float sec)
    {
        yield return new WaitForSeconds(sec);
        if (this.wordComplete)
        {
            this.wordComplete = false;
        }
        ContinueGameTime();
        NextMoving();
    }

    /// <summary>
    /// Restores the scene: the background renderer hidden in Start is shown again and every block
    /// deactivated for the layout is reactivated. Spawned objects, the star and the snake are then
    /// removed before the base exit runs.
    /// </summary>
    public override void ExitGame()
    {
        this.AudioManager.Destroy();
        Destroy(this.geInstantiateProgressBarTimerGame);
        if (this.GEInstantiateHeartController != null)
        {
            Destroy(this.GEInstantiateHeartController);
        }
        this.geFondoLevel.GetComponent<SpriteRenderer>().enabled = true;
        Instantiator.getInstance().DestroyAllGameObjects();

        foreach (Transform child in blocks.transform)
        {
            child.gameObject.SetActive(true);
        }

        if(geStarInstantiate != null)
        {
            Destroy(geStarInstantiate);  
        } 
        if (snakeInstantiate != null)
        {
            snakeInstantiate.GetComponent<ControllerSnakeIngles6>().DestroyAll(GEEffectFailAnswer);
        }
        Destroy(snakeInstantiate);

        base.ExitGame();
    }

    /// <summary>
    /// Describes the current question; move must be a valid index into the list.
    /// </summary>
    public override string getPlayDescription()
    {
        return this.actualJugadaRespuestas[this.move].ToString();
    }

    /// <summary>
    /// On timeout the timer pauses, the exercise advances as not correct, the device vibrates,
    /// every satellite is blown up through the Instantiator, and play continues 2.5 seconds later.
    /// In every case the timer bar restarts and the game timer is paused.
    /// </summary>
    public override void NextExerciseBonus5Level(bool timeout, bool excersiceRight)
    {

        base.NextExerciseBonus5Level(timeout, excersiceRight);
        if (timeout)
        {
            PauseGameTime(false);
            base.NextExercise(false);
            this.Vibrate();
            this.AudioManager.PlayFX("Fail");
            this.AudioManager.PlayFX("DestroySnake");

            if (geGroupSatelite.transform.childCount > 0)
            {
                foreach (Transform child in geGroupSatelite.transform)
                {
                    if (child.gameObject != null)
                    {
                        GameObject effectDestroy = Instantiator.getInstance().InstantiateObjectAtPosition(this.GEEffectFailAnswer, child.gameObject.transform.position);
                        effectDestroy.transform.localEulerAngles = new Vector3(90f, 0f, 0f);
                        Instantiator.getInstance().DestroyGameObjectByID(child.gameObject.GetInstanceID(), 0f);
                    }
                }
            }

            this.StartCoroutine(this.WaitForStartContinueExercise(2.5f));
        }
        geInstantiateProgressBarTimerGame.GetComponent<ProgressBarTimerGameController>().ResetProgressTime();
        PauseGameTime(false);
    }




}
