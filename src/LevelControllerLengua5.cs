/*
 * Runs one level of a minigame in which falling pieces must be matched to a question, a line drawn
 * to one of several doors, and bees tapped away by a lizard's tongue. Start loads the question set
 * (set 1 on level 1, set 2 otherwise), picks a random index into it as move, prepares camera,
 * backgrounds, sounds, hearts and the timer bar, and after half a second starts the clock, the bee
 * spawn chain and the first round through SetAnswers. Pointer events from KeyListener are routed
 * to piece heads or to bees. OnSelectedLetris checks a chosen piece against the question's tipo,
 * and EnterHeadBurrow checks the chosen door against its first correct index. The round-ending
 * paths then wait 1.5 s and either set startGame again or load a new question through NextMoving.
 * Fields move, actualInstantiateBee and letrisInstantiate are shared by all these paths.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LevelControllerLengua5 : LevelController
{
    [Header("PROGRESSBAR")]
    public GameObject geProgressBarTimerGame;
    /// <summary>
    /// Created in Start, reset by the bonus-mode paths and destroyed in ExitGame.
    /// </summary>
    private GameObject GEInstantiateProgressBarTimerGame;

    [Header("AUDIOS")]
    public AudioManager AudioManager;
    public AudioClip hitSound;
    public AudioClip failSound;
    public AudioClip golpeSound;
    public AudioClip saltoSound;
    public AudioClip ambienteSound;
    public AudioClip interroganteSound;
    public AudioClip hacerCaminoSound;
    public AudioClip abejaPicaSound;
    public AudioClip lenguetazoSound;
    public AudioClip corteBuenoSound;
	public AudioClip abrirPuertaSound;
	public AudioClip cerrarPuertaSound;
	public AudioClip corteMaloSound;
	public AudioClip gameMusic;

    [Header("EFFECTS GAME")]
    public GameObject GEEffectRightAnswer;
    public GameObject GEEffectFailAnswer;
    public GameObject GEEffectRightAnswerBurrow;
    public GameObject GEEffectFailAnswerBurrow;

    [Header("LIVES")]
    public GameObject GEHeartController;
    /// <summary>
    /// Only created when level5Bonus is false, so every RemoveLive call first checks it for null.
    /// </summary>
    private GameObject GEInstantiateHeartController;

    [Header("SPECIFIC GAMES")]
    public GameObject letrisInstantiate;
   	public GameObject Letris;
	public GameObject GELetrisPosition;
    public LineFollowColliderLengua5 lineFollowColliderLengua5;

    
    public GameObject[] geRoadsInstantiate;
	/// <summary>
	/// Set true once a correct piece is chosen and cleared when a new question is loaded.
	/// </summary>
	public bool rightLetris;
	/// <summary>
	/// Cleared when SetAnswers builds a round and set again by the two paths that end one.
	/// </summary>
	public bool blockButton;

	public int levelNum;

    [Header("BEE")]
    public GameObject GEBee;
    private GameObject GETargetFinishUp;
    private GameObject GETargetFinishDown;
    private GameObject GETargetFinishCenter;

    /// <summary>
    /// Start adds the current difficulty to this inspector value, e.g. 2 with difficulty 1.0 gives
    /// 3 bees at most.
    /// </summary>
    public int maxBee;
    /// <summary>
    /// Raised on each spawn and lowered when a bee is eaten or hits a piece, so it counts bees
    /// still in play against maxBee.
    /// </summary>
    private int actualInstantiateBee;

    [Header("LIZARD")]
    public Vector3 scaleTongue;
    private GameObject GELizard;
    private GameObject GETongue;
    private GameObject GEEyeRight;
    private GameObject GEEyeLeft;

	/// <summary>
	/// The questions of the current set; move indexes into it, so the two must be changed together.
	/// </summary>
	private List<JugadaRespuestasGeneral> actualJugadaRespuestas = new List<JugadaRespuestasGeneral>();

	/// <summary>
	/// Copied from the count of the question's contadorrespuestacorrecta list on every SetAnswers.
	/// </summary>
	public int totalCountAnswers;

    public bool controlTouchLimit;

	/// <summary>
	/// Held false for the 0.4 s a tongue strike lasts, so a second bee can't be struck mid-strike.
	/// </summary>
	private bool canDestroyBee = true;
    public DoorControllerLengua5[] myListDoorControllerLengua5;

    public GameObject FlechaSustantivosPrefab;
    GameObject FlechaSustantivos;

    public GameObject Prefab_TextoEfimero;

    GameObject geFondoLevel;
    /* =================================
       AQUI COMIENZA LA MECANICA NUEVA
       =================================
     */
    [Header("DOOR")]
    public GameObject PuertaElegida;
    public GameObject EfectoGolpePuerta;
    /// <summary>
    /// Set by EnterHeadBurrow, and by PararMarcarPuertas when a door is kept lit with a real
    /// answer.
    /// </summary>
    public bool PuertaCorrecta;
    GameObject GEDoorSelected;

     public Sprite sprtBackgroundGame;

    [Header("MOUSE PC")]

    public Texture textureMouseNormalPC;

    public Texture textureMouseClickPC;


    /// <summary>
    /// Subscribing here and unsubscribing in OnDisable keeps the static events from calling this
    /// controller while it is disabled.
    /// </summary>
    void OnEnable()
    {
        KeyListener.onLeftPressedWithGameObject += OnClickWasPressed;
        KeyListener.onLeftReleasedWithGameObject += OnClickReleased;
    }

    void OnDisable()
    {
        //unregister for touch events
        KeyListener.onLeftPressedWithGameObject -= OnClickWasPressed;
        KeyListener.onLeftReleasedWithGameObject -= OnClickReleased;
    }

    public override void Start() 
	{
		// Runs the base setup before level and the other inherited values are read below.
		base.Start();

        levelNum = level;

        // Level 1 draws its questions from set 1; every other level uses set 2.
        if (level==1) {
            this.actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[] { 1 }, loadCustomQuestion);
        }
        if (level!=1) {
            this.actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[] { 2 }, loadCustomQuestion);
        }
        
        lineFollowColliderLengua5 = this.GetComponent<LineFollowColliderLengua5>();
		// The cast truncates, so a difficulty of 1.9 adds only 1.
		this.maxBee += (int)getActualDifficulty();
    	this.GELizard = GameObject.Find ("GELizard");

        // Only direct children are searched and names must match exactly; the tongue and eyes
        // found here are used by every bee strike.
        if (this.GELizard.transform.childCount > 0)
        {
            foreach (Transform child in this.GELizard.transform)
            {
                if (child.gameObject.name.Equals("GELanguage"))
                {
                    this.GETongue = child.gameObject;
                    this.scaleTongue = this.GETongue.transform.localScale;
                }
                if (child.gameObject.name.Equals("EyeLeft"))
                {
                    this.GEEyeLeft = child.gameObject;
                }
                if (child.gameObject.name.Equals("EyeRight"))
                {
                    this.GEEyeRight = child.gameObject;
                }

            }
        }

        // Collects every door controller in the scene once; later loops over doors use this array.
        myListDoorControllerLengua5 = FindObjectsOfType(typeof(DoorControllerLengua5)) as DoorControllerLengua5[];

        GELetrisPosition = GameObject.Find ("GEInstantiateLetrisPosition");
        geFondoLevel = GameObject.Find("fondo_level");
        // The level's own background sprite is hidden while this game runs and shown again in
        // ExitGame.
        geFondoLevel.GetComponent<SpriteRenderer>().enabled = false;

        // The background's depth from the camera, used as the viewport z below so the computed
        // points lie in the background's plane.
        float zFondoLevel =  (geFondoLevel.transform.position - Camera.main.transform.position).z;

        GameObject geBackgroundGame = GameObject.Find("geBackgroundGame");
		geBackgroundGame.GetComponent<SpriteRenderer>().sprite = sprtBackgroundGame;

        GameObject geBackgroundGame2 = GameObject.Find("geBackgroundGame2");
		geBackgroundGame2.GetComponent<SpriteRenderer>().sprite = sprtBackgroundGame;
        
        GameObject geBackgroundGame3 = GameObject.Find("geBackgroundGame3");
		geBackgroundGame3.GetComponent<SpriteRenderer>().sprite = sprtBackgroundGame;

    	StartOrthographicCamera(geFondoLevel);
        // With ads the camera sits at y 16.05 and zooms to size 4.13; without them only its y is
        // moved to 15.09.
        if (SystemConfig.getInstance().ShowAds())
        {
            Camera.main.transform.localPosition = new Vector3(Camera.main.transform.localPosition.x, 16.05f, Camera.main.transform.localPosition.z);
            Camera.main.orthographicSize = 4.13f;
        }
        else
        {
            Camera.main.transform.position = new Vector3(Camera.main.transform.position.x, 15.09f, Camera.main.transform.position.z);
        }
        menuGames.menuGamesPanelGame.HidePanelQuestion(true, true);

        GEInstantiateProgressBarTimerGame = Instantiate(geProgressBarTimerGame);
        GEInstantiateProgressBarTimerGame.GetComponent<ProgressBarTimerGameController>().Level = this.gameObject;

        if (!level5Bonus)
        {
            this.GEInstantiateHeartController = Instantiate(this.GEHeartController);
            this.GEInstantiateHeartController.transform.parent = this.gameObject.transform;
            this.GEInstantiateHeartController.GetComponent<HeartsController>().levelcontroller = this;
        }

        this.GETargetFinishUp = GameObject.Find("GERightBlockUp");
        this.GETargetFinishDown = GameObject.Find("GERightBlockDown");

        GameObject GEControlEnter = GameObject.Find("GEControlEnter");
        // Viewport (1, 0.5) is the middle of the right edge; the exit control goes near the left
        // edge at x 0.03.
        GEControlEnter.transform.position = Camera.main.ViewportToWorldPoint(new Vector3(1, .5f, zFondoLevel));
        GEControlEnter.GetComponent<ControlLetrisLengua5>().levelControllerLengua5 = this;

        GameObject GEControlExit = GameObject.Find("GEControlExit");
        GEControlExit.transform.position = Camera.main.ViewportToWorldPoint(new Vector3(0.03f, .5f, zFondoLevel));

        // Clips are registered under the keys that PlayFX and SetToggle use later; the optional
        // third value sets a lower volume for three of the effects.
        AudioManager = GameObject.Find("_AudioManager").GetComponent<AudioManager>();
			AudioManager.AddFX("Fail", failSound);
			AudioManager.AddFX("Hit", hitSound);
			AudioManager.AddFX("Salto", saltoSound);
			AudioManager.AddToggle("Ambiente", ambienteSound);
			AudioManager.AddFX("Interrogante", interroganteSound, .6f);
			AudioManager.AddToggle("HacerCamino", hacerCaminoSound);
			AudioManager.AddToggle("AbejaPica", abejaPicaSound);
			AudioManager.AddFX("Lengua", lenguetazoSound);
			AudioManager.AddFX("Golpe", golpeSound);
			AudioManager.AddFX("AbrirPuerta", abrirPuertaSound, .5f);
			AudioManager.AddFX("CerrarPuerta", cerrarPuertaSound, .5f);
			AudioManager.AddFX("CorteBueno", corteBuenoSound);
			AudioManager.AddFX("CorteMalo", corteMaloSound);

			AudioManager.AddMusica (gameMusic);
			AudioManager.PlayMusica ();
			
			AudioManager.SetToggle ("Ambiente", true);
		
        // The arrow exists only on levels other than 1; its root is turned 270° and its first
        // child turned back 90°, and the start position and scale are kept as the bounce anchor.
        if (level!=1) {
            InitPos = Camera.main.ViewportToWorldPoint(new Vector3(0.01f, .51f, zFondoLevel));
            FlechaSustantivos = (GameObject)Instantiate(FlechaSustantivosPrefab, InitPos, Quaternion.Euler(0, 0, 270));
            FlechaSustantivos.transform.GetChild(0).transform.localEulerAngles = new Vector3(0, 0, 90);
            FlechaSustantivos.transform.parent = transform;
            InitScale = FlechaSustantivos.transform.localScale;

            AnimacionSaltoConstante();
        }
        KeyListener.StartKeyListener();
        // Integer Random.Range excludes the maximum, so move falls in 0..Count-1.
        move = UnityEngine.Random.Range(0, actualJugadaRespuestas.Count);

        // The first round, the clock and the bees start half a second after setup.
        StartCoroutine(WaitForStartSecuencialSpeak(0.5f)); 
    }

    /// <summary>
    /// Cancels the pending loop and every tween on the arrow, then restarts the arrow bounce from
    /// its starting scale.
    /// </summary>
    public void ResetAnimacionSaltoFlecha()
    {
        // Without cancelling the pending Invoke, a second bounce loop would run alongside the
        // restarted one.
        CancelInvoke("AnimacionSaltoConstante");
        LeanTween.cancel(FlechaSustantivos);
        
        FlechaSustantivos.transform.localScale = InitScale;
        AnimacionSaltoConstante();
    }

    Vector3 InitScale, InitPos;
    void AnimacionSaltoConstante()
    {
        GameObject geToDoScale = FlechaSustantivos;

        // Clears any tweens still running so restarts don't stack; the calls below form one 1.4 s
        // cycle.
        LeanTween.cancel(geToDoScale);

        float tiempo_preparacion_salto = 0.8f;
        // From 0 to 0.4 s the arrow squashes to 110 % width and 90 % height, then stretches to the
        // opposite by 0.8 s.
        LeanTween.scale(geToDoScale, new Vector3(InitScale.x * 1.1f, InitScale.y * 0.9f, InitScale.z), tiempo_preparacion_salto / 2).setEase(LeanTweenType.easeOutExpo);
        float tiempo_salto = 0.3f;
        LeanTween.scale(geToDoScale, new Vector3(InitScale.x * 0.9f, InitScale.y * 1.1f, InitScale.z), tiempo_preparacion_salto / 2).setEase(LeanTweenType.easeInExpo).setDelay(tiempo_preparacion_salto / 2);
        // From 0.8 to 1.1 s it moves 0.3 units left, and from 1.1 to 1.4 s it returns to the start
        // x.
        LeanTween.moveX(geToDoScale, InitPos.x - 0.3f, tiempo_salto).setEase(LeanTweenType.easeOutExpo).setDelay(tiempo_preparacion_salto);
        float tiempo_caida = 0.3f;
        LeanTween.moveX(geToDoScale, InitPos.x, tiempo_caida).setEase(LeanTweenType.easeInExpo).setDelay(tiempo_preparacion_salto + tiempo_salto);

        float duracion_animation = tiempo_preparacion_salto + tiempo_salto + tiempo_caida;
        // Re-schedules itself after the full 0.8 + 0.3 + 0.3 = 1.4 s, so the bounce repeats until
        // cancelled.
        Invoke("AnimacionSaltoConstante", duracion_animation);

    }
    /// <summary>
    /// Started by name with one object[] argument so StopCoroutine("WaitForStartBee") can cancel
    /// any pending spawn timer.
    /// </summary>
    IEnumerator WaitForStartBee(object[] parms)
    {
        float sec = (float)parms[0];
        yield return new WaitForSeconds(sec);

        if (actualInstantiateBee < maxBee)
        {
            GameObject geBeeInstantiate = Instantiate(GEBee);
            geBeeInstantiate.transform.parent = this.gameObject.transform;
            geBeeInstantiate.GetComponent<BeeControllerLengua5>().levelControllerLengua5 = this;
            // Gives 0 or 1: 0 spawns at the upper block, 1 at the lower block and marks the bee as
            // bottom.
            int numberrandom = UnityEngine.Random.Range(0, 2);


            if (geBeeInstantiate != null)
            {
                switch (numberrandom)
                {
                    case 0:
                        geBeeInstantiate.transform.position = new Vector2(this.GETargetFinishUp.transform.position.x, this.GETargetFinishUp.transform.position.y);
                        geBeeInstantiate.GetComponent<BeeControllerLengua5>().targetfinal = new Vector3(this.GETargetFinishUp.transform.position.x, geBeeInstantiate.transform.position.y, geBeeInstantiate.transform.position.z);
                        break;
                    case 1:
                        geBeeInstantiate.transform.position = new Vector2(this.GETargetFinishDown.transform.position.x, this.GETargetFinishDown.transform.position.y);
                        geBeeInstantiate.GetComponent<BeeControllerLengua5>().targetfinal = new Vector3(this.GETargetFinishDown.transform.position.x, geBeeInstantiate.transform.position.y, geBeeInstantiate.transform.position.z);
                        geBeeInstantiate.GetComponent<BeeControllerLengua5>().bottom = true;
                        break;
                }
            }
            actualInstantiateBee++;

        }

        // While below the limit, schedules the next spawn after a random 0.5 to 20 s, replacing
        // any other pending timer.
        if (actualInstantiateBee < maxBee)
        {
            StopCoroutine("WaitForStartBee");
            float timeinstantiatebee = Random.Range(0.5f, 20.0f);
            object[] parmsSend = new object[] { timeinstantiatebee };
            StartCoroutine("WaitForStartBee", parmsSend);
        }
    }

    /// <summary>
    /// Called when a bee hits the pieces: the bee slot is freed, the next spawn comes in 0 to 3
    /// whole seconds, a life is lost and the round ends.
    /// </summary>
    public void CrashBeeLetris()
    {
        actualInstantiateBee--;

        StopCoroutine("WaitForStartBee");
        float timeinstantiatebee = UnityEngine.Random.Range(0, 4);
        object[] parmsSend = new object[] { timeinstantiatebee };
        StartCoroutine("WaitForStartBee", parmsSend);


        if (GEInstantiateHeartController != null)
        {
            this.GEInstantiateHeartController.GetComponent<HeartsController>().RemoveLive();
        }

        CerrarPuertas();
        // Outside bonus mode the pieces are cleared and play continues; in bonus mode the hit
        // counts as a timeout.
        if (!level5Bonus)
        {
            DestruirLetrisYContinuarEjercicio();
        }
        else
        {
            NextExerciseBonus5Level(true, false);
          }
       }

    /// <summary>
    /// Does nothing without live pieces; otherwise stops all door blinking, blocks input, clears
    /// pieces and the line, pauses the clock and resumes after 1.5 s.
    /// </summary>
    public void DestruirLetrisYContinuarEjercicio()
    {

        if (letrisInstantiate != null)
        {
            PararMarcarPuertas(-1);
            blockButton = true;
            letrisInstantiate.GetComponent<fallingandcuttingLetrisLengua5>().DestroyAll();
            lineFollowColliderLengua5.RestartScript();
            PauseGameTime(true);
            StartCoroutine(WaitForStartContinueExercise(1.5f));
        }

    }
    /// <summary>
    /// Points and stretches the tongue at the tapped bee, removes the bee after 0.15 s and resets
    /// the tongue after 0.4 s.
    /// </summary>
    private void DestroyBee(GameObject GEBee)
    {
        this.canDestroyBee = false;
        LeanTween.cancel(this.GELizard);
        // Restoring the resting scale first keeps the width halving below from compounding across
        // strikes.
        this.GETongue.transform.localScale = this.scaleTongue;
        // Atan2(dx, dy) measures the angle clockwise from straight up; adding 180 makes the
        // tongue's downward axis face the bee, e.g. a bee straight below gives 180° and a rotation
        // of 0.
        float angleRad = Mathf.Atan2(GEBee.transform.position.x - this.GETongue.transform.position.x, GEBee.transform.position.y - this.GETongue.transform.position.y);
        float angleDeg = angleRad * Mathf.Rad2Deg;
        this.GETongue.transform.eulerAngles = new Vector3(0.0f, 0.0f, -angleDeg + 180f);
        this.GEEyeRight.GetComponent<SpriteRenderer>().enabled = true;
        this.GEEyeLeft.GetComponent<SpriteRenderer>().enabled = true;
        StartCoroutine(this.WaitForResetTongue(0.4f));
        // Width is half the resting width and length grows with distance, e.g. a bee 10 units away
        // gives a y scale of 1.3.
        this.GETongue.transform.localScale = new Vector3(this.GETongue.transform.localScale.x * 0.5f, Vector3.Distance(this.GETongue.transform.position, GEBee.transform.position) * 0.13f, 0.0f);
        this.GETongue.GetComponent<Animator>().SetTrigger("launchtongue");
        this.AudioManager.PlayFX("Lengua");
        StartCoroutine(this.WaitForDestroyBee(0.15f, GEBee));
        // Frees the bee's slot and restarts the spawn chain with a delay of 0 to 19 whole seconds.
        this.actualInstantiateBee--;
        this.StopCoroutine("WaitForStartBee");
        float timeinstantiatebee = UnityEngine.Random.Range(0, 20);
        object[] parms = new object[] { timeinstantiatebee };
        this.StartCoroutine("WaitForStartBee", (object)parms);
    }

    IEnumerator WaitForDestroyBee(float sec, GameObject GEBee)
    {

        yield return new WaitForSeconds(sec);
        

        // The bee may already be gone by now, which Unity's null comparison detects.
        if (GEBee != null)
        {
            GEBee.GetComponent<BeeControllerLengua5>().DestroyBee();
        }

    }

    IEnumerator WaitForResetTongue(float sec)
    {
        yield return new WaitForSeconds(sec);
        this.GEEyeRight.GetComponent<SpriteRenderer>().enabled = false;
        this.GEEyeLeft.GetComponent<SpriteRenderer>().enabled = false;
        this.GETongue.transform.localScale = this.scaleTongue;
        this.canDestroyBee = true;
    }

    /* =================================
       AQUI COMIENZA LA MECANICA NUEVA
       =================================
     */

    public bool IsPuertaCorrecta()
    {
        return PuertaCorrecta;
    }


    public bool CheckIfPuertaCorrecta(GameObject Puerta)
    {
        // Only the first entry of indicerespuestacorrecta is compared with the door's answer.
        return ((Puerta.GetComponent<DoorControllerLengua5>().doorAnswer) == this.actualJugadaRespuestas[move].indicerespuestacorrecta[0]);
    }
    
    public bool CheckIfLetrisCorrecto(float answerindex)
    {
        return ((answerindex) == this.actualJugadaRespuestas[move].tipo);
    }

	 /// <summary>
	 /// Judges the door a line reached: right marks the poster green, plays the right-answer
	 /// effects and advances; wrong marks it red, costs a life and records a failure.
	 /// </summary>
	 public bool EnterHeadBurrow(GameObject GEDoorSelectedAux, int answerindex)
     {  
        GEDoorSelected = GEDoorSelectedAux;

        if (CheckIfPuertaCorrecta(GEDoorSelected))
        {
            PuertaCorrecta = true;
            AudioManager.PlayFX("Hit");
            Instantiate(this.GEEffectRightAnswerBurrow, GEDoorSelected.GetComponent<DoorControllerLengua5>().GEBurrowPosition.transform.position, Quaternion.Euler(90f, 0f, 0f));

            GEDoorSelected.GetComponent<DoorControllerLengua5>().GEPoster.GetComponent<SpriteRenderer>().color = new Color32(0, 255, 122, 255);
            // The poster colour is reset to white after 2 s in both branches.
            StartCoroutine(WaitForRestartPoster(2f, GEDoorSelected));

            this.RightPosition();
		    this.NextExercise(true);
            return true;
        }
        else
        {
            PuertaCorrecta = false;
            Instantiate(EfectoGolpePuerta, GEDoorSelected.GetComponent<DoorControllerLengua5>().GEBurrowPosition.transform.position, Quaternion.Euler(0, 0, UnityEngine.Random.value));
			AudioManager.PlayFX("Fail");
			GEDoorSelected.GetComponent<DoorControllerLengua5>().GEPoster.GetComponent<SpriteRenderer>().color = new Color32(255, 0, 0, 255);
            StartCoroutine(WaitForRestartPoster(2f, GEDoorSelected));
            
            if (GEInstantiateHeartController != null)
            {
                this.GEInstantiateHeartController.GetComponent<HeartsController>().RemoveLive();
            }
            this.FailExercise();
            this.NextExercise(false);
            return false;
        }
      }

    /// <summary>
    /// Skips the reset if the door has been destroyed meanwhile.
    /// </summary>
    IEnumerator WaitForRestartPoster(float sec, GameObject GEDoorSelected)
    {
        yield return new WaitForSeconds(sec);
        if (GEDoorSelected != null)
        {
            GEDoorSelected.GetComponent<DoorControllerLengua5>().GEPoster.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);
        }
    }

    /// <summary>
    /// Plays one closing sound for each door whose CloseDoor reports true.
    /// </summary>
    public void CerrarPuertas()
    {
        foreach (DoorControllerLengua5 DoorCont in myListDoorControllerLengua5)
        {
            if (DoorCont.CloseDoor())
            {
                AudioManager.PlayFX("CerrarPuerta");
                
            }
        }
    }

    /// <summary>
    /// Ends a round after a right answer much like DestruirLetrisYContinuarEjercicio, but also
    /// closes the doors, runs even without pieces and passes false to PauseGameTime.
    /// </summary>
    public void FinishCorrectAnswer(GameObject GEDoorSelected)
    {
        PararMarcarPuertas(-1);
        blockButton = true;
        CerrarPuertas();

        if (letrisInstantiate != null)
        {
            letrisInstantiate.GetComponent<fallingandcuttingLetrisLengua5>().DestroyAll();
        }
        lineFollowColliderLengua5.RestartScript();
        PauseGameTime(false);


        StartCoroutine(WaitForStartContinueExercise(1.5f));

    }

    public override void Update () 
	{
        // The base update is skipped while waitToFinish is set.
        if (!this.waitToFinish)
        {
            base.Update();
        }

    }

    /// <summary>
    /// Starts the clock, sets startGame, schedules the first bee half a second later and builds the
    /// first round.
    /// </summary>
    IEnumerator WaitForStartSecuencialSpeak(float sec)
    {

        yield return new WaitForSeconds(sec);
        
        ContinueGameTime();

            startGame = true;

            this.StopCoroutine("WaitForStartBee");
            object[] parms = new object[] { 0.5f};
            this.StartCoroutine("WaitForStartBee", parms);
            this.SetAnswers(this.actualJugadaRespuestas[move]);
    }

    /// <summary>
    /// Old pieces are cleared before the new Letris instance is given the question and a back
    /// reference, and input is unblocked.
    /// </summary>
    private void SetAnswers(JugadaRespuestasGeneral ListRespuestasAux)
    {

        if (this.letrisInstantiate != null)
        {
            letrisInstantiate.GetComponent<fallingandcuttingLetrisLengua5>().DestroyAll();
        }

        letrisInstantiate = Instantiate(Letris);
        this.totalCountAnswers = ListRespuestasAux.contadorrespuestacorrecta.Count;
        letrisInstantiate.GetComponent<fallingandcuttingLetrisLengua5>().answer = ListRespuestasAux;
        letrisInstantiate.GetComponent<fallingandcuttingLetrisLengua5>().lvl1lengua5 = this;
        letrisInstantiate.transform.parent = this.gameObject.transform;
        this.blockButton = false;
    }

    public void StopAllLetris(string nameGameObject)
    {
        letrisInstantiate.GetComponent<fallingandcuttingLetrisLengua5>().StopAllAnimation(nameGameObject);
    }

    public void IniciarMarcarPuertas()
    {
        foreach (DoorControllerLengua5 DoorCont in myListDoorControllerLengua5)
        {
            // Each door starts blinking with its own random value from 0 to 1.
            DoorCont.IniciarParpadeo(Random.value);
        }
    }
    
    /// <summary>
    /// Stops every door except DejarEncendida; with null every door stops and the choice is
    /// cleared, and an answer of -1 skips the correctness check.
    /// </summary>
    public void PararMarcarPuertas(int answer, GameObject DejarEncendida = null)
    {
        foreach (DoorControllerLengua5 DoorCont in myListDoorControllerLengua5)
        {
            if (DejarEncendida != DoorCont.gameObject)
            {
                DoorCont.PararParpadeo();
            }
        }

        if (DejarEncendida != null)
        {
            PuertaElegida = DejarEncendida;
            if (answer != -1)
            {
                PuertaCorrecta = CheckIfPuertaCorrecta(PuertaElegida);
            }
        }
        else
        {
            PuertaElegida = null;
        }
    }

    /// <summary>
    /// In bonus mode the timer is reset with a 30 s minimum; then the set for this level is
    /// reloaded and a new random question is built.
    /// </summary>
    private void NextMoving()
    {
        if (level5Bonus)
        {
            SetMinTimeExcersice(30);
            GEInstantiateProgressBarTimerGame.GetComponent<ProgressBarTimerGameController>().ResetProgressTime();
        }
        this.actualJugadaRespuestas.RemoveAt(move);
        if (level==1)
        {
            this.actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[] { 1 }, loadCustomQuestion);
        }
        if (level != 1)
        {
            this.actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[] { 2 }, loadCustomQuestion);
        }
        move = UnityEngine.Random.Range(0, this.actualJugadaRespuestas.Count);
        SetAnswers(this.actualJugadaRespuestas[move]);
    }

    /// <summary>
    /// A right piece plays its effect, lets the head draw its line and sets rightLetris; a wrong
    /// one plays the error, costs a life and resumes falling after 1 s.
    /// </summary>
    public bool OnSelectedLetris(GameObject GEButton, int answerindex)
    {
        if ((answerindex) == this.actualJugadaRespuestas[move].tipo)
        {
            this.AudioManager.PlayFX("Hit");
            Instantiate(this.GEEffectRightAnswer, GEButton.transform.position, Quaternion.identity);

            GEButton.GetComponent<HeadFollowLineControllerLengua5>().goToDraw = true;
            this.lineFollowColliderLengua5.drawline = true;
            GEButton.GetComponent<HeadFollowLineControllerLengua5>().StopAnimationLetris();
            this.rightLetris = true;

            return true;

        }
        else
        {
            GEButton.GetComponent<HeadFollowLineControllerLengua5>().ErrorLetris();

            this.AudioManager.PlayFX("Fail");

            if (this.GEInstantiateHeartController != null)
            {
                this.GEInstantiateHeartController.GetComponent<HeartsController>().RemoveLive();
            }

            StartCoroutine(WaitForContinueAnimations(1f));

            return false;
        }

    }
    IEnumerator WaitForContinueAnimations(float sec)
    {
        yield return new WaitForSeconds(sec);

        if (letrisInstantiate != null) letrisInstantiate.GetComponent<fallingandcuttingLetrisLengua5>().StartAllAnimation();
    }

    /// <summary>
    /// If exerciseNow equals exercise only startGame is set; otherwise a new question follows 0.5 s
    /// later, 2 s after the round ended.
    /// </summary>
    IEnumerator WaitForStartContinueExercise(float sec)
    {

        yield return new WaitForSeconds(sec);
        if (exerciseNow == exercise)
        { 
        startGame = true;
        }
        else
        { 
        rightLetris = false;
        StartCoroutine(WaitForNextMoving(0.5f));
        }
    }

    IEnumerator WaitForNextMoving(float sec)
    {
        yield return new WaitForSeconds(sec);

        ContinueGameTime();
        NextMoving();
    }

    /// <summary>
    /// Undoes Start's setup: audio, the selected poster's colour, the spawned bar and hearts, the
    /// pieces, the hidden background and the camera, before the base exit runs.
    /// </summary>
    public override void ExitGame()
    {
        AudioManager.Destroy();
        if (GEDoorSelected != null) GEDoorSelected.GetComponent<DoorControllerLengua5>().GEPoster.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);

        Destroy(GEInstantiateProgressBarTimerGame);
        Destroy(GEInstantiateHeartController);

        if (letrisInstantiate != null)
        {
            letrisInstantiate.GetComponent<fallingandcuttingLetrisLengua5>().DestroyAll();
        }
        this.geFondoLevel.GetComponent<SpriteRenderer>().enabled = true;

        StopOrthographicCamera();      
        base.ExitGame();
    }

    public override string getPlayDescription ()
	{
		// Describes the current question; move must still index a valid entry.
		return this.actualJugadaRespuestas [move].ToString ();
	}
    
    void OnClickWasPressed(Vector3 mousePosition, GameObject ge)
    {
        // Unity's bool conversion rejects both null and destroyed objects.
        if (!ge)
            return;

        // Heads take priority; a bee is struck only while no strike is running and only once,
        // since pulsado is set straight after.
        if (ge.GetComponent<HeadFollowLineControllerLengua5>() != null)
        {
            ge.GetComponent<HeadFollowLineControllerLengua5>().CabezaPresionada();
        }
        else 
        if (ge.GetComponent<BeeControllerLengua5>() != null && this.canDestroyBee && !ge.GetComponent<BeeControllerLengua5>().pulsado)
        {
            DestroyBee(ge);
            ge.GetComponent<BeeControllerLengua5>().pulsado = true;
        }

    }

    void OnClickReleased(Vector3 mousePosition, GameObject ge)
    {

        if (!ge)
            return;

        if (ge.GetComponent<HeadFollowLineControllerLengua5>() != null)
        {
            ge.GetComponent<HeadFollowLineControllerLengua5>().CabezaSoltada();
        }
    }

    /// <summary>
    /// After the base logic, a timeout fails the exercise, vibrates and ends the round; in every
    /// case the timer bar is reset and PauseGameTime(false) is called.
    /// </summary>
    public override void NextExerciseBonus5Level(bool timeout, bool excersiceRight)
    {
        base.NextExerciseBonus5Level(timeout, excersiceRight);
        if (timeout)
        {
            PauseGameTime(false);
            NextExercise(false);

            Vibrate();
            DestruirLetrisYContinuarEjercicio();         
        }
        GEInstantiateProgressBarTimerGame.GetComponent<ProgressBarTimerGameController>().ResetProgressTime();
        PauseGameTime(false);
    }
}
