/*
 * Runs a quiz round in which answer choices are placed on bolin sprites arranged in rows, and the
 * player taps one to answer the current question. Start loads the question pool, maps grid
 * positions to world points, spawns the bolines, and after half a second calls NextMoving.
 * NextMoving draws a random play, places its answers with SetAnswers and shows the question. A tap
 * goes through OnClickButton to RightPosition or FailExercise; each disables colliders for three
 * seconds and then schedules WaitForStartContinueExercise, which either ends the round or calls
 * NextMoving again. The field move indexes actualJugadaRespuestas throughout, and bolines maps
 * grid positions to objects and is rewritten whenever two bolines swap.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LevelControllerIngles2b : LevelController {
#region INSPECTORS VARIABLES

    [Header("PROGRESSBAR")]
    public GameObject progressBarTimerGame;
    private GameObject GEInstantiateProgressBarTimerGame;

    [Header("AUDIOS")]

    public AudioManager AudioManager;
    public AudioClip hitSound;
    public AudioClip failSound;
    public AudioClip gameMusic;
    public AudioClip fxBounce;
    public AudioClip fxRolling;
    public AudioClip fxJump;
    public AudioClip fxVoice0;
    public AudioClip fxVoice1;
    public AudioClip fxVoice2;
    public AudioClip fxFail;

    [Header("EFFECTS GAME")]
    public GameObject GEEffectRightAnswer;
    public GameObject GEEffectFailAnswer;
	[Header("LIVES")]
	public GameObject GEHeartController;
	/// <summary>
	/// Created only when level5Bonus is false, so it stays null in the bonus level; NextMoving and
	/// FailExercise check it before use.
	/// </summary>
	private GameObject GEInstantiateHeartController;	
    [Header("SPECIFIC GAME")]
    public GameObject GELevel;
	private GameObject GEInstantiateLevel;
	/// <summary>
	/// Set on every click and in RightPosition, and cleared at the end of SetAnswers once the new
	/// answers are in place.
	/// </summary>
	public bool blockButton;
    #endregion

	/// <summary>
	/// OnClickButton reads this to pick which entry of indicerespuestacorrecta to compare against;
	/// at its default of 0 that is the first correct index.
	/// </summary>
	private int indexAnswerToRight;
	/// <summary>
	/// Pool of plays still to be asked. NextMoving removes each play once it is used and calls
	/// LoadQuestions to refill the pool when it empties.
	/// </summary>
	private List<JugadaRespuestasGeneral> actualJugadaRespuestas = new List<JugadaRespuestasGeneral>();
    /// <summary>
    /// Filled by InitInnerQuestions; keyed by a play's tipo, giving the prefix shown before the
    /// question text.
    /// </summary>
    private Dictionary<int, string> innerQuestions;

    public GameObject GEBolinTemplate;
    public Sprite[] sprBolinesGeneric;
    public Sprite[] sprBolinesLvl1;
    /// <summary>
    /// Number of seats in each row. InitPositions uses it to split worldPositions into rows, and
    /// SwitchBolines uses it as the seat range.
    /// </summary>
    public int[] rowsCapacity;
    public Transform[] worldPositions;
    /// <summary>
    /// Maps a (row, seat) pair to the world point where a bolin rests.
    /// </summary>
    private Dictionary<ClassPositionsIngles2b, Vector3> classToVector3;
    /// <summary>
    /// Records which bolin currently occupies each seat; PartialSwitch rewrites entries when
    /// bolines swap, so the mapping changes during play.
    /// </summary>
    private Dictionary<ClassPositionsIngles2b, GameObject> bolines;
    /// <summary>
    /// Keeps spawn order and is never reordered by swaps, so the level 1 match by position stays
    /// stable.
    /// </summary>
    private List<GameObject> bolinesByCreation = new List<GameObject>();
    private AudiosInglesResourcesController englishController;
 
    /// <summary>
    /// The order matters: GEInstantiateLevel must exist before InitBolines parents the bolines to
    /// it, and englishController is assigned before the delayed first NextMoving needs it for
    /// SetQuestion.
    /// </summary>
    public override void Start() {
        base.Start();

        LoadQuestions();

        GEInstantiateLevel = Instantiator.getInstance().InstantiateObject(GELevel);

        GEInstantiateProgressBarTimerGame = Instantiate(progressBarTimerGame);
        GEInstantiateProgressBarTimerGame.GetComponent<ProgressBarTimerGameController>().Level = gameObject;
	    if(!level5Bonus){
			GEInstantiateHeartController = Instantiate(GEHeartController);
			GEInstantiateHeartController.transform.parent = gameObject.transform;
			GEInstantiateHeartController.GetComponent<HeartsController>().levelcontroller = this;
		}
        menuGames.menuGamesPanelGame.uiTextQuestion.resizeTextMaxSize = 17;

        AudioManager = GameObject.Find("_AudioManager").GetComponent<AudioManager>();
        AudioManager.AddFX("Fail", failSound, 1);
        AudioManager.AddFX("Hit", hitSound, 1);
        AudioManager.AddFX("Bounce", fxBounce, .5f);
        AudioManager.AddFX("VoiceFail", fxFail, 1);
        AudioManager.AddFX("Jump",fxJump,1);
        AudioManager.AddFX("Roll",fxRolling,1);
        AudioManager.AddFX("Voice0",fxVoice0,1);
        AudioManager.AddFX("Voice1",fxVoice1,1);
        AudioManager.AddFX("Voice2",fxVoice2,1);
        AudioManager.AddMusica(gameMusic);
        AudioManager.PlayMusica();

        // NextMoving begins by removing the entry at move, so this first pick is taken out of the
        // pool before the first question is drawn.
        move = Random.Range(0, actualJugadaRespuestas.Count);

        KeyListener.StartKeyListener();
		StartOrthographicCamera(GameObject.Find("zone_camera"), true);
        if(SystemConfig.getInstance().ShowAds()){
			Camera.main.transform.localPosition = new Vector3(Camera.main.transform.localPosition.x,20.78f,Camera.main.transform.localPosition.z);
		}
        InitInnerQuestions();
        InitPositions();
        InitBolines();

        englishController = Camera.main.gameObject.GetComponent<AudiosInglesResourcesController>();

        StartCoroutine(WaitForStartSecuencialSpeak(.5f));
    }
    private IEnumerator WaitForStartSecuencialSpeak(float sec){
        yield return new WaitForSeconds(sec);
        startGame= true;
		
		// The bonus level also resumes the game timer before the first question.
		if(level5Bonus){
			startGame = true;
			ContinueGameTime();
		}
		NextMoving();
    }
    
    public override void Update() {
		// While waitToFinish is true, the base per-frame logic is skipped entirely.
		if(!waitToFinish)base.Update();
    }

    /// <summary>
    /// Levels 1 to 4 each load their own set, and level 5 merges sets 2, 3 and 4; any other level
    /// leaves the current list unchanged.
    /// </summary>
    private void LoadQuestions() {
        if(level == 1){
            actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[]{1},loadCustomQuestion,false);
        }
        if(level == 2){
			actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[]{2},loadCustomQuestion,false);
		}
        if(level == 3){
			actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[]{3},loadCustomQuestion,false);
		}
        if(level == 4){
            actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[]{4},loadCustomQuestion,false);
        }
        if(level == 5){
            actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[]{2,3,4},loadCustomQuestion,false);
        }
    }

    private void SetQuestion(string pregunta) {
        menuGames.menuGamesPanelGame.SetTextQuestion(pregunta);
        // Plays of tipo 4 get no question audio here; RightPosition plays it only after a correct
        // answer.
        if(actualJugadaRespuestas[move].tipo!=4){
            englishController.startAudio(actualJugadaRespuestas[move].preguntaaudio.ToString());
        }
    }
    
    /// <summary>
    /// Each Answer keeps its index in respuestas, so correctness can later be checked against
    /// indicerespuestacorrecta.
    /// </summary>
    void SetAnswers(JugadaRespuestasGeneral ListRespuestasAux) {
        List<Answer> actualListAnswer = new List<Answer>();

        for (int i = 0; i < ListRespuestasAux.respuestas.Count; i++) {
            Answer answer = new Answer();
            answer.setAnswer("" + ListRespuestasAux.respuestas[i]);
            answer.setAnswerIndex(i);
            actualListAnswer.Add(answer);
        }

        // On level 1 every bolin is an answer. The Nth bolin in creation order, counting from
        // 1, is the correct one when respuestas[0] parses to N; this matches the sprBolinesLvl1
        // order set in InitBolines.
        if (level == 1) {
            int accumulator = 1;
            foreach(GameObject bolin in bolinesByCreation) {
                BolinControllerIngles2b controller = bolin.GetComponent<BolinControllerIngles2b>();
                controller.SetIsAnswering(true);
                // respuestas[0] is parsed again for every bolin. For example, "3" marks only the
                // third spawned bolin as correct.
                controller.SetIsCorrect(int.Parse(actualJugadaRespuestas[move].respuestas[0].ToString()) == accumulator++);
            }
        } else {
            // Gives one random bolin per row, so each answer lands in a different row. The number
            // of rows must be at least the number of answers.
            List<BolinControllerIngles2b> bolinesInEachRow = ChooseRandomBolinInEachRow();

            for (int i = 0; i < actualListAnswer.Count; i++) {
                int randomSel = Random.Range(0, bolinesInEachRow.Count);

                bolinesInEachRow[randomSel].SetIsAnswering(true);
                // A bolin is correct when its answer's index appears in indicerespuestacorrecta,
                // so a play can mark more than one answer correct.
                bolinesInEachRow[randomSel].SetIsCorrect(actualJugadaRespuestas[move].indicerespuestacorrecta.Contains(actualListAnswer[i].getAnswerIndex()));
                bolinesInEachRow[randomSel].SetText(actualListAnswer[i].getAnswer());
                bolinesInEachRow[randomSel].EnableAnswerText(true);
                // Removing the chosen bolin stops a second answer from being written onto it.
                bolinesInEachRow.Remove(bolinesInEachRow[randomSel]);
            }
        }
        blockButton=false;
    }

    /// <summary>
    /// Retires the current play, draws a new one, and shows it unless the lives check fails, in
    /// which case it only sets startGame.
    /// </summary>
    private void NextMoving() {
        if (actualJugadaRespuestas[move] != null) {
            actualJugadaRespuestas.RemoveAt(move);
        }

        if (actualJugadaRespuestas.Count == 0) {
            LoadQuestions();
        }

        move = UnityEngine.Random.Range(0, actualJugadaRespuestas.Count);


		bool badMove = false;
		// Any play whose question or answer audio id is 750 or higher is rejected. The recursive
		// call removes that play before drawing again, so the pool shrinks with each rejection.
		if(actualJugadaRespuestas[move].preguntaaudio>=750)badMove=true;
		foreach(int audioId in actualJugadaRespuestas[move].respuestasaudios){
			if(audioId>=750)badMove=true;
		}
		if(badMove == true){
			this.NextMoving();
			return;
		}

		// && binds tighter than ||, so the play is shown either when hearts exist with lives left,
		// or when the level is 5 and die is false.
		if(GEInstantiateHeartController != null && GEInstantiateHeartController.GetComponent<HeartsController>().actualLives > 0 || level == 5 && !die){
			SetAnswers(actualJugadaRespuestas[move]);
			// The type prefix is coloured green and placed in front of the question text.
			SetQuestion(UtilsCustom.getInstance().ChangeTextPartialColor(innerQuestions[actualJugadaRespuestas[move].tipo], "#09FF00") + actualJugadaRespuestas[move].pregunta);
		}else{
			startGame= true;
		}
    }

    public void OnClickButton(GameObject GEButton, int answerindex) {
        blockButton = true;
        if (answerindex == actualJugadaRespuestas[move].indicerespuestacorrecta[indexAnswerToRight]) {
            RightPosition(GEButton);
        } else {
            FailExercise(GEButton);
        }
    }

    /// <summary>
    /// GEButton is used for its position right away, so the default null would not work here.
    /// Colliders go off at once and come back after three seconds, while the swap tweens finish.
    /// </summary>
    public override void RightPosition(GameObject GEButton = null) {
        AudioManager.PlayFX("Hit");
        blockButton = true;
        Instantiate(GEEffectRightAnswer, GEButton.transform.position, Quaternion.identity);
        base.RightPosition(GEButton);

        PauseGameTime(false);
        NextExercise(true);
        if(actualJugadaRespuestas[move].tipo==4){
            englishController.startAudio(actualJugadaRespuestas[move].preguntaaudio.ToString());
        }
        SetCorrectQuestionText();
        ResetBubbles();
        DoWinAnimation(GEButton);
        StartCoroutine(SetColliders(false, 0));
        StartCoroutine(SetColliders(true, 3));

        // PlayEnglishAudios starts the answer clips and returns their total length. For example,
        // clips of 1.2 s and 0.8 s make the next step wait 4 s.
        StartCoroutine(WaitForStartContinueExercise(PlayEnglishAudios()+2));
    }


    /// <summary>
    /// Unlike RightPosition, this removes a life when hearts exist and waits a fixed 3.5 s, with no
    /// answer audio.
    /// </summary>
    public override void FailExercise(GameObject GEButton) {
        Instantiate(GEEffectFailAnswer, GEButton.transform.position, Quaternion.identity);
        if(GEInstantiateHeartController)GEInstantiateHeartController.GetComponent<HeartsController>().RemoveLive();
        AudioManager.PlayFX("Fail");
        AudioManager.PlayFX("VoiceFail");
        base.FailExercise(GEButton);

        PauseGameTime(false);
        NextExercise(true);
        ResetBubbles();
        DoFailAnimation(GEButton);
        StartCoroutine(SetColliders(false, 0));
        StartCoroutine(SetColliders(true, 3));

         StartCoroutine(WaitForStartContinueExercise(3.5f));
    }

	/// <summary>
	/// On timeout this follows the failure path without removing a life or playing an animation.
	/// The progress bar is reset and time paused whether or not the timer ran out.
	/// </summary>
	public override void NextExerciseBonus5Level(bool timeout, bool excersiceRight){
      base.NextExerciseBonus5Level(timeout, excersiceRight);

        if (timeout) {
			PauseGameTime(false);
            base.NextExercise(false);
            Vibrate();
            ResetBubbles();
            StartCoroutine(SetColliders(false, 0));
            StartCoroutine(SetColliders(true, 3));

             StartCoroutine(WaitForStartContinueExercise(3.5f));
        }

		GEInstantiateProgressBarTimerGame.GetComponent<ProgressBarTimerGameController>().ResetProgressTime();
        PauseGameTime(false);
    }
    private IEnumerator WaitForStartContinueExercise(float sec){
       yield return new WaitForSeconds(sec);

       // In a normal level, reaching exerciseNow == exercise ends the round by setting startGame.
       // Otherwise the next question follows after 0.5 s.
       if(!level5Bonus && exerciseNow==exercise){
            startGame= true;
        }else{
            StartCoroutine(WaitForNextMoving(0.5f));
        }
    }

    private IEnumerator WaitForNextMoving(float sec){
      yield return new WaitForSeconds(sec);
        ContinueGameTime();
        NextMoving();
    }

    /// <summary>
    /// Tears down the objects this controller created before handing off to the base exit logic.
    /// </summary>
    public override void ExitGame() {
        
		AudioManager.Destroy();
        Destroy(GEInstantiateProgressBarTimerGame);
		Destroy(GEInstantiateHeartController);
		StopOrthographicCamera();
		Instantiator.getInstance().DestroyAllGameObjects();
        base.ExitGame();
    }

    public override string getPlayDescription() {
        return actualJugadaRespuestas[move].ToString();
    }


    /// <summary>
    /// Walks worldPositions row by row. For example, rowsCapacity {3,2} with five transforms gives
    /// (0,0),(0,1),(0,2),(1,0),(1,1). Extra transforms are ignored once the last row fills.
    /// </summary>
    private void InitPositions() {
        classToVector3 = new Dictionary<ClassPositionsIngles2b, Vector3>();
        int x = 0, y = 0;
        foreach (Transform t in worldPositions) {
            classToVector3.Add(new ClassPositionsIngles2b(x, y++), t.position);
            if (y >= rowsCapacity[x]) {
                y = 0;
                x++;
                if (x >= rowsCapacity.Length) break;
            }
        }
    }

    void InitBolines() {
        bolines = new Dictionary<ClassPositionsIngles2b, GameObject>();
        int accumulator = 0;
        foreach (ClassPositionsIngles2b posit in classToVector3.Keys) {
            GameObject toInstance = Instantiator.getInstance().InstantiateObjectAsChildrenAtPosition(GEBolinTemplate, GEInstantiateLevel, classToVector3[posit]);
            // On level 1 the sprite is taken by spawn index, so sprBolinesLvl1 needs at least one
            // sprite per position; other levels pick a random generic sprite.
            toInstance.GetComponent<SpriteRenderer>().sprite = level == 1 ? sprBolinesLvl1[accumulator] : sprBolinesGeneric[Random.Range(0, sprBolinesGeneric.Length)];
            toInstance.GetComponent<Reubicador>().ForceThisSortingOrder = true;
            // Each row adds 50 and each seat adds 3; for example, row 1 seat 2 gives 56, so later
            // rows draw above earlier ones.
            toInstance.GetComponent<Reubicador>().SortingOrder = posit.GetRow() * 50 + posit.GetSeat() * 3;
            // Each bolin starts at zero scale and grows to the template's scale after a random
            // delay of up to 1.5 s. The bounce sound is invoked with the same delay so it plays as
            // the bolin appears.
            toInstance.transform.localScale = Vector3.zero; 
            float delay = Random.Range(0f, 1.5f);
            LeanTween.scale(toInstance, GEBolinTemplate.transform.localScale, .5f).setEase(LeanTweenType.easeOutBack).setDelay(delay);
            Invoke("PlayBolinInitSound", delay);
            toInstance.GetComponent<BolinControllerIngles2b>().SetPosition(posit);
            bolines.Add(posit, toInstance);
            bolinesByCreation.Add(toInstance);
            accumulator++;
        }
    }

    private void PlayBolinInitSound() {
        AudioManager.PlayFX("Bounce");
    }

    /// <summary>
    /// Picks a random seat in the same row, retrying while the bolin there is tweening. If that is
    /// the same seat, both PartialSwitch calls return early and nothing moves.
    /// </summary>
    public void SwitchBolines(ClassPositionsIngles2b posFirstBolin) {  
        ClassPositionsIngles2b posSecondBolin;
        do {
            posSecondBolin = new ClassPositionsIngles2b(posFirstBolin.GetRow(), Random.Range(0, rowsCapacity[posFirstBolin.GetRow()]));
        } while (LeanTween.isTweening(bolines[posSecondBolin]));

        GameObject bolinFirst, bolinSecond;
        bolinFirst = bolines[posFirstBolin];
        bolinSecond = bolines[posSecondBolin];

        // Both calls are needed: each one moves a single bolin and writes the other bolin into the
        // moving one's old slot in bolines.
        PartialSwitch(bolinFirst, bolinSecond, posFirstBolin, posSecondBolin, false);
        PartialSwitch(bolinSecond, bolinFirst, posSecondBolin, posFirstBolin, false);
    }

    void PartialSwitch(GameObject bolin, GameObject other, ClassPositionsIngles2b initPos, ClassPositionsIngles2b endPos, bool goJumping) {
        if (initPos.Equals(endPos))
            return;
        // Gives -1 or +1. For example, seat 0 to seat 2 gives -2 / 2 = -1. Equal seats were
        // excluded above, so there is no division by zero.
        int direction = initPos.GetSeat() - endPos.GetSeat();
        direction /= Mathf.Abs(direction);
        if (goJumping) {
            LeanTweenController.getInstance().RotateAroundObject(bolin, direction * 360f, 6, 3f);
            LeanTweenController.getInstance().GoJumpingToPosition(bolin, classToVector3[endPos], .8f, 2, 3f);
            LeanTweenController.getInstance().MoveObjectsWithDelay(bolin, classToVector3[endPos].x, classToVector3[endPos].y, .1f, 3f);
        } else {           
            LeanTweenController.getInstance().RotateAroundObject(bolin, direction * 360f, 6, 3f);
            LeanTweenController.getInstance().MoveObjects(bolin, classToVector3[endPos].x, classToVector3[endPos].y, 3f, LeanTweenType.easeInOutBack);
        }
        // Answer text is hidden during the move except for tipo 1. The collider stays off for the
        // same 3 s as the tween.
        bolin.GetComponent<BolinControllerIngles2b>().SetPosition(endPos);
        if (actualJugadaRespuestas[move].tipo != 1) bolin.GetComponent<BolinControllerIngles2b>().EnableAnswerText(false);
        bolin.GetComponent<Collider2D>().enabled = false;
        StartCoroutine(ReactivateBolin(bolin, 3));
        bolines[initPos] = other;
    }

    /// <summary>
    /// Restores the collider and shows the text again only on bolines that carry an answer, unless
    /// the play is tipo 1.
    /// </summary>
    IEnumerator ReactivateBolin(GameObject GEToActivate, float delay) {
        yield return new WaitForSeconds(delay);
        GEToActivate.GetComponent<Collider2D>().enabled = true;
        BolinControllerIngles2b controller = GEToActivate.GetComponent<BolinControllerIngles2b>();
        if(actualJugadaRespuestas[move].tipo!=1)controller.EnableAnswerText(controller.GetIsAnswering());
    }
  

    /// <summary>
    /// Rescans every key for each row; it relies on every row index below rowsCapacity.Length
    /// having at least one bolin.
    /// </summary>
    List<BolinControllerIngles2b> ChooseRandomBolinInEachRow() {
        List<BolinControllerIngles2b> result = new List<BolinControllerIngles2b>();
        List<GameObject> bolinesInRow = new List<GameObject>();
        for (int i = 0; i < rowsCapacity.Length; i++) {
            bolinesInRow.Clear();
            foreach (ClassPositionsIngles2b pos in bolines.Keys) {
                if (pos.GetRow() == i)
                    bolinesInRow.Add(bolines[pos]);
            }
            result.Add(bolinesInRow[Random.Range(0, bolinesInRow.Count)].GetComponent<BolinControllerIngles2b>());
        }
        return result;
    }

    /// <summary>
    /// The winning bolin plays its own animation, and each other idle bolin bobs up 0.5 units and
    /// back after a random delay of up to 0.8 s.
    /// </summary>
    void DoWinAnimation(GameObject rightBolin) {
        rightBolin.GetComponent<BolinControllerIngles2b>().AnimationRight();
        foreach (GameObject bolin in bolines.Values) {
            if (bolin.Equals(rightBolin) || LeanTween.isTweening(bolin))
                continue;
            LeanTweenController.getInstance().MoveObjectsAndComeBackWithDelay(bolin, bolin.transform.position.x, bolin.transform.position.y + .5f, 2.5f, Random.Range(0f, .8f));
        }
    }

    void DoFailAnimation(GameObject badBolin) {
        badBolin.GetComponent<BolinControllerIngles2b>().AnimationFail();
    }

    /// <summary>
    /// Used in pairs with delays 0 and 3, so input is off during the post-answer animations.
    /// </summary>
    IEnumerator SetColliders(bool set, float delay) {
        yield return new WaitForSeconds(delay);
        foreach (GameObject bolin in bolines.Values) {
            bolin.GetComponent<Collider2D>().enabled = set;
        }
    }

    void SetBubbles(bool set) {
        foreach (GameObject bolin in bolines.Values) {
            bolin.GetComponent<BolinControllerIngles2b>().EnableAnswerText(set);
        }
    }

    /// <summary>
    /// Resets every bolin after an answer or timeout, before SetAnswers assigns new answers.
    /// </summary>
    void ResetBubbles() {
        foreach (GameObject bolin in bolines.Values) {
            bolin.GetComponent<BolinControllerIngles2b>().Reset();
        }
    }

    /// <summary>
    /// Throws KeyNotFoundException for a position that InitPositions did not create.
    /// </summary>
    public Vector3 ClassToVector3(ClassPositionsIngles2b classPos) {
        return classToVector3[classPos];
    }

    /// <summary>
    /// Two types show no prefix, and two use localized text. A play with a tipo not listed here
    /// would throw on lookup in NextMoving.
    /// </summary>
    private void InitInnerQuestions() {
        innerQuestions = new Dictionary<int, string>();
        innerQuestions.Add((int)TiposPreguntaOpen.TradMatematicaAIngles, "");
        innerQuestions.Add((int)TiposPreguntaOpen.TradInglesAMatematica, "");
        innerQuestions.Add((int)TiposPreguntaOpen.TradInglesAPalabras, LTController.getInstance().getText("Ingles2b_innerQuestion_3"));
        innerQuestions.Add((int)TiposPreguntaOpen.RelatoNumericoIngles, LTController.getInstance().getText("Ingles2b_innerQuestion_4"));
    }

    //returns latetime
    float PlayEnglishAudios() {
        // Negative ids are skipped both here and in Play, so the returned total matches what is
        // actually played.
        float timeAuxiliar = 0;

        foreach(int audioId in actualJugadaRespuestas[move].respuestasaudios){
            if(audioId<0)continue;
            timeAuxiliar += englishController.LenghtAudio(audioId.ToString());
        }
        StartCoroutine(Play());
        return timeAuxiliar;
    }
    /// <summary>
    /// Plays the clips one after another, waiting each clip's length before starting the next.
    /// </summary>
    private IEnumerator Play() {
        foreach(int id in actualJugadaRespuestas[move].respuestasaudios){
            if(id<0)continue;
            englishController.startAudio(id.ToString());
            yield return new WaitForSeconds(englishController.LenghtAudio(id.ToString()));
        }
    }

    /// <summary>
    /// Plays with tipo below 3 keep their question text. Tipo 4 fills each "_" in the question with
    /// the first correct answer, and other types show the prefix followed by that answer, all
    /// coloured green.
    /// </summary>
    private void SetCorrectQuestionText() {
        if(actualJugadaRespuestas[move].tipo<3){
            return;
        }
        string preguntaAux = innerQuestions[actualJugadaRespuestas[move].tipo] + (actualJugadaRespuestas[move].tipo==4 ? 
        actualJugadaRespuestas[move].pregunta.Replace("_",""+actualJugadaRespuestas[move].respuestas[actualJugadaRespuestas[move].indicerespuestacorrecta[0]]) 
        :  actualJugadaRespuestas[move].respuestas[actualJugadaRespuestas[move].indicerespuestacorrecta[0]]);
        SetQuestion(UtilsCustom.getInstance().ChangeTextPartialColor(preguntaAux, "#09FF00"));
    }
}
