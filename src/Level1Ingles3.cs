/*
 * Runs a word-ordering level in which one food item is created for each answer word of a randomly
 * chosen move, and the items are thrown up from a left or right marker for the player to cut.
 * Start loads the moves for the current level, sets up the blackboard, saucepan columns, audio and
 * hearts, then calls LevelCustom to begin the first word. SetAnswer fills a queue that Update
 * drains through QueueAnswer, which launches at most one item per row at a time through a delayed
 * coroutine; AnimationFruitsFinish puts returning items back in the queue. Correct and Fail both
 * end in WaitforCorrect, which removes the played move and then either stops or starts the next
 * word.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class Level1Ingles3 : LevelController
{

    [Header("FOOD")]
    public List<GameObject> food;
    /// <summary>
    /// Moves still to be played; the entry at index move is removed in WaitforCorrect after each
    /// round, whether it was won or lost, so the list shrinks as the level advances.
    /// </summary>
    List<JugadaRespuestasGeneral> actualJugadaRespuestas = new List<JugadaRespuestasGeneral>();
    /// <summary>
    /// Filled once in Start from food, split by the small flag of AnswerControllerIngles3;
    /// SetAnswer draws prefabs from these two lists.
    /// </summary>
    List<GameObject> smallFood = new List<GameObject>();
    List<GameObject> bigFood = new List<GameObject>();


    [Header("AUDIOS")]
    public AudioManager AudioManager;
    public AudioClip hitSound;
    public AudioClip failSound;
    public AudioClip gameMusic;
    public AudioClip cogerIngredienteSound;
    public AudioClip fuegoOKSound;
    public AudioClip fuegoErrorSound;
    public AudioClip soltarEnCalderoSound;
    public AudioClip soltarIngrediente;
    public AudioClip corteSound;

    [Header("SAUCEPAN")]
    public GameObject geSaucepan;
    /// <summary>
    /// Created once in InitSaucepan on the first exercise and reused for every later word.
    /// </summary>
    GameObject Saucepan;
    GameObject ColumnBlack;
    GameObject ColumnWhite;
    public GameObject GEColumnBlack;
    public GameObject GEColumnWhite;
    /// <summary>
    /// Black particle column plays during Shake and stops in WaitforFail; the white column plays in
    /// Correct and stops in WaitforCorrect.
    /// </summary>
    ParticleSystem EmitColumBlack;
    public ParticleSystem EmitColumWhite;

    [Header("PROGRESSBAR")]
    public GameObject progressBarTimerGame;
    GameObject GEInstantiateProgressBarTimerGame;

    [Header("LIVES")]
    public GameObject GEHeartController;
    GameObject GEInstantiateHeartController;

    [Header("EFFECTS GAME")]
    public GameObject EfectoCorte;
    private GameObject EfectoCorteGO;
    public GameObject EfectoAcierto;
    public GameObject EfectoError;
    public GameObject EfectoAparicion;

    [Header("SPECIFIC GAME")]
    GameObject leftMarker;
    GameObject rightMarker;
    public GameObject blackboard;
    SaucepanControllerIngles3 SaucepanController;
    /// <summary>
    /// World X of the left screen edge, worked out in Start at the depth of fondo_level.
    /// </summary>
    public float XBordeIzq;
    Vector3 oldpositionBlackboard;
    /// <summary>
    /// Set true in Correct and reset to false in LevelCustom; while true, NextExerciseBonus5Level
    /// ignores timeouts.
    /// </summary>
    bool acierto = false;
    GameObject geBackGroundMenuPause;
    GameObject item;
    public UnityEngine.Sprite sprtBackGround;
    GameObject fondo;
    /// <summary>
    /// Offset from the main camera to fondo_level; its z is the depth passed to
    /// ViewportToWorldPoint so the converted points lie on the background plane.
    /// </summary>
    Vector3 distance;

    public float velocity = 1.0f;
    [Header("SPEED GAME")]
    public float minGravityFood;
    public float maxGravityFood;
    public float minSpeedFood;
    public float maxSpeedFood;

    /// <summary>
    /// Launch angle in degrees, drawn from 20 to 35 for each word; the left marker is turned by
    /// -randr and the right by +randr, so the two rows throw as mirror images.
    /// </summary>
    float randr;
    /// <summary>
    /// Time of the last launch in each row; QueueAnswer keeps launches in the same row at least
    /// timeMinToInstantiate seconds apart.
    /// </summary>
    float timeInstantiateRow1;
    float timeInstantiateRow2;
    bool instatiateObject = false;

    [Header("CONTROLLER INSTANTIATOR")]
    public float timeMinToInstantiate = 0.15f;
    /// <summary>
    /// Items waiting to be thrown; SetAnswer and AnimationFruitsFinish add to it, QueueAnswer
    /// removes launched items, and StopQueue destroys and clears whatever is left.
    /// </summary>
    private ArrayList myListQueueAnswers = new ArrayList();
    /// <summary>
    /// Every item created for the current word, kept so that they can be shrunk and destroyed when
    /// the word ends or the level exits.
    /// </summary>
    List<GameObject> instantiatedAnswers = new List<GameObject>();

    void OnEnable()
    {
        // Paired with the unsubscribe in OnDisable, so clicks reach this level only while it is
        // enabled.
        KeyListener.onLeftMovedWithGameObject += OnClick;
    }

    void OnDisable()
    {
        KeyListener.onLeftMovedWithGameObject -= OnClick;
    }

    //Funcion de colision con el raton. Darle el GO que hemos tocado.
    void OnClick(Vector3 t, GameObject ge)
    {
        //Solo si estamos en menu juego y en los niveles disponibles. Sino no hay que mirar si tenemos que coger comida.
        if (menuGames.actualScreen != MenuGamesControllerStates.StatusMenuGames.Game)
            return;

        //Click en un objeto con AnswerController

        //Si estamos cogiendo la comida
        if (!ge) return;
        // No cutting while the base class is waiting to finish; only items named by SetAnswer
        // ("food" plus an index) are cut, so other touched objects are ignored.
        if (!waitToFinish)
        {
            if (ge.name.StartsWith("food"))
            {
                ge.GetComponent<ItemControllerIngles3>().CortarObjeto();
            }
        }

    }

    //Funcion de inicio
    public override void Start()
    {

        // Base setup runs first; level, loadCustomQuestion, level5Bonus and menuGames are then
        // read by the code below.
        base.Start();
        startGame = true;
        // Se carga el nivel 1
        if (level == 1)
            actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[] { 1 }, loadCustomQuestion, false);

        // Levels 1 to 4 each ask only for their own move set; level 5 passes all four set numbers,
        // so its moves are mixed from every set.
        if (level == 2)
            actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[] { 2 }, loadCustomQuestion, false);

        if (level == 3)
            actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[] { 3 }, loadCustomQuestion, false);

        if (level == 4)
            actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[] { 4 }, loadCustomQuestion, false);

        // Se carga el nivel 5
        if (level == 5)
            actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[] { 1, 2, 3, 4 }, loadCustomQuestion, false);

        //Se mueve el menu de pausa detras de la camra para que no obstaculize el juego
        geBackGroundMenuPause = GameObject.Find("GEBackgroundMenuPause");
        // The pause background is hidden during play and reactivated in ExitGame.
        if (geBackGroundMenuPause != null)
        {
            geBackGroundMenuPause.SetActive(false);
        }

        //Se modifica la capa de fondo del juego
        GameObject reference = GameObject.Find("GEBackGroundLevel");
        reference.GetComponent<SpriteRenderer>().sprite = sprtBackGround;

        // command to show progess time bar
        GEInstantiateProgressBarTimerGame = (GameObject) Instantiate(progressBarTimerGame);
        // The progress bar keeps a reference to this level's GameObject.
        GEInstantiateProgressBarTimerGame.GetComponent<ProgressBarTimerGameController>().Level = gameObject;

        // set blackboard parameters black and location
        fondo = GameObject.Find("fondo_level");

        distance = fondo.transform.position - Camera.main.transform.position;

        // recolocacion de la pizarra
        blackboard = GameObject.Find("BlackBoard");
        // The old position is kept so ExitGame can restore it; the blackboard is then placed just
        // right of screen centre, 60% of the way up the view.
        oldpositionBlackboard = blackboard.transform.position;
        blackboard.transform.position = Camera.main.ViewportToWorldPoint(new Vector3(0.515f, 0.6f, distance.z));

        //Instanciar vidas utilizadas controlado un false es modo normal y true es modo bonus
        if (level5Bonus == false)
        {
            // Hearts exist only in normal mode; Fail removes a life only when level5Bonus is
            // false, which matches this.
            GEInstantiateHeartController = (GameObject)Instantiate(GEHeartController);
            GEInstantiateHeartController.transform.parent = gameObject.transform;
            GEInstantiateHeartController.GetComponent<HeartsController>().levelcontroller = this;

        }
        
        // Set coordeanes X border screen left
        XBordeIzq = Camera.main.ViewportToWorldPoint(new Vector3(0, 0, distance.z)).x; ;

        //Establece el texto negro de la Pizarra
        if (blackboard.transform.childCount > 0)
        {
            // A single space clears the blackboard text until LevelCustom writes the blanks.
            foreach (Transform child in blackboard.transform)
            {
                if (child.name.Equals("Text"))
                {
                    child.GetComponent<TextMesh>().text = " ";
                }
            }
        }

        // Both columns start stopped and are parented to the saucepan in InitSaucepan.
        ColumnBlack = Instantiate(GEColumnBlack);
        EmitColumBlack = ColumnBlack.GetComponent<ParticleSystem>();
        EmitColumBlack.Stop();

        ColumnWhite = Instantiate(GEColumnWhite);
        EmitColumWhite = ColumnWhite.GetComponent<ParticleSystem>();
        EmitColumWhite.Stop();

        // Se instancia el efecto corte

        if (EfectoCorteGO == null) EfectoCorteGO = (GameObject)Instantiate(EfectoCorte, transform.position, Quaternion.identity);

        // buscamos las posiciones de los markers del juego para la caida de comida
        leftMarker = GameObject.Find("LeftMarker");
        rightMarker = GameObject.Find("RightMarker");

        //AudioManager

        AudioManager = GameObject.Find("_AudioManager").GetComponent<AudioManager>();

        // Effects are registered by name; the names passed to PlayFX in Correct and Fail must
        // match these strings.
        AudioManager.AddFX("Fail", failSound, 1.0f);
        AudioManager.AddFX("Hit", hitSound, 1.0f);
        AudioManager.AddFX("CogerIngrediente", cogerIngredienteSound, 1.0f);
        AudioManager.AddFX("FuegoOK", fuegoOKSound, 1.0f);
        AudioManager.AddFX("FuegoError", fuegoErrorSound, 1.0f);
        AudioManager.AddFX("SoltarEnCaldero", soltarEnCalderoSound, 1.0f);

        AudioManager.AddFX("SoltarIngrediente", soltarIngrediente, 1.0f);
        AudioManager.AddFX("Corte", corteSound, 1.0f);

        AudioManager.AddMusica(gameMusic);
        AudioManager.PlayMusica();


        // Every prefab in food needs an AnswerControllerIngles3, because its small flag decides
        // which list it joins.
        foreach (GameObject go in food)
        {

            if (go.GetComponent<AnswerControllerIngles3>().small)
            {
                smallFood.Add(go);
            }
            else
            {
                bigFood.Add(go);
            }

        }

        // The first word is set up before the key listener starts, so input arrives only after
        // items and the saucepan exist.
        LevelCustom(true);
        KeyListener.StartKeyListener();

    }

    public override void Update()
    {
        // While waitToFinish is set, neither base.Update nor the throw queue advances.
        if (!waitToFinish)
        {

            base.Update();

            // Skips taking the lock when nothing is waiting to be thrown.
            if (myListQueueAnswers.Count == 0) return;

            lock (myListQueueAnswers.SyncRoot)
            {
                QueueAnswer();
            }
        }
    }

    /// <summary>
	/// Realiza los pasos dependiente del nivel actual.
	/// En este caso, setea la respuesta del nivel actual
	/// </summary>
	/// <param name="nextword">If set to <c>true</c> nextword.</param>
	private void LevelCustom(bool nextword)
    {
        // Does nothing when nextword is false; every call in this class passes true.
        if (nextword)
        {
            // Se realiza mientras sea true el nextword. El próximo nivel no puede comenzar hasta que el anterior termine
            acierto = false;
            //Si estamos con las respuetas instanciadas por alguna razon tenemos que borrarlas y crear nuevas respuestas.
            StopQueue();

            // Leftover items shrink over 0.3 s and are destroyed at 0.35 s, after the tween has
            // finished.
            foreach (GameObject answer in instantiatedAnswers)
            {
                LeanTween.scale(answer, Vector3.zero, 0.3f);
                Destroy(answer, 0.35f);
            }
            nextword = false;

            // Se asignan los ingredientes
            move = Random.Range(0, actualJugadaRespuestas.Count);

            // Se pone la pregunta en el panel de ayuda
            menuGames.menuGamesPanelGame.SetTextQuestion("<color=lime>" + QuestionsName() + "</color>\n" + actualJugadaRespuestas[move].pregunta);

            // Se cambia el texto de la pizarra
            string positionLines = "<color=lime>";
            // One blank per answer word, so a three-word answer shows "  __  __  __" in lime.
            for (int i = 0; i < actualJugadaRespuestas[move].respuestas.Count; i++)
            {
                positionLines += "  __";
            }
            positionLines += "</color>";
            if (blackboard.transform.childCount > 0)
            {
                foreach (Transform child in blackboard.transform)
                {
                    if (child.name.Equals("Text"))
                    {
                        child.GetComponent<TextMesh>().text = positionLines;
                        // Resizes the text to fit the child's BoxCollider2D, with 2.0 passed as
                        // the last argument.
                        UtilsCustom.getInstance().WrapTextToCollider(child.GetComponent<TextMesh>(), child.GetComponent<BoxCollider2D>(), 2.0f);
                    }
                }
            }


            // The first exercise creates the saucepan; later ones reconfigure the same instance
            // with the new move.
            if (exerciseNow == 0)
            {
                InitSaucepan();
            }
            else
            {
                UpdateSaucepan();
            }

            // Reset runs after jugada and correctMove have been assigned in InitSaucepan or
            // UpdateSaucepan.
            SaucepanController.Reset();
            SetAnswer(actualJugadaRespuestas[move]);

            // In bonus mode the timer is resumed for every new word.
            if (level5Bonus) ContinueGameTime();
        }
    }

    private void UpdateSaucepan()
    {
        // Only the child named FrontSaucepan is configured; if none is found, SaucepanController
        // keeps its earlier value.
        if (Saucepan.transform.childCount > 0)
        {
            foreach (Transform child in Saucepan.transform)
            {
                if (child.name.Equals("FrontSaucepan"))
                {
                    child.GetComponent<SaucepanControllerIngles3>().lvl1 = this;
                    child.GetComponent<SaucepanControllerIngles3>().correctMove = 0;
                    child.GetComponent<SaucepanControllerIngles3>().jugada = actualJugadaRespuestas[move];
                    SaucepanController = child.GetComponent<SaucepanControllerIngles3>();
                }
            }
        }
    }

    private void InitSaucepan()
    {
        Saucepan = (GameObject)Instantiate(geSaucepan);
        if (Saucepan.transform.childCount > 0)
        {
            foreach (Transform child in Saucepan.transform)
            {
                if (child.name.Equals("FrontSaucepan"))
                {
                    child.GetComponent<SaucepanControllerIngles3>().lvl1 = this;
                    child.GetComponent<SaucepanControllerIngles3>().correctMove = 0;
                    child.GetComponent<SaucepanControllerIngles3>().jugada = actualJugadaRespuestas[move];
                    SaucepanController = child.GetComponent<SaucepanControllerIngles3>();
                }
            }
        }

        //Situamos el caldero
        GameObject position = GameObject.Find("GESaucepanPosition");
        // The saucepan is placed at the scene object GESaucepanPosition.
        Saucepan.transform.position = position.transform.position;

        // Both particle columns become children at the same local offset, so they follow the
        // saucepan while Shake rotates it.
        ColumnBlack.transform.parent = Saucepan.transform;
        ColumnBlack.transform.localPosition = new Vector3(-0.6f, -0.8f, 0);
        ColumnWhite.transform.parent = Saucepan.transform;
        ColumnWhite.transform.localPosition = new Vector3(-0.6f, -0.8f, 0);
    }

    /// <summary>
    /// Establece las respuestas dadas por parámetros
    /// </summary>
    /// <param name="ListRespuestasAux">Lista de respuestas de donde se cogen las que hay que escoger</param>
    private void SetAnswer(JugadaRespuestasGeneral ListRespuestasAux)
    {
        // The previous items were already scheduled for destruction in LevelCustom, so only the
        // references are dropped here.
        instantiatedAnswers.Clear();
        // Float Random.Range includes both ends, giving a throw angle from 20 to 35 degrees.
        randr = Random.Range(20f, 35f);

        List<Answer> respuestasSalida = new List<Answer>();

        //Añadimos las respuestas como objetos
        for (int i = 0; i < ListRespuestasAux.respuestas.Count; i++)
        {
            Answer answer = new Answer();
            answer.setAnswer(string.Empty + ListRespuestasAux.respuestas[i].ToString());
            // The index records the word's position in the move before shuffling, and it travels
            // with the word to the item's answerindex.
            answer.setAnswerIndex(i);
            respuestasSalida.Add(answer);
        }

        //Añadimos la lista de respuestas separadas
        List<GameObject> smallFood = new List<GameObject>();
        List<GameObject> bigFood = new List<GameObject>();

        smallFood.AddRange(this.smallFood); //Añadimos la comida pequeña
        bigFood.AddRange(this.bigFood); //Añadimos la comida grande

        //Desordenamos las respuestas dadas por parámetros del nivel.
        respuestasSalida = UtilsCustom.getInstance().RandomOrderAnswerList(respuestasSalida);
        for (int i = 0; i < respuestasSalida.Count; i++)
        {
            //Selecciona GO dependiendo de su tamaño de palabra.

            if (respuestasSalida[i].getAnswer().Length < 6)
            {
                if ((int)UtilsCustom.getInstance().ChooseRandomlyBetweenTwoObjects(0, 1) == 0)
                {
                    item = Instantiate(smallFood[Random.Range(0, smallFood.Count)]);
                }
                else
                {
                    item = Instantiate(bigFood[Random.Range(0, bigFood.Count)]);
                }

            }
            else
            {
                item = Instantiate(bigFood[Random.Range(0, bigFood.Count)]);
            }

            //Posición, en un principio, fuera de los bordes de la pantalla. Con utils conseguimos eso.
            //En realidad es desde arriba.
            item.name = "food" + i;
            // Viewport (1.1, -0.3) is past the right edge and below the bottom, so the item stays
            // out of view until AnimationFruits moves it to a marker.
            item.transform.position = UtilsCustom.getInstance().ScreenPositionVP(1.1f, -0.3f, "fondo_level");

            item.GetComponent<AnswerControllerIngles3>().answerindex = respuestasSalida[i].getAnswerIndex();
            item.GetComponent<AnswerControllerIngles3>().word = respuestasSalida[i].getAnswer();
            item.GetComponent<Reubicador>().ForceThisSortingOrder = true;
            // Sorting orders are spaced by 3, so items 0, 1 and 2 get 0, 3 and 6 and later items
            // draw above earlier ones.
            item.GetComponent<Reubicador>().SortingOrder = i * 3;
            item.GetComponentInChildren<TextMesh>().text = respuestasSalida[i].getAnswer();
            UtilsCustom.getInstance().WrapTextToCollider(item.GetComponentInChildren<TextMesh>(), item.GetComponentInChildren<BoxCollider2D>(), 0.2f);
            item.GetComponent<ItemControllerIngles3>().lvl1 = this;
            // Integer Random.Range excludes its maximum, so the row is 1 (left marker) or 2 (right
            // marker).
            item.GetComponent<ItemControllerIngles3>().rowShow = Random.Range(1, 3);
            instantiatedAnswers.Add(item);

            //Version 2 TraficoController
            myListQueueAnswers.Add(instantiatedAnswers[i]);

        }

        //Version 2 TraficoController
        timeInstantiateRow1 = Time.time;
        // Both row timers start now, so the first throw in each row waits at least
        // timeMinToInstantiate.
        timeInstantiateRow2 = Time.time;
    }

    /// <summary>
    /// Launches the queued items, one per row once the minimum time between throws has passed.
    /// </summary>
    void QueueAnswer()
    {
        // The flag is cleared before each item so one item's launch does not carry over to the
        // next.
        instatiateObject = false;
        if (myListQueueAnswers.Count != 0)
        {
            // A launch sets its row timer to Time.time, which blocks any further launch in that
            // row during the same frame; after RemoveAt the next item moves into index i and is
            // checked on a later frame.
            for (int i = 0; i < myListQueueAnswers.Count; i++)
            {
                GameObject item = (GameObject)myListQueueAnswers[i];

                if (item.GetComponent<ItemControllerIngles3>().rowShow == 1 && Time.time - timeInstantiateRow1 > timeMinToInstantiate)
                {
                    timeInstantiateRow1 = Time.time;
                    instatiateObject = true;
                }
                if (item.GetComponent<ItemControllerIngles3>().rowShow == 2 && Time.time - timeInstantiateRow2 > timeMinToInstantiate)
                {
                    timeInstantiateRow2 = Time.time;
                    instatiateObject = true;
                }

                if (instatiateObject)
                {
                    // A random 0 to 0.7 s delay staggers the throws; the coroutine is started by
                    // name so StopQueue can stop it by name.
                    object[] parms = new object[2] { item, Random.Range(0f, 0.7f) };
                    StartCoroutine("WaitForStartThrowFruit", parms);
                    // Removed at once so the same item is not launched again on the next frame.
                    myListQueueAnswers.RemoveAt(i);
                }
                instatiateObject = false;
            }
        }
    }

    IEnumerator WaitForStartThrowFruit(object[] parms)
    {

        GameObject item = (GameObject)parms[0];

        // The second element holds the delay chosen in QueueAnswer.
        float sec = (float)parms[1];
        yield return new WaitForSeconds(sec);
        AnimationFruits(item);

    }

    void AnimationFruits(GameObject item)
    {

        if (item != null)
        {
            // Row 1 throws from the left marker turned clockwise by randr; for randr 30, the
            // item's up direction tilts 30 degrees to the right, aiming it across the screen.
            // Every other row throws from the right marker, mirrored.
            if (item.GetComponent<ItemControllerIngles3>() != null && item.GetComponent<ItemControllerIngles3>().rowShow == 1)
            {
                leftMarker.transform.rotation = Quaternion.Euler(new Vector3(0, 0, -randr));

                item.transform.position = leftMarker.transform.position;
                item.transform.rotation = leftMarker.transform.rotation;
            }
            else
            {
                rightMarker.transform.rotation = Quaternion.Euler(new Vector3(0, 0, randr));

                item.transform.position = rightMarker.transform.position;
                item.transform.rotation = rightMarker.transform.rotation;
            }
        }

        // Mathf.Lerp clamps its t to 0..1; with min 5, max 10 and difficulty 0.5 the launch speed
        // is 7.5.
        float speed = Mathf.Lerp(minSpeedFood, maxSpeedFood, getActualDifficulty());

        // The item becomes physics driven only from this point on.
        item.GetComponent<Rigidbody2D>().isKinematic = false;

        item.GetComponent<Rigidbody2D>().gravityScale =  Mathf.Lerp(minGravityFood, maxGravityFood, getActualDifficulty());
        // Clears any earlier motion so the impulse alone sets the throw.
        item.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
        // localRotation times up gives the marker's tilted up direction, scaled by speed into a
        // single impulse.
        item.GetComponent<Rigidbody2D>().AddForce(item.transform.localRotation * Vector2.up * speed, ForceMode2D.Impulse);


        item.GetComponent<ItemControllerIngles3>().startAnimation = true;

    }

    public void AnimationFruitsFinish(GameObject geFruit)
    {
        // A returned item gets a new random row and joins the queue, so it is thrown again from
        // either side.
        geFruit.GetComponent<ItemControllerIngles3>().rowShow = Random.Range(1, 3);
        myListQueueAnswers.Add(geFruit);
    }

    void StopQueue()
    {
        // Stops pending delayed throws, then destroys items still waiting; items already in flight
        // are not in the queue and are handled through instantiatedAnswers.
        StopCoroutine("WaitForStartThrowFruit");
        foreach (GameObject geFruit in myListQueueAnswers)
        {
            Instantiator.getInstance().DestroyGameObject(geFruit, 0f);
        }
        myListQueueAnswers.Clear();
    }


    /// <summary>
    /// Nombre del tipo de pregunta segun su tipo
    /// </summary>
    /// <returns>The questions name.</returns>
    string QuestionsName()
    {
        // Type 0, 1 and 2 map to localized labels; any other type returns an empty string, so the
        // help panel shows only the question.
        switch (actualJugadaRespuestas[move].tipo)
        {
            case 0:
                return LTController.getInstance().getText("ingles3a_question_type1");
            case 1:
                return LTController.getInstance().getText("ingles3a_question_type2");
            case 2:
                return LTController.getInstance().getText("ingles3a_question_type3");
        }
        return string.Empty;
    }

    /// <summary>
    /// Coge la respuesta corrrecta:
    /// Elimina la comida sobrante que queda en el escenario y actualiza la posición.
    /// </summary>
    public void Correct()
    {
        // Acierto. Se perdona la posición, si más ingredientes funcionaran en el escenario.
        RightPosition(null);
        NextExercise(true);
        PauseGameTime(false);
       

        // Efectos de audio: acierto
        AudioManager.PlayFX("Hit");
        AudioManager.PlayFX("CogerIngrediente");

        // The white column plays until WaitforCorrect stops it.
        EmitColumWhite.Play();
        acierto = true;

        //Audio de correcto
        Camera.main.GetComponent<AudiosInglesController>().startAudioPregunta(actualJugadaRespuestas[move].preguntaaudio);
        // The wait is the question audio's length plus 0.5 s, so a 2 s clip gives 2.5 s before the
        // board moves on.
        float lenghtOfAudio = Camera.main.GetComponent<AudiosInglesController>().LenghtAudioPregunta(actualJugadaRespuestas[move].preguntaaudio);

        StartCoroutine(WaitforCorrect(lenghtOfAudio + 0.5f));
    }

    IEnumerator WaitforCorrect(float sec)
    {


        yield return new WaitForSeconds(sec);


        // Runs once the wait is over; Correct and the failure path through WaitforFail both end
        // here.
        Camera.main.GetComponent<AudiosInglesController>().DeleteAudioToSpeak();
        ContinueGameTime();

        // Dropping the played move keeps it from being chosen again by LevelCustom.
        actualJugadaRespuestas.RemoveAt(move);

        if (blackboard.transform.childCount > 0)
        {
            foreach (Transform child in blackboard.transform)
            {
                if (child.name.Equals("Text"))
                {
                    child.GetComponent<TextMesh>().text = " ";
                }
            }
        }

        EmitColumWhite.Stop();
        // A short extra delay of 0.1 s before deciding whether to end or continue.
        StartCoroutine(WaitForStartContinueExercise(0.1f));
    }

    IEnumerator WaitForStartContinueExercise(float sec)
    {


        yield return new WaitForSeconds(sec);

        // check if lvl is finish or continue the game asking actual exercise and ex pretended
        if (!level5Bonus && exerciseNow == exercise)
        {

            startGame = true;
        }
        else
        {

            LevelCustom(true);
        }

    }

    public void Fail()
    {

        // Mensaje de error
        FailExercise(null);
        NextExercise(false);
        PauseGameTime(false);

        // sonidos
        AudioManager.PlayFX("Fail");
        AudioManager.PlayFX("FuegoError");

        //Comprobar si es nivel bonus para saber si habria que quitar una vida o no.
        if (level5Bonus == false)
        {
            // A life is lost only in normal mode, where the heart controller was created in Start.
            GEInstantiateHeartController.GetComponent<HeartsController>().RemoveLiveIngles2();
        }

        StopCoroutine("SetFruits");
        // Stops waiting throws and then shrinks every remaining item over 0.5 s before destroying
        // it.
        StopQueue();
        //Quitamos los fruits que nos faltan por coger
        foreach (GameObject answer in instantiatedAnswers)
        {
            if (answer != null)
            {
                LeanTween.scale(answer, Vector3.zero, 0.5f).setEase(LeanTweenType.easeInBack);
                Destroy(answer, 0.5f);
            }
        }

        //Temblor del caldero
        Shake();

        // The 2.5 s wait covers the 0.7 s shake before the shared cleanup in WaitforCorrect.
        StartCoroutine(WaitforFail(2.5f));
    }

    void Shake()
    {
        // Alternating tweens between 8.58 and 354.46 degrees (about -5.5), each 0.1 s and delayed
        // in 0.1 s steps, swing the saucepan six times and return it to 0 after 0.7 s.
        EmitColumBlack.Play();
        LeanTween.rotate(Saucepan.gameObject, new Vector3(0, 0, 8.58f), 0.1f);
        LeanTween.rotate(Saucepan.gameObject, new Vector3(0, 0, 354.46f), 0.1f).setDelay(0.1f);
        LeanTween.rotate(Saucepan.gameObject, new Vector3(0, 0, 8.58f), 0.1f).setDelay(0.2f);
        LeanTween.rotate(Saucepan.gameObject, new Vector3(0, 0, 354.46f), 0.1f).setDelay(0.3f);
        LeanTween.rotate(Saucepan.gameObject, new Vector3(0, 0, 8.58f), 0.1f).setDelay(0.4f);
        LeanTween.rotate(Saucepan.gameObject, new Vector3(0, 0, 354.46f), 0.1f).setDelay(0.5f);
        LeanTween.rotate(Saucepan.gameObject, new Vector3(0, 0, 0), 0.1f).setDelay(0.6f);
    }

    IEnumerator WaitforFail(float sec)
    {

        //El retraso es por la animacion

        yield return new WaitForSeconds(sec);
        // Clears the failed flag on each saucepan child whose name starts with Front, so the next
        // word starts from a clean state.
        if (Saucepan.transform.childCount > 0)
        {
            foreach (Transform child in Saucepan.transform)
            {
                if (child.name.StartsWith("Front"))
                {
                    child.GetComponent<SaucepanControllerIngles3>().failed = false;
                }

            }
        }

        EmitColumBlack.Stop();
        // Hands over to WaitforCorrect so a failed round uses the same cleanup as a correct one,
        // including removing the move.
        StartCoroutine(WaitforCorrect(0.2f));
    }

    public override void ExitGame()
    {
        //Tenemos que borrar todo

        Destroy(EfectoCorteGO);

        // Everything this level created or moved is destroyed or restored before base.ExitGame
        // runs last.
        AudioManager.Destroy();

        if (EmitColumBlack.isPlaying) EmitColumBlack.Stop();
        if (EmitColumWhite.isPlaying) EmitColumWhite.Stop();

        Destroy(Saucepan);

		// recolocamos el fondo del menu
		if (geBackGroundMenuPause!=null)
			geBackGroundMenuPause.SetActive (true);

        //Destrullendo sopa
        foreach (GameObject answer in instantiatedAnswers)
        {
            Destroy(answer);
        }

        //Dejamos los objetos como estaban previo a iniciar el nivel.
        blackboard.transform.position = oldpositionBlackboard;
        if (blackboard.transform.childCount > 0)
        {
            foreach (Transform child in blackboard.transform)
            {
                if (child.name.Equals("Text"))
                {
                    child.GetComponent<TextMesh>().text = " ";
                }
                if (child.name.Equals("PrincipalText"))
                {
                    child.GetComponent<TextMesh>().text = " ";
                }
            }
        }
        Destroy(GEInstantiateProgressBarTimerGame);
        Destroy(GEInstantiateHeartController);

        base.ExitGame();

    }

    public void CheckIfCorrect(GameObject ObjetoCortado)
    {

        // Passes the cut item to the saucepan controller set up in InitSaucepan or UpdateSaucepan.
        SaucepanController.CortadaFruta(ObjetoCortado);
    }

    public override void NextExerciseBonus5Level(bool timeout, bool excersiceRight)
    {
        // Once a word has been answered correctly, a timeout for it is ignored.
        if (!acierto)
        {
            

            base.NextExerciseBonus5Level(timeout, excersiceRight);
            // A timeout acts like Fail without losing a life: shake, vibrate, clear the throw
            // queue and items, then the shared cleanup after 0.5 s.
            if (timeout)
            {
                PauseGameTime(false);
                NextExercise(false);
                Shake();
                Vibrate();

                StopCoroutine("SetFruits");
                StopQueue();
                foreach (GameObject answer in instantiatedAnswers)
                {
                    if (answer != null)
                    {
                        LeanTween.scale(answer, Vector3.zero, 0.5f).setEase(LeanTweenType.easeInElastic);
                        Destroy(answer, 1.0f);
                    }
                }


                StartCoroutine(WaitforFail(0.5f));
            }

            // The progress timer is reset and paused whether or not the call was a timeout.
            GEInstantiateProgressBarTimerGame.GetComponent<ProgressBarTimerGameController>().ResetProgressTime();
            PauseGameTime(false);
        }
    }
}
