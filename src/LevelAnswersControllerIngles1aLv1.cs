/*
 * Runs an answer-picking minigame in four modes: levels 1 to 4 use their own mode, and level 5
 * draws mode 1, 2 or 3 once in Start and keeps it for the whole session. Start loads that mode's
 * moves and builds the scene. After a short wait, SetQuestion shows the prompt and SetAnswers
 * spawns answer objects that hop between scene points. forbiddenIds and each point's active state
 * mark which points are taken. KeyListener clicks reach OnClick, which calls RightPosition or
 * FailExercise. Once every correct index of the move has been picked, WaitForStartContinueExercise
 * either stops at the last exercise or calls NextMove, which drops the played move and sets up
 * another one.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Builds on inherited LevelController state (level, move, startGame, exercise, exerciseNow,
/// waitToFinish, menuGames), which it reads and sets throughout instead of keeping its own copies.
/// </summary>
public class LevelAnswersControllerIngles1aLv1 : LevelController
{


    [Header("ROBOT")]
    private GameObject GEPackRobot;
    /// <summary>
    /// Assigned only in modes 1 and 2, and every use of it is guarded by the same mode check.
    /// </summary>
    private Robot robot;
    [Header("PROGRESSBAR")]
    public GameObject progressBarTimerGame;
    private GameObject GEInstantiateProgressBarTimerGame;
    [Header("LIVES")]
    public GameObject GEHeartController;
    private GameObject GEInstantiateHeartController;
    [Header("POSITIONS")]
    private float distance;
    /// <summary>
    /// Start appends the children of the mode's points container to this list. Any entries set in
    /// the inspector stay at the front and shift the indices that forbiddenIds stores.
    /// </summary>
    public List<GameObject> pointsList;
    /// <summary>
    /// Indices into pointsList that are currently occupied. An index is added whenever something is
    /// sent to that point and removed when it leaves. The list is rebuilt by InitializingAnswers
    /// and WaitForHearts, so occupancy never carries over from one move to the next.
    /// </summary>
    private List<int> forbiddenIds;
    [Header("OBJECTS")]
    public GameObject geBus; //la guagua
    /// <summary>
    /// Created once in Start and reused for every move; NextMove and MovingBus only move it back to
    /// its start position.
    /// </summary>
    private GameObject geInstantiatedBus; //la instacia del geBus
    public GameObject geClouds; // nubes
    private GameObject MP; //Referencia al Menu
    [Header("COLOURS LV2")]
    public Sprite spBlue;
    public Sprite spYellow;
    public Sprite spRed;
    public Sprite spBlack;
    public Sprite spGreen;
    public Sprite spOrange;
    public Sprite spPink;
    public Sprite spWhite;
    public Sprite spPurple;
    public Sprite spBrown;
    [Header("NUMBERS LV3")]
    private GameObject geInstantiatedCloudNumber;
    public GameObject geCloudNumber;
    private GameObject geInstantiatedNumber;
    public GameObject geOne;
    public GameObject geTwo;
    public GameObject geThree;
    public GameObject geFour;
    public GameObject geFive;
    public GameObject geSix;
    public GameObject geSeven;
    public GameObject geEight;
    public GameObject geNine;
    public GameObject geTen;
    [Header("PRONOMBRES LV4")]
    public GameObject geHeartslvl4;
    private GameObject geInstantiatedHeartsLvl4;
    private GameObject geInstantiatedPronoun;
    public GameObject geI;
    public GameObject geYou;
    public GameObject geHe;
    public GameObject geShe;
    public GameObject geIt;
    public GameObject geWe;
    public GameObject geThey;
    [Header("ANSWERS")]
    private int indexRightAnswers;
    /// <summary>
    /// Pool of moves still to play; the inherited move field indexes into it, and NextMove removes
    /// each move once it has been played.
    /// </summary>
    private List<JugadaRespuestasGeneral> actualJugadaRespuestas = new List<JugadaRespuestasGeneral>();
    public GameObject geAnswerLevel1; //la respuesta de los monitos al campo
    public GameObject geAnswerLevel3; //la respuesta de los numerosa al campo
    /// <summary>
    /// One slot per answer string, rebuilt by SetAnswers. In mode 4 the slots are never filled,
    /// because the answers are the hearts of the geHeartslvl4 prefab.
    /// </summary>
    private GameObject[] geAnswers; //arreglo de las geninstantiatedAnswers

    private GameObject GETextAnswer; //texto pegado abajo de las cajas e imagenes. Usado para guagua
    /// <summary>
    /// Parent of every answer object of the current move, so that PeopleRunningOut,
    /// CleaningSceneLvl3 and NumbersAndLetters can move or destroy them all through one object.
    /// </summary>
    private GameObject GEGroupAnswer;
    private Vector2 distancelevel; //distancia entre la camara y los objs de abajo en la pantalla
    /// <summary>
    /// Only the x component is read, by InitializingAnswers, to space mode 1 and 2 answers
    /// horizontally.
    /// </summary>
    private Vector2 distancebox; //distancia entre cada uno de los objetos
    private Vector2 realleveldistance;
    /// <summary>
    /// Mode actually played (1 to 4). It drives nearly every branch below, and it can differ from
    /// level only when level is 5.
    /// </summary>
    private int randLevel = 1;


    [Header("EFFECTS GAME")]
    public GameObject GEEffectRight;
    public GameObject GEEffectError;

    [Header("AUDIO")]
    public AudioManager AudioManager;
    public AudioClip hitSound;
    public AudioClip failSound;
    public AudioClip gameMusic;
    public AudioClip GuaguaArrancandoSound;
    public AudioClip GuaguaFrenandoSound;
    public AudioClip GenteIndignadaSound;
    public AudioClip SalirGloboSound;
    public AudioClip rompecorazonSound;
    public AudioClip palpitoSound;
    public AudioClip reboteSound;




    private GameObject gePositionInstantiateBus;

    /// <summary>
    /// Set by a correct mode 4 pick so that the pending WaitToChangeHeartPosition coroutines stop
    /// rescheduling themselves; WaitForHearts clears it for the next move.
    /// </summary>
    private bool stopHeartCreation;

    /// <summary>
    /// Subscribing here and unsubscribing in OnDisable keeps a disabled level from receiving clicks
    /// and avoids a double subscription when the object is enabled again.
    /// </summary>
    void OnEnable()
    {
        KeyListener.onLeftPressedWithGameObject += OnClick;
    }

    void OnDisable()
    {
        KeyListener.onLeftPressedWithGameObject -= OnClick;
    }
    // Use this for initialization
    public override void Start()
    {
        base.Start();
        menuGames.menuGamesPanelGame.HidePanelQuestion(true, true);

        // The integer overload of Random.Range excludes its maximum, so this yields 1, 2 or 3 and
        // never mode 4. That is why the level-5 paths in NextMove and NextExerciseBonus5Level
        // handle only modes 1 to 3.
        if (level == 5)
        {
            randLevel = Random.Range(1, 4);
        } else
        {
            randLevel = level;
        }


        // Each mode asks for the moves of its own id; later code assumes the returned list is
        // non-empty, since move indexes into it right away.
        if (randLevel == 1)
        {
            actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[] { 1 });
        }

        if (randLevel == 2)
        {
            actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[] { 2 });
        }

        if (randLevel == 3)
        {
            actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[] { 3 });
        }

        if (randLevel == 4)
        {
            actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[] { 4 });
        }

        if (GEInstantiateProgressBarTimerGame == null)
        {
            GEInstantiateProgressBarTimerGame = Instantiator.getInstance().InstantiateObject(progressBarTimerGame);
            GEInstantiateProgressBarTimerGame.GetComponent<ProgressBarTimerGameController>().Level = gameObject;
        }

        // Level 5 plays without lives, and FailExercise skips RemoveLive under the same condition.
        if (level != 5)
        {
            if (GEInstantiateHeartController == null)
            {
                GEInstantiateHeartController = Instantiator.getInstance().InstantiateObject(GEHeartController);
                GEInstantiateHeartController.transform.parent = gameObject.transform;
                GEInstantiateHeartController.GetComponent<HeartsController>().levelcontroller = this;
            }
        }
        
        //Mezcla Aleatoria de las respuestas. Esto se movera a la parte inicial de la pregunta ya que de ahi se debe iniciar la mezcla
        move = Random.Range(0, actualJugadaRespuestas.Count);

        //Obtenemos el audioManager
        AudioManager = GameObject.Find("_AudioManager").GetComponent<AudioManager>();
        // The names registered here are the keys that PlayFX looks up later, so they must match
        // those calls exactly.
        AudioManager.AddFX("Fail", failSound, 1);
        AudioManager.AddFX("Hit", hitSound, 1);
        AudioManager.AddFX("GuaguaArrancando", GuaguaArrancandoSound, 1);
        AudioManager.AddFX("GuaguaFrenando", GuaguaFrenandoSound, 1);
        AudioManager.AddFX("GenteIndignada", GenteIndignadaSound, 1);
        AudioManager.AddFX("Plop", SalirGloboSound, 1);
        AudioManager.AddFX("RompeCorazon", rompecorazonSound, 1);
        AudioManager.AddFX("Salto", reboteSound, 1);
        AudioManager.AddFX("Palpito", palpitoSound, 1);

        AudioManager.AddMusica(gameMusic);
        AudioManager.PlayMusica();



        //Obtener La distancia de la camara
        distance = transform.position.z - Camera.main.transform.position.z;

        // GameObject.Find only returns active objects, so the pause menu must be active when Start
        // runs. It stays hidden during play and is shown again by ExitGame.
        MP = GameObject.Find("MenuPause");
        MP.SetActive(false);


        /////////////// INICIALIZACION DE OBJETOS SEGUN EL NIVEL 1 Y 2///////////////////
        if (randLevel == 1 || randLevel == 2)
        {
            ///// OBJETOS PARALELO /////
            GameObject BackgroundScene = GameObject.Find("BackgroundLevel");
            StartOrthographicCamera(BackgroundScene, true);

            // Poniendo puntos estaticos en la lista
            Transform listPoints = GameObject.Find("PointsListLevel1").transform;
            // Appends the fixed spots where mode 1 and 2 people stop; their indices are what
            // forbiddenIds reserves.
            foreach (Transform item in listPoints)
            {
                pointsList.Add(item.gameObject);
            }

            //fade in
            GameObject scenario = GameObject.Find("Scenario");
            foreach (Transform item in scenario.transform)
            {
                item.GetComponent<SpriteRenderer>().color = new Color(255, 255, 255, 255);
            }

            gePositionInstantiateBus = GameObject.Find("GEPositionInstantiateBus");
            // Spawns the bus left of the screen at viewport x -0.2, with y and z taken from the
            // scene marker. Passing distance as the viewport z puts the converted point on the
            // level's plane.
            geInstantiatedBus = Instantiator.getInstance().InstantiateObjectAtPosition(geBus, new Vector3(Camera.main.ViewportToWorldPoint(new Vector3(-0.2f, 0.88f, distance)).x, gePositionInstantiateBus.transform.position.y, gePositionInstantiateBus.transform.position.z));

            // The bus drives in at the start of the first move, just as NextMove makes it do for
            // every later move.
            MovingBus(true, 1.5f);

            Instantiator.getInstance().InstantiateObject(geClouds);

            AudioManager.PlayFX("GuaguaFrenando");

            GEPackRobot = GameObject.Find("PackRobotCustomIngles1a");
            robot = GEPackRobot.GetComponent<Robot>();
        }
        else if (randLevel == 3 || randLevel == 4)
        {
            GameObject background = GameObject.Find("FondoLvl2y3Ingles1a");
            StartOrthographicCamera(background, true);
            // Modes 3 and 4 use a fixed orthographic size of 4 with the shared background scaled
            // to 0.75, instead of the layout set by StartOrthographicCamera.
            Camera.main.orthographicSize = 4f;
            background.transform.localScale = new Vector3(0.75f, 0.75f, 0.75f);

            // Mode 3 letters and mode 4 hearts use separate point sets, chosen by the current
            // mode.
            if (randLevel == 3)
            {
                Transform listPointsLevel3 = GameObject.Find("PointsListLevel3").transform;
                foreach (Transform item in listPointsLevel3)
                {
                    pointsList.Add(item.gameObject);
                }
            }
            else
            {
                Transform listPointsLevel4 = GameObject.Find("PointsListLevel4").transform;
                foreach (Transform item in listPointsLevel4)
                {
                    pointsList.Add(item.gameObject);
                }
            }
            

            GameObject fade = GameObject.Find("FondoLvl2y3Ingles1a");
            fade.GetComponent<SpriteRenderer>().color = new Color(fade.GetComponent<SpriteRenderer>().color.r, fade.GetComponent<SpriteRenderer>().color.g, fade.GetComponent<SpriteRenderer>().color.b, 255);
        }

        // The 0.5 s delay lets the scene setup above take effect before the first question and
        // answers appear.
        StartCoroutine(WaitingForStartGame(.5f));

        KeyListener.StartKeyListener();
        // On squared screens the question panel hidden at the top of Start is shown again and then
        // hidden with different flags.
        if (UtilsCustom.getInstance().IsSquaredScreen())
        {
            menuGames.menuGamesPanelGame.ShowPanelQuestion(true);
            menuGames.menuGamesPanelGame.HidePanelQuestion(false, true);
        }
    }

    /// <summary>
    /// Opens the first move. Mode 3 answers come 1 s later through WaitingForLetters, so the
    /// letters appear after the number has slid in. The game timer starts 1.3 s in for level 5
    /// outside mode 3, and 1 s in otherwise.
    /// </summary>
    IEnumerator WaitingForStartGame(float sec)
    {
        yield return new WaitForSeconds(sec);
        startGame = true;
        SetQuestion(actualJugadaRespuestas[move].pregunta);
        if (randLevel != 3)
        {
            SetAnswers(actualJugadaRespuestas[move].respuestas);
        } else
        {
            StartCoroutine(WaitingForLetters(1));
        }

        if (level == 5 && randLevel != 3)
        {
            StartCoroutine(StartingTime(1.3f));
        } else
        {
            StartCoroutine(StartingTime(1));
        }

    }

    /// <summary>
    /// Delayed SetAnswers for mode 3, used both for the first move and by NextMove.
    /// </summary>
    IEnumerator WaitingForLetters(float sec)
    {
        yield return new WaitForSeconds(sec);
        SetAnswers(actualJugadaRespuestas[move].respuestas);
    }

	// Update is called once per frame
	public override void Update ()
    {
        // Base updates pause while waitToFinish is set, but the depth sorting below keeps running
        // so that moving people still layer correctly.
        if(!waitToFinish)
        {
            base.Update();
        }
        
        if (randLevel == 1 || randLevel == 2)
        {
            //cambio de sorting de la respuesta temporal
            if (geAnswers != null)
            {
                foreach (GameObject ga in geAnswers)
                {
                    // Only people that are still roaming are re-sorted; RightPosition clears
                    // isFreeMoving before it sets its own fixed orders.
                    if (ga != null && ga.transform.GetChild(0) != null && ga.GetComponent<AnswerControllerIngles1a>().isFreeMoving)
                    {
                        //positive formula teniendo en cuenta la silla (itemY +1) y el multiplicador debe ser menor a 10
                        int sortOrderVariable = (int)((ga.transform.position.y + 1) * -10) + 200;
                        // Lower on screen means a larger order, so the person is drawn in front.
                        // For example, y = 0.5 gives (int)(1.5 * -10) + 200 = 185 and y = -2 gives
                        // 10 + 200 = 210. The cast truncates toward zero.
                        ga.transform.GetChild(0).GetComponent<Reubicador>().SortingOrder = sortOrderVariable;
                        ga.transform.GetChild(0).GetComponent<Renderer>().sortingOrder = sortOrderVariable;

                        // Keeps the body parts in fixed layers around the body: child 2 sits one
                        // order below it and child 0 one order above it.
                        if (ga.transform.GetChild(0).GetChild(2))
                        {
                            ga.transform.GetChild(0).GetChild(2).GetComponent<Reubicador>().SortingOrder = sortOrderVariable - 1;
                        }
                        if (ga.transform.GetChild(0).GetChild(0))
                        {
                            ga.transform.GetChild(0).GetChild(0).GetComponent<Reubicador>().SortingOrder = sortOrderVariable + 1;
                        }
                    }
                }
            }
        }
        
    }

    /// <summary>
    /// Prepares the answers of one move. Mode 3 spacing is computed for half as many answers, and
    /// mode 4 delegates to WaitForHearts instead of InitializingAnswers.
    /// </summary>
    void SetAnswers(List<object> ListRespuestasAux)
    {
        indexRightAnswers = 0;
        List<Answer> ListRespuestas = new List<Answer>();

        if (randLevel != 3)
        {
            wordposition(ListRespuestasAux.Count);
        } else
        {
            wordposition(ListRespuestasAux.Count / 2);
        }

        // Each Answer keeps its position in the move's list. That index is what
        // indicerespuestacorrecta refers to, however the answers end up shuffled on screen.
        for(int i = 0; i < ListRespuestasAux.Count; i++)
        {
            Answer actualAnswer = new Answer();
            actualAnswer.setAnswer((string)ListRespuestasAux[i]);
            actualAnswer.setAnswerIndex(i);
            ListRespuestas.Add(actualAnswer);
        }


        //Alistar el arreglo de geninstantiatedAnswers
        geAnswers = new GameObject[ListRespuestasAux.Count];

        if (randLevel == 1 || randLevel == 2)
        {
            //con respuestas tipo lvl 1
            InitializingAnswers(0, ListRespuestasAux.Count, ListRespuestas, ListRespuestasAux.Count, .25f);
        } 
        else if (randLevel == 3)
        {
            //con respuestas tipo lvl 3
            InitializingAnswers(0, ListRespuestasAux.Count, ListRespuestas, ListRespuestasAux.Count, .0f);
        } 
        else if(randLevel == 4)
        {
            // Hearts appear 1.5 s after the pronoun starts its entry, so the prompt is on screen
            // first.
            StartCoroutine(WaitForHearts(1.5f));
        }

    }

    /// <summary>
    /// Resets the point reservations and the stop flag before the wait, so a heart loop still
    /// pending from an earlier move sees the cleared state.
    /// </summary>
    IEnumerator WaitForHearts(float sec)
    {

        if (forbiddenIds != null)
        {
            forbiddenIds.Clear();
        }
        forbiddenIds = new List<int>();

        stopHeartCreation = false;

        yield return new WaitForSeconds(sec);
        // The heart container is placed at viewport (0.5, 0.4) on the level plane.
        geInstantiatedHeartsLvl4 = Instantiator.getInstance().InstantiateObjectAtPosition(geHeartslvl4, Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 0.4f, distance)));

        foreach (Transform child in geInstantiatedHeartsLvl4.transform)
        {
            child.gameObject.SetActive(true);
            // Only the heart named answerHeart3 gets a reference back to this controller.
            if (StringCompare.IsEqual(child.name, "answerHeart3"))
            {
                child.GetComponent<PlayPronounSoundsIngles1a>().levelAnswerControllerIngles1aLv1 = this;
            }
            // Starts each heart's reposition loop. The scale is set to zero right after, so the
            // heart stays invisible until the loop's first delayed tween grows it.
            ChangeHeartPosition(child.gameObject);
            child.localScale = Vector3.zero;
        }
    }

    
    /// <summary>
    /// Takes an object so it can serve as a LeanTween setOnComplete callback with the heart passed
    /// through setOnCompleteParam.
    /// </summary>
    public void ChangeHeartPosition(object child)
    {
        StartCoroutine(WaitToChangeHeartPosition(child));
    }
    /// <summary>
    /// One cycle of a heart's loop: it frees the point the heart stands on, waits, takes a new
    /// point and pops the heart in and out there, and the end of the shrink tween calls
    /// ChangeHeartPosition again.
    /// </summary>
    IEnumerator WaitToChangeHeartPosition(object child)
    {
        // Vector3 == in Unity is approximate, so points matching the heart's current position
        // within a tiny tolerance are released.
        for (int i = 0; i < pointsList.Count; i++)
        {
            if (pointsList[i].transform.position == ((GameObject)child).transform.position)
            {
                forbiddenIds.Remove(i);
                pointsList[i].SetActive(false);
            }
        }

        // A random 0 to 1 s pause keeps the hearts from moving in step with each other.
        yield return new WaitForSeconds(Random.value * 1);

        // Destroyed Unity objects compare equal to null, so the loop ends once the heart container
        // is destroyed or stopHeartCreation is set.
        if ((GameObject)child != null && !stopHeartCreation)
        {
            LeanTween.cancel((GameObject)child);

            // The returned index is marked as taken and its point is activated before the heart
            // moves onto it.
            int newID = UtilsCustom.getInstance().GetUniqueRandomInt(1, 0, pointsList.Count - 1, forbiddenIds)[0];
            pointsList[newID].SetActive(true);
            forbiddenIds.Add(newID);

            ((GameObject)child).transform.position = pointsList[newID].transform.position;
            ((GameObject)child).transform.rotation = pointsList[newID].transform.rotation;
            ((GameObject)child).transform.localScale = Vector3.zero;

            // Example with showTime = 2: the heart rocks 15 degrees back and forth in 0.4 s legs,
            // grows for 1 s, then shrinks for 1 s starting at 1 s, and the shrink's completion
            // starts the next cycle.
            float showTime = getActualDifficulty();
            LeanTween.rotateAroundLocal((GameObject)child, Vector3.forward, 15, showTime * 0.2f).setLoopPingPong();
            LeanTween.scale((GameObject)child, pointsList[newID].transform.localScale, showTime * 0.5f).setEase(LeanTweenType.easeOutCubic); ;
            LeanTween.scale((GameObject)child, Vector3.zero, showTime * 0.5f).setDelay(showTime * 0.5f).setEase(LeanTweenType.easeInCubic).setOnComplete(ChangeHeartPosition).setOnCompleteParam(child);
        }
    }
    /// <summary>
    /// Spawns the answers in random order. Example with three answers [a0, a1, a2]: if id = 1 comes
    /// first, slot 0 shows a1 with answerindex 1 and the list becomes [a0, a2]. Each string is used
    /// exactly once, and the indices keep the original positions.
    /// </summary>
    void InitializingAnswers(int initI, int numAnswers, List<Answer> ListRespuestas, int distAnswers, float heightAnswer)
    {
        if (forbiddenIds != null)
        {
            forbiddenIds.Clear();
        }
        forbiddenIds = new List<int>();

        for (int i = initI; i < numAnswers; i++)
        {
            // Every caller passes initI = 0, so the group object is created exactly once per move.
            if (i == 0)
            {
                GEGroupAnswer = Instantiator.getInstance().InstantiateEmptyObject();
                if (randLevel == 1 || randLevel == 2)
                {
                    GEGroupAnswer.name = "People";
                } else if (randLevel == 3)
                {
                    GEGroupAnswer.name = "Letters";
                }
                
            }
            // The draw is taken from the answers still left, which shrink by one on every pass.
            int id = Random.Range(0, ListRespuestas.Count);

            if (randLevel == 1 || randLevel == 2)
            {
                geAnswers[i] = Instantiator.getInstance().InstantiateObject(geAnswerLevel1);
            } else if (randLevel == 3)
            {
                geAnswers[i] = Instantiator.getInstance().InstantiateObject(geAnswerLevel3);
                geAnswers[i].GetComponent<LettersIdleIngles1a>().levelController = this;
            }
            
            geAnswers[i].transform.parent = GEGroupAnswer.transform;
            

            // Example: with distAnswers = 5, integer division gives 2, so the group and the first
            // person start two spacings left of viewport x -0.5, at viewport y 0.25.
            if (i == initI)
            {
                if (randLevel == 1 || randLevel == 2)
                {
                    // posicion anetes del Inicio del scroll
                    GEGroupAnswer.transform.position = new Vector2(Camera.main.ViewportToWorldPoint(new Vector3(-0.5f, 0f, distance)).x - (distancebox.x * (distAnswers / 2)), Camera.main.ViewportToWorldPoint(new Vector3(1.2f, heightAnswer, distance)).y);
                    geAnswers[i].transform.position = new Vector2(Camera.main.ViewportToWorldPoint(new Vector3(-0.5f, 0, distance)).x - (distancebox.x * (distAnswers / 2)), Camera.main.ViewportToWorldPoint(new Vector3(1.2f, heightAnswer, distance)).y);
                }
            }
            else
            {
                if (randLevel == 1 || randLevel == 2)
                {
                    // Each later person starts one spacing to the right of the previous one,
                    // forming a queue that then runs to the points.
                    geAnswers[i].transform.position = new Vector2(geAnswers[i - 1].transform.position.x + (distancebox.x), Camera.main.ViewportToWorldPoint(new Vector3(1.2f, heightAnswer, distance)).y);
                }
            }

            // posiciones aleatorias segun los puntos cada uno
            if (randLevel == 3)
            {
                // Each letter starts on a free point with that point's rotation, and its
                // relocation loop begins at once.
                int actualID = UtilsCustom.getInstance().GetUniqueRandomInt(1, 0, pointsList.Count - 1, forbiddenIds)[0];
                geAnswers[i].transform.position = pointsList[actualID].transform.position;
                geAnswers[i].transform.rotation = pointsList[actualID].transform.rotation;
                pointsList[actualID].SetActive(true);

                ChangeLetterPosition(geAnswers[i]);

                forbiddenIds.Add(actualID);
            }

            

            if (randLevel == 1)
            {
                PeopleRunningAnimation(i, ListRespuestas[id].getAnswer());
            }
            else if (randLevel == 2)
            {
                PaintingAndRunningPeople(i, ListRespuestas[id].getAnswer());
            }
            else if (randLevel == 3)
            {
                WordsIntoLetter(i, ListRespuestas[id].getAnswer());
                // Even and odd slots get different InitialMove values, so neighbouring letters
                // start their idle movement differently.
                if (i % 2 == 0)
                {
                    geAnswers[i].GetComponent<LettersIdleIngles1a>().InitialMove = 0;
                } else
                {
                    geAnswers[i].GetComponent<LettersIdleIngles1a>().InitialMove = 1;
                }

            }

            // The click handlers compare this index, not the shown text, with
            // indicerespuestacorrecta.
            geAnswers[i].GetComponent<AnswerControllerIngles1a>().answerindex = ListRespuestas[id].getAnswerIndex();

            
            ListRespuestas.RemoveAt(id);

        }
    }

    /// <summary>
    /// Computes answer spacing from the screen width. Example, assuming the camera is centred on x
    /// = 0 and the left edge is at world x -8: heightPaint.x is 16. With 4 answers, distancebox.x
    /// is first 4, realleveldistance.x is 16 - 8 = 8, and the final spacing is 2.
    /// </summary>
    void wordposition(int totalAnswers)
    {
        Vector3 diff = transform.position - Camera.main.transform.position;
        distancelevel = Camera.main.ScreenToWorldPoint(new Vector3(0.0f, Camera.main.pixelHeight / 2, diff.z)); //distancia entre la pantalla y la imagen
        Vector2 heightPaint = -distancelevel * 2; //alto total de la pintura

        distancebox = heightPaint / totalAnswers; //distancia entre cada uno de los objetos
        realleveldistance = heightPaint - (distancebox *2);
        distancebox = (realleveldistance) / totalAnswers;
    }

    /// <summary>
    /// The prompt text must equal one of the uppercase words below for mode 3 or mode 4 to spawn a
    /// prompt object; the question audio plays in every mode.
    /// </summary>
    void SetQuestion(string Pregunta)
    {
        Camera.main.GetComponent<AudiosInglesController>().startAudioPregunta(actualJugadaRespuestas[move].preguntaaudio);

        if (randLevel == 1 || randLevel == 2)
        {
            AudioManager.PlayFX("Plop");
            robot.ShowSpeak();
            // The speech bubble grows to scale 2 after a 0.8 s delay, once the Plop sound has
            // started.
            LeanTween.scale(robot.GESpeak, new Vector2(2, 2), .5f).setEase(LeanTweenType.easeOutBack).setDelay(0.8f);
            robot.TextSpeak(Pregunta, 40);
        }
        else if (randLevel == 3)
        {
            // The number starts off-screen at viewport x -0.5 and height 0.6, the same height
            // RightPosition and NumbersAndLetters use when moving it out.
            float height = 0.6f;
            if (Pregunta.Equals("ONE"))
            {          
                geInstantiatedNumber = Instantiator.getInstance().InstantiateObjectAtPosition(geOne, Camera.main.ViewportToWorldPoint(new Vector3(-0.5f, height, distance)));
            }
            else if (Pregunta.Equals("TWO"))
            {
                geInstantiatedNumber = Instantiator.getInstance().InstantiateObjectAtPosition(geTwo, Camera.main.ViewportToWorldPoint(new Vector3(-0.5f, height, distance)));
            }
            else if (Pregunta.Equals("THREE"))
            {
                geInstantiatedNumber = Instantiator.getInstance().InstantiateObjectAtPosition(geThree, Camera.main.ViewportToWorldPoint(new Vector3(-0.5f, height, distance)));
            }
            else if (Pregunta.Equals("FOUR"))
            {
                geInstantiatedNumber = Instantiator.getInstance().InstantiateObjectAtPosition(geFour, Camera.main.ViewportToWorldPoint(new Vector3(-0.5f, height, distance)));
            }
            else if (Pregunta.Equals("FIVE")) 
            {
                geInstantiatedNumber = Instantiator.getInstance().InstantiateObjectAtPosition(geFive, Camera.main.ViewportToWorldPoint(new Vector3(-0.5f, height, distance)));
            }
            else if (Pregunta.Equals("SIX")) 
            {
                geInstantiatedNumber = Instantiator.getInstance().InstantiateObjectAtPosition(geSix, Camera.main.ViewportToWorldPoint(new Vector3(-0.5f, height, distance)));
            }
            else if (Pregunta.Equals("SEVEN"))
            {
                geInstantiatedNumber = Instantiator.getInstance().InstantiateObjectAtPosition(geSeven, Camera.main.ViewportToWorldPoint(new Vector3(-0.5f, height, distance)));
            }
            else if (Pregunta.Equals("EIGHT"))
            {
                geInstantiatedNumber = Instantiator.getInstance().InstantiateObjectAtPosition(geEight, Camera.main.ViewportToWorldPoint(new Vector3(-0.5f, height, distance)));
            }
            else if (Pregunta.Equals("NINE"))
            {
                geInstantiatedNumber = Instantiator.getInstance().InstantiateObjectAtPosition(geNine, Camera.main.ViewportToWorldPoint(new Vector3(-0.5f, height, distance)));
            }
            else if (Pregunta.Equals("TEN"))
            {
                geInstantiatedNumber = Instantiator.getInstance().InstantiateObjectAtPosition(geTen, Camera.main.ViewportToWorldPoint(new Vector3(-0.5f, height, distance)));
            }

            LeanTween.moveLocalX(geInstantiatedNumber, Camera.main.ViewportToWorldPoint(new Vector3(0.5f, height, distance)).x, 1); //movimiento del numero hacia el centro del campo
            LeanTween.rotateAround(geInstantiatedNumber, Vector3.back, 1080, 1.5f).setEase(LeanTweenType.easeOutQuad); //rotación de 3 vueltas del numero para aparecer en escena

            // The thought cloud opens at 1.5 s, when the three-turn spin ends.
            StartCoroutine(OpenCloud(1.5f));

        }
        else if (randLevel == 4)
        {
            float height = 0.6f;
            if (Pregunta.Equals("I")) 
            {
                geInstantiatedPronoun = Instantiator.getInstance().InstantiateObjectAtPosition(geI, Camera.main.ViewportToWorldPoint(new Vector3(-0.5f, height, distance)));
            }
            else if (Pregunta.Equals("YOU"))
            {
                geInstantiatedPronoun = Instantiator.getInstance().InstantiateObjectAtPosition(geYou, Camera.main.ViewportToWorldPoint(new Vector3(-0.5f, height, distance)));
            }
            else if (Pregunta.Equals("SHE"))
            {
                geInstantiatedPronoun = Instantiator.getInstance().InstantiateObjectAtPosition(geShe, Camera.main.ViewportToWorldPoint(new Vector3(-0.5f, height, distance)));
            }
            else if (Pregunta.Equals("HE"))
            {
                geInstantiatedPronoun = Instantiator.getInstance().InstantiateObjectAtPosition(geHe, Camera.main.ViewportToWorldPoint(new Vector3(-0.5f, height, distance)));
            }
            else if (Pregunta.Equals("IT"))
            {
                geInstantiatedPronoun = Instantiator.getInstance().InstantiateObjectAtPosition(geIt, Camera.main.ViewportToWorldPoint(new Vector3(-0.5f, height, distance)));
            }
            else if (Pregunta.Equals("WE"))
            {
                geInstantiatedPronoun = Instantiator.getInstance().InstantiateObjectAtPosition(geWe, Camera.main.ViewportToWorldPoint(new Vector3(-0.5f, height, distance)));
            }
            else if (Pregunta.Equals("THEY"))
            {
                geInstantiatedPronoun = Instantiator.getInstance().InstantiateObjectAtPosition(geThey, Camera.main.ViewportToWorldPoint(new Vector3(-0.5f, height, distance)));
            }

            // Every pronoun prefab must carry PlayPronounSoundsIngles1a and an Animation holding
            // the enter and breathing clips.
            geInstantiatedPronoun.GetComponent<PlayPronounSoundsIngles1a>().levelAnswerControllerIngles1aLv1 = this;

            geInstantiatedPronoun.GetComponent<Animation>().Play("EnterScenePronombreIngles1a");

            // Starts the breathing loop 2 s later, after the entry animation.
            StartCoroutine(WaitToBreath(2, geInstantiatedPronoun));
        }
    }

    /// <summary>
    /// Attaches the cloud to the number, offset +2 in x and +1 in y, so it follows the number from
    /// then on. Its word comes from the localisation key.
    /// </summary>
    IEnumerator OpenCloud(float sec)
    {
        yield return new WaitForSeconds(sec);
        geInstantiatedCloudNumber = Instantiator.getInstance().InstantiateObjectAsChildrenAtPosition(geCloudNumber, geInstantiatedNumber, new Vector3(geInstantiatedNumber.transform.position.x + 2, geInstantiatedNumber.transform.position.y + 1, geInstantiatedNumber.transform.position.z));

        geInstantiatedCloudNumber.GetComponent<LeantweenNubePensamiento>().Word = LTController.getInstance().getText("ingles1a_text_WhoAmI");
    }

    IEnumerator WaitToBreath(float sec, GameObject Objeto)
    {
        yield return new WaitForSeconds(sec);
        Objeto.GetComponent<Animation>().Play("RespirandoNumeroIngles1a");
        
    }

    /// <summary>
    /// Moves on to the next move. The bus returns to its start first, then the timer resumes; level
    /// 5 uses the same start delays as WaitingForStartGame.
    /// </summary>
    void NextMove()
    {
        if (randLevel == 1 || randLevel == 2)
        {
            geInstantiatedBus.transform.position = new Vector3(Camera.main.ViewportToWorldPoint(new Vector3(-0.2f, 0.88f, distance)).x, gePositionInstantiateBus.transform.position.y, gePositionInstantiateBus.transform.position.z);

            MovingBus(true, 1.5f);

            AudioManager.PlayFX("GuaguaFrenando");
        }


        if (level == 5)
        {
            if (randLevel != 3)
            {
                StartCoroutine(StartingTime(1.3f));
            } else
            {
                StartCoroutine(StartingTime(1));
            }
            
        }
        else
        {
            ContinueGameTime();
        }

        // Removes the played move so it is not drawn again. In level 5 an empty pool is reloaded
        // for the current mode; the true/false argument is passed through as given.
        actualJugadaRespuestas.RemoveAt(move);

        //Si el nuevo conjunto de preguntas y respuestas no viene cargado, se recargan (usado para level 5)
        if (level == 5 && actualJugadaRespuestas.Count == 0)
        {
            if (randLevel == 1)
            {       
                //llamado para iniciar los arreglos de preguntas
                actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[] { 1 }, loadCustomQuestion, true);
            }
            else if (randLevel == 2)
            {             
                //llamado para iniciar los arreglos de preguntas
                actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[] { 2 }, loadCustomQuestion, false);
            }
            else if (randLevel == 3)
            {             
                //llamado para iniciar los arreglos de preguntas
                actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[] { 3 }, loadCustomQuestion, false);
            }
        }

        //Mezcla Aleatoria de las respuestas.
        move = Random.Range(0, actualJugadaRespuestas.Count);

        // move is drawn again after any reload, so it indexes the pool as it now stands.
        SetQuestion(actualJugadaRespuestas[move].pregunta);
        if (randLevel != 3)
        {
            SetAnswers(actualJugadaRespuestas[move].respuestas);
        } else
        {
            StartCoroutine(WaitingForLetters(1));
        }
    }
    /// <summary>
    /// Resumes the game timer after a delay, so the clock does not run while prompts are still
    /// animating in.
    /// </summary>
    IEnumerator StartingTime(float sec)
    {
        yield return new WaitForSeconds(sec);
        ContinueGameTime();
    }

    /// <summary>
    /// Called after a move ends. Outside level 5, the last exercise of the sequence ends here with
    /// the speech bubble hidden; any other exercise, and every exercise in level 5, continues
    /// through NextMove.
    /// </summary>
    IEnumerator WaitForStartContinueExercise(float sec = 0)
    {
        yield return new WaitForSeconds(sec);
        
        if (level != 5)
        {
            if(exerciseNow == exercise) //Si ll jugador llega al ultimo ejercicio de la secuencia lo dejamos descansar. En caso contrario se continua
            {
                if (randLevel == 1 || randLevel == 2)
                {
                    robot.HideSpeak();
                }        

                startGame = true;
            }
            else
            {
                NextMove();
            }

        }
        else
        {
            NextMove();
        }

    }

    /// <summary>
    /// Arrive: the bus slides from viewport x -0.2 to 0.95 in 1.5 s and the door turns open at 1.2
    /// s. Leave, with delayed = 1.5: the door closes at 1.5 s, the chassis tilts at 2.3 s and
    /// levels at 2.5 s, the start sound plays at 2.4 s, and the bus drives off from 2.7 s to 4.2 s.
    /// </summary>
    void MovingBus(bool arrive, float delayed = 1.5f)
    {
        GameObject interior = GameObject.Find("GEDoorBus");

        if (arrive)
        {
            // Cancelling first keeps a departure tween still running from an earlier leave from
            // fighting the arrival.
            LeanTween.cancel(geInstantiatedBus);
            geInstantiatedBus.transform.position = new Vector3(Camera.main.ViewportToWorldPoint(new Vector3(-0.2f, 0.88f, distance)).x, gePositionInstantiateBus.transform.position.y, gePositionInstantiateBus.transform.position.z);
            LeanTween.moveLocalX(geInstantiatedBus, Camera.main.ViewportToWorldPoint(new Vector3(0.95f, 0.88f, distance)).x, 1.5f).setEase(LeanTweenType.easeOutBack);
            LeanTweenController.getInstance().ScaleGoAndReturnDelayed(geInstantiatedBus, 0.9f, 1, 1, LeanTweenType.linear);

            LeanTween.rotateY(interior, 90, 1).setDelay(1.2f);
        }
        else
        {
            LeanTween.cancel(geInstantiatedBus);
            if (level != 5)
            {
                // Outside level 5 the delay argument is ignored, so the timeout call with 0 only
                // changes timing in level 5.
                delayed = 1.5f;

                
            }

            LeanTween.rotateY(interior, 0, .5f).setDelay(delayed);

            GameObject chasis = GameObject.Find("Guagua");

            LeanTween.rotateZ(chasis, 5.8f, .3f).setDelay(delayed + 0.8f);
            LeanTween.rotateZ(chasis, 0, .3f).setDelay(delayed + 1f);

            LeanTween.moveLocalX(geInstantiatedBus, Camera.main.ViewportToWorldPoint(new Vector3(2.5f, 0.88f, distance)).x, 1.5f).setDelay(delayed + 1.2f);
            StartCoroutine(BusSound(delayed + 0.9f));
        }
        
    }

    IEnumerator BusSound(float sec)
    {
        yield return new WaitForSeconds(sec);
        AudioManager.PlayFX("GuaguaArrancando");
    }

    /// <summary>
    /// Labels a mode 1 person with the answer text, sets it running and sends it to a free point.
    /// At 5 world units per second, a point 10 units away takes 2 s; arrival starts
    /// StartIndividualMovement.
    /// </summary>
    void PeopleRunningAnimation(int i, string text)
    {

        if(geAnswers[i].transform.childCount > 0)
        {
            foreach (Transform item in geAnswers[i].transform)
            {
                if (item.gameObject.name.Equals("answerpeople"))
                {
                    if (item.transform.childCount > 0)
                    {
                        foreach (Transform item2 in item.transform)
                        {
                            if (item2.gameObject.name.Equals("answertext"))
                            {
                                GETextAnswer = item2.gameObject;
                                GETextAnswer.GetComponent<TextMesh>().text = UtilsCustom.getInstance().ResolveTextSize(text, 20);

                            }
                        }
                    }

                    item.GetComponent<Animator>().SetTrigger("RunPeople");

                }
            }

        }
        

        int actualID = UtilsCustom.getInstance().GetUniqueRandomInt(1, 0, pointsList.Count - 1, forbiddenIds)[0];

        float duration = Vector3.Distance(pointsList[actualID].transform.position, geAnswers[i].gameObject.transform.position) / 5;

        LeanTween.move(geAnswers[i].gameObject, pointsList[actualID].transform.position, duration).setOnComplete(StartIndividualMovement).setOnCompleteParam(geAnswers[i]);

        pointsList[actualID].SetActive(true);
        forbiddenIds.Add(actualID);
    }

    /// <summary>
    /// Called when a person reaches a point: it stops the run animation and schedules the next hop,
    /// which repeats until the person stops being free to move.
    /// </summary>
    void StartIndividualMovement(object child)
    {

        (((GameObject)child).transform.GetChild(0)).GetComponent<Animator>().SetTrigger("StopRunPeople");
        StartCoroutine(WaitToContinueMovement(child));

    }

    /// <summary>
    /// Waits the difficulty time plus up to 1 s. Only people still roaming, and whose body has more
    /// than two children, hop on. Each hop reserves a new point and takes 1 s.
    /// </summary>
    IEnumerator WaitToContinueMovement(object child)
    {
        yield return new WaitForSeconds(getActualDifficulty() + Random.value);
        if ((GameObject)child != null && ((GameObject)child).transform.GetChild(0) != null)
        {
            if (((GameObject)child).transform.GetChild(0).childCount > 2 && ((GameObject)child).GetComponent<AnswerControllerIngles1a>().isFreeMoving)
            {
                LeanTween.cancel(((GameObject)child).transform.GetChild(0).gameObject);
                ((GameObject)child).transform.GetChild(0).localPosition = Vector3.zero;
                ((GameObject)child).transform.GetChild(0).GetComponent<Animator>().SetTrigger("RunPeople");

                int newID = UtilsCustom.getInstance().GetUniqueRandomInt(1, 0, pointsList.Count - 1, forbiddenIds)[0];

                pointsList[newID].SetActive(true);
                forbiddenIds.Add(newID);

                LeanTween.move((GameObject)child, pointsList[newID].transform.position, 1).setOnComplete(StartIndividualMovement).setOnCompleteParam(child);

            }

            // This runs right after the new move tween was started, while the person still stands
            // on the old point, so it is the old point that gets released.
            for (int i = 0; i < pointsList.Count; i++)
            {
                if (pointsList[i].transform.position == ((GameObject)child).transform.position)
                {
                    forbiddenIds.Remove(i);
                    pointsList[i].SetActive(false);

                }
            }

        }


    }

    /// <summary>
    /// Mode 2 version of PeopleRunningAnimation: it paints the head with the sprite for the colour
    /// word. A word that matches none of the colours leaves the prefab's sprite unchanged, and the
    /// text label is not set.
    /// </summary>
    void PaintingAndRunningPeople(int i, string text)
    {
        foreach (Transform item in geAnswers[i].transform)
        {
            if (item.gameObject.name.Equals("answerpeople"))
            {
                foreach (Transform item2 in item.transform)
                {
                    if (item2.gameObject.name.Equals("answerhead"))
                    {
                        
                        GameObject head = item2.gameObject;

                        if (text.Equals("BLUE"))
                        {
                            head.GetComponent<SpriteRenderer>().sprite = spBlue;
                        }

                        if (text.Equals("BLACK"))
                        {
                            head.GetComponent<SpriteRenderer>().sprite = spBlack;
                        }
                        if (text.Equals("YELLOW"))
                        {
                            head.GetComponent<SpriteRenderer>().sprite = spYellow;
                        }
                        if (text.Equals("RED"))
                        {
                            head.GetComponent<SpriteRenderer>().sprite = spRed;
                        }
                        if (text.Equals("GREEN"))
                        {
                            head.GetComponent<SpriteRenderer>().sprite = spGreen;
                        }
                        if (text.Equals("ORANGE"))
                        {
                            head.GetComponent<SpriteRenderer>().sprite = spOrange;
                        }

                        if (text.Equals("PINK"))
                        {
                            head.GetComponent<SpriteRenderer>().sprite = spPink;
                        }
                        if (text.Equals("WHITE"))
                        {
                            head.GetComponent<SpriteRenderer>().sprite = spWhite;
                        }
                        if (text.Equals("PURPLE"))
                        {
                            head.GetComponent<SpriteRenderer>().sprite = spPurple;
                        }
                        if (text.Equals("BROWN"))
                        {
                            head.GetComponent<SpriteRenderer>().sprite = spBrown;
                        }

                    }
                }

                item.GetComponent<Animator>().SetTrigger("RunPeople");

            }

        }
        // Sends the person to a free point at 5 units per second, exactly as mode 1 does.
        int actualID = UtilsCustom.getInstance().GetUniqueRandomInt(1, 0, pointsList.Count - 1, forbiddenIds)[0];
        float duration = Vector3.Distance(pointsList[actualID].transform.position, geAnswers[i].gameObject.transform.position) / 5;

        LeanTween.move(geAnswers[i].gameObject, pointsList[actualID].transform.position, duration).setOnComplete(StartIndividualMovement).setOnCompleteParam(geAnswers[i]);

        pointsList[actualID].SetActive(true);

        forbiddenIds.Add(actualID);


    }

    /// <summary>
    /// Stops every person roaming, sets them running and slides the whole group to viewport x 2.5
    /// over 2.5 s. The group is destroyed after sec, so with 1.6 s it disappears before the slide
    /// ends.
    /// </summary>
    IEnumerator PeopleRunningOut(float sec = 0)
    {
        
        foreach (Transform item in GEGroupAnswer.transform)
        {
            item.GetComponent<AnswerControllerIngles1a>().isFreeMoving = false;
            foreach (Transform item2 in item)
            {
                if (item2.gameObject.name.Equals("answerpeople"))
                {
                    LeanTween.cancel(item2.gameObject);
                    item2.GetComponent<Animator>().SetTrigger("RunPeople");
                }
            }
        }
        LeanTween.moveLocalX(GEGroupAnswer, Camera.main.ViewportToWorldPoint(new Vector3(2.5f, 0.25f, distance)).x, 2.5f);

        yield return new WaitForSeconds(sec);

        Instantiator.getInstance().DestroyGameObjectByID(GEGroupAnswer.GetInstanceID(), 0);

    }

    /// <summary>
    /// Writes the answer text onto a letter's answertext child, size-limited by ResolveTextSize
    /// with 20.
    /// </summary>
    void WordsIntoLetter(int i, string text)
    {
        foreach (Transform item2 in geAnswers[i].transform)
        {
            if (item2.gameObject.name.Equals("answertext"))
            {

                GETextAnswer = item2.gameObject;
                GETextAnswer.GetComponent<TextMesh>().text = UtilsCustom.getInstance().ResolveTextSize(text, 20);

            }
        }
    }

    /// <summary>
    /// Public so that letter objects, which get this controller assigned in InitializingAnswers,
    /// can restart the relocation loop.
    /// </summary>
    public void ChangeLetterPosition(object child)
    {
        StartCoroutine(WaitToChangeLetterPosition(child));
    }
    /// <summary>
    /// One relocation of a mode 3 letter: after the difficulty time plus up to 1 s, an active
    /// letter takes a new free point through RelocateAfterScale. Any point matching the letter's
    /// position at that moment is then released.
    /// </summary>
    IEnumerator WaitToChangeLetterPosition(object child)
    {
        yield return new WaitForSeconds(getActualDifficulty() + Random.value);
        if ((GameObject)child != null && ((GameObject)child).transform.GetChild(0) != null && ((GameObject)child).GetComponent<LettersIdleIngles1a>().isActive)
        {
            LeanTween.cancel(((GameObject)child));

            int newID = UtilsCustom.getInstance().GetUniqueRandomInt(1, 0, pointsList.Count - 1, forbiddenIds)[0];

            pointsList[newID].SetActive(true);
            forbiddenIds.Add(newID);

            ((GameObject)child).GetComponent<LettersIdleIngles1a>().RelocateAfterScale(pointsList[newID].transform);

            for (int i = 0; i < pointsList.Count; i++)
            {
                if (pointsList[i].transform.position == ((GameObject)child).transform.position)
                {
                    forbiddenIds.Remove(i);
                    pointsList[i].SetActive(false);

                }
            }
        }
        
    }

    /// <summary>
    /// Handles a correct pick. indexRightAnswers is raised first, so the completion check at the
    /// end counts this pick.
    /// </summary>
    public override void RightPosition(GameObject selectedAnswer = null)
    {

        AudioManager.PlayFX("Hit");
        indexRightAnswers += 1;

        if (randLevel == 1 || randLevel == 2)
        {
            // Sorting order 300 keeps the hit effect above the people, whose orders from Update
            // stay near 200.
            GameObject instanciaeffect1 = Instantiator.getInstance().InstantiateObjectAtPosition(GEEffectRight, selectedAnswer.GetComponent<AnswerControllerIngles1a>().Texto.transform.position);
            instanciaeffect1.GetComponent<Renderer>().sortingOrder = 300;
            selectedAnswer.transform.parent = null; //Remover de GEGroupAnswer para posicion estable
            selectedAnswer.GetComponent<AnswerControllerIngles1a>().Imagen.GetComponent<SpriteRenderer>().GetComponent<Renderer>().sortingOrder = -20; //Regresamos a su orden original

            selectedAnswer.GetComponent<AnswerControllerIngles1a>().isFreeMoving = false;

            // The person leaves its point, so that point is released for the others still roaming.
            for (int i = 0; i < pointsList.Count; i++)
            {
                if (pointsList[i].transform.position == selectedAnswer.transform.position)
                {
                    //Se elimina de ids prohibidos
                    forbiddenIds.Remove(i);
                    pointsList[i].SetActive(false);
                }
            }


            GameObject targetPosition = GameObject.Find("GEBusInside");

            LeanTween.cancel(selectedAnswer);
            LeanTween.cancel(selectedAnswer.transform.GetChild(0).gameObject);

            // The person walks 1.5 s to the bus interior and then 1 s to the bus's first child.
            // The object is destroyed at 2.5 s, the end of the second leg.
            LeanTween.move(selectedAnswer, targetPosition.transform.position, 1.5f).setOnComplete(delegate
            {
                selectedAnswer.transform.GetChild(0).GetComponent<Reubicador>().SortingOrder = -47; // cuando se transporta agrega encima de los otros objetos la respuesta

                foreach (Transform item in selectedAnswer.transform.GetChild(0))
                {
                    if (item.GetComponent<Reubicador>())
                    {
                        item.GetComponent<Reubicador>().SortingOrder = -46;
                    }
                }


                LeanTween.move(selectedAnswer, geInstantiatedBus.transform.GetChild(0).position, 1f);
            });
            // The person shrinks while walking, so it fits inside the bus.
            LeanTweenController.getInstance().Scale(selectedAnswer, new Vector3(.61f, .61f, 1.5f), 0.8f, LeanTweenType.linear);

            Instantiator.getInstance().DestroyGameObjectByID(selectedAnswer.GetInstanceID(), 2.5f);

            //run of the guy
            if (selectedAnswer.transform.childCount > 0)
            {
                foreach (Transform item in selectedAnswer.transform)
                {
                    item.GetComponent<Animator>().SetTrigger("RunPeople");
                }
            }

            
            // Speaks the shown text of the chosen person.
            Camera.main.GetComponent <AudiosBonusIngles2>().startAudioLetra(selectedAnswer.GetComponent<AnswerControllerIngles1a>().Texto.GetComponent<TextMesh>().text);


            //Segundo instanciado
            GameObject SecondInstantiatedLetter = Instantiator.getInstance().InstantiateObject(selectedAnswer.GetComponent<AnswerControllerIngles1a>().Texto);
            // The copy keeps the text's world pose. lossyScale matches the world scale only while
            // the copy has no scaled parent.
            SecondInstantiatedLetter.transform.position = selectedAnswer.GetComponent<AnswerControllerIngles1a>().Texto.transform.position;
            SecondInstantiatedLetter.transform.rotation = selectedAnswer.GetComponent<AnswerControllerIngles1a>().Texto.transform.rotation;
            SecondInstantiatedLetter.transform.localScale = selectedAnswer.GetComponent<AnswerControllerIngles1a>().Texto.transform.lossyScale;
            SecondInstantiatedLetter.GetComponent<EliminarTextoIngles1a>().StartAnimacion(1);

            // The original text is hidden so that only the animated copy is seen.
            selectedAnswer.GetComponent<AnswerControllerIngles1a>().Texto.SetActive(false);

        } else if (randLevel == 3)
        {
            Instantiator.getInstance().InstantiateObjectAtPosition(GEEffectRight, selectedAnswer.GetComponent<AnswerControllerIngles1a>().Texto.transform.position);

            // Modes 3 and 4 always play the first answer audio of the move.
            Camera.main.GetComponent<AudiosInglesController>().startAudioRespuesta(actualJugadaRespuestas[move].respuestasaudios[0]);

            geInstantiatedCloudNumber.GetComponent<LeantweenNubePensamiento>().CloseCloud();
            StartCoroutine(CleaningSceneLvl3(selectedAnswer));
        }
        else if (randLevel == 4)
        {
            Instantiator.getInstance().InstantiateObjectAtPosition(GEEffectRight, selectedAnswer.transform.position);


            Camera.main.GetComponent<AudiosInglesController>().startAudioRespuesta(actualJugadaRespuestas[move].respuestasaudios[0]);


            // Destroys the heart container 1 s later and stops every heart loop, so no heart
            // reappears before it is gone.
            Instantiator.getInstance().DestroyGameObjectByID(geInstantiatedHeartsLvl4.GetInstanceID(), 1);

            stopHeartCreation = true;

            // The clicked heart is replaced by an active copy. The hidden original is skipped by
            // the activeSelf check, and every other answer heart shrinks away.
            selectedAnswer.SetActive(false);
            selectedAnswer = Instantiator.getInstance().InstantiateObject(selectedAnswer);


            foreach (Transform child in geInstantiatedHeartsLvl4.transform)
            {
                if (child.name.StartsWith("answer") && child.gameObject.activeSelf && child.gameObject != selectedAnswer)
                {
                    LeanTween.cancel(child.gameObject);
                    LeanTween.scale(child.gameObject, new Vector2(0f, 0f), 0.25f);
                }
            }
            selectedAnswer.SetActive(true);
            selectedAnswer.transform.parent = geInstantiatedPronoun.transform;

            selectedAnswer.GetComponent<Animator>().enabled = false;

            // A heart whose name ends in "3" sits to the right of the pronoun and any other heart
            // to its left.
            if (selectedAnswer.name.EndsWith("3"))
            {
                selectedAnswer.transform.localPosition = new Vector3(1, 0.5f, 0);
            } else
            {
                selectedAnswer.transform.localPosition = new Vector3(-1.4f, 0.5f, 0);
            }

            LeanTween.scale(selectedAnswer, new Vector3(0.54f, 0.54f, 0), 0.3f).setDelay(0.3f).setEase(LeanTweenType.easeSpring);

            StartCoroutine(WaitForExitPronoun(1f, selectedAnswer));
        }

        // Example: with indicerespuestacorrecta {0, 2}, the second correct pick makes the count
        // match and ends the move.
        if (actualJugadaRespuestas[move].indicerespuestacorrecta.Count == indexRightAnswers)
        {
            base.RightPosition();
            base.NextExercise(true);
            PauseGameTime();

            // Mode 1 keeps its colliders enabled here; modes 2 to 4 are disabled so nothing more
            // can be clicked while the move closes.
            if (randLevel != 1)
            {
                NoColliders();
            }

            if (randLevel == 1 || randLevel == 2)
            {
                LeanTween.scale(robot.GESpeak, new Vector2(0, 0), .5f).setEase(LeanTweenType.easeOutBack);

                MovingBus(false, 1.5f);

                if (randLevel == 2)
                {
                    StartCoroutine(PeopleRunningOut(1.6f));
                }

                // The 4 s wait covers most of the bus departure. NextMove then puts the bus back,
                // and MovingBus(true) cancels its remaining tweens.
                StartCoroutine(WaitForStartContinueExercise(4));
            } else if (randLevel == 3 || randLevel == 4)
            {
                StartCoroutine(WaitForStartContinueExercise(2));
            }

        }

    }

    /// <summary>
    /// Handles a wrong pick. The base call gets null, and lives drop only outside level 5.
    /// </summary>
    public override void FailExercise(GameObject selectedAnswer)
    {

        base.FailExercise(null);
        Vibrate();

        AudioManager.PlayFX("Fail");

        if (level != 5)
        {
            GEInstantiateHeartController.GetComponent<HeartsController>().RemoveLive();
        }



        if (randLevel == 1 || randLevel == 2)
        {
            // The error effect uses order 300 so it shows above the people, like the hit effect
            // does.
            GameObject instanciaeffect1 = Instantiator.getInstance().InstantiateObjectAtPosition(GEEffectError, selectedAnswer.GetComponent<AnswerControllerIngles1a>().Texto.transform.position);
            instanciaeffect1.GetComponent<Renderer>().sortingOrder = 300;

            AudioManager.PlayFX("GenteIndignada");
        } else if (randLevel == 3)
        {
            Instantiator.getInstance().InstantiateObjectAtPosition(GEEffectError, selectedAnswer.GetComponent<AnswerControllerIngles1a>().Texto.transform.position);

            

            // A wrong letter stops moving, loses its collider and shrinks out, so it cannot be
            // picked again.
            selectedAnswer.GetComponent<LettersIdleIngles1a>().CancelLeantween();
            selectedAnswer.GetComponent<BoxCollider2D>().enabled = false;
            LeanTween.scale(selectedAnswer, new Vector2(0, 0), .5f);
        } else if (randLevel == 4)
        {
            // The clicked heart is hidden and a copy takes its world pose to play the broken
            // animation. The original stays inactive, so it can no longer be clicked.
            selectedAnswer.SetActive(false);
            Transform auxTransform = selectedAnswer.transform;
            selectedAnswer = Instantiator.getInstance().InstantiateObject(selectedAnswer);
            selectedAnswer.transform.position = auxTransform.position;
            selectedAnswer.transform.rotation = auxTransform.rotation;
            selectedAnswer.transform.localScale = auxTransform.localScale;

            selectedAnswer.SetActive(true);
            selectedAnswer.GetComponent<Animator>().enabled = true;
            selectedAnswer.GetComponent<Animator>().SetTrigger("broken");

            AudioManager.PlayFX("Fail");
            AudioManager.PlayFX("RompeCorazon");

            Instantiator.getInstance().InstantiateObjectAtPosition(GEEffectError, selectedAnswer.transform.position);
        }
    }

    /// <summary>
    /// Tears the level down. Spawned objects and audio go first, then the pause menu returns, the
    /// scenery fades out by mode and the camera is released before the base exit.
    /// </summary>
    public override void ExitGame()
    {
        Instantiator.getInstance().DestroyAllGameObjects();
        AudioManager.Destroy();

        if (randLevel == 1 || randLevel == 2)
        {
            robot.HideSpeak();
        }
        MP.SetActive(true);
        if (randLevel == 1 || randLevel == 2)
        {
            //fade out
            GameObject scenario = GameObject.Find("Scenario");
            foreach (Transform item in scenario.transform)
            {
                item.GetComponent<SpriteRenderer>().color = new Color(255, 255, 255, 0);
            }
        }else if (randLevel == 3 || randLevel == 4)
        {
            GameObject fade = GameObject.Find("FondoLvl2y3Ingles1a");
            fade.GetComponent<SpriteRenderer>().color = new Color(255, 255, 255, 0);
        }

        StopOrthographicCamera();

        base.ExitGame();
    }

    /// <summary>
    /// Describes the current move; move must still index a valid entry of the pool.
    /// </summary>
    public override string getPlayDescription()
    {
        return actualJugadaRespuestas[move].ToString();
    }



    /// <summary>
    /// Plays the pronoun's exit and destroys it 1.5 s later, which also removes the heart copy
    /// parented to it.
    /// </summary>
    IEnumerator WaitForExitPronoun(float sec, GameObject ge)
    {
        yield return new WaitForSeconds(sec);
        geInstantiatedPronoun.GetComponent<Animation>().Play("ExitScenePronombreIngles1a");
        Instantiator.getInstance().DestroyGameObjectByID(geInstantiatedPronoun.GetInstanceID(), 1.5f);
    }

    /// <summary>
    /// Mode 3 close after a correct pick. The letter shrinks for 0.5 s, reattaches to the number
    /// one unit to its left, tilted 40 degrees, and grows back. After 1 s the number flies out
    /// spinning with it.
    /// </summary>
    IEnumerator CleaningSceneLvl3(GameObject selectedAnswer)
    {
        selectedAnswer.GetComponent<LettersIdleIngles1a>().CancelLeantween();
        LeanTween.scale(selectedAnswer, new Vector2(0, 0), .5f);

        yield return new WaitForSeconds(0.5f);

        selectedAnswer.transform.position = new Vector3(geInstantiatedNumber.transform.position.x - 1, geInstantiatedNumber.transform.position.y, 0);
        selectedAnswer.transform.eulerAngles = Vector3.zero;
        selectedAnswer.transform.parent = geInstantiatedNumber.transform;
        selectedAnswer.transform.Rotate(0, 0, 40);
        LeanTween.scale(selectedAnswer, new Vector2(1, 1), .5f).setDelay(.1f);

        LeanTween.moveLocalX(geInstantiatedNumber, Camera.main.ViewportToWorldPoint(new Vector3(1.5f, 0.6f, distance)).x, 1).setDelay(1); //movimiento del numero hacia fuera del campo
        LeanTween.rotateAround(geInstantiatedNumber, Vector3.back, 720, 1.5f).setEase(LeanTweenType.easeSpring).setDelay(1); //rotación de 2 vueltas del numero para salir de escena

        
        // Every letter stops its tweens, and all but the chosen one shrink away.
        foreach (Transform child in GEGroupAnswer.transform)
        {
            if (child.name.StartsWith("answer"))
            {
                child.gameObject.GetComponent<LettersIdleIngles1a>().CancelLeantween();

                if (child.gameObject != selectedAnswer)
                {
                    LeanTween.scale(child.gameObject, new Vector2(0, 0), .25f);
                }

            }
        }

        // The group goes at 1.6 s and the number at 2 s. The chosen letter is already a child of
        // the number, so it survives the group's removal.
        Instantiator.getInstance().DestroyGameObjectByID(GEGroupAnswer.GetInstanceID(), 1.6f);

        Instantiator.getInstance().DestroyGameObjectByID(geInstantiatedNumber.GetInstanceID(), 2f);
    }

    /// <summary>
    /// Mode 3 timeout close, with no letter attached. The letters shrink from 0.5 s, the group goes
    /// at 1.1 s, and the number flies out from 1.5 s and is destroyed at 2.5 s.
    /// </summary>
    void NumbersAndLetters()
    {
        LeanTween.moveLocalX(geInstantiatedNumber, Camera.main.ViewportToWorldPoint(new Vector3(1.5f, 0.6f, distance)).x, 1).setDelay(1.5f); //movimiento del numero hacia fuera del campo
        LeanTween.rotateAround(geInstantiatedNumber, Vector3.back, 720, 1.5f).setEase(LeanTweenType.easeSpring).setDelay(1.5f); //rotación de 2 vueltas del numero para salir de escena

        foreach (Transform child in GEGroupAnswer.transform)
        {
            if (child.name.StartsWith("answer"))
            {
                child.gameObject.GetComponent<LettersIdleIngles1a>().CancelLeantween();
                LeanTween.scale(child.gameObject, new Vector2(0, 0), .5f).setDelay(.5f);
            }
        }

        Instantiator.getInstance().DestroyGameObjectByID(GEGroupAnswer.GetInstanceID(), 1.1f);

        Instantiator.getInstance().DestroyGameObjectByID(geInstantiatedNumber.GetInstanceID(), 2.5f);
    }

    /// <summary>
    /// Shakes every person 0.25 units up and down with a random start delay of up to 0.3 s. Their
    /// colliders stay off for sec seconds, and afterwards the bodies return to their rest position.
    /// </summary>
    IEnumerator AngryPeople(float sec)
    {
        foreach (Transform child in GEGroupAnswer.transform)
        {
            child.GetComponent<BoxCollider2D>().enabled = false;
            LeanTween.moveLocalY(child.GetChild(0).gameObject, 0.25f, .15f).setLoopPingPong().setDelay(Random.value * 0.3f);
        }

        yield return new WaitForSeconds(sec);
        foreach (Transform child in GEGroupAnswer.transform)
        {
            child.GetComponent<BoxCollider2D>().enabled = true;
            LeanTween.cancel(child.GetChild(0).gameObject);
            child.GetChild(0).localPosition = Vector3.zero;
        }
    }

    /// <summary>
    /// Turns off clicking on all answers. Modes 2 and 3 use box colliders on the group's children,
    /// and mode 4 uses polygon colliders on the hearts.
    /// </summary>
    public void NoColliders()
    {
        if ( randLevel == 2 || randLevel == 3)
        {
            foreach (Transform item in GEGroupAnswer.transform)
            {
                item.GetComponent<BoxCollider2D>().enabled = false;
            }
        }
        else if (randLevel == 4)
        {
            foreach (Transform child in geInstantiatedHeartsLvl4.transform)
            {
                child.GetComponent<PolygonCollider2D>().enabled = false;
            }
        }
    }

    /// <summary>
    /// Only objects named with the "answer" prefix count as picks; a click on nothing or on
    /// anything else is ignored.
    /// </summary>
    private void OnClick(Vector3 t, GameObject ge)
    {
        if (!ge)
        {
            return;
        }

        if (ge.name.StartsWith("answer"))
        {
            if(randLevel == 1)
            {
                // Mode 1 must be answered in order. Example: with indicerespuestacorrecta {2, 0},
                // answer 2 must come first, and a click on answer 0 at that point fails.
                if (ge.GetComponent<AnswerControllerIngles1a>().answerindex == actualJugadaRespuestas[move].indicerespuestacorrecta[indexRightAnswers])
                {
                    // The collider is disabled before RightPosition runs, so the same answer
                    // cannot be counted twice.
                    ge.GetComponent<BoxCollider2D>().enabled = false;
                    RightPosition(ge);
                }
                else
                {
                    StartCoroutine(AngryPeople(2));
                    FailExercise(ge);
                }
            } else if (randLevel == 2)
            {
                // Mode 2 accepts the correct answers in any order.
                if (actualJugadaRespuestas[move].indicerespuestacorrecta.Contains(ge.GetComponent<AnswerControllerIngles1a>().answerindex))
                {
                    ge.GetComponent<BoxCollider2D>().enabled = false;
                    RightPosition(ge);
                }
                else
                {
                    StartCoroutine(AngryPeople(2));
                    FailExercise(ge);
                }
            } else if (randLevel == 3)
            {
                if (actualJugadaRespuestas[move].indicerespuestacorrecta.Contains(ge.GetComponent<AnswerControllerIngles1a>().answerindex))
                {
                    ge.GetComponent<BoxCollider2D>().enabled = false;
                    RightPosition(ge);
                }
                else
                {
                    FailExercise(ge);
                }
            } else if (randLevel == 4)
            {
                if (actualJugadaRespuestas[move].indicerespuestacorrecta.Contains(ge.GetComponent<AnswerControllerIngles1a>().answerindex))
                {
                    // Mode 4 hearts use polygon colliders, which are disabled on both right and
                    // wrong picks, so a heart answers only once.
                    ge.GetComponent<PolygonCollider2D>().enabled = false;
                    RightPosition(ge);
                }
                else
                {
                    ge.GetComponent<PolygonCollider2D>().enabled = false;
                    FailExercise(ge);
                }
            }
        }
    }

    /// <summary>
    /// Level-5 timer end. On timeout the move is closed as failed, with the same departure
    /// animations used for a correct finish. The timer is reset and paused in every case.
    /// </summary>
    public override void NextExerciseBonus5Level(bool timeout, bool excersiceRight)
    {
        base.NextExerciseBonus5Level(timeout, excersiceRight);

        if (timeout)
        {
            NoColliders();
            PauseGameTime();
            base.NextExercise(false);
            Vibrate();

            if (randLevel == 1 || randLevel == 2)
            {
                LeanTween.scale(robot.GESpeak, new Vector2(0, 0), .5f).setEase(LeanTweenType.easeOutBack);

                // Passes 0 so the bus leaves without the usual 1.5 s delay; MovingBus honours that
                // only in level 5.
                MovingBus(false, 0);

                StartCoroutine(PeopleRunningOut(1.6f));

                // The shorter 3 s wait matches the earlier bus departure.
                StartCoroutine(WaitForStartContinueExercise(3));
            } else if (randLevel == 3)
            {
                // Mode 3 closes the cloud and clears the number and letters without attaching any
                // letter.
                geInstantiatedCloudNumber.GetComponent<LeantweenNubePensamiento>().CloseCloud();
                NumbersAndLetters();
                StartCoroutine(WaitForStartContinueExercise(2));
            }
        }
        GEInstantiateProgressBarTimerGame.GetComponent<ProgressBarTimerGameController>().ResetProgressTime();
        PauseGameTime();
    }
}
