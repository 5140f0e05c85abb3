/*
 * Runs a math quiz in which each question's answers appear on topitos spawned at the children of
 * the MarkersHouses object. Start picks the question set for the level, builds the scene objects
 * and the houses, and after half a second shows the first question through SetAnswers and
 * SetQuestion. A click on a topito reaches OnClickButton, which routes to RightPosition or
 * FailExercise. Both of these start WaitForStartContinueExercise, which either ends play or, after
 * a further half second, resumes the timer and plays the next move. listHouses and idHousesInUse
 * are shared by answer placement, by replacement through SetNewHouse and by hiding.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class LevelControllerMatematicas5c : LevelController {

    /// <summary>
    /// Maps an exercise tipo to a prefix shown above the question; InitInnerQuestions fills only
    /// key 0.
    /// </summary>
    private Dictionary<int, string> innerQuestions;

    [Header("PROGRESSBAR")]
    public GameObject progressBarTimerGame;     //prefab de la progress bar
    private GameObject GEInstantiateProgressBarTimerGame;

    [Header("AUDIOS")]
    public AudioManager AudioManager;
    public AudioClip hitSound;
    public AudioClip failSound;
    public AudioClip showTopitoSound;
    public AudioClip hideTopitoSound;
    public AudioClip gameMusic;

    [Header("EFFECTS GAME")]
    public GameObject GEEffectRightAnswer;
    public GameObject GEEffectFailAnswer;

    [Header("LIVES")]
    public GameObject GEHeartController;
    private GameObject GEInstantiateHeartController;

    [Header("SPECIFIC GAME")]
    public GameObject GELevel;
    private GameObject GEInstantiateLevel;


    /// <summary>
    /// Position in the current move's list of correct indices that OnClickButton compares the
    /// clicked answer against.
    /// </summary>
    private int indexAnswerToRight;
    /// <summary>
    /// Set true as soon as a click is handled, and false again once SetAnswers has placed the next
    /// answers.
    /// </summary>
    public bool blockButton;
    /// <summary>
    /// Moves still to be played; NextMoving removes each one after it is answered, so it is not
    /// asked again.
    /// </summary>
    private List<JugadaRespuestasGeneral> actualJugadaRespuestas = new List<JugadaRespuestasGeneral>();


    //Matematicas5c
    private GameObject[] listHouses;
    /// <summary>
    /// Indexes into listHouses of the topitos currently showing an answer; SetAnswers fills it,
    /// SetNewHouse updates it and HideAllTopitos empties it.
    /// </summary>
    private List<int> idHousesInUse;
    public GameObject GETopito;
    public Color housesColor;

    /// <summary>
    /// The topitos are created only on the first call, one per child of MarkersHouses in child
    /// order, each centered on its marker with the marker's scale. Every call re-runs Init with
    /// this controller and the topito's index, then recomputes the draw order.
    /// </summary>
    private void InitHouses() {
        if (listHouses == null) {
            //Obtenemos la cantidad de childs que tiene el GEMarkersHouse
            Transform parent = GameObject.Find("MarkersHouses").transform;
            GameObject[] listSpawns = new GameObject[parent.childCount];
            int contAux = 0;
            foreach (Transform child in parent) {
                listSpawns[contAux] = child.gameObject;
                contAux++;
            }
            listHouses = new GameObject[listSpawns.Length];
            for (int i = 0; i < listSpawns.Length; i++) {
                listHouses[i] = Instantiator.getInstance().InstantiateObjectAsChildren(GETopito, listSpawns[i]);
                listHouses[i].transform.localPosition = new Vector3(0f, 0, 0f);
                listHouses[i].transform.localEulerAngles = new Vector3(0f, 0f, 0f);
                listHouses[i].transform.localScale = listSpawns[i].transform.localScale;
            }
        }
        if (idHousesInUse == null) {
            idHousesInUse = new List<int>();
        }
        for (int i = 0; i < listHouses.Length; i++) {
            listHouses[i].GetComponent<TopitoControllerMatematicas5c>().Init(this, i);
        }
        SetHousesSortingOrders();
    }

    /// <summary>
    /// Orders topitos by world y, highest first, and gives them front orders 5, 10, 15 and so on,
    /// so a topito lower on screen is drawn over the ones above it; for example, y values 3, 1 and
    /// 2 get orders 5, 15 and 10.
    /// </summary>
    private void SetHousesSortingOrders() {
        List<GameObject> listaOrdenadaListHouses = new List<GameObject>();
        for (int i = 0; i < listHouses.Length; i++) {
            float maxValue = 0;
            GameObject house = new GameObject();
            for (int j = 0; j < listHouses.Length; j++) {
                // A topito is chosen only if its y is above the running maximum, which starts at
                // 0. When no remaining one qualifies, the fresh empty object is added instead and
                // is skipped below because it has no TopitoControllerMatematicas5c.
                if (listHouses[j].transform.position.y > maxValue && !listaOrdenadaListHouses.Contains(listHouses[j])) {
                    maxValue = listHouses[j].transform.position.y;
                    house = listHouses[j];
                }
            }
            listaOrdenadaListHouses.Add(house);
        }
        int sortingOrderFront = 5;
        int offset = 5;
        foreach (GameObject house in listaOrdenadaListHouses) {
            if (house.GetComponent<TopitoControllerMatematicas5c>() != null) {
                house.GetComponent<TopitoControllerMatematicas5c>().SetSortingOrders(sortingOrderFront);
                sortingOrderFront += offset;
            }           
        }
    }

    /// <summary>
    /// Moves an answer to another topito. One index between 0 and listHouses.Length is drawn with
    /// the in-use list passed along, and at that moment the list still contains idActualHouse. The
    /// list then swaps the old index for the new one, and the new topito shows answerIndex with
    /// text.
    /// </summary>
    public void SetNewHouse(int idActualHouse, int answerIndex, string text) {
        int newIndex = UtilsCustom.getInstance().GetUniqueRandomInt(1, 0, listHouses.Length, idHousesInUse)[0];
        idHousesInUse.Remove(idActualHouse);
        idHousesInUse.Add(newIndex);

        listHouses[newIndex].GetComponent<TopitoControllerMatematicas5c>().Reset(answerIndex, text);
    }

    /// <summary>
    /// Stops every topito, not only those in use, and empties the in-use list so the next
    /// SetAnswers starts with no occupied houses.
    /// </summary>
    private void HideAllTopitos() {
        for (int i = 0; i < listHouses.Length; i++) {
            listHouses[i].GetComponent<TopitoControllerMatematicas5c>().Stop();
        }
        idHousesInUse.Clear();
    }

    public void LocalDebug(string text) {
        if (SystemConfig.getInstance().ModeDebug) {
            Debug.Log(text);
        }
    }

    /// <summary>
    /// Order matters here: the level's move list must exist before move is drawn from its count,
    /// and InitHouses must run before the delayed coroutine calls SetAnswers, which reads
    /// listHouses and idHousesInUse.
    /// </summary>
    public override void Start() {
        base.Start();

        StartOrthographicCamera(4, true, new Vector3(0, 0, 0));
        #region DATOS TABLA
        #region Nivel1
        if (level == 1) {
            actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[] { 1 }, loadCustomQuestion, false);
        }
        #endregion
        #region Nivel2
        if (level == 2) {
            actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[] { 2 }, loadCustomQuestion,false);
        }
        #endregion
        #region Nivel3
        if (level == 3 ) {
            actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[] { 3 }, loadCustomQuestion, false);
        }
        #endregion
        #region Nivel4
        if (level == 4) {
            actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[] { 4 }, loadCustomQuestion, false);            
        }
        #endregion
        #region Nivel5
        if (level == 5) {
            // Level 5 mixes the question sets of levels 1 to 4.
            actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[] { 1,2,3,4 }, loadCustomQuestion, false);
        }
        #endregion
        #endregion

        #region SET GAME ELEMENTS
        //Instantiamos y configuramos Level
        GEInstantiateLevel = Instantiator.getInstance().InstantiateObject(GELevel);
        GEInstantiateLevel.SetActive(true);

        //Configuramos la camara
        StartOrthographicCamera(GameObject.Find("Fondo"));

        //Instantiamos progressBarTimerGame
        GEInstantiateProgressBarTimerGame = Instantiate(progressBarTimerGame);
        GEInstantiateProgressBarTimerGame.GetComponent<ProgressBarTimerGameController>().Level = this.gameObject;

        //Instantiamos efecto corazon
        if (level != 5) {
            GEInstantiateHeartController = Instantiate(GEHeartController);
            GEInstantiateHeartController.transform.parent = gameObject.transform;
            GEInstantiateHeartController.GetComponent<HeartsController>().levelcontroller = this;
        }       
        #endregion

        LoadSounds();
        InitInnerQuestions();

        KeyListener.StartKeyListener();

        // Picks the first move at random among all loaded moves.
        move = UnityEngine.Random.Range(0, actualJugadaRespuestas.Count);

        //Parche de banner de control
        if (SystemConfig.getInstance().ShowAds()) {
            Camera.main.transform.localPosition = new Vector3(Camera.main.transform.localPosition.x, 20.56f, Camera.main.transform.localPosition.z);
        }

        InitHouses();
        // The first question appears half a second after Start, and startGame is set at that
        // moment.
        StartCoroutine(WaitForStartSecuencialSpeak(0.5f));
    }

    IEnumerator WaitForStartSecuencialSpeak(float sec) {
        yield return new WaitForSeconds(sec);
        startGame = true;
        // Answers are placed before the question text is shown; the question is the tipo prefix
        // from GetInnerQuestion followed by the move's pregunta.
        SetAnswers(actualJugadaRespuestas[move]);
        SetQuestion(GetInnerQuestion(actualJugadaRespuestas[move].tipo) + actualJugadaRespuestas[move].pregunta);
    }

    /// <summary>
    /// While waitToFinish is set, the base update loop is skipped entirely.
    /// </summary>
    public override void Update() {
        if (!waitToFinish) {
            base.Update();
        }
    }

    void SetQuestion(string pregunta) {
        menuGames.menuGamesPanelGame.SetTextQuestion(pregunta);
    }

    //METODO DISPARADO POR EL GESTOR O CARGADO MANUALMENTE DESDE UN JUEGO ESPECIFICO
    void SetAnswers(JugadaRespuestasGeneral ListRespuestasAux) {
        // Draws one house index per answer from 0 to listHouses.Length and resets that topito with
        // the answer's position i and its text. For 3 answers and draws 5, 1 and 6, houses 5, 1
        // and 6 show answers 0, 1 and 2, and those three indices join idHousesInUse.
        int[] uniqueRandows = UtilsCustom.getInstance().GetUniqueRandomInt(ListRespuestasAux.respuestas.Count, 0, listHouses.Length);
        for (int i = 0; i < ListRespuestasAux.respuestas.Count; i++) {
            listHouses[uniqueRandows[i]].GetComponent<TopitoControllerMatematicas5c>().Reset(i, ListRespuestasAux.respuestas[i].ToString());
            idHousesInUse.Add(uniqueRandows[i]);
        }
        blockButton = false;
    }

    void NextMoving() {
        // The answered move is removed before a new one is drawn, so the random pick covers only
        // the remaining moves.
        actualJugadaRespuestas.RemoveAt(move);
        move = UnityEngine.Random.Range(0, actualJugadaRespuestas.Count);
        SetAnswers(actualJugadaRespuestas[move]);
        SetQuestion(GetInnerQuestion(actualJugadaRespuestas[move].tipo) + actualJugadaRespuestas[move].pregunta);
    }

    /// <summary>
    /// answerindex is the position in respuestas given to the clicked topito by SetAnswers or
    /// SetNewHouse. A match with the move's correct index at indexAnswerToRight counts as right,
    /// and anything else counts as a fail.
    /// </summary>
    public void OnClickButton(GameObject GEButton, int answerindex) {
        blockButton = true;
        if (answerindex == actualJugadaRespuestas[move].indicerespuestacorrecta[indexAnswerToRight]) {
            RightPosition(GEButton);
        }
        else {
            FailExercise(GEButton);
        }
        // Runs after the right or fail handler, so the clicked topito's reaction starts before
        // every topito is stopped and the in-use list is cleared.
        HideAllTopitos();
    }

    /// <summary>
    /// Shows the localized correct message, plays the Hit effect registered in LoadSounds and
    /// spawns the right-answer effect at the clicked topito. It then lets the base class score the
    /// answer, pauses the timer, advances the exercise count and waits 2.5 seconds.
    /// </summary>
    public override void RightPosition(GameObject GEButton = null) {
        menuGames.menuGamesPanelGame.SetTextQuestion("<color=lime>" + LTController.getInstance().getText("game_correct") + "</color>");
        AudioManager.PlayFX("Hit");

        blockButton = true;
        Instantiate(GEEffectRightAnswer, GEButton.transform.position, Quaternion.identity);
        GEButton.GetComponent<TopitoControllerMatematicas5c>().RightTopito();

        base.RightPosition(GEButton);
        PauseGameTime(true);
        NextExercise(true);
        StartCoroutine(WaitForStartContinueExercise(2.5f));
    }

        /// <summary>
        /// Works like RightPosition for a wrong answer, and also removes a life when hearts exist.
        /// </summary>
        public override void FailExercise(GameObject GEButton) {
        menuGames.menuGamesPanelGame.SetTextQuestion("<color=red>" + LTController.getInstance().getText("game_incorrect") + "</color>");
        Instantiate(GEEffectFailAnswer, GEButton.transform.position, Quaternion.identity);
        if (GEInstantiateHeartController != null) {
            GEInstantiateHeartController.GetComponent<HeartsController>().RemoveLive();
        }
        AudioManager.PlayFX("Fail");

        base.FailExercise(GEButton);
        PauseGameTime(true);
        NextExercise(true);
        StartCoroutine(WaitForStartContinueExercise(2.5f));
    }

    /// <summary>
    /// When no level 5 bonus is running and exerciseNow has reached exercise, only startGame is set
    /// and no new move is drawn. Otherwise the next move follows after another 0.5 seconds, which
    /// is 3 seconds after the answer in total.
    /// </summary>
    IEnumerator WaitForStartContinueExercise(float sec) {
        yield return new WaitForSeconds(sec);

        if (!level5Bonus && exerciseNow == exercise) {
            // se termina el juego
            startGame = true;
        }
        else {
            StartCoroutine(WaitForNextMoving(0.5f));
        }
    }

    IEnumerator WaitForNextMoving(float sec) {
        yield return new WaitForSeconds(sec);

        // The timer resumes before the next answers are placed.
        ContinueGameTime();
        NextMoving();
    }

    /// <summary>
    /// Tears down what Start created, namely audio, progress bar, hearts, camera setup and
    /// everything made through Instantiator, before the base exit logic runs.
    /// </summary>
    public override void ExitGame() {
        AudioManager.Destroy();
        Destroy(GEInstantiateProgressBarTimerGame);
        Destroy(GEInstantiateHeartController);
        StopOrthographicCamera();
        Instantiator.getInstance().DestroyAllGameObjects();
        base.ExitGame();
    }

    void LoadSounds() {
        // Replaces the inspector AudioManager with the one on the _AudioManager object and
        // registers clips under the names PlayFX looks up, such as Hit and Fail above. It then
        // starts the game music.
        AudioManager = GameObject.Find("_AudioManager").GetComponent<AudioManager>();
        AudioManager.AddFX("Fail", failSound, 1.0f);
        AudioManager.AddFX("Hit", hitSound, 1.0f);
        AudioManager.AddFX("ShowTopito", showTopitoSound, 1.0f);
        AudioManager.AddFX("HideTopito", hideTopitoSound, 1.0f);
        AudioManager.AddMusica(gameMusic);
        AudioManager.PlayMusica();
    }

    private void InitInnerQuestions() {
        innerQuestions = new Dictionary<int, string>();

        // Tipo de ejercicio: Calculo 
        innerQuestions.Add(0, "Pregunta interna de  ejemplo  Matematicas5c");
    }

    /// <summary>
    /// Returns the tipo's prefix recolored by ChangeTextPartialColor plus a line break. For any
    /// tipo not in innerQuestions it returns an empty string, so the question starts directly with
    /// pregunta.
    /// </summary>
    private string GetInnerQuestion(int key) {
        if (!innerQuestions.ContainsKey(key)) {
            return string.Empty;
        }
        return UtilsCustom.getInstance().ChangeTextPartialColor(innerQuestions[key], "#09FF00") + "\n";
    }

    #region BONUS
    #region Nivel5
    /// <summary>
    /// On a level 5 timeout the round counts as not right: the exercise advances with false, the
    /// device vibrates, all topitos hide and the usual continue sequence starts. In every case the
    /// progress bar time is reset afterwards.
    /// </summary>
    public override void NextExerciseBonus5Level(bool timeout, bool excersiceRight) {
        base.NextExerciseBonus5Level(timeout, excersiceRight);

        if (timeout) {
            PauseGameTime(false);
            base.NextExercise(false);
            Vibrate();
            HideAllTopitos();

            StartCoroutine(WaitForStartContinueExercise(2.5f));
        }
        GEInstantiateProgressBarTimerGame.GetComponent<ProgressBarTimerGameController>().ResetProgressTime();

        PauseGameTime(false);
    }
    #endregion
    #endregion

    public override string getPlayDescription() {
        // Describes the move currently in play through its ToString.
        return this.actualJugadaRespuestas[move].ToString();
    }
}
