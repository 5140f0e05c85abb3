/*
 * Runs an English ordinal-number game. Bolins spawn into a numbered row; the player taps the bolin
 * at the asked position, then taps the burrow holding the right answer to a question. Start
 * fetches the singletons, loads the level's plays, builds the timer bar and, outside level 5, the
 * hearts, then calls InitGame, which starts spawning. The first ordinal question comes 21 ×
 * travelTime later. OnClick handles both taps: a correct bolin fills slot 0 of bolinsList and
 * picks a new play, UnlockTouch opens the burrows 2.7 s later, and a burrow tap goes to
 * OnClickButton. The move index into actualJugadaRespuestas is shared by every question, answer
 * and audio step.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class LevelControllerIngles4c : LevelController
{
    // Lista de jugadas
    [Header("JUGADAS")]
    private List<JugadaRespuestasGeneral> actualJugadaRespuestas = new List<JugadaRespuestasGeneral>();
    [Header("PROGRESSBAR")]
    public GameObject progressBarTimerGame = null;
    private GameObject GEInstantiateProgressBarTimerGame = null;
    [Header("AUDIOS")]
    public AudioManager AudioManager;
    public AudioClip hitSound;
    public AudioClip failSound;
    public AudioClip gameMusic;
    public AudioClip openAndCloseBurrowSound;
    public AudioClip failBolinSound;
    public AudioClip landBolinSound;
    public AudioClip createBolinSound;
    public AudioClip jumpBolinSound;
    [Header("EFFECTS GAME")]
    public GameObject GEEffectRightAnswer;
    public GameObject GEEffectFailAnswer;
    [Header("LIVES")]
    public GameObject GEHeartController = null;
    private GameObject GEInstantiateHeartController = null;
    [Header("SPECIFIC GAME")]
    public GameObject GELevel = null;
    private GameObject GEInstantiateLevel = null;
    public GameObject bolinTemplate;
    // Diccionario con las preguntas internas
    private Dictionary<int, string> innerQuestions;
    // Controlador de los audios en Inglés
    private AudiosInglesResourcesController englishController;
    // A utilizar en caso que se desee bloquear el botond desde la respuesta externa
    public bool blockButton = false;
    private Instantiator instantiator;
    private UtilsCustom utils;
    private string question;
    // Lista con las respuestas -> Trigo
    private List<Answer> listRespuestas;

    /// <summary>
    /// Slot 0 holds the bolin picked for the burrow step, or null. The other slots hold the row, so
    /// before any removal bolinsList[k] is the bolin sent to position k.
    /// </summary>
    private List<GameObject> bolinsList;
    public GameObject geBolinPositions;
    /// <summary>
    /// Child markers of geBolinPositions. Index 21 is the spawn point, so there must be at least 22
    /// markers.
    /// </summary>
    private List<GameObject> positionList;
    private Vector3 positionStart;
    /// <summary>
    /// Next row position handed to a spawned bolin; it starts at 1 because slot 0 is reserved.
    /// </summary>
    private int finalPositionIndex = 1;
    private float travelTime = 0.5f;
    private int numBolins;
    /// <summary>
    /// 5, 10 or 15 for levels 1 to 3 and 20 above, matching the 20 ordinal words.
    /// </summary>
    private int numLimitBolins;
    private List<GameObject> bolinsToMoveList;
    private int pos;
    /// <summary>
    /// Set by any accepted tap and cleared by UnlockTouch 2.7 s later, so taps in between are
    /// ignored.
    /// </summary>
    private bool blockTouch;
    /// <summary>
    /// True from a correct bolin tap until a burrow is tapped. Bolin taps count only while it is
    /// false, and burrow taps only while it is true.
    /// </summary>
    private bool selectBolin;
    private bool flagOpenBurrows;
    /// <summary>
    /// Set when a wrong burrow has already removed the current play, so the next correct bolin tap
    /// skips its own RemoveAt.
    /// </summary>
    private bool currentPlayRemoved;
    private string ordinalNumberQuestionText = "Choose the right bolin: ";
    private ArrayList ordinalNumberList = new ArrayList() { "First", "Second", "Third", "Fourth", "Fifth", "Sixth", "Seventh", "Eighth", "Ninth", "tenth", "Eleventh", "Twelfth", "Thirteenth", "Fourteenth", "Fifteenth", "Sixteenth", "Seventeenth", "Eighteenth", "Nineteenth", "Twentieth" };
    private int answerOrdinalNumber;
    public GameObject geInstantiatorBurrows;
    private GameObject selectGeBurrow;
    private GameObject geInstantiatedBurrows;
    private GameObject backGroundComplete;
    public GameObject geInitBurrow;
    #region UNITY

    /// <summary>
    /// Subscribing here and unsubscribing in OnDisable routes taps to OnClick only while this
    /// component is enabled.
    /// </summary>
    void OnEnable()
    {
        KeyListener.onLeftPressedWithGameObject += OnClick;
    }

    void OnDisable()
    {
        KeyListener.onLeftPressedWithGameObject -= OnClick;
    }

    /// <summary>
    /// Relies on utils, instantiator and GEInstantiateLevel, which Start sets before calling it.
    /// </summary>
    public void InitGame() {
        // Initializing background
        backGroundComplete = utils.GetBackgroundGame("fondo_level");
        blockTouch = false;

        // Must run before CreateBolins, since CreateBolin stops on reaching numLimitBolins.
        InitNumMaxBolins();

        // Gets the burrow position
        positionList = utils.GetGameObjectChilds(geBolinPositions);
        positionStart = positionList[21].transform.position;
        GameObject GEInitBurrow = instantiator.InstantiateObjectAsChildrenAtPosition(geInitBurrow, GEInstantiateLevel, positionStart);
        GEInitBurrow.transform.position = new Vector3(GEInitBurrow.transform.position.x, GEInitBurrow.transform.position.y + 0.3f, GEInitBurrow.transform.position.z);
        // Initializing list of bolins
        bolinsList = new List<GameObject>();
        // Null placeholder for slot 0, so the first bolin lands at index 1, the same as its row
        // position.
        bolinsList.Add(null);

        geInstantiatedBurrows = instantiator.InstantiateObjectAsChildren(geInstantiatorBurrows, GEInstantiateLevel);
        backGroundComplete.GetComponent<BackgroundEffectControllerIngles4c>().Init(geInstantiatedBurrows, GEInitBurrow);

        CreateBolins();
    }

    private void InitNumMaxBolins() {
        if (level < 4)
            numLimitBolins = level * 5;
        else
            numLimitBolins = 20;
        
    }

    /// <summary>
    /// Returns null outside 1 to numLimitBolins. Otherwise it returns the prompt, a line break and
    /// ordinalNumberList[ordinalNumber - 1] passed through ChangeTextPartialColor.
    /// </summary>
    private string OrdinalNumberQuestion(int ordinalNumber) {
        if (ordinalNumber > 0 && ordinalNumber <= numLimitBolins) {
            
            string ordinalNumberInColor = utils.ChangeTextPartialColor(
                (string)ordinalNumberList[ordinalNumber - 1],
                "#09FF00",
                0,
                -1
            );
            return ordinalNumberQuestionText + "\n" + ordinalNumberInColor;
        }
        return null;
    }

    private void CreateBolins(){
        // Unity calls CreateBolin by name after travelTime and then every travelTime, until
        // CreateBolin cancels it.
        InvokeRepeating("CreateBolin", travelTime, travelTime);
    }

    /// <summary>
    /// Sends a new bolin from the spawn point to position finalPositionIndex, then advances the
    /// index for the next one. Example at level 1: spawns at 0.5 s through 2.5 s take positions 1
    /// to 5, and the fifth stops the repeat because numBolins reaches 5.
    /// </summary>
    private void CreateBolin() {
        this.AudioManager.PlayFX("CreateBolin");
        GameObject bolin = instantiator.InstantiateObjectAsChildrenAtPosition(bolinTemplate, GEInstantiateLevel, positionStart);
        BolinControllerIngles4c bolinController = bolin.GetComponent<BolinControllerIngles4c>();
        bolinController.SetAction("MOVE", positionList, finalPositionIndex++, travelTime, level);
        AddBolinList(bolinController.gameObject);
        
        if (numBolins == numLimitBolins) {
            CancelInvoke("CreateBolin");
        }
    }

    private void AddBolinList(GameObject bolin) {
        bolinsList.Add(bolin.gameObject);
        numBolins++;
    }

    /// <summary>
    /// In the level 5 bonus the exercise gets a 10 s minimum and the timer bar restarts.
    /// Random.Range with ints excludes its upper bound, so the target is 1 to numLimitBolins; at
    /// level 2 that is 1 to 10.
    /// </summary>
    private void SetPreviewQuestion() {
        if (level5Bonus){
            SetMinTimeExcersice(10f);
            GEInstantiateProgressBarTimerGame.GetComponent<ProgressBarTimerGameController>().ResetProgressTime();
        }
        answerOrdinalNumber = UnityEngine.Random.Range(1, numLimitBolins + 1);
        menuGames.menuGamesPanelGame.SetTextQuestion(OrdinalNumberQuestion(answerOrdinalNumber));
        selectBolin = false;
        ContinueGameTime();
    }

    /// <summary>
    /// A bolin tap while none is selected checks the bolin's finalPosition against the target. A
    /// burrow tap while one is selected is judged in OnClickButton. Any tap on a non-null object,
    /// even one that is neither, locks touch for 2.7 s.
    /// </summary>
    private void OnClick(Vector3 mousePosition, GameObject geTouched) {
        // Where i set which game objects i want to respond the touch
        if (geTouched != null && !blockTouch) {
            if (geTouched.GetComponent<BolinControllerIngles4c>() && !selectBolin) {
                BolinControllerIngles4c bolinController = geTouched.GetComponent<BolinControllerIngles4c>();
                if (answerOrdinalNumber == bolinController.finalPosition) {
                    Instantiate(GEEffectRightAnswer, bolinController.transform.position, Quaternion.identity);
                    this.AudioManager.PlayFX("Hit");
                    // The chosen bolin moves to slot 0 and its row slot is emptied;
                    // ReorganizaBolins later compacts the gap.
                    bolinsList[0] = geTouched;
                    bolinsList[bolinController.finalPosition] = null;
                    bolinController.SelectBolin();
                    // One fewer bolin in the row: ReorganizaBolins has set finalPositionIndex to the
                    // list's count (the catapult's slot 0 included), which is the freed last
                    // position, so the next appended bolin takes it.
                    selectBolin = true;

                    //Eliminar Juego seleccionado de la lista de juegos
                    if (!currentPlayRemoved)
                        actualJugadaRespuestas.RemoveAt(move);
                    currentPlayRemoved = false;
                    //Si la lista de juegos esta vacía, cargar nuevos juegos.
                    if (actualJugadaRespuestas.Count == 0)
                    {
                        LoadQuestions();
                    }
                    //generar nuevo random
                    move = UnityEngine.Random.Range(0, actualJugadaRespuestas.Count);
                    // Loading all the answers in a list
                    SetAnswers(actualJugadaRespuestas[move]);

                    // If the question contains the first answer, question, that answer, "_",
                    // "lime" and 1 are passed to ReplaceString. The result waits for UnlockTouch.
                    question = actualJugadaRespuestas[move].pregunta;
                    if (question.Contains(actualJugadaRespuestas[move].respuestas[0].ToString())){
                        question = utils.ReplaceString(question, actualJugadaRespuestas[move].respuestas[0].ToString(), "_", "lime", 1);
                    }
                    Debug.Log(question);
                    
                    // Only when the lock ends does UnlockTouch see this flag, show the question
                    // and fill the burrows.
                    flagOpenBurrows = true;
                } else {
                    bolinsList[0] = null;
                    bolinController.SadAnimation();
                    FailExercise(bolinController.gameObject);
                    this.AudioManager.PlayFX("FailBolin");
                    this.AudioManager.PlayFX("Fail");
                }
            }

            if (geTouched.GetComponent<BurrowControllerIngles4c>() && selectBolin) {
                // The bolin chosen in the earlier tap. The burrow's tween is stopped before the
                // answer is judged.
                GameObject geBolin = bolinsList[0];  
                selectGeBurrow = geTouched;
                selectGeBurrow.GetComponent<BurrowControllerIngles4c>().LeanTweenCancel();
                selectBolin = false;
                OnClickButton(geBolin, geTouched.GetComponent<BurrowControllerIngles4c>().GetAnswerIndex());
            }
            blockTouch = true;
            this.Invoke("UnlockTouch", 2.7f);
        }
    }

    /// <summary>
    /// After a correct bolin tap, shows the play's question prefixed by the inner question for its
    /// tipo, which is empty unless tipo is 0, and fills the burrows.
    /// </summary>
    private void UnlockTouch() {
        blockTouch = false;
        if (flagOpenBurrows) {
            flagOpenBurrows = false;
            SetQuestion(GetInnerQuestion(actualJugadaRespuestas[move].tipo) + question);
            SetAnswerInBurrows();
        }
    }

    /// <summary>
    /// Compacts bolinsList and queues the bolins behind the freed position to step forward; slot 0
    /// must hold a bolin, since its finalPosition is read first. Example: with five in the row and
    /// position 3 picked, [b3, b1, b2, null, b4, b5] becomes [b3, b1, b2, b4, b5], b4 and b5 are
    /// queued, and finalPositionIndex becomes 5. If that position is 0 or less, nothing is queued
    /// and each finalPosition is reset to the bolin's old list index, nulls counted.
    /// </summary>
    public void ReorganizaBolins() {
        bolinsToMoveList = new List<GameObject>();
        pos = 0;
        List<GameObject> tempList = new List<GameObject>();
        GameObject bolin;
        // Get the position where the catapult goes
        int indexPosition = bolinsList[0].GetComponent<BolinControllerIngles4c>().finalPosition;
        // Ordering the list 
        for (int i = 0; i < bolinsList.Count; i++){
            bolin = bolinsList[i];
            if (bolin != null) {
                BolinControllerIngles4c bolinController = bolin.GetComponent<BolinControllerIngles4c>();
                if (indexPosition > 0) {
                    if (bolinController.finalPosition > indexPosition) {
                        // La lista de referencia será la lista en donde se  encuentran los que hay que mover (bolinsToMoveList)
                        bolinsToMoveList.Add(bolin);
                    }
                }else {
                    bolinController.finalPosition = i;
                }
                tempList.Add(bolinController.gameObject);
            }
        }
        // Reubico la lista ordenada
        bolinsList = tempList;
        tempList = null;
        finalPositionIndex = bolinsList.Count;
        InvokeRepeating("ChangePosition", travelTime, travelTime);
    }

    /// <summary>
    /// With exactly five answers, the burrows get answer 0 plus the answers at the first three
    /// values from GetUniqueRandomInt(4, 1, 5); otherwise they get every answer. The list is
    /// shuffled, and answer i goes to the burrow at newTemporalOrderRandom[i], which gets its
    /// collider on, a timeAnimation from getActualDifficulty, StartShowItem and the answer. Filling
    /// stops when the answers run out.
    /// </summary>
    private void SetAnswerInBurrows() {
        // Get Childs de Instantiator
        List<GameObject> instantiatedBurrows = utils.GetGameObjectChilds(geInstantiatedBurrows);
        // Checking if has the amount of answers
        List<Answer> listAnswer;
        if (listRespuestas.Count == 5) {
            int[] uniqueRandomInt = utils.GetUniqueRandomInt(4, 1, 5);
            listAnswer = new List<Answer>();
            listAnswer.Add(listRespuestas[0]);
            for (int i = 0; i < 3; i++) {
                listAnswer.Add(listRespuestas[uniqueRandomInt[i]]);
            }
        } else {
            listAnswer = listRespuestas;
        }
        // randomize Answer list
        listAnswer = utils.RandomOrderAnswerList(listAnswer);
        int[] newTemporalOrderRandom = utils.GetUniqueRandomInt(4, 0, 4);
        for (int i = 0; i < instantiatedBurrows.Count; i++) {
            if (listAnswer.Count > i) {
                if (instantiatedBurrows[i].GetComponent<BurrowControllerIngles4c>()) {
                    BurrowControllerIngles4c burrowController = instantiatedBurrows[newTemporalOrderRandom[i]].GetComponent<BurrowControllerIngles4c>();
                    burrowController.GetComponent<CircleCollider2D>().enabled = true;
                    burrowController.timeAnimation = getActualDifficulty();
                    burrowController.StartShowItem(false);
                    burrowController.SetAnswer(listAnswer[i]);
                }
            } else {
                break;
            }
        }

        this.AudioManager.PlayFX("OpenAndCloseBurrow");
    }

    /// <summary>
    /// Colliders are turned off so closed burrows no longer take taps.
    /// </summary>
    public void CloseBurrows() {
        List<GameObject> burrowList = utils.GetGameObjectChilds(geInstantiatedBurrows);
        for (int i = 0; i < burrowList.Count; i++) {
            if (burrowList[i].GetComponent<BurrowControllerIngles4c>()) {
                BurrowControllerIngles4c burrowController = burrowList[i].GetComponent<BurrowControllerIngles4c>();
                burrowController.GetComponent<CircleCollider2D>().enabled = false;
                burrowController.Close();
            }
        }

        this.AudioManager.PlayFX("OpenAndCloseBurrow");
    }

    /// <summary>
    /// Each call steps the next queued bolin with NextPosition, so the moves are staggered by
    /// travelTime in list order. Once every bolin has moved, it cancels itself and clears the queue
    /// and counter.
    /// </summary>
    private void ChangePosition() {
        if (pos < bolinsToMoveList.Count) {
            BolinControllerIngles4c bolinController = bolinsToMoveList[pos].GetComponent<BolinControllerIngles4c>();
            if (bolinController) { //aunque es condicion redundante la dejo por prevenir errores
                bolinController.NextPosition();
                pos++;
            }
        } else {
            CancelInvoke("ChangePosition");
            bolinsToMoveList = null;
            pos = 0;
        }
    }


    /// <summary>
    /// Levels 1 to 4 load their own set, and level 5 mixes the sets of levels 1 to 4. Any other
    /// level leaves the list unchanged.
    /// </summary>
    private void LoadQuestions() 
    {
		if (level == 1) {
			actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[]{1}, loadCustomQuestion);
		}
        if (level == 2) {
            actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[]{2}, loadCustomQuestion);
        }
        if (level == 3) {
            actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[]{3}, loadCustomQuestion);
        }
        if (level == 4) {
            actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[]{4}, loadCustomQuestion);
        }
        if (level == 5) {
            actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[]{1,2,3,4}, loadCustomQuestion);
        }
    }

    public override void Start()
    {
        // instantiator and utils come first because the later steps here, InitGame included, use
        // them.
        instantiator = Instantiator.getInstance();
        utils = UtilsCustom.getInstance();
        
        base.Start();

        //Pausar el Juego hasta que se le de PLAY
        PauseGameTime(false);

        StartOrthographicCamera(utils.GetBackgroundGame("fondo_level"));

        LoadQuestions();

	    if (level == 5) {
            PauseGameTime(true);
        } 

        GEInstantiateLevel = instantiator.InstantiateObject(GELevel);

        GEInstantiateProgressBarTimerGame = Instantiate(progressBarTimerGame) as GameObject;
        GEInstantiateProgressBarTimerGame.GetComponent<ProgressBarTimerGameController>().Level = this.gameObject;

        // Level 5 gets no hearts, so FailExercise checks GEInstantiateHeartController before
        // removing a life.
        if (this.level != 5)
        {
            GEInstantiateHeartController = Instantiate(GEHeartController) as GameObject;
            GEInstantiateHeartController.transform.parent = this.gameObject.transform;
            GEInstantiateHeartController.GetComponent<HeartsController>().levelcontroller = this;
            
        }
        InitGame();
        if (SystemConfig.getInstance().ShowAds()) {
            // When ads are shown, the camera moves to a fixed height of 21.06, keeping x and z.
            Camera.main.transform.localPosition = new Vector3(Camera.main.transform.localPosition.x, 21.06f, Camera.main.transform.localPosition.z);
        }
        // Sounds are registered after InitGame but still before the first CreateBolin call at
        // travelTime, which plays "CreateBolin".
        LoadSounds();
        InitInnerQuestions();
        KeyListener.StartKeyListener(); 
        move = UnityEngine.Random.Range(0, actualJugadaRespuestas.Count);
        // Preparo los audios en Inglés
        englishController = Camera.main.gameObject.GetComponent<AudiosInglesResourcesController>();
        // 21 × 0.5 s = 10.5 s, just after the twentieth bolin of a full row would spawn at 10 s.
        StartCoroutine(WaitForStartSecuencialSpeak(21*travelTime));
	}

    /// <summary>
    /// Marks the game started and asks the first ordinal question. In the bonus the timer is
    /// resumed once more.
    /// </summary>
    private IEnumerator WaitForStartSecuencialSpeak(float sec) {
		yield return new WaitForSeconds(sec);
        startGame = true;
		SetPreviewQuestion();
        if(level5Bonus)
        {
            ContinueGameTime();
        }
	}

    public override void Update()
    {
        if (!waitToFinish)
        {         
            base.Update();
        }
    }

    #endregion
    #region OLD CODE

    //Pregunta enviada
    private void SetQuestion(string pregunta)
    {
        PlayEnglishAudios(new int[] {actualJugadaRespuestas[move].preguntaaudio});
        menuGames.menuGamesPanelGame.SetTextQuestion(pregunta);
    }

    /// <summary>
    /// Each Answer keeps its index in respuestas. After SetAnswerInBurrows picks and shuffles them,
    /// a burrow still reports the original position, which OnClickButton checks against
    /// indicerespuestacorrecta.
    /// </summary>
    private void SetAnswers(JugadaRespuestasGeneral ListRespuestasAux)
    {
        listRespuestas = new List<Answer>();
        for (int i = 0; i < ListRespuestasAux.respuestas.Count; i++)
        {
            Answer answer = new Answer();
            answer.setAnswer(string.Empty + ListRespuestasAux.respuestas[i].ToString());
            answer.setAnswerIndex(i);
            listRespuestas.Add(answer);
        }
        blockButton = false;
    }

    /// <summary>
    /// On a right answer the bolin enters the burrow and numBolins drops before CreateBolin adds
    /// one at finalPositionIndex, so the count is unchanged; the audio of the first correct answer
    /// then plays. On a wrong answer the bolin is appended to the row end, the burrows close and
    /// the play is dropped.
    /// </summary>
    public void OnClickButton(GameObject GEButton, int answerindex)
    {
        blockButton = true;
        if (actualJugadaRespuestas[move].indicerespuestacorrecta.Contains(answerindex))
        {
            // Destruye el Bolin y lo envia a una madriguera
            GEButton.GetComponent<BolinControllerIngles4c>().GoBurrow(selectGeBurrow);
            numBolins--;
            CreateBolin();
            RightPosition(GEButton);
            PlayEnglishAudios(new int[] {actualJugadaRespuestas[move].respuestasaudios[actualJugadaRespuestas[move].indicerespuestacorrecta[0]]});
        }
        else
        {
            GEButton.GetComponent<BolinControllerIngles4c>().SadAnimation();
            AddBolinList(GEButton);
            CloseBurrows();
            GEButton.GetComponent<BolinControllerIngles4c>().AddLastRow(finalPositionIndex);
            FailExercise(GEButton);
            // La respuesta está de más. Es importante eliminarlo de esa manera
            actualJugadaRespuestas.RemoveAt(move);
            currentPlayRemoved = true;
        }
    }

    #region Right and Fail

    /// <summary>
    /// Shows "Right!", counts the exercise as right, pauses the timer and continues after 2.5 s.
    /// GEButton must be non-null, since the effect is placed at its position.
    /// </summary>
    public override void RightPosition(GameObject GEButton = null)
    {
        this.AudioManager.PlayFX("Hit");
        menuGames.menuGamesPanelGame.SetTextQuestion("<color=lime>Right!</color>");
        blockButton = true;
        Instantiate(GEEffectRightAnswer, GEButton.transform.position, Quaternion.identity);
        base.RightPosition(GEButton);
        PauseGameTime(true);
        base.NextExercise(true);
        StartCoroutine(WaitForStartContinueExercise(2.5f));
    }

    /// <summary>
    /// Shows "Wrong!" and removes a heart when hearts exist. It then counts the exercise as failed,
    /// pauses the timer and continues after 2.5 s.
    /// </summary>
    public override void FailExercise(GameObject GEButton)
    {
        menuGames.menuGamesPanelGame.SetTextQuestion("<color=red>Wrong!</color>");
        Instantiate(GEEffectFailAnswer, GEButton.transform.position, Quaternion.identity);
        if (GEInstantiateHeartController)
        {
            GEInstantiateHeartController.GetComponent<HeartsController>().RemoveLive();
        }
        this.AudioManager.PlayFX("FailBolin");
        this.AudioManager.PlayFX("Fail");

        base.FailExercise(GEButton);
        PauseGameTime(true);
        base.NextExercise(false);
        StartCoroutine(WaitForStartContinueExercise(2.5f));
    }

    /// <summary>
    /// On a timeout the exercise counts as failed, and a bolin still waiting for its burrow goes
    /// back to the row end. The burrows then close and play continues after 0.5 s. The timer bar
    /// restarts whether or not there was a timeout.
    /// </summary>
    public override void NextExerciseBonus5Level(bool timeout, bool excersiceRight)
    {
        base.NextExerciseBonus5Level(timeout, excersiceRight);

        if (timeout)
        {       
            
            PauseGameTime(false);
            base.NextExercise(false);
            Vibrate();
            if (selectBolin) {
                GameObject geBolin = bolinsList[0];   
                geBolin.GetComponent<BolinControllerIngles4c>().SadAnimation();
                AddBolinList(geBolin);
                geBolin.GetComponent<BolinControllerIngles4c>().AddLastRow(finalPositionIndex);
            }
            CloseBurrows();
            StartCoroutine(WaitForStartContinueExercise(0.5f));
        }
        GEInstantiateProgressBarTimerGame.GetComponent<ProgressBarTimerGameController>().ResetProgressTime();
        PauseGameTime(false);
    }

    /// <summary>
    /// Outside the bonus, when exerciseNow equals exercise, only startGame is set. Otherwise the
    /// next ordinal question follows 0.5 s later through WaitForNextMoving.
    /// </summary>
    private IEnumerator WaitForStartContinueExercise(float sec) {
        yield return new WaitForSeconds(sec);
        if(!level5Bonus && exerciseNow == exercise)
        {
			startGame = true;
		}
		else
		{
            StartCoroutine(WaitForNextMoving(0.5f));
        }
    }

    /// <summary>
    /// Resumes the timer; in the bonus it also sets a 30 s minimum and restarts the bar before the
    /// next ordinal question.
    /// </summary>
    private IEnumerator WaitForNextMoving(float sec) {
        yield return new WaitForSeconds(sec);
		ContinueGameTime();
        if(level5Bonus){
            SetMinTimeExcersice(30f);
            GEInstantiateProgressBarTimerGame.GetComponent<ProgressBarTimerGameController>().ResetProgressTime();
        }
        SetPreviewQuestion();
    }

    #endregion

    #region Others overrides
    /// <summary>
    /// Destroys the audio manager, the timer bar, the hearts and every instantiated object, then
    /// stops the camera; base.ExitGame runs last.
    /// </summary>
    public override void ExitGame()
    {
        this.AudioManager.Destroy();
        Destroy(GEInstantiateProgressBarTimerGame);
        Destroy(GEInstantiateHeartController);

        // Destroy the instantiate objects
        instantiator.DestroyAllGameObjects();
        // Stops the orthographic camera
        StopOrthographicCamera();
        // Finally destroys the actual object
        base.ExitGame();
    }
    #endregion

    /// <summary>
    /// The keys registered here are the names every PlayFX call in this class uses. The public
    /// AudioManager field is replaced by the one found by name.
    /// </summary>
    private void LoadSounds() {
        // Para cargar los sonidos si los hubiere...
        this.AudioManager = GameObject.Find("_AudioManager").GetComponent<AudioManager>();

        this.AudioManager.AddFX("Fail", failSound, 1.0f);
        this.AudioManager.AddFX("Hit", hitSound, 1.0f);
        this.AudioManager.AddFX("OpenAndCloseBurrow", openAndCloseBurrowSound, 1.0f);
        this.AudioManager.AddFX("FailBolin", failBolinSound, 1.0f);
        this.AudioManager.AddFX("LandBolin", landBolinSound, 1.0f);
        this.AudioManager.AddFX("CreateBolin", createBolinSound, 1.0f);
        this.AudioManager.AddFX("JumpBolin", jumpBolinSound, 1.0f);
        this.AudioManager.AddMusica(gameMusic); 
        this.AudioManager.PlayMusica();
    }

    private void InitInnerQuestions(){
        innerQuestions = new Dictionary<int, string> {
            {0, "Pregunta interna de  ejemplo  Ingles4c"}
        };
    }

    /// <summary>
    /// Unknown keys give an empty prefix; known ones come back coloured and followed by a line
    /// break.
    /// </summary>
    private string GetInnerQuestion(int key) {
        if (!innerQuestions.ContainsKey(key)) {
            return string.Empty;
        }
        return UtilsCustom.getInstance().ChangeTextPartialColor(innerQuestions[key], "#09FF00", 0, -1) + "\n";
    }

    /// <summary>
    /// Sums the lengths of the current play's answer audios, skipping negative ids. It starts them
    /// one after another and returns the total in seconds.
    /// </summary>
    private float PlayEnglishAudios() {
        float lenghtEnglishAudios = 0;
        foreach(int id in actualJugadaRespuestas[move].respuestasaudios)
        {
            if (id < 0) continue;
            lenghtEnglishAudios += englishController.LenghtAudio(id.ToString());
        }
        StartCoroutine(Play());
        return lenghtEnglishAudios;        
    }

    // Esta linea es mágica :) porque permiteusar el yield dentro de un foreach
    private IEnumerator Play(){
        foreach(int id in actualJugadaRespuestas[move].respuestasaudios)
        {
            if (id < 0) continue;
            englishController.startAudio(id.ToString());
            yield return new WaitForSeconds(englishController.LenghtAudio(id.ToString()));
        }
    }

    /// <summary>
    /// Same for the given ids; callers here pass an int array, which binds to this params overload.
    /// Example: {3, -1, 5} plays 3, then 5, and returns their two lengths added.
    /// </summary>
    private float PlayEnglishAudios(params int[] audios) {
        float lenghtEnglishAudios = 0;
        foreach(int id in audios)
        {
            if (id < 0) continue;            
            lenghtEnglishAudios += englishController.LenghtAudio(id.ToString());
        }
        StartCoroutine(Play(audios));
        return lenghtEnglishAudios;        
    }

    // Esta linea es mágica :) porque permiteusar el yield dentro de un foreach
    private IEnumerator Play(params int[] audios){
        foreach(int id in audios)
        {
            if (id < 0) continue;
            englishController.startAudio(id.ToString());
            yield return new WaitForSeconds(englishController.LenghtAudio(id.ToString()));
        }
    }

    public override string getPlayDescription()
    {
        return actualJugadaRespuestas[move].ToString();
    }    
    #endregion
}
