/*
 * Runs a Unity question round in which answer balloons drift sideways under a wind force while
 * labelled cubes rise from below. Start loads the level's pool of moves and sets up the
 * backgrounds, timer bar, clouds, audio and hearts. Half a second later it picks a random move and
 * spawns its balloons and cubes. Each OnClickButton call compares a balloon's answer index with a
 * cube index. A round ends either when the count of calls reaches the number of correct answers or
 * on the first fail. ChangeExercise then sinks the cubes, and either the level stops or NextMoving
 * removes the played move from the pool and deals another.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class LevelControllerLengua6b : LevelController
{
    [Header("PROGRESSBAR")]
    public GameObject progressBarTimerGame; //prefab
    private GameObject geInstantiateProgressBarTimerGame; //prefab instantiate

    private GameObject geBaseSlingShot;

    [Header("EFFECTS GAME")]
    public GameObject hitParticle;
    public GameObject failParticle;

    [Header("AUDIO")]
    public AudioManager audioManager;
    public AudioClip hitSound;
    public AudioClip failSound;
    public AudioClip gameMusic;
    public AudioClip golpeSound;
    public AudioClip cogerSound;
    public AudioClip pajarosSound;

    [Header("LIVES")]
    public GameObject GEHeartController; //prefab
    private GameObject geInstantiateHeartController; // prefab instantiate

    [Header("SPECIFIC GAME")]
    public GameObject geAnswerLevel;    
    /// <summary>
    /// Balloons of the current move, one slot per entry of respuestas; slots turn null once a
    /// balloon is destroyed, which is why every loop over it skips nulls.
    /// </summary>
    private GameObject[] geAnswers;
    private Vector2 distancebox;
    private Vector2 distancelevel;
    /// <summary>
    /// Depth from the camera to the level plane, passed as the z of every ViewportToWorldPoint call
    /// so spawned objects land on that plane.
    /// </summary>
    private float distance;
    public GameObject geBackGroundMenuPause;
    public GameObject geCubeAnswerCorrect;
    /// <summary>
    /// Cubes of the current move; HideCubes sinks and destroys each one when the round changes.
    /// </summary>
    private GameObject[] myListGECubes;
    private Vector3 positionStartBallonAnswer;
    /// <summary>
    /// Counts every OnClickButton call in the current move, right or wrong; NextMoving resets it to
    /// 0.
    /// </summary>
    int countAnwswerExercise;

    float rotateOrientation;
    /// <summary>
    /// Pool of moves still to play; NextMoving removes each played move so it is not dealt again.
    /// </summary>
    private List<JugadaRespuestasGeneral> actualJugadaRespuestas = new List<JugadaRespuestasGeneral>();

    public float gravityDrop = 0.2f;
    /// <summary>
    /// Copied onto every balloon as it is spawned.
    /// </summary>
    public float maxForceWind = 0.5f;
    public int totalWindSprt = 4;
    /// <summary>
    /// Rerolled for each move in SetAnswers; it sets the push direction in FixedUpdate, the balloon
    /// start side, the cloud direction and the wind sprite direction.
    /// </summary>
    public bool windsToLeft = false;
    public bool enableShowTarget = true;

    public GameObject geClouds;
    GameObject geInstantiateClouds;

    public Sprite[] myListSpritesCubes;

    public Sprite sprtGameBackGround;
    public Sprite sprtForest;
    public Sprite sprtBuilds;
    public Sprite sprtBackGroundDown;

    public GameObject geWind;

    /// <summary>
    /// Resting height of the cubes, read from the scene marker; cubes start 2 units below it and
    /// tween up.
    /// </summary>
    private float positionCubeY;

    [Header("MOUSE PC")]
    public Texture textureMouseNormalPC;
    public Texture textureMouseClickPC;

    /// <summary>
    /// Subscribing here and unsubscribing in OnDisable keeps the static click event from reaching a
    /// disabled controller.
    /// </summary>
    void OnEnable()
    {
        KeyListener.onLeftPressedWithGameObject += OnClick;
    }

    void OnDisable()
    {
        KeyListener.onLeftPressedWithGameObject -= OnClick;
    }

    public override void Start()
    {
        base.Start();

        //Levels and real questions controller
        if (level == 1)
        {
            actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[] { 1 }, loadCustomQuestion, false);
        }
        if (level == 2)
        {
            actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[] { 2 }, loadCustomQuestion, false);
        }
        if (level == 3)
        {
            actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[] { 3 }, loadCustomQuestion, false);
        }
        if (level == 4)
        {
            actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[] { 4 }, loadCustomQuestion, false);
        }
        if (level == 5)
        {
            actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[] { 1, 2, 3, 4 }, loadCustomQuestion, false);
        }

        // Each scene sprite is replaced only when an override sprite is assigned in the inspector;
        // otherwise the scene's own sprite stays.
        GameObject GEGameBackGround = GameObject.Find("GEGameBackGround");
        if (sprtGameBackGround != null)
        {
            GEGameBackGround.GetComponent<SpriteRenderer>().sprite = sprtGameBackGround;
        }
        // Runs before distance and all viewport-based positions below are computed.
        StartOrthographicCamera(GEGameBackGround);

        GameObject GEForest = GameObject.Find("GEForest");
        if (sprtForest != null)
        {
            GEForest.GetComponent<SpriteRenderer>().sprite = sprtForest;
        }

        GameObject GEBuilds = GameObject.Find("GEBuilds");
        if (sprtBuilds != null)
        {
            GEBuilds.GetComponent<SpriteRenderer>().sprite = sprtBuilds;
        }

        GameObject GEBackGroundDown = GameObject.Find("GEBackGroundDown");
        if (sprtBackGroundDown != null)
        {
            GEBackGroundDown.GetComponent<SpriteRenderer>().sprite = sprtBackGroundDown;
        }

        geBackGroundMenuPause = GameObject.Find("GEBackgroundMenuPause");
        if (geBackGroundMenuPause != null) geBackGroundMenuPause.SetActive(false);

        //DISTANCE CAMERA AND LEVEL
        GameObject box = GameObject.Find("fondo_level");
        // Only the z difference is kept; for example, a level at z 0 and a camera at z -10 give
        // 10, the depth used for every viewport conversion.
        distance = (box.transform.position - Camera.main.transform.position).z;

        // counter
        if (geInstantiateProgressBarTimerGame == null)
        {
            geInstantiateProgressBarTimerGame = Instantiator.getInstance().InstantiateObject(progressBarTimerGame);
            geInstantiateProgressBarTimerGame.transform.parent = gameObject.transform;
            geInstantiateProgressBarTimerGame.GetComponent<ProgressBarTimerGameController>().Level = gameObject;
        }

        GameObject GEBlockLeft = GameObject.Find("GEBlockLeft");
        // Viewport x of -0.35 and 1.35 put the blocks just outside the left and right edges, at
        // the same 0.55 height the balloons spawn at.
        GEBlockLeft.transform.position = Camera.main.ViewportToWorldPoint(new Vector3(-0.35f, 0.55f, distance));

        GameObject GEBlockRight = GameObject.Find("GEBlockRight");
        GEBlockRight.transform.position = Camera.main.ViewportToWorldPoint(new Vector3(1.35f, 0.55f, distance));

         GameObject GEPositionCube = GameObject.Find("GEPositionCube");
        positionCubeY = GEPositionCube.transform.position.y;


        geInstantiateClouds = Instantiator.getInstance().InstantiateObjectAtPosition(geClouds);
        // Clouds are created stopped; SetAnswers starts them in each move's wind direction and
        // ChangeExercise stops them again.
        geInstantiateClouds.GetComponent<MovingClouds>().StopClouds();

        //AUDIOS
        #region AUDIOS
        audioManager = GameObject.Find("_AudioManager").GetComponent<AudioManager>();

        // These names are the keys later passed to PlayFX and SetToggle.
        audioManager.AddFX("Fail", failSound, 1.0f);
        audioManager.AddFX("Hit", hitSound, 1.0f);
        audioManager.AddFX("Golpe", golpeSound, 1.0f);
        audioManager.AddFX("Coger", cogerSound, .6f);
        audioManager.AddToggle("Pajarillos", pajarosSound, .8f);
        audioManager.AddMusica(gameMusic);

        audioManager.SetToggle("Pajarillos", true);
        audioManager.PlayMusica();
        #endregion

        if (level5Bonus == false)
        {
            geInstantiateHeartController = Instantiator.getInstance().InstantiateObject(GEHeartController);
            // Only z is forced to 0; x and y keep the prefab's position.
            geInstantiateHeartController.transform.position = new Vector3(geInstantiateHeartController.transform.position.x, geInstantiateHeartController.transform.position.y, 0);
            geInstantiateHeartController.transform.parent = gameObject.transform;
            geInstantiateHeartController.GetComponent<HeartsController>().levelcontroller = this;
        }

        KeyListener.StartKeyListener();

        // Random.Range with ints excludes the upper bound, so move is a valid index into a
        // non-empty pool.
        move = UnityEngine.Random.Range(0, actualJugadaRespuestas.Count);
        // The first move is delayed by 0.5 s, while the wind sprites start right away.
        StartCoroutine(WaitForStartGame(0.5f));

        StartWinds();
    }

    /// <summary>
    /// Sets startGame and spawns the answers before the question text; in bonus mode it also
    /// resumes the game timer for the first move.
    /// </summary>
    IEnumerator WaitForStartGame(float sec)
    {
        yield return new WaitForSeconds(sec);

        startGame = true;
        SetAnswers(actualJugadaRespuestas[move]);

        SetQuestion(actualJugadaRespuestas[move].pregunta);

        //ACTIVAR MODO BONUS
        if (level5Bonus == true)
        {
            startGame = true;
            ContinueGameTime();
        }
    }

    /// <summary>
    /// Starts totalWindSprt independent loops, each staggered by 0 to 3 s; each loop reschedules
    /// itself, so that many run at once for as long as this object runs coroutines.
    /// </summary>
    private void StartWinds()
    {
        for(int i = 0; i < totalWindSprt; i++)
        {
            StartCoroutine(WaitForStartWind(UnityEngine.Random.Range(0.0f, 3.0f)));
        }
    }

    IEnumerator WaitForStartWind(float sec)
    {
        yield return new WaitForSeconds(sec);

        // Random point within 10–90% of the screen width and 20–80% of its height.
        Vector3 finalPosition = Camera.main.ViewportToWorldPoint(new Vector3(UnityEngine.Random.Range(0.1f, 0.9f), UnityEngine.Random.Range(0.2f, 0.8f), distance));

        // Each wind sprite is destroyed after 1 s, just after its 0.9 s tween carries it 0.5 units
        // downwind; it is rotated 180° when blowing left.
        GameObject geInstantiateWind = Instantiator.getInstance().InstantiateAndDestroyAtPosition(geWind, finalPosition, 1.0f);

        if(windsToLeft == true)
        {
            geInstantiateWind.transform.localEulerAngles = new Vector3(0, 0, 180);
            LeanTweenController.getInstance().MoveObjects(geInstantiateWind, new Vector3(finalPosition.x - .5f, finalPosition.y, finalPosition.z), .9f);
        } else
        {
                LeanTweenController.getInstance().MoveObjects(geInstantiateWind, new Vector3(finalPosition.x + .5f, finalPosition.y, finalPosition.z), .9f);
            }


        // Reschedules the same loop after a further 0 to 2.5 s.
        StartCoroutine(WaitForStartWind(UnityEngine.Random.Range(0.0f, 2.5f)));
    }

    /// <summary>
    /// Applies a push on every physics step of getActualDifficulty() × 2 along the wind; for
    /// example, difficulty 1 adds a force of 2 to the right when windsToLeft is false.
    /// </summary>
    void FixedUpdate()
    {
        if (geAnswers != null)
        {
            for (int i = 0; i < geAnswers.Length; i++)
            {
                if (geAnswers[i] != null)
                {
                    if (windsToLeft == true)
                    {
                        geAnswers[i].GetComponent<Rigidbody2D>().AddForce(-Vector2.right * getActualDifficulty() * 2.0f);
                    }
                    else
                    {
                        geAnswers[i].GetComponent<Rigidbody2D>().AddForce(Vector2.right * getActualDifficulty() * 2.0f);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Spawn point of the current move's first balloon, as computed in SetAnswers.
    /// </summary>
    public Vector3 GetPosition()
    {
        return positionStartBallonAnswer;
    }

    void SetAnswers(JugadaRespuestasGeneral ListRespuestasAux)
    {

        windsToLeft = false;
        // Integer Random.Range excludes the upper bound, so this is a 0 or 1 coin flip for the
        // wind side.
        int segundoAzar = UnityEngine.Random.Range(0, 2);
        if (segundoAzar == 1)
        {
            windsToLeft = true;
        }


        List<Answer> Answers = new List<Answer>();

        // Tipo 1 builds a single answer from the pregunta text, wrapped by ResolveTextSize with
        // 30, and takes the first correct index. The spawn loop below indexes Answers up to
        // respuestas.Count, so a tipo 1 move can carry no more than one respuestas entry.
        if (actualJugadaRespuestas[move].tipo == 1) //TIPO1
        {
                Answer auxanswer = new Answer();
            auxanswer.setAnswer(UtilsCustom.getInstance().ResolveTextSize(ListRespuestasAux.pregunta.ToString(), 30));
            auxanswer.setAnswerIndex(ListRespuestasAux.contadorrespuestacorrecta[0]);
            Answers.Add(auxanswer);
        }
        else
        {
                // Other tipos build one answer per respuestas entry, with
                // contadorrespuestacorrecta read as a parallel list of the same length.
                for (int i = 0; i < ListRespuestasAux.respuestas.Count; i++)
            {
                Answer auxanswer = new Answer();
                auxanswer.setAnswer(ListRespuestasAux.respuestas[i].ToString());
                auxanswer.setAnswerIndex(ListRespuestasAux.contadorrespuestacorrecta[i]);
                Answers.Add(auxanswer);
            }
        }
        geAnswers = new GameObject[ListRespuestasAux.respuestas.Count];


        // Balloons start just off screen on the upwind side: viewport x 1.16 (right) when wind
        // blows left, -0.16 (left) when it blows right.
        positionStartBallonAnswer = Camera.main.ViewportToWorldPoint(new Vector3(1.16f, 0.55f, distance));

        if (windsToLeft == false)
        {
            positionStartBallonAnswer = Camera.main.ViewportToWorldPoint(new Vector3(-0.16f, 0.55f, distance));
        }

        geInstantiateClouds.GetComponent<MovingClouds>().cloudsToLeft = windsToLeft;
        geInstantiateClouds.GetComponent<MovingClouds>().StartClouds();


        for (int i = 0; i < ListRespuestasAux.respuestas.Count; i++)
        {
            geAnswers[i] = Instantiator.getInstance().InstantiateObject(geAnswerLevel);
            geAnswers[i].name = "Balloon" + i;
            geAnswers[i].GetComponent<AnswerControllerLengua6b>().levelControllerLengua6b = this;
            geAnswers[i].GetComponent<AnswerControllerLengua6b>().answerindex = Answers[i].getAnswerIndex();
            geAnswers[i].GetComponent<TextMesh>().text = Answers[i].getAnswer();
            geAnswers[i].GetComponent<AnswerControllerLengua6b>().maxForceWind = maxForceWind;
            geAnswers[i].GetComponent<AnswerControllerLengua6b>().rotateOrientation = rotateOrientation;

                // With more than one balloon and wind to the right, the first one starts further
                // off screen by pregunta.Length × 0.1; for example, a 12-character pregunta shifts
                // it 1.2 units left.
                if (i == 0)
                {
                    if (ListRespuestasAux.respuestas.Count > 1 )
                    {
                        if (windsToLeft == false)
                        {

                            geAnswers[i].transform.position = new Vector2(positionStartBallonAnswer.x - ListRespuestasAux.pregunta.Length * 0.1f, positionStartBallonAnswer.y);

                        } else
                        {
                            geAnswers[i].transform.position = new Vector2(positionStartBallonAnswer.x , positionStartBallonAnswer.y);
                        }
                        } else
                    {
                        geAnswers[i].transform.position = new Vector2(positionStartBallonAnswer.x, positionStartBallonAnswer.y);
                    }
                }
                else
                {
                    // Each later balloon sits at the previous x plus the previous width plus half
                    // its own width plus 0.4; for example, previous x 0 with widths 2 and 1.5
                    // gives 0 + 2 + 0.75 + 0.4 = 3.15.
                    geAnswers[i].transform.position = new Vector2(geAnswers[i - 1].transform.position.x + (geAnswers[i-1].GetComponent<Renderer>().bounds.size.x + geAnswers[i].GetComponent<Renderer>().bounds.size.x *.5f) + 0.4f, positionStartBallonAnswer.y);
                }



        }

        // Cubes are built after the balloons for the same move.
        CreateCube(ListRespuestasAux);
    }

    /// <summary>
    /// Collects the distinct correct indices in first-seen order, so [2,5,2] gives cubes 2 and 5.
    /// For tipo 1 each new index also adds a distractor cube: 16 if the index is 15, otherwise 15,
    /// so [3] gives cubes 3 and 15.
    /// </summary>
    private void CreateCube(JugadaRespuestasGeneral ListRespuestasAux)
    {
        ArrayList templist = new ArrayList();

        for (int i = 0; i < ListRespuestasAux.contadorrespuestacorrecta.Count; i++)
        {
            if (templist.Contains(ListRespuestasAux.contadorrespuestacorrecta[i]) == false)
            {
                templist.Add(ListRespuestasAux.contadorrespuestacorrecta[i]);
                //se agrega extra para jugada 1 para el recipiente vacio o vasija
                if (actualJugadaRespuestas[move].tipo == 1)
                {

                    if (ListRespuestasAux.contadorrespuestacorrecta[i] == 15)
                        templist.Add(16);
                    else
                        templist.Add(15);
                }
            }
        }

        myListGECubes = new GameObject[templist.Count];


        // The counter is incremented before use and wraps to 0 at Length - 1; with 4 sprites,
        // cubes 0 to 3 get sprites 1, 2, 0, 1.
        int randomSprite = 0;//SETTING SPRITE 
        for (int i = 0; i < templist.Count; i++)
        {
            myListGECubes[i] = Instantiator.getInstance().InstantiateObject(geCubeAnswerCorrect);

            randomSprite++;
            if (randomSprite >= myListSpritesCubes.Length - 1)
            {
                randomSprite = 0;
            }

            //SETTING SPRITE 
            myListGECubes[i].GetComponent<SpriteRenderer>().sprite = myListSpritesCubes[randomSprite];
            myListGECubes[i].GetComponent<CubeControllerLengua6b>().spriteRendererCubeBottom.sprite = myListSpritesCubes[randomSprite];


            Vector3 positionFinalCube;
            Vector3 positionCube;
            
            // Cubes sit at viewport y 0.22 at these x positions: with 2 cubes 0.3 and 0.7; with 3
            // cubes 0.11, 0.7 and 0.4; with 4 cubes 0.11, 0.37, 0.62 and 0.89; a single cube or
            // any slot past 3 uses the last branch.
            if (i == 1)
            {
                if (templist.Count == 4)
                {
                    positionCube = Camera.main.ViewportToWorldPoint(new Vector3(0.37f, 0.22f, distance));
                }
                else
                {
                    positionCube = Camera.main.ViewportToWorldPoint(new Vector3(0.7f, 0.22f, distance));
                }

            }
            else if (i == 2)
            {
                if (templist.Count == 3)
                {
                    positionCube = Camera.main.ViewportToWorldPoint(new Vector3(0.4f, 0.22f, distance));
                }
                else
                {
                    positionCube = Camera.main.ViewportToWorldPoint(new Vector3(0.62f, 0.22f, distance));
                }
                
            }
            else if (i == 3)
            {
                positionCube = Camera.main.ViewportToWorldPoint(new Vector3(0.89f, 0.22f, distance));
            }
            else
            {
                if (templist.Count == 2)
                {
                    positionCube = Camera.main.ViewportToWorldPoint(new Vector3(0.3f, 0.22f, distance));
                }
                else
                {
                    positionCube = Camera.main.ViewportToWorldPoint(new Vector3(0.11f, 0.22f, distance));
                }
            }
            positionFinalCube = positionCube;
            // Each cube starts 2 units below its rest height and rises to positionCubeY over 4 s
            // with spring easing.
            myListGECubes[i].transform.position = new Vector3(positionFinalCube.x, positionCubeY - 2.0f, positionFinalCube.z);

            LeanTweenController.getInstance().MoveObjects(myListGECubes[i], positionFinalCube.x, positionCubeY, 4f, LeanTweenType.easeSpring);
            myListGECubes[i].GetComponent<CubeControllerLengua6b>().levelControllerLengua6b = this;
            // OnClickButton compares this value with a balloon's answerindex to decide right or
            // wrong.
            myListGECubes[i].GetComponent<CubeControllerLengua6b>().cubeindex = (int)templist[i];

            if (myListGECubes[i].transform.childCount > 0)
            {
                foreach (Transform child in myListGECubes[i].transform)
                {
                    // The child named answertext gets the localized label lengua6b_type1 to
                    // lengua6b_type16 matching the cube index; any other index shows a marker text
                    // with the number.
                    if (child.gameObject.name.Equals("answertext"))
                    {
                        switch ((int)templist[i])
                        {
                            case 1:
                                child.gameObject.GetComponent<TextMesh>().text = LTController.getInstance().getText("lengua6b_type1");
                                break;

                            case 2:
                                child.gameObject.GetComponent<TextMesh>().text = LTController.getInstance().getText("lengua6b_type2");
                                break;

                            case 3:
                                child.gameObject.GetComponent<TextMesh>().text = LTController.getInstance().getText("lengua6b_type3");
                                break;

                            case 4:
                                child.gameObject.GetComponent<TextMesh>().text = LTController.getInstance().getText("lengua6b_type4");
                                break;

                            case 5:
                                child.gameObject.GetComponent<TextMesh>().text = LTController.getInstance().getText("lengua6b_type5");
                                break;

                            case 6:
                                child.gameObject.GetComponent<TextMesh>().text = LTController.getInstance().getText("lengua6b_type6");
                                break;

                            case 7:
                                child.gameObject.GetComponent<TextMesh>().text = LTController.getInstance().getText("lengua6b_type7");
                                break;

                            case 8:
                                child.gameObject.GetComponent<TextMesh>().text = LTController.getInstance().getText("lengua6b_type8");
                                break;

                            case 9:
                                child.gameObject.GetComponent<TextMesh>().text = LTController.getInstance().getText("lengua6b_type9");
                                break;

                            case 10:
                                child.gameObject.GetComponent<TextMesh>().text = LTController.getInstance().getText("lengua6b_type10");
                                break;

                            case 11:
                                child.gameObject.GetComponent<TextMesh>().text = LTController.getInstance().getText("lengua6b_type11");
                                break;

                            case 12:
                                child.gameObject.GetComponent<TextMesh>().text = LTController.getInstance().getText("lengua6b_type12");
                                break;

                            case 13:
                                child.gameObject.GetComponent<TextMesh>().text = LTController.getInstance().getText("lengua6b_type13");
                                break;

                            case 14:
                                child.gameObject.GetComponent<TextMesh>().text = LTController.getInstance().getText("lengua6b_type14");
                                break;

                            case 15:
                                child.gameObject.GetComponent<TextMesh>().text = LTController.getInstance().getText("lengua6b_type15");
                                break;

                            case 16:
                                child.gameObject.GetComponent<TextMesh>().text = LTController.getInstance().getText("lengua6b_type16");
                                break;

                            default:
                                child.gameObject.GetComponent<TextMesh>().text = "mal jugada " + (int)templist[i];
                                break;
                        }
                    }
                }
            }
        }
    }
	
    /// <summary>
    /// After the delay, each cube sinks 2 units over 1 s and is passed to DestroyCube when its
    /// tween completes.
    /// </summary>
    IEnumerator HideCubes(float sec)
	{
        yield return new WaitForSeconds(sec);
        foreach(GameObject cubeanswer in myListGECubes)
        {
            var ltDescr = LeanTweenController.getInstance().MoveObjectsWithCallBack(cubeanswer, cubeanswer.transform.position.x, cubeanswer.transform.position.y - 2.0f, 1.0f);
            ltDescr.setOnComplete(DestroyCube).setOnCompleteParam(cubeanswer);
        }

    }

    private void DestroyCube(object obcube)
    {
        GameObject cube = (GameObject)obcube;

        // Unity's overloaded null check also treats an already-destroyed object as null, so a cube
        // removed elsewhere is skipped.
        if (cube != null)
        {
            Instantiator.getInstance().DestroyGameObjectByID(cube.GetInstanceID());
        }
    }

    void SetQuestion(string question)
    {
        // The question text comes from localization by tipo 1 to 4; any other tipo leaves the
        // previous text on screen.
        if (actualJugadaRespuestas[move].tipo == 1)
        {
            menuGames.menuGamesPanelGame.SetTextQuestion(LTController.getInstance().getText("lengua6b_question_type1"));
        }
        if (actualJugadaRespuestas[move].tipo == 2)
        {
            menuGames.menuGamesPanelGame.SetTextQuestion(LTController.getInstance().getText("lengua6b_question_type2"));
        }
        if (actualJugadaRespuestas[move].tipo == 3)
        {
            menuGames.menuGamesPanelGame.SetTextQuestion(LTController.getInstance().getText("lengua6b_question_type3"));
        }
        if (actualJugadaRespuestas[move].tipo == 4)
        {
            menuGames.menuGamesPanelGame.SetTextQuestion(LTController.getInstance().getText("lengua6b_question_type4"));
        }
    }

    void NextMoving()
    {
        // In bonus mode each new move sets the minimum exercise time to 20 and restarts the timer
        // bar.
        if (level5Bonus == true)
        {
            SetMinTimeExcersice(20);
            geInstantiateProgressBarTimerGame.GetComponent<ProgressBarTimerGameController>().ResetProgressTime();
        }
        // The played move is removed before the new random pick, so the same move cannot be dealt
        // twice; the question is set before the balloons spawn.
        actualJugadaRespuestas.RemoveAt(move);
        move = UnityEngine.Random.Range(0, actualJugadaRespuestas.Count);
        countAnwswerExercise = 0;
        SetQuestion(actualJugadaRespuestas[move].pregunta);
        SetAnswers(actualJugadaRespuestas[move]);
    }

    public void OnClickButton(GameObject GEButton, int answerindex, int cubeindex)
    {
        // Every call counts toward the round total before the match is checked.
        countAnwswerExercise++;
        if (cubeindex == answerindex)
        {
            RightPosition(GEButton);
        }
        else
        {
            FailAnswer(GEButton);
        }
    }

    /// <summary>
    /// Plays the hit sound, leaves a particle and destroys the matched balloon. The round completes
    /// only when countAnwswerExercise equals the number of correct indices; with 3, it takes three
    /// right calls in a row, since a wrong call ends the round through FailAnswer first.
    /// </summary>
    public override void RightPosition(GameObject geAnswerAux = null)
    {
        audioManager.PlayFX("Hit");
        Instantiate(hitParticle, geAnswerAux.transform.position, Quaternion.identity);
        Instantiator.getInstance().DestroyGameObjectByID(geAnswerAux.GetInstanceID());


        if (countAnwswerExercise == actualJugadaRespuestas[move].indicerespuestacorrecta.Count)
        {
            base.RightPosition();
            PauseGameTime(true);
            NextExercise(true);
            ChangeExercise();
        }
    }



    /// <summary>
    /// A life is lost only when touchEarth is false and a heart controller exists, which excludes
    /// bonus mode. Every remaining balloon is then cleared, the exercise is failed and the round is
    /// changed.
    /// </summary>
    public void FailAnswer(GameObject geAnswerAux, bool touchEarth = false)
    {
        audioManager.PlayFX("Fail");

        if (!touchEarth)
        {            
            if (geInstantiateHeartController)
            {
                geInstantiateHeartController.GetComponent<HeartsController>().RemoveLive();
            }
        }

        Instantiate(failParticle, geAnswerAux.transform.position, Quaternion.identity);

        foreach (GameObject geAnswerIte in geAnswers)
        {
            if (geAnswerIte != null)
            {
                geAnswerIte.GetComponent<AnswerControllerLengua6b>().DestroyAll();
            }
        }

        base.FailExercise(geAnswerAux);

        PauseGameTime(true);
        NextExercise(false);
        ChangeExercise();
    }

    /// <summary>
    /// A bonus timeout is handled like a fail without losing a life: it clears the balloons and
    /// changes the round. Timeout or not, the timer bar is reset and the timer resumed.
    /// </summary>
    public override void NextExerciseBonus5Level(bool timeout, bool excersiceRight)
    {
        base.NextExerciseBonus5Level(timeout, excersiceRight);
        if (timeout == true)
        {
            PauseGameTime(false);
            NextExercise(false);
            Vibrate();
            audioManager.PlayFX("Fail");

            foreach (GameObject geAnswerIte in geAnswers)
            {
                if (geAnswerIte != null)
                {
                    geAnswerIte.GetComponent<AnswerControllerLengua6b>().DestroyAll();
                }
            }

            ChangeExercise();
            //go into Timeout exercise
        }

        geInstantiateProgressBarTimerGame.GetComponent<ProgressBarTimerGameController>().ResetProgressTime();
        PauseGameTime(false);
    }

    /// <summary>
    /// Stopping the clouds, sinking the cubes at 1 s and checking the level at 1.5 s means a next
    /// move spawns at 2.0 s, the moment the 1 s sink tween ends.
    /// </summary>
    private void ChangeExercise()
    {
        geInstantiateClouds.GetComponent<MovingClouds>().StopClouds();

        StartCoroutine(HideCubes(1f));
        StartCoroutine(WaitForStartContinueExercise(1.5f));
    }

    IEnumerator WaitForStartContinueExercise(float sec)
    {
        yield return new WaitForSeconds(sec);

        // Outside bonus mode the level stops dealing moves once exerciseNow equals exercise; bonus
        // mode always deals another.
        if (level5Bonus == false)
        {
            if (exerciseNow == exercise)
            {
                startGame = true;
            }
            else
            {
                StartCoroutine(WaitForNextMoving(0.5f));
            }
        }
        else
        {
            StartCoroutine(WaitForNextMoving(0.5f));
        }
    }

    /// <summary>
    /// Resumes the game timer before dealing the next move.
    /// </summary>
    IEnumerator WaitForNextMoving(float sec)
    {
        yield return new WaitForSeconds(sec);
        ContinueGameTime();
        NextMoving();
    }

    /// <summary>
    /// Tears down audio, hearts and instantiated objects, shows the pause background again,
    /// destroys the remaining balloons, then lets the base class finish the exit.
    /// </summary>
    public override void ExitGame()
    {
        audioManager.Destroy();
        Destroy(geInstantiateHeartController);

        Instantiator.getInstance().DestroyAllGameObjects();

        if (geBackGroundMenuPause != null)
        {
            geBackGroundMenuPause.SetActive(true);
        }
            
        foreach (GameObject originalIte in geAnswers)
        {
             Destroy(originalIte);
        }

        base.ExitGame();
    }

    /// <summary>
    /// Describes the move currently being played.
    /// </summary>
    public override string getPlayDescription()
    {
        return actualJugadaRespuestas[move].ToString();
    }

    /// <summary>
    /// Ignores clicks that hit nothing. A click on an object whose name starts with GEParachute is
    /// handed to its parent balloon's controller to pop that balloon.
    /// </summary>
    private void OnClick(Vector3 t, GameObject ge)
    {
        if (!ge)
            return;

        if (ge.name.StartsWith("GEParachute"))
        {
            ge.transform.parent.GetComponent<AnswerControllerLengua6b>().DestroyBallon(ge.gameObject);
        }
    }

}
