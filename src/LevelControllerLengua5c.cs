/*
 * Runs a quiz level in which answer objects enter from above the screen and the player picks the
 * one that fits the question. Start loads the pool of moves for the level, places the scene from
 * viewport positions and registers sounds. After half a second it shows the first question and its
 * answers. OnGetAnswer receives the chosen answer and its index, scores it and clears the other
 * answers, then WaitForStartContinueExercise and WaitForNextMoving draw the next move. The field
 * move must index actualJugadaRespuestas whenever SetQuestion, OnGetAnswer or getPlayDescription
 * runs, and myListParachute holds the answers of that move.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Xml.Serialization;


public class LevelControllerLengua5c : LevelController
{
    public enum Directions { VERTICAL, HORIZONTAL, BOTH };

    [Header ("PROGRESSBAR")] 
    public GameObject progressBarTimerGame;
    private GameObject GEInstantiateProgressBarTimerGame;

    [Header ("AUDIOS")]
    public AudioManager audioManager;
    public AudioClip acWaveMove;
    public AudioClip gameMusic;
    public AudioClip acHit;
    public AudioClip acShot;
    public AudioClip bubblesExplossionSound;
    public AudioClip acexplosionParachute;
    public AudioClip ambientSound;
    public AudioClip acShoot;

	[Header("EFFECTS GAME")]
	public GameObject geEffectRightAnswer;
	public GameObject geEffectFailAnswer;

    [Header("LIVES")]
    public GameObject GEHeartController;
    private GameObject GEInstantiateHeartController;
   

    [Header("SPECIFIC GAME")]
    public Sprite sprtBackGroundGame;
    public GameObject geAnswer;
    private GameObject geBackGroundPause;
    /// <summary>
    /// Depth from the camera to the "fondo_level" background; it is passed as z to every
    /// ViewportToWorldPoint call so that viewport coordinates land on the background plane, and it
    /// is handed to the surf controller.
    /// </summary>
    private float distance;
    /// <summary>
    /// Spawn zone for answers entering from the top: an x range of 90% to 130% of the width and a y
    /// of 108% of the height, filled in Start and read by SetAnswers and GetPosition.
    /// </summary>
    private float instantiateParachuteModeVerticalStartX;
    private float instantiateParachuteModeVerticalFinishX;
    private float instantiateParachuteModeVerticalY;
    /// <summary>
    /// Spawn zone for answers entering from the side: a fixed x at 105% of the width and a y range
    /// between 80% and 20% of the height.
    /// </summary>
    private float instantiateParachuteModeHorizontalX;
    private float instantiateParachuteModeHorizontalStartY;
    private float instantiateParachuteModeHorizontalFinishY;
    
    [Header("ANSWERS")]
    public Vector2 speedAnswers;
    /// <summary>
    /// Number of extra wrong answers that GetAnswersDuplicateFails adds to each move's answer set.
    /// </summary>
    public int totalExtrasFail=0;
    
    [Header("SURF")]
    public GameObject geSurf;
    private GameObject geInstantiateSurf;
    
    [Header("BUILDING")]
    public GameObject geBuilding;
    public List<GameObject> myListBuildingPrefabs;
    public bool showBuilding = false;
    /// <summary>
    /// Lower bound of the random delay, in seconds, before each building starts to move;
    /// endRandomToShowBuilding is the upper bound.
    /// </summary>
    public float startRandomToShowBuilding;
    private Vector3 instantiateBuildingStart;
    private Vector3 instantiateBuildingFinish;
    
    [Header("CLOUDS")]
    public GameObject geClouds;
    private GameObject geInstantiateClouds;
    public bool windsToLeft;
    
    [Header("MOUSE PC")]
    public Texture textureMouseNormalPC;
    public Texture textureMouseClickPC;
    
    [Header("JUGADAS")]
    private List<JugadaRespuestasGeneral> actualJugadaRespuestas = new List<JugadaRespuestasGeneral>();
    /// <summary>
    /// Answer objects of the current move still in play; SetAnswers clears this list without
    /// destroying what it held.
    /// </summary>
    private List<GameObject> myListParachute = new List<GameObject>();

    public  Directions directionAnswers = Directions.HORIZONTAL;
    
    [Header("PARAMETERS SURF")]
    public float speedSurf = 10f;
    public float accelerationSurf = 7f;
    public float decelerationSurf = 5f;
    public float timeMoveBuilding = 10f;
    public float endRandomToShowBuilding = 20f;
 
    public override void Start ()
    {
        base.Start ();
        KeyListener.StartKeyListener ();
        
        
        
        // Levels 1 to 4 each draw from their own move set, and level 5 mixes sets 1 to 4.
        if (level==1)
        {
            actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[] { 1}, loadCustomQuestion);
        }
        
        if (level == 2)
        {
            actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[] { 2 }, loadCustomQuestion);
        }
        
        if (level == 3)
        {
            actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[] { 3}, loadCustomQuestion);
        }

        if (level == 4)
        {
            actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[] { 4 }, loadCustomQuestion);
        }

        if (level == 5)
        {
            actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[] {1, 2, 3, 4 }, loadCustomQuestion);
        }
        
        // The background is found once and kept: its depth sets distance, and its renderer is
        // hidden here and shown again in ExitGame.
        geBackGroundPause = GameObject.Find ("fondo_level");
        distance = geBackGroundPause.transform.position.z - Camera.main.transform.position.z;
        
        geBackGroundPause.GetComponent<SpriteRenderer> ().enabled = false;
        
        GEInstantiateProgressBarTimerGame = Instantiate (progressBarTimerGame);
        GEInstantiateProgressBarTimerGame.GetComponent<ProgressBarTimerGameController> ().Level = gameObject;
        
        // Hearts are created only outside bonus mode; later code tests
        // GEInstantiateHeartController to tell the two modes apart.
        if(!level5Bonus)
        {
            GEInstantiateHeartController = Instantiate (GEHeartController);
            GEInstantiateHeartController.transform.parent = gameObject.transform;
            GEInstantiateHeartController.GetComponent<HeartsController> ().levelcontroller = this;

        }
        
        // Higher difficulty lowers the horizontal answer speed; for example, 3 with a difficulty
        // of 1 gives 2.
        speedAnswers.x = speedAnswers.x - getActualDifficulty ();
        
        menuGames.menuGamesPanelGame.uiTextQuestion.resizeTextMaxSize = 23;

        audioManager = GameObject.Find ("_AudioManager").GetComponent<AudioManager> ();
        audioManager.AddFX ("Hit", acHit, 1f);
        audioManager.AddFX ("Fail", acShot, 1f);
        audioManager.AddFX ("ExplosionParachute", acexplosionParachute, 1f);
        audioManager.AddFX ("Shoot", acShoot, 1f);
        audioManager.AddToggle ("WaveMove", acWaveMove,.1f);
        audioManager.AddFX ("BubbleExplossionSound", bubblesExplossionSound, 1f);
        audioManager.AddToggle ("ambient", ambientSound,.2f);
        audioManager.SetToggle ("ambient", true);
        audioManager.AddMusica (gameMusic);
        audioManager.PlayMusica ();
        
        // Random.Range with ints excludes its upper bound, so the start index is valid for any
        // non-empty pool.
        move = Random.Range (0, actualJugadaRespuestas.Count);
        
        GameObject geFondo = GameObject.Find ("GELevelBackGround");
        geFondo.GetComponent<SpriteRenderer> ().sprite = sprtBackGroundGame;
        StartOrthographicCamera (geFondo, true, new Vector3());

        geInstantiateClouds = Instantiator.getInstance ().InstantiateObjectAtPosition (geClouds, Vector3.zero);
        geInstantiateClouds.GetComponent<MovingClouds> ().cloudsToLeft = windsToLeft;
        geInstantiateClouds.GetComponent<MovingClouds> ().StartClouds ();
        
        GameObject geDownBorder = GameObject.Find ("GEDownBorder");
        // The borders sit outside the view: the bottom one 5% below the lower edge and the left
        // one 20% of the width beyond the left edge.
        geDownBorder.transform.position = Camera.main.ViewportToWorldPoint (new Vector3 (0.5f, -0.05f, distance));
        GameObject geLeftBorder = GameObject.Find ("GELeftBorder");
        geLeftBorder.transform.position = Camera.main.ViewportToWorldPoint (new Vector3 (-0.2f, 0.5f, distance));

        // The surf starts at 5% of the width and 60% of the height and gets the same distance plus
        // a back reference to this controller.
        geInstantiateSurf = Instantiator.getInstance().InstantiateObjectAtPosition(geSurf, Camera.main.ViewportToWorldPoint(new Vector3(0.05f, 0.6f, distance)));
        geInstantiateSurf.GetComponent<SurfControllerLengua5c>().distance = distance;
        geInstantiateSurf.GetComponent<SurfControllerLengua5c>().lvlController = this;
        geInstantiateSurf.name = "GESurfLengua5c";
        geInstantiateSurf.GetComponent<SurfControllerLengua5c>().maxSpeed = speedSurf;
        
        // Buildings travel from 30% of the width past the right edge to 30% past the left edge at
        // a fifth of the height, so they enter and leave out of view.
        instantiateBuildingStart = Camera.main.ViewportToWorldPoint(new Vector3(1.3f, 0.2f, distance));
        instantiateBuildingFinish = Camera.main.ViewportToWorldPoint(new Vector3(-0.3f, 0.2f, distance));
        
        instantiateParachuteModeVerticalStartX = Camera.main.ViewportToWorldPoint(new Vector3(0.9f, 1f, distance)).x;
        instantiateParachuteModeVerticalFinishX = Camera.main.ViewportToWorldPoint(new Vector3(1.3f, 1f, distance)).x;
        instantiateParachuteModeVerticalY = Camera.main.ViewportToWorldPoint(new Vector3(0f, 1.08f, distance)).y;
        
        instantiateParachuteModeHorizontalX = Camera.main.ViewportToWorldPoint(new Vector3(1.05f, 0f, distance)).x;
        instantiateParachuteModeHorizontalStartY = Camera.main.ViewportToWorldPoint(new Vector3(0f,0.8f, distance)).y;
        instantiateParachuteModeHorizontalFinishY = Camera.main.ViewportToWorldPoint(new Vector3(0f, 0.2f, distance)).y;
        
        // The first move is shown after a half-second delay rather than here.
        StartCoroutine (WaitForStartSecuencialSpeak (.5f));
    }

    /// <summary>
    /// Shows the first move; startGame is set before the answers are created.
    /// </summary>
    IEnumerator WaitForStartSecuencialSpeak(float sec)
    {
        
        yield return new WaitForSeconds (sec);
        startGame = true;
        SetAnswers(actualJugadaRespuestas[move]);
        SetQuestion(actualJugadaRespuestas[move].pregunta);
        if (showBuilding)
        {
            GenerateBuilding();
        }
        
        // In bonus mode there are no hearts, and ContinueGameTime is called at once.
        if (level5Bonus)
        {
            startGame = true;
            ContinueGameTime();
        }

    }

    public override void Update ()
    {

        // While waitToFinish is set, the base per-frame logic is skipped entirely.
        if (!waitToFinish)
        {
            base.Update ();
        }
    }

    void SetQuestion(string pregunta)
    {
        List<string> textReplaceInLine = new List<string>();
        textReplaceInLine.Add(pregunta);
        
        
        // The intro text depends on the move type: types 1 and 2 share one text, type 3 has its
        // own and every other type uses a third; the question is inserted into it in green.
        if(actualJugadaRespuestas[move].tipo==1 || actualJugadaRespuestas[move].tipo==2)
            menuGames.menuGamesPanelGame.SetTextQuestion(UtilsCustom.getInstance().TextColorAndPutInLine(LTController.getInstance().getText("lengua5a_type1"), textReplaceInLine, "#09FF00", "#FFFFFF",0,-1,70));
        else if(actualJugadaRespuestas[move].tipo==3)
            menuGames.menuGamesPanelGame.SetTextQuestion(UtilsCustom.getInstance().TextColorAndPutInLine( LTController.getInstance ().getText("lengua5a_type3"), textReplaceInLine, "#09FF00", "#FFFFFF",0,-1,70));
        else
            menuGames.menuGamesPanelGame.SetTextQuestion(UtilsCustom.getInstance().TextColorAndPutInLine(LTController.getInstance ().getText("lengua5a_type2"), textReplaceInLine, "#09FF00", "#FFFFFF",0,-1,70));

        
    }
    void ResetQuestion(JugadaRespuestasGeneral listRespuestasAux)
    {
        string pregunta = listRespuestasAux.pregunta;
        // Every underscore is replaced with the correct answer's text; for example "The _ is red"
        // with the answer "sky" becomes "The sky is red". Only the first correct index is used.
        pregunta = pregunta.Replace("_", listRespuestasAux.respuestas[listRespuestasAux.indicerespuestacorrecta[0]].ToString ());
        List<string> textReplaceInLine = new List<string>();
        textReplaceInLine.Add(pregunta);
        menuGames.menuGamesPanelGame.SetTextQuestion(UtilsCustom.getInstance().TextColorAndPutInLine(LTController.getInstance ().getText("lengua5a_type1") , textReplaceInLine, "#09FF00", "#A9E2F3",0,-1,70));

    }
    void SetAnswers(JugadaRespuestasGeneral ListRespuestasAux)
    {
        myListParachute.Clear ();
        List<Answer> auxMyList = new List<Answer> ();
        // The move's answers plus totalExtrasFail extra wrong answers come back as one list.
        auxMyList =UtilsCustom.getInstance().GetAnswersDuplicateFails(ListRespuestasAux, totalExtrasFail);
        int total = auxMyList.Count;
        int contadorOrden = 0;
        for (int i = 0; i < total; i++) {
            // The list is shuffled by drawing a random index among the answers not yet placed and
            // removing that entry at the end of the loop, so each answer is placed exactly once.
            int randomTake = Random.Range (0, total - i);
            GameObject geAnswerAux = Instantiator.getInstance().InstantiateObjectAtPosition (geAnswer, new Vector3 (Random.Range (instantiateParachuteModeVerticalStartX, instantiateParachuteModeVerticalFinishX), instantiateParachuteModeVerticalY, 0f));
            geAnswerAux.name = "GEAnswerLengua5c_" + i;
            // Sorting orders drop so later answers draw behind earlier ones and each text draws in
            // front of its own parachute and box: answer 0 gets text -19 and parachute/box -22,
            // answer 1 gets -24 and -26, and answer 2 gets -28 and -30.
            if (i == 0) {
                geAnswerAux.GetComponent<AnswerControllerLengua5c>().textMesh.gameObject.GetComponent<Reubicador>().SortingOrder = -19;
            } else {
                geAnswerAux.GetComponent<AnswerControllerLengua5c>().textMesh.gameObject.GetComponent<Reubicador>().SortingOrder = (20 + contadorOrden) * -1;
            }
            contadorOrden += 2;
            geAnswerAux.GetComponent<AnswerControllerLengua5c>().geParachute.GetComponent<SpriteRenderer>().sortingOrder = (20 + contadorOrden) * -1;
            geAnswerAux.GetComponent<AnswerControllerLengua5c>().geBox.GetComponent<SpriteRenderer>().sortingOrder = (20 + contadorOrden) * -1;
            contadorOrden += 2;
            
            geAnswerAux.GetComponent<AnswerControllerLengua5c>().lvlController = this;
            geAnswerAux.GetComponent<AnswerControllerLengua5c>().textAnswer = auxMyList [randomTake].getAnswer ();
            geAnswerAux.GetComponent<AnswerControllerLengua5c>().answerIndex = auxMyList [randomTake].getAnswerIndex ();
            // Delays grow with the index: answer 0 starts at once and each later one waits 1.5 to
            // 2.5 seconds per position, so answer 2 waits 3 to 5 seconds.
            object[] listaInstantiateAnswer = {geAnswerAux, i * Random.Range (1.5f, 2.5f)};
            // The coroutine is started by name so that StopCoroutine("WaitForStartAnimation") can
            // cancel the spawns still pending.
            StartCoroutine ("WaitForStartAnimation",listaInstantiateAnswer);
            myListParachute.Add (geAnswerAux);
            auxMyList.RemoveAt (randomTake);
        }
    }

    IEnumerator WaitForStartAnimation(object[] parms)
    {
        var geParachuteAux = (GameObject) parms [0];
        var sec = (float) parms [1];
        yield return new WaitForSeconds (sec);
        // The answer may have been destroyed while waiting, so its parachute is created only if it
        // still exists.
        if (geParachuteAux != null)
        {
            geParachuteAux.GetComponent<AnswerControllerLengua5c>().CreateParachute();
        }
    }


    /// <summary>
    /// Drops the move just played so it is not drawn again, reloads the pool with the same level
    /// rules as Start once it is empty, then shows a new random move.
    /// </summary>
    void NextMoving()
    {
        
        actualJugadaRespuestas.RemoveAt (move);
        if (actualJugadaRespuestas.Count == 0)
        {
            if (level==1)
            {
                actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[] { 1}, loadCustomQuestion);
            }

            if (level == 2)
            {
                actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[] { 2 }, loadCustomQuestion);
            }

            if (level == 3)
            {
                actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[] { 3}, loadCustomQuestion);
            }

            if (level == 4)
            {
                actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[] { 4 }, loadCustomQuestion);
            }

            if (level == 5)
            {
                actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[] { 1,2,3,4}, loadCustomQuestion);
            }  
        }
        move = Random.Range (0, actualJugadaRespuestas.Count);
        
        
        SetAnswers(actualJugadaRespuestas[move]);
        SetQuestion(actualJugadaRespuestas[move].pregunta);
        

    }

    public void OnGetAnswer(GameObject geParachute, int answerindex)
    {
        // The chosen answer leaves the list first so the cleanup loop below does not remove it;
        // colliders are then disabled to block further picks, and pending spawns are cancelled.
        myListParachute.Remove (geParachute);
        DisableAllInstantiatedParachutesColliders ();
        StopCoroutine ("WaitForStartAnimation");
        //Is Right
        
        if (answerindex == actualJugadaRespuestas[move].indicerespuestacorrecta[0])
        {
            geParachute.GetComponent<AnswerControllerLengua5c>().RightParachute ();
            // A right pick reveals the completed question before the next move.
            ResetQuestion(actualJugadaRespuestas[move]);
            RightPosition (geParachute);
            
            PauseGameTime (false);
            NextExercise (true);
            
        }
        //Is Fail
        else
        {

			geParachute.GetComponent<AnswerControllerLengua5c>().FailParachute();
            geInstantiateSurf.GetComponent<SurfControllerLengua5c>().FailAnimation();
            // Lives are removed only outside bonus mode, where the heart controller exists.
            if(GEInstantiateHeartController)
                GEInstantiateHeartController.GetComponent<HeartsController> ().RemoveLive ();
           FailExercise (geParachute);
            PauseGameTime (false);

             
            NextExercise (false);
            
        }
        
        // The remaining answers are removed one after another, at 0.1, 0.3 and 0.5 seconds and so
        // on.
        float sec = .1f;
		foreach (GameObject geParachuteAux in myListParachute)
        {
			if (geParachuteAux.gameObject != null) {
				if (geParachuteAux.GetInstanceID () != geParachute.GetInstanceID ()) {
					geParachuteAux.GetComponent<AnswerControllerLengua5c>().AutoDestroyParachute (sec, true);
					sec += .2f;
				}
			}
                
            
        }


        // After one second the flow either re-enables play or moves on to the next move.
        StartCoroutine (WaitForStartContinueExercise (1f));

    }

    public override void NextExerciseBonus5Level(bool timeout, bool excersiceRight)
    {
        base.NextExerciseBonus5Level(timeout, excersiceRight);
        // A timeout is handled like a miss: the exercise is scored as failed, the device vibrates
        // and the remaining answers are removed in the same staggered way, with a shorter wait
        // before continuing.
        if (timeout)
        {
            PauseGameTime(false);
            NextExercise(false);
            Vibrate();
            DisableAllInstantiatedParachutesColliders();
            float sec = .1f;
            foreach (GameObject geParachuteAux in myListParachute)
            {

                if (geParachuteAux.gameObject != null)
                {
                    geParachuteAux.GetComponent<AnswerControllerLengua5c>().AutoDestroyParachute(sec, true);
                    sec += .2f;
                }
            }

            StartCoroutine(WaitForStartContinueExercise(.5f));


        }

         // The progress bar is reset whether or not the exercise timed out.
         GEInstantiateProgressBarTimerGame.GetComponent<ProgressBarTimerGameController>().ResetProgressTime();


        PauseGameTime(false);
    }

    IEnumerator WaitForStartContinueExercise(float sec)
    {
        
        
        
        yield return new WaitForSeconds (sec);
        
        // Outside bonus mode, once exerciseNow equals exercise, only startGame is set and no new
        // move is loaded; otherwise pending invokes and spawns are cancelled and the next move
        // follows half a second later.
        if (!level5Bonus && exerciseNow == exercise)
        {
            startGame = true;
        }
        else
        {
            CancelInvoke ();
            StopCoroutine ("WaitForStartAnimation");
            StartCoroutine (WaitForNextMoving (.5f));
        }
    }

    IEnumerator WaitForNextMoving (float sec)
    {
        yield return new WaitForSeconds (sec);
        ContinueGameTime ();
        NextMoving ();
    }
    
    
    
    
    public override void ExitGame ()
    {

        // Tears down what Start created and shows the background again before the base class
        // exits.
        audioManager.Destroy ();

        geBackGroundPause.GetComponent<SpriteRenderer> ().enabled = true;
        geInstantiateClouds.GetComponent<MovingClouds> ().DestroyClouds ();
        Destroy(GEInstantiateProgressBarTimerGame);
        Destroy(GEInstantiateHeartController);
        Instantiator.getInstance ().DestroyAllGameObjects ();
        StopOrthographicCamera ();
        base.ExitGame ();
    }

    public override string getPlayDescription()
    {
        // Describes the move now shown, so move must still index the pool.
        return actualJugadaRespuestas[move].ToString();
    }
    
    /// <summary>
    /// Returns a random spawn point: horizontal mode uses the side zone, and otherwise the top zone
    /// is used, as in SetAnswers.
    /// </summary>
    public Vector3 GetPosition(bool moveHorizontal)
    {
        if(moveHorizontal)
            return new Vector3 (instantiateParachuteModeHorizontalX, Random.Range(instantiateParachuteModeHorizontalStartY,instantiateParachuteModeHorizontalFinishY), 0f);
        
        return new Vector3 (Random.Range (instantiateParachuteModeVerticalStartX, instantiateParachuteModeVerticalFinishX), instantiateParachuteModeVerticalY, 0f);
    }
    
    
    #region BUILDING 
    
    void GenerateBuilding()
    {
        // Picks a random building prefab; the collider is made a trigger so that the shots'
        // OnTriggerEnter2D reacts to it, and the name "GEBuilding" matches their "Building" test.
        var geBuildingInstantiated = Instantiator.getInstance().InstantiateObjectAtPosition(myListBuildingPrefabs[Random.Range(0,myListBuildingPrefabs.Count)], instantiateBuildingStart);
        geBuildingInstantiated.name = "GEBuilding";
        geBuildingInstantiated.GetComponent<Collider2D>().isTrigger = true;
        // After a random delay between startRandomToShowBuilding and endRandomToShowBuilding, the
        // building crosses the screen in timeMoveBuilding seconds, and DestroyBuilding is then
        // called with it.
        LTDescr anim = LeanTween.move(geBuildingInstantiated, instantiateBuildingFinish, timeMoveBuilding);
        anim.setOnComplete(DestroyBuilding).setOnCompleteParam(geBuildingInstantiated).setDelay(Random.Range(startRandomToShowBuilding,endRandomToShowBuilding));
    }

    
    void DestroyBuilding(object objbuilding)
    {
        var geBuildingAux = (GameObject) objbuilding;
        // A building destroyed before its tween ends stops the chain; otherwise it is replaced by
        // a new one, so buildings keep crossing one at a time.
        if (geBuildingAux != null)
        {
            Instantiator.getInstance().DestroyGameObject(geBuildingAux,0f);
            GenerateBuilding();
        }
    }

    public void CrashBuilding()
    {

        // With hearts, a building hit only costs a life and the move goes on; without them, the
        // exercise is failed with no answer passed to FailExercise and is cleared as after a wrong
        // answer.
        if(GEInstantiateHeartController)
            GEInstantiateHeartController.GetComponent<HeartsController> ().RemoveLive ();
        else{
           FailExercise (null);
            float sec = .1f;
            foreach (GameObject geParachuteAux in myListParachute)
            {
                if (geParachuteAux.gameObject != null)
                {
                    geParachuteAux.GetComponent<AnswerControllerLengua5c>().AutoDestroyParachute(sec, true);
                    sec += .2f;
                }
            }


            PauseGameTime (false);
             
            NextExercise (false);
            StartCoroutine (WaitForStartContinueExercise (1f));

        }
    }
    
    #endregion

    #region DISABLE COLLIDERS
    void DisableAllInstantiatedParachutesColliders()
    {
        foreach(GameObject parachute in myListParachute)
        {
            // Destroyed entries test false and are skipped.
            if(parachute)
                parachute.GetComponent<Collider2D>().enabled = false;
        }
    }
    #endregion
    
}
