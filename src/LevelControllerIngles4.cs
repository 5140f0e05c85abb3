/*
 * Runs an English quiz level in which the player picks one of four answer eggs and launches it
 * from a hen at a flying saucer. Start loads the question pool, builds the scene and answer eggs,
 * then a coroutine posts the first question. OnClickButton selects an egg, makes the hen jump with
 * a floating copy and hands control to the hen's drag mover. EnterEggOvni compares the arriving
 * egg's answer index with the correct one and routes to RightPosition or FailExercise. Both wait,
 * then call NextMoving, which removes the used question and draws another. Level 5 also
 * cross-fades between four backgrounds in an endless loop.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LevelControllerIngles4 : LevelController
{

    [Header("PROGRESSBAR")]
    public GameObject progressBarTimerGame;
    private GameObject GEInstantiateProgressBarTimerGame;

    [Header("LIVES")]
    public GameObject GEHeartController;
    private GameObject GEInstantiateHeartController;

    [Header("AUDIOS")]
    public AudioManager AudioManager;
    public AudioClip hitSound;
    public AudioClip failSound;
    public AudioClip shootHen;
    public AudioClip eggbreak;
    public AudioClip gameMusic;
    public AudioClip showEggSound;
    public AudioClip eatingChickenSound;
    public AudioClip ovniHitSound;

    [Header("OVNI")]
    public GameObject GEOvni;
    private GameObject GEInstantiateOvni;
    /// <summary>
    /// Gates LoadOvni: while true the next call spawns a saucer. Spawning sets it to false, a
    /// correct egg sets it back to true and a wrong egg keeps it false.
    /// </summary>
    private bool NuevoOvni = true;

    [Header("CHIKENS")]
    public GameObject GEGroupChikens;
    public GameObject[] GEChikens;
    /// <summary>
    /// Index of the next chicken in GEChikens, advanced only by RemoveChiken; GetPositionChiken
    /// compares it with totalChikens.
    /// </summary>
    private int actualChiken;
    private int totalChikens = 4;
    private GameObject GEInstantiateGroupChikens;

    [Header("EGG")]
    public Sprite spriteEggSelect;
    public Sprite spriteEggStandar;
    public bool MostrarHuevoElegido = false;
    public GameObject geHen;
    private Vector3 initEggScale;
    private GameObject eggChanger;
    public bool canReceiveEggs = true;
    public GameObject PrefabHuevoFlotante;
    public GameObject HuevoGallina;
    /// <summary>
    /// Index of the selected answer, or -1 when no egg is selected; ResetEggsAnswers and ChangeEgg
    /// set it back to -1.
    /// </summary>
    private int answerindexSelect = -1;
    private GameObject GEHenSelector;
    public Vector3 GEHenSelectorInitialPos;
    public GameObject textOverEggPrefab;
    public GameObject textOverEgg;

    [Header("SPECIFIC GAME")]
    public GameObject GELevelIngles4;
    private GameObject GEInstantiateLevelIngles4;
    private Sprite backgroundold;
    public GameObject TextoEfimeroGO;
    /// <summary>
    /// Pool of remaining questions; NextMoving removes each used entry so it is not drawn again.
    /// </summary>
    private List<JugadaRespuestasGeneral> actualJugadaRespuestas = new List<JugadaRespuestasGeneral>();
    public bool cogido = false;
    public bool canCancel = false;
    /// <summary>
    /// 1-based index into the background sprite arrays, used only for levels other than 5.
    /// </summary>
    private int randomLevel = 0;
    public float timeChangeBackgroundLevel5 = 3f;
    /// <summary>
    /// The level 5 loop shows actualBackgroundId on the front renderers and preloads
    /// nextBackgroundId on the cloned renderers behind them.
    /// </summary>
    private int actualBackgroundId = 0;
    private int nextBackgroundId = 0;
    private GameObject GEsuelo_Ingles, GEsuelo_Ingles2, GEsuelo_Ingles3, GEcielo_Ingles, GEcielo, GEsuelo, GEsuelo2, GEsuelo3;


    public Vector2 lastMouseClicked;

    [Header("SPRITES")]
    public Sprite[] spriteBackGround;
    public Sprite[] spriteBackGroundFloor;

    private GameObject GEBackground;
    public bool blockButton = false;

    /// <summary>
    /// Filled by Start from GEGroupAnswers children, with the array slot given by the number in
    /// each child's name.
    /// </summary>
    private GameObject[] geAnswers;

    [Header("MOUSE PC")]
    public Texture textureMouseNormalPC;
    public Texture textureMouseClickPC;

    private GameObject ActualNoHayHuevosEfimero;
    /// <summary>
    /// Blocks OnClickButton from its first accepted click until AfterMouseUp clears it, so one
    /// selection cannot be started twice.
    /// </summary>
    private bool limiterClicks = false;

    private GameObject NubeAnswers;


    public override void Start()
    {
        base.Start();

        // Level 5 draws its questions from sets 1 to 4, and every other level draws only from set
        // 1.
        if (level != 5)
        {
            actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[] { 1 }, loadCustomQuestion);
        }
        else
        {
            actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[] { 1, 2, 3, 4 },loadCustomQuestion);
        }

        if (level == 5)
        {
            // With int arguments Random.Range excludes the upper bound, so this yields 1, 2 or 3.
            randomLevel = UnityEngine.Random.Range(1, 4);
        }
        else
        {
            // Used below as a 1-based index, so level 1 shows spriteBackGround[0] and level 4
            // shows spriteBackGround[3].
            randomLevel = level;
        }

        GEInstantiateProgressBarTimerGame = Instantiate(progressBarTimerGame) as GameObject;
        GEInstantiateProgressBarTimerGame.GetComponent<ProgressBarTimerGameController>().Level = this.gameObject;

        GEInstantiateLevelIngles4 = Instantiate(GELevelIngles4) as GameObject;

        // The shared background's sprite is stored and then cleared; ExitGame puts it back.
        GEBackground = GameObject.Find("fondo_level");
        if (GEBackground != null)
        {
            backgroundold = GEBackground.GetComponent<SpriteRenderer>().sprite;
            GEBackground.GetComponent<SpriteRenderer>().sprite = null;
        }

        // An empty parent is placed at the hen's position, and the hen and pins are reparented
        // under it. SaltoGallina tweens this parent so both move together, and the stored initial
        // position lets every jump start from the same spot.
        GEHenSelector = new GameObject();
        GameObject geHen = GameObject.Find("GEHen");
        GameObject GEPins = GameObject.Find("GEPins");
        GEHenSelector.transform.position = geHen.transform.position;
        GEHenSelectorInitialPos = GEHenSelector.transform.position;
        geHen.transform.parent = GEHenSelector.transform;
        GEPins.transform.parent = GEHenSelector.transform;

        geHen.GetComponent<DragShotMoverIngles4>().levelControllerIngles4 = this;

        GEHenSelector.transform.parent = this.gameObject.transform;

        GEcielo_Ingles = GameObject.Find("cielo_Ingles");
        GEsuelo_Ingles = GameObject.Find("montes_Ingles4");
        GEsuelo_Ingles2 = GameObject.Find("montes_Ingles2");
        GEsuelo_Ingles3 = GameObject.Find("montes_Ingles3");

        StartOrthographicCamera(GEcielo_Ingles, true);

        // When SystemConfig reports ads, the sky position and scale, the camera height and the
        // orthographic size are set to fixed alternative values.
        if (SystemConfig.getInstance().ShowAds())
        {
            GEcielo_Ingles.transform.localPosition = new Vector3(-2.14f, 0.02f, 0f);
            GEcielo_Ingles.transform.localScale = new Vector3(0.74514f, 0.74514f, 0.74514f);
            Camera.main.transform.localPosition = new Vector3(Camera.main.transform.localPosition.x, 15.35f, Camera.main.transform.localPosition.z);
            Camera.main.orthographicSize = 3.30f;
        }

        if (level != 5)
        {
            // Both sprite arrays need at least randomLevel entries. All three floor renderers show
            // the same floor sprite.
            GEcielo_Ingles.GetComponent<SpriteRenderer>().sprite = spriteBackGround[randomLevel - 1];
            GEsuelo_Ingles.GetComponent<SpriteRenderer>().sprite = spriteBackGroundFloor[randomLevel - 1];
            GEsuelo_Ingles2.GetComponent<SpriteRenderer>().sprite = GEsuelo_Ingles.GetComponent<SpriteRenderer>().sprite;
            GEsuelo_Ingles3.GetComponent<SpriteRenderer>().sprite = GEsuelo_Ingles.GetComponent<SpriteRenderer>().sprite;
        }
        else
        {
            InitBackgroundsLevel5();
        }

        AudioManager = GameObject.Find("_AudioManager").GetComponent<AudioManager>();
        AudioManager.AddFX("Fail", failSound, 1);
        AudioManager.AddFX("Hit", hitSound, 1);
        AudioManager.AddFX("shootHen", shootHen, 1);
        AudioManager.AddFX("eggbreak", eggbreak, 1);
        AudioManager.AddFX("showEggSound", showEggSound, 1);
        AudioManager.AddFX("OvniHit", ovniHitSound,1);
        AudioManager.AddToggle("EatingChicken", eatingChickenSound, 0.15f);
        AudioManager.AddMusica(gameMusic);
        AudioManager.PlayMusica();

        // A child is stored only if its name matches the next expected index (GEChiken0,
        // GEChiken1, and so on), in sibling order. A child that is misnamed or out of order is
        // skipped and leaves trailing slots null.
        GEInstantiateGroupChikens = Instantiate(GEGroupChikens) as GameObject;
        if (GEInstantiateGroupChikens.transform.childCount > 0)
        {
            GEChikens = new GameObject[GEInstantiateGroupChikens.transform.childCount];
            int i = 0;
            foreach (Transform child in GEInstantiateGroupChikens.transform)
            {
                if (child.gameObject.name.Equals("GEChiken" + i))
                {
                    GEChikens[i] = child.gameObject;
                    i++;
                }
            }
        }

        // Answers
        GameObject GEAnswers = GameObject.Find("GEGroupAnswers");
        // The answers use the same naming rule as the chickens. initEggScale ends up as the scale
        // of the last matched egg, and OnClickButton uses it for every egg.
        if (GEAnswers.transform.childCount > 0)
        {
            geAnswers = new GameObject[GEAnswers.transform.childCount];

            int i = 0;
            foreach (Transform child in GEAnswers.transform)
            {
                if (child.gameObject.name.Equals("GEAnswer" + i))
                {
                    geAnswers[i] = child.gameObject;
                    initEggScale = geAnswers[i].transform.localScale;
                    i++;
                }
            }
        }

        menuGames.menuGamesPanelGame.uiTextQuestion.resizeTextMaxSize = 22;

        // Hearts exist only outside the bonus, so GEInstantiateHeartController stays null there.
        if (!level5Bonus)
        {
            GEInstantiateHeartController = Instantiate(GEHeartController) as GameObject;
            GEInstantiateHeartController.transform.parent = this.gameObject.transform;
            GEInstantiateHeartController.GetComponent<HeartsController>().levelcontroller = this;
        }

        // The egg-change detector gets this controller and starts disabled. ShowNubeAnswers later
        // keeps it active exactly while the answer cloud is hidden.
        eggChanger = GameObject.Find("ChangeEggDetector");
        eggChanger.GetComponent<ChangeEggControllerIngles4>().lvl = this;
        eggChanger.SetActive(false);

        NubeAnswers = GameObject.Find("NubeAnswers");

        // Random starting question; NextMoving redraws it after each used question is removed.
        move = UnityEngine.Random.Range(0, actualJugadaRespuestas.Count);

        // Answers and question appear half a second after Start.
        StartCoroutine(WaitForStartSecuencialSpeak(0.5f));

        KeyListener.StartKeyListener();

        if (customController)
        {
            customController.SetCustomCursor(textureMouseNormalPC, textureMouseClickPC, textureMouseNormalPC, true, 50, 50);
        }
    }

    /// <summary>
    /// Inits the backgrounds for level 5.
    /// </summary>
    private void InitBackgroundsLevel5()
    {
        // Each background renderer is cloned at the same position and scale, two sorting orders
        // behind the original. Fading an original out then reveals the clone, which already shows
        // the next background.
        GEcielo = Instantiator.getInstance().InstantiateObjectAsChildrenAtPosition(GEcielo_Ingles, GEcielo_Ingles.transform.parent.gameObject, GEcielo_Ingles.transform.position);
        GEsuelo = Instantiator.getInstance().InstantiateObjectAsChildrenAtPosition(GEsuelo_Ingles, GEsuelo_Ingles.transform.parent.gameObject, GEsuelo_Ingles.transform.position);
        GEcielo.GetComponent<SpriteRenderer>().sortingOrder = GEcielo_Ingles.GetComponent<SpriteRenderer>().sortingOrder - 2;
        GEsuelo.GetComponent<SpriteRenderer>().sortingOrder = GEsuelo_Ingles.GetComponent<SpriteRenderer>().sortingOrder - 2;
        GEcielo.transform.localScale = GEcielo_Ingles.transform.localScale;
        GEsuelo.transform.localScale = GEsuelo_Ingles.transform.localScale;

        GEsuelo2 = Instantiator.getInstance().InstantiateObjectAsChildrenAtPosition(GEsuelo_Ingles2, GEsuelo_Ingles2.transform.parent.gameObject, GEsuelo_Ingles2.transform.position);
        GEsuelo2.GetComponent<SpriteRenderer>().sortingOrder = GEsuelo_Ingles2.GetComponent<SpriteRenderer>().sortingOrder - 2;
        GEsuelo2.transform.localScale = GEsuelo_Ingles2.transform.localScale;

        GEsuelo3 = Instantiator.getInstance().InstantiateObjectAsChildrenAtPosition(GEsuelo_Ingles3, GEsuelo_Ingles3.transform.parent.gameObject, GEsuelo_Ingles3.transform.position);
        GEsuelo3.GetComponent<SpriteRenderer>().sortingOrder = GEsuelo_Ingles3.GetComponent<SpriteRenderer>().sortingOrder - 2;
        GEsuelo3.transform.localScale = GEsuelo_Ingles3.transform.localScale;

        nextBackgroundId = 0;
        StartChangeBackground();
    }

    /// <summary>
    /// Starts the change background progress.
    /// </summary>
    private void StartChangeBackground()
    {
        // Puts the front renderers on background 0 before the loop starts.
        actualBackgroundId = nextBackgroundId;
        GEcielo_Ingles.GetComponent<SpriteRenderer>().sprite = spriteBackGround[actualBackgroundId];
        GEsuelo_Ingles.GetComponent<SpriteRenderer>().sprite = spriteBackGroundFloor[actualBackgroundId];
        GEsuelo_Ingles2.GetComponent<SpriteRenderer>().sprite = GEsuelo_Ingles.GetComponent<SpriteRenderer>().sprite;
        GEsuelo_Ingles3.GetComponent<SpriteRenderer>().sprite = GEsuelo_Ingles.GetComponent<SpriteRenderer>().sprite;
        ContinueChangeBackground();
    }

    /// <summary>
    /// Continues with Background changes.
    /// </summary>
    private void ContinueChangeBackground()
    {
        // Cycles 0, 1, 2, 3, 0, so each sprite array needs at least four entries. For example, the
        // front shows 0 and the clones get 1. The front fades out over timeChangeBackgroundLevel5
        // and is then switched to 1 and made opaque within 0.01 s. Because the clones already show
        // 1 there is no visible jump, and the loop repeats with 2.
        nextBackgroundId = (nextBackgroundId + 1) % 4;
        GEcielo.GetComponent<SpriteRenderer>().sprite = spriteBackGround[nextBackgroundId];
        GEsuelo.GetComponent<SpriteRenderer>().sprite = spriteBackGroundFloor[nextBackgroundId];
        GEsuelo2.GetComponent<SpriteRenderer>().sprite = spriteBackGroundFloor[nextBackgroundId];
        GEsuelo3.GetComponent<SpriteRenderer>().sprite = spriteBackGroundFloor[nextBackgroundId];
        LeanTween.alpha(GEcielo_Ingles, 0, timeChangeBackgroundLevel5);
        // Only this tween's completion keeps the loop going. It also updates actualBackgroundId,
        // which the callbacks for the other two floors read.
        LeanTween.alpha(GEsuelo_Ingles, 0, timeChangeBackgroundLevel5).setOnComplete(() =>
        {
            actualBackgroundId = nextBackgroundId;
            GEcielo_Ingles.GetComponent<SpriteRenderer>().sprite = spriteBackGround[actualBackgroundId];
            GEsuelo_Ingles.GetComponent<SpriteRenderer>().sprite = spriteBackGroundFloor[actualBackgroundId];
            LeanTween.alpha(GEcielo_Ingles, 1f, 0.01f);
            LeanTween.alpha(GEsuelo_Ingles, 1f, 0.01f).setOnComplete(ContinueChangeBackground);
        });

        LeanTween.alpha(GEsuelo_Ingles2, 0f, timeChangeBackgroundLevel5).setOnComplete(() =>
        {
            GEsuelo_Ingles2.GetComponent<SpriteRenderer>().sprite = spriteBackGroundFloor[actualBackgroundId];
            LeanTween.alpha(GEsuelo_Ingles2, 1f, 0.01f);
        });

        LeanTween.alpha(GEsuelo_Ingles3, 0f, timeChangeBackgroundLevel5).setOnComplete(() =>
        {
            GEsuelo_Ingles3.GetComponent<SpriteRenderer>().sprite = spriteBackGroundFloor[actualBackgroundId];
            LeanTween.alpha(GEsuelo_Ingles3, 1f, 0.01f);
        });
    }

    /// <summary>
    /// Changes the egg.
    /// </summary>
    public void ChangeEgg()
    {
        // ShowNubeAnswers(true) resets the eggs again. Clearing the index last leaves no egg
        // selected.
        HideHuevoGallina();
        ResetEggsAnswers();
        ShowNubeAnswers();
        answerindexSelect = -1;
    }

    /// <summary>
    /// Jump animation.
    /// </summary>
    private void SaltoGallina(bool huevoSelected = true)
    {
        // Tween timeline: squash and dip 0.05 for 0.1 s, rise 0.25 until 0.3 s, hang until 0.5 s,
        // fall back until 0.7 s, then squash and restore scale by 0.9 s. Resetting the position
        // first keeps repeated jumps from drifting. Every offset is measured from that reset
        // height.
        GameObject geHenConTelas = GEHenSelector;
        geHenConTelas.transform.position = GEHenSelectorInitialPos;
        float initPositionY = geHenConTelas.transform.position.y;
        float firstTweenTime = 0.1f;
        LeanTween.moveY(geHenConTelas, geHenConTelas.transform.position.y - 0.05f, firstTweenTime);
        LeanTween.scale(geHenConTelas, new Vector3(1.1f, 0.9f, 1f), firstTweenTime);
        float secondTimeTween = 0.2f;
        LeanTween.moveY(geHenConTelas, geHenConTelas.transform.position.y + 0.25f, secondTimeTween).setDelay(firstTweenTime).setEase(LeanTweenType.easeOutCubic);
        LeanTween.scale(geHenConTelas, new Vector3(0.9f, 1.1f, 1f), firstTweenTime).setDelay(firstTweenTime);
        LeanTween.scale(geHenConTelas, new Vector3(1.05f, 0.95f, 1f), firstTweenTime).setDelay(secondTimeTween + firstTweenTime);
        LeanTween.scale(geHenConTelas, new Vector3(0.9f, 1.1f, 1f), firstTweenTime).setDelay(secondTimeTween + secondTimeTween + firstTweenTime);
        LeanTween.moveY(geHenConTelas, initPositionY, secondTimeTween).setDelay(secondTimeTween + secondTimeTween + firstTweenTime).setEase(LeanTweenType.easeInCubic);
        LeanTween.scale(geHenConTelas, new Vector3(1.1f, 0.9f, 1f), firstTweenTime).setDelay(3f * secondTimeTween + firstTweenTime);
        LeanTween.scale(geHenConTelas, new Vector3(1f, 1f, 1f), firstTweenTime).setDelay(3f * secondTimeTween + firstTweenTime + firstTweenTime);

        AudioManager.PlayFX("showEggSound");

        // Any earlier floating egg and label are destroyed before new ones are made.
        if (MostrarHuevoElegido)
        {
            Destroy(textOverEgg);
            Destroy(HuevoGallina);
        }
        if (huevoSelected)
        {
            // The floating egg sits 1.25 above the hen and its label 1.25 above the egg. The label
            // copies the TextMesh of the egg whose answerindex equals answerindexSelect, so
            // callers must set the index before calling. If no egg matches, the label keeps the
            // prefab's text.
            HuevoGallina = (GameObject)Instantiate(PrefabHuevoFlotante, GEHenSelector.transform.position + Vector3.up * 1.25f, Quaternion.identity);
            HuevoGallina.transform.parent = this.transform;
            MostrarHuevoElegido = true;
            textOverEgg = (GameObject)Instantiate(textOverEggPrefab, HuevoGallina.transform.position + Vector3.up * 1.25f, Quaternion.identity);
            for (int i = 0; i < geAnswers.Length; i++)
            {
                if (geAnswers[i] != null && geAnswers[i].GetComponent<AnswerControllerIngles4>().answerindex == answerindexSelect)
                {
                    textOverEgg.GetComponent<BigWordControllerIngles4>().text = geAnswers[i].transform.GetChild(0).GetComponent<TextMesh>().text;
                }
            }
        }
    }

    /// <summary>
    /// Shows a short message when there is no egg selected.
    /// </summary>
    public void NoHayHuevos(GameObject ObjetoFuente)
    {
        // Only one message exists at a time. A new one appears only after the previous object has
        // been destroyed, and the hen jumps without an egg.
        if (ActualNoHayHuevosEfimero == null)
        {
            SaltoGallina(false);
            // The message is offset from the source object by a random amount between -0.5 and 1
            // on x and y, and scaled to 30%.
            ActualNoHayHuevosEfimero = (GameObject)Instantiate(TextoEfimeroGO, ObjetoFuente.transform.position + new Vector3(Random.Range(-0.5f, 1f), Random.Range(-0.5f, 1f)), Quaternion.identity);
            ActualNoHayHuevosEfimero.transform.localScale = 0.3f * ActualNoHayHuevosEfimero.transform.localScale;
            ActualNoHayHuevosEfimero.GetComponent<TextoEfimero>().Inicializar("Choose an\negg first!", 1f);
        }
    }

    public void AudioShootHen()
    {
        AudioManager.PlayFX("shootHen");
    }

    public void AudioEggBreak()
    {
        AudioManager.PlayFX("eggbreak");
    }

    /// <summary>
    /// Loads the ovni.
    /// </summary>
    public void LoadOvni()
    {
        // Spawns at GEInstantiateOvnis1 or GEInstantiateOvnis2, chosen at random. The saucer
        // receives this controller.
        if (NuevoOvni)
        {
            int ovninuber1or2 = UnityEngine.Random.Range(1, 3);
            GameObject ovnis = GameObject.Find("GEInstantiateOvnis" + ovninuber1or2);
            GEInstantiateOvni = Instantiate(GEOvni, ovnis.transform.position, Quaternion.identity) as GameObject;
            GEInstantiateOvni.GetComponent<OvniControllerIngles4>().levelControllerIngles4 = this;
            NuevoOvni = false;
        }
    }

    /// <summary>
    /// Gets the position chiken.
    /// </summary>
    /// <returns>The position chiken.</returns>
    public GameObject GetPositionChiken()
    {
        // Returns null once actualChiken reaches totalChikens (fixed at 4, whatever the length of
        // GEChikens) and sets startGame in that case. After four RemoveChiken calls, every call
        // returns null.
        GameObject PositionChiken = null;
        if (actualChiken < totalChikens)
        {
            PositionChiken = GEChikens[actualChiken];
        }
        else
        {
            startGame = true;
        }
        return PositionChiken;
    }

    /// <summary>
    /// Removes the chiken.
    /// </summary>
    public void RemoveChiken()
    {
        actualChiken++;
    }

    public override void Update()
    {
        // While waitToFinish is set, base.Update is skipped as well.
        if (!waitToFinish)
        {
            base.Update();
            // A release of the left mouse button or of the custom controller's Take input restores
            // the cursor.
            if (Input.GetMouseButtonUp(0) || (customController != null && customController.playerInput.Take.WasReleased))
            {
                ReleasedFinger();
            }
        }
    }

    /// <summary>
    /// Restores the cursor when the finger or button is released.
    /// </summary>
    private void ReleasedFinger()
    {
        canCancel = false;
        if (customController != null)
        {
            customController.showCustomCursor = true;
            customController.canClick = true;
        }
    }
    /// <summary>
    /// Waits for start game seccond.
    /// </summary>
    IEnumerator WaitForStartSecuencialSpeak(float sec)
    {
        yield return new WaitForSeconds(sec);

        // Answers are set before the question, but SetQuestion reads the audio from move, which is
        // already chosen.
        startGame = true;
        SetAnswers(this.actualJugadaRespuestas[move]);
        SetQuestion(this.actualJugadaRespuestas[move].pregunta);

    }

    /// <summary>
    /// Sets the answer.
    /// </summary>
    void SetAnswers(JugadaRespuestasGeneral ListRespuestasAux)
    {
        // Each answer keeps its original position as its index, so indicerespuestacorrecta still
        // identifies it after shuffling.
        List<Answer> answers = new List<Answer>();
        for (int i = 0; i < ListRespuestasAux.respuestas.Count; i++)
        {
            Answer tempanswer = new Answer();
            tempanswer.setAnswer(ListRespuestasAux.respuestas[i].ToString());
            tempanswer.setAnswerIndex(i);
            answers.Add(tempanswer);
        }

        // Each step draws one of the remaining answers at random for the next egg. For example,
        // with answers A0 to A3 a first draw of 2 gives egg 0 A2 and leaves A0, A1, A3 for a draw
        // from 0 to 2. This needs at least four answers and four eggs. With more than four
        // answers, only four random ones are placed.
        int answerspo = 4;
        for (int i = 0; i < answerspo; i++)
        {
            int poscicion = Random.Range(0, answerspo - i);
            geAnswers[i].GetComponent<AnswerControllerIngles4>().GELevel = this.gameObject;
            geAnswers[i].GetComponent<AnswerControllerIngles4>().levelControllerIngles4 = this;
            geAnswers[i].GetComponent<AnswerControllerIngles4>().answerindex = answers[poscicion].getAnswerIndex();
            geAnswers[i].GetComponent<AnswerControllerIngles4>().SetText(answers[poscicion].getAnswer());
            answers.RemoveAt(poscicion);
        }
        blockButton = false;
        ShowNubeAnswers(true);

        // Only the call's side effect matters here: it sets startGame when every chicken is used.
        // LoadOvni spawns a saucer only if NuevoOvni is true.
        GetPositionChiken();
        LoadOvni();
    }

    /// <summary>
    /// Sets the question.
    /// </summary>
    void SetQuestion(string pregunta)
    {
        // The audio comes from actualJugadaRespuestas[move] rather than from the pregunta
        // argument, so move must already point at this question.
        Camera.main.GetComponent<AudiosInglesController>().startAudioPregunta(this.actualJugadaRespuestas[move].preguntaaudio);
        menuGames.menuGamesPanelGame.SetTextQuestion(pregunta);
    }

    void ResetQuestion(JugadaRespuestasGeneral ListRespuestasAux)
    {
        // Fills the blank with the first correct answer, then wraps every occurrence of that text
        // in a lime color tag. For example, "I _____ a cat" with "have" becomes "I
        // <color=lime>have</color> a cat".
        string auxString = ListRespuestasAux.pregunta;
        auxString = auxString.Replace("_____", ListRespuestasAux.respuestas[ListRespuestasAux.indicerespuestacorrecta[0]].ToString());
        auxString = auxString.Replace(ListRespuestasAux.respuestas[ListRespuestasAux.indicerespuestacorrecta[0]].ToString(), "<color=lime>" + ListRespuestasAux.respuestas[ListRespuestasAux.indicerespuestacorrecta[0]].ToString() + "</color>");
        menuGames.menuGamesPanelGame.SetTextQuestion(auxString);
    }

    void NextMoving()
    {
        ContinueGameTime();
        menuGames.menuGamesPanelGame.SetTextQuestion(string.Empty);
        // The pool must still hold a question whenever exerciseNow is below exercise; otherwise
        // the index below is out of range.
        actualJugadaRespuestas.RemoveAt(move);

        if (exerciseNow < exercise)
        {
            canReceiveEggs = true;
            move = UnityEngine.Random.Range(0, actualJugadaRespuestas.Count);
            // The question is set before the answers because SetQuestion reads move, which was
            // just redrawn.
            SetQuestion(this.actualJugadaRespuestas[move].pregunta);
            SetAnswers(this.actualJugadaRespuestas[move]);
        }
        else
        {
            // With all exercises done, the cloud is hidden and no new question is posted.
            ShowNubeAnswers(false);
            startGame = true;
        }
    }

    public int GetAnwerIndex()
    {
        return answerindexSelect;
    }

    private void HideHuevoGallina()
    {
        // The egg runs its own disappearance and the label is stopped. The reference is cleared so
        // repeated calls do nothing, but textOverEgg keeps its reference.
        if (HuevoGallina != null)
        {
            textOverEgg.GetComponent<BigWordControllerIngles4>().Stop();
            HuevoGallina.GetComponent<HuevoSeleccionadoIngles4>().Desaparicion();
            MostrarHuevoElegido = false;
            HuevoGallina = null;
        }
    }

    public bool EnterEggOvni(GameObject egg)
    {
        // Further eggs are refused until NextMoving sets this back to true.
        canReceiveEggs = false;
        HideHuevoGallina();
        // Compares the egg's answer index with the first correct index of the current question.
        if (egg.GetComponent<BulletIngles4>().answerindex == this.actualJugadaRespuestas[move].indicerespuestacorrecta[0])
        {
            // RightPosition only schedules coroutines, so NuevoOvni is already true when the next
            // SetAnswers calls LoadOvni. Eggs get Desactivar(false) here, while a wrong egg gets
            // Desactivar(true). The return value is true for a correct egg.
            RightPosition();
            NuevoOvni = true;

            for (int i = 0; i < geAnswers.Length; i++)
            {
                if (geAnswers[i] != null)
                {
                    geAnswers[i].GetComponent<AnswerControllerIngles4>().Desactivar(!NuevoOvni);
                }
            }
            return NuevoOvni;
        }
        else
        {
            FailExercise(null);
            NuevoOvni = false;
            for (int i = 0; i < geAnswers.Length; i++)
            {
                if (geAnswers[i] != null)
                {
                    geAnswers[i].GetComponent<AnswerControllerIngles4>().Desactivar(!NuevoOvni);
                }
            }
            return NuevoOvni;
        }
    }

    public void OnClickButton(GameObject GEButton, int answerindex)
    {
        // Ignored while a click is in progress, while the level is finishing, or while canDrag is
        // set.
        if (!limiterClicks && !waitToFinish && !canDrag)
        {
            limiterClicks = true;
            // The reset clears answerindexSelect, so the index is assigned after it and before
            // SaltoGallina reads it for the label.
            ResetEggsAnswers();
            ShowNubeAnswers(false);
            answerindexSelect = answerindex;
            SaltoGallina();
            GEButton.GetComponent<SpriteRenderer>().sprite = spriteEggSelect;

            // The touch position is preferred and the custom controller's last mouse position is
            // the fallback.
            if (Input.touchCount > 0)
            {
                lastMouseClicked = Input.touches[0].position;
            }
            else
            {
                lastMouseClicked = CustomController.getInstance().LastMousePosition;
            }

            HideEggsAnswers(GEButton);
            canCancel = true;
            if (customController != null)
            {
                customController.showCustomCursor = false;
            }

            if (!waitToFinish && !canDrag)
            {
                // This uses the geHen field, not the local of the same name in Start, so the field
                // must already refer to the hen.
                geHen.GetComponent<DragShotMoverIngles4>().RealOnMouseDown();
            }

            // Cancelling first and snapping back to initEggScale stops repeated clicks from
            // compounding the 1.2x pulse.
            LeanTween.cancel(GEButton);
            GEButton.transform.localScale = initEggScale;
            LeanTween.scale(GEButton, initEggScale * 1.2f, 0.15f);
            LeanTween.scale(GEButton, initEggScale, 0.15f).setDelay(0.15f);
        }
    }

    public void AfterMouseUp()
    {
        // Ends the click started by OnClickButton, so a new egg can be chosen.
        limiterClicks = false;
        HideHuevoGallina();
        cogido = false;
        canCancel = false;
        if (customController != null)
        {
            customController.showCustomCursor = true;
            customController.canClick = true;
        }
        ShowNubeAnswers(true);
    }

    /// <summary>
    /// Restores the answers and the cursor after a shot.
    /// </summary>
    public void AfterFartPC()
    {
        ResetEggsAnswers();
        ShowNubeAnswers(true);
        canCancel = false;
        if (customController != null)
        {
            customController.showCustomCursor = true;
            customController.canClick = true;
        }
    }

    /// <summary>
    /// AfterFartPC shows the cloud and resets the eggs again, so those steps run twice on this
    /// path.
    /// </summary>
    public void FinishedBullet()
    {
        HideHuevoGallina();
        ShowNubeAnswers(true);
        cogido = false;
        AfterFartPC();
    }

    private void HideEggsAnswers(GameObject actualEgg)
    {
        for (int i = 0; i < geAnswers.Length; i++)
        {
            // The Rigidbody2D is removed from every egg, including the selected one. The other
            // eggs revert to the standard sprite and shrink to zero over 0.5 s.
            Destroy(geAnswers[i].GetComponent<Rigidbody2D>());
            if (geAnswers[i] != actualEgg)
            {
                geAnswers[i].GetComponent<SpriteRenderer>().sprite = spriteEggStandar;
                LeanTween.cancel(geAnswers[i]);
                LeanTween.scale(geAnswers[i], new Vector3(0f, 0f, 0f), 0.5f).setEase(LeanTweenType.easeInBack);
            }
        }
        ShowNubeAnswers(false);
    }

    public void ShowNubeAnswers(bool show = true)
    {
        // Showing resets the eggs and grows the cloud after a 0.5 s delay over 0.4 s. Hiding
        // shrinks it at once. Cancelling first stops an earlier scale tween from overriding the
        // new one.
        if (show)
        {
            ResetEggsAnswers();
            LeanTween.cancel(NubeAnswers);
            LeanTween.scale(NubeAnswers, new Vector3(1f, 1f, 1f), 0.4f).setDelay(0.5f).setEase(LeanTweenType.easeOutBack);
        }
        else
        {
            LeanTween.cancel(NubeAnswers);
            LeanTween.scale(NubeAnswers, new Vector3(0f, 0f, 0f), 0.4f).setEase(LeanTweenType.easeInBack);
        }
        if (eggChanger != null)
        {
            eggChanger.SetActive(!show);
        }
    }
    private void ResetEggsAnswers()
    {
        // Undoes both the selection and any Desactivar, so every egg is clickable again.
        answerindexSelect = -1;
        for (int i = 0; i < geAnswers.Length; i++)
        {
            LeanTween.cancel(geAnswers[i]);
            if (geAnswers[i] != null)
            {
                geAnswers[i].GetComponent<SpriteRenderer>().sprite = spriteEggStandar;
            }
            geAnswers[i].GetComponent<AnswerControllerIngles4>().Reactivar();
        }
    }

    public override void RightPosition(GameObject GEButton = null)
    {

        AudioManager.PlayFX("Hit");

        // Uses the last id in respuestasaudios that is not -1. If all are -1, -1 is passed on.
        int idaudio = -1;
        foreach (var id in this.actualJugadaRespuestas[move].respuestasaudios)
        {
            if (id != -1)
                idaudio = id;
        }

		Camera.main.GetComponent<AudiosInglesController>().startAudioRespuestawWithoutTime(idaudio);
        float lenghtTime = Camera.main.GetComponent<AudiosInglesController>().LenghtAudioRespuesta(idaudio);
        ResetQuestion(this.actualJugadaRespuestas[move]);

        // The pause lasts for the answer audio, with at least 1 s, and exactly 1 s on level 5.
        // Half a second more is added below. For example, a 2.3 s clip waits 2.8 s, and a 0.4 s
        // clip waits 1.5 s.
        if (lenghtTime < 1f || level == 5)
        {
            lenghtTime = 1f;
        }

        blockButton = true;
        ResetEggsAnswers();
        answerindexSelect = -1;
        ShowNubeAnswers(false);
        Destroy(GEButton);
        base.RightPosition(GEButton);
        NextExercise(true);
        StartCoroutine(WaitForStartContinueExercise(lenghtTime + 0.5f));
    }

    IEnumerator WaitForStartContinueExercise(float sec)
    {
        // The clock is paused while the answer is shown, with the level 5 flag passed to
        // PauseGameTime.
        PauseGameTime(level == 5);
        yield return new WaitForSeconds(sec);
        ContinueGameTime();

        Camera.main.GetComponent<AudiosInglesController>().DeleteAudioToSpeak();


        if (!level5Bonus)
        {
            // Lives only exist outside the bonus, so the check for no lives left is skipped there.
            // The level's own end (Update, with the clock running again) gives the stars and then
            // calls FinishGame.
            if (exerciseNow == exercise || GEInstantiateHeartController.GetComponent<HeartsController>().actualLives == 0)
            {
                yield break;
            }
        }
        // The next question follows after another 0.5 s.
        StartCoroutine(WaitForNextMoving(0.5f));
    }

    IEnumerator WaitForNextMoving(float sec)
    {
        yield return new WaitForSeconds(sec);
        NextMoving();
    }

    public override void FailExercise(GameObject GEButton)
    {
        // A life is lost only outside level 5 and only when the heart controller exists. A miss
        // continues after 0.5 s instead of waiting for the answer audio.
        if (level != 5 && GEInstantiateHeartController)
        {
            GEInstantiateHeartController.GetComponent<HeartsController>().RemoveLive();
        }
        AudioManager.PlayFX("Fail");
        ResetEggsAnswers();
        ShowNubeAnswers(false);
        answerindexSelect = -1;
        base.FailExercise(GEButton);
        NextExercise(true);
        StartCoroutine(WaitForStartContinueExercise(0.5f));
    }

    public override void ExitGame()
    {
        // Removes the audio, progress bar, eggs, messages, clouds, saucer, chickens and level
        // object before handing over to the base exit.
        AudioManager.Destroy();
        Destroy(GEInstantiateProgressBarTimerGame);

        for (int i = 0; i < geAnswers.Length; i++)
        {
            Destroy(geAnswers[i]);
        }

        if (ActualNoHayHuevosEfimero != null)
        {
            Destroy(ActualNoHayHuevosEfimero);
        }
        if (textOverEgg != null)
        {
            Destroy(textOverEgg);
        }
        if (HuevoGallina != null)
        {
            Destroy(HuevoGallina);
        }
        GameObject MovingClouds = GameObject.Find("MovingClouds");
        if (MovingClouds != null)
        {
            MovingClouds.GetComponent<MovingClouds>().DestroyClouds();
        }
        Destroy(GEInstantiateOvni);
        Destroy(GEInstantiateGroupChikens);
        Destroy(GEInstantiateLevelIngles4);
        // Puts back the shared background sprite that Start cleared. This is skipped when
        // fondo_level was not found.
        if (GEBackground != null)
        {
            GEBackground.GetComponent<SpriteRenderer>().sprite = backgroundold;
        }
        base.ExitGame();
    }

    public override string getPlayDescription()
    {
        // Describes the question currently in play.
        return actualJugadaRespuestas[move].ToString();
    }

    public override void NextExerciseBonus5Level(bool timeout, bool excersiceRight)
    {
        base.NextExerciseBonus5Level(timeout, excersiceRight);
        // A timeout counts as a failed exercise without using FailExercise. The eggs are cleared
        // and the next question follows after 0.2 s.
        if (timeout)
        {
            PauseGameTime(false);
            base.NextExercise(false);
            Vibrate();
            ResetEggsAnswers();
            answerindexSelect = -1;
            StartCoroutine(WaitForNextMoving(0.2f));
        }
        // The progress bar is reset and the clock paused in both the timeout case and the normal
        // case.
        GEInstantiateProgressBarTimerGame.GetComponent<ProgressBarTimerGameController>().ResetProgressTime();
        PauseGameTime(false);
    }

}
