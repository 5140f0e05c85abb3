/*
 * Runs a timed exercise level with two robots. Start loads a pool of moves for the chosen level:
 * levels 1 to 4 each load one pool, and level 5 loads all four. It then sets up the timer, lives,
 * audio and the collecting machine, and CustomLevel draws a random exercise and brings in a robot.
 * OpenHead spawns a board prefab after a delay, while SetAnswers and SetCableQuestions hand
 * answers to WordPositionMates4 for layout. Good1 and Fail end an exercise and call
 * ChangeExercise, and Good2 chains WaitForHead and WaitForAll, which destroy the exercise objects
 * and call CustomLevel again. actualAnswer, randLevel, cantouch, solutions, failed and
 * deletedCables are shared across these steps and are reset in CustomLevel and SetAnswers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Boomlagoon.JSON;



public class Level1Mates4 : LevelController
{
    /// <summary>
    /// The live WordPositionMates4 object for the current layout; each path that creates a new one
    /// destroys the previous one first.
    /// </summary>
    GameObject wp;
    public GameObject Board;
    /// <summary>
    /// Sized in SetAnswers to the answer count of the current exercise and handed to
    /// WordPositionMates4; WaitForAll, ExitGame and the timeout path walk it and skip null slots.
    /// </summary>
    GameObject[] ChipsCables;
    Vector3 FinalScalePos = new Vector3(0.15f, 0.15f, 0.15f); // the chips' size before OpenHead sets it for the first question
    #region BOARD GAME OBJECTS
    [Header("BOARD")]
    public GameObject geRobotBoard;
    public GameObject geRobotBoard2;
    public GameObject geRobotBoard4;
    public GameObject geRobotBoard5;
    public GameObject geRobotBoard7;
    public GameObject geRobotBoardCable3;   // 3 conexiones Cables
    public GameObject geRobotBoardCable4;    // 4 conexiones Cables
    #endregion

    #region CHIPS & CABLES GAME OBJECTS
    [Header("CHIPS & CABLES")]
    public GameObject BigChip;
    public GameObject BigMediumChip;
    public GameObject BigBigChip;
    public GameObject SmallChip;
    public GameObject BigChipHole;
    public GameObject SmallChipHole;
    public GameObject Cable1;
    public GameObject Cable2;
    public Sprite BigChipHoleBrillo;
    public Sprite SmallChipHoleBrillo;
    #endregion

    #region PROGRESS BAR
    [Header("PROGRESSBAR")]
    public GameObject progressBarTimerGame;
    /// <summary>
    /// Created in Start only if not already set, and linked to this level's GameObject;
    /// NextExerciseBonus5Level resets its time.
    /// </summary>
    GameObject GEInstantiateProgressBarTimerGame;
    #endregion

    #region ROBOT AND ANIMATIONS
    [Header("ROBOT ANIMATIONS")]
    Animation RobotIntro;
    Animation RobotOpenHead;
    Animation RobotOpenChest;
    #endregion

    #region SPECIFIC GAME OBJECTS
    [Header("SPECIFIC GAMES")]
    // WORD POSITION OBJECT
    public GameObject WordPosition;
    public GameObject blackboard;

    /// <summary>
    /// While true, SetAnswers passes ChangeSizeTam to WordPositionMates4 as
    /// FinalDistancePosDependOfSize; it starts false.
    /// </summary>
    bool changesize = false;
    public float ChangeSizeTam;

    //POSICIONAMIENTO EN FUNCION DE PANTALLA
    GameObject robot1;
    /// <summary>
    /// Position of the active robot, captured in CustomLevel; ExitGame moves the robot back there.
    /// </summary>
    Vector3 robotpos;
    /// <summary>
    /// World position of GECenterBlackboard, read once in Start and passed to OrderItems and
    /// OrderItems3.
    /// </summary>
    Vector2 vCenter;

    /// <summary>
    /// Pool of remaining exercises that actualAnswer indexes into. In levels 1 to 4 each finished
    /// exercise is removed, and in level 5 the pool is reloaded for every exercise.
    /// </summary>
    public List<JugadaRespuestasGeneral> actualJugadaRespuestas = new List<JugadaRespuestasGeneral>();

    // number of solved solutions
    public int solutions = 0;
    // id ejercicio actual
    public int actualAnswer { get; private set; }

    // level para niveles con todos los tipos
    int randLevel = 0;

    /// <summary>
    /// Set by Fail so Good2 skips the happy face after a failed exercise; CustomLevel clears it
    /// when the next exercise starts.
    /// </summary>
    bool failed = false;
    #endregion

    #region AUDIOMANAGER
    [Header("AUDIOS")]
    public AudioManager AudioManager;
    public AudioClip hitSound;
    public AudioClip failSound;
    public AudioClip cogerObjetoSound;
    public AudioClip soltarObjetoSound;
    public AudioClip lanzamientoSound;
    public AudioClip lanzamiento2Sound;
    public AudioClip gameMusic;
    #endregion

    #region EFFECTS GAME OBJECTS
    [Header("EFFECTS GAME")]
    public GameObject hitParticle;
    public GameObject failParticle;
    #endregion

    #region HEARTS OBJECT
    [Header("LIVES")]
    public GameObject GEHeartController;
    /// <summary>
    /// Stays null in level 5, because Start creates it only for other levels.
    /// </summary>
    GameObject GEInstantiateHeartController;
    #endregion

    [Header("MAQUINA")]
    public GameObject MaquinaRecogeChipsPrefab;
    /// <summary>
    /// Placed in Start at viewport point (0.5, 0) and stopped through StopMachine on a level 5
    /// timeout.
    /// </summary>
    public GameObject MaquinaRecogeChips;

    GameObject geCenterBlackboard;

    GameObject RobotCabezaAbierta;
    GameObject RobotPechoAbierto;

    /// <summary>
    /// Gate for Correct and Fail. Each runs its main block only while this is true and then sets it
    /// false, so a second report in the same exercise is ignored until SetAnswers sets it true
    /// again.
    /// </summary>
    public bool cantouch = true;
    public int maxLengthChips = 10;
    List<GameObject> myListAnswers;
    /// <summary>
    /// World x of the right view edge (viewport x 1). The blackboard is told to leave only while
    /// its x is below this.
    /// </summary>
    private float xLimitMax;

    public bool onlyOneAnswer;

    GameObject geBackGroundPause;

    /// <summary>
    /// Board triggers registered for the current exercise; cleared in SetAnswers and filled in
    /// OpenHead or wfb.
    /// </summary>
    public List<GameObject> myListHoles;
    /// <summary>
    /// How many cables NextCable has moved past in the current exercise; reset to 0 in SetAnswers
    /// and used by SetCableQuestions to trim the cable list.
    /// </summary>
    int deletedCables = 0;


    /// <summary>
    /// The pool, randLevel and actualAnswer are set before CustomLevel reads them at the end. The
    /// objects found by name below must be active here, because GameObject.Find does not return
    /// inactive objects.
    /// </summary>
    public override void Start()
    {

        base.Start();

        startGame = true;

        #region LOAD LEVELS JSON
        // Each of levels 1 to 4 loads the pool with its own number, and loadCustomQuestion is
        // passed through to LevelMoves.
        if (level == 1)
        {
            actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[] { 1 }, loadCustomQuestion);
        }
        if (level == 2)
        {
            actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[] { 2 }, loadCustomQuestion);
        }
        if (level == 3)
        {
            actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[] { 3 }, loadCustomQuestion);
        }
        if (level == 4)
        {
            actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[] { 4 }, loadCustomQuestion);
        }
        // Level 5 loads pools 1 to 4 together and draws randLevel at random. Any other level uses
        // its own number, which selects the robot: 1 and 3 use the head robot, 2 and 4 the chest
        // robot.
        if (level == 5)
        {
            actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[] { 1, 2, 3, 4 }, loadCustomQuestion);
            randLevel = UnityEngine.Random.Range(1, 5);
        }
        else
        {
            randLevel = level;
        }
        #endregion


        // we start in -1, as a nonexisting jugadarespuesta, to get into the first nextExercise
        actualAnswer = -1;

        if (GEInstantiateProgressBarTimerGame == null)
        {
            GEInstantiateProgressBarTimerGame = Instantiator.getInstance().InstantiateObject(progressBarTimerGame);
            GEInstantiateProgressBarTimerGame.GetComponent<ProgressBarTimerGameController>().Level = gameObject;
        }

        // Levels other than 5 get a lives display parented to this object and linked back to this
        // controller.
        if (level != 5)
        {
            GEInstantiateHeartController = (GameObject)Instantiate(GEHeartController);
            GEInstantiateHeartController.transform.parent = gameObject.transform;
            GEInstantiateHeartController.GetComponent<HeartsController>().levelcontroller = this;
        }

        // Check si se muestran ADs
        if (SystemConfig.getInstance().ShowAds())
        {
            // With ads shown, the camera keeps its x and z but moves to y 8.65 with orthographic
            // size 2.8.
            Camera.main.transform.position = new Vector3(Camera.main.transform.position.x, 8.65f, Camera.main.transform.position.z);
            Camera.main.orthographicSize = 2.8f;
        }

        // Found while still active, then hidden; ExitGame reactivates it through this reference,
        // which Find could not return once it is inactive.
        geBackGroundPause = GameObject.Find("GEBackGroundPause");
        geBackGroundPause.SetActive(false);

        geCenterBlackboard = GameObject.Find("GECenterBlackboard");
        vCenter = geCenterBlackboard.transform.position;

        // Robot serves randLevel 1 and 3, and 2Robot serves 2 and 4.
        RobotCabezaAbierta = GameObject.Find("Robot");
        RobotPechoAbierto = GameObject.Find("2Robot");

        blackboard = GameObject.Find("Blackboard");

        // Orthographic camera
        StartOrthographicCamera(GameObject.Find("GERiticulaGame"));

        // Effects are registered under the keys that PlayFX uses later: Hit, Fail, CogerObjeto,
        // SoltarObjeto, Lanzar and Lanzar2.
        AudioManager = GameObject.Find("_AudioManager").GetComponent<AudioManager>();
        AudioManager.AddFX("Fail", failSound, 1);
        AudioManager.AddFX("Hit", hitSound, 1);
        AudioManager.AddFX("CogerObjeto", cogerObjetoSound, 1);
        AudioManager.AddFX("SoltarObjeto", soltarObjetoSound, 1);
        AudioManager.AddFX("Lanzar", lanzamientoSound, 0.5f);
        AudioManager.AddFX("Lanzar2", lanzamiento2Sound, 0.5f);
        AudioManager.AddMusica(gameMusic);
        AudioManager.PlayMusica();

        MaquinaRecogeChips = Instantiator.getInstance().InstantiateObject(MaquinaRecogeChipsPrefab);
        MaquinaRecogeChips.transform.position = UtilsCustom.getInstance().ScreenPositionVP(0.5f, 0, "fondo_level");
        MaquinaRecogeChips.GetComponent<MaquinaSeleccionMates4>().Initialize(this);
        // Computed once, so the blackboard checks in CustomLevel and WaitForHead compare against
        // the view as it was at Start.
        xLimitMax = UtilsCustom.getInstance().ScreenPositionVP(1, 0, "fondo_level").x;

        // Starts the first exercise; actualAnswer is -1 here, so CustomLevel removes nothing from
        // the pool.
        CustomLevel(true);
    }

    public override void Update()
    {
        // The base update is skipped entirely while waitToFinish is true.
        if (waitToFinish == false)
            base.Update();
    }

    /// <summary>
    /// Valid only after CustomLevel has chosen an exercise; while actualAnswer is still -1, the
    /// list index throws.
    /// </summary>
    public int GetActualTipoJugada()
    {
        return actualJugadaRespuestas[actualAnswer].tipo;
    }

    /// <summary>
    /// Starts an exercise when the base class reports a new one (exercise differs from exerciseNow)
    /// or in bonus level 5, and only when nextword is true. Otherwise it just sets startGame.
    /// </summary>
    void CustomLevel(bool nextword)
    {
        if (level5Bonus == true || exercise != exerciseNow)
        {
            if (nextword == true)
            {
                if (failed == true)
                {
                    failed = false;
                }

                // Runs before level 5 redraws randLevel, so it resets the faces of the robot from
                // the previous exercise.
                RobotReset();

                if (level == 5)
                {
                    // The bonus level draws a new exercise type each time and loads only that
                    // type's pool, which replaces the mixed pool loaded in Start. Random.Range
                    // with int bounds excludes the upper bound, so randLevel is 1 to 4.
                    randLevel = UnityEngine.Random.Range(1, 5);
                    actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[] { randLevel }, loadCustomQuestion);
                }
                else
                {
                    // Drops the exercise just played so it cannot be drawn again. Example: a pool
                    // of 3 gives three different exercises, then is empty and is reloaded below.
                    if (actualAnswer != -1)
                        actualJugadaRespuestas.RemoveAt(actualAnswer);

                    if (actualJugadaRespuestas.Count == 0)
                    {
                        if (level == 1)
                        {
                            actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[] { 1 }, loadCustomQuestion);
                        }
                        if (level == 2)
                        {
                            actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[] { 2 }, loadCustomQuestion);
                        }
                        if (level == 3)
                        {
                            actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[] { 3 }, loadCustomQuestion);
                        }
                        if (level == 4)
                        {
                            actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[] { 4 }, loadCustomQuestion);
                        }
                    }
                }

                // Random.Range with int bounds returns 0 to Count - 1, so an empty pool gives 0
                // and the index below throws.
                actualAnswer = UnityEngine.Random.Range(0, actualJugadaRespuestas.Count);

                // The same randLevel test picks the animations and faces in OpenHead, Good2,
                // WaitForHead, ExitGame and the three face methods.
                if (randLevel == 1 || randLevel == 3)
                {
                    robot1 = RobotCabezaAbierta;
                }
                else
                {
                    robot1 = RobotPechoAbierto;
                }

                robotpos = robot1.transform.position;

                RobotIntro = robot1.GetComponent<Animation>();
                nextword = false;
                RobotIntro.Play("RobotIntro");

                // Head and Chest are looked up by name for each exercise; their clips are played
                // in OpenHead, WaitForHead and ExitGame.
                GameObject RobotCabeza = GameObject.Find("Head");
                GameObject RobotPecho = GameObject.Find("Chest");
                RobotOpenHead = RobotCabeza.GetComponent<Animation>();
                RobotOpenChest = RobotPecho.GetComponent<Animation>();

                // SetAnswers resets the per-exercise counters; for every type except 2 it also
                // lays out the answers now, before the board exists.
                SetAnswers(actualJugadaRespuestas[actualAnswer].respuestas);

                // The blackboard enters for every type except 2; for type 2 it is told to leave,
                // but only while still left of xLimitMax.
                if(actualJugadaRespuestas[actualAnswer].tipo != 2)
                {
                    blackboard.GetComponent<Animator>().SetTrigger("Entra");
                }
                else if (blackboard.transform.position.x < xLimitMax)
                {
                    blackboard.GetComponent<Animator>().SetTrigger("Sale");
                }

                //Abre maquina
                StartCoroutine(OpenHead(1));
            }
        }
        else
        {
            startGame = true;
        }

    }

    /// <summary>
    /// Runs sec seconds after CustomLevel, so the robot intro plays first. It opens the robot,
    /// spawns the board that fits the exercise and shows the question.
    /// </summary>
    IEnumerator OpenHead(float sec)
    {
        yield return new WaitForSeconds(sec);

        if (randLevel == 1 || randLevel == 3)
        {
            RobotOpenHead.Play("OpenHead");
        }
        else
        {
            RobotOpenChest.Play("OpenDoor1");
        }

        // Type 2 builds a cable board and leaves the chip layout to wfb. FinalScalePos becomes
        // 0.2, 0.3, 0.2 here and 0.15 for other types, and later layout calls read whatever value
        // is current when they run.
        if (actualJugadaRespuestas[actualAnswer].tipo == 2)
        {
            // En tipo2 solo pondra la pregunta y las respuestas, estas con su correspondiente chip para los cables
            FinalScalePos = new Vector3(0.2f, 0.3f, 0.2f);

            // The board is chosen by answer count: 3 answers use the three-connection board and 4
            // answers the four-connection one.
            if (actualJugadaRespuestas[actualAnswer].respuestas.Count == 3)
            {
                Board = Instantiate(geRobotBoardCable3);
            }
            else if (actualJugadaRespuestas[actualAnswer].respuestas.Count == 4)
            {
                Board = Instantiate(geRobotBoardCable4);
            }

            Animation anim = Board.GetComponent<Animation>();

            if (randLevel == 1 || randLevel == 3)
            {
                anim.Play("RobotBoard");
            }
            else
            {
                anim.Play("RobotChestBoard");
            }
            AudioManager.PlayFX("Lanzar");
            // wfb runs 0.2 s later, once the new board is in place, to lay out chips and cables on
            // it.
            StartCoroutine(wfb(0.2f));
        }
        else
        {
            // en el resto de ejercicios saldran las respuestas en la maquina y la pregunta en la pizarra

            FinalScalePos = new Vector3(0.15f, 0.15f, 0.15f);

            // Cargas el tablero con la variante correspondiente
            if (actualJugadaRespuestas[actualAnswer].indicerespuestacorrecta.Count == 1)
            {
                // Boards for other types are chosen by the number of correct answers: 1, 2, 4, 5
                // or 7.
                Board = Instantiate(geRobotBoard);
            }
            else if (actualJugadaRespuestas[actualAnswer].indicerespuestacorrecta.Count == 2)
            {
                Board = Instantiate(geRobotBoard2);
            }
            else if (actualJugadaRespuestas[actualAnswer].indicerespuestacorrecta.Count == 4)
            {
                Board = Instantiate(geRobotBoard4);
            }
            else if (actualJugadaRespuestas[actualAnswer].indicerespuestacorrecta.Count == 5)
            {
                Board = Instantiate(geRobotBoard5);
            }
            else if (actualJugadaRespuestas[actualAnswer].indicerespuestacorrecta.Count == 7)
            {
                Board = Instantiate(geRobotBoard7);
            }

            // SetBoardHoles sets each trigger's correct answer and hole sprites before the
            // triggers are registered below.
            SetBoardHoles();

            if (Board.transform.childCount > 0)
            {
                foreach (Transform child in Board.transform)
                {
                    // Only names starting with "Trigger" qualify; shorter names are skipped.
                    if (child.gameObject.name.StartsWith("Trigger", System.StringComparison.Ordinal))
                    {
                        child.GetComponent<BoardCablesControllerMates4>().lvl1 = this;
                        myListHoles.Add(child.gameObject);
                    }
                }
            }

            Animation anim = Board.GetComponent<Animation>();

            if (randLevel == 1 || randLevel == 3)
            {
                anim.Play("RobotBoard");
            }
            else
            {
                anim.Play("RobotChestBoard");
            }
            AudioManager.PlayFX("Lanzar");
        }

        // Instantiate names the copy with a (Clone) suffix; this gives it the plain name Board.
        Board.name = "Board";

        // Caps the question text's best-fit size at 18 before the new question is set.
        menuGames.menuGamesPanelGame.uiTextQuestion.resizeTextMaxSize = 18;

        menuGames.menuGamesPanelGame.SetTextQuestion(actualJugadaRespuestas[actualAnswer].pregunta);

        // The timer resumes only after the board and question have been shown.
        ContinueGameTime();
    }

    /// <summary>
    /// SetCableQuestions(2) places one chip per answer and SetCableQuestions(3) one cable per
    /// correct answer. The second call destroys the WordPosition object from the first before
    /// making its own. Each Cable grandchild of a Trigger then gets the exercise data and this
    /// controller.
    /// </summary>
    IEnumerator wfb(float sec)
    {
        yield return new WaitForSeconds(sec);
        SetCableQuestions(2);
        SetCableQuestions(3);

        if (Board.transform.childCount > 0)
        {
            foreach (Transform child in Board.transform)
            {
                if (child.gameObject.name.Contains("Trigger"))
                {
                    if (child.transform.childCount > 0)
                    {
                        foreach (Transform childChild in child.transform)
                        {
                            if (childChild.gameObject.name.Contains("Cable"))
                            {
                                childChild.GetComponent<BoardCablesControllerMates4>().jugada = actualJugadaRespuestas[actualAnswer];
                                childChild.GetComponent<BoardCablesControllerMates4>().lvl1 = this;
                                // The Trigger, not the cable, is added, once for each Cable child
                                // it holds.
                                myListHoles.Add(child.gameObject);
                            }
                        }
                    }
                }
            }
        }

    }

    /// <summary>
    /// Matches correct answer i to the child named Trigger followed by digit i + 1; for example, i
    /// = 2 looks for Trigger3. Only the single character at index 7 is read, so Trigger1 to
    /// Trigger9 are handled, and a non-digit there throws in Convert.ToInt32. Every child is
    /// scanned once for each i.
    /// </summary>
    void SetBoardHoles()
    {
        for (int i = 0; i < actualJugadaRespuestas[actualAnswer].indicerespuestacorrecta.Count; i++)
        {
            if (Board.transform.childCount > 0)
            {
                foreach (Transform child in Board.transform)
                {
                    if (child.gameObject.name.StartsWith("Trigger", System.StringComparison.Ordinal))
                    {
                        String num = child.gameObject.name.Substring(7, 1);
                        if (Convert.ToInt32(num) == (i + 1))
                        {
                            // CorrectAnswer holds the index of the correct answer in respuestas,
                            // not its text.
                            child.GetComponent<BoardCablesControllerMates4>().CorrectAnswer = actualJugadaRespuestas[actualAnswer].indicerespuestacorrecta[i];

                            child.gameObject.AddComponent<SpriteRenderer>();
                            SpriteRenderer sr = child.gameObject.GetComponent<SpriteRenderer>();

                            // Answer text longer than 6 characters gets the big hole, otherwise
                            // the small one; for example, 1234567 (7 chars) gets big and 123456
                            // gets small. Each hole also gets a glow child with the same position
                            // and sorting order.
                            if (actualJugadaRespuestas[actualAnswer].respuestas[actualJugadaRespuestas[actualAnswer].indicerespuestacorrecta[i]].ToString().Length > 6)
                            {
                                sr.sprite = BigChipHole.GetComponent<SpriteRenderer>().sprite;
                                sr.sortingOrder = -4;

                                GameObject ChipHoleGlow = new GameObject();
                                ChipHoleGlow.transform.parent = child;
                                ChipHoleGlow.transform.localPosition = new Vector3(0, 0, 0);
                                ChipHoleGlow.transform.localScale = new Vector3(1, 1, 1);
                                ChipHoleGlow.AddComponent<SpriteRenderer>();
                                ChipHoleGlow.GetComponent<SpriteRenderer>().sprite = BigChipHoleBrillo;
                                ChipHoleGlow.GetComponent<SpriteRenderer>().sortingOrder = -4;

                                // The glow fades to alpha 0 and back over 0.3 s each way, with a
                                // random start delay of 0 to 0.5 s so holes do not pulse together.
                                LeanTween.alpha(ChipHoleGlow, 0, 0.3f).setLoopPingPong().setDelay(UnityEngine.Random.value * 0.5f);
                            }
                            else
                            {
                                sr.sprite = SmallChipHole.GetComponent<SpriteRenderer>().sprite;
                                sr.sortingOrder = -4;

                                GameObject ChipHoleGlow = new GameObject();
                                ChipHoleGlow.transform.parent = child;
                                ChipHoleGlow.transform.localPosition = new Vector3(0, 0, 0);
                                ChipHoleGlow.transform.localScale = new Vector3(1, 1, 1);
                                ChipHoleGlow.AddComponent<SpriteRenderer>();
                                ChipHoleGlow.GetComponent<SpriteRenderer>().sprite = SmallChipHoleBrillo;
                                ChipHoleGlow.GetComponent<SpriteRenderer>().sortingOrder = -4;
                                LeanTween.alpha(ChipHoleGlow, 0, 0.3f).setLoopPingPong().setDelay(UnityEngine.Random.value * 0.5f);
                            }

                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns true while cables remain and false on the last one. Example: with 3 correct answers,
    /// the first two calls raise deletedCables to 1 and 2 and re-lay the cables; the third returns
    /// false and changes nothing.
    /// </summary>
    public bool NextCable()
    {
        if (deletedCables < actualJugadaRespuestas[actualAnswer].indicerespuestacorrecta.Count - 1)
        {
            deletedCables++;
            SetCableQuestions(3, true);
            return true;
        }

        return false;
    }

    /// <summary>
    /// With num 2 it lists every answer text with its index and length; otherwise it uses the
    /// correct-answer indices themselves as both text and index. The list is shuffled and laid out
    /// by a fresh WordPosition object. A num other than 2 or 3 builds the list but places nothing.
    /// </summary>
    private void SetCableQuestions(int num, bool deleteFirst = false)
    {
        // Resumes the timer on every call, including the calls from wfb and NextCable.
        ContinueGameTime();

        List<System.Object> ListRespuestasAux = actualJugadaRespuestas[actualAnswer].respuestas;
        List<int> ListaIndicesRespuestasAux = actualJugadaRespuestas[actualAnswer].indicerespuestacorrecta;

        List<Answer> ListAux = new List<Answer>();

        if (num == 2)
        {
            for (int j = 0; j < ListRespuestasAux.Count; j++)
            {
                Answer newQAnswer = new Answer();
                newQAnswer.setAnswer(ListRespuestasAux[j].ToString());
                newQAnswer.setAnswerIndex(j);
                newQAnswer.setLength(ListRespuestasAux[j].ToString().Length);
                ListAux.Add(newQAnswer);
            }
        }
        else
        {
            for (int j = 0; j < ListaIndicesRespuestasAux.Count; j++)
            {
                Answer newQAnswer = new Answer();
                newQAnswer.setAnswer(ListaIndicesRespuestasAux[j].ToString());
                newQAnswer.setAnswerIndex(ListaIndicesRespuestasAux[j]);
                ListAux.Add(newQAnswer);
            }
        }

        if(deleteFirst == true)
        {
            // Removes the first deletedCables - 1 entries: deletedCables 1 removes none, 2 removes
            // one, 3 removes two. Because this happens before the shuffle, the removed entries are
            // the earliest correct indices.
            ListAux.RemoveRange(0, deletedCables - 1);
        }

        ListAux = UtilsCustom.getInstance().RandomOrderAnswerList(ListAux);
        if (wp != null)
        {
            Destroy(wp);
        }
        wp = Instantiator.getInstance().InstantiateObject(WordPosition);
        if (num == 2)
        {
            int aux = ListRespuestasAux.Count;
            wp.GetComponent<WordPositionMates4>().OrderItems2(aux, ChipsCables, 6, 10,
                                                    SmallChip, BigChip, BigBigChip, BigMediumChip, ListAux, FinalScalePos, Board, this);
        }
        else if (num == 3)
        {
            // OrderItems3 receives the full correct-index count and list, while ListAux may be
            // shorter after trimming.
            int aux = actualJugadaRespuestas[actualAnswer].indicerespuestacorrecta.Count;
            wp.GetComponent<WordPositionMates4>().OrderItems3(aux, ChipsCables,
                                                    Cable1, Cable2, vCenter, blackboard, ListAux, new Vector3(1, 1, 1), actualJugadaRespuestas[actualAnswer].indicerespuestacorrecta, this);
        }
    }

    /// <summary>
    /// Colocamos las respuestas dependiendo de las respuestas disponibles
    /// </summary>
    /// <param name="ListRespuestasAux"></param>
    private void SetAnswers(List<System.Object> ListRespuestasAux)
    {
        // solutions restarts at 0 here, and Good1 counts up from it, so this must run before any
        // answer is reported.
        cantouch = true;
        solutions = 0;
        deletedCables = 0;
        myListHoles.Clear();


        List<Answer> ListAux = new List<Answer>();

        for (int j = 0; j < ListRespuestasAux.Count; j++)
        {
            Answer newQAnswer = new Answer();
            newQAnswer.setAnswer(ListRespuestasAux[j].ToString());
            newQAnswer.setAnswerIndex(j);
            newQAnswer.setLength(ListRespuestasAux[j].ToString().Length);
            ListAux.Add(newQAnswer);
        }

        // One slot per answer; SetCableQuestions passes the same array for type 2.
        ChipsCables = new GameObject[ListRespuestasAux.Count];
        int aux = ListRespuestasAux.Count;
        //llamamos a wordposition
        //wordposition colocará las respuestas y actualizará los tableros
        if (wp != null)
        {
            Destroy(wp);
        }

        // For type 2, the old wp is destroyed and no new one exists until wfb runs.
        if (actualJugadaRespuestas[actualAnswer].tipo != 2)
        {
            wp = Instantiator.getInstance().InstantiateObject(WordPosition);
            if (changesize == true)
            {
                wp.GetComponent<WordPositionMates4>().FinalDistancePosDependOfSize = ChangeSizeTam;
            }

            // On iPhone the fourth argument is 5 instead of 6; all other arguments match.
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                wp.GetComponent<WordPositionMates4>().OrderItems(aux, ChipsCables, 5, 10,
                                                        SmallChip, BigChip, BigBigChip, BigMediumChip, vCenter, blackboard, ListAux, FinalScalePos, this);
            }
            else
            {
                wp.GetComponent<WordPositionMates4>().OrderItems(aux, ChipsCables, 6, 10,
                                                    SmallChip, BigChip, BigBigChip, BigMediumChip, vCenter, blackboard, ListAux, FinalScalePos, this);
            }
        }
    }

    public void EffectGood(GameObject GEAnswer)
    {
        AudioManager.PlayFX("Hit");
        Instantiate(hitParticle, GEAnswer.transform.position, Quaternion.identity);
    }

    /// <summary>
    /// Counts one correct placement and wins the exercise when the count reaches the number of
    /// correct answers. Example: with 2 correct indices, the first call raises solutions to 1, and
    /// the second reaches 2 and finishes.
    /// </summary>
    public void Good1()
    {
        solutions++;

        if (solutions == actualJugadaRespuestas[actualAnswer].indicerespuestacorrecta.Count)
        {
            if (actualJugadaRespuestas[actualAnswer].tipo == 2)
            {
                if (Board.transform.childCount > 0)
                {
                    foreach (Transform child in Board.transform)
                    {
                        if (child.transform.childCount > 0)
                        {
                            foreach (Transform childChild in child.transform)
                            {
                                // For type 2, the colliders of every Cable grandchild are switched
                                // off once the exercise is won.
                                if (childChild.gameObject.name.Substring(0, 5) == "Cable")
                                {
                                    childChild.GetComponent<BoxCollider2D>().enabled = false;
                                }
                            }
                        }
                    }
                }
            }

            // Correct pauses the timer and clears cantouch before ChangeExercise locks the items
            // and calls CallNext on the board.
            Correct();
            ChangeExercise();
        }

    }

    /// <summary>
    /// After the happy face, unless the exercise failed, the board plays its close clip, and
    /// WaitForHead continues one second later.
    /// </summary>
    public void Good2()
    {

        if (failed == false)
        {
            RobotHappy();
        }

        Animation anim = Board.GetComponent<Animation>();

        if (randLevel == 1 || randLevel == 3)
        {
            anim.Play("RobotBoardClose");
        }
        else
        {
            anim.Play("RobotCloseChestBoard");
        }
        AudioManager.PlayFX("Lanzar2");

        StartCoroutine(WaitForHead(1));
    }

    /// <summary>
    /// Turns off touch on every item, then calls CallNext on board elements: every trigger with no
    /// children, and one Cable or Hole child.
    /// </summary>
    private void ChangeExercise()
    {
        if (ChipsCables != null)
        {
            for (int i = 0; i < ChipsCables.Length; i++)
            {
                if (ChipsCables[i] != null)
                {
                    if (ChipsCables[i].GetComponent<ItemControllerMates4>() != null)
                    {
                        ChipsCables[i].GetComponent<ItemControllerMates4>().canTouch = false;
                    }
                }
            }
        }

        // b is shared by all triggers, so across the whole board only the first Cable not named
        // Cable[... or the first Hole gets CallNext.
        bool b = false;
        if (Board.transform.childCount > 0)
        {
            foreach (Transform child in Board.transform)
            {
                if (child.name.StartsWith("Trigger"))
                {
                    if (child.transform.childCount > 0)
                    {
                        foreach (Transform childchild in child.transform)
                        {
                            if (childchild.name.StartsWith("Cable"))
                            {
                                if (!childchild.name.StartsWith("Cable[") && b == false)
                                {
                                    b = true;
                                    childchild.GetComponent<BoardCablesControllerMates4>().CallNext();
                                }
                            }
                            else if (childchild.name.StartsWith("Hole") && b == false)
                            {
                                b = true;
                                child.GetComponent<BoardCablesControllerMates4>().CallNext();
                            }
                        }
                    }
                    else
                    {
                        child.GetComponent<BoardCablesControllerMates4>().CallNext();
                    }
                }
            }
        }
    }


    /// <summary>
    /// After sec seconds, closes the head or chest, plays the robot exit and sends the blackboard
    /// away if it was used and is still on screen; WaitForAll follows one second later.
    /// </summary>
    IEnumerator WaitForHead(float sec)
    {
        yield return new WaitForSeconds(sec);

        if (randLevel == 1 || randLevel == 3)
        {
            RobotOpenHead.Play("CloseHead");
        }
        else
        {
            RobotOpenChest.Play("CloseDoor1");
        }

        RobotIntro.Play("RobotExit");

        if (actualJugadaRespuestas[actualAnswer].tipo != 2)
        {
            if (blackboard.transform.position.x < xLimitMax)
            {
                blackboard.GetComponent<Animator>().SetTrigger("Sale");
            }
        }

        StartCoroutine(WaitForAll(1));
    }

    /// <summary>
    /// Destroys this exercise's chips, board and layout object, then calls CustomLevel to start the
    /// next exercise.
    /// </summary>
    IEnumerator WaitForAll(float sec)
    {
        yield return new WaitForSeconds(sec);
        if (ChipsCables != null)
        {
            for (int i = 0; i < ChipsCables.Length; i++)
            {
                if (ChipsCables[i] != null)
                {
                    Destroy(ChipsCables[i]);
                }
            }
        }

        if (Board)
        {
            Destroy(Board);
        }

        if (wp)
        {
            Destroy(wp);
        }

        CustomLevel(true);
    }

    /// <summary>
    /// Shows only the Happy child of the eyes and mouth, and for the chest robot (randLevel 2 or 4)
    /// only the Good child of its body. All other children's renderers are turned off.
    /// </summary>
    private void RobotHappy()
    {
        GameObject RobotEyes;
        GameObject RobotMouth;
        if (randLevel == 1 || randLevel == 3)
        {
            RobotEyes = GameObject.Find("Eyes");
            RobotMouth = GameObject.Find("Mouth");
        }
        else
        {
            RobotEyes = GameObject.Find("2Eyes");
            RobotMouth = GameObject.Find("2Mouth");
        }
        if (RobotEyes.transform.childCount > 0)
        {
            foreach (Transform child in RobotEyes.transform)
            {
                if (child.gameObject.name.Equals("Happy"))
                {
                    child.gameObject.GetComponent<Renderer>().enabled = true;
                }
                else
                {
                    child.gameObject.GetComponent<Renderer>().enabled = false;
                }
            }
        }
        if (RobotMouth.transform.childCount > 0)
        {
            foreach (Transform child in RobotMouth.transform)
            {
                if (child.gameObject.name.Equals("Happy"))
                {
                    child.gameObject.GetComponent<Renderer>().enabled = true;
                }
                else
                {
                    child.gameObject.GetComponent<Renderer>().enabled = false;
                }
            }
        }

        if (randLevel == 2 || randLevel == 4)
        {
            GameObject RobotBody = GameObject.Find("2Body");
            if (RobotBody.transform.childCount > 0)
            {
                foreach (Transform child in RobotBody.transform)
                {
                    if (child.gameObject.name.Equals("Good"))
                    {
                        child.gameObject.GetComponent<Renderer>().enabled = true;
                    }
                    else
                    {
                        child.gameObject.GetComponent<Renderer>().enabled = false;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Same pattern as RobotHappy, using Sad for the eyes and mouth and Bad for the chest robot's
    /// body.
    /// </summary>
    public void RobotSad()
    {
        GameObject RobotEyes;
        GameObject RobotMouth;
        if (randLevel == 1 || randLevel == 3)
        {
            RobotEyes = GameObject.Find("Eyes");
            RobotMouth = GameObject.Find("Mouth");
        }
        else
        {
            RobotEyes = GameObject.Find("2Eyes");
            RobotMouth = GameObject.Find("2Mouth");
        }

        if (RobotEyes.transform.childCount > 0)
        {
            foreach (Transform child in RobotEyes.transform)
            {
                if (child.gameObject.name.Equals("Sad"))
                {
                    child.gameObject.GetComponent<Renderer>().enabled = true;
                }
                else
                {
                    child.gameObject.GetComponent<Renderer>().enabled = false;
                }
            }
        }
        if (RobotMouth.transform.childCount > 0)
        {
            foreach (Transform child in RobotMouth.transform)
            {
                if (child.gameObject.name.Equals("Sad"))
                {
                    child.gameObject.GetComponent<Renderer>().enabled = true;
                }
                else
                {
                    child.gameObject.GetComponent<Renderer>().enabled = false;
                }
            }
        }
        if (randLevel == 2 || randLevel == 4)
        {
            GameObject RobotBody = GameObject.Find("2Body");
            if (RobotBody.transform.childCount > 0)
            {
                foreach (Transform child in RobotBody.transform)
                {
                    if (child.gameObject.name.Equals("Bad"))
                    {
                        child.gameObject.GetComponent<Renderer>().enabled = true;
                    }
                    else
                    {
                        child.gameObject.GetComponent<Renderer>().enabled = false;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Same pattern, using Normal for the eyes, mouth and body.
    /// </summary>
    private void RobotReset()
    {
        GameObject RobotEyes;
        GameObject RobotMouth;
        if (randLevel == 1 || randLevel == 3)
        {
            RobotEyes = GameObject.Find("Eyes");
            RobotMouth = GameObject.Find("Mouth");
        }
        else
        {
            RobotEyes = GameObject.Find("2Eyes");
            RobotMouth = GameObject.Find("2Mouth");
        }

        if (RobotEyes.transform.childCount > 0)
        {
            foreach (Transform child in RobotEyes.transform)
            {
                if (child.gameObject.name.Equals("Normal"))
                {
                    child.gameObject.GetComponent<Renderer>().enabled = true;
                }
                else
                {
                    child.gameObject.GetComponent<Renderer>().enabled = false;
                }
            }
        }
        if (RobotMouth.transform.childCount > 0)
        {
            foreach (Transform child in RobotMouth.transform)
            {
                if (child.gameObject.name.Equals("Normal"))
                {
                    child.gameObject.GetComponent<Renderer>().enabled = true;
                }
                else
                {
                    child.gameObject.GetComponent<Renderer>().enabled = false;
                }
            }
        }
        if (randLevel == 2 || randLevel == 4)
        {
            GameObject RobotBody = GameObject.Find("2Body");
            if (RobotBody.transform.childCount > 0)
            {
                foreach (Transform child in RobotBody.transform)
                {
                    if (child.gameObject.name.Equals("Normal"))
                    {
                        child.gameObject.GetComponent<Renderer>().enabled = true;
                    }
                    else
                    {
                        child.gameObject.GetComponent<Renderer>().enabled = false;
                    }
                }
            }
        }
    }

    /// <summary>
    /// The main block runs once per exercise, since it clears cantouch. It shows the happy face,
    /// makes every item disappear and calls NextExercise(true).
    /// </summary>
    private void Correct()
    {
        if (cantouch)
        {
            PauseGameTime();

            if (level == 5)
            {
                SetFinishExerciseLevel5();
            }

            RobotHappy();

            RightPosition();

            cantouch = false;

            if (ChipsCables != null)
            {
                for (int i = 0; i < ChipsCables.Length; i++)
                {
                    if (ChipsCables[i] != null)
                    {
                        if (ChipsCables[i].GetComponent<ItemControllerMates4>() != null)
                        {
                            ChipsCables[i].GetComponent<ItemControllerMates4>().Desaparecer();
                        }
                    }
                }
            }

            NextExercise(true);
        }

        // Runs even when the block above was skipped; the timer resumes only if the base class
        // still reports the same exercise.
        if (exercise == exerciseNow)
        {
            ContinueGameTime();
        }
    }

    /// <summary>
    /// Guarded by cantouch like Correct. It pauses the timer, marks the exercise failed, plays the
    /// fail effect, takes a life when lives exist and shows the sad face; RobotNormalFail finishes
    /// half a second later. GEAnswer is not read.
    /// </summary>
    public void Fail(GameObject GEAnswer = null)
    {
        if (cantouch)
        {
            if (level == 5)
            {
                SetFinishExerciseLevel5();
            }

            PauseGameTime();

            failed = true;

            cantouch = false;

            AudioManager.PlayFX("Fail");

            // Parented to the board at its local origin, so destroying the board also destroys the
            // particle.
            GameObject particle = (GameObject)Instantiate(failParticle, Board.transform.position, Quaternion.identity);
            particle.transform.SetParent(Board.transform);
            particle.transform.localPosition = Vector3.zero;
            // Level 5 has no lives: a timeout there reaches this with no heart controller.
            if (GEInstantiateHeartController != null)
                GEInstantiateHeartController.GetComponent<HeartsController>().RemoveLive();

            RobotSad();
            StartCoroutine(RobotNormalFail(0.5f));
        }
    }

    /// <summary>
    /// Reports the failure and calls NextExercise(false), then resumes the timer if die is set, or
    /// otherwise moves on through ChangeExercise.
    /// </summary>
    IEnumerator RobotNormalFail(float sec)
    {
        yield return new WaitForSeconds(sec);

        FailExercise();

        NextExercise(false);

        if (die == true)
        {
            ContinueGameTime();
        }
        else
        {
            ChangeExercise();
        }
    }

    /// <summary>
    /// Destroys the audio, lives and timer objects first, closes the robot and moves it back to
    /// robotpos, destroys the exercise objects and everything made through Instantiator, then calls
    /// the base ExitGame.
    /// </summary>
    public override void ExitGame()
    {
        AudioManager.Destroy();
        geBackGroundPause.SetActive(true);

        Destroy(GEInstantiateHeartController);
        Destroy(GEInstantiateProgressBarTimerGame);

        if (randLevel == 1 || randLevel == 3)
        {
            RobotOpenHead.Play("CloseHead");
        }
        else
        {
            RobotOpenChest.Play("CloseDoor1");
        }
        robot1.transform.position = robotpos;

        if (ChipsCables != null)
        {
            for (int i = 0; i < ChipsCables.Length; i++)
            {
                if (ChipsCables[i] != null)
                {
                    Destroy(ChipsCables[i]);
                }
            }
        }

        if (Board != null)
        {
            Destroy(Board);
        }

        if (wp != null)
        {
            Destroy(wp);
        }
        Instantiator.getInstance().DestroyAllGameObjects();
        base.ExitGame();

    }

    /// <summary>
    /// On a level 5 timeout while answers are still accepted, it runs the full Fail path, stops the
    /// machine and removes the chips. The timer is reset and paused on every call, timeout or not.
    /// </summary>
    public override void NextExerciseBonus5Level(bool timeout, bool excersiceRight)
    {
        base.NextExerciseBonus5Level(timeout, excersiceRight);

        if (timeout && cantouch)
        {
            PauseGameTime();
            // cantouch is still true here, so Fail runs its whole block; the lines after it repeat
            // what Fail already set, plus solutions = 0.
            Fail();
            solutions = 0;
            failed = true;
            cantouch = false;

            MaquinaRecogeChips.GetComponent<MaquinaSeleccionMates4>().StopMachine(false);

            if (ChipsCables != null)
            {
                for (int i = 0; i < ChipsCables.Length; i++)
                {
                    if (ChipsCables[i] != null)
                    {
                        // Unity delays Destroy until the end of the frame, so Desaparecer below
                        // still reaches chips destroyed here.
                        if (ChipsCables[i].GetComponent<SpringJoint2D>().enabled == true)
                        {
                            Destroy(ChipsCables[i]);
                        }
                        ChipsCables[i].GetComponent<ItemControllerMates4>().Desaparecer();
                    }
                }
            }
        }

        GEInstantiateProgressBarTimerGame.GetComponent<ProgressBarTimerGameController>().ResetProgressTime();
        PauseGameTime();


    }
}
