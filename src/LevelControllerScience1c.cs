using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Runs a quiz level: picks plays for the level, shuffles their answers, and handles right answers,
/// wrong answers and timeouts with sound, effects, lives and the timer.
/// </summary>
public class LevelControllerScience1c : LevelController
{
    #region  Constant Variables
    //QUESTIONS
    Dictionary<int, string> innerQuestions;

    //COINS
    Dictionary<int, int> innerCoins;

    [Header("PROGRESS BAR")]
    public GameObject progressBarTimerGame;
    GameObject GEInstantiateProgressBarTimerGame;
    [Header("HEARTS")]
    public GameObject GEHeartController;
    GameObject GEInstantiateHeartController;
    [Header("PANEL QUESTION")]
    public GameObject gePanelQuestion;
    GameObject geInstantiatedPanelQuestion;
    [Header("EFFECTS")]
    public GameObject GEEffectRightAnswer;
    public GameObject GEEffectFailAnswer;
    [Header("AUDIOS")]
    public AudioManager AudioManager;
    public AudioClip hitSound;
    public AudioClip failSound;
    public AudioClip gameMusic;

    [Header("SPECIFIC GAME")]
    public Sprite sprtBackGroundGame;
    public GameObject geAnswer;
    List<GameObject> listGEAnswers = new List<GameObject>();
    bool answered = true;
    Sprite backgroundold;

    private GameObject geBackGroundPause;

    #endregion
    private JugadasLevelScience1c jugadasLevel;
    [Header("GENERAL")]
    List<JugadaRespuestasGeneral> actualJugadaRespuestas = new List<JugadaRespuestasGeneral>();



    public override void Start()
    {
        base.Start();
        KeyListener.onLeftPressedWithGameObject += OnTouch;

        jugadasLevel = JugadasLevelScience1c.getInstance();

        // After this reset, jugadasLevel still points at the old instance, so the lists below come
        // from it.
        jugadasLevel.ResetJugadasLevel();
       
        if (level == 1)
        {
            // For levels 1 to 4 this is the level's own list, not a copy, so RemoveAt in
            // NextMoving removes from jugadasLevel's list too.
            actualJugadaRespuestas = jugadasLevel.LevelMoves1;
        }

        if (level == 2)
        {
            actualJugadaRespuestas = jugadasLevel.LevelMoves2;
        }

        if (level == 3)
        {
            actualJugadaRespuestas = jugadasLevel.LevelMoves3;
        }

        if (level == 4)
        {
            actualJugadaRespuestas = jugadasLevel.LevelMoves4;
        }

        if (level == 5)
        {

            // Level 5 joins all four lists into the field's own list; with one play each that
            // makes 4 plays.
            actualJugadaRespuestas.AddRange(jugadasLevel.LevelMoves1);
            actualJugadaRespuestas.AddRange(jugadasLevel.LevelMoves2);
            actualJugadaRespuestas.AddRange(jugadasLevel.LevelMoves3);
            actualJugadaRespuestas.AddRange(jugadasLevel.LevelMoves4);
        }

        
        //HeartsController
        if (!level5Bonus)
        {
            // Hearts exist only outside level-5 bonus mode, so any later use of the heart
            // controller must check level5Bonus first.
            GEInstantiateHeartController = Instantiate(GEHeartController);
            GEInstantiateHeartController.transform.parent = this.gameObject.transform;
            GEInstantiateHeartController.GetComponent<HeartsController>().levelcontroller = this;
        }

        //Escondemos el fondo Blanco
        geBackGroundPause = GameObject.Find("fondo_level");
        // fondo_level is hidden for the whole level, and ExitGame shows it again.
        geBackGroundPause.GetComponent<SpriteRenderer>().enabled = false;


        //Creamos la barra de progreso.
        GEInstantiateProgressBarTimerGame = Instantiate(progressBarTimerGame);
        GEInstantiateProgressBarTimerGame.GetComponent<ProgressBarTimerGameController>().Level = this.gameObject;


        // The AudioManager field is replaced by the one found in the scene, so the value set in
        // the Inspector is never used.
        this.AudioManager = GameObject.Find("_AudioManager").GetComponent<AudioManager>();
        // The names "Fail" and "Hit" must match the PlayFX calls below.
        AudioManager.AddFX("Fail", failSound, 1f);
        AudioManager.AddFX("Hit", hitSound, 1f);
        AudioManager.AddMusica(gameMusic);
        AudioManager.PlayMusica();

        GameObject geBackGround = GameObject.Find("GELevelBackGround");

        //Codigo para el fondo del nivel
        geBackGround.GetComponent<SpriteRenderer>().sprite = sprtBackGroundGame;
        StartOrthographicCamera(geBackGround);

        // If the level set no plays, Count is 0, Range(0, 0) returns 0, and indexing
        // actualJugadaRespuestas[0] later throws.
        move = UnityEngine.Random.Range(0, actualJugadaRespuestas.Count);

        // Must run before the coroutine, because GetInnerQuestion reads innerQuestions.
        InitInnerQuestions();

        // The first question is shown 0.5 s after Start, and input opens only when startGame is
        // set.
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
        // The inner prompt for the play's tipo goes above the question text; tipo 0 gives the
        // green example line and a newline.
        SetQuestion(GetInnerQuestion(actualJugadaRespuestas[move].tipo) + actualJugadaRespuestas[move].pregunta);
    }



    public override void Update()
    {
        if (!waitToFinish)
        {
            base.Update();
        }
    }

    private void SetQuestion(string pregunta)
    {
        //Se enlaza la pregunta.
        menuGames.menuGamesPanelGame.SetTextQuestion(pregunta);
    }


    /// <summary>
    /// Builds one Answer per option, keeping each option's original index, then shuffles them.
    /// Example: 3 options make 3 draws of 3, 2 and 1.
    /// </summary>
    private void SetAnswers(JugadaRespuestasGeneral ListRespuestasAux)
    {
        List<Answer> listAnswers = new List<Answer>();

        for (int i = 0; i < ListRespuestasAux.respuestas.Count; i++)
        {
            Answer answer = new Answer();
            answer.setAnswer(string.Empty + ListRespuestasAux.respuestas[i].ToString());
            answer.setAnswerIndex(i);

            listAnswers.Add(answer);
        }

        List<Answer> listAnswers_game = new List<Answer>();

        while (listAnswers.Count > 0)
        {
            int aux = UnityEngine.Random.Range(0, listAnswers.Count);

            listAnswers_game.Add(listAnswers[aux]);
            listAnswers.RemoveAt(aux);
        }

        SetObjects(listAnswers_game);
    }


    private void NextMoving()
    {
        // The play just answered is removed before the next pick, so no play repeats. Once the
        // list is empty, indexing it throws.
        actualJugadaRespuestas.RemoveAt(move);

        move = UnityEngine.Random.Range(0, actualJugadaRespuestas.Count);
        SetAnswers(actualJugadaRespuestas[move]);
        SetQuestion(GetInnerQuestion(actualJugadaRespuestas[move].tipo) + actualJugadaRespuestas[move].pregunta);
        ContinueGameTime();
    }


    //--------------------------------------------------------------

    public override void RightPosition(GameObject GEButton = null)
    {
        AudioManager.PlayFX("Hit");

        //Se crean las estrellas al aceir
        Instantiator.getInstance().InstantiateObjectAtPosition(GEEffectRightAnswer, GEButton.transform.position);

        // Order matters: the base marks the right answer, time pauses, the exercise moves on, and
        // after 2.5 s the next step runs.
        base.RightPosition(GEButton);
        PauseGameTime(false);
        base.NextExercise(true);
        StartCoroutine(WaitForStartContinueExercise(2.5f));
    }

    /// <summary>
    /// On timeout the player gets a vibration and the fail sound, then the next exercise after 1 s.
    /// The progress bar resets in every case.
    /// </summary>
    public override void NextExerciseBonus5Level(bool timeout, bool excersiceRight)
    {
        base.NextExerciseBonus5Level(timeout, excersiceRight);

        if (timeout)
        {
            Vibrate();

            AudioManager.PlayFX("Fail");
            base.NextExercise(true);
            StartCoroutine(WaitForStartContinueExercise(1f));
        }

        GEInstantiateProgressBarTimerGame.GetComponent<ProgressBarTimerGameController>().ResetProgressTime();
        PauseGameTime(false);


    }

    public override void FailExercise(GameObject GEButton)
    {
        AudioManager.PlayFX("Fail");
        Instantiator.getInstance().InstantiateObjectAtPosition(GEEffectFailAnswer, GEButton.transform.position);

        // In bonus mode there are no hearts, so a wrong answer costs no life.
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

        // Normal mode reopens input only when exerciseNow equals exercise. Otherwise, and always
        // in bonus mode, the next play loads after a further 0.5 s.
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

    /// <summary>
    /// Undoes what Start set up (audio, background, bar, hearts, camera, spawned objects) before
    /// base.ExitGame.
    /// </summary>
    public override void ExitGame()
    {
        KeyListener.onLeftPressedWithGameObject -= OnTouch;
        AudioManager.Destroy();
        geBackGroundPause.GetComponent<SpriteRenderer>().enabled = true;

        Destroy(GEInstantiateProgressBarTimerGame);
        Destroy(GEInstantiateHeartController);

        StopOrthographicCamera();
        Instantiator.getInstance().DestroyAllGameObjects();
        base.ExitGame();
    }

    public override string getPlayDescription()
    {
        return actualJugadaRespuestas[move].ToString();
    }

    private void InitInnerQuestions()
    {
        innerQuestions = new Dictionary<int, string>();

        innerQuestions.Add(0, "Pregunta interna de  ejemplo  Science1c");
    }

    /// <summary>
    /// A tipo with no entry gives an empty prefix, so the question is shown alone.
    /// </summary>
    private string GetInnerQuestion(int key)
    {
        if (!innerQuestions.ContainsKey(key))
        {
            return string.Empty;
        }


        return UtilsCustom.getInstance().ChangeTextPartialColor(innerQuestions[key], "#09FF00", 0, -1) + "\n";
    }

    /// <summary>
    /// The last play's answers go, and the new ones stand in a row in their shuffled order, each
    /// named by its index in the play.
    /// </summary>
    private void SetObjects(List<Answer> answers)
    {
        foreach (GameObject geAnswerOld in listGEAnswers)
        {
            Instantiator.getInstance().DestroyGameObject(geAnswerOld);
        }
        listGEAnswers.Clear();
        answered = false;

        for (int i = 0; i < answers.Count; i++)
        {
            GameObject geAnswerAux = Instantiator.getInstance().InstantiateObjectAtPosition(geAnswer, UtilsCustom.getInstance().ScreenPositionVP((i + 1f) / (answers.Count + 1f), 0.35f, "fondo_level"));
            geAnswerAux.name = "GEAnswer" + answers[i].getAnswerIndex();
            geAnswerAux.GetComponent<TextMesh>().text = answers[i].getAnswer();
            listGEAnswers.Add(geAnswerAux);
        }
    }


    /// <summary>
    /// Only the first answer touched counts, and only the first right index is the right answer.
    /// </summary>
    void OnTouch(Vector3 pos, GameObject geTouched)
    {
        if (!geTouched || answered || !listGEAnswers.Contains(geTouched))
        {
            return;
        }

        answered = true;
        if (geTouched.name == "GEAnswer" + actualJugadaRespuestas[move].indicerespuestacorrecta[0])
        {
            RightPosition(geTouched);
        }
        else
        {
            FailExercise(geTouched);
        }
    }

}
