/*
 * Runs a missing-letter shooting round. Bottles carrying candidate letters are thrown in from both
 * screen edges, and a hit bottle reports back through OnClickButton. Start loads the level's move
 * pool, places the spawn points and the off-screen floor, and after a short delay SetAnswers
 * schedules the throws while SetQuestion shows the word. A right pick fills in the blank, opens
 * the doors and auto-shoots the other bottles; a wrong pick removes a life, and the rest sink.
 * myListBottles and moveResolved are shared between the click handlers and throw coroutines that
 * are still waiting. NextMoving removes each finished move from the pool before drawing the next
 * one.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class LevelControllerLengua4c : LevelController
{
    [Header("PROGRESSBAR")]
    public GameObject progressBarTimerGame;
    private GameObject GEInstantiateProgressBarTimerGame;

    [Header("AUDIOS")]
    public AudioManager audioManager;

    public AudioClip gameMusic;

    public AudioClip acdisparo;
    public AudioClip acgolpe_piedra_cristal;
    public AudioClip acrotura_botella;
    public AudioClip aclanzamiento_botella;

    [Header("EFFECTS GAME")]
    public GameObject geEffectRightAnswer;
    public GameObject geEffectFailAnswer;
    public GameObject geEffectShoot;

    [Header("LIVES")]
    public GameObject GEHeartController;
    private GameObject GEInstantiateHeartController;

    [Header("BOTTLES")]
    public GameObject geBottle;

    private GameObject geGroupBottles, geBackGroundPause, geBackGroundMenuPause, geLeftInstantiate, geRightInstantiate;

    /// <summary>
    /// Counts bottles of the current move that have reached the bottom. BottleTouchDown ends the
    /// turn when it equals the number of answers, and NextMoving resets it.
    /// </summary>
    private int countAnswersDown = 0;
    /// <summary>
    /// Depth from the camera to the background along z. It is used as the z of each
    /// ViewportToWorldPoint call, so placed objects land on the background's plane.
    /// </summary>
    private float distance;
    private GameObject geDoorLeft, geDoorRight, geGun;
    private Vector3 vOriginalPositionGun, vOriginalRotationGun;
    private GameObject gePositionEffectShootGun;

    [Header("MOUSE PC")]
    public Texture textureMouseNormalPC;
    public Texture textureMouseClickPC;

    [Header("JUGADAS")]
    private List<JugadaRespuestasGeneral> actualJugadaRespuestas = new List<JugadaRespuestasGeneral>();

    /// <summary>
    /// Bounds of the launch impulse. Start scales both by the difficulty: a difficulty of 0.5 turns
    /// 3 and 4 into 4.5 and 6. Each throw draws a speed between the two.
    /// </summary>
    public float speedBottlesMax = 3.0f;
    public float speedBottlesMin = 4.0f;
    /// <summary>
    /// Bottles of the current move that can still be clicked. The list is emptied once the move is
    /// decided or times out.
    /// </summary>
    private List<GameObject> myListBottles = new List<GameObject>();
    /// <summary>
    /// Set once the current move is decided, so bottles whose throw coroutine is still waiting
    /// arrive already disabled.
    /// </summary>
    private bool moveResolved = false;
    private bool moveAnsweredRight = false;

    public override void Start()
    {
        base.Start();

        KeyListener.StartKeyListener();
        // The event belongs to the type, not the instance; OnDestroy removes this handler so the
        // event holds no reference to a destroyed controller.
        KeyListener.onLeftPressedWithGameObject += OnClick;

        // Levels 1 to 4 each load their own move set, while level 5 mixes all four. NextMoving
        // repeats the same choice when the pool runs out.
        if (level == 1)
            actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[] { 1 }, loadCustomQuestion);
        if (level == 2)
            actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[] { 2 }, loadCustomQuestion);
        if (level == 3)
            actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[] { 3 }, loadCustomQuestion);
        if (level == 4)
            actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[] { 4 }, loadCustomQuestion);
        if (level == 5)
            actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[] { 1, 2, 3, 4 }, loadCustomQuestion);

        

        geBackGroundPause = GameObject.Find("fondo_level");
        geBackGroundMenuPause = GameObject.Find("GEBackgroundMenuPause");
        if (geBackGroundMenuPause != null)
            geBackGroundMenuPause.SetActive(false);

        //GET POSITION OF  GEBackGroundPause
        distance = (geBackGroundPause.transform.position - Camera.main.transform.position).z;

        //INSTANTIATE TO PARENT
        if (!level5Bonus)
        {
            // No heart controller exists in the bonus level, so the null check in FailExercise
            // skips the life loss there.
            GEInstantiateHeartController = Instantiate(GEHeartController);
            GEInstantiateHeartController.transform.parent = gameObject.transform;
            GEInstantiateHeartController.GetComponent<HeartsController>().levelcontroller = this;
        }

        GEInstantiateProgressBarTimerGame = Instantiate(progressBarTimerGame);
        GEInstantiateProgressBarTimerGame.GetComponent<ProgressBarTimerGameController>().Level = gameObject;

        audioManager = GameObject.Find("_AudioManager").GetComponent<AudioManager>();

        // Each clip is registered under the key that PlayFX uses later.
        audioManager.AddFX("disparo", acdisparo);
        audioManager.AddFX("golpe_piedra_cristal", acgolpe_piedra_cristal);
        audioManager.AddFX("rotura_botella", acrotura_botella);
        audioManager.AddFX("lanzamiento_botella", aclanzamiento_botella);        

        audioManager.AddMusica(gameMusic);
        audioManager.PlayMusica();

        menuGames.menuGamesPanelGame.uiTextQuestion.resizeTextMaxSize = 18;

        // The integer Random.Range excludes its upper bound, so move is always a valid index into
        // the pool.
        move = UnityEngine.Random.Range(0, actualJugadaRespuestas.Count);

        geGroupBottles = Instantiator.getInstance().InstantiateObjectAtOrigin(new GameObject());
        geGroupBottles.name = "GEGroupBottles";

        GameObject geGameBackGround = GameObject.Find("GEGameBackGround");
        StartOrthographicCamera(geGameBackGround);

        //MOVE DOWN_BORDER TO CORRECT POSITION
        GameObject geDownBorder = GameObject.Find("GEDownBorder");
        // A viewport y of -0.3 puts the bottom border below the visible area.
        geDownBorder.transform.position = Camera.main.ViewportToWorldPoint(new Vector3(0.5f, -0.3f, distance));

        //GET REFERENCES TO DOORS
        geDoorLeft = GameObject.Find("GEDoorLeft");
        geDoorRight = GameObject.Find("GEDoorRight");
        geGun = GameObject.Find("GEGun");
        gePositionEffectShootGun = GameObject.Find("GEPositionEffectShootGun");

        //GET GEINSTANTIATE AND SET POSITION
        geLeftInstantiate = GameObject.Find("GELeftInstantiate");
        // Viewport x values of -0.05 and 1.05 place the two spawn points just past the left and
        // right edges, at 30% of the screen height.
        geLeftInstantiate.transform.position = Camera.main.ViewportToWorldPoint(new Vector3(-0.05f, 0.3f, distance));

        geRightInstantiate = GameObject.Find("GERightInstantiate");
        geRightInstantiate.transform.position = Camera.main.ViewportToWorldPoint(new Vector3(1.05f, 0.3f, distance));

        // Saved so that ExitGame can put the gun back after cancelling its tweens.
        vOriginalPositionGun = geGun.transform.position;
        vOriginalRotationGun = geGun.transform.localEulerAngles;

        speedBottlesMax += speedBottlesMax * getActualDifficulty();
        speedBottlesMin += speedBottlesMin * getActualDifficulty();

        // An endless drift tween; the tweens in ShootGun run on top of it.
        LeanTween.move(geGun, new Vector2(geGun.transform.position.x + 0.3f, geGun.transform.position.y + 0.3f), 2.5f).setEase(LeanTweenType.easeInOutQuad).setLoopPingPong();

        StartCoroutine(WaitForStartSecuencialSpeak(0.5f));
    }

    public override void OnDestroy()
    {
        KeyListener.onLeftPressedWithGameObject -= OnClick;
        base.OnDestroy();
    }

    /// <summary>
    /// A click that hits no object fires the gun as a plain shot. Clicks on objects do nothing
    /// here.
    /// </summary>
    private void OnClick(Vector3 position, GameObject clickedObject)
    {
        if (clickedObject != null)
            return;

        ShootGun();
    }

    /// <summary>
    /// Starts the first move after the delay. In the bonus level, the timer is resumed and the time
    /// for each exercise is set first.
    /// </summary>
    private IEnumerator WaitForStartSecuencialSpeak(float sec)
    {
        yield return new WaitForSeconds(sec);
        startGame = true;

        if (level5Bonus)
        {
            ContinueGameTime();
            CalculateGravityThrowLevel5();
        }

        SetAnswers(actualJugadaRespuestas[move]);
        SetQuestion(actualJugadaRespuestas[move].pregunta);
    }

    public override void Update()
    {
        if (!waitToFinish)
            base.Update();
    }

    private void SetQuestion(string pregunta)
    {
        List<string> listQuestion = new List<string>();
        listQuestion.Add(pregunta); 

        menuGames.menuGamesPanelGame.SetTextQuestion(UtilsCustom.getInstance().TextColorAndPutInLine("¿QUÉ LETRA  FALTA?", listQuestion, "#09FF00", "#FFFFFF", 0, -1, 70));
    }

    /// <summary>
    /// Fills the blank: every "_" in the question is replaced by the first correct answer, and the
    /// word is shown in a different color than in SetQuestion.
    /// </summary>
    private void ResetQuestion(JugadaRespuestasGeneral listRespuestasAux)
    {
        string pregunta = listRespuestasAux.pregunta;
        pregunta = pregunta.Replace("_", listRespuestasAux.respuestas[listRespuestasAux.indicerespuestacorrecta[0]].ToString());

        List<string> listQuestion = new List<string>();
        listQuestion.Add(pregunta);

        menuGames.menuGamesPanelGame.SetTextQuestion(UtilsCustom.getInstance().TextColorAndPutInLine("¿QUÉ LETRA  FALTA?", listQuestion, "#09FF00", "#A9E2F3", 0, -1, 70));
    }

    private void SetAnswers(JugadaRespuestasGeneral ListRespuestasAux)
    {
        // Per-move state is reset before the new throws are scheduled.
        myListBottles = new List<GameObject>(); ;
        moveResolved = false;
        moveAnsweredRight = false;

        List<Answer> list = new List<Answer>();
        Answer myAnswer = new Answer();
        for (int i = 0; i < ListRespuestasAux.respuestas.Count; i++)
        {
            myAnswer = new Answer();
            myAnswer.setAnswer(ListRespuestasAux.respuestas[i].ToString());
            myAnswer.setAnswerIndex(i);

            list.Add(myAnswer);
        }

        // Shuffled scheduling: each pass takes a random entry from those left and throws it 0.3 s
        // after the previous one. With four answers, throws happen at 0, 0.3, 0.6 and 0.9 s in
        // random order.
        int length = list.Count;
        for (int i = 0; i < length; i++)
        {
            int r = UnityEngine.Random.Range(0, (length - i));
            StartCoroutine(WaitForThrowBottle(list[r], i * 0.3f));
            list.RemoveAt(r);
        }
    }

    private IEnumerator WaitForThrowBottle(Answer answerAux, float sec)
    {
        yield return new WaitForSeconds(sec);
        var geBottleInstantiate = Instantiator.getInstance().InstantiateObject(geBottle);

        // Left or right is chosen with even odds. The left spawn is tilted by minus 40 to 55
        // degrees and the right by plus, so the impulse along the tilted up axis aims upward and
        // inward from each edge.
        float rand = UnityEngine.Random.Range(0f, 1f);
        float randr = UnityEngine.Random.Range(40f, 55f);
        if (rand <= 0.5f)
        {
            geLeftInstantiate.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, -randr));
            geBottleInstantiate.transform.position = geLeftInstantiate.transform.position;
            geBottleInstantiate.transform.rotation = geLeftInstantiate.transform.rotation;
        }
        else
        {
            geRightInstantiate.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, randr));
            geBottleInstantiate.transform.position = geRightInstantiate.transform.position;
            geBottleInstantiate.transform.rotation = geRightInstantiate.transform.rotation;
        }

        geBottleInstantiate.GetComponent<BottleControllerLengua4c>().lvlController = this;
        geBottleInstantiate.GetComponentInChildren<TextMesh>().text = answerAux.getAnswer();
        geBottleInstantiate.GetComponent<BottleControllerLengua4c>().answerIndex = answerAux.getAnswerIndex();
        geBottleInstantiate.GetComponent<Rigidbody2D>().gravityScale = getActualDifficulty();

        float vel = UnityEngine.Random.Range(speedBottlesMax, speedBottlesMin);
        // Velocity is cleared so the impulse alone sets the speed.
        geBottleInstantiate.GetComponent<Rigidbody2D>().velocity = new Vector2(0,0);
        geBottleInstantiate.GetComponent<Rigidbody2D>().AddForce(geBottleInstantiate.transform.localRotation * Vector2.up * vel, ForceMode2D.Impulse);

        audioManager.PlayFX("lanzamiento_botella");

        // A bottle thrown after the move was decided never joins myListBottles. After a right
        // answer it is shot 0.3 s later; after a wrong one it just sinks with gravity 0.5.
        if (moveResolved)
        {
            geBottleInstantiate.GetComponent<BottleControllerLengua4c>().DisableTouch();
            if (moveAnsweredRight)
            {
                geBottleInstantiate.GetComponent<Collider2D>().enabled = false;
                StartCoroutine(AutoShootGun(geBottleInstantiate, 0.3f));
            }
            else
                geBottleInstantiate.GetComponent<Rigidbody2D>().gravityScale = 0.5f;
        }
        else
            myListBottles.Add(geBottleInstantiate);
    }

    private void NextMoving()
    {
        // In the bonus level, each new move sets a minimum time of 5 and resets the bonus timer.
        if (level5Bonus)
        {
            SetMinTimeExcersice(5.0f);
            CalculateGravityThrowLevel5();
        }

        countAnswersDown = 0;
        
        // Removing the used move means no move repeats until the pool is empty, at which point the
        // level's full list is loaded again.
        actualJugadaRespuestas.RemoveAt(move);
        if (actualJugadaRespuestas.Count == 0)
        {
            if (level == 1)
                actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[] { 1 }, loadCustomQuestion);
            if (level == 2)
                actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[] { 2 }, loadCustomQuestion);
            if (level == 3)
                actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[] { 3 }, loadCustomQuestion);
            if (level == 4)
                actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[] { 4 }, loadCustomQuestion);
            if (level == 5)
                actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[] { 1, 2, 3, 4 }, loadCustomQuestion);
        }

        move = UnityEngine.Random.Range(0, actualJugadaRespuestas.Count);

        SetAnswers(actualJugadaRespuestas[move]);
        SetQuestion(actualJugadaRespuestas[move].pregunta);
    }

    public void OnClickButton(GameObject geBottle, int answerindex)
    {
        // The gun fires on every bottle hit, whether the answer is right or wrong.
        ShootGun();

        // Only the first entry of indicerespuestacorrecta counts as right.
        if (answerindex == actualJugadaRespuestas[move].indicerespuestacorrecta[0])
        {
            moveAnsweredRight = true;
            geBottle.GetComponent<BottleControllerLengua4c>().RightBalloon();
            RightPosition(geBottle);
            geDoorRight.GetComponent<Animator>().SetTrigger("OpenDoor");
            geDoorLeft.GetComponent<Animator>().SetTrigger("OpenDoor");            
        }
        else
        {
            audioManager.PlayFX("golpe_piedra_cristal");

            FailExercise(geBottle);
            SpeedGravityAllInstantiatedBottles();
        }

        // This must run after RightPosition, which needs the other bottles still in myListBottles
        // to auto-shoot them. It then clears the list and sets moveResolved.
        DisableAllInstantiatedBottles();
    }

    public override void RightPosition(GameObject GEButton = null)
    {
        // GEButton's position is read straight away, so this override needs a non-null bottle.
        Instantiate(geEffectShoot, GEButton.transform.position, Quaternion.identity);

        ResetQuestion(actualJugadaRespuestas[move]);

        PauseGameTime();

        base.RightPosition(GEButton);

        //GO TO NEXT EXERSICE SUCCESUFULL
        base.NextExercise();

        // The clicked bottle is dropped from the list, and the others are shot 0.3 s apart: three
        // left are shot at 0.3, 0.6 and 0.9 s.
        myListBottles.Remove(GEButton);

        float delayAddValue = 0.3f;
        foreach (GameObject item in myListBottles)
        {
            if (item != null)
                item.GetComponent<Collider2D>().enabled = false;
            StartCoroutine(AutoShootGun(item, delayAddValue));
            delayAddValue += 0.3f;
        }

        FinishTurnGame();
    }

    /// <summary>
    /// Unlike RightPosition, this path does not call FinishTurnGame. In the code here, the turn
    /// then ends through BottleTouchDown once every bottle of the move has landed.
    /// </summary>
    public override void FailExercise(GameObject GEButton)
    {
        if (GEInstantiateHeartController)
        {
            GEInstantiateHeartController.GetComponent<HeartsController>().RemoveLive();
        }

        if (GEButton != null)
        {
            Instantiate(geEffectFailAnswer, GEButton.transform.position, Quaternion.identity);
        }

        PauseGameTime();

        base.FailExercise(null);
        base.NextExercise(false);
    }

    private void FinishTurnGame()
    {
        StartCoroutine(WaitForStartContinueExercise(1.0f));
    }

    public override void NextExerciseBonus5Level(bool timeout, bool excersiceRight)
    {
        base.NextExerciseBonus5Level(timeout, excersiceRight);

        // On timeout, the exercise counts as failed, and any bottles still in play stop taking
        // clicks and sink.
        if (timeout)
        {
            PauseGameTime();
            base.NextExercise(false);
            Vibrate();

            foreach (GameObject item in myListBottles)
            {
                if (item != null)
                    item.GetComponent<BottleControllerLengua4c>().DisableTouch();
                if (item != null)
                    item.GetComponent<Rigidbody2D>().gravityScale = 0.5f;
            }
            myListBottles.Clear();
        }

        GEInstantiateProgressBarTimerGame.GetComponent<ProgressBarTimerGameController>().ResetProgressTime();

        PauseGameTime();
    }

    /// <summary>
    /// The bonus level always goes on to a new move. Otherwise, when exerciseNow has reached
    /// exercise, no move is loaded and only startGame is set.
    /// </summary>
    private IEnumerator WaitForStartContinueExercise(float sec)
    {
        yield return new WaitForSeconds(sec);
        if (level5Bonus)
        {
            StartCoroutine(WaitForNextMoving(1.0f));
        }
        else
        {
            if(exerciseNow == exercise)
            {
                startGame= true;
            }
            else
            {
                StartCoroutine(WaitForNextMoving(1.0f));
            }
        }
    }

    private IEnumerator WaitForNextMoving(float sec)
    {
        yield return new WaitForSeconds(sec);
        ContinueGameTime();
        NextMoving();
    }

    public override void ExitGame()
    {
        audioManager.Destroy();

        LeanTween.cancel(geGun);
        geGun.transform.position = vOriginalPositionGun;
        geGun.transform.localEulerAngles = vOriginalRotationGun;

        Destroy(GEInstantiateProgressBarTimerGame);
        Destroy(GEInstantiateHeartController);

        Instantiator.getInstance().DestroyAllGameObjects();

        StopOrthographicCamera();
        if (geBackGroundMenuPause != null)
            geBackGroundMenuPause.SetActive(true);
        base.ExitGame();
    }

    public override string getPlayDescription()
    {
        return actualJugadaRespuestas[move].ToString();
    }

    /// <summary>
    /// Recoil: the gun rotates and lifts 0.5 over 0.05 s. After a 0.1 s delay it rotates again and
    /// returns, and a shot effect appears at the muzzle point.
    /// </summary>
    private void ShootGun()
    {
        audioManager.PlayFX("disparo");

        // Captured before the tweens start, so the gun returns to where it was when fired.
        Vector3 vOriginalPosition = geGun.transform.position;

        float timeAnimation = 0.05f;
        LeanTween.rotateZ(geGun, 268.69f, timeAnimation);
        LeanTween.move(geGun, new Vector3(geGun.transform.position.x, geGun.transform.position.y + 0.5f, geGun.transform.position.z), timeAnimation).setEase(LeanTweenType.easeOutQuad);
        LeanTween.rotateZ(geGun, 282.82f, timeAnimation).setDelay(timeAnimation + timeAnimation);
        LeanTween.move(geGun, vOriginalPosition, timeAnimation).setEase(LeanTweenType.easeInQuad).setDelay(timeAnimation + timeAnimation);
        Instantiator.getInstance().InstantiateObjectAsChildrenAtPosition(geEffectShoot, geGun, gePositionEffectShootGun.transform.position);
    }

    /// <summary>
    /// A bottle may be destroyed before the delay ends, so it is null-checked before RightBalloon.
    /// </summary>
    private IEnumerator AutoShootGun(GameObject item, float delay = 0.5f)
    {
        yield return new WaitForSeconds(delay);

        ShootGun();

        if (item != null)
            item.GetComponent<BottleControllerLengua4c>().RightBalloon();
    }

    /// <summary>
    /// When the count reaches the number of answers, every bottle of the move has landed: time is
    /// paused and the turn finishes.
    /// </summary>
    public void BottleTouchDown()
    {
        countAnswersDown++;
        if(countAnswersDown == actualJugadaRespuestas[move].respuestas.Count)
        {
            PauseGameTime();

            timeToHitExercise = Time.deltaTime;
            FinishTurnGame();
        }
    }

    /// <summary>
    /// Also sets moveResolved, so throws that are still waiting arrive disabled.
    /// </summary>
    private void DisableAllInstantiatedBottles()
    {
        foreach (GameObject item in myListBottles)
        {
            if (item != null)
                item.GetComponent<BottleControllerLengua4c>().DisableTouch();
        }
        myListBottles.Clear();
        moveResolved = true;
    }

    /// <summary>
    /// Every bottle still in the list gets a gravity scale of 0.5.
    /// </summary>
    private void SpeedGravityAllInstantiatedBottles()
    {
        foreach (GameObject item in myListBottles)
        {
            if (item != null)
                item.GetComponent<Rigidbody2D>().gravityScale = 0.5f;
        }
    }

    /// <summary>
    /// The time for each bonus exercise is speedBottlesMin times 1.5: a scaled minimum of 6 gives
    /// 9. The progress bar is then reset to match.
    /// </summary>
    private void CalculateGravityThrowLevel5()
    {
        timelevel5BonusExercise = speedBottlesMin * 1.5f;

        GEInstantiateProgressBarTimerGame.GetComponent<ProgressBarTimerGameController>().ResetProgressTime();
    }
}
