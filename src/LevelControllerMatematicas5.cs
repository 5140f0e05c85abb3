/*
 * Runs an arithmetic level in which a question is shown and numbered drops fall one at a time
 * toward a ship, and the drop with the right value has to be caught. Start builds the scene,
 * registers sounds and places markers relative to the camera, and a short coroutine then shows the
 * first question. SetAnswers spawns the correct value and its neighbours, and StartRain releases
 * them through a coroutine that reschedules itself. Each caught drop reaches OnClickButton, which
 * routes to the bonus, RightPosition or FailExercise path, and both answer paths end in
 * FinishExercise, which clears the leftover drops before NextMoving loads the next question. In
 * parallel, chained coroutines alternate white clouds, black clouds and a storm, and FixedUpdate
 * applies the storm's wind to the drops.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class LevelControllerMatematicas5 : LevelController {

    [Header("PROGRESSBAR")]
    public GameObject progressBarTimerGame;
    /// <summary>
    /// Progress bar created in Start and destroyed in ExitGame; NextExerciseBonus5Level resets its
    /// timer.
    /// </summary>
    private GameObject GEInstantiateProgressBarTimerGame;

    [Header("AUDIOS")]
    public AudioManager AudioManager;
    public AudioClip hitSound, failSound, cogerEstrellaSound, golpeNaveSound, lluviaVientoSound, propulsionNaveSound, truenoSound, gameMusic;

    [Header("EFFECTS GAME")]
    public GameObject GEEffectRightAnswer;
    public GameObject GEEffectFailAnswer, GEEffectExplotion, GEEffectSnow, GEEffectSnowMini;
    /// <summary>
    /// Snow effect that exists only when the level starts with storm set; StopStorm and ExitGame
    /// destroy it.
    /// </summary>
    private GameObject GEInstantiateEffectSnow;
    public GameObject GEEffectStar;

    [Header("LIVES")]
    public GameObject GEHeartController;
    /// <summary>
    /// Stays null on level 5, because Start creates hearts only for other levels; FailExercise
    /// checks for null, but BonusStar reads it directly.
    /// </summary>
    private GameObject GEInstantiateHeartController;

    [Header("ANSWERS")]
    public GameObject geAnswerLevel;
    /// <summary>
    /// Drops of the current question, rebuilt by every SetAnswers call; slots become null once a
    /// drop is destroyed, so every loop over the array checks each entry.
    /// </summary>
    private GameObject[] geAnswers;

    private GameObject GEQuestion;

    /// <summary>
    /// Direction of the sky-brightness cycle in Update: false darkens, true brightens.
    /// </summary>
    private bool upColorCloud = false;
    [Header("CLOUDS")]
    private float actualColorCloud = 255f;
    public GameObject GECloud;
    public Sprite spriteCloud1, spriteCloud2, spriteCloud3, spriteCloud4;
    public float maxTimeInstantiateClouds = 5f;

    [Header("DROPS")]
    public float gravityDrop = 0.2f;
    /// <summary>
    /// World X limits for spawning drops in calm weather, taken from viewport 0.04 and 0.96 in
    /// Start.
    /// </summary>
    private float instantiateDropsStart, instantiateDropsFinish;
    public float maxForceRight = 0.5f, maxSpeedWindUp = 0.5f;

    [Header("STORM")]
    public bool storm;
    public float minTimeStartStorm = 10f;
    public float maxTimeStartStorm = 30f;
    public float minTimeStopStorm = 5f;
    public float maxTimeStopStorm = 10f;
    /// <summary>
    /// Delay and start time of the storm timer; Update compares them to switch to black clouds
    /// halfway through the delay.
    /// </summary>
    private float timeToStartStorm, timerResetOffsetStorm;
    /// <summary>
    /// Same pair for the calm-down timer, which Update uses to bring white clouds back halfway
    /// through.
    /// </summary>
    private float timeToStopStorm, timerResetOffsetStopStorm;
    /// <summary>
    /// waitSopStorm and waitStorm are one-shot flags cleared by Update once the switch happens;
    /// showBlackClouds tells the two cloud chains which of them may keep spawning.
    /// </summary>
    private bool waitSopStorm, waitStorm, showBlackClouds;
    /// <summary>
    /// Public, but Start overwrites it with a point just beyond the right edge of the view.
    /// </summary>
    public Vector3 instantiateDropsStartStorm;
    private Vector3 instantiateDropsFinishStorm;
    /// <summary>
    /// While true, FixedUpdate pushes and tilts the drops and new drops spawn off-screen on the
    /// right; stopStorm then eases their tilt back.
    /// </summary>
    public bool startStorm = false;
    private bool stopStorm = false;

    [Header("SHIP")]
    public GameObject GEShip;
    [Header("PARAMETERS SHIP")]
    public float maxSpeedShip = 8f, minSpeedShip = 0.5f, standarSpeedShip = 2f;
    public float accelerationShip = 7f, decelerationShip = 5f;
    /// <summary>
    /// The ship instance and the collider object that caught drops are tweened toward.
    /// </summary>
    private GameObject geInstantiateShip, GEShipCollider;

    [Header("BACKGROUND")]
    private GameObject geBackGroundLevelGame, geBackGroundMenu;

    [Header("SPECIFIC GAME")]
    public bool blockButton = false;
    private bool enabledBonus = false;
    public GameObject GEStarBonus;
    private GameObject textoBonus;
    private TextMesh bonustext;
    public Sprite spriteBackGround;
    /// <summary>
    /// Depth from the camera to the background, used as the z of every ViewportToWorldPoint call so
    /// markers land on the background plane.
    /// </summary>
    private float distance;

    private List<JugadaRespuestasGeneral> actualJugadaRespuestas = new List<JugadaRespuestasGeneral>();
    /// <summary>
    /// Overwritten in Start from the difficulty, so the inspector value does not take effect;
    /// SetAnswers puts half of it, rounded up, above the answer and the same number below.
    /// </summary>
    public int totalRandomAnswer = 8;

    [Header("FAILS ANSWERS")]
    public int minFailsAnswers;

    /// <summary>
    /// Range of the random gap, in seconds, between two drop releases.
    /// </summary>
    public float minTimeInstantiate = 0.15f;
    public float maxTimeInstantiate = 2.15f;

    [Header("SCREEN POSITIONS")]
    public float startXPosition;
    public float finishXPosition;

    [Header("CAMERA")]
    public float minSizeCameraOrthographic = 2.98f;
    public float maxSizeCameraOrthographic = 3.89f;

    public int maxFailsAnswers = 20;

    //Memoria que indica el tiempo que dura la animacion para ocultar el panel del bonus
    private float SegundosOcultarBonus = 0.5f;

    /// <summary>
    /// Setup order matters here. LoadQuestions and the difficulty-based totalRandomAnswer must be
    /// ready before WaitForStartSecuencialSpeak calls SetAnswers 0.5 s later.
    /// </summary>
    public override void Start() {
        base.Start();

        LoadQuestions();

        // Camera size grows with difficulty; for example, at difficulty 0.5 it is Lerp(2.98, 3.89,
        // 0.5) = 3.435, which shows more sky.
        StartOrthographicCamera(Mathf.Lerp(minSizeCameraOrthographic, maxSizeCameraOrthographic, getActualDifficulty()),true, Vector3.zero);

        GEInstantiateProgressBarTimerGame = Instantiate(progressBarTimerGame);
        GEInstantiateProgressBarTimerGame.GetComponent<ProgressBarTimerGameController>().Level = gameObject;

        // Level 5 plays without hearts, so no lives are lost and the life bonus has nothing to
        // work on.
        if (level != 5) {
            GEInstantiateHeartController = Instantiate(GEHeartController);
            GEInstantiateHeartController.transform.parent = gameObject.transform;
            GEInstantiateHeartController.GetComponent<HeartsController>().levelcontroller = this;
        }

        geBackGroundMenu = GameObject.Find("fondo_level");

        distance = geBackGroundMenu.transform.position.z - Camera.main.transform.position.z;

        if (geBackGroundMenu != null) {
            geBackGroundMenu.GetComponent<SpriteRenderer>().enabled = false;
        }

        geBackGroundLevelGame = GameObject.Find("cielo_matematicas5");
        geBackGroundLevelGame.GetComponent<SpriteRenderer>().sprite = spriteBackGround;

        textoBonus = GameObject.Find("TextoBonus");
        if (textoBonus != null) {
            // Puts the bonus panel near the bottom centre, where the ship is placed, finds its
            // "questiontext" child for BonusStar to write into, and hides it until a bonus is
            // shown.
            textoBonus.transform.position = Camera.main.ViewportToWorldPoint(new Vector3(0.55f, 0.09f, distance));

            if (textoBonus.transform.childCount > 0) {
                foreach (Transform child in textoBonus.transform) {

                    if (child.gameObject.name.Equals("questiontext")) {
                        bonustext = child.gameObject.GetComponent<TextMesh>();
                    }
                }
            }
            textoBonus.SetActive(false);
        }

        GameObject GEBorderLeftClouds = GameObject.Find("GEBorderLeftClouds");
        GEBorderLeftClouds.transform.position = Camera.main.ViewportToWorldPoint(new Vector3(-0.45f, 1f, distance));

        GameObject GEContainBottom = GameObject.Find("GEBottom");
        GEContainBottom.transform.position = Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 0f, distance));

        GameObject GEContainBottomEarth = GameObject.Find("GEBottomEarth");
        GEContainBottomEarth.transform.position = Camera.main.ViewportToWorldPoint(new Vector3(0.5f, -0.25f, distance));

        // The off-screen X bounds, 5% beyond each edge, are stored for other components to read.
        startXPosition = Camera.main.ViewportToWorldPoint(new Vector3(-0.05f, 0f, distance )).x;
        finishXPosition = Camera.main.ViewportToWorldPoint(new Vector3(1.05f, 0f, distance)).x;

        AudioManager = GameObject.Find("_AudioManager").GetComponent<AudioManager>();
        // The names registered here are the keys later passed to PlayFX and SetToggle. The two
        // toggles are the looping rain and propulsion sounds, at low volume.
        AudioManager.AddFX("Fail", failSound, 1f);
        AudioManager.AddFX("Hit", hitSound, 1f);
        AudioManager.AddFX("CogerEstrella", cogerEstrellaSound, 1f);
        AudioManager.AddFX("GolpeNave", golpeNaveSound, 1f);
        AudioManager.AddToggle("LluviaViento", lluviaVientoSound, 0.1f);
        AudioManager.AddToggle("Propulsion", propulsionNaveSound, 0.05f);
        AudioManager.AddFX("Trueno", truenoSound, 0.2f);
        AudioManager.AddMusica(gameMusic);

        AudioManager.PlayMusica();

        GameObject GEContainInstantiateDropStart = GameObject.Find("GEInstantiateDropStart");
        GEContainInstantiateDropStart.transform.position = Camera.main.ViewportToWorldPoint(new Vector3(0.04f, 1f, distance));
        instantiateDropsStart = GEContainInstantiateDropStart.transform.position.x;

        GameObject GEContainInstantiateDropFinish = GameObject.Find("GEInstantiateDropFinish");
        GEContainInstantiateDropFinish.transform.position = Camera.main.ViewportToWorldPoint(new Vector3(0.96f, 1f, distance));
        instantiateDropsFinish = GEContainInstantiateDropFinish.transform.position.x;

        // Storm drops spawn beyond the right edge, at viewport x 1.1 to 1.5, shifted further by
        // the wind strength, so the wind can carry them into view. With maxForceRight 0.5, the
        // range is x 1.15 to 1.55.
        instantiateDropsStartStorm = Camera.main.ViewportToWorldPoint(new Vector3(1.1f + maxForceRight*0.1f, 1f, distance));
        instantiateDropsFinishStorm = Camera.main.ViewportToWorldPoint(new Vector3(1.5f + maxForceRight*0.1f, 1f, distance));

        // A level flagged as stormy keeps snow and black clouds for its whole run. Other levels
        // start in calm weather and schedule the start-stop storm cycle.
        if (storm) {
            GEInstantiateEffectSnow = (GameObject)Instantiate(GEEffectSnow, new Vector3(0f, 19.43347f, 1.918243f), Quaternion.identity);
        } else {
            StartCoroutine(WaitForStartStorm(Random.Range(minTimeStartStorm, maxTimeStartStorm)));

            float rand = Random.Range(1f, maxTimeInstantiateClouds);
            StartCoroutine(CloudsWhite(rand));
        }

        GameObject GEBorderLeft = GameObject.Find("GEBorderLeft");
        GEBorderLeft.transform.position = Camera.main.ViewportToWorldPoint(new Vector3(-0.1f, 1f, distance));

        GameObject GEBorderRight = GameObject.Find("GEBorderRight");
        GEBorderRight.transform.position = Camera.main.ViewportToWorldPoint(new Vector3(1.1f, 1f, distance));

        // The ship gets a back-reference so it can report catches; GEShipCollider is the target
        // that caught drops fly into.
        geInstantiateShip = Instantiator.getInstance().InstantiateObjectAtPosition(GEShip, Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 0.09f, distance)));
        geInstantiateShip.GetComponent<ShipControllerMatematicas5>().levelcontrollerMatematicas5a = this;
        GEShipCollider = GameObject.Find("GEShipCollider");

        move = Random.Range(0, actualJugadaRespuestas.Count);

        // Int cast truncates; for example, min 4, max 20 and difficulty 0.5 give Lerp = 12, which
        // gives 6 values above and 6 below the answer.
        totalRandomAnswer = (int)Mathf.Lerp(minFailsAnswers, maxFailsAnswers, getActualDifficulty());

        if (storm) {
            showBlackClouds = true;
            StartCoroutine(CloudsBlack(0f));
        }

        StartCoroutine(WaitForStartSecuencialSpeak(0.5f));

    }
    // Update is called once per frame
    public override void Update() {

        // Once the base class sets waitToFinish, both the base update and all weather logic stop.
        if (!waitToFinish) {
            base.Update();
            // Halfway through the delay before the storm, black clouds take over and the rain loop
            // starts; any pending StopAudioStorm is cancelled so it cannot silence the new storm.
            if (waitStorm && (Time.time - timerResetOffsetStorm) > timeToStartStorm * 0.5f) {
                waitStorm = false;
                StopCoroutine("CloudsWhite");
                showBlackClouds = true;

                CancelInvoke("StopAudioStorm");
                AudioManager.SetToggle("LluviaViento", true);

                StartCoroutine(CloudsBlack(0f));
            } else if (waitSopStorm && (Time.time - timerResetOffsetStopStorm) > timeToStopStorm * 0.5f) {
                waitSopStorm = false;
                StopCoroutine("CloudsBlack");
                showBlackClouds = false;

                StartCoroutine(CloudsWhite(2.5f));
            }

            // Brightness changes by a fixed 0.001 per frame, so the speed depends on the frame
            // rate. Going from 1 down to 0.3 takes about 700 frames before it climbs back.
            if (startGame && storm) {
                if (!upColorCloud) {
                    actualColorCloud -= 0.001f;
                } else {
                    actualColorCloud += 0.001f;
                }

                if (actualColorCloud < 0.3f) {
                    upColorCloud = true;
                }

                if (actualColorCloud > 1f) {
                    upColorCloud = false;
                    actualColorCloud = 1f;
                }

                geBackGroundLevelGame.GetComponent<SpriteRenderer>().color = new Color(actualColorCloud, actualColorCloud, actualColorCloud, 255f);
            }
        }
    }
    /// <summary>
    /// Physics step for the wind. During the storm every live drop is pushed left and up and tilts
    /// at 5°/s until its angle falls to about 337° (−23°). After the storm, angles above 330°
    /// rotate forward until they wrap past 360° to a small value, which the else branch then snaps
    /// to 0.
    /// </summary>
    void FixedUpdate() {
        if (startStorm) {
            if (geAnswers != null) {
                for (int i = 0; i < geAnswers.Length; i++) {
                    if (geAnswers[i] != null) {
                        geAnswers[i].GetComponent<Rigidbody2D>().AddForce(-Vector2.right * maxForceRight * 2f);
                        geAnswers[i].GetComponent<Rigidbody2D>().AddForce(Vector2.up * maxSpeedWindUp);

                        // A drop that has not tilted yet reads exactly 0, so the == 0 test lets it
                        // start; the first step wraps it to just under 360.
                        if (geAnswers[i].transform.localEulerAngles.z > 337.34f || geAnswers[i].transform.localEulerAngles.z == 0f) {
                            geAnswers[i].transform.localEulerAngles = new Vector3(0f, 0f, geAnswers[i].transform.localEulerAngles.z + (-5f) * Time.deltaTime);

                        }
                    }
                }
            }

        } else if (stopStorm) {
            if (geAnswers != null) {
                for (int i = 0; i < geAnswers.Length; i++) {
                    if (geAnswers[i] != null) {
                        if (geAnswers[i].transform.localEulerAngles.z > 330f) {
                            geAnswers[i].transform.localEulerAngles = new Vector3(0f, 0f, geAnswers[i].transform.localEulerAngles.z + 5f * Time.deltaTime);
                        } else {
                            geAnswers[i].transform.localEulerAngles = new Vector3(0f, 0f, 0f);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Turns on the wind in FixedUpdate and plays thunder; the rain loop is turned on separately by
    /// Update.
    /// </summary>
    private void StartStorm() {
        startStorm = true;
        stopStorm = false;

        AudioManager.PlayFX("Trueno");
    }

    /// <summary>
    /// One storm cycle. With sec = 20, the sky starts fading to 0.4 alpha and the wind starts at 5
    /// s (sec − 15), and Update switches to black clouds at 10 s. Five seconds after the wind
    /// starts, levels 1–3 schedule the end of the storm, while levels 4 and 5 keep the storm.
    /// </summary>
    IEnumerator WaitForStartStorm(float sec) {

        waitStorm = true;
        timeToStartStorm = sec;
        timerResetOffsetStorm = Time.time;

        LeanTween.alpha(geBackGroundLevelGame, 0.4f, 5.5f).setDelay(sec - 15f);

        yield return new WaitForSeconds(sec - 15f);

        StartStorm();

        yield return new WaitForSeconds(5f);

        if (level == 1 || level == 2 | level == 3) {
            StartCoroutine(WaitForStopStorm(Random.Range(minTimeStopStorm, maxTimeStopStorm)));
        }
    }

    /// <summary>
    /// Mirror of WaitForStartStorm: Update brings back white clouds halfway through sec, the storm
    /// ends at sec, and the next storm is then scheduled, so the weather keeps cycling.
    /// </summary>
    IEnumerator WaitForStopStorm(float sec) {

        waitSopStorm = true;
        timeToStopStorm = sec;
        timerResetOffsetStopStorm = Time.time;

        yield return new WaitForSeconds(sec);

        showBlackClouds = false;

        StopStorm();

        StartCoroutine(WaitForStartStorm(Random.Range(minTimeStartStorm, maxTimeStartStorm)));
    }

    /// <summary>
    /// Restores full background alpha over 1.5 s and stops the rain loop 2 s later, through Invoke,
    /// so the sound outlasts the wind briefly.
    /// </summary>
    private void StopStorm() {
        if (GEInstantiateEffectSnow != null) {
            Destroy(GEInstantiateEffectSnow);
        }

        LeanTween.alpha(geBackGroundLevelGame, 1f, 1.5f);

        stopStorm = true;
        startStorm = false;
        Invoke("StopAudioStorm", 2f);
    }

    private void StopAudioStorm() {
        AudioManager.SetToggle("LluviaViento", false);
    }

    /// <summary>
    /// Spawns one gray cloud carrying a small snow effect and then reschedules itself every 0.5–1.5
    /// s for as long as showBlackClouds stays true. Setting that flag to false ends the chain at
    /// its next tick.
    /// </summary>
    IEnumerator CloudsBlack(float sec) {
        yield return new WaitForSeconds(sec);
        if (showBlackClouds) {
            int r = Random.Range(0, 4);
            GameObject cloud = null;

            cloud = Instantiate(GECloud) as GameObject;

            switch (r) {
                case 0:
                    cloud.GetComponent<SpriteRenderer>().sprite = spriteCloud1;
                    break;
                case 1:
                    cloud.GetComponent<SpriteRenderer>().sprite = spriteCloud2;
                    break;
                case 2:
                    cloud.GetComponent<SpriteRenderer>().sprite = spriteCloud3;
                    break;
                case 3:
                    cloud.GetComponent<SpriteRenderer>().sprite = spriteCloud4;
                    break;
                default:
                    cloud.GetComponent<SpriteRenderer>().sprite = spriteCloud1;
                    break;
            }

            cloud.GetComponent<SpriteRenderer>().color = Color.gray;

            float randy;
            // Storm-mode clouds stay in the top fifth of the view; during cycle storms they can
            // reach down to 60% of the height.
            if (storm) {
                randy = Random.Range(0.8f, 1f);
            } else {
                randy = Random.Range(0.6f, 1f);
            }

            cloud.transform.position = Camera.main.ViewportToWorldPoint(new Vector3(1.1f, randy, distance));

            GameObject GEEffectMiniSnow = (GameObject)Instantiate(GEEffectSnowMini, new Vector3(0f, 0f, 0f), Quaternion.identity);
            GEEffectMiniSnow.transform.parent = cloud.transform;
            cloud.transform.parent = gameObject.transform;
            GEEffectMiniSnow.transform.localPosition = new Vector3(0f, 0f, 0f);

            // Each cloud crosses from viewport x 1.1 to −1.5 at a fixed height over 35–40 s.
            Vector3 finalpos = Camera.main.ViewportToWorldPoint(new Vector3(-1.5f, randy, distance));
            float randt = Random.Range(35f, 40f);

            LeanTween.move(cloud, finalpos, randt);
            // Random.Range with ints excludes the maximum, so valpha is 0 or 1, and half the
            // clouds pulse their alpha.
            int valpha = Random.Range(0, 2);
            if (valpha == 1) {
                LeanTween.alpha(cloud, 0.7f, 0.5f).setLoopPingPong();
            }
            float rand = 0f;
            rand = Random.Range(0.5f, 1.5f);

            if (showBlackClouds) {
                StartCoroutine(CloudsBlack(rand));
            }
        }
    }

    /// <summary>
    /// White-cloud chain. It spawns only while no black clouds are shown and more than timeGame/4 +
    /// 30 seconds remain; for example, with timeGame 120 that means while more than 60 s are left.
    /// Once either test fails, no next call is queued, and the chain restarts only when Update
    /// starts a new one after a storm.
    /// </summary>
    IEnumerator CloudsWhite(float sec) {
        yield return new WaitForSeconds(sec);
        if (!showBlackClouds && timeLeft > timeGame / 2f - timeGame / 4f + 30f) {
            int r = Random.Range(0, 4);
            GameObject cloud = null;

            cloud = Instantiate(GECloud) as GameObject;

            switch (r) {
                case 0:
                    cloud.GetComponent<SpriteRenderer>().sprite = spriteCloud1;
                    break;
                case 1:
                    cloud.GetComponent<SpriteRenderer>().sprite = spriteCloud2;
                    break;
                case 2:
                    cloud.GetComponent<SpriteRenderer>().sprite = spriteCloud3;
                    break;
                case 3:
                    cloud.GetComponent<SpriteRenderer>().sprite = spriteCloud4;
                    break;
                default:
                    cloud.GetComponent<SpriteRenderer>().sprite = spriteCloud1;
                    break;
            }

            float randy = Random.Range(0.4f, 1f);

            cloud.transform.position = Camera.main.ViewportToWorldPoint(new Vector3(1.1f, randy, distance));

            cloud.transform.parent = gameObject.transform;

            Vector3 finalpos = Camera.main.ViewportToWorldPoint(new Vector3(-1.5f, randy, distance));
            float randt = Random.Range(35f, 40f);

            LeanTween.move(cloud, finalpos, randt);
            float rand = 0f;

            rand = Random.Range(1f, maxTimeInstantiateClouds);

            if (!showBlackClouds) {
                StartCoroutine(CloudsWhite(rand));
            }
        }
    }


    /// <summary>
    /// The 0.5 s wait lets the scene settle before the game clock runs and the first question with
    /// its drops appears.
    /// </summary>
    IEnumerator WaitForStartSecuencialSpeak(float sec) {

        yield return new WaitForSeconds(sec);

        startGame = true;
        ContinueGameTime();

        SetAnswers(actualJugadaRespuestas[move]);
        SetQuestion(actualJugadaRespuestas[move].pregunta + "?");
    }

    /// <summary>
    /// Builds the answer set for one question. It holds the real answer (index 1) plus consecutive
    /// wrong values above and below it (index 0), shuffles them, and creates one drop per value at
    /// the fixed height 18.80517.
    /// </summary>
    private void SetAnswers(JugadaRespuestasGeneral ListRespuestasAux) {

        List<Answer> ListAnswer = new List<Answer>();

        Answer objAnswer = new Answer();

        //Guardamos la respuesta real
        objAnswer.setAnswer(string.Empty + ListRespuestasAux.respuestas[0].ToString());

        int myIntvalue;
        // The parsed value is the centre for the distractors. If parsing fails, myIntvalue is 0,
        // so the wrong values are built around 0.
        if (int.TryParse(ListRespuestasAux.respuestas[0].ToString(), out myIntvalue)) {
            Debug.Log(myIntvalue);
        } else {
            Debug.Log("String could not be parsed.");
        }

        objAnswer.setAnswerIndex(1);
        ListAnswer.Add(objAnswer);

        // The bound is a float, so odd counts round up; for example, totalRandomAnswer 5 gives i =
        // 0, 1, 2, which adds answer+1 to answer+3 here and answer−1 to answer−3 below, for 7
        // drops in total.
        for (int i = 0; i < totalRandomAnswer * 0.5f; i++) {
            objAnswer = new Answer();
            objAnswer.setAnswer(string.Empty + (myIntvalue + 1 + i).ToString());
            objAnswer.setAnswerIndex(0);
            ListAnswer.Add(objAnswer);
        }

        for (int i = 0; i < totalRandomAnswer * 0.5f; i++) {
            objAnswer = new Answer();
            objAnswer.setAnswer(string.Empty + (myIntvalue - 1 - i).ToString());
            objAnswer.setAnswerIndex(0);
            ListAnswer.Add(objAnswer);
        }

        //Nos guardamos el total de respuestas hasta ese momento en una variable
        int totalAnwer = ListAnswer.Count;

        ListAnswer = UtilsCustom.getInstance().RandomOrderAnswerList(ListAnswer);

        geAnswers = new GameObject[totalAnwer];
        for (int i = 0; i < totalAnwer; i++) {

            // Draws from the entries still left, so each answer is used once; index stays within
            // the shrinking list because the bound drops by one on every pass.
            int index = Random.Range(0, (totalAnwer) - i);

            // An entry marked −99 becomes a bonus star; Random.Range(1, 4) gives bonus type 1, 2
            // or 3.
            if (ListAnswer[index].getAnswerIndex() == -99) {
                //Creamos el objeto bonus y le asignamos la posicion  aleatoria
                geAnswers[i] = (GameObject)Instantiate(GEStarBonus, new Vector3(Random.Range(instantiateDropsStart, instantiateDropsFinish), 18.80517f, 0f), Quaternion.identity);

                //Generacion del bonus aleatorio
                int typeBonus = Random.Range(1, 4);

                geAnswers[i].GetComponent<AnswerControllerMatematicas5>().bonusType = typeBonus;
            } else {

                //Creamos el objeto y le asignamos la posicion en el eje X aleatoria
                if (!startStorm) {
                    geAnswers[i] = (GameObject)Instantiate(geAnswerLevel, new Vector3(Random.Range(instantiateDropsStart, instantiateDropsFinish), 18.80517f, 0f), Quaternion.identity);
                } else {
                    geAnswers[i] = (GameObject)Instantiate(geAnswerLevel, new Vector3(Random.Range(instantiateDropsStartStorm.x, instantiateDropsFinishStorm.x), 18.80517f, 0f), Quaternion.identity);
                }

                if (geAnswers[i].transform.childCount > 0) {
                    foreach (Transform child in geAnswers[i].transform) {

                        if (child.gameObject.name.Equals("answertextMatematicas5")) {
                            child.gameObject.GetComponent<TextMesh>().text = ListAnswer[index].getAnswer();
                        }
                    }
                }
            }

            geAnswers[i].GetComponent<Rigidbody2D>().gravityScale = gravityDrop;
            geAnswers[i].GetComponent<AnswerControllerMatematicas5>().lvl = this;
            // The drop keeps its answer index so that OnClickButton can tell the right answer, a
            // wrong one and a bonus apart.
            geAnswers[i].GetComponent<AnswerControllerMatematicas5>().answerindex = ListAnswer[index].getAnswerIndex();
            geAnswers[i].GetComponent<AnswerControllerMatematicas5>().GEEffectExplotion = GEEffectExplotion;


            // Removing the used entry keeps the next draw from picking it again.
            ListAnswer.RemoveAt(index);
        }

        // Clears the block set by the previous answer so the new drop chain can run.
        blockButton = false;
        StartRain();
    }

    private void StartRain() {
        StartCoroutine(WaitForStartDrop(0f));
    }

    /// <summary>
    /// Releases one drop per call by turning off its kinematic flag and marking it downEarth, then
    /// reschedules itself after a random gap. If it picks an already-released drop, it retries on
    /// the next frame. The chain ends when blockButton is set or when the chosen slot has been
    /// destroyed.
    /// </summary>
    IEnumerator WaitForStartDrop(float sec) {

        yield return new WaitForSeconds(sec);
        //Esperamos para teolocar una nueva
        if (!blockButton) {
            int randomdrop = Random.Range(0, geAnswers.Length);
            if (geAnswers[randomdrop] != null) {
                if (!geAnswers[randomdrop].GetComponent<AnswerControllerMatematicas5>().downEarth && geAnswers[randomdrop].GetComponent<Rigidbody2D>().isKinematic) {

                    if (geAnswers[randomdrop] != null) {
                        geAnswers[randomdrop].GetComponent<Rigidbody2D>().isKinematic = false;
                    }

                    if (geAnswers[randomdrop] != null) {
                        geAnswers[randomdrop].GetComponent<AnswerControllerMatematicas5>().downEarth = true;
                    }

                    float randomTime = Random.Range(minTimeInstantiate, maxTimeInstantiate);
                    StartCoroutine(WaitForStartDrop(randomTime));
                } else {
                    StartCoroutine(WaitForStartDrop(0f));
                }
            }

        }
    }

    /// <summary>
    /// Gives other components a spawn point that matches the current weather, using the same ranges
    /// as SetAnswers.
    /// </summary>
    public Vector3 GetPosition() {
        Vector3 position;
        if (!startStorm) {
            //Creamos el objeto y le asignamos la posicion en el eje X aleatoria
            position = new Vector3(Random.Range(instantiateDropsStart, instantiateDropsFinish), 18.80517f, 0f);
        } else {
            //Creamos el objeto y le asignamos la posicion en el eje X aleatoria
            position = new Vector3(Random.Range(instantiateDropsStartStorm.x, instantiateDropsFinishStorm.x), 18.80517f, 0f);
        }

        return position;
    }

    private void SetQuestion(string pregunta) {
        menuGames.menuGamesPanelGame.SetTextQuestion(pregunta);
    }

    /// <summary>
    /// Level 5 mixes the question sets of levels 1–4; any other level number leaves the current
    /// list unchanged.
    /// </summary>
    private void LoadQuestions() {
        if (level == 1) {
            actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new[] { 1 }, loadCustomQuestion, false);
        }
        if (level == 2) {
            actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new[] { 2 }, loadCustomQuestion, false);
        }
        if (level == 3) {
            actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new[] { 3 }, loadCustomQuestion, false);
        }
        if (level == 4) {
            actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new[] { 4 }, loadCustomQuestion, false);
        }

        if (level == 5) {
            actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new[] { 1, 2, 3, 4, }, loadCustomQuestion, false);
        }

    }

    /// <summary>
    /// Removes the question just played before drawing a new one, and reloads the set when the list
    /// runs out, so the draw always has at least one entry to pick from.
    /// </summary>
    private void NextMoving() {
        ContinueGameTime();

        //Quitar jugada que ya hemos mostrado de la lista
        actualJugadaRespuestas.RemoveAt(move);

        //Comprobamos la lista, y si esta vacia la recargamos
        if (actualJugadaRespuestas.Count == 0) {
            LoadQuestions();
        }

        //Indicamos todos los campos a vacio
        menuGames.menuGamesPanelGame.SetTextQuestion(string.Empty);
        //Asignamos un nuevo moving
        move = Random.Range(0, actualJugadaRespuestas.Count);
        SetQuestion(actualJugadaRespuestas[move].pregunta + "?");
        SetAnswers(actualJugadaRespuestas[move]);
    }

    /// <summary>
    /// Handles a drop reaching the ship. The ship stops, the drop shrinks and flies into the ship's
    /// collider to look absorbed, and the answer index then selects the bonus, right or wrong path.
    /// </summary>
    public void OnClickButton(GameObject GEButton, int answerindex) {

        geInstantiateShip.GetComponent<ShipControllerMatematicas5>().StopMovement();

        //Movemos la respuesta pulsada al centro de la nave y la reducimos de tamaño para dar sensacion de absorcion
        if (GEButton != null && GEShipCollider != null) {
            LeanTween.scale(GEButton, new Vector3(0.05f, 0.05f, 0.05f), 0.2f);
            LeanTween.move(GEButton, GEShipCollider.transform.position, 0.25f);
        }

        // A bonus star applies its effect and hides itself after 0.25 s, but it does not end the
        // exercise, so the rest of the drops keep falling.
        if (answerindex == -99) {
            Instantiate(GEEffectStar, GEButton.transform.position, Quaternion.identity);
            Instantiate(GEEffectRightAnswer, GEButton.transform.position, Quaternion.identity);

            AudioManager.PlayFX("CogerEstrella");

            //Efecto del bonus
            BonusStar(GEButton.GetComponent<AnswerControllerMatematicas5>().bonusType);

            //Iniciamos la corutina para desactivar la respuesta
            StartCoroutine(WaitForDisabledAnswer(GEButton, 0.25f));

            //Movimiento de la nave la recibir
            LeanTween.scale(geInstantiateShip, new Vector3(0.1721978f, 0.1719576f, 1f), 0.15f).setEase(LeanTweenType.easeOutQuad);
            LeanTween.scale(geInstantiateShip, new Vector3(0.1306071f, 0.1306071f, 1f), 0.15f).setEase(LeanTweenType.easeInQuad).setDelay(0.15f);

        } else if (answerindex == 1) {
            RightPosition(GEButton);
        } else {
            FailExercise(GEButton);
        }
    }

    /// <summary>
    /// Shifts the panel down one unit and tweens it back up over 0.5 s so it slides in;
    /// HideBonusPanel undoes the shift so the resting position stays the same.
    /// </summary>
    void ShowBonusPanel() {
        textoBonus.SetActive(true);
        textoBonus.transform.position += Vector3.up * -1f;
        LeanTween.moveY(textoBonus, textoBonus.transform.position.y + 1f, SegundosOcultarBonus).setEase(LeanTweenType.easeOutQuad);
    }

    void HideBonusPanel() {
        LeanTween.moveY(textoBonus, textoBonus.transform.position.y - 1f, SegundosOcultarBonus).setEase(LeanTweenType.easeInQuad);
        StartCoroutine(WaitUntilBonusTextHidden(SegundosOcultarBonus));
    }

    /// <summary>
    /// After the slide-out, clears the text, hides the panel and moves it back up one unit, so the
    /// next ShowBonusPanel starts from the original spot.
    /// </summary>
    IEnumerator WaitUntilBonusTextHidden(float Secs) {
        yield return new WaitForSeconds(Secs);
        bonustext.text = string.Empty;
        textoBonus.SetActive(false);
        textoBonus.transform.position += Vector3.up * 1f;
    }
    /// <summary>
    /// A life bonus at full health (3 lives) is rerolled to 2 or 3 so the star still has an effect.
    /// Type 1 adds a life for 3 s of panel display; types 2 and 3 set the ship's max speed to the
    /// fast or slow value for 10 s.
    /// </summary>
    private void BonusStar(int typebonus) {
        enabledBonus = true;

        if (typebonus == 1 && GEInstantiateHeartController.GetComponent<HeartsController>().actualLives == 3) {
            typebonus = Random.Range(2, 4);
            if (typebonus == 4) {
                typebonus = 3;
            }
        }

        switch (typebonus) {
            case 1:
                if (GEInstantiateHeartController.GetComponent<HeartsController>().actualLives < 3) {
                    GEInstantiateHeartController.GetComponent<HeartsController>().AddLive();
                    ShowBonusPanel();
                    bonustext.text = LTController.getInstance().getText("matematicas5a_starEffectLive");
                    StartCoroutine(WaitForExitPanelBonus(3f));
                }
                break;

            case 2:
                geInstantiateShip.GetComponent<ShipControllerMatematicas5>().maxSpeed = maxSpeedShip;
                StartCoroutine(WaitForRestartSpeed(10f));
                ShowBonusPanel();

                bonustext.text = LTController.getInstance().getText("matematicas5a_starEffectFast");
                break;

            case 3:
                geInstantiateShip.GetComponent<ShipControllerMatematicas5>().maxSpeed = minSpeedShip;
                StartCoroutine(WaitForRestartSpeed(10f));
                ShowBonusPanel();
                bonustext.text = LTController.getInstance().getText("matematicas5a_starEffectSlow");
                break;
            default:

                break;
        }
    }

    IEnumerator WaitForExitPanelBonus(float sec) {
        yield return new WaitForSeconds(sec);
        enabledBonus = false;
        HideBonusPanel();
    }

    /// <summary>
    /// Restores the standard speed after the speed bonus and slides the bonus panel away.
    /// </summary>
    IEnumerator WaitForRestartSpeed(float sec) {
        yield return new WaitForSeconds(sec);
        geInstantiateShip.GetComponent<ShipControllerMatematicas5>().maxSpeed = standarSpeedShip;
        enabledBonus = false;
        HideBonusPanel();
    }

    IEnumerator WaitForDisabledAnswer(GameObject GEAnswerRight, float sec) {
        yield return new WaitForSeconds(sec);
        if (GEAnswerRight != null)
            GEAnswerRight.SetActive(false);
    }

    /// <summary>
    /// Shows the full equation, stops further drops and keeps the caught drop out of the cleanup
    /// sweep by clearing autoDestroy; it is destroyed separately 0.25 s later, after the absorb
    /// tween. The ship then pulses bigger and back within 0.3 s.
    /// </summary>
    public override void RightPosition(GameObject GEButton = null) {
        AudioManager.PlayFX("Hit");

        //Mostramos ya la pregunta completa
        menuGames.menuGamesPanelGame.SetTextQuestion(actualJugadaRespuestas[move].pregunta + actualJugadaRespuestas[move].respuestas[0].ToString());

        blockButton = true;
        Instantiate(GEEffectRightAnswer, GEButton.transform.position, Quaternion.identity);

        GEButton.GetComponent<AnswerControllerMatematicas5>().autoDestroy = false;

        StartCoroutine(WaitForDestroyAnswer(GEButton, 0.25f));


        LeanTween.scale(geInstantiateShip, new Vector3(0.1721978f, 0.1719576f, 1f), 0.15f).setEase(LeanTweenType.easeOutQuad);
        LeanTween.scale(geInstantiateShip, new Vector3(0.1306071f, 0.1306071f, 1f), 0.15f).setEase(LeanTweenType.easeInQuad).setDelay(0.15f);

        base.RightPosition(GEButton);

        FinishExercise();
    }

    /// <summary>
    /// Shared ending for right and wrong answers. It advances the exercise count, pauses the clock,
    /// and explodes every remaining drop that still has autoDestroy set; each explosion effect is
    /// removed after 2 s. The next step follows 2.5 s later.
    /// </summary>
    private void FinishExercise() {
        NextExercise(true);
        PauseGameTime(level5Bonus);
        StopCoroutine("WaitForStartDrop");

        for (int i = 0; i < geAnswers.Length; i++) {
            if (geAnswers[i] != null) {
                if (geAnswers[i].GetComponent<AnswerControllerMatematicas5>().autoDestroy) {

                    Destroy((GameObject)Instantiate(geAnswers[i].GetComponent<AnswerControllerMatematicas5>().GEEffectExplotion, geAnswers[i].transform.position, Quaternion.identity), 2f);
                    Destroy(geAnswers[i]);
                }
            }
        }

        StartCoroutine(WaitForStartContinueExercise(2.5f));
    }

    IEnumerator WaitForDestroyAnswer(GameObject GEAnswerRight, float sec) {
        yield return new WaitForSeconds(sec);
        Destroy(GEAnswerRight);
    }

    IEnumerator WaitForStartContinueExercise(float sec) {
        yield return new WaitForSeconds(sec);

        // Without the bonus flag, once exerciseNow equals exercise, only startGame is set and no
        // new question is loaded; in every other case the next question comes 0.5 s later.
        if (!level5Bonus && exerciseNow == exercise) {
            startGame = true;
        } else {
            StartCoroutine(WaitForNextMoving(0.5f));
        }
    }

    IEnumerator WaitForNextMoving(float sec) {
        yield return new WaitForSeconds(sec);
        NextMoving();
    }

    public override void FailExercise(GameObject GEButton) {

        // The fail effect is parented to the drop so it follows it.
        GameObject GEEffectFailAnswerAux = Instantiate(GEEffectFailAnswer, GEButton.transform.position, Quaternion.identity) as GameObject;
        GEEffectFailAnswerAux.transform.parent = GEButton.transform;

        //Restar corazon
        if (GEInstantiateHeartController != null) {
            GEInstantiateHeartController.GetComponent<HeartsController>().RemoveLive();
        }

        LeanTween.rotate(geInstantiateShip, new Vector3(0f, 0f, 8.58f), 0.1f);

        AudioManager.PlayFX("Fail");

        // Wobbles the ship between +8.58° and 354.46° (−5.54°) every 0.1 s and returns it to 0° at
        // 0.6 s, so the shake lasts 0.7 s.
        LeanTween.rotate(geInstantiateShip, new Vector3(0f, 0f, 8.58f), 0.1f);
        LeanTween.rotate(geInstantiateShip, new Vector3(0f, 0f, 354.46f), 0.1f).setDelay(0.1f);
        LeanTween.rotate(geInstantiateShip, new Vector3(0f, 0f, 8.58f), 0.1f).setDelay(0.2f);
        LeanTween.rotate(geInstantiateShip, new Vector3(0f, 0f, 354.46f), 0.1f).setDelay(0.3f);
        LeanTween.rotate(geInstantiateShip, new Vector3(0f, 0f, 8.58f), 0.1f).setDelay(0.4f);
        LeanTween.rotate(geInstantiateShip, new Vector3(0f, 0f, 354.46f), 0.1f).setDelay(0.5f);
        LeanTween.rotate(geInstantiateShip, new Vector3(0f, 0f, 0f), 0.1f).setDelay(0.6f);

        base.FailExercise(GEButton);
        FinishExercise();
    }

    /// <summary>
    /// Tears down everything the level created and restores the menu state, meaning the menu
    /// background and the camera, before the base exit runs.
    /// </summary>
    public override void ExitGame() {

        AudioManager.Destroy();

        // Reactivates the bonus panel, which Start left inactive, before leaving.
        if (textoBonus != null) {
            textoBonus.SetActive(true);
        }

        Destroy(GEInstantiateProgressBarTimerGame);

        if (GEInstantiateHeartController != null) {
            Destroy(GEInstantiateHeartController);
        }

        if (geAnswers != null) {
            for (int i = 0; i < geAnswers.Length; i++) {
                Destroy(geAnswers[i]);
            }
        }

        //Debemos destruir la nave y sus efectos para que al cambiar de nivel dicho objeto no exista
        if (GEInstantiateEffectSnow != null) {
            Destroy(GEInstantiateEffectSnow);
        }
        Instantiator.getInstance().DestroyAllGameObjects();

        geBackGroundMenu.GetComponent<SpriteRenderer>().enabled = true;
        StopOrthographicCamera();

        base.ExitGame();
    }

    public override string getPlayDescription() {
        return actualJugadaRespuestas[move].ToString();
    }

    /// <summary>
    /// On timeout, the current question is dropped as unanswered. The clock is unpaused, the
    /// exercise advances without a right answer, the device vibrates, drops stop, the remaining
    /// drops explode, and the next question loads 0.2 s later.
    /// </summary>
    public override void NextExerciseBonus5Level(bool timeout, bool excersiceRight) {
        base.NextExerciseBonus5Level(timeout, excersiceRight);
        if (timeout) {
            PauseGameTime(false);
            NextExercise(false);

            Vibrate();
            blockButton = true;

            StopCoroutine("WaitForStartDrop");

            for (int i = 0; i < geAnswers.Length; i++) {
                if (geAnswers[i] != null) {
                    if (geAnswers[i].GetComponent<AnswerControllerMatematicas5>().autoDestroy) {
                        Destroy((GameObject)Instantiate(geAnswers[i].GetComponent<AnswerControllerMatematicas5>().GEEffectExplotion, geAnswers[i].transform.position, Quaternion.identity), 2f);
                        Destroy(geAnswers[i]);
                    }
                }
            }

            StartCoroutine(WaitForNextMoving(0.2f));
        }

        // Runs whether or not there was a timeout. It resets the progress bar and sets the pause
        // state from level5Bonus, which overrides the unpause above.
        GEInstantiateProgressBarTimerGame.GetComponent<ProgressBarTimerGameController>().ResetProgressTime();
        PauseGameTime(level5Bonus);
    }
}
