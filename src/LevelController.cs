/*
 * Runs one timed exercise level. Each frame it counts a game clock down, tallies rights and fails
 * per exercise into totals and a score, and on finishing turns the share of rights into stars,
 * records metrics, and either saves local progress or posts a battle result. Two modes share the
 * same fields. In the normal mode timeLeft counts down from timeExercise against TimerResetOffset,
 * and the level ends when time runs out or the last exercise is reached. In the level5Bonus
 * survival mode each exercise has its own shrinking timer, and answers add or remove game time.
 * Callers report answers through RightPosition, FailExercise and NextExercise, and bracket
 * interruptions with PauseGameTime and ContinueGameTime. Finishing flows from UpdateSinPause
 * through WaitForFinishAll and FinishGame to ExitGame, and a battle result returns through Request
 * and then RequestAlert.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Implements the alert and web service callbacks so loading alerts and battle posts can report
/// back through Request and RequestAlert.
/// </summary>
public class LevelController : MonoBehaviour, MenuAlertsUIInterface, WebServiceInterface
{
 [Header("CUSTOM CONTROLLER CONFIG")]
 public bool canClick = true;
 public bool canDrag = false;
 public bool showCustomCursor = true;
 
 public bool canPause = true;

 public CustomController customController;

 [Header ("LC TIME GAME")]
 public bool finishedEnd = false;
 /// <summary>
 /// Clock budget in seconds; copied to timeExercise in Awake and rewritten by AddTime, AddTimeGame
 /// and FailExercise when time is added or taken.
 /// </summary>
 public float timeGame = 60;
 /// <summary>
 /// Recomputed each running frame as timeExercise minus the seconds since TimerResetOffset, so any
 /// change to it that should last also needs timeExercise and TimerResetOffset rebased.
 /// </summary>
 public float timeLeft;
 public float timeExercise;
 public int stars;

 [Header ("LC EXERCISE")]
 public int exerciseNow;
 public bool isNextExercise;
 /// <summary>
 /// Number of exercises; also the denominator for the star percentage and for the average time per
 /// exercise in Start.
 /// </summary>
 public int exercise = 10;
 public float timeToHitExercise;
 /// <summary>
 /// Time.time when the current exercise started; NextExercise measures the answer time from here.
 /// </summary>
 public float timeOffSetExercise;
 public int failsExercise;
 public int rightsExercise;
 public bool hasNextExercise;
 public bool finished;
 public float TimerResetOffset;
 public int move;
 public int level;

 public int totalFails;
 public int totalRights;
 public Partida partida = new Partida();
 /// <summary>
 /// Answers faster than this earn time-scaled points in normal mode or raise the multiplier in
 /// survival; Start and NextExerciseBonus5Level overwrite it.
 /// </summary>
 float timeAnswerMin = 3;

 Time totalTime;
 Time exercisteTime;

 public bool startGame = false;
 public bool waitToFinish = false;
 bool levelUp = false;

 public bool autoFinish = true;
 [Header ("LOAD CUSTOM QUESTION ONLY TEST - DEFAULT -1")]
 public int loadCustomQuestion = -1;

 public float secondsTimeBeforeBonus;

 [Header ("LC SCORE BONUS")]
 public int scalefactorBonus = 1;

 [Header ("LC SCORE")]
 public int score;
 /// <summary>
 /// Normal-mode fast answers score scoreAnswerBase times how many times faster than timeAnswerMin
 /// they were, but never less than scoreAnswerMin.
 /// </summary>
 float scoreAnswerBase = 1.6f;
 int scoreAnswerMin = 2;
 public int scoreAnswerFails = 2;//lo que pierdo al fallar

 [Header ("DIFFICULTY")]
 public float difficulty;
 public float minDifficulty;
 public float maxDifficulty = 1;
 public bool isIngles;

 [Header ("LC LEVEL 5")]
 public bool level5Bonus;
 public bool nextExerciseBLevel5 = true;
 /// <summary>
 /// Survival per-exercise time starts here, and each NextExerciseBonus5Level cuts it by
 /// timelevel5BonusRestTimePercent, never below timelevel5BonusMin.
 /// </summary>
 public float timelevel5BonusBase = 25;
 public float timelevel5BonusMin = 4;
 public float timelevel5BonusRestTimePercent = 0.2f;

 /// <summary>
 /// Survival penalty on a fail: this fixed number of seconds when timelevel5BonusMyTimeSurvival is
 /// set, otherwise the clock is multiplied by the percent field below.
 /// </summary>
 public float timelevel5BonusRestSurvivalTime = 5;
 public float timelevel5BonusRestSurvivalPercentTimePercent = 0.5f;

 public float timeLeftlevel5BonusExercise;
 public float timelevel5BonusExercise;
 public bool timelevel5BonusMyTimeSurvival;

 public float timerlevel5BonusResetOffsetExercise;

 public  bool timelevel5BonusMyTimeNextQuestion;
 public  int timelevel5BonusMycustomTimeNextQuestion;

 /// <summary>
 /// Upper bound for scalefactorBonus in survival.
 /// </summary>
 public int maxlevel5Bonus = 4;
 public bool showDanger5LevelBonus = false;
 public Texture2D backgroundDanger5LevelBonus;
 /// <summary>
 /// Full-screen rect whose alpha LeanTween animates for the warning flash that OnGUI draws.
 /// </summary>
 LTRect bRectDanger5LevelBonus;
 float secondsTimeBeforeBonus5Level;
 public bool startGame5LevelContinue = false;
 bool pauseGameTimeLevel5 = false;
 public bool enableAutoEffectsFinish = true;
 /// <summary>
 /// Time of the last HUD clock update in survival, limiting SetTime calls to one per second.
 /// </summary>
 float lastUpdate;

 [Header ("LC OBJECT FINISH GAME")]
 public GameObject GEFinishGame;
 GameObject GEInstantiateFinishGame;

public bool die;
 
 [Header ("LC SOUND")]
 AudioSource soundManagerBackGround;
 public bool sountTitacEnable = false;
 public bool sountFinishEnable = false;

 float timeToFinishExerciseLevel5;

 [Header ("CANVAS")]
 public MenuGames menuGames;

 AudioManager audioManagerLevelController;

 MenuEndController menuEndController;

 bool forceExit;

 [Header("---- CUSTOM GAME VARIABLES ----")]

 public bool colliderOnPanelGame;

 float maxHeightScreen = 0;

 float secondsTime5Level;

 Vector3 oldPositionCamera;

 /// <summary>
 /// Operation id given to every alert this class opens, so RequestAlert recognises the exit alert.
 /// </summary>
 int alertOperation_ExitGame = 1;


 virtual public void Awake()
 {

  // Metrics collection for this play starts before anything else, with partida as its record.
  MetricsController.getInstance().StartMetrics(partida,level);

  startGame = false;
  timeExercise = timeGame;
  if(exerciseNow < exercise)
   hasNextExercise = true;
   
  menuGames = MenuGames.FindObjectOfType<MenuGames>();

  GameObject sounBkground = GameObject.Find("SoundManagerBackGround");

  if (sounBkground != null)
    soundManagerBackGround = sounBkground.GetComponent<AudioSource> ();

  if (soundManagerBackGround != null)
   soundManagerBackGround.Pause ();
   
  if ((AudiosInglesResourcesController.FindObjectOfType<AudiosInglesResourcesController>() != null) || (AudiosInglesController.FindObjectOfType<AudiosInglesController>() != null))
   isIngles = true;
  else
   isIngles = false;

  if (SystemConfig.getInstance ().ShowAds ()) {
      
    // Banner height is scaled by 600/Screen.height and reduced by 20, then both panel edges are
    // moved down by it; e.g. a 100 px banner on a 1200 px screen gives 50 - 20 = 30.
    float bannerHeight = GoogleMobileAdsCustom.getInstance ().GetHeightSmartBanner();

    bannerHeight = bannerHeight*600/Screen.height;

    bannerHeight -= 20;

    menuGames.gePanelGame.GetComponent<RectTransform>().offsetMax = new Vector2 (0, -bannerHeight);
    menuGames.gePanelGame.GetComponent<RectTransform>().offsetMin = new Vector2 (0, -bannerHeight);

    // Only set when ads show; otherwise GetHeightScreen returns 0.
    maxHeightScreen = menuGames.menuGamesPanelGame.GetMaxHeightScreenLimitPanelQuestion(); 
  }
 }

 public float GetHeightScreen()
 {
  return maxHeightScreen;
 }

 virtual public void Start()
 {

  // The clock starts from Start, not from Awake, so timeLeft equals the full timeExercise here.
  timeLeft = timeExercise;
  TimerResetOffset = Time.time;

  timeOffSetExercise = TimerResetOffset;

  if (menuGames != null)
    menuGames.lvlController = this;

  //COMPUTE MIN TIME IN ANSWER
  float minTimeAux = timeGame / exercise;
  if (!level5Bonus) {
   timeAnswerMin = minTimeAux * 0.75f; 
  }
  else{
   // Survival starts its first exercise timer at the base time, with the lives panel swapped for a
   // time counter.
   timerlevel5BonusResetOffsetExercise = Time.time;
   timeLeftlevel5BonusExercise = timelevel5BonusBase;
   timelevel5BonusExercise = timelevel5BonusBase;
   // E.g. a minimum of 4 s gives a fast-answer threshold of 2 s.
   timeAnswerMin = timelevel5BonusMin * 0.5f;
   menuGames.menuGamesPanelGame.HidePanelLives();
   menuGames.menuGamesPanelGame.ShowPanelCounter();
   menuGames.menuGamesPanelGame.SetTime((int)timeLeft);
  }
  
  menuGames.menuGamesPanelGame.SetColliderPoints(colliderOnPanelGame);

  menuEndController = menuGames.gePanelEndGame.GetComponent<MenuEndController>();

  // Stored for getActualDifficulty and getActualDifficultyInversed, which clamp it to 0..1.
  difficulty = GamesManager.getInstance().myGameSelect.ConfiggameDifficulty;

  if (backgroundDanger5LevelBonus == null)
  {
   backgroundDanger5LevelBonus = Resources.Load("Textures/TimeToLoseGraphic") as Texture2D;
  }

  // The warning rect covers the screen and is faded to transparent at once, so it is invisible
  // until a flash tweens it up.
  bRectDanger5LevelBonus = new LTRect(0, 0, Screen.width, Screen.height, 1.0f, 0);
  LeanTween.alpha(bRectDanger5LevelBonus, 0, 0.1f);

  //SET AUDIOS
  GameObject geManagerLoadUpdate = GameObject.Find("_AudioManager");

  // The tick and whistle effects are only registered when an _AudioManager object exists.
  if (geManagerLoadUpdate != null) {
   audioManagerLevelController = geManagerLoadUpdate.GetComponent<AudioManager> ();

   AudioClip audioTictac = Resources.Load ("Sounds/tic_tac") as AudioClip;
   audioManagerLevelController.AddFX ("tic_tac", audioTictac, 1f);

   AudioClip audioSilvato = Resources.Load ("Sounds/silvato") as AudioClip;
   audioManagerLevelController.AddFX ("silvato", audioSilvato, 1f);
   audioManagerLevelController.SetAsEnglishGame(isIngles);
  }

  // Paired with DestroyKeyListener in InstantiateFinish and OnDestroy.
  KeyListener.StartKeyListener();
 }
 
 virtual public void Update()
 {
   // Game logic runs only on the game screen, but Time.time keeps running, so the clocks jump on
   // return unless PauseGameTime and ContinueGameTime bracket the other screen.
   if (menuGames.actualScreen == StatusMenuGames.Game) {
    UpdateSinPause ();
   }
 }

 virtual public void UpdateSinPause() {

  if (menuGames != null) {
   // The HUD is refreshed every frame, even before startGame is set.
   menuGames.menuGamesPanelGame.UpdateStatus (level, scalefactorBonus, score, exerciseNow, exercise, isIngles, level5Bonus);
  }

  if (startGame)
  {
   if (!level5Bonus) { 

   if (enableAutoEffectsFinish) {
    // Each sound plays once, guarded by its flag; the tick starts at 11 s, and the whistle fires
    // on a later frame once time reaches 0.
    if (timeLeft <= 11 && !sountTitacEnable) {
     sountTitacEnable = true;
     audioManagerLevelController.PlayFX ("tic_tac");
    } else if (timeLeft <= 0 && !sountFinishEnable) {
     audioManagerLevelController.StopFX ();
     audioManagerLevelController.PlayFX ("silvato");
     sountFinishEnable = true;
    }

    // The coroutine clears showDanger5LevelBonus after 1 s while time is still under 11, so this
    // branch fires again, giving one flash per second until time runs out.
    if (timeLeft <= 11 && timeLeft > 0 && !showDanger5LevelBonus) {         
     LeanTween.alpha (bRectDanger5LevelBonus, 0.6f, 0.5f);
     LeanTween.alpha (bRectDanger5LevelBonus, 0.0f, 0.5f).setDelay (0.5f);
     StartCoroutine (WaitForResetDangerLevelBonusGUI (1.0f));

     showDanger5LevelBonus = true;
    } else if (timeLeft <= 0 && showDanger5LevelBonus) {
     showDanger5LevelBonus = false;
    }
   }
    if (exerciseNow < exercise)
     hasNextExercise = true;
    else
     hasNextExercise = false;

    // Either running out of time or reaching the last exercise marks the level finished, but only
    // when autoFinish is set.
    if (autoFinish && timeLeft <= 0 && !finished)
    {
     finished = true;
    }

    if (autoFinish && exerciseNow == exercise) {
     finished = true;
    }    

    // finishedEnd makes this block run once.
    if (finished && !finishedEnd && autoFinish) {
     finishedEnd = true;

     levelUp = false;

     // The share of rights is counted against all exercises, not only the attempted ones; e.g. 8
     // of 10 gives 80%, which is 2 stars.
     float porcent = ((float)totalRights / (float)exercise) * 100;

     if(porcent >= 90)
      stars = 3;
     else if (porcent >= 75)
      stars = 2;
     else if(porcent >= 50)
      stars = 1;
     else
      stars = 0;

     // A level-up is only attempted with at least one star and outside an accepted battle of a
     // logged-in user with a token.
     if (stars >= 1 && !(PlayerController.getInstance().dataSystem._login && PlayerController.getInstance().dataSystem._access_token != null && PlayerController.getInstance ().dataSystem._enanoActual.CurrentBattle.statusBattle == ObjectBattle.StatusBattle.BattleAccepted)) {

      if(PlayerController.getInstance().LevelUp(level,stars))
       levelUp = true;
     }
      
     // When time ends before the last exercise, the unfinished exercise's fails and elapsed time
     // are stored as a move that did not end.
     if (exerciseNow < exercise && (PlayerController.getInstance().dataSystem._login))
     {
      totalFails += failsExercise;
      timeToHitExercise = Time.time - timeOffSetExercise;
      
      MetricsController.getInstance().SaveMetricNoEndMove(partida,GamesManager.getInstance().myGameSelect.Configtitle,timeToHitExercise,failsExercise);   
     }

     waitToFinish = true;
     // A time-out shows the finish banner and waits 1.5 s; completing every exercise skips the
     // banner and waits 2.5 s.
     if (exerciseNow != exercise) {
      InstantiateFinish ();
      StartCoroutine (WaitForFinishAll (1.5f));
     }
     else
      StartCoroutine (WaitForFinishAll (2.5f));
    }
    else
    {
     // The clock only advances while the level is not finished.
     timeLeft = timeExercise - (Time.time - TimerResetOffset);
    }
   }
   else 
   {
    // Survival ends when the whole seconds reach zero; clearing the flag and the time left sends
    // the next frame through the normal branch, where autoFinish closes the level.
    if ((int)timeLeft <= 0)
    {
     level5Bonus = false;
     timeLeft = 0;
    } 
    else if (!pauseGameTimeLevel5)
    {
     // Same one-per-second flash as in normal mode.
     if(timeLeft <= 11 && !showDanger5LevelBonus)
     {   
      LeanTween.alpha(bRectDanger5LevelBonus,0.6f,0.5f);
      LeanTween.alpha(bRectDanger5LevelBonus,0.0f,0.5f).setDelay(0.5f);
      StartCoroutine(WaitForResetDangerLevelBonusGUI(1.0f));

      showDanger5LevelBonus = true;
     }

     // Added time can lift the clock back above 11 s, so the flash is faded out and re-armed.
     if (timeLeft > 11 && showDanger5LevelBonus)
     {
      LeanTween.alpha(bRectDanger5LevelBonus,0.0f,1f);
      showDanger5LevelBonus = false;
     }

     timeLeft = timeExercise - (Time.time - TimerResetOffset);


     if (Time.time - lastUpdate >= 1.0f) {
      lastUpdate = Time.time;
      menuGames.menuGamesPanelGame.SetTime ((int)timeLeft);
     }
     
     // The per-exercise timer only runs after ContinueGameTime sets startGame5LevelContinue; when
     // it expires, the timeout path resets the multiplier and starts a shorter exercise.
     if(startGame5LevelContinue)
     { 
      timeLeftlevel5BonusExercise = timelevel5BonusExercise - (Time.time - timerlevel5BonusResetOffsetExercise);
      if (timeLeftlevel5BonusExercise <= 0) {
       NextExerciseBonus5Level(true, false);
      }
     }
    }
   }
  }
 }

 public void StopAudioManagerFX()
 {
  audioManagerLevelController.StopFX ();
 }

 void InstantiateFinish()
 {
  // The menu is disabled and keys are released before the finish banner is spawned at the camera's
  // x and y.
  menuGames.ChangeScreen (StatusMenuGames.MenuDisabled);

  KeyListener.DestroyKeyListener ();

  GEInstantiateFinishGame = Instantiate (GEFinishGame) as GameObject;

  GEInstantiateFinishGame.transform.position = new Vector3 (Camera.main.transform.position.x, Camera.main.transform.position.y, -1.67f);
  
  //TEXT FINISH
  string textFinish = LTController.getInstance().getText("gameFinishpart1");
  // The ending text picks its second part by whether the level ended through FinishGameHearts.
  if (die) {
   textFinish += LTController.getInstance().getText("gameFinishpart2");
  } else {
   textFinish += LTController.getInstance().getText("gameFinishpart3");
  } 
  GEInstantiateFinishGame.GetComponent<TextFinishGame> ().SetText (textFinish);
 }

 void OnGUI()
 {
  // Drawn with whatever alpha the tween has reached on the rect.
  if (showDanger5LevelBonus) {     
   GUI.DrawTexture(bRectDanger5LevelBonus.rect, backgroundDanger5LevelBonus);
  }
 }

 IEnumerator WaitForResetDangerLevelBonusGUI( float sec ) {
  yield return new WaitForSeconds(sec);
  showDanger5LevelBonus = false;
 }

 virtual public void NextExerciseBonus5Level(bool timeout, bool excersiceRight)
 {

  //COMPUTE REST TIME BETWEEN EXERCISE
  float timerest =  timelevel5BonusBase * timelevel5BonusRestTimePercent;

  timelevel5BonusBase = timelevel5BonusBase - timerest;
  if (timelevel5BonusBase < timelevel5BonusMin)
  {
   timelevel5BonusBase = timelevel5BonusMin;
  }

  timeLeftlevel5BonusExercise = timelevel5BonusBase;
  timelevel5BonusExercise = timelevel5BonusBase;
  timerlevel5BonusResetOffsetExercise = Time.time;

  // A timeout drops the multiplier to 1, a right answer adds game time, and a fail changes neither
  // here.
  if (timeout) {
   scalefactorBonus = 1;
  } else if (excersiceRight) {
   // AddTime runs after the reset above, so timeLeftlevel5BonusExercise already holds the new
   // base; e.g. a right answer adds 20 s, not the seconds left on the old exercise.
   AddTime ();
  }
  timeAnswerMin = timelevel5BonusBase * 0.5f;
 }

 protected void AddTime(){
  // The time added is either the exercise time or the fixed custom amount.
  if (!timelevel5BonusMyTimeNextQuestion) {
   timeLeft += timeLeftlevel5BonusExercise;
  }
  else {
   timeLeft += timelevel5BonusMycustomTimeNextQuestion;
  }

  // The clock is capped at 99 s; both branches then rebase timeGame, timeExercise and
  // TimerResetOffset so the per-frame formula continues from the new value.
  if (timeLeft > 99) {
   timeLeft = 99;

   timeGame = 99;
   timeExercise = timeGame;
   TimerResetOffset = Time.time;
   menuGames.menuGamesPanelGame.SetTime((int)timeLeft);
  } else {
   timeGame = timeLeft;
   timeExercise = timeGame;
   TimerResetOffset = Time.time;
   menuGames.menuGamesPanelGame.SetTime((int)timeLeft);
  }
 }

 /// <summary>
 /// Restarts the exercise timer at the current base without shrinking it.
 /// </summary>
 protected void ResetTimeLeftlevel5BonusExercise(){
  timerlevel5BonusResetOffsetExercise = Time.time;
  timeLeftlevel5BonusExercise = timelevel5BonusBase;
  timelevel5BonusExercise = timelevel5BonusBase;
 }

 /// <summary>
 /// Sets timeLeft and restarts both the clock origin and the exercise start at now; timeExercise is
 /// left as it was, and the per-frame update recomputes timeLeft from it.
 /// </summary>
 public void ResetTimeGame(float timeaux){
  timeLeft = timeaux;
  TimerResetOffset = Time.time;
  timeOffSetExercise = TimerResetOffset;
  
  menuGames.menuGamesPanelGame.SetTime((int)timeaux);
 }

 public void AddTimeGame(float timeaux, bool custom = false){
  // Capped at 99 s.
  if (timeaux + timeLeft > 99) {
   timeLeft = 99;
  } else {
   timeLeft = timeLeft + timeaux;
  }

  // With custom set, the baseline is not rebased, so only timeLeft and the display change until
  // the next per-frame recomputation.
  if (!custom) {
   timeGame = timeLeft;
   timeExercise = timeGame;
   TimerResetOffset = Time.time;
  }

  menuGames.menuGamesPanelGame.SetTime((int)timeLeft);
 }

 public void SetMinTimeExcersice(float minTimeExcersice)
 {
  // Only lengthens the current exercise timer: when it is below the given seconds, it is raised
  // and restarted now.
  if (timelevel5BonusExercise < minTimeExcersice) {
   timelevel5BonusExercise = minTimeExcersice;
   timeLeftlevel5BonusExercise = minTimeExcersice;
   timerlevel5BonusResetOffsetExercise = Time.time;
  }
 }

 virtual public void ExitGame()
 {
  Destroy (GEInstantiateFinishGame);

  //GOOGLE ANALYTICS
  if (GamesManager.getInstance().myGameSelect != null && GamesManager.getInstance().myGameSelect.Nombre != null) {
   GoogleAnalytics.getInstance().analytics.TrackSession(true);
   // The event label tells a challenge from a single-player finish.
   if (PlayerController.getInstance().dataSystem._enanoActual.CurrentBattle.statusBattle == ObjectBattle.StatusBattle.BattleAccepted)
    GoogleAnalytics.getInstance().analytics.TrackEvent(GoogleAnalytics.getInstance().GetCategory(), GamesManager.getInstance().myGameSelect.Nombre, "Finish-Challenge", PlayerController.getInstance().dataSystem._levelActualPlay);
   else
    GoogleAnalytics.getInstance().analytics.TrackEvent(GoogleAnalytics.getInstance().GetCategory(), GamesManager.getInstance().myGameSelect.Nombre, "Finish-SinglePlayer", PlayerController.getInstance().dataSystem._levelActualPlay);
   GoogleAnalytics.getInstance().analytics.TrackSession(false);
  }

 // In an accepted battle the result is posted with a loading alert, and this object stays alive
 // until RequestAlert; otherwise progress is saved locally and the object destroys itself.
 if (PlayerController.getInstance ().dataSystem._login && PlayerController.getInstance ().dataSystem._access_token != null && PlayerController.getInstance ().dataSystem._enanoActual.CurrentBattle.statusBattle == ObjectBattle.StatusBattle.BattleAccepted) {
   MenuAlertsUI.getInstance ().ShowAlertLoading(null, -1, true);
   SendResultBattle(false);
  } else {
   MetricsController.getInstance().AddAttributePlay(partida,stars,timeGame,score,timeLeft,totalRights,exercise,totalFails);
   PlayerController.getInstance().SaveStars(level, stars);

   // Saving goes to one of two stores depending on the build's compile mode.
   if(SystemConfig.getInstance().modeCompile == SystemConfig.ModeCompile.GameCenter)
    PlayerController.getInstance().SaveGame();
   else
    PlayerController.getInstance().SaveGamePPD();

   if (PlayerController.getInstance ().dataSystem._login && PlayerController.getInstance ().dataSystem._access_token != null) {
    WebServiceController.getInstance().SendMetrics(null);
   }

   Destroy(this.gameObject);
  }
 }

 public void SendResultBattle(bool forceExitAux = true)
 {
  // With the default true, Request hides the loading alert but shows no result alert; ExitGame
  // passes false to get one.
  forceExit = forceExitAux;

  PlayerController.getInstance ().dataSystem._enanoActual.CurrentBattle.ResultBattleUserAnswers = exercise;
  PlayerController.getInstance().dataSystem._enanoActual.CurrentBattle.ResultBattleUserAnswersCorrect = totalRights;
  PlayerController.getInstance().dataSystem._enanoActual.CurrentBattle.ResultBattleUserscore = score;
  PlayerController.getInstance().dataSystem._enanoActual.CurrentBattle.TimeGameQuestions = (int)timeGame;
  PlayerController.getInstance().dataSystem._enanoActual.CurrentBattle.ResultBattleUserTimeGame = (int)timeLeft;
  // This object is passed as the callback, so the answer arrives in Request.
  WebServiceController.getInstance().PostBattleResult(true,PlayerController.getInstance().dataSystem._enanoActual.CurrentBattle,this);
 }

 virtual public void OnDestroy()
  {
   KeyListener.DestroyKeyListener();

   // Resumes the background music paused in Awake.
   if(soundManagerBackGround != null)
    soundManagerBackGround.Play();
  }

 virtual public bool NextExercise(bool addpoints = true)
 {
  // The current exercise's counts are added to the totals before scoring, and reset at the end of
  // the method.
  totalFails += failsExercise;
  totalRights += rightsExercise;
  timeToHitExercise = Time.time - timeOffSetExercise;

  MetricsController.getInstance().NewMetricPlay(partida,GamesManager.getInstance().myGameSelect.Configtitle,rightsExercise,failsExercise,timeToHitExercise);   

  isNextExercise = true;

  timeOffSetExercise = Time.time;

  //puntuación
  if (SystemConfig.getInstance ().ModeDebug)
   Debug.Log (totalRights + " " + totalFails + " "+ failsExercise +" "+ addpoints +" "+ timeToHitExercise +" "+ scoreAnswerBase +" "+ failsExercise +" "+ timelevel5BonusBase +" "+ timeToFinishExerciseLevel5 + " "+ timeAnswerMin);

  if (!level5Bonus)
  {
   // A slow answer gets scoreAnswerMin times the multiplier even with fails, while a fast one only
   // scores with no fails and ignores addpoints.
   if (timeToHitExercise > timeAnswerMin) {
    if (addpoints)
     score = score + scoreAnswerMin * scalefactorBonus;
   } else if (failsExercise == 0) {
    // The cast truncates before the multiplier; with timeAnswerMin 4.5, an answer in 3 s gives
    // (int)2.4 = 2 and one in 1 s gives (int)7.2 = 7.
    int scoreAux =(int) (scoreAnswerBase * timeAnswerMin / timeToHitExercise) * scalefactorBonus;
    if (scoreAux < scoreAnswerMin) {
     scoreAux = scoreAnswerMin;
    }
    score = score + scoreAux;

    if (SystemConfig.getInstance ().ModeDebug)
     Debug.Log ("score " + scoreAux + " " + scoreAnswerBase + " " + timeAnswerMin + " " + timeToHitExercise + " " + scalefactorBonus + " " + score); 
   }
  }
   else
  {
   
   // Uses the time recorded by SetFinishExerciseLevel5: a fast answer with no fails raises the
   // multiplier up to maxlevel5Bonus, any fail resets it to 1, and a slow answer with no fails
   // keeps it.
   if(timeToFinishExerciseLevel5 < timeAnswerMin && failsExercise == 0)
   {
    if(scalefactorBonus < maxlevel5Bonus)
     scalefactorBonus++;
   }
   else if(failsExercise != 0)
   {
    scalefactorBonus = 1;
   }   

   if(addpoints)
    score = score + scoreAnswerMin * scalefactorBonus;

  }

  rightsExercise = 0;
  failsExercise = 0;

  // Returns false once exerciseNow has reached exercise in normal mode; survival always advances.
  if (exerciseNow < exercise || level5Bonus)
  {
   exerciseNow++;
   return true;
  }
  return false;
 }

 public void SetFinishExerciseLevel5()
 {
  // NextExercise reads this in survival, so it is set when the exercise is answered and before
  // NextExercise is called.
  timeToFinishExerciseLevel5 = Time.time - timerlevel5BonusResetOffsetExercise;
 }

 public void FinishGameHearts() {
  // Ends the level through the autoFinish path in UpdateSinPause, and selects the second ending
  // text.
  die = true;
  finished = true;
  waitToFinish = false;
 }

 IEnumerator WaitForFinishAll( float sec ) {
  yield return new WaitForSeconds(sec);
  FinishGame ();
 }

 public void FinishGame()
 {   

  //INTERSTITIal
  if (SystemConfig.getInstance ().ShowAds ()) {
   GoogleMobileAdsCustom.getInstance().ShowInterstitial ();
  }

  // In an accepted battle no end screen is prepared here; ExitGame below posts the result.
  if (PlayerController.getInstance ().dataSystem._login && PlayerController.getInstance ().dataSystem._access_token != null && PlayerController.getInstance ().dataSystem._enanoActual.CurrentBattle.statusBattle == ObjectBattle.StatusBattle.BattleAccepted) {
  } else {
   menuEndController.star = stars;

   menuEndController._levelUp = levelUp;
   menuEndController.score = score;
   menuEndController._level = level; 

   if (SystemConfig.getInstance().ModeDebug)
    Debug.Log ("por  " + level + " " + levelUp + " " + exercise + " " + exerciseNow + " " + rightsExercise + " " + totalRights + " " + totalFails + " " + stars + " " + score);

   // One star or fewer leads to the solutions screen for this level, and more leads to the end
   // screen.
   if (stars <= 1) {
    menuGames.gePanelSolutions.GetComponent<MenuGamesPanelSolutions> ()._levelSolution = level;
    menuGames.ChangeScreen (StatusMenuGames.Solutions);
   } else {
    menuGames.ChangeScreen (StatusMenuGames.EndGame);
   }

   if (PlayerController.getInstance ().dataSystem._login) {
    PlayerController.getInstance().dataSystem._enanoActual._metrics.Add(partida);

    // Shown only when a level 4 run gets 3 stars in a game whose maximum level is 5.
    if(level == 4 && stars == 3 && GamesManager.getInstance().myGameSelect.ConfigMaxgamelevel == 5){
     MenuAlertsUI.getInstance().ShowAlert(LTController.getInstance().getText("alertLevel4"), null, -1, false, string.Empty);
    }
   }
  }
  GameController.getInstance().SetExitGame();
  ExitGame();
 }

 virtual public void FailExercise(GameObject word = null)
  {     
   // In normal mode, fails after the last exercise are not counted.
   if(!level5Bonus)
   {
    if (exerciseNow < exercise)
     failsExercise++;
   }
   else
   {
    failsExercise++;
   }


   if (SystemConfig.getInstance ().ModeDebug)
   {
    Debug.Log("FailExercise "+exerciseNow + " "+ exercise + " "+ failsExercise + " "+ timeLeft);
   }

   if (level5Bonus)
   {
    if(!timelevel5BonusMyTimeSurvival)
    {
     // E.g. with 30 s left, a 0.5 percent leaves 15 s, while a fixed 5 s leaves 25 s.
     timeLeft *= timelevel5BonusRestSurvivalPercentTimePercent;
     timeGame *= timelevel5BonusRestSurvivalPercentTimePercent;
    }
    else
    {
     timeLeft -= timelevel5BonusRestSurvivalTime;
     timeGame -= timelevel5BonusRestSurvivalTime;
    }

    timeExercise = timeGame;
    TimerResetOffset = Time.time;
    menuGames.menuGamesPanelGame.SetTime((int)timeLeft);

    if(nextExerciseBLevel5)
     NextExerciseBonus5Level(false, false);

    // timeGame was last rebased earlier, so it can exceed the reduced timeLeft; e.g. timeGame 40
    // and timeLeft 30 become 20 and 15, and timeExercise is lowered from 20 to 15 so the clock
    // does not jump up.
    if(timeLeft < timeExercise)
     {
      timeExercise = timeLeft;
     }
   }
  }

 public void PauseGameTime(bool pauseGamelevel5Aux = false)
 {
  // The elapsed seconds are stored so ContinueGameTime can move the origins back by them; survival
  // stores the exercise timer and the game clock separately.
  if (!level5Bonus) {
   secondsTimeBeforeBonus = Time.time - TimerResetOffset;
   startGame = false;
  } else {
   // In survival the game clock only stops when the caller passes true; otherwise it keeps running
   // through the pause.
   pauseGameTimeLevel5 = pauseGamelevel5Aux;
   startGame5LevelContinue = false;
   secondsTimeBeforeBonus5Level = Time.time - timerlevel5BonusResetOffsetExercise;

   secondsTime5Level = Time.time - TimerResetOffset;
  }
 }

 public void ContinueGameTime()
 {
  if (!level5Bonus) {
   // The answer timer restarts at now, so neither the pause nor the time before it counts toward
   // timeToHitExercise.
   timeOffSetExercise = Time.time;
   TimerResetOffset = Time.time - secondsTimeBeforeBonus;
   startGame = true;
  } else {

   // The game clock is only rebased if it was stopped, since otherwise it never stopped running.
   if(pauseGameTimeLevel5)
    TimerResetOffset = Time.time - secondsTime5Level;

   pauseGameTimeLevel5 = false;
   timerlevel5BonusResetOffsetExercise = Time.time - secondsTimeBeforeBonus5Level;
   startGame5LevelContinue = true;
  }
 }

 virtual public void RightPosition(GameObject word = null)
  {
   if (level5Bonus) {
    // A right answer in survival starts a shorter exercise and adds time, then refreshes the HUD
    // clock.
    NextExerciseBonus5Level(false, true);
    menuGames.menuGamesPanelGame.SetTime((int)timeLeft);
   }
   rightsExercise++;
  }
 /// <summary>
 /// Empty hooks for subclasses.
 /// </summary>
 virtual public void CatchWord(GameObject word)
  {
  }
 virtual public string getPlayDescription()
  {
   return "";
  }

 public void Vibrate()
 { 

  // Eight 0.1 s tweens at 0.1 s offsets swing the camera's z rotation up, back, down and back,
  // twice, in about 0.8 s; the targets are computed when the method is called.
  float positionRotate = Camera.main.transform.localRotation.z;

  LeanTween.rotateZ(Camera.main.gameObject, Camera.main.transform.localRotation.z + 1.5f, 0.1f);
  LeanTween.rotateZ(Camera.main.gameObject, positionRotate, 0.1f).setDelay(0.1f);
  LeanTween.rotateZ(Camera.main.gameObject, Camera.main.transform.localRotation.z - 1.5f, 0.1f).setDelay(0.2f);
  LeanTween.rotateZ(Camera.main.gameObject, positionRotate, 0.1f).setDelay(0.3f);
  LeanTween.rotateZ(Camera.main.gameObject, Camera.main.transform.localRotation.z + 1.5f, 0.1f).setDelay(0.4f);
  LeanTween.rotateZ(Camera.main.gameObject, positionRotate, 0.1f).setDelay(0.5f);
  LeanTween.rotateZ(Camera.main.gameObject, Camera.main.transform.localRotation.z - 1.5f, 0.1f).setDelay(0.6f);
  LeanTween.rotateZ(Camera.main.gameObject, positionRotate, 0.1f).setDelay(0.7f);
 }

 public void StartOrthographicCamera(float sizeCamera, bool defaultScalePuntuacion = true,Vector3 scalePuntuacion = new Vector3())
 {
  Camera.main.orthographic = true;
  Camera.main.orthographicSize = sizeCamera;
  // Saves the camera position for StopOrthographicCamera, which should follow one of these calls.
  oldPositionCamera = Camera.main.transform.position;
 }

 public void StartOrthographicCamera(GameObject geBackGroundSprite, bool defaultScalePuntuacion = true,Vector3 scalePuntuacion = new Vector3())
 {   
  Camera.main.orthographic = true;

  // Half the sprite width times height/width is half the view height, so the view width roughly
  // matches the sprite before the constant is subtracted.
  Camera.main.orthographicSize = geBackGroundSprite.GetComponent<SpriteRenderer>().bounds.size.x*Screen.height/Screen.width*0.5f - 0.175964f;
  oldPositionCamera = Camera.main.transform.position;

  Camera.main.transform.position = new Vector3 (Camera.main.transform.position.x + 0.0776313f, Camera.main.transform.position.y, Camera.main.transform.position.z);
 }

 public void StopOrthographicCamera()
 {
  Camera.main.transform.position = oldPositionCamera;
  Camera.main.orthographic = false;
 }

 public void Request(object myobject, int operation, int HTTP_StatusCode)
 {
  switch(operation)
  {
   // Only the battle result operation is handled; the loading alert is hidden in every case.
   case (int)LabelOperations.LabelOperation.OperationPutBattleResult:
   MenuAlertsUI.getInstance ().HideAlertLoading ();
    if (HTTP_StatusCode == 200) {
     // Each alert shown passes alertOperation_ExitGame, so closing it leads to RequestAlert and
     // back to the main scene.
     if(!forceExit)
     {
      ObjectBattle objBattleAux = (ObjectBattle)myobject;
      if (objBattleAux.statusBattle == ObjectBattle.StatusBattle.BattleFinalized)
      {
       MenuAlertsUI.getInstance ().ShowAlertResultBattle (objBattleAux, this, alertOperation_ExitGame);
      }
      else
      {
       MenuAlertsUI.getInstance ().ShowAlert (LTController.getInstance ().getText ("labelPendResultBattle"), this, alertOperation_ExitGame, false, string.Empty);
      }
     }
    } else {
     if(!forceExit)
      MenuAlertsUI.getInstance ().ShowAlert (LTController.getInstance ().getText ("labelErrorInternetResultBattle"), this, alertOperation_ExitGame, false, string.Empty);
    }
    break;
  }
 }

 //REQUEST ALERTS
 public void RequestAlert(object myobject, int operationAlert, int button)
 {
  // Clears the selected game and the current battle, then loads the main scene; Unity defers
  // Destroy to the end of the frame, so the lines after it still run.
  if (operationAlert == alertOperation_ExitGame)
  {
   Destroy(this.gameObject);
   GamesManager.getInstance().myGameSelect = new ObjectJuego();
   PlayerController.getInstance().dataSystem._enanoActual.CurrentBattle = new ObjectBattle();
   SceneLoadController.getInstance ().StartLoading ("SceneMain", true);
  }
 }

 public float getActualDifficulty()
 {
  // The field itself is clamped, then mapped linearly; e.g. min 0.2, max 1 and difficulty 0.25
  // give 0.4, while the inversed method gives 0.8.
  difficulty = Mathf.Clamp01 (difficulty);
  return Mathf.Lerp (minDifficulty, maxDifficulty, difficulty);
 }

 public float getActualDifficultyInversed()
 {
  difficulty = Mathf.Clamp01 (difficulty);
  return Mathf.Lerp (maxDifficulty, minDifficulty, difficulty);
 }
}
