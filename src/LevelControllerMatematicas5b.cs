/*
 * Runs a math quiz round as a shooter: the player's ship near the bottom of the screen faces
 * answer enemies that fly in from a side, plus a swaying grid of mini enemies that shoot back.
 * Start loads the question set for the level and places the borders, ship, blocks and sounds.
 * After a short wait, WaitForStartGame builds the mini enemies and shows the first question with
 * its answers. OnClickButton takes a chosen answer object and its index, then either applies a
 * star bonus or judges the answer, clears every answer and draws the next question through
 * WaitForStartContinueExercise, WaitForNextMoving and NextMoving. The fields move, exercise,
 * exerciseNow, startGame and level5Bonus come from LevelController and steer that loop; in the
 * bonus mode no hearts exist and a timeout counts as a failure.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LevelControllerMatematicas5b : LevelController {

    [Header ("PROGRESSBAR")]
    public GameObject progressBarTimerGame;
    /// <summary>
    /// Spawned copy of progressBarTimerGame. NextMoving and NextExerciseBonus5Level reset its time.
    /// </summary>
    GameObject geInstantiateProgressBarTimerGame;

    [Header ("AUDIOS")]
    public AudioManager audioManager;
    public AudioClip hitSound;
    public AudioClip failSound;
    public AudioClip cogerEstrellaSound;
    public AudioClip golpeNaveSound;
    public AudioClip propulsionNaveSound;
    public AudioClip bulletShoot;
    public AudioClip gameMusic;

    [Header ("EFFECTS GAME")]
    public GameObject GEEffectRightAnswer;
    public GameObject GEEffectFailAnswer;
    public GameObject GEEffectFailExplocionAnswer;

    [Header ("LIVES")]
    public GameObject GEHeartController;
    /// <summary>
    /// Created only when level5Bonus is false. Every later check on it therefore skips adding or
    /// removing lives in the bonus mode.
    /// </summary>
    GameObject geInstantiateHeartController;

    [Header ("SPECIFIC GAME")]
    public Sprite spriteBackGround;
    public GameObject GEStarBonus;
    /// <summary>
    /// Bonus banner. ShowBonusPanel slides it in, and WaitUntilBonusTextHidden hides it again and
    /// puts it back in place.
    /// </summary>
    GameObject textoBonus;
    /// <summary>
    /// TextMesh of the banner's child named "questiontext". BonusStar writes into it, and it is
    /// emptied when the banner hides.
    /// </summary>
    TextMesh bonustext;
    public GameObject GEEffectStar;

    /// <summary>
    /// Ship scale captured right after spawning. The squash tweens shrink the ship to 0.8 of its
    /// current scale and then return it to this value.
    /// </summary>
    Vector3 shipOriginalScale;
    public GameObject geShip;
    GameObject geInstantiateShip;

    GameObject geBackGroundMenuPause;
    public Vector2 speedBulletShip;
    /// <summary>
    /// Z offset from the camera to the "fondo_level" background. Every ViewportToWorldPoint call
    /// uses it as depth, so viewport positions land on the background's plane.
    /// </summary>
    float distance;
    /// <summary>
    /// Horizontal spacing between mini enemy columns. wordpositionMiniEnemies fills it before the
    /// grid is built.
    /// </summary>
    Vector2 distancebox;
    /// <summary>
    /// Seconds for each slide of the bonus banner, and also the wait before the banner is reset.
    /// </summary>
    double timeHideBonus = 0.5f;

    [Header ("MINI ENEMY SETTINGS")]
    public float timeSpeedGroupMiniEnemies = 1.5f;

    public int totalMiniEnemiesColumns;
    public int totalMiniEnemiesRows;
    public float minTimeToShootMiniEnemies;
    public float maxTimeToShootMiniEnemies;
    /// <summary>
    /// Mini enemies in row-major order, so row r, column c sits at index r *
    /// totalMiniEnemiesColumns + c. CalculateNextMiniEnemyShoot depends on that layout.
    /// </summary>
    List<GameObject> myListGEMiniEnemies;
    public GameObject geMiniEnemy;
    GameObject geInstantiateGroupMiniEnemies;

    [Header ("ENEMY SETTINGS")]
    GameObject[] geAnswers;
    public GameObject geAnswerLevel;
    public float speedMoveEnemyAnswer = 12f;
    /// <summary>
    /// Set by SetAnswers and read by the animation methods. It picks the side that answers enter
    /// from and the edge that stars drift toward.
    /// </summary>
    bool startEnemyAnswerLeft;
    Vector3 instantiateEnemyLeft;
    Vector3 instantiateEnemyRight;
    /// <summary>
    /// Viewport x fractions given to answer enemies by spawn order; entry i is answer i's slot.
    /// </summary>
    List<float> positions = new List<float> { };
    /// <summary>
    /// Source of the slots. SetAnswers empties it while filling positions, so only the first call
    /// shuffles and later questions reuse that order.
    /// </summary>
    List<float> positionsAux = new List<float> { 0.25f, 0.5f, 0.75f };
    /// <summary>
    /// Questions still available in this level. NextMoving removes each one after it is played, and
    /// move indexes the current one.
    /// </summary>
    List<JugadaRespuestasGeneral> actualJugadaRespuestas = new List<JugadaRespuestasGeneral> { };

    [Header ("PARAMETERS SHIP")]
    public float maxSpeedShip = 12f;
    public float minSpeedShip = 5f;
    public float standarSpeedShip = 10f;
    public float accelerationShip = 7f;
    public float decelerationShip = 5f;

    public GameObject geBlock;

    public GameObject geEffectVortice;

    public override void Start(){
        base.Start();
        // Levels 1 to 4 each load their own move set, and level 5 draws from all four sets
        // together.
        if(level == 1){
            actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[]{1}, loadCustomQuestion, false);
        }
        if(level == 2){
            actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[]{2}, loadCustomQuestion, false);
        }
        if(level == 3){
            actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[]{3}, loadCustomQuestion, false);
        }
        if(level == 4){
            actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[]{4}, loadCustomQuestion, false);
        }
        if(level == 5){
            actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[]{1,2,3,4}, loadCustomQuestion, false);
        }
        KeyListener.StartKeyListener();

        StartOrthographicCamera(4f, true, Vector3.zero);

        geInstantiateProgressBarTimerGame = Instantiator.getInstance().InstantiateObject(progressBarTimerGame);
        geInstantiateProgressBarTimerGame.GetComponent<ProgressBarTimerGameController>().Level = gameObject;

        if(!level5Bonus){
            geInstantiateHeartController = Instantiator.getInstance().InstantiateObject(GEHeartController);
            geInstantiateHeartController.transform.parent = gameObject.transform;
            geInstantiateHeartController.GetComponent<HeartsController>().levelcontroller = this;
        }

        GameObject BackGround = GameObject.Find("fondo_level");
        // The z difference between the background and the camera is the depth used for every
        // viewport conversion below.
        distance = (BackGround.transform.position - Camera.main.transform.position).z;

        // The left and right borders sit 5% outside the screen edges, the bottom sits at 10%
        // height and the top at 97%. Together they frame the play area.
        GameObject leftBorder = GameObject.Find("GEBorderLeft");
        leftBorder.transform.position = Camera.main.ViewportToWorldPoint (
            new Vector3(-0.05f, 1, distance));

        GameObject rightBorder = GameObject.Find("GEBorderRight");
        rightBorder.transform.position = Camera.main.ViewportToWorldPoint (
            new Vector3(1.05f, 1, distance));

        GameObject bottom = GameObject.Find("GEBottom");
        bottom.transform.position = Camera.main.ViewportToWorldPoint (
            new Vector3(-0.2f, 0.1f, distance));

        GameObject top = GameObject.Find("GETop");
        top.transform.position = Camera.main.ViewportToWorldPoint (
            new Vector3(0, 0.97f, distance));

        // The ship spawns below the screen at viewport y -0.2 and gets its movement settings.
        // maxSpeed starts at the standard speed, which the speed bonuses later swap.
        geInstantiateShip = Instantiator.getInstance().InstantiateObjectAtPosition(
            geShip,
            new Vector3(0, UtilsCustom.getInstance().ScreenPositionVP(0.5f, -0.2f, "fondo_level").y, 0)
        );
        geInstantiateShip.GetComponent<ShipControllerMatematicas5b>().distance = distance;
        geInstantiateShip.GetComponent<ShipControllerMatematicas5b>().level = this;
        geInstantiateShip.GetComponent<ShipControllerMatematicas5b>().speedBullet = speedBulletShip;
        geInstantiateShip.GetComponent<ShipControllerMatematicas5b>().maxSpeed = standarSpeedShip;
        geInstantiateShip.GetComponent<ShipControllerMatematicas5b>().factorAcceleration = accelerationShip;
        geInstantiateShip.GetComponent<ShipControllerMatematicas5b>().factorDeceleration = decelerationShip;

        // The ship rises to 22% of the screen height over 1 s. Only when that ends does
        // DisableKinematic hand it to physics.
        LeanTween.moveLocalY (
            geInstantiateShip,
            UtilsCustom.getInstance().ScreenPositionVP(0, 0.22f, "fondo_level").y, 1f
        ).setOnComplete(DisableKinematic);
        shipOriginalScale = geInstantiateShip.transform.localScale;

        // The pause background and the bonus text are hidden during play. ExitGame makes both
        // active again.
        geBackGroundMenuPause = GameObject.Find("GEBackgroundMenuPause");
        if(geBackGroundMenuPause != null){
            geBackGroundMenuPause.SetActive(false);
        }
        GameObject geBackGround = GameObject.Find("cielo_matematicas5b");
        geBackGround.GetComponent<SpriteRenderer>().sprite = spriteBackGround;

        textoBonus = GameObject.Find("TextoBonus");
        textoBonus.transform.position = Camera.main.ViewportToWorldPoint (
            new Vector3(0.55f, 0.09f, distance));

        if(textoBonus.transform.childCount > 0){
            foreach (Transform t in textoBonus.transform){
                if(t.gameObject.name.Equals("questiontext")){
                    bonustext = t.gameObject.GetComponent<TextMesh>();
                }
            }
        }
        if(textoBonus != null){
            textoBonus.SetActive(false);
        }

        // Sounds are registered by name; PlayFX later uses "Fail", "Hit" and "CogerEstrella".
        // Propulsion is added as a toggle at volume 0.3.
        audioManager = GameObject.Find ("_AudioManager").GetComponent<AudioManager> ();
		
		audioManager.AddFX("Fail", failSound, 1f);
        audioManager.AddFX("Hit", hitSound, 1f);
        audioManager.AddFX("CogerEstrella", cogerEstrellaSound, 1f);
        audioManager.AddFX("GolpeNave", golpeNaveSound, 1f);
        audioManager.AddFX("bulletShoot", bulletShoot, 1f);
        audioManager.AddToggle ("Propulsion", propulsionNaveSound, 0.3f);
        audioManager.AddMusica (gameMusic);

        audioManager.PlayMusica ();

        // Levels 3 to 5 add two outer blocks at 10% and 90% of the width. Every level gets the
        // three blocks at 30%, 50% and 70%, all at 45% height.
        if(level == 3 || level == 4 || level == 5){
            GameObject geBlockLeft1 = Instantiator.getInstance().InstantiateObjectAtPosition(
                geBlock,
                Camera.main.ViewportToWorldPoint(new Vector3(0.1f, 0.45f, distance))
            );
            SetLevelBlock(geBlockLeft1);
            GameObject geBlockRight1 = Instantiator.getInstance().InstantiateObjectAtPosition(
                geBlock,
                Camera.main.ViewportToWorldPoint(new Vector3(0.9f, 0.45f, distance))
            );
            SetLevelBlock(geBlockRight1);
        }
        GameObject geBlockLeft2 = Instantiator.getInstance().InstantiateObjectAtPosition(
                geBlock,
                Camera.main.ViewportToWorldPoint(new Vector3(0.3f, 0.45f, distance))
        );
        SetLevelBlock(geBlockLeft2);
        GameObject geBlockCenter = Instantiator.getInstance().InstantiateObjectAtPosition(
            geBlock,
            Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 0.45f, distance))
        );
        SetLevelBlock(geBlockCenter);
        GameObject geBlockRight2 = Instantiator.getInstance().InstantiateObjectAtPosition(
            geBlock,
            Camera.main.ViewportToWorldPoint(new Vector3(0.7f, 0.45f, distance))
        );
        SetLevelBlock(geBlockRight2);

        // Answer enemies start 5% beyond either side of the screen, at 75% height.
        instantiateEnemyLeft = Camera.main.ViewportToWorldPoint(
            new Vector3(-0.05f, 0.75f, distance));
        instantiateEnemyRight = Camera.main.ViewportToWorldPoint(
            new Vector3(1.05f, 0.75f, distance));

        // Random.Range with ints excludes the maximum, so the first question is any valid index of
        // the list.
        move = Random.Range(0, actualJugadaRespuestas.Count);
    // When ads are shown, the camera size goes from the 4 set above to 4.25, and the camera is
    // moved to y 2.48.
    if (SystemConfig.getInstance().ShowAds()){
        Camera.main.orthographicSize = 4.25f;
        Camera.main.transform.localPosition = new Vector3(Camera.main.transform.localPosition.x, 2.48f, Camera.main.transform.localPosition.z);
}
        // The gameplay itself begins half a second later, in WaitForStartGame.
        StartCoroutine(WaitForStartGame(0.5f));
    }

    /// <summary>
    /// Runs when the entrance tween ends. Turning isKinematic off lets the Rigidbody2D respond to
    /// physics, and an endless ping-pong tween bobs the ship 0.1 units down and back.
    /// </summary>
    void DisableKinematic(){
        geInstantiateShip.GetComponent<Rigidbody2D>().isKinematic = false;
        LeanTween.moveY(geInstantiateShip, geInstantiateShip.transform.position.y - 0.1f, 0.5f).setLoopPingPong();
    }

    /// <summary>
    /// Block prefabs carry BlockControllerMatematicas5b on their children, and each child gets this
    /// controller as its level. A block with no children is left untouched.
    /// </summary>
    void SetLevelBlock(GameObject geBlockAux){
        if(geBlockAux.transform.childCount > 0){
            foreach (Transform t in geBlockAux.transform){
                t.gameObject.GetComponent<BlockControllerMatematicas5b>().level = this;
            }
        }
    }

    /// <summary>
    /// Sets startGame first, then builds the mini enemies and the answers, and then shows the
    /// question text for the same move. In the bonus mode it also restarts the game timer.
    /// </summary>
    IEnumerator WaitForStartGame(float sec){
        yield return new WaitForSeconds (sec);
        startGame = true;
        CreateMiniEnemies();
        SetAnswers(actualJugadaRespuestas[move]);
        SetQuestion(actualJugadaRespuestas[move].pregunta);
        if(level5Bonus){
            startGame = true;
            ContinueGameTime();
        }
    }

    /// <summary>
    /// Builds the grid under an empty parent placed at the origin, then moves the whole group to
    /// viewport (0.55, 0.5). Rows are stacked upward by the prefab's renderer height.
    /// </summary>
    void CreateMiniEnemies(){
        myListGEMiniEnemies = new List<GameObject>{};
        geInstantiateGroupMiniEnemies = new GameObject();
        geInstantiateGroupMiniEnemies.name = "GroupMiniEnemies";
        geInstantiateGroupMiniEnemies.transform.parent = gameObject.transform;
        geInstantiateGroupMiniEnemies.transform.position = Vector3.zero;
        Vector3 pointA = Vector3.zero;
        wordpositionMiniEnemies(totalMiniEnemiesColumns);
        for (int i = 0; i < totalMiniEnemiesRows; i++){
            pointA.y = i * geMiniEnemy.GetComponent<Renderer>().bounds.size.y;
            for (int j = 0; j < totalMiniEnemiesColumns; j++) {
                GameObject geInstantiateMiniEnemy = Instantiator.getInstance().InstantiateObject(geMiniEnemy);
                geInstantiateMiniEnemy.transform.parent = geInstantiateGroupMiniEnemies.transform;
                // The first column starts columns/2 spacings to the left, using integer division.
                // Each next column adds one spacing. With 5 columns and spacing d, the x values
                // are -2d, -d, 0, d and 2d.
                if (j == 0) {
                    geInstantiateMiniEnemy.transform.position = new Vector2(pointA.x - distancebox.x * (totalMiniEnemiesColumns / 2), pointA.y);
                } else {
                    geInstantiateMiniEnemy.transform.position = new Vector2(myListGEMiniEnemies[myListGEMiniEnemies.Count - 1].transform.position .x + distancebox.x, pointA.y);
                }
                geInstantiateMiniEnemy.GetComponent<MiniEnemyControllerMatematicas5b>().level = this;
                geInstantiateMiniEnemy.GetComponent<MiniEnemyControllerMatematicas5b>().minTimeToShoot = minTimeToShootMiniEnemies;
                geInstantiateMiniEnemy.GetComponent<MiniEnemyControllerMatematicas5b>().maxTimeToShoot = maxTimeToShootMiniEnemies;
                // Only the bottom row (i == 0) starts able to shoot; CalculateNextMiniEnemyShoot
                // hands the shot upward. The third row (i == 2) is made strong, and that applies
                // only when there are at least three rows.
                if(i == 0){
                    geInstantiateMiniEnemy.GetComponent<MiniEnemyControllerMatematicas5b>().canShoot = true;
                }
                if(i == 2){
                    geInstantiateMiniEnemy.GetComponent<MiniEnemyControllerMatematicas5b>().SetStrongEnemy();
                }
                myListGEMiniEnemies.Add(geInstantiateMiniEnemy);
            }
        }
        geInstantiateGroupMiniEnemies.transform.position = Camera.main.ViewportToWorldPoint (
            new Vector3(0.55f, 0.5f, distance));
        StartCoroutine(WaitForStartAnimationMiniEnemies(0));
    }

    /// <summary>
    /// One sway cycle goes left 1.4, right 2.8 and left 1.4 again, which returns the group to its
    /// start x, and then restarts itself. With timeSpeedGroupMiniEnemies at 1.5, the legs take 3 s,
    /// 6 s and 3 s.
    /// </summary>
    IEnumerator WaitForStartAnimationMiniEnemies(float sec){
        yield return new WaitForSeconds (sec);
        LeanTween.moveX (
            geInstantiateGroupMiniEnemies,
            geInstantiateGroupMiniEnemies.transform.position.x - 1.4f, timeSpeedGroupMiniEnemies * 2
        ).setOnComplete(()=>{
            LeanTween.moveX (
                geInstantiateGroupMiniEnemies,
                geInstantiateGroupMiniEnemies.transform.position.x + 2.8f, timeSpeedGroupMiniEnemies * 4
            ).setOnComplete(()=>{
                LeanTween.moveX (
                    geInstantiateGroupMiniEnemies,
                    geInstantiateGroupMiniEnemies.transform.position.x - 1.4f, timeSpeedGroupMiniEnemies * 2
                ).setOnComplete(()=>{
                    StartCoroutine(WaitForStartAnimationMiniEnemies(0));
                });
            });
        });
    }

    /// <summary>
    /// Finds the list index of the given enemy by instance ID, skipping entries that compare equal
    /// to null, as destroyed Unity objects do. If the enemy is not found, the index stays 0.
    /// </summary>
    public void CalculateNextMiniEnemyShoot (GameObject geMiniEnemy){
        int posActualMiniEnemy = 0;
        for (int i = 0; i < myListGEMiniEnemies.Count; i++) {
            if(myListGEMiniEnemies[i] != null){
                if(myListGEMiniEnemies[i].GetInstanceID().Equals(geMiniEnemy.GetInstanceID())){
                    posActualMiniEnemy = i;
                }
            }
        }

        // This looks along the same column for the next live enemy to hand the shot to. The index
        // grows as pos + columns * i, so with 5 columns and pos 2 it checks indices 7, 12, 17 and so on.
        for (int i = 1; i < totalMiniEnemiesRows + 1; i++) {
            // The bounds check runs before the list access. The first live enemy found higher in
            // the same column starts shooting. If none is left, the column stops firing.
            if ( (posActualMiniEnemy + totalMiniEnemiesColumns * i) < myListGEMiniEnemies.Count
            && myListGEMiniEnemies[posActualMiniEnemy + totalMiniEnemiesColumns * i] != null){
                myListGEMiniEnemies[posActualMiniEnemy + totalMiniEnemiesColumns * i].GetComponent<MiniEnemyControllerMatematicas5b>().StartShootBullet();
                break;
            }
        }
    }

    /// <summary>
    /// Sets distancebox to the span P derived from the camera point, times 2 and negated, shrunk by
    /// two spacings and then divided again by the column count. With 5 columns: P/5, then P - 2P/5
    /// = 3P/5, then 3P/25.
    /// </summary>
    void wordpositionMiniEnemies(int totalItems){
        Vector2 canvasForce = Camera.main.ScreenToWorldPoint(new Vector3(0, Camera.main.pixelWidth / 2, distance));
        float edge = 2;
        Vector2 position = -canvasForce * edge;
        distancebox = position/(float)totalItems;
        Vector2 position2 = position - (distancebox * 2);
        distancebox = position2/(float)totalItems;
    }

    public override void Update () {
        if(!waitToFinish){
            base.Update();
        }
    }

    void SetAnswers(JugadaRespuestasGeneral ListRespuestasAux){
        // A 0 sends the answers in from the left and sets startEnemyAnswerLeft; a 1 keeps them on
        // the right side.
        int positionEnemy = Random.Range(0, 2);
        Vector3 instantiatePosition = instantiateEnemyLeft;
        startEnemyAnswerLeft = false;
        if(positionEnemy == 0){
            instantiatePosition = instantiateEnemyRight;
            startEnemyAnswerLeft = true;
        }
        List<Answer> addAnswers = new List<Answer>{};
        for (int i = 0; i < ListRespuestasAux.respuestas.Count; i++){
            Answer answer = new Answer();
            answer.setAnswer(ListRespuestasAux.respuestas[i].ToString());
            answer.setAnswerIndex(i);
            addAnswers.Add(answer);
        }
        int totalRespuestas = addAnswers.Count;
        geAnswers = new GameObject[totalRespuestas];
        // forlist refers to the same list as positionsAux, so each RemoveAt shrinks forlist and
        // ends the loop once all slots have moved into positions.
        List<float> forlist = positionsAux;
        while (forlist.Count > 0) {
            int index = Random.Range(0, forlist.Count);
            positions.Add(forlist[index]);
            positionsAux.RemoveAt(index);
        }
        // addAnswers loses one entry per pass, so the range 0 to totalRespuestas - i always covers
        // exactly the answers still left. This places them in random order.
        for (int i = 0; i < totalRespuestas; i++){
            int index = Random.Range(0, totalRespuestas - i);
            // An answer index of -99 marks a star bonus instead of a real answer. Its bonus type
            // is 1, 2 or 3, because the integer maximum of 4 is excluded.
            if(addAnswers[index].getAnswerIndex() == -99){
                geAnswers[i] = Instantiator.getInstance().InstantiateObjectAtPosition(GEStarBonus, instantiatePosition);
                int bonusType = UnityEngine.Random.Range(1, 4);
                geAnswers[i].GetComponent<EnemyControllerMatematicas5b>().bonusType = bonusType;
            }
            else{
                geAnswers[i] = Instantiator.getInstance().InstantiateObjectAtPosition(geAnswerLevel, instantiatePosition);
            }
            geAnswers[i].GetComponent<EnemyControllerMatematicas5b>().textAnswer = addAnswers[index].getAnswer();
            geAnswers[i].GetComponent<EnemyControllerMatematicas5b>().answerindex = addAnswers[index].getAnswerIndex();
            geAnswers[i].GetComponent<EnemyControllerMatematicas5b>().level = this;
            // The spawn index i serves as the start delay in seconds and as the slot index into
            // positions. Answers therefore enter one second apart.
            StartCoroutine(WaitForStartAnimationEnemyAnswer(geAnswers[i], i));
            addAnswers.RemoveAt(index);
        }
    }

    /// <summary>
    /// The answer may already be destroyed during the delay, for example after an early hit. That
    /// is why the object is checked before it is animated.
    /// </summary>
    IEnumerator WaitForStartAnimationEnemyAnswer(GameObject geEnemyAnswerAux, float sec){
        yield return new WaitForSeconds (sec);
        if(geEnemyAnswerAux != null){
            if(geEnemyAnswerAux.GetComponent<EnemyControllerMatematicas5b>().answerindex != -99){
                AnimationEnemyAnswer(geEnemyAnswerAux, (int)sec);
            }else{
                AnimationStarAnswer(geEnemyAnswerAux);
            }
        }
    }

    /// <summary>
    /// Places the answer at the start side's spawn point and tweens it to the x of its viewport
    /// slot. The last argument scales with the slot fraction: with speed 12, slot 0.25 gives 3 and
    /// slot 0.75 gives 9.
    /// </summary>
    void AnimationEnemyAnswer(object obEnemyAnswer, int sec) {
        GameObject geEnemyAnswerAux = (GameObject)obEnemyAnswer;
        if(geEnemyAnswerAux != null){
            Vector3 enemyPosition = UtilsCustom.getInstance().ScreenPositionVP(
                positions[sec], geEnemyAnswerAux.transform.position.y, geEnemyAnswerAux.name);
            LTDescr tween;
            if(!startEnemyAnswerLeft){
                geEnemyAnswerAux.transform.position = instantiateEnemyRight;
                tween = LeanTweenController.getInstance().MoveObjectsWithCallBack(
                    geEnemyAnswerAux, enemyPosition.x, instantiateEnemyLeft.y,
                    speedMoveEnemyAnswer * positions[sec]);
            }else{
                geEnemyAnswerAux.transform.position = instantiateEnemyLeft;
                tween = LeanTweenController.getInstance().MoveObjectsWithCallBack(
                    geEnemyAnswerAux, enemyPosition.x, instantiateEnemyRight.y,
                    speedMoveEnemyAnswer * positions[sec]);
            }
            // After arrival, each answer ping-pongs around its slot by getActualDifficulty(). Slot
            // index 0 swings to the left, index 1 to the right, and any later index picks a side
            // at random.
            tween.setOnComplete(()=>{
                if(sec == 0){
                    LeanTweenController.getInstance().MoveObjectsPingPong(
                        geEnemyAnswerAux, enemyPosition.x - getActualDifficulty(), instantiateEnemyRight.y,
                        speedMoveEnemyAnswer * positions[sec]);
                }else if(sec == 1){
                    LeanTweenController.getInstance().MoveObjectsPingPong(
                        geEnemyAnswerAux, enemyPosition.x + getActualDifficulty(), instantiateEnemyRight.y,
                        speedMoveEnemyAnswer * positions[sec]);
                }else{
                    int lado = Random.Range(0, 2);
                    if(lado == 0){
                        LeanTweenController.getInstance().MoveObjectsPingPong(
                            geEnemyAnswerAux, enemyPosition.x + getActualDifficulty(), instantiateEnemyRight.y,
                            speedMoveEnemyAnswer * positions[sec]);
                    }else{
                        LeanTweenController.getInstance().MoveObjectsPingPong(
                            geEnemyAnswerAux, enemyPosition.x - getActualDifficulty(), instantiateEnemyRight.y,
                            speedMoveEnemyAnswer * positions[sec]);
                    }
                }
            });
        }
    }

    /// <summary>
    /// Stars get no slot. They ping-pong toward the x of the far screen edge opposite the side
    /// their flag names.
    /// </summary>
    void AnimationStarAnswer(object obStarAnswer) {
        GameObject geStarAnswer = (GameObject)obStarAnswer;
        if(!startEnemyAnswerLeft){
            LeanTweenController.getInstance().MoveObjectsPingPong(geStarAnswer, UtilsCustom.getInstance().ScreenPositionVP(1, 1, geStarAnswer.name).x, instantiateEnemyRight.y, speedMoveEnemyAnswer);
        }else{
            LeanTweenController.getInstance().MoveObjectsPingPong(geStarAnswer, UtilsCustom.getInstance().ScreenPositionVP(0, 0, geStarAnswer.name).x, instantiateEnemyRight.y, speedMoveEnemyAnswer);
        }
    }

    void SetQuestion(string pregunta){
        menuGames.menuGamesPanelGame.SetTextQuestion(pregunta);
    }

    /// <summary>
    /// Shows the question with its blanks replaced by the correct answers, coloured lime.
    /// RightPosition calls it after a correct hit.
    /// </summary>
    void ResetQuestion(JugadaRespuestasGeneral ListRespuestasAux){
        string text = ListRespuestasAux.pregunta;
        string textResize = UtilsCustom.getInstance().ResolveTextSize(text, 60);
        for (int i = 0; i < ListRespuestasAux.indicerespuestacorrecta.Count; i++){
            // Each blank "_____" is filled with the answer at each correct index, in order, and
            // the filled text is shown in lime.
            textResize = textResize.Replace("_____", "<color=lime>" + ListRespuestasAux.respuestas[ListRespuestasAux.indicerespuestacorrecta[i]].ToString() + "</color>");
        }
        menuGames.menuGamesPanelGame.SetTextQuestion(textResize);
    }

    /// <summary>
    /// Drops the finished question so it is not drawn again, then picks a random remaining one and
    /// shows its text and answers. In the bonus mode the minimum time is set to 30 and the timer
    /// bar is reset.
    /// </summary>
    void NextMoving(){
        if(level5Bonus){
            SetMinTimeExcersice(30f);
            geInstantiateProgressBarTimerGame.GetComponent<ProgressBarTimerGameController>().ResetProgressTime();
        }
        actualJugadaRespuestas.RemoveAt(move);
        move = Random.Range(0, actualJugadaRespuestas.Count);
        SetQuestion(actualJugadaRespuestas[move].pregunta);
        SetAnswers(actualJugadaRespuestas[move]);
    }

    /// <summary>
    /// A star (-99) only applies its bonus, hides itself after 0.25 s and squashes the ship, and
    /// play goes on. Any other index ends the question.
    /// </summary>
    public void OnClickButton(GameObject GEButton, int answerindex){
        if(answerindex == -99){
            Instantiator.getInstance().InstantiateObjectAtPosition(GEEffectStar, GEButton.transform.position);
            audioManager.PlayFX("CogerEstrella");
            BonusStar(GEButton.GetComponent<EnemyControllerMatematicas5b>().bonusType);
            StartCoroutine(WaitForDisabledAnswer(GEButton, 0.25f));
            LeanTween.scale(geInstantiateShip, geInstantiateShip.transform.localScale * 0.8f, 0.15f).setEase(LeanTweenType.easeOutQuad);
            LeanTween.scale(geInstantiateShip, shipOriginalScale, 0.15f).setEase(LeanTweenType.easeInQuad).setDelay(0.15f);
        }else{
            // Only the first entry of indicerespuestacorrecta is compared with the chosen index.
            if(answerindex == actualJugadaRespuestas[move].indicerespuestacorrecta[0]){
                RightPosition(GEButton);
                PauseGameTime(false);
                NextExercise(true);
            }else {
                FailExercise(GEButton);
                PauseGameTime(false);
                NextExercise(false);
            }
            // Every answer still present, the chosen one included, leaves an explosion effect that
            // lasts 2 s and is destroyed at once.
            for (int i = 0; i < geAnswers.Length; i++) {
                if(geAnswers[i] != null){
                    Instantiator.getInstance().InstantiateAndDestroyAtPosition(GEEffectFailExplocionAnswer, geAnswers[i].transform.position, 2f);
                    Instantiator.getInstance().DestroyGameObject(geAnswers[i], 0f);
                }
            }
            // Play resumes 2.5 s later, which leaves time for the effects and the filled question.
            StartCoroutine(WaitForStartContinueExercise(2.5f));
        }
    }

    /// <summary>
    /// The banner drops 1 unit and then rises 1.5, so it ends 0.5 above its home. HideBonusPanel
    /// lowers it 1.5 to 1 below home, and WaitUntilBonusTextHidden adds the 1 back.
    /// </summary>
    void ShowBonusPanel(){
        textoBonus.SetActive(true);
        textoBonus.transform.position += Vector3.up * -1;
        LeanTween.moveY(textoBonus, textoBonus.transform.position.y + 1.5f, (float)timeHideBonus).setEase(LeanTweenType.easeOutQuad);
    }

    void HideBonusPanel(){
        LeanTween.moveY(textoBonus, textoBonus.transform.position.y - 1.5f, (float)timeHideBonus).setEase(LeanTweenType.easeInQuad);
        StartCoroutine(WaitUntilBonusTextHidden((float)timeHideBonus));
    }

    IEnumerator WaitUntilBonusTextHidden(float Secs){
        yield return new WaitForSeconds(Secs);
        bonustext.text = string.Empty;
        textoBonus.SetActive(false);
        textoBonus.transform.position += Vector3.up * 1;
    }

    /// <summary>
    /// When all 3 lives are already full, a life bonus becomes speed (2) or slow (3). The integer
    /// Random.Range(2, 4) only yields those two values.
    /// </summary>
    void BonusStar(int typebonus){
        if(typebonus == 1 && geInstantiateHeartController
            && geInstantiateHeartController.GetComponent<HeartsController>().actualLives == 3){
                typebonus = Random.Range(2, 4);
                if(typebonus == 4){
                    typebonus = 3;
                }
        }
        switch (typebonus){
            case 1://VIDA
                 // A life is added only below 3 lives and only when hearts exist. Otherwise
                 // nothing happens and no banner is shown.
                 if (geInstantiateHeartController && geInstantiateHeartController.GetComponent<HeartsController>().actualLives < 3){
                    geInstantiateHeartController.GetComponent<HeartsController>().AddLive();
                    ShowBonusPanel();
                    bonustext.text = LTController.getInstance().getText("matematicas5a_starEffectLive");
                    StartCoroutine(WaitForExitPanelBonus(3f));
                }
                break;
            case 2://SPEED
                // Speed and slow bonuses swap the ship's maxSpeed. After 10 s, WaitForRestartSpeed
                // restores standarSpeedShip and hides the banner.
                geInstantiateShip.GetComponent<ShipControllerMatematicas5b>().maxSpeed = maxSpeedShip;
                StartCoroutine(WaitForRestartSpeed(10));
                ShowBonusPanel();
                bonustext.text = LTController.getInstance().getText("matematicas5a_starEffectFast");
                break;
            case 3://SLOW
                geInstantiateShip.GetComponent<ShipControllerMatematicas5b>().maxSpeed = minSpeedShip;
                StartCoroutine(WaitForRestartSpeed(10));
                ShowBonusPanel();
                bonustext.text = LTController.getInstance().getText("matematicas5a_starEffectSlow");
                break;
        }
    }

    IEnumerator WaitForExitPanelBonus(float sec){
        yield return new WaitForSeconds(sec);
        HideBonusPanel();
    }

    IEnumerator WaitForRestartSpeed(float sec){
        yield return new WaitForSeconds(sec);
        geInstantiateShip.GetComponent<ShipControllerMatematicas5b>().maxSpeed = standarSpeedShip;
        HideBonusPanel();
    }

    /// <summary>
    /// The answer is kept visible for a short moment before it is deactivated, and only if it still
    /// exists.
    /// </summary>
    IEnumerator WaitForDisabledAnswer(GameObject geAnswerRight, float sec){
        yield return new WaitForSeconds (sec);
        if(geAnswerRight != null){
            geAnswerRight.SetActive(false);
        }
    }

    /// <summary>
    /// Plays the hit sound, fills the question, squashes the ship and spawns a 1 s effect at the
    /// answer before calling the base handler. geAnswerRight must not be null here, because its
    /// position is read.
    /// </summary>
    public override void RightPosition(GameObject geAnswerRight = null){
        audioManager.PlayFX("Hit");
        ResetQuestion(actualJugadaRespuestas[move]);
        LeanTween.scale(geInstantiateShip, geInstantiateShip.transform.localScale * 0.8f, 0.15f).setEase(LeanTweenType.easeOutQuad);
        LeanTween.scale(geInstantiateShip, shipOriginalScale, 0.15f).setEase(LeanTweenType.easeInQuad).setDelay(0.15f);
        Instantiator.getInstance().InstantiateAndDestroyAtPosition(GEEffectRightAnswer, geAnswerRight.transform.position, 1f);
        base.RightPosition(geAnswerRight);
        StartCoroutine(WaitForDestroyAnswer(geAnswerRight, 2.5f));
    }

    IEnumerator WaitForDestroyAnswer(GameObject GEAnswerRight, float sec){
        yield return new WaitForSeconds(sec);
        Destroy(GEAnswerRight);
    }

    /// <summary>
    /// Handles the ship being hit: the shock effect is parented to the ship so it follows it. In
    /// the bonus mode a hit counts as a failure and as a timeout; otherwise it costs a life when
    /// hearts exist.
    /// </summary>
    public void DangerShip(GameObject bullet){
        GameObject effectshocking =
        Instantiator.getInstance().InstantiateObjectAtPosition(GEEffectFailAnswer, bullet.transform.position);
        effectshocking.transform.parent = geInstantiateShip.transform;
        if(level5Bonus){
            base.FailExercise(null);
            NextExerciseBonus5Level(true, false);
        }
        if(geInstantiateHeartController){
            geInstantiateHeartController.GetComponent<HeartsController>().RemoveLive();
        }
    }

    public override void FailExercise(GameObject GEButton){
        // Detaches the chosen answer from its parent before it is used for the effect position and
        // the ship's Danger call.
        GEButton.gameObject.transform.parent = null;
        GameObject effectshocking =
        Instantiator.getInstance().InstantiateObjectAtPosition(
            GEEffectFailAnswer,
            geInstantiateShip.GetComponent<ShipControllerMatematicas5b>().geCenterShip.transform.position
        );
        effectshocking.transform.parent = geInstantiateShip.transform;
        if(geInstantiateHeartController){
            geInstantiateHeartController.GetComponent<HeartsController>().RemoveLive();
        }
        geInstantiateShip.GetComponent<ShipControllerMatematicas5b>().Danger(GEButton.transform.position);
        audioManager.PlayFX("Fail");
        // The ship tilts back and forth every 0.1 s and settles at 0 rotation after about 0.7 s.
        LeanTween.rotate(geInstantiateShip, new Vector3(0, 0, 8.58f), 0.1f);
        LeanTween.rotate(geInstantiateShip, new Vector3(0, 0, 354.46f), 0.1f).setDelay(0.1f);
        LeanTween.rotate(geInstantiateShip, new Vector3(0, 0, 8.58f), 0.1f).setDelay(0.2f);
        LeanTween.rotate(geInstantiateShip, new Vector3(0, 0, 354.46f), 0.1f).setDelay(0.3f);
        LeanTween.rotate(geInstantiateShip, new Vector3(0, 0, 8.58f), 0.1f).setDelay(0.4f);
        LeanTween.rotate(geInstantiateShip, new Vector3(0, 0, 354.46f), 0.1f).setDelay(0.5f);
        LeanTween.rotate(geInstantiateShip, new Vector3(0, 0, 0), 0.1f).setDelay(0.6f);
        base.FailExercise(GEButton);
    }

    /// <summary>
    /// The base handler runs first. A timeout repeats the failure feedback, clears the answers and
    /// continues without delay. The timer bar is reset and the game time is resumed in every case.
    /// </summary>
    public override void NextExerciseBonus5Level(bool timeout, bool excersiceRight){
        base.NextExerciseBonus5Level(timeout, excersiceRight);
        if(timeout){
            PauseGameTime(false);
            NextExercise(false);
            Vibrate();
            audioManager.PlayFX("Fail");
            GameObject effectshocking =
            Instantiator.getInstance().InstantiateObjectAtPosition(GEEffectFailAnswer, geInstantiateShip.GetComponent<ShipControllerMatematicas5b>().geCenterShip.transform.position);
            effectshocking.transform.parent = geInstantiateShip.transform;
            LeanTween.rotate(geInstantiateShip, new Vector3(0, 0, 8.58f), 0.1f);
            LeanTween.rotate(geInstantiateShip, new Vector3(0, 0, 354.46f), 0.1f).setDelay(0.1f);
            LeanTween.rotate(geInstantiateShip, new Vector3(0, 0, 8.58f), 0.1f).setDelay(0.2f);
            LeanTween.rotate(geInstantiateShip, new Vector3(0, 0, 354.46f), 0.1f).setDelay(0.3f);
            LeanTween.rotate(geInstantiateShip, new Vector3(0, 0, 8.58f), 0.1f).setDelay(0.4f);
            LeanTween.rotate(geInstantiateShip, new Vector3(0, 0, 354.46f), 0.1f).setDelay(0.5f);
            LeanTween.rotate(geInstantiateShip, new Vector3(0, 0, 0), 0.1f).setDelay(0.6f);
            for (int i = 0; i < geAnswers.Length; i++) {
                if(geAnswers[i] != null){
                    Instantiator.getInstance().InstantiateAndDestroyAtPosition(GEEffectFailExplocionAnswer, geAnswers[i].transform.position, 2f);
                    Instantiator.getInstance().DestroyGameObject(geAnswers[i], 0f);
                }
            }
            StartCoroutine(WaitForStartContinueExercise(0f));
        }
        geInstantiateProgressBarTimerGame.GetComponent<ProgressBarTimerGameController>().ResetProgressTime();
        PauseGameTime(false);
    }

    /// <summary>
    /// Outside the bonus mode, once exerciseNow equals exercise, this only sets startGame and no
    /// next question is drawn. Every other case moves on after 0.5 s.
    /// </summary>
    IEnumerator WaitForStartContinueExercise(float sec){
        yield return new WaitForSeconds (sec);
        if(!level5Bonus && exerciseNow == exercise){
            startGame = true;
        }else{
            StartCoroutine(WaitForNextMoving(0.5f));
        }
    }

    IEnumerator WaitForNextMoving(float sec){
        yield return new WaitForSeconds (sec);
        ContinueGameTime();
        NextMoving();
    }

    /// <summary>
    /// Stops the sounds and the camera setup and destroys the spawned objects. The pause background
    /// and bonus text hidden in Start are made active again before the base exit.
    /// </summary>
    public override void ExitGame(){
        audioManager.Destroy ();
        StopOrthographicCamera();
        Instantiator.getInstance().DestroyAllGameObjects();
        if(geBackGroundMenuPause != null){
            geBackGroundMenuPause.SetActive(true);
        }
        if(textoBonus != null){
            textoBonus.SetActive(true);
        }
        base.ExitGame();
    }

    /// <summary>
    /// Describes the question currently indexed by move.
    /// </summary>
    public override string getPlayDescription(){
		return actualJugadaRespuestas[move].ToString();
	}
}
