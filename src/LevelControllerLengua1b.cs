/*
 * Runs the tire-fitting word exercise: the player drags lettered tires onto the slots of a hanging
 * car and hammers each one in place. Start loads the moves for the level and drops the car and one
 * tire per answer. Each slot calls AttachTire when a tire is released over it. A fitting tire is
 * then hammered once per letter, and TirePlaced counts the finished tires until RightPosition
 * runs. A wrong tire goes through FailExercise instead. Both outcomes lead through
 * WaitForStartContinueExercise, and may go on to WaitForNextMoving and NextMoving, which drop the
 * played move and load another.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class LevelControllerLengua1b : LevelController {

    [Header("PROGRESSBAR")]
    public GameObject progressBarTimerGame;
    private GameObject GEInstantiateProgressBarTimerGame;
    
    [Header("AUDIOS")]
    public AudioManager AudioManager;
    public AudioClip hitSound;
    public AudioClip failSound;
    public AudioClip gameMusic;
    public AudioClip fxTireBounce;
    public AudioClip fxHammer;
    public AudioClip fxEnterChains;
    public AudioClip fxExitChains;
    public AudioClip fxAttachTire;
    public AudioClip fxDropTire;

    [Header("EFFECTS GAME")]
    public GameObject GEEffectRightAnswer;
    public GameObject GEEffectFailAnswer;

    [Header("LIVES")]
    public GameObject GEHeartController;
    private GameObject GEInstantiateHeartController;

    [Header("SPECIFIC GAME")]
    public GameObject GELevel;
    private GameObject GEInstantiateLevel;
    private GameObject fondo;
    /// <summary>
    /// Z offset from the camera to the background plane, used as the viewport depth so that
    /// ViewportToWorldPoint lands on that plane.
    /// </summary>
    private float distance;
	
	private List<JugadaRespuestasGeneral> actualJugadaRespuestas = new List<JugadaRespuestasGeneral>();
    /// <summary>
    /// Position in the current move's correct-index list that OnClickButton compares against.
    /// </summary>
    private int indexAnswerToRight;
    private Dictionary<int, string> innerQuestions;

    public GameObject GETireTemplate;
    public GameObject GETireTriggerTemplate;
    public GameObject[] GECarTemplates;
    private GameObject GEInstantiatedCar = null;
    /// <summary>
    /// Count of slots still waiting for a finished tire; set per move in SetAnswers and decremented
    /// in TirePlaced.
    /// </summary>
    private List<GameObject> GEInstantiatedTires = null;

    public GameObject sideCollider;
    private int nTiresToPlace;
    public GameObject helpParticles;
    /// <summary>
    /// Becomes true after the help hint is shown or after any attach or failure, so the idle timer
    /// in Update stops for good.
    /// </summary>
    private bool triedToPlay = false;
    private float timeSinceStartUp = 0f;
    List<GameObject> instantiatedHelp = new List<GameObject>();

    void InitInnerQuestions()
    {
        innerQuestions = new Dictionary<int, string>();
        innerQuestions.Add(0, LTController.getInstance().getText("lengua1b_innerQuestion_0"));
        innerQuestions.Add(1, LTController.getInstance().getText("lengua1b_innerQuestion_1"));
    }

    /// <summary>
    /// Keys are the move's tipo, as SetQuestion passes them; an unknown key returns an empty
    /// string, so the question is shown with no colored prefix line.
    /// </summary>
    string GetInnerQuestion(int key)
    {
        if(!innerQuestions.ContainsKey(key))
        {
            return string.Empty;
        }

        return UtilsCustom.getInstance().ChangeTextPartialColor(innerQuestions[key], "#09FF00", 0, -1) + "\n";
    }

    public override void Start()
    {
        base.Start();

        // Levels 1 to 4 each use their own move set, and level 5 mixes all four; any other level
        // value leaves the list empty.
        if (level == 1)
            this.actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[] { 1 }, loadCustomQuestion, false);
        if (level == 2)
            this.actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[] { 2 }, loadCustomQuestion, false);
        if (level == 3)
            this.actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[] { 3 }, loadCustomQuestion, false);
        if (level == 4)
            this.actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[] { 4 }, loadCustomQuestion, false);
        if (level == 5)
            this.actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[] { 1, 2, 3, 4 }, loadCustomQuestion, false);

        // Keeps only moves with fewer than 8 answers; a move with exactly 8 is dropped.
        List<JugadaRespuestasGeneral> temp = new List<JugadaRespuestasGeneral>();
        for(int i = 0; i < actualJugadaRespuestas.Count; ++i)
        {
            if(actualJugadaRespuestas[i].respuestas.Count < 8)
            { temp.Add(actualJugadaRespuestas[i]); }
        }
        actualJugadaRespuestas.Clear();
        actualJugadaRespuestas = temp;

        GEInstantiateLevel = Instantiate(GELevel);

        // calcular z position de la camara con respecto al plano de fondo
        fondo = GameObject.Find("fondo_level"); 
        distance = (fondo.transform.position - Camera.main.transform.position).z;

		GEInstantiateProgressBarTimerGame = Instantiate (this.progressBarTimerGame);
		GEInstantiateProgressBarTimerGame.GetComponent<ProgressBarTimerGameController> ().Level = this.gameObject;  

        if(!level5Bonus)
        {
            #region Instanciar controlador de vida
            this.GEInstantiateHeartController = Instantiate(GEHeartController);
            this.GEInstantiateHeartController.transform.parent = this.gameObject.transform;
            this.GEInstantiateHeartController.GetComponent<HeartsController>().levelcontroller = this;
            #endregion
        }

        #region Instanciar audiomanager
        this.AudioManager = GameObject.Find("_AudioManager").GetComponent<AudioManager>();
        this.AudioManager.AddFX("Fail", failSound, 1f);
        this.AudioManager.AddFX("Hit", hitSound, 1f);
        this.AudioManager.AddFX("AttachTire", fxAttachTire, 1f);
        this.AudioManager.AddFX("DropTire", fxDropTire, 1f);
        this.AudioManager.AddFX("Hammer", fxHammer, 1f);
        this.AudioManager.AddFX("Bounce", fxTireBounce, .3f);
        this.AudioManager.AddFX("EnterChains", fxEnterChains, 1f);
        this.AudioManager.AddFX("ExitChains", fxExitChains, 1f);
        this.AudioManager.AddMusica(gameMusic);
        this.AudioManager.PlayMusica();
        #endregion

        InitInnerQuestions();

        // The car prefab is chosen by the number of correct answers minus 2, so a move is only
        // accepted when that index fits GECarTemplates; for example, 3 correct answers need at
        // least 2 templates.
        do
        {
            move = UnityEngine.Random.Range(0, actualJugadaRespuestas.Count);
        }
        while(actualJugadaRespuestas[move].indicerespuestacorrecta.Count - 2 >= GECarTemplates.Length);

        KeyListener.StartKeyListener();

        //Instantiate colliders
        Instantiator.getInstance().InstantiateObjectAsChildrenAtPosition(sideCollider, GEInstantiateLevel, UtilsCustom.getInstance().ScreenPositionVP(-.05f, .5f, "fondo_level"));
        Instantiator.getInstance().InstantiateObjectAsChildrenAtPosition(sideCollider, GEInstantiateLevel, UtilsCustom.getInstance().ScreenPositionVP(1.05f, .5f, "fondo_level"));

        // The question and tires appear only after a 0.5 s delay; startGame is set inside that
        // coroutine, not here.
        StartCoroutine(WaitForStartSecuencialSpeak(.5f));
    }

    IEnumerator WaitForStartSecuencialSpeak(float sec)
    {
        yield return new WaitForSeconds(sec);

        startGame = true;

        SetQuestion(actualJugadaRespuestas[move].pregunta);
        SetAnswers(actualJugadaRespuestas[move]);
		if(level5Bonus){
			startGame = true;
            ContinueGameTime();
		}
	}

	public override void Update ()
	{
        // Base update is skipped while waitToFinish is set; the help timer below keeps running
        // either way.
        if(!waitToFinish)
		    base.Update();

        if (!triedToPlay)
        {
            timeSinceStartUp += Time.deltaTime;
            // After 15 seconds with no attach or failure, SetHelpParticles runs; it sets
            // triedToPlay, so it fires only once.
            if(timeSinceStartUp > 15)
            {
                SetHelpParticles();
            }
        }
	}
	
	private void SetQuestion(string pregunta){
        menuGames.menuGamesPanelGame.SetTextQuestion(GetInnerQuestion(actualJugadaRespuestas[move].tipo) + pregunta);
	}
	
	/// <summary>
	/// Builds the answer list, replaces the previous car and tires, and spawns the new car and one
	/// tire per answer.
	/// </summary>
	private void SetAnswers(JugadaRespuestasGeneral ListRespuestasAux)
	{
        List<Answer> respuestas = new List<Answer>();
		
        for (int j = 0; j < ListRespuestasAux.respuestas.Count; j++)
		{
            Answer ans = new Answer();
            // Correct answers keep their own index and all others get -1; AttachTire later matches
            // tires against these indices.
            if (ListRespuestasAux.indicerespuestacorrecta.Contains(j)) {
                ans.setAnswerIndex(j);
            } else {
                ans.setAnswerIndex(-1);
            }
            ans.setAnswer(ListRespuestasAux.respuestas[j].ToString());
            respuestas.Add(ans);
        }

        if(GEInstantiatedCar != null)
        {
            DestroyImmediate(GEInstantiatedCar);
        }

        // Old tires are destroyed but the list is replaced further down rather than cleared.
        if(GEInstantiatedTires != null && GEInstantiatedTires.Count > 0)
        {
            foreach(GameObject tire in GEInstantiatedTires)
            {
                DestroyImmediate(tire);
            }
        }

        Vector3 instantiatePos = Camera.main.ViewportToWorldPoint(new Vector3(.5f, .9f, distance));

        // The car drops in from 2.5 units above viewport (0.5, 0.9) and is tweened 4 units down;
        // as an example, 2 correct answers pick template 0.
        GEInstantiatedCar = Instantiate<GameObject>(GECarTemplates[ListRespuestasAux.indicerespuestacorrecta.Count - 2], instantiatePos + new Vector3(0, 2.5f), Quaternion.identity) as GameObject;
        GEInstantiatedCar.transform.parent = GEInstantiateLevel.transform;
        LeanTweenController.getInstance().MoveObjects(GEInstantiatedCar, 0f, GEInstantiatedCar.transform.position.y - 4, 2.5f);
        AudioManager.PlayFX("EnterChains");

        GEInstantiatedTires = new List<GameObject>();
        for (int i = 0; i < respuestas.Count; i++)
        {
            GameObject tire = Instantiate<GameObject>(GETireTemplate, UtilsCustom.getInstance().ScreenPositionVP(.5f, 1.1f, "fondo_level"), Quaternion.identity) as GameObject;

            string originalAnswer = respuestas[i].getAnswer();
            // A tire takes the answer index of every answer with the same text, so identical words
            // fit each other's slots. For answers "la","el","la" with correct indices 0 and 2,
            // both "la" tires get IDs {0, 2} and "el" gets {-1}.
            for(int j = 0; j < respuestas.Count; ++j)
            {
                if(originalAnswer.Equals(respuestas[j].getAnswer()))
                {
                    tire.GetComponent<TireControllerLengua1b>().answerIDs.Add(respuestas[j].getAnswerIndex());
                }
            }

            // Correct tires need one hammer click per character of the answer, for example 4 for
            // "casa"; wrong tires get -1.
            if(respuestas[i].getAnswerIndex() != -1)
            {
                tire.GetComponent<TireControllerLengua1b>().nClicks = respuestas[i].getAnswer().Length;
            }
            else
            {
                tire.GetComponent<TireControllerLengua1b>().nClicks = -1;
            }


            AdjustTextSize(tire.GetComponentInChildren<TextMesh>(), respuestas[i].getAnswer().ToLower());

            tire.transform.parent = GEInstantiateLevel.transform;
            GEInstantiatedTires.Add(tire);
        }

        // One slot per correct answer, so TirePlaced calls RightPosition once that many tires are
        // finished.
        nTiresToPlace = ListRespuestasAux.indicerespuestacorrecta.Count;

        //start dragables on random height
        foreach(GameObject tire in GEInstantiatedTires)
        {
            // Tires spawn just above the top edge at viewport y 1.1, then get a random vertical
            // offset of ±1 and a horizontal offset of ±3.
            tire.transform.position += Vector3.up * UnityEngine.Random.Range(-1f, 1f) + Vector3.left * UnityEngine.Random.Range(-3f, 3f);
        }
	}

    /// <summary>
    /// Removes the finished move so it is not asked again, then loads another only while hearts
    /// remain or in bonus mode; otherwise the car stays gone and nothing new is set.
    /// </summary>
    private void NextMoving(){
        if(level5Bonus)
        {
            // In bonus mode each new move gets a 10-second minimum and a restarted progress bar.
            SetMinTimeExcersice(10.0f);
            GEInstantiateProgressBarTimerGame.GetComponent<ProgressBarTimerGameController>().ResetProgressTime();
        }

		actualJugadaRespuestas.RemoveAt(move);
		if((GEInstantiateHeartController != null && GEInstantiateHeartController.GetComponent<HeartsController>().actualLives > 0) || level5Bonus){
			do
            {
                move = UnityEngine.Random.Range(0, actualJugadaRespuestas.Count);
            }
            while(actualJugadaRespuestas[move].indicerespuestacorrecta.Count - 2 >= GECarTemplates.Length);
            SetAnswers(actualJugadaRespuestas[move]);
            SetQuestion(actualJugadaRespuestas[move].pregunta);
		}
	}
	
	public void OnClickButton(GameObject GEButton, int answerindex){
		
        // Compares the clicked answer with the correct index at position indexAnswerToRight of the
        // current move.
        if(answerindex == actualJugadaRespuestas[move].indicerespuestacorrecta[indexAnswerToRight])
        {
            RightPosition(GEButton);
        }
        else
        {
            FailExercise(GEButton);
        }
	}

    public override void RightPosition(GameObject GEButton = null)
    {
        AudioManager.PlayFX("Hit");
        // The right-answer effect is placed on every car child whose name contains "Tire", meaning
        // each slot position.
        foreach(Transform child in GEInstantiatedCar.transform)
        {
            if(child.name.Contains("Tire"))
                Instantiator.getInstance().InstantiateObjectAsChildrenAtPosition(GEEffectRightAnswer, child.gameObject, child.position);
        }
		
		// Worth 2 points per correct answer; a car with 3 slots adds 6.
		score += actualJugadaRespuestas[move].indicerespuestacorrecta.Count * 2;
		base.RightPosition(GEButton);
        PauseGameTime(level5Bonus);
        NextExercise(true);
        StartCoroutine(WaitForStartContinueExercise(2.5f));
    }
    public override void FailExercise(GameObject GEButton)
    {
        // Help hints are removed and the car's child colliders are turned off, so no more tires
        // can be dropped during the fail animation.
        UnsetHelpParticles();
        DisableAllColliders();
        foreach(Transform child in GEInstantiatedCar.transform)
        {
            // One fail effect is spawned per slot, but all of them at the position of GEButton
            // (the slot that rejected the tire) rather than at each slot.
            if(child.name.Contains("Tire"))
                Instantiate(GEEffectFailAnswer, GEButton.transform.position, Quaternion.identity);
        }
		
        if(GEInstantiateHeartController)
        {
            GEInstantiateHeartController.GetComponent<HeartsController>().RemoveLive();
        }
        // Five chained tweens shake the car ±0.3 on x and return it to its start x after 0.8 s in
        // total.
        LeanTween.moveLocalX(GEInstantiatedCar, GEInstantiatedCar.transform.position.x + .3f, .1f);
        LeanTween.moveLocalX(GEInstantiatedCar, GEInstantiatedCar.transform.position.x - .3f, .2f).setDelay(0.1f);
        LeanTween.moveLocalX(GEInstantiatedCar, GEInstantiatedCar.transform.position.x + .3f, .2f).setDelay(0.3f);
        LeanTween.moveLocalX(GEInstantiatedCar, GEInstantiatedCar.transform.position.x - .3f, .2f).setDelay(0.5f);
        LeanTween.moveLocalX(GEInstantiatedCar, GEInstantiatedCar.transform.position.x, .1f).setDelay(0.7f);

        AudioManager.PlayFX("Fail");
        // Reaches the slot components under the car, which throw any attached tires off with a
        // random impulse.
        GEInstantiatedCar.BroadcastMessage("OnFailedExercise", SendMessageOptions.DontRequireReceiver);

		base.FailExercise (GEButton);
        PauseGameTime(level5Bonus);
		NextExercise(true);
        StartCoroutine(WaitForStartContinueExercise(2.5f));
	}

    public override void NextExerciseBonus5Level(bool timeout, bool excersiceRight)
    {
        base.NextExerciseBonus5Level(timeout, excersiceRight);

        // A timeout gives the same fail shake and sound as FailExercise, but removes no heart; it
        // then waits 2.5 s before moving on.
        if (timeout)
        {
            this.PauseGameTime(false);
            base.NextExercise(false);
            this.Vibrate();
            UnsetHelpParticles();
            DisableAllColliders();

            LeanTween.moveLocalX(GEInstantiatedCar, GEInstantiatedCar.transform.position.x + .3f, .1f);
            LeanTween.moveLocalX(GEInstantiatedCar, GEInstantiatedCar.transform.position.x - .3f, .2f).setDelay(0.1f);
            LeanTween.moveLocalX(GEInstantiatedCar, GEInstantiatedCar.transform.position.x + .3f, .2f).setDelay(0.3f);
            LeanTween.moveLocalX(GEInstantiatedCar, GEInstantiatedCar.transform.position.x - .3f, .2f).setDelay(0.5f);
            LeanTween.moveLocalX(GEInstantiatedCar, GEInstantiatedCar.transform.position.x, .1f).setDelay(0.7f);
            AudioManager.PlayFX("Fail");
            GEInstantiatedCar.BroadcastMessage("OnFailedExercise", SendMessageOptions.DontRequireReceiver);

            StartCoroutine(WaitForStartContinueExercise(2.5f));

        }
        // Runs whether or not the move timed out: the bar restarts and game time resumes.
        this.GEInstantiateProgressBarTimerGame.GetComponent<ProgressBarTimerGameController>().ResetProgressTime();		
		PauseGameTime (false);
    }

    IEnumerator WaitForStartContinueExercise(float sec)
    {
        yield return new WaitForSeconds(sec);

        // Outside bonus mode, when exerciseNow equals exercise, the same move resumes; in every
        // other case the car leaves and a new move follows.
        if(!level5Bonus && exerciseNow == exercise)
        {
            startGame = true;
        }
        else
        {
            StartCoroutine(WaitForNextMoving(5f));
        }
    }

    IEnumerator WaitForNextMoving(float sec)
    {
        // Tire colliders are turned off so leftover tires cannot be dragged while the car rises 5
        // units over 3 s.
        foreach(GameObject tire in GEInstantiatedTires)
        {
            tire.GetComponent<Collider2D>().enabled = false;
        }
        LeanTweenController.getInstance().MoveObjects(GEInstantiatedCar, 0f, GEInstantiatedCar.transform.position.y + 5, 3f, LeanTweenType.easeInCubic);
        AudioManager.PlayFX("ExitChains");

        // The 5 s wait outlasts the 3 s exit tween, so the old car is off screen before NextMoving
        // replaces it.
        yield return new WaitForSeconds(sec);
        
		ContinueGameTime();
        NextMoving();
    }
	
	public override void ExitGame ()
	{
		menuGames.menuGamesPanelGame.SetTextQuestion(string.Empty);
		//Destroy AudioManager
		this.AudioManager.Destroy();

        Destroy(GEInstantiateProgressBarTimerGame);
        Destroy(GEInstantiateHeartController);

        Destroy(GEInstantiateLevel);
        base.ExitGame ();
	}

	public override string getPlayDescription ()
	{
		return this.actualJugadaRespuestas [move].ToString ();
	}

	/// <summary>
	/// Called by a slot when a tire is released over it. It returns false only for a wrong tire,
	/// and the slot then disables itself. A tire that already sits in a slot returns true and
	/// changes nothing.
	/// </summary>
	public bool AttachTire(GameObject tire, GameObject trigger)
	{
        UnsetHelpParticles();
        TireControllerLengua1b lvltire = tire.GetComponent<TireControllerLengua1b>();
        if (lvltire.GEAttachedTrigger != null)
            return true;

        // The slot's answerID is a position in the correct-index list. With correct indices {0,
        // 2}, slot 1 expects answer index 2, and any tire whose IDs include 2 fits.
        if (lvltire.answerIDs.Contains(actualJugadaRespuestas[move].indicerespuestacorrecta[trigger.GetComponent<TirePositionLengua1b>().answerID]))
        {
            AudioManager.PlayFX("AttachTire");

            lvltire.AttachToTrigger(trigger);
            trigger.GetComponent<TirePositionLengua1b>().GEAttachedTire = tire;
            return true;
        }
        else
        {
            // A wrong tire is knocked upward, and the slot (not the tire) is passed as the fail
            // position.
            tire.GetComponent<Rigidbody2D>().AddForce(Vector2.up * 4, ForceMode2D.Impulse);
            FailExercise(trigger);
            return false;
        }
	}

    /// <summary>
    /// Called when a slot's timer runs out. The tire returns to the level root and becomes
    /// draggable again, and the slot empties so it can accept another drop.
    /// </summary>
    public void DiscardTire(GameObject tire, GameObject trigger)
    {
        AudioManager.PlayFX("DropTire");

        tire.transform.parent = GEInstantiateLevel.transform;
        tire.GetComponent<TireControllerLengua1b>().DeAttachFromTrigger();
        trigger.GetComponent<TirePositionLengua1b>().GEAttachedTire = null;
    }

    public void TirePlaced()
    {
        --nTiresToPlace;
        // Runs when the count reaches zero or below; RightPosition receives the car as its button.
        if (nTiresToPlace <= 0)
            RightPosition(GEInstantiatedCar);
    }

    /// <summary>
    /// Labels longer than 3, 4 and 6 characters get sizes 45, 30 and 20 in turn, so "casa" gets 45,
    /// "perro" 30 and "caballo" 20; 3 characters or fewer keep the prefab size.
    /// </summary>
    public void AdjustTextSize(TextMesh mesh, string text)
    {
        if (text.Length > 3) { mesh.fontSize = 45; }
        if (text.Length > 4) { mesh.fontSize = 30; }
        if (text.Length > 6) { mesh.fontSize = 20; }
        mesh.text = text;
    }

    /// <summary>
    /// Only the car's direct children are checked, which turns off the slot colliders so no new
    /// tire can be dropped.
    /// </summary>
    public void DisableAllColliders()
    {
        foreach(Transform child in GEInstantiatedCar.transform)
        {
            if(child.GetComponent<Collider2D>())
            {
                child.GetComponent<Collider2D>().enabled = false;
            }
        }
    }

    #region HELP_PARTICLES
    void SetHelpParticles()
    {
        triedToPlay = true;
        foreach(Transform child in GEInstantiatedCar.transform)
        {
            if(child.name.Contains("Tire"))
                StartCoroutine(InstantiateHelpWithDelay(child.gameObject, UnityEngine.Random.Range(0.0f, 1.0f)));
        }
    }

    IEnumerator InstantiateHelpWithDelay(GameObject tirePos, float delay)
    {
        yield return new WaitForSeconds(delay);
        instantiatedHelp.Add(Instantiator.getInstance().InstantiateObjectAsChildrenAtPosition(helpParticles, gameObject, tirePos.transform.position));
    }

    /// <summary>
    /// Also marks triedToPlay, so any attach or failure before the 15-second mark cancels the hint
    /// entirely.
    /// </summary>
    void UnsetHelpParticles()
    {
        triedToPlay = true;
        foreach(GameObject help in instantiatedHelp)
        {
            Instantiator.getInstance().DestroyGameObject(help, 0f);
        }
        instantiatedHelp.Clear();
    }
    #endregion
}
