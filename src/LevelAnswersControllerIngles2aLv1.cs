/*
 * Runs a timed English quiz level in which a robot shows possible answers inside five thought
 * clouds that open and close on their own, and the player clicks the cloud holding the right
 * answer. Start loads this level's moves, spawns the timer bar, lives (except on level 5), clouds
 * and audio, then WaitingForStartGame brings in the robot and deals the first question. SetAnswers
 * shuffles the answers and starts one LoopClouds coroutine per answer, each cycling through free
 * cloud slots. A click goes through OnClick to RightPosition or FailExercise, which pause the
 * timer and queue WaitForStartContinueExercise so NextMove can deal the next question. The
 * background fades from day to evening to night: on the timer in most levels, and on each right
 * answer in level 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using UnityEngine.UI;

public class LevelAnswersControllerIngles2aLv1 : LevelController {
    [Header("PROGRESSBAR")]
    public GameObject progressBarTimerGame;
    private GameObject GEInstantiateProgressBarTimerGame;
    [Header("LIVES")]
    public GameObject GEHeartController;
    private GameObject GEInstantiateHeartController;
    [Header("EFFECTS GAME")]
    public GameObject GEEffectRight;
    public GameObject GEEffectError;
    [Header("AUDIO")]
    public AudioManager AudioManager;
    public AudioClip hitSound;
    public AudioClip failSound;
    public AudioClip gameMusic;
    public AudioClip apareceNubeSound;
    public AudioClip desapareceNubeSound;
    public AudioClip aparicionBitSound;
    [Header("SPECIFIC GAME")]
    public GameObject geRobot;
    GameObject geInstantiatedRobot;
    public GameObject geClouds;
    /// <summary>
    /// Moves still to be played; NextMove removes each one once it has been answered.
    /// </summary>
    List<JugadaRespuestasGeneral> actualJugadaRespuestas = new List<JugadaRespuestasGeneral>();    
    /// <summary>
    /// Camera-to-background z offset, used as the depth in every ViewportToWorldPoint call so the
    /// robot lands on the background plane.
    /// </summary>
    float distance;
    GameObject day;
    GameObject evening;
    GameObject night;
    /// <summary>
    /// 0 is day, 1 is evening, 2 is night; at 2 no further fades are started.
    /// </summary>
    int partOfTheDay = 0;
    /// <summary>
    /// Makes the timer-driven fade fire only once while the timer sits on a multiple of 20 seconds;
    /// Update clears it once the timer moves off that value.
    /// </summary>
    bool change = false;
    /// <summary>
    /// True only during level 1's opening PLAY cloud; while it is true, the question text is not
    /// shown.
    /// </summary>
    bool firstTime = true;
    /// <summary>
    /// Cloud slots (0..4) currently in use by LoopClouds, so two answers never share a cloud.
    /// </summary>
    List<int> openClouds = new List<int>();
    /// <summary>
    /// Clouds in fixed slot order: 0 NubeAbjDer, 1 NubeAbjIzq, 2 NubeArrIzq, 3 NubeArrDer, 4
    /// NubeCentro. It stays null until SaveClouds first runs.
    /// </summary>
    Transform[] listClouds;
    /// <summary>
    /// One LoopClouds handle per answer, indexed by answer position; OnClick and the timeout path
    /// stop them all before closing the clouds.
    /// </summary>
    Coroutine[] rutinas;
    public Sprite bitHappy;
    public Sprite bitSad;
    /// <summary>
    /// The robot's starting sprite, captured in ShowRobot so AnimationBit can restore it after a
    /// happy or sad face.
    /// </summary>
    Sprite bitNormal;
    GameObject robotito;

    /// <summary>
    /// Subscribing and unsubscribing in this pair keeps clicks from reaching OnClick while the
    /// object is disabled.
    /// </summary>
    protected void OnEnable(){
        KeyListener.onLeftPressedWithGameObject += OnClick;
    }

    protected void OnDisable(){
        KeyListener.onLeftPressedWithGameObject -= OnClick;
    }

    public override void Start () {
        base.Start();
        // Only level 1 begins with the PLAY intro cloud, so every other level shows question text
        // from the start.
        if (level != 1) {
            firstTime = false;
        }
        // Levels 1 to 4 each load one question set, and level 5 mixes sets 2, 3 and 4. Any other
        // level value leaves the list empty.
        if (level == 1) {
            actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[]{1}, loadCustomQuestion, false);
        }
        if (level == 2) {
            actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[]{2}, loadCustomQuestion, false);
        }
        if (level == 3) {
            actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[]{3}, loadCustomQuestion, false);
        }
        if (level == 4) {
            actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[]{4}, loadCustomQuestion, false);
        }
        if (level == 5) {
            actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[]{2,3,4}, loadCustomQuestion, false);
        }
        // The null checks keep a second Start call from spawning another timer bar or heart
        // display.
        if (GEInstantiateProgressBarTimerGame == null) {
            GEInstantiateProgressBarTimerGame = Instantiator.getInstance().InstantiateObject(progressBarTimerGame);
            if (level != 5) {
                GEInstantiateProgressBarTimerGame.GetComponent<ProgressBarTimerGameController>().Level = this.gameObject;
            } else {
                GEInstantiateProgressBarTimerGame.GetComponent<ProgressBarTimerGameController>().Level = this.gameObject;
            }
        }
        
        // Level 5 has no lives: it runs on the timeout bonus flow in NextExerciseBonus5Level, so
        // no heart display is created.
        if (level != 5 && GEInstantiateHeartController == null) {
            GEInstantiateHeartController = Instantiator.getInstance().InstantiateObject(GEHeartController);
            GEInstantiateHeartController.transform.parent = gameObject.transform;
            GEInstantiateHeartController.GetComponent<HeartsController>().levelcontroller = this;
        }

        day = GameObject.Find("BackgroundLevelDia");
        evening = GameObject.Find("BackgroundLevelTarde");
        night = GameObject.Find("BackgroundLevelNoche");

        GameObject GEBackcloudsDay = day.transform.parent.gameObject;
        // Bobs the parent of the day background 0.5 units down and back every 10 seconds, for as
        // long as the level runs.
        LeanTween.moveY(GEBackcloudsDay, GEBackcloudsDay.transform.position.y - 0.5f, 10f).setLoopPingPong();

        menuGames.menuGamesPanelGame.HidePanelQuestion(true, true);
        // Five slots, matching the five clouds, so SetAnswers expects at most five answers per
        // move.
        rutinas = new Coroutine[5];
        Instantiator.getInstance().InstantiateObject(geClouds);

        // Level 1 keeps the inherited move value because its first move is played through the PLAY
        // cloud, not dealt here.
        if (level != 1) {
            move = UnityEngine.Random.Range(0, actualJugadaRespuestas.Count);
        }

        AudioManager = GameObject.Find("_AudioManager").GetComponent<AudioManager>();

        AudioManager.AddFX("Fail", failSound, 1);
        AudioManager.AddFX("Hit", hitSound, 1);
        AudioManager.AddFX("AparicionNube", apareceNubeSound, 0.5f);
        AudioManager.AddFX("DesaparicionNube", desapareceNubeSound, 1f);
        AudioManager.AddFX("LlegadaBit", aparicionBitSound, 0.3f);
        AudioManager.AddMusica(gameMusic);
        AudioManager.PlayMusica();

        GameObject GEBackground = GameObject.Find("fondo_level");
        StartOrthographicCamera(GEBackground, true, default(Vector3));
        // Read before the background sprite is hidden; only the transform position is needed.
        distance = (GEBackground.transform.position - Camera.main.transform.position).z;
        GEBackground.GetComponent<SpriteRenderer>().enabled = false;

        // A 0.5 s delay before the robot appears and startGame is set.
        StartCoroutine(WaitingForStartGame(0.5f));
        KeyListener.StartKeyListener();
    }

    IEnumerator WaitingForStartGame(float sec) {
        yield return new WaitForSeconds(sec);
        startGame = true;
        // The robot must exist before SetAnswers runs, because SaveClouds and AnimationBit look up
        // its children.
        ShowRobot();
        if (level != 1) {
            SetQuestion(actualJugadaRespuestas[move].pregunta);
            SetAnswers(actualJugadaRespuestas[move].respuestas);
        }
    }

    void ShowRobot() {
        // Spawns the robot half a screen below the bottom edge (viewport y -0.5) so it can slide
        // up into view.
        geInstantiatedRobot = Instantiator.getInstance().InstantiateObjectAtPosition(geRobot, Camera.main.ViewportToWorldPoint(new Vector3(0.5f, -0.5f, distance)));
        robotito = GameObject.Find("Robotito");
        // Must be cached before any AnimationBit call swaps the sprite.
        bitNormal = robotito.GetComponent<SpriteRenderer>().sprite;

        // When ads are shown the robot stops lower (15% of screen height instead of 22%).
        if (SystemConfig.getInstance().ShowAds()) {
            LeanTween.moveLocalY(geInstantiatedRobot, Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 0.15f, distance)).y, 0.5f);
        } else {
            LeanTween.moveLocalY(geInstantiatedRobot, Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 0.22f, distance)).y, 0.5f);
        }

        if (level == 1) {
            // Type 5 opens only the NubeCentro cloud, labelled PLAY. An answer index of 99 means
            // the cloud keeps the index it already has.
            ShowClouds(5, "PLAY", 99);
            StartCoroutine(SoundCloud(0.8f));
        }
    }

    public override void Update () {
        if (!waitToFinish) {
            base.Update();

            if (level != 1) {

                // Fires when the whole-second timer reaches a multiple of 20, other than a reading
                // of exactly 60. Example: at 40.x it fades day to evening, at 39.x change is
                // cleared, at 20.x it fades evening to night, and after that partOfTheDay is 2 so
                // nothing more happens.
                if ((int)timeLeft % 20 == 0 && timeLeft != 60) {
                    if (partOfTheDay == 0) {
                        if (!change) {
                            change = true;
                            LeanTween.alpha(day, 0, 10f);
                            LeanTween.alpha(evening, 1, 10f);
                            partOfTheDay++;
                        }
                    } else if (partOfTheDay == 1) {
                        if (!change) {
                            change = true;
                            LeanTween.alpha(evening, 0, 10f);
                            LeanTween.alpha(night, 1, 10f);
                            partOfTheDay++;
                        }
                    }
                } else {
                    if (change) {
                        change = false;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Deals one move's answers into the clouds. The AnimationBit("Normal") call here also resumes
    /// the game timer that RightPosition and FailExercise paused.
    /// </summary>
    void SetAnswers(List<object> ListRespuestasAux) {

        SaveClouds();
        AnimationBit("Normal");

        List<Answer> ListRespuestasDefinitivas = new List<Answer>();

        // Wraps each answer with its original position, which is what gets compared with
        // indicerespuestacorrecta when a cloud is clicked.
        for (int i = 0; i < ListRespuestasAux.Count; i++) {

            Answer res = new Answer();

            res.setAnswer(ListRespuestasAux[i].ToString());
            res.setAnswerIndex(i);

            ListRespuestasDefinitivas.Add(res);
        }

        // Draws answers from the remaining list at random, which shuffles their order. Loop i
        // starts LoopClouds with questionId i, so clouds open 0.1 s apart: 0, 0.1, 0.2 s and so
        // on.
        for (int i = 0; i < ListRespuestasAux.Count; i++) {

            int randAnswerSelected = UnityEngine.Random.Range(0, ListRespuestasDefinitivas.Count);
            openClouds = new List<int>();

            rutinas[i] = StartCoroutine(LoopClouds(
                UtilsCustom.getInstance().ResolveTextSize(ListRespuestasDefinitivas[randAnswerSelected].getAnswer(), 20), ListRespuestasDefinitivas[randAnswerSelected].getAnswerIndex(), i
            ));

            ListRespuestasDefinitivas.RemoveAt(randAnswerSelected);
        }
    }

    void SetQuestion(string Pregunta) {
        // The question audio always plays; the on-screen text is held back only during level 1's
        // intro.
        Camera.main.GetComponent<AudiosInglesController>().startAudioPregunta(actualJugadaRespuestas[move].preguntaaudio);
        if (!firstTime) {
            menuGames.menuGamesPanelGame.SetTextQuestion(Pregunta);
        }
    }

    void NextMove() {
        // Drops the move just played so it cannot be drawn again, then picks a random one from
        // those left.
        actualJugadaRespuestas.RemoveAt(move);

        move = UnityEngine.Random.Range(0, actualJugadaRespuestas.Count);
        // Level 5 always continues. Other levels continue only while lives remain; with no lives
        // left, the next move is not dealt.
        if (level == 5 || (GEInstantiateHeartController != null && GEInstantiateHeartController.GetComponent<HeartsController>().actualLives > 0)) {
            SetQuestion(actualJugadaRespuestas[move].pregunta);
            SetAnswers(actualJugadaRespuestas[move].respuestas);
        } else {
            startGame = true;
        }
    }

    /// <summary>
    /// Runs after a right or wrong answer once the delay has passed. When exerciseNow has reached
    /// exercise, it sets startGame instead of dealing another move.
    /// </summary>
    IEnumerator WaitForStartContinueExercise(float sec=0) {
        yield return new WaitForSeconds(sec);
        if (level == 5) {
            NextMove();
        } else {
            if (exerciseNow == exercise) {
                startGame = true;
            } else {
                NextMove();
            }
        }
    }

    public override void RightPosition(GameObject selectedAnswer=null) {
        AudioManager.PlayFX("Hit");

        AnimationBit("Happy");

        // Disables every cloud collider so a second click cannot score during the feedback.
        NoColliders();

        Instantiator.getInstance().InstantiateObjectAtPosition(GEEffectRight, selectedAnswer.transform.position);
        // The clicked cloud's answerindex selects the matching answer audio from the current move.
        var clip = actualJugadaRespuestas[move].respuestasaudios[selectedAnswer.GetComponent<AnswerControllerIngles2a>().answerindex];
        Camera.main.GetComponent<AudiosInglesController>().startAudioRespuesta(clip);
        selectedAnswer.GetComponent<LeantweenNubePensamiento>().CloseCloud(0f, false);
        StartCoroutine(ShowRobotSpeak(1f, selectedAnswer));
        // Waits for the answer clip to finish plus 0.5 s. The coroutine only resumes after that
        // delay, so the base calls below have already run when it checks exerciseNow.
        StartCoroutine(WaitForStartContinueExercise(Camera.main.GetComponent<AudiosInglesController>().LenghtAudioRespuesta(clip) + .5f));

        base.RightPosition();
        
        // The timer stays paused until the next SetAnswers calls AnimationBit("Normal").
        PauseGameTime(level==5);
        base.NextExercise(true);
    }

    public override void FailExercise(GameObject selectedAnswer) {

        base.FailExercise();

        PauseGameTime(level==5);
        base.NextExercise(true);

        Vibrate();

        AudioManager.PlayFX("Fail");

        AnimationBit("Sad");

        // Only non-bonus levels have a heart controller, so the lost life is skipped on level 5.
        if (level != 5) {
            GEInstantiateHeartController.GetComponent<HeartsController>().RemoveLive();
        }

        Instantiator.getInstance().InstantiateObjectAtPosition(GEEffectError, selectedAnswer.transform.position);

        // Gives a fixed 2 s of error feedback before moving on.
        StartCoroutine(WaitForStartContinueExercise(2f));
    }

    public override void ExitGame() {

        GameObject GEBackground = GameObject.Find("fondo_level");
        GEBackground.GetComponent<SpriteRenderer>().enabled = true;

        Instantiator.getInstance().DestroyAllGameObjects();
        AudioManager.Destroy();

        // Puts the background back to day so a replay starts from partOfTheDay 0.
        LeanTween.alpha(day, 1, 1f);
        LeanTween.alpha(evening, 0, 1f);
        LeanTween.alpha(night, 0, 1f);

        partOfTheDay = 0;

        base.ExitGame();
    }


    public override string getPlayDescription() {
        return actualJugadaRespuestas[move].ToString();
    }


    /// <summary>
    /// Walks robot, then Pensamiento, then each Nubes* group, then each cloud, and turns off every
    /// cloud's PolygonCollider2D.
    /// </summary>
    void NoColliders() {
        if (geInstantiatedRobot != null) {
            foreach (Transform child in geInstantiatedRobot.transform) {
                if (StringCompare.IsEqual(child.name, "Pensamiento")) {
                    foreach (Transform child2 in child) {
                        if (child2.name.StartsWith("Nubes")) {
                            foreach (Transform child3 in child2) {
                                child3.GetComponent<PolygonCollider2D>().enabled = false;
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Type 0 opens all five clouds; types 1 to 5 open one cloud each, in SaveClouds' slot order
    /// plus one (type 5 is NubeCentro). An empty text or an index of 99 leaves that cloud's current
    /// value in place.
    /// </summary>
    void ShowClouds(int type=0, string text = "", int answerIdx = 99) {
        if (geInstantiatedRobot != null) {
            foreach (Transform child in geInstantiatedRobot.transform) {
                if (StringCompare.IsEqual(child.name, "Pensamiento")) {
                    foreach (Transform child2 in child) {
                        if (child2.name.StartsWith("Nubes")) {
                            foreach (Transform child3 in child2.transform) {
                                if (type == 0 || type == 1) {
                                    if (child3.name.StartsWith("NubeAbjDer")) {
                                        if (text != string.Empty) {
                                            child3.GetComponent<LeantweenNubePensamiento>().Word = text;
                                        }
                                        if (answerIdx != 99) {
                                            child3.GetComponent<AnswerControllerIngles2a>().answerindex = answerIdx;
                                        }
                                        child3.GetComponent<LeantweenNubePensamiento>().OpenCloud(0f);
                                    }
                                }
                                if (type == 0 || type == 2) {
                                    if (child3.name.StartsWith("NubeAbjIzq")) {
                                        if (text != string.Empty) {
                                            child3.GetComponent<LeantweenNubePensamiento>().Word = text;
                                        }
                                        if (answerIdx != 99) {
                                            child3.GetComponent<AnswerControllerIngles2a>().answerindex = answerIdx;
                                        }
                                        child3.GetComponent<LeantweenNubePensamiento>().OpenCloud(0f);
                                    }
                                }
                                if (type == 0 || type == 3) {
                                    if (child3.name.StartsWith("NubeArrIzq")) {
                                        if (text != string.Empty) {
                                            child3.GetComponent<LeantweenNubePensamiento>().Word = text;
                                        }
                                        if (answerIdx != 99) {
                                            child3.GetComponent<AnswerControllerIngles2a>().answerindex = answerIdx;
                                        }
                                        child3.GetComponent<LeantweenNubePensamiento>().OpenCloud(0f);
                                    }
                                }
                                if (type == 0 || type == 4) {
                                    if (child3.name.StartsWith("NubeArrDer")) {
                                        if (text != string.Empty) {
                                            child3.GetComponent<LeantweenNubePensamiento>().Word = text;
                                        }
                                        if (answerIdx != 99) {
                                            child3.GetComponent<AnswerControllerIngles2a>().answerindex = answerIdx;
                                        }
                                        child3.GetComponent<LeantweenNubePensamiento>().OpenCloud(0f);
                                    }
                                }
                                if (type == 0 || type == 5) {
                                    if (child3.name.StartsWith("NubeCentro")) {
                                        if (text != string.Empty) {
                                            child3.GetComponent<LeantweenNubePensamiento>().Word = text;
                                        }
                                        if (answerIdx != 99) {
                                            child3.GetComponent<AnswerControllerIngles2a>().answerindex = answerIdx;
                                        }
                                        child3.GetComponent<LeantweenNubePensamiento>().OpenCloud(0f);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            StartCoroutine(SoundCloud(0.8f));
        }
    }

    IEnumerator SoundCloud(float sec) {
        yield return new WaitForSeconds(sec);
        AudioManager.PlayFX("AparicionNube");
    }

    /// <summary>
    /// Fills the robot's speech balloon after the delay. It is used for the answer text, and for
    /// HELLO! when first is true.
    /// </summary>
    IEnumerator ShowRobotSpeak(float sec, GameObject ge, bool first=false) {
        yield return new WaitForSeconds(sec);
        string text = string.Empty;

        if (ge != null) {
            // Takes the text from the TextMesh under the cloud's Grande* child; if there are
            // several, the last one read wins.
            foreach (Transform child in ge.transform) {
                if (child.name.StartsWith("Grande")) {
                    foreach (Transform child2 in child.transform) {
                        text = child2.GetComponent<TextMesh>().text;
                    }
                }
            }
        }

        if (geInstantiatedRobot != null) {
            foreach (Transform child in geInstantiatedRobot.transform) {
                if (child.name.StartsWith("Globo")) {
                    // Scales the Globo* balloon up to 0.7 with a spring ease; HideRobotSpeak
                    // shrinks it back after 2 s.
                    LeanTween.scale(child.gameObject, new Vector2(0.7f, 0.7f), 0.3f).setEase(LeanTweenType.easeSpring);
                    foreach (Transform child2 in child) {
                        if (first) {
                            child2.GetComponent<TextMesh>().text = "HELLO!";
                        } else {
                            child2.GetComponent<TextMesh>().text = text;    
                        }
                    }
                }
            }
            StartCoroutine(HideRobotSpeak(2f));
        }
    }

    /// <summary>
    /// Shrinks the balloon to zero and clears its text, so a later ShowRobotSpeak starts empty.
    /// </summary>
    IEnumerator HideRobotSpeak(float sec) {
        yield return new WaitForSeconds(sec);
        if (geInstantiatedRobot != null) {
            foreach (Transform child in geInstantiatedRobot.transform) {
                if (child.name.StartsWith("Globo")) {
                    LeanTween.scale(child.gameObject, new Vector2(0f, 0f), 0.3f).setEase(LeanTweenType.easeSpring);
                    foreach (Transform child2 in child) {
                        child2.GetComponent<TextMesh>().text = string.Empty;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Rebuilds listClouds from the robot's current children on every deal, so slot indexes in
    /// LoopClouds always point at live clouds.
    /// </summary>
    void SaveClouds() {
        listClouds = new Transform[5];
        if (geInstantiatedRobot != null) {
            foreach (Transform child in geInstantiatedRobot.transform) {
                if (StringCompare.IsEqual(child.name, "Pensamiento")) {
                    foreach (Transform child2 in child) {
                        if (child2.name.StartsWith("Nubes")) {
                            foreach (Transform child3 in child2.transform) {
                                if (child3.name.StartsWith("NubeAbjDer")) {
                                    listClouds[0] = child3;
                                } else if (child3.name.StartsWith("NubeAbjIzq")) {
                                    listClouds[1] = child3;
                                } else if (child3.name.StartsWith("NubeArrIzq")) {
                                    listClouds[2] = child3;
                                } else if (child3.name.StartsWith("NubeArrDer")) {
                                    listClouds[3] = child3;
                                } else if (child3.name.StartsWith("NubeCentro")) {
                                    listClouds[4] = child3;
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Runs one answer's cloud cycle and repeats it without end: pick a free slot, open, wait,
    /// close, wait, free the slot, then restart. Only StopCoroutine on rutinas ends the cycle.
    /// </summary>
    IEnumerator LoopClouds(string text, int index, int questionId) {
        yield return new WaitForSeconds(questionId * 0.1f);

        // Asks UtilsCustom for one slot index, passing openClouds so slots in use can be skipped;
        // the chosen slot is then marked as used.
        int pos = UtilsCustom.getInstance().GetUniqueRandomInt(1, 0, 5, openClouds)[0];
        openClouds.Add(pos);

        if (text != string.Empty) {
            listClouds[pos].GetComponent<LeantweenNubePensamiento>().Word = text;
        }
        if (index != 99) {
            listClouds[pos].GetComponent<AnswerControllerIngles2a>().answerindex = index;
        }
        listClouds[pos].GetComponent<LeantweenNubePensamiento>().OpenCloud(0f);
        StartCoroutine(SoundCloud(0));

        // Random.Range(0,2) on ints gives 0 or 1, so with a difficulty of 3 a cloud stays open 5
        // or 6 s.
        yield return new WaitForSeconds(getActualDifficulty() + 2f + UnityEngine.Random.Range(0,2));
        listClouds[pos].GetComponent<LeantweenNubePensamiento>().CloseCloud(0f, true);

        // After closing, the cloud waits 2 or 3 s before its slot is freed and the cycle restarts
        // in a new slot.
        yield return new WaitForSeconds(2 + UnityEngine.Random.Range(0,2));
        int indexPos = openClouds.IndexOf(pos);
        if (indexPos >= 0) {
        openClouds.RemoveAt(indexPos);
        }

        // Stores the new run's handle in the same slot, so OnClick can always stop the current
        // cycle.
        rutinas[questionId] = StartCoroutine(LoopClouds(text, index, questionId));
    }

    void CloseClouds() {
        // listClouds is still null during level 1's intro click, since SaveClouds has not run yet.
        if (listClouds != null) {
            foreach (Transform child in listClouds) {
                child.GetComponent<PolygonCollider2D>().enabled = false;
                child.GetComponent<LeantweenNubePensamiento>().CloseCloud(0f, true);
            }
        }
    }

    /// <summary>
    /// Normal restores the cached sprite, clears the overlay on the robot's first child and resumes
    /// the timer. Happy and Sad hide the base sprite and show the matching face on that child
    /// instead.
    /// </summary>
    void AnimationBit(string type) {
        if (type.Equals("Normal")) {
            ContinueGameTime();
            robotito.GetComponent<SpriteRenderer>().sprite = bitNormal;
            robotito.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = null;
        } else {
            robotito.GetComponent<SpriteRenderer>().sprite = null;
            if (type.Equals("Happy")) {
                robotito.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = bitHappy;
            } else if (type.Equals("Sad")) {
                robotito.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = bitSad;
            }
        }
    }

    void OnClick(Vector3 t, GameObject ge) {

        // The UnityEngine.Object bool conversion drops clicks that hit nothing or hit a destroyed
        // object.
        if (!(bool) ge) {
            return;
        }

        if (menuGames.actualScreen != StatusMenuGames.Game) {
            return;
        }

        // Ignores a click while any child of the target is still tweening, such as a cloud
        // mid-open or mid-close.
        foreach (Transform child in ge.transform) {
            if (LeanTween.isTweening(child.gameObject)) {
                return;
            }
        }

        if (ge.name.StartsWith("BotonRepetir")) {
            Camera.main.GetComponent<AudiosInglesController>().RepetirUltimaPregunta();
        }
        
        // Any cloud click ends the round: the loops are stopped and all clouds closed before the
        // answer is judged, so no cloud reopens during feedback.
        if (ge.name.StartsWith("Nube")) {
            ge.GetComponent<PolygonCollider2D>().enabled = false;
            foreach (Coroutine rutina in rutinas) {
                if (rutina != null) {
                    StopCoroutine(rutina);
                }
            }
            CloseClouds();
            if (level == 1) {
                // The first level 1 click is the PLAY cloud. The robot says HELLO!, its audio
                // plays, and after 4 s the continuation deals the first real move.
                if (firstTime) {
                    AudioManager.PlayFX("Hit");
                    ge.GetComponent<LeantweenNubePensamiento>().CloseCloud(0f, false);
                    StartCoroutine(ShowRobotSpeak(1f, ge, true));
                    StartCoroutine(WaitForStartContinueExercise(4f));
                    Camera.main.GetComponent<AudiosInglesController>().startAudioRespuesta(actualJugadaRespuestas[move].respuestasaudios[ge.GetComponent<AnswerControllerIngles2a>().answerindex]);
                    firstTime = false;
                } else if (ge.GetComponent<AnswerControllerIngles2a>().answerindex == actualJugadaRespuestas[move].indicerespuestacorrecta[0]) {
                    if (partOfTheDay == 0) {
                        LeanTween.alpha(day, 0, 4f);
                        LeanTween.alpha(evening, 1, 4f);
                    } else if(partOfTheDay == 1) {
                        LeanTween.alpha(evening, 0, 4f);
                        LeanTween.alpha(night, 1, 4f);
                    }
                    partOfTheDay++;
                    RightPosition(ge);
                } else {
                    FailExercise(ge);
                }
            } else {
                // Only the first entry of indicerespuestacorrecta is compared with the clicked
                // cloud's answerindex.
                if (ge.GetComponent<AnswerControllerIngles2a>().answerindex == actualJugadaRespuestas[move].indicerespuestacorrecta[0]) {                                      
                    RightPosition(ge);
                } else {
                    FailExercise(ge);
                }
            }
        }
    }

    public override void NextExerciseBonus5Level(bool timeout, bool excersiceRight) {
        base.NextExerciseBonus5Level(timeout, excersiceRight);

        // A timeout counts as a miss: fail sound, vibration and NextExercise(false), then all
        // clouds stop and close and the next move comes after 4 s.
        if (timeout) {
            AudioManager.PlayFX("Fail");

            PauseGameTime(true);
            base.NextExercise(false);
            Vibrate();
            foreach (Coroutine rutina in rutinas) {
                if (rutina != null) {
                    StopCoroutine(rutina);
                }
            }
            CloseClouds();
            StartCoroutine(WaitForStartContinueExercise(4f));
        }

        // The bar is reset and the timer paused on every call; AnimationBit("Normal") in the next
        // SetAnswers starts the timer again.
        GEInstantiateProgressBarTimerGame.GetComponent<ProgressBarTimerGameController>().ResetProgressTime();
        PauseGameTime(true);
    }
}
