/*
 * Runs a fill-in-the-blank round on a building wall: each answer is a Bolin set in a window with a
 * fire at that window, and holding the pointer on a Bolin while the hose is out lets Update put
 * out its fire and then check its answer against the next blank. Start picks the question set by
 * level and either plays the intro or calls SetLevel, which spawns hearts, progress bar and hose
 * before showing the first question. A right or wrong round runs CleaningScene, MoveBuilding
 * slides a new wall in, and WaitForStartContinueExercise then either sets startGame or calls
 * NextMoving. The pointer handlers, Update and the window coroutines share pressing, goPressed,
 * actualFire, rutinas and listOpenWindows.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LevelControllerIngles5c : LevelController {

	[Header ("PROGRESS BAR")]
	public GameObject progressBarTimerGame;
	private GameObject GEInstantiateProgressBarTimerGame;
	
	[Header ("HEARTS")]
	public GameObject GEHeartController;
	private GameObject GEInstantiateHeartController;
	
	[Header ("EFFECTS")]
	public GameObject GEEffectRightAnswer;	
	public GameObject GEEffectFailAnswer;	

	[Header ("AUDIOS")]

	public AudioManager AudioManager;
	public AudioClip hitSound;
	public AudioClip failSound;
	public AudioClip gameMusic;
	public AudioClip openWindow;
	public AudioClip closeWindow;
	public AudioClip fireOn;
	public AudioClip fireOff;

	[Header ("GENERAL")]
	public bool gameIntro = true;
	public float doorDelay = 2.5f;
	public float respawnBolinTime = 1.5f;
	public float moveBuildingIntroTime = 2f;
	public float HoseVXPos = 0.5f;
	public float HoseVYPos = 0.1f;
	public float HoseVXFinalPos = 0.5f;
	public float HoseVYFinalPos = 0.1f;

	/// <summary>
	/// Questions still to play. Outside the bonus level, NextMoving removes each played entry so it
	/// is not drawn again.
	/// </summary>
	private List<JugadaRespuestasGeneral> actualJugadaRespuestas = new List<JugadaRespuestasGeneral>();
	/// <summary>
	/// Window marker objects found under the current wall's "Windows" child. CleaningScene clears
	/// this list before MoveBuilding refills it from the incoming wall.
	/// </summary>
	private List<GameObject> windowsMarkers = new List<GameObject>(); 
	private Dictionary<int, string> innerQuestions;
	private AudiosInglesResourcesController englishController;
	public float fireTime = 0.01f;

	/// <summary>
	/// The Bolin root of each answer, in answer order. SuicideAnimation walks this list.
	/// </summary>
	private List<GameObject> instantiatedAnswers = new List<GameObject>();
	/// <summary>
	/// Marker indices currently taken by a looping Bolin. LoopWindows excludes them when it picks a
	/// window and frees them when the window closes.
	/// </summary>
	private List<int> listOpenWindows = new List<int>();

	public GameObject GELevel;
	public GameObject GELevelIntro;
	private GameObject GEInstantiatedWall;
	private GameObject GEInstantiatedWall2;

	[Header ("OBJECTS")]
	private GameObject GEInstantiatedBuildings;
	public GameObject GEHose;
	private GameObject GEInstantiatedHose;
	public GameObject GEBolin;
	private GameObject GEInstantiatedBolin;
	/// <summary>
	/// The fire being sprayed right now. The release and drag-off handlers set its burning flag
	/// back to true, so the fire resumes.
	/// </summary>
	private GameObject actualFire;
	public GameObject GEFire;
	/// <summary>
	/// Position in indicerespuestacorrecta of the blank that the next correct hit must fill.
	/// </summary>
	private int actualAnswer;
	private int correctAnswers;
	private bool pressing;
	private GameObject goPressed;
	/// <summary>
	/// Set once a failure animation starts. It blocks further answer checks and a second animation
	/// until NextMoving resets it.
	/// </summary>
	private bool suicide;
	private Transform[] listWindows;
	/// <summary>
	/// One coroutine handle per Bolin for the window loop. Each restart of the loop stores its new
	/// handle here so that StopCoroutine can still reach it.
	/// </summary>
	private Coroutine[] rutinas;
	/// <summary>
	/// The question text with the blanks filled so far. ResetQuestion builds on it after the first
	/// correct answer.
	/// </summary>
	private string preguntaEnCurso;

	[Header("MOUSE PC")]

	public Texture textureMouseNormalPC;
	public Texture textureMouseClickPC;

	/// <summary>
	/// KeyListener's events are reached through the type, so they outlive this component.
	/// Unsubscribing in OnDisable keeps them from calling into a disabled controller and stops a
	/// second enable from adding the handlers twice.
	/// </summary>
	void OnEnable(){
		KeyListener.onLeftPressedWithGameObject += OnClickPressed;
		KeyListener.onLeftMovedWithGameObject += OnClickMove;
		KeyListener.onLeftReleasedWithGameObject += OnClickReleased;
	}

	void OnDisable(){
		KeyListener.onLeftPressedWithGameObject -= OnClickPressed;
		KeyListener.onLeftMovedWithGameObject -= OnClickMove;
		KeyListener.onLeftReleasedWithGameObject -= OnClickReleased;
	}

	public override void Start () {
		base.Start ();

		StartOrthographicCamera(GameObject.Find("fondo_level"),true);

		// Levels 1 to 4 each draw their own question set. Level 5 draws from all four sets
		// together.
		if (level == 1) {
			actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[]{1}, loadCustomQuestion, false);
		}
		if (level == 2) {
			actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[]{2}, loadCustomQuestion, false);
		}
		if (level == 3) {
			actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[]{3}, loadCustomQuestion, false);
		}
		if (level == 4) {
			actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[]{4}, loadCustomQuestion, false);
		}
		if (level == 5) {
			actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[]{1, 2, 3, 4}, loadCustomQuestion, false);
		}

		// Empty parent at the screen centre. Every wall is created as its child.
		GEInstantiatedBuildings = Instantiator.getInstance ().InstantiateEmptyObject ();
		GEInstantiatedBuildings.transform.position = UtilsCustom.getInstance ().ScreenPositionVP (0.5f, 0.5f, "fondo_level");
		GEInstantiatedBuildings.name = "Building";

		LoadSounds ();
		InitInnerQuestions ();

		KeyListener.StartKeyListener();

		// The first question is drawn at random from the loaded set.
		this.move = Random.Range(0, actualJugadaRespuestas.Count);
		this.englishController = Camera.main.gameObject.GetComponent<AudiosInglesResourcesController> ();

		// With the intro, Intro builds the intro wall and schedules SetLevel itself. Without it,
		// SetLevel runs at once and builds the wall.
		if (gameIntro) {
			Intro ();
		} else {
			StartCoroutine(SetLevel(0f,true));
		}

	}

	/// <summary>
	/// Starts the timers and shows the first question. The windows open after a one-second delay,
	/// when OpenWindows also resumes the game time.
	/// </summary>
	IEnumerator WaitForStartSecuencialSpeak(float sec){
		yield return new WaitForSeconds(sec);

		this.startGame = true;
		TimerResetOffset = Time.time;
		timeOffSetExercise = TimerResetOffset;

		SetAnswers (actualJugadaRespuestas[move]);
		SetQuestion (GetInnerQuestion(actualJugadaRespuestas[move].tipo)+actualJugadaRespuestas[move].pregunta);
		Invoke ("OpenWindows", 1f);
	}

	public override void Update () {
		base.Update ();

		// While a Bolin is held with the hose out, the fire under its grandparent is told to stop
		// burning on every frame. Once that fire's controller reports IsBurning, the Bolin is
		// locked and its answer is checked, and only one check happens because the collider goes
		// off.
		if (pressing && GEInstantiatedHose != null && StringCompare.IsEqual(goPressed.name,"Bolin")) {
			GameObject fire = UtilsCustom.getInstance ().SearchInFamily (goPressed, "NewFire", goPressed.transform.parent.parent.gameObject);
			if (fire != null) {
				fire.GetComponent<FireControllerIngles5c> ().StopBurning ();
			}
			actualFire = fire;

			if (fire != null && fire.GetComponent<FireControllerIngles5c> ().IsBurning ()) {
				// Stops the answer's own coroutines and turns off its collider, so a second frame
				// cannot check the same Bolin again.
				goPressed.GetComponent<AnswerControllerIngles5c>().StopAllCoroutines();
				goPressed.GetComponent<Collider2D> ().enabled = false;
				actualFire = null;
				CheckingBox (goPressed);
			}
		}
	}

	private void SetQuestion(string pregunta){
		menuGames.menuGamesPanelGame.SetTextQuestion (pregunta);
	}

	private void SetAnswers(JugadaRespuestasGeneral ListRespuestasAux){
		
		List<Answer> answers = new List<Answer> ();
		
		// Each answer keeps its position in respuestas as its index. CheckingBox compares that
		// index with indicerespuestacorrecta.
		for (int i = 0; i < ListRespuestasAux.respuestas.Count; i++) {
			Answer answerAux = new Answer ();
			answerAux.setAnswer (""+ListRespuestasAux.respuestas [i].ToString ());
			answerAux.setAnswerIndex (i);
			
			answers.Add(answerAux);
		}
		
		SetObjects(answers);
	}

	private void NextMoving() {
		// The bonus level keeps reusing the same question pool and resets the timer for each
		// question. Other levels drop the question that was just played.
		if (level5Bonus) {
			SetMinTimeExcersice(30f);
			GEInstantiateProgressBarTimerGame.GetComponent<ProgressBarTimerGameController>().ResetProgressTime();
		}
		else {
			actualJugadaRespuestas.RemoveAt(move);
		}

		// suicide is cleared here, so answers can be checked again in the new round.
		this.move = Random.Range (0, actualJugadaRespuestas.Count);
		suicide = false;
		SetAnswers (actualJugadaRespuestas [move]);
		SetQuestion (GetInnerQuestion(actualJugadaRespuestas[move].tipo)+actualJugadaRespuestas[move].pregunta);
		Invoke ("OpenWindows", 1f);
	}

	public override void RightPosition(GameObject GEButton=null){
		AudioManager.PlayFX ("Hit");
		base.RightPosition (GEButton);

		// Once the sentence audio has finished, Play calls this method.
		PauseGameTime (false);
		
		
		base.NextExercise(true);
		pressing = false;

		// CleaningScene calls StopAllCoroutines, so it must run before the two StartCoroutine
		// calls below, or it would cancel them as well.
		CleaningScene ();
		StartCoroutine (MoveBuilding (2f));
		// 2.1 s lets the 2 s wait in MoveBuilding finish first, so the new wall exists before the
		// next question is placed.
		StartCoroutine(WaitForStartContinueExercise(2.1f));
	}

	public override void NextExerciseBonus5Level(bool timeout, bool excersiceRight){
		base.NextExerciseBonus5Level (timeout, excersiceRight);

		// A bonus timeout counts as a failed exercise here. SuicideAnimation gets a null Bolin and
		// the timeout flag, so Fail then skips base.FailExercise.
		if (timeout) {
			PauseGameTime (false);

			base.NextExercise (false);
			Vibrate ();
			SuicideAnimation (null,true);
		}

		GEInstantiateProgressBarTimerGame.GetComponent<ProgressBarTimerGameController>().ResetProgressTime();
		PauseGameTime (true);
	}

	public override void FailExercise(GameObject GEButton){
		AudioManager.PlayFX ("Fail");
		if (!level5Bonus) {
			// Hearts exist only outside the bonus level, because SetLevel creates them only there.
			GEInstantiateHeartController.GetComponent<HeartsController>().RemoveLive();
		}
		
		
		base.FailExercise (GEButton);
		PauseGameTime (false);
		
		base.NextExercise (false);

		
		CleaningScene ();
		StartCoroutine (MoveBuilding (2f));
		StartCoroutine(WaitForStartContinueExercise(2.1f));
	}
	

	/// <summary>
	/// Clears queued speech first. Outside the bonus level, when exerciseNow equals exercise, only
	/// startGame is set and no next question is loaded. In every other case the next question
	/// follows after 0.5 s.
	/// </summary>
	IEnumerator WaitForStartContinueExercise(float sec){
		yield return new WaitForSeconds(sec);

		englishController.DeleteAudioToSpeak ();
		if (!level5Bonus && exerciseNow == exercise) {
			startGame = true;
		}else{
			StartCoroutine(WaitForNextMoving(0.5f));
		}
	}

	IEnumerator WaitForNextMoving(float sec){
		yield return new WaitForSeconds (sec);
		NextMoving ();
	}

	public override void ExitGame(){
		AudioManager.Destroy ();
		instantiatedAnswers.Clear ();

		StopOrthographicCamera();

		Instantiator.getInstance ().DestroyAllGameObjects ();
		base.ExitGame ();
	}

	public override string getPlayDescription(){
		return actualJugadaRespuestas [move].ToString ();
	}

	/// <summary>
	/// Registers the sound keys that the rest of the class plays by name. FireOn is a toggle, which
	/// OpenWindows switches on and CheckingBox switches off once the last blank is filled.
	/// </summary>
	void LoadSounds(){
		
		this.AudioManager = GameObject.Find("_AudioManager").GetComponent<AudioManager> ();
		this.AudioManager.AddFX("Fail", failSound, 1f);
		this.AudioManager.AddFX("Hit", hitSound, 1f);

		this.AudioManager.AddFX("OpenWindow", openWindow, 1f);
		this.AudioManager.AddFX("CloseWindow", closeWindow, 1f);
		this.AudioManager.AddToggle("FireOn", fireOn, 1f);
		this.AudioManager.AddFX("FireOff", fireOff, 1f);
		
		this.AudioManager.AddMusica (gameMusic);
		this.AudioManager.PlayMusica ();
		
	}

	private void InitInnerQuestions(){
		innerQuestions = new Dictionary<int, string> ();
		
		innerQuestions.Add (0, "Pregunta interna de  ejemplo  Ingles5c");
	}

	/// <summary>
	/// Only key 0 has a prefix. The helper colours it green, and a newline is added. For any other
	/// tipo the prefix is empty, so the question shows unchanged.
	/// </summary>
	private string GetInnerQuestion(int key){
		if (innerQuestions.ContainsKey (key)) {
			return UtilsCustom.getInstance().ChangeTextPartialColor(innerQuestions [key],"#09FF00",0,-1)+"\n";
		}
		
		return string.Empty;
	}

	/// <summary>
	/// With moveBuildingIntroTime at its default of 2, Bolin spawning is stopped at 1 s, the new
	/// wall starts moving at 2 s and SetLevel runs at 3 s.
	/// </summary>
	void Intro(){
		InitializingGame (true);
		AnimationIntro ();
		StartCoroutine (StopIntroBolinesAnimation(moveBuildingIntroTime - 1));
		StartCoroutine (SetLevel (moveBuildingIntroTime + 1f,true));
		StartCoroutine (MoveBuilding (moveBuildingIntroTime));
	}

	IEnumerator StopIntroBolinesAnimation(float sec){
		yield return new WaitForSeconds (sec);
		// The string overload only stops coroutines that were started by name.
		// BurningBolinAnimation is always started with its name for this reason.
		StopCoroutine ("BurningBolinAnimation");
	}

	void CleaningScene(){
		// The window loops are stopped through their handles first, and then every other coroutine
		// of this component is stopped.
		foreach (Coroutine rutina in rutinas) {
			if(rutina != null){
				StopCoroutine(rutina);
			}
		}
		StopAllCoroutines ();
		instantiatedAnswers.Clear ();
		actualFire = null;

		// Resets the blank counters for the next question.
		correctAnswers = 0;
		actualAnswer = 0;

		windowsMarkers.Clear ();
	}

	IEnumerator SetLevel(float sec, bool first=false){
		yield return new WaitForSeconds (sec);
		
		instantiatedAnswers.Clear ();

		// Only the first call builds the HUD and the hose.
		if (first) {
			if (!level5Bonus) {
				GEInstantiateHeartController = Instantiate (GEHeartController);
				GEInstantiateHeartController.transform.parent = this.gameObject.transform;
				GEInstantiateHeartController.GetComponent<HeartsController> ().levelcontroller = this;
			}
			//================================ barra de progreso=========================================
			GEInstantiateProgressBarTimerGame = (GameObject)Instantiate(progressBarTimerGame);
			GEInstantiateProgressBarTimerGame.GetComponent<ProgressBarTimerGameController>().Level = this.gameObject;

			// With the intro, Intro already built the wall.
			if (!gameIntro) {
				InitializingGame(true);
			}
			

			GEInstantiatedHose = Instantiator.getInstance ().InstantiateObjectAtPosition(GEHose, UtilsCustom.getInstance().ScreenPositionVP(HoseVXPos, HoseVYPos, "fondo_level"));
			LeanTween.move(GEInstantiatedHose, UtilsCustom.getInstance().ScreenPositionVP(HoseVXFinalPos, HoseVYFinalPos, "fondo_level"), 1f).setEase(LeanTweenType.easeOutExpo);

			StartCoroutine(WaitForStartSecuencialSpeak(0.5f));		
		}		
	}

	/// <summary>
	/// first=true places the starting wall on screen. first=false keeps the current wall in
	/// GEInstantiatedWall2 and builds the next one above the screen at viewport y 1.5, ready for
	/// MoveBuilding to slide it down.
	/// </summary>
	private void InitializingGame(bool first=true){
		if (first) {
			if (!gameIntro) {
				GEInstantiatedWall = Instantiator.getInstance ().InstantiateObjectAsChildrenAtPosition (GELevel, GEInstantiatedBuildings, UtilsCustom.getInstance ().ScreenPositionVP (0.49f, 0.5f, "fondo_level"));			
			}else{
				GEInstantiatedWall = Instantiator.getInstance ().InstantiateObjectAsChildrenAtPosition (GELevelIntro, GEInstantiatedBuildings, UtilsCustom.getInstance ().ScreenPositionVP (0.5f, 0.5f, "fondo_level"));				
			}
		} else {
			GEInstantiatedWall2 = GEInstantiatedWall;
			GEInstantiatedWall = Instantiator.getInstance ().InstantiateObjectAsChildrenAtPosition (GELevel, GEInstantiatedBuildings, UtilsCustom.getInstance ().ScreenPositionVP (0.49f, 1.5f, "fondo_level"));
		}

		// Adds every child of "Windows" as a marker, without clearing windowsMarkers first.
		foreach (Transform child in GEInstantiatedWall.transform) {
			if (StringCompare.IsEqual(child.name,"Windows")) {
				foreach(Transform windowsChild in child){
					windowsMarkers.Add(windowsChild.gameObject);
				}
			}
		}
	}

	IEnumerator MoveBuilding(float sec){
		yield return new WaitForSeconds (sec);

		InitializingGame (false);

		// When ShowAds returns true the new wall stops at viewport y 0.45 instead of 0.5. In both
		// cases the old wall falls to y -0.5 over 2 s and is destroyed when the new wall's tween
		// completes.
		if (SystemConfig.getInstance ().ShowAds ()) {
			LeanTween.moveY(GEInstantiatedWall2, UtilsCustom.getInstance().ScreenPositionVP(0.5f,-0.5f,"fondo_level").y, 2f).setEase(LeanTweenType.easeInQuart);
			LeanTween.moveY(GEInstantiatedWall, UtilsCustom.getInstance().ScreenPositionVP(0.5f,0.45f,"fondo_level").y, 2f).setEase(LeanTweenType.easeInQuart).setOnComplete(DeleteWall);
		} else {
			LeanTween.moveY(GEInstantiatedWall2, UtilsCustom.getInstance().ScreenPositionVP(0.5f,-0.5f,"fondo_level").y, 2f).setEase(LeanTweenType.easeInQuart);
			LeanTween.moveY(GEInstantiatedWall, UtilsCustom.getInstance().ScreenPositionVP(0.5f,0.5f,"fondo_level").y, 2f).setEase(LeanTweenType.easeInQuart).setOnComplete(DeleteWall);
		}
	}

	private void DeleteWall(){
		Instantiator.getInstance().DestroyGameObject(GEInstantiatedWall2, 0);
	}

	private void SetObjects(List<Answer> answers){
		int answerIndex = 0;

		int[] newPos = new int[actualJugadaRespuestas[move].respuestas.Count];
		// Picks distinct window markers for the starting positions, one per answer, with 1 and 8
		// as the helper's bounds.
		newPos = UtilsCustom.getInstance().GetUniqueRandomInt (actualJugadaRespuestas [move].respuestas.Count, 1, 8);
		listWindows = new Transform[actualJugadaRespuestas [move].respuestas.Count];
		rutinas = new Coroutine[actualJugadaRespuestas [move].respuestas.Count];

		listOpenWindows = new List<int> ();



		foreach (Answer answer in answers) {
			GEInstantiatedBolin = Instantiator.getInstance ().InstantiateObjectAsChildrenAtPosition (GEBolin, windowsMarkers[newPos[answerIndex]], windowsMarkers[newPos[answerIndex]].transform.position);
			
			GEInstantiatedBolin.transform.eulerAngles = new Vector3(0f,0f,Random.Range(-5f,5f));
			GEInstantiatedBolin.GetComponentInChildren<AnswerControllerIngles5c> ().answerID = answer.getAnswerIndex ();
			GEInstantiatedBolin.GetComponentInChildren<AnswerControllerIngles5c> ().text = answer.getAnswer ();
			GEInstantiatedBolin.GetComponentInChildren<AnswerControllerIngles5c> ().numExercise = this.exerciseNow;
			GEInstantiatedBolin.GetComponentInChildren<AnswerControllerIngles5c> ().level = this;
			GEInstantiatedBolin.GetComponentInChildren<AnswerControllerIngles5c> ().idBolin = answerIndex;
			GEInstantiatedBolin.name = "Bolin"+answerIndex;
			instantiatedAnswers.Add (GEInstantiatedBolin);
			// The random tilt set above is overwritten here with -5 degrees, and the Bolin then
			// rocks 5 degrees back and forth every 0.2 s.
			GEInstantiatedBolin.transform.eulerAngles = new Vector3(0f,0f,-5f);
			LeanTween.rotateAround(GEInstantiatedBolin, new Vector3(0,0,1),5f, 0.2f).setLoopPingPong();
			// At difficulty 0 each Bolin stays at its first window and gets a fire after 0.2 s. At
			// any other difficulty LoopWindows moves it from window to window.
			if(difficulty == 0){
				GEInstantiatedBolin.GetComponentInChildren<AnswerControllerIngles5c>().StartShowText();
				StartCoroutine(CreateFire(0.2f, newPos, answerIndex));
			}else{
				listWindows[answerIndex] = GEInstantiatedBolin.transform;
				object[] parms = new object[] {answerIndex};
				// The loop is started by name with an object array because this overload of
				// StartCoroutine passes a single argument.
				rutinas[answerIndex] = StartCoroutine("LoopWindows", parms);
			}
			answerIndex++;
		}

	}

	/// <summary>
	/// Loops until stopped. It staggers the start by id × 0.1 s (Bolin 2 waits 0.2 s), takes a free
	/// marker, opens that window with a fire in it, and keeps it open for getActualDifficulty() + 3
	/// + 0 or 1 s. It then closes the window, waits 2 or 3 s, removes the marker's fourth child and
	/// restarts itself.
	/// </summary>
	IEnumerator LoopWindows(object[] parmsAux){
		int idBolin = (int)parmsAux[0];
		yield return new WaitForSeconds(idBolin * 0.1f);
		int[] pos = UtilsCustom.getInstance().GetUniqueRandomInt(1, 0, windowsMarkers.Count, listOpenWindows);

		// Reserves the marker so that other Bolins skip it until this window closes.
		listOpenWindows.Add(pos[0]);

		listWindows [idBolin].position = windowsMarkers[pos[0]].transform.position;
		listWindows [idBolin].parent = windowsMarkers[pos[0]].transform;
		listWindows [idBolin].parent.GetComponent<Animator> ().SetTrigger ("Open");

		listWindows [idBolin].GetComponentInChildren<AnswerControllerIngles5c>().StartShowText();
		listWindows [idBolin].GetComponentInChildren<AnswerControllerIngles5c>().SetCollider(true);
		listWindows [idBolin].GetComponentInChildren<AnswerControllerIngles5c>().posMarker = pos [0];

		GameObject GEInstantiatedFire = Instantiator.getInstance ().InstantiateObjectAsChildrenAtPosition (GEFire, windowsMarkers[pos[0]], windowsMarkers[pos[0]].transform.position);
		GEInstantiatedFire.name = "NewFire";
		GEInstantiatedFire.GetComponent<FireControllerIngles5c>().burningVal = fireTime;
		foreach(Transform insideFire in GEInstantiatedFire.transform){
			StartCoroutine(InitFire(insideFire.gameObject, Random.Range(0f,0.5f)));
		}
		GEInstantiatedFire.transform.localScale = new Vector3(1,1,1);





		// Random.Range with ints excludes the upper bound, so it adds 0 or 1 s. For example, a
		// difficulty of 1 gives 4 or 5 s open.
		yield return new WaitForSeconds(getActualDifficulty()+3+Random.Range(0,2));

		listWindows [idBolin].GetComponentInChildren<AnswerControllerIngles5c>().SetCollider(false);
		listWindows [idBolin].GetComponentInChildren<AnswerControllerIngles5c>().StopShowText();

		listWindows [idBolin].parent.GetComponent<Animator> ().SetTrigger ("Close");

		yield return new WaitForSeconds (2+Random.Range(0,2));

		Destroy (listWindows [idBolin].transform.parent.GetChild (3).gameObject);
		int indexPos = listOpenWindows.IndexOf (pos [0]);
		if (indexPos >= 0) {
			listOpenWindows.RemoveAt (indexPos);
		}

		

		object[] parms = new object[] {idBolin};
		// The new handle replaces the old one, so that OnClickPressed and CleaningScene stop the
		// live loop.
		rutinas[idBolin] = StartCoroutine("LoopWindows", parms);
	}

	
	/// <summary>
	/// Spawns the fire at the Bolin's fixed window at difficulty 0. Its sub-objects start at random
	/// offsets of up to 0.5 s.
	/// </summary>
	IEnumerator CreateFire(float secs, int[] newPos, int i)
	{
		yield return new WaitForSeconds(secs);

		GameObject GEInstantiatedFire = Instantiator.getInstance ().InstantiateObjectAsChildrenAtPosition (GEFire, windowsMarkers[newPos[i]], windowsMarkers[newPos[i]].transform.position);
		GEInstantiatedFire.name = "NewFire";
		GEInstantiatedFire.GetComponent<FireControllerIngles5c>().burningVal = fireTime;


		foreach(Transform insideFire in GEInstantiatedFire.transform){
			StartCoroutine(InitFire(insideFire.gameObject, Random.Range(0f,0.5f)));
		}
		GEInstantiatedFire.transform.localScale = new Vector3(1,1,1);
	}
	
	IEnumerator InitFire(GameObject actualFire, float secs){
		yield return new WaitForSeconds(secs);
		actualFire.GetComponent<Animator>().SetTrigger("Init");
	}

	/// <summary>
	/// Every press fires the hose. A press on empty space resumes any fire that was being sprayed.
	/// A press on a Bolin starts a hold, and at non-zero difficulty it also stops that Bolin's
	/// window loop, so the window stays open while it is sprayed.
	/// </summary>
	private void OnClickPressed(Vector3 position, GameObject go){
		if (GEInstantiatedHose != null) {
			GEInstantiatedHose.GetComponent<HoseController>().Fire();
			if (!go) {
				goPressed = null;
				if (actualFire != null) {
					GameObject goBackup = actualFire;
					goBackup.GetComponent<FireControllerIngles5c> ().burning = true;
					actualFire = null;
					pressing = false;
				} else {
					pressing = false;
					return;	
				}

			} else if (StringCompare.IsEqual(go.name,"Bolin")) {
				goPressed = go;
				pressing = true;
				if (difficulty != 0f) {
					StopCoroutine (rutinas [go.GetComponentInChildren<AnswerControllerIngles5c> ().idBolin]);
				}
			} else {
				if(difficulty != 0f){
					object[] parms = new object[] {go.GetComponentInChildren<AnswerControllerIngles5c> ().idBolin};
					rutinas [go.GetComponentInChildren<AnswerControllerIngles5c>().idBolin] = StartCoroutine ("LoopWindows", parms);
				}
				goPressed = null;
				pressing = false;
			}
		}
		
	}
	
	/// <summary>
	/// Dragging off the Bolin resumes its fire and ends the hold. Dragging onto a Bolin starts one,
	/// without pausing its window loop.
	/// </summary>
	private void OnClickMove(Vector3 position, GameObject go){
		if (GEInstantiatedHose != null) {
			if (!go) {
				goPressed = null;
				if (actualFire != null) {
					GameObject goBackup = actualFire;
					goBackup.GetComponent<FireControllerIngles5c> ().burning = true;
					actualFire = null;
					pressing = false;
				} else {
					pressing = false;
					return;	
				}

			} else if (StringCompare.IsEqual(go.name,"Bolin")) {
				goPressed = go;
				pressing = true;
			} else {
				goPressed = null;
				pressing = false;
			}
		}
		
	}
	
	/// <summary>
	/// On release with a fire half out, the fire resumes. At non-zero difficulty the held Bolin's
	/// window is also closed and its loop restarted through ResetLoopWindows.
	/// </summary>
	private void OnClickReleased(Vector3 t, GameObject ge){
		if (GEInstantiatedHose != null) {
			GEInstantiatedHose.GetComponent<HoseController>().StopFire();
		}


		if (actualFire != null) {
			GameObject goBackup = actualFire;
			goBackup.GetComponent<FireControllerIngles5c> ().burning = true;
			if (difficulty != 0f && goPressed != null) {
				object[] parms = new object[] {goPressed.GetComponentInChildren<AnswerControllerIngles5c> ().idBolin};
				rutinas [goPressed.GetComponentInChildren<AnswerControllerIngles5c> ().idBolin] = StartCoroutine ("ResetLoopWindows", parms);
			}
			actualFire = null;
			pressing = false;
			goPressed = null;
		} 
	}

	/// <summary>
	/// Closes the window right away instead of waiting out its open time. After 2 s it frees the
	/// marker recorded in posMarker and restarts LoopWindows for this Bolin.
	/// </summary>
	IEnumerator ResetLoopWindows(object[] parmsAux){
		int idBolin = (int)parmsAux[0];

		listWindows [idBolin].GetComponentInChildren<AnswerControllerIngles5c>().SetCollider(false);
		listWindows [idBolin].GetComponentInChildren<AnswerControllerIngles5c>().StopShowText();	
		
		listWindows [idBolin].parent.GetComponent<Animator> ().SetTrigger ("Close");

		yield return new WaitForSeconds (2);

		Destroy (listWindows [idBolin].transform.parent.GetChild (3).gameObject);
		int indexPos = listOpenWindows.IndexOf (listWindows [idBolin].GetComponentInChildren<AnswerControllerIngles5c>().posMarker);
		if (indexPos >= 0) {
			listOpenWindows.RemoveAt (indexPos);
		}			


				
		object[] parms = new object[] {idBolin};
		rutinas[idBolin] = StartCoroutine("LoopWindows", parms);
	}

	private void CheckingBox(GameObject ge) {
		if (!suicide && ge.name.StartsWith ("Bolin")) {

			// Blanks must be filled in order. The hit counts only if its answer index equals the
			// expected index for blank number actualAnswer.
			if (ge.GetComponent<AnswerControllerIngles5c>().answerID == actualJugadaRespuestas [move].indicerespuestacorrecta [actualAnswer]) {
				// Cancels the tweens on the Bolin's parent, which ends the rocking that was
				// started on it in SetObjects.
				LeanTween.cancel(ge.transform.parent.gameObject);
				Instantiator.getInstance ().InstantiateObjectAtPosition (GEEffectRightAnswer, ge.transform.position);
				correctAnswers++;
				StartCoroutine(Happy(0.1f,ge));
				ResetQuestion (actualJugadaRespuestas [move], ge.GetComponent<AnswerControllerIngles5c> ().answerID);
				AudioManager.PlayFX ("FireOff");
				// After the last blank, the sentence audio plays, and Play calls RightPosition
				// when it finishes.
				if (correctAnswers == actualJugadaRespuestas[move].indicerespuestacorrecta.Count) {
					PlayEnglishAudios (ge, actualJugadaRespuestas [move].preguntaaudio);
					AudioManager.SetToggle ("FireOn", false);
				}
				// This fire is out, so the hold ends here: the next blank takes a new press, and no
				// blank past the last one is checked while the sentence plays.
				pressing = false;
				actualAnswer++;
			} else {
				SuicideAnimation (ge);
			}
		}
	}

	private void ResetQuestion(JugadaRespuestasGeneral ListRespuestasAux, int solution){
		// The first correct hit starts from the raw question. Later hits continue from the text
		// already filled in. For example, with "I _ a _" and solution 0, the result is "I
		// <color=lime>word0</color> a _".
		string pregunta = actualAnswer == 0 ? ListRespuestasAux.pregunta : preguntaEnCurso;
		string preguntaAux = pregunta;
		int length = 0;
		for (int i = 0; i < ListRespuestasAux.indicerespuestacorrecta.Count; i++) {
			// This compares the answer index with the loop index, so only the first "_" is
			// replaced. The word is wrapped in rich-text color tags, and the partly filled question
			// is kept for the current round only.
			if(solution == i){
				int index = preguntaAux.IndexOf("_");
				preguntaAux = preguntaAux.Remove(index,1);
				preguntaAux = preguntaAux.Insert(index,"<color=lime>"+ListRespuestasAux.respuestas[i].ToString()+"</color>");
				length += 20;
			}
		}

		preguntaEnCurso = preguntaAux;
		menuGames.menuGamesPanelGame.SetTextQuestion (preguntaAux);

	}

	/// <summary>
	/// Runs once per round. It stops every coroutine and sends the answers flying off one after
	/// another, 0.5 s apart. Each Bolin hops up 0.5 over 0.3 s, spins two turns in a random
	/// direction and falls below the screen. With 3 answers the last fall starts at 1.3 s and ends
	/// at 2.3 s, and only that last tween calls Fail.
	/// </summary>
	void SuicideAnimation(GameObject ge, bool timeOutLevel5 = false){
		if (!suicide) {
			suicide = true;

			if (ge != null) {
				Instantiator.getInstance ().InstantiateObjectAtPosition (GEEffectFailAnswer, ge.transform.position);
			}
			StopAllCoroutines ();
			for (int i=0; i < instantiatedAnswers.Count; i++) {
				float rndSec = i*0.5f;
				instantiatedAnswers [i].GetComponentInChildren<AnswerControllerIngles5c>().StopAllCoroutines();
				instantiatedAnswers [i].GetComponentInChildren<Collider2D> ().enabled = false;
				actualFire = null;

				LeanTween.moveY (instantiatedAnswers [i], instantiatedAnswers [i].transform.position.y + 0.5f, 0.3f).setDelay (rndSec);
				// Moves the Bolin to sorting order 2 partway through its hop.
				StartCoroutine (ChangeSortingOrder(rndSec+0.12f,i));
				
				float turns = (float)UtilsCustom.getInstance().ChooseRandomlyBetweenTwoObjects(-2*360f, 2*360f);
				LeanTween.rotateAround (instantiatedAnswers [i], Vector3.back,turns, 1f).setDelay (rndSec+0.3f);

				if (i == instantiatedAnswers.Count - 1) {
					object[] parms = new object[2];
					parms[0] = ge;
					parms[1] = timeOutLevel5;
					LeanTween.moveY (instantiatedAnswers [i], UtilsCustom.getInstance().ScreenPositionVP(0.2f,-0.5f,"fondo_level").y, 1f).setDelay (rndSec+0.3f).setOnComplete(Fail).setOnCompleteParam(parms);
				} else {
					LeanTween.moveY (instantiatedAnswers [i], UtilsCustom.getInstance().ScreenPositionVP(0.2f,-0.5f,"fondo_level").y, 1f).setDelay (rndSec+0.3f);
				}
			}
		}
	}

	IEnumerator ChangeSortingOrder(float sec, int i){
		yield return new WaitForSeconds (sec);
		instantiatedAnswers [i].GetComponentInChildren<SpriteRenderer> ().sortingOrder = 2;
	}

	/// <summary>
	/// parms holds the failed Bolin, which is null on a timeout, and the timeout flag. In the bonus
	/// level the round restarts without hearts. Other levels go through FailExercise, which also
	/// removes a heart.
	/// </summary>
	void Fail(object param){
		object[] parms  = param as object[];
		pressing = false;
		if (level5Bonus) {
			AudioManager.PlayFX ("Fail");
			if(!((bool)parms[1])){
				base.FailExercise ((GameObject)parms[0]);
			}
			CleaningScene ();
			StartCoroutine (MoveBuilding (2f));
			StartCoroutine(WaitForStartContinueExercise(2.1f));
		} else {
			FailExercise ((GameObject)parms[0]);
		}
	}

	/// <summary>
	/// Repeats the Happy trigger every 4 to 7.5 s until a StopAllCoroutines call ends it.
	/// </summary>
	IEnumerator Happy(float sec, GameObject go){
		yield return new WaitForSeconds (sec);
		go.GetComponent<Animator> ().SetTrigger ("Happy");
		StartCoroutine (Happy (Random.Range (4f, 7.5f), go));
	}

	void AnimationIntro(){
		GameObject Door = GameObject.Find ("Door");
		GameObject DoorBackground = GameObject.Find("DoorBackground");

		// The door opens after doorDelay, and the first falling Bolin appears 0.5 s later with
		// text.
		StartCoroutine (OpenDoor (doorDelay, Door));
		object[] parms = new object[3];
		parms [0] = doorDelay+0.5f;
		parms [1] = DoorBackground;
		parms [2] = true;
		StartCoroutine ("BurningBolinAnimation", parms);

	}


	IEnumerator OpenDoor(float sec, GameObject door){
		yield return new WaitForSeconds (sec);
		door.GetComponent<Animator>().SetTrigger("Open");
	}

	/// <summary>
	/// parms holds the delay, the door background and a flag for whether to show text. Each pass
	/// shortens the respawn delay by 0.5 s while it is above 0.5 s, so the default goes 1.5, 1.0,
	/// 0.5 and then stays at 0.5. The pass spawns a Bolin at the bottom of the door that grows and
	/// fades in, then drops it below the screen, and destroys it after 2 s.
	/// </summary>
	IEnumerator BurningBolinAnimation(object[] parms){
		GameObject doorBackground = (GameObject)parms[1];

		yield return new WaitForSeconds ((float)parms[0]);
		if(respawnBolinTime > 0.5f){
			respawnBolinTime -= 0.5f;
		}
		GEInstantiatedBolin = Instantiator.getInstance ().InstantiateObjectAtPosition (GEBolin, new Vector3(doorBackground.transform.position.x,doorBackground.transform.position.y-(doorBackground.transform.localScale.y/2) + GEBolin.transform.localScale.y/2,doorBackground.transform.position.z));
		GEInstantiatedBolin.transform.localScale = new Vector3 (0.2f, 0.2f, 0.2f);
		GEInstantiatedBolin.GetComponentInChildren<SpriteRenderer> ().sortingOrder = 2;
		GEInstantiatedBolin.GetComponentInChildren<SpriteRenderer> ().color = new Color (GEInstantiatedBolin.GetComponentInChildren<SpriteRenderer> ().color.r, GEInstantiatedBolin.GetComponentInChildren<SpriteRenderer> ().color.g, GEInstantiatedBolin.GetComponentInChildren<SpriteRenderer> ().color.b, 0);
		LeanTween.scale (GEInstantiatedBolin, Vector3.one, 0.5f);
		LeanTween.alpha (GEInstantiatedBolin.GetComponentInChildren<SpriteRenderer> ().gameObject, 1f, 0.5f);
		
		if ((bool)parms [2]) {
			GEInstantiatedBolin.GetComponentInChildren<AnswerControllerIngles5c>().textOnce = true;
			GEInstantiatedBolin.GetComponentInChildren<AnswerControllerIngles5c> ().text = UtilsCustom.getInstance ().ChooseRandomlyBetweenTwoObjects ("ahh!!", "HELP!").ToString ();
		} else {
			GEInstantiatedBolin.GetComponentInChildren<AnswerControllerIngles5c> ().showText = false;
		}
		
		GEInstantiatedBolin.GetComponentInChildren<AnswerControllerIngles5c> ().level = this;

		LeanTween.move (GEInstantiatedBolin, UtilsCustom.getInstance().ScreenPositionVP(UnityEngine.Random.Range(0.25f, 0.75f),-0.3f,"fondo_level"), 1.5f).setDelay (0.5f);
		LeanTween.rotateAround (GEInstantiatedBolin, Vector3.back,(float)UtilsCustom.getInstance().ChooseRandomlyBetweenTwoObjects(-2*360f, 2*360f), 1.5f).setDelay (0.5f);

		
		Instantiator.getInstance ().DestroyGameObject (GEInstantiatedBolin, 2f);

		// Int Random.Range(0, 5) gives 0 to 4, so about one Bolin in five after the first shows
		// text.
		bool st = Random.Range (0, 5) == 0 ? true : false;
		object[] objetos = new object[3];
		objetos[0] = respawnBolinTime;
		objetos[1] = doorBackground;
		objetos[2] = st;
		// Restarts itself by name, so that StopIntroBolinesAnimation can end the chain.
		StartCoroutine ("BurningBolinAnimation", objetos);	
	}

	void OpenWindows(){
		// At difficulty 0 the Bolins are already at their windows, so the windows are opened here.
		// At other difficulties LoopWindows opens each window itself.
		if (difficulty == 0) {
			foreach (GameObject a in instantiatedAnswers) {
				a.transform.parent.GetComponent<Animator> ().SetTrigger ("Open");
			}
		}
		AudioManager.SetToggle ("FireOn", true);
		AudioManager.PlayFX ("OpenWindow");
		ContinueGameTime ();
	}

	void PauseGameT(){
		if (!level5Bonus) {
			PauseGameTime (false);
		} else {
			PauseGameTime (true);
		}
	}

	#region run 5s ingles common methods 
	/// <summary>
	/// Returns the summed length of the non-negative clip ids. Negative ids are skipped both here
	/// and in Play.
	/// </summary>
	float PlayEnglishAudios(GameObject ge, params int[] audios){
		float delayTime=0f;
		foreach (int auxAudio in audios) {
			if(auxAudio < 0){
				continue;
			}

			delayTime+=this.englishController.LenghtAudio(auxAudio.ToString());
		}
		
		StartCoroutine (Play (ge, audios));
		return delayTime;
	}
	
	IEnumerator Play(GameObject ge, params int[] audios) {
		foreach (int audio in audios) {
			if (audio < 0) {
				continue;
			}
			this.englishController.startAudio (audio.ToString ());
			yield return new WaitForSeconds (this.englishController.LenghtAudio (audio.ToString ()));
			// RightPosition runs after each clip that plays.
			RightPosition (ge);
		}
	}
	#endregion
}
