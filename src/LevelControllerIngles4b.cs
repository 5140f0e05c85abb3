/*
 * Runs one level type in which answer words drop from the top of the screen and the player steers
 * a ship to catch the right one. Start builds the scene: it picks the play list for the level,
 * places camera-relative props, sets up the water, audio, ship and lives, and schedules
 * WaitForStartGame, which spawns the first answers. OnClickButton is the entry point for every
 * catch; it routes to RightPosition, FailExercise or BonusStar and, through
 * WaitForStartContinueExercise and WaitForNextMoving, on to NextMoving for the next play. A
 * separate timed cycle of coroutines and flags drives storms and clouds, which Update and
 * FixedUpdate read each frame to tint the sky and push the falling answers.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class LevelControllerIngles4b : LevelController {
	[Header("PROGRESSBAR")]
	public GameObject progressBarTimerGame;
	/// <summary>
	/// Progress bar made in Start; NextMoving and NextExerciseBonus5Level reset its time through
	/// it.
	/// </summary>
	GameObject geInstantiateProgressBarTimerGame;
	[Header("AUDIOS")]
	public AudioManager audioManager;
	public AudioClip hitSound;
	public AudioClip failSound;
	public AudioClip cogerEstrellaSound;
	public AudioClip golpeNaveSound;		
	public AudioClip lluviaVientoSound;
	public AudioClip truenoSound;
	public AudioClip alasSound;
	public AudioClip reboteSound;
	public AudioClip barcoSound;
	public AudioClip aceleraSound;
	public AudioClip frenaSound;
	public AudioClip salpicaSound;
	public AudioClip sonidoMagicoSound;
	public AudioClip gameMusic;
	[Header("EFFECTS GAME")]
	public GameObject GEEffectRightAnswer;
	public GameObject GEEffectFailAnswer;	
	public GameObject GEEffectFailExplocionAnswer;
	public GameObject GEEffectSnow;
	public GameObject GEEffectSnowMini;
	[Header("LIVES")]
	public GameObject GEHeartController;
	GameObject geInstantiateHeartController;
	[Header("SPECIFIC GAME")]
	public GameObject geAnswerLevel;
	public Sprite spriteBackGround;
	/// <summary>
	/// Answer objects for the current play, rebuilt by SetAnswers; entries become null once Unity
	/// destroys them, so every loop over it checks for null.
	/// </summary>
	GameObject[] geAnswers;
	public GameObject GEStarBonus;
    GameObject textoBonus;
    TextMesh bonustext;
	/// <summary>
	/// Overwritten in WaitForStartGame with the world x of the left and right screen edges at the
	/// top, so inspector values only last until the game starts.
	/// </summary>
	public float instantiateDropsStart;
	public float instantiateDropsFinish;	
	/// <summary>
	/// When set, black clouds start at once in Start and the sky tint in Update keeps cycling
	/// between dark and light.
	/// </summary>
	public bool storm = false;	
	/// <summary>
	/// Direction of the sky tint cycle in Update: false darkens, true lightens.
	/// </summary>
	bool upColorCloud = false;
	GameObject GEcielo_Ingles4b;
	public GameObject GEEffectStar;

	/// <summary>
	/// World points bounding where GetPosition drops answers while a storm blows, computed in
	/// WaitForStartGame.
	/// </summary>
	Vector3 instantiateDropsStartStorm;
	Vector3 instantiateDropsFinishStorm;		
	bool startStorm = false;
	bool stopStorm  = false;
	/// <summary>
	/// Each storm phase keeps its full wait and the Time.time it began, so Update can act once half
	/// of that wait has passed; waitStorm and waitSopStorm make that halfway step run only once per
	/// phase.
	/// </summary>
	float timeToStartStorm;
	float timerResetOffsetStorm;
	float timeToStopStorm;
	float timerResetOffsetStopStorm;
	bool waitSopStorm;
	bool waitStorm;	
	/// <summary>
	/// Shared by CloudsBlack and CloudsWhite: each coroutine reschedules itself only while this
	/// flag suits it, so flipping it ends one cloud chain and lets the other run.
	/// </summary>
	bool showBlackClouds = false;
	[Header("CLOUDS")]
	public GameObject GECloud;
	public Sprite spriteCloud1,spriteCloud2,spriteCloud3,spriteCloud4;
	/// <summary>
	/// Z distance from the camera to the background, used as the depth in every
	/// ViewportToWorldPoint call so placed objects sit on the background plane.
	/// </summary>
	float distance;
	/// <summary>
	/// Plays still left in this session; NextMoving removes each finished play, and move indexes
	/// the current one.
	/// </summary>
	List<JugadaRespuestasGeneral> actualJugadaRespuestas = new List<JugadaRespuestasGeneral>();
	[Header("PARAMETERS SHIP")]
	public float maxSpeedShip = 8.0f;
	public float minSpeedShip = 0.5f;
	public float standarSpeedShip = 5.0f;
	public float accelerationShip = 5.0f;
	public float decelerationShip = 5.0f;
	public float minTimeInstantiate = 0.15f;
	public float maxTimeInstantiate = 2.15f;
	public bool rain = true;
    bool enabledBonus = false;
    /// <summary>
    /// Scale captured when the ship is created; the catch pulse tweens return to it instead of to
    /// the current, possibly mid-tween, scale.
    /// </summary>
    Vector3 shipOriginalScale;
	[Header("STORM")]
	public float maxForceRight = 0.5f;
	public float maxSpeedWindUp = 0.5f;
	public float minTimeStartStorm = 10.0f;
	public float maxTimeStartStorm = 30.0f;
	public float minTimeStopStorm = 5.0f;
	public float maxTimeStopStorm = 10.0f;
	public float maxTimeInstantiateClouds = 5.0f;
	/// <summary>
	/// Starts far above 1, so on the first storm frame in Update it is clamped straight to 1 before
	/// the dark and light cycle begins.
	/// </summary>
	float actualColorCloud = 255;
	/// <summary>
	/// Seconds the bonus text takes to slide away; WaitUntilBonusTextHidden waits the same time
	/// before clearing it.
	/// </summary>
	float timeHideBonus = 0.5f;
	[Header("CAMERA")]
	public float minSizeCameraOrthographic = 2.98f;
	public float maxSizeCameraOrthographic = 5.71f;
	[Header("WATER")]
	public Material materialWater;
	public Material materialWaterBackGround;
	public Material materialWaterMiddleFill;
	public Material materialWaterMiddle;
	public float waterLevelPosition;
	public float speedWater;
	public float speedWaterBackGround;
	GameObject gewater;
	[Header("SCENE BOTTOM POSITION")]
	public float minPositionBottomOrthographic = 0.18f;
	public float maxPositionBottomOrthographic = 0.12f;
	public GameObject geShip;
	GameObject geInstantiateShip;
	GameObject geBackGroundMenuPause;

	AudiosInglesResourcesController englishController;
	[Header("FAILS ANSWERS")]
	public int minFailsAnswers = 0;
	public int maxFailsAnswers = 20;
	/// <summary>
	/// Count of extra wrong-answer copies added to each play, set in Start from difficulty.
	/// </summary>
	int totalFailsAnswersToInstantiated = 0;

	/// <summary>
	/// Builds the level after base.Start has set level, difficulty and the bonus flag; the final
	/// step hands over to WaitForStartGame, so no answers exist until half a second later.
	/// </summary>
	public override void Start () {
		base.Start ();
		// Levels 1 to 4 each load their own play set, and level 5 merges all five sets; any other
		// level value leaves the list empty.
		if (level == 1)
		{			
			actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[]{1},loadCustomQuestion,false);
		}
		if (level == 2)
		{			
			actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[]{2},loadCustomQuestion,false);
		}
		if (level == 3)
		{			
			actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[]{3},loadCustomQuestion,false);
		}
		if (level == 4)
		{			
			actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[]{4},loadCustomQuestion,false);
		}
		if (level == 5)
		{			
			actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[]{1,2,3,4,5},loadCustomQuestion,false);
		}
		// Camera size grows with difficulty: at difficulty 0.5 it is Lerp(2.98, 5.71, 0.5) = 4.345
		// with the default values, so harder levels show more of the scene.
		StartOrthographicCamera(Mathf.Lerp(minSizeCameraOrthographic,maxSizeCameraOrthographic,getActualDifficulty()));
		geInstantiateProgressBarTimerGame = Instantiator.getInstance ().InstantiateObject(progressBarTimerGame);
		geInstantiateProgressBarTimerGame.GetComponent<ProgressBarTimerGameController> ().Level = gameObject;
		// The bonus variant gets no hearts, so geInstantiateHeartController stays null there and
		// later code tests it before use.
		if (!level5Bonus) {
			geInstantiateHeartController = Instantiate (GEHeartController) as GameObject;
			geInstantiateHeartController.transform.parent = gameObject.transform;
			geInstantiateHeartController.GetComponent<HeartsController> ().levelcontroller = this;
		}
		GameObject background;
		background = GameObject.Find ("fondo_level");
		distance = (background.transform.position - Camera.main.transform.position).z;
		GameObject problemebar = GameObject.Find ("GEGroupBottom");
		// Bottom group height moves from viewport 0.18 toward 0.12 as difficulty rises, matching
		// the wider camera set just above.
		problemebar.transform.localPosition = Camera.main.ViewportToWorldPoint(new Vector3(0.5f,Mathf.Lerp(minPositionBottomOrthographic,maxPositionBottomOrthographic,getActualDifficulty()),distance));
		geBackGroundMenuPause = GameObject.Find ("GEBackGroundMenuPause");
		if(geBackGroundMenuPause != null){
			geBackGroundMenuPause.SetActive(false);
		}
		GEcielo_Ingles4b = GameObject.Find ("GESkies");
		if (GEcielo_Ingles4b.transform.childCount > 0) {
			foreach (Transform child in GEcielo_Ingles4b.transform) {		
				child.gameObject.GetComponent<SpriteRenderer>().sprite = spriteBackGround;
			}
		}
        textoBonus = GameObject.Find("TextoBonus");
        textoBonus.transform.position = Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, distance));
        if (textoBonus.transform.childCount > 0)
        {
            foreach (Transform subchild in textoBonus.transform)
            {
                if (subchild.gameObject.name.Equals("questiontext"))
                {
                    bonustext = subchild.gameObject.GetComponent<TextMesh>();
                }
            }
        }
        // The bonus text starts fully transparent and is faded in only by ShowBonusPanel.
        LeanTween.alpha(textoBonus, 0.0f, 0.1f);
        GameObject geBorderLeftClouds = GameObject.Find ("GEBorderLeftClouds");
		geBorderLeftClouds.transform.position = Camera.main.ViewportToWorldPoint(new Vector3(-0.45f,1,distance));		
		gewater = GameObject.Find ("GEGroupWaters");
		if (gewater.transform.childCount > 0) {
			foreach (Transform child in gewater.transform) {		
				child.gameObject.GetComponent<MeshRenderer>().material = materialWater;
				child.gameObject.GetComponent<ScrollControllerIngles4b>().speed = speedWater;
				child.gameObject.GetComponent<ScrollControllerIngles4b>().scroll = true;
			}
		}	
		GameObject gewatermiddle = GameObject.Find ("GEGroupWatersMiddle");
		if (gewatermiddle.transform.childCount > 0) {
			foreach (Transform child in gewatermiddle.transform) {		
				// Without an assigned middle water material the renderers are given no material at
				// all.
				if(materialWaterMiddle){
					child.gameObject.GetComponent<MeshRenderer>().material = materialWaterMiddle;
				}else{
					child.gameObject.GetComponent<MeshRenderer>().material = null;
				}
				child.gameObject.GetComponent<ScrollControllerIngles4b>().scroll = true;
			}
		}	
		GameObject gewaterbackground = GameObject.Find ("GEGroupWatersBackGround");
		if (gewaterbackground.transform.childCount > 0) {
			foreach (Transform child in gewaterbackground.transform) {		
				child.gameObject.GetComponent<MeshRenderer>().material = materialWaterBackGround;
				child.gameObject.GetComponent<ScrollControllerIngles4b>().speed = speedWaterBackGround;
				child.gameObject.GetComponent<ScrollControllerIngles4b>().scroll = true;
			}
		}	
		GameObject gewaterrelleno = GameObject.Find ("GEWaterMiddleRelleno");
		gewaterrelleno.GetComponent<MeshRenderer>().material = materialWaterMiddleFill;
		audioManager = GameObject.Find ("_AudioManager").GetComponent<AudioManager> ();
		// Effects play at 0.3 volume; the two looped sounds below are added as toggles with their
		// own low volumes and switched on and off by name.
		audioManager.FXSource.volume = 0.3f;
		audioManager.AddFX("Fail", failSound);
		audioManager.AddFX("Hit", hitSound);
		audioManager.AddFX("CogerEstrella", cogerEstrellaSound);
		audioManager.AddFX("GolpeNave", golpeNaveSound);		
		audioManager.AddToggle("LluviaViento", lluviaVientoSound,0.24f);
		audioManager.AddFX("Trueno",truenoSound);
		audioManager.AddFX("Alas",alasSound);
		audioManager.AddFX("Rebote",reboteSound);
		audioManager.AddFX("Acelera",aceleraSound);
		audioManager.AddFX("Frena",frenaSound);
		audioManager.AddFX("Salpica",salpicaSound);
		audioManager.AddFX("Magico",sonidoMagicoSound);
		audioManager.AddToggle("Barco", barcoSound,0.034f);
		audioManager.AddMusica (gameMusic);
		audioManager.PlayMusica ();		
		// The ship engine loop starts at once and runs for the whole level.
		audioManager.SetToggle("Barco", true);		
		GameObject geBorderLeft = GameObject.Find ("GEBorderLeft");
		// Side borders sit just outside the screen at viewport x -0.02 and 1.02, so their world x
		// tracks the camera size picked above.
		geBorderLeft.transform.position = Camera.main.ViewportToWorldPoint(new Vector3(-0.02f,0.5f,distance));
		GameObject geBorderRight = GameObject.Find ("GEBorderRight");
		geBorderRight.transform.position = Camera.main.ViewportToWorldPoint(new Vector3(1.02f,0.5f,distance));
		// Level 4 gets a snow effect above the top edge instead of storms and white clouds; the
		// storm flag below can still start black clouds there.
		if(level == 4){						
			Instantiator.getInstance().InstantiateObjectAtPosition(GEEffectSnow,Camera.main.ViewportToWorldPoint(new Vector3(0.5f,1.1f,distance)));
		}else{
			// The first storm comes 10 to 30 seconds in with the default range; white clouds start
			// after 1 to maxTimeInstantiateClouds seconds.
			if(storm || rain){
				StartCoroutine(WaitForStartStorm(Random.Range(minTimeStartStorm,maxTimeStartStorm)));
			}			
			float rand = Random.Range(1f,maxTimeInstantiateClouds);
			StartCoroutine(CloudsWhite(rand));	
		}

		if(storm){	
			showBlackClouds = true;
			StartCoroutine(CloudsBlack(0.0f));
		}
		// Picks a random first play; it must be set before WaitForStartGame reads
		// actualJugadaRespuestas[move].
		move = Random.Range (0,actualJugadaRespuestas.Count);	
		englishController = Camera.main.gameObject.GetComponent<AudiosInglesResourcesController>();
		geInstantiateShip = Instantiator.getInstance().InstantiateObject(geShip);
		geInstantiateShip.GetComponent<ClickShipMoveControllerIngles4b>().lvl = this;
		GameObject gewaterbubble = GameObject.Find ("GEInstantiateBubblesWater");
		// Water level is read from the bubble spawn marker, overwriting any inspector value.
		waterLevelPosition = gewaterbubble.transform.position.y;
		GameObject geinstantiateship = GameObject.Find("GEInstantiateShip");
		geInstantiateShip.transform.position = geinstantiateship.transform.position;
		geInstantiateShip.GetComponent<ClickShipMoveControllerIngles4b>().maxSpeed = standarSpeedShip;
		geInstantiateShip.GetComponent<ClickShipMoveControllerIngles4b>().factorAcceleration = accelerationShip;
		geInstantiateShip.GetComponent<ClickShipMoveControllerIngles4b>().factorDeceleration = decelerationShip;
		shipOriginalScale = geInstantiateShip.transform.localScale;
		// Truncated to an int: at difficulty 0.33 the lerp gives 6.6, so 6 extra wrong answers
		// fall with each play.
		totalFailsAnswersToInstantiated = (int)Mathf.Lerp((float)minFailsAnswers,(float)maxFailsAnswers,getActualDifficulty());		
		StartCoroutine(WaitForStartGame(0.5f));
	}

	/// <summary>
	/// Runs after the Start delay, so the camera size set in Start is in effect before the drop
	/// bounds are measured.
	/// </summary>
	IEnumerator WaitForStartGame(float sec){		
		yield return new WaitForSeconds(sec);
		startGame = true;		
		instantiateDropsStart = Camera.main.ViewportToWorldPoint(new Vector3(0,1,distance)).x;
		instantiateDropsFinish = Camera.main.ViewportToWorldPoint(new Vector3(1,1,distance)).x;
		// Storm drop bounds shift right by a tenth of the wind force: with maxForceRight 0.5 they
		// span viewport x 0.30 to 0.95, leaving room for the wind to push answers left across the
		// screen.
		instantiateDropsStartStorm = Camera.main.ViewportToWorldPoint(new Vector3(0.25f + (maxForceRight * 0.1f),1,distance));
		instantiateDropsFinishStorm = Camera.main.ViewportToWorldPoint(new Vector3(0.9f + (maxForceRight * 0.1f),1,distance));				
		SetAnswers(actualJugadaRespuestas[move]);	
		SetQuestion(actualJugadaRespuestas[move].pregunta);
		// The bonus variant also resumes the game clock here.
		if (level5Bonus) {
			startGame = true;
			ContinueGameTime (); 
		}
	}
		
	/// <summary>
	/// Does nothing once waitToFinish is set, which also stops base.Update.
	/// </summary>
	public override void Update () {			
		if(!waitToFinish){
			base.Update();
			// Halfway through the wait for a storm, white clouds give way to black ones and the
			// rain sound starts; with a 20 second wait this happens at 10 seconds and the thunder
			// in StartStorm at 20; a pending StopAudioStorm is cancelled so it cannot silence the
			// new storm.
			if(waitStorm && Time.time - timerResetOffsetStorm > timeToStartStorm * 0.5f){
				waitStorm = false;
				StopCoroutine("CloudsWhite");				
				showBlackClouds = true;
				CancelInvoke("StopAudioStorm");
				audioManager.SetToggle("LluviaViento", true);
				StartCoroutine(CloudsBlack(0.0f));
			}else if(waitSopStorm && Time.time - timerResetOffsetStopStorm > timeToStopStorm * 0.5f){
				waitSopStorm = false;
				StopCoroutine("CloudsBlack");				
				showBlackClouds = false;
				StartCoroutine(CloudsWhite(2.5f));
			}
			if(startGame){
				// The tint moves 0.001 per frame, so one sweep from 1 down to 0.3 takes about 700
				// frames and its speed follows the frame rate.
				if(storm){
					if(!upColorCloud){						
						actualColorCloud -= 0.001f;
					}else{
						actualColorCloud += 0.001f;
					}
					if(actualColorCloud < 0.3f){
						upColorCloud = true;			
					}
					if(actualColorCloud > 1f){					
						upColorCloud = false;	
						actualColorCloud = 1;
					}
					if (GEcielo_Ingles4b.transform.childCount > 0) {
						foreach (Transform child in GEcielo_Ingles4b.transform) {		
							child.gameObject.GetComponent<SpriteRenderer>().color = new Color(actualColorCloud,actualColorCloud,actualColorCloud,255);
						}
					}	
				}
			}
		}
	}

	/// <summary>
	/// Applies wind to the falling answers during a storm and a swaying tween once it has passed.
	/// </summary>
	void FixedUpdate () {	
		// An answer parented to GEShipHead is riding the ship and is skipped; other parented
		// answers are moved through their parent's Rigidbody2D.
		if(startStorm){
			if(geAnswers != null){
				for(int i = 0; i < geAnswers.Length;i++){
					if(geAnswers[i] != null && geAnswers[i].transform.parent  != null){
						// Any sway tween is cancelled each step so it does not fight the wind
						// forces.
						if(!geAnswers[i].transform.parent.name.Equals("GEShipHead")){
							LeanTween.cancel(geAnswers[i].transform.parent.gameObject);						
							geAnswers[i].transform.parent.GetComponent<Rigidbody2D>().AddForce(-Vector2.right * maxForceRight * 2f);
							geAnswers[i].transform.parent.GetComponent<Rigidbody2D>().AddForce(-Vector2.up * maxSpeedWindUp);
							// Reduces a tilted parent's z angle by 5 degrees per second while the
							// angle reads above zero.
							if(geAnswers[i].transform.parent.transform.localEulerAngles.z > 0){
								geAnswers[i].transform.parent.transform.localEulerAngles = new Vector3(0,0,geAnswers[i].transform.parent.transform.localEulerAngles.z + (-5.0f * Time.deltaTime));								
							}																					
						}
					}else if(geAnswers[i] != null &&  geAnswers[i].transform.parent == null){
						geAnswers[i].GetComponent<Rigidbody2D>().AddForce(-Vector2.right * maxForceRight * 2f);
						geAnswers[i].GetComponent<Rigidbody2D>().AddForce(-Vector2.up * maxSpeedWindUp);
						if(geAnswers[i].transform.localEulerAngles.z > 0){
							geAnswers[i].transform.localEulerAngles = new Vector3(0,0,geAnswers[i].transform.localEulerAngles.z + (-5.0f * Time.deltaTime));
						}
					}
				}
			}
		}else if(stopStorm && geAnswers != null){
			// The isTweening check below starts one sway per answer, not a new one every physics
			// step; stopStorm stays true until the next StartStorm.
			for(int i = 0; i < geAnswers.Length;i++){
				if(geAnswers[i] != null && geAnswers[i].transform.parent != null){
					if(!geAnswers[i].transform.parent.name.Equals("GEShipHead")){			
						if(!LeanTween.isTweening(geAnswers[i].transform.parent.gameObject)){
							if(Random.Range(0,2) == 0){
								// Text longer than five characters sways ±10 degrees and shorter
								// text ±25; the first tween tilts one way for 1.5 seconds, then a
								// 3 second ping-pong swings to the other side.
								if(geAnswers[i].GetComponent<AnswerControllerIngles4b>().textAnswer.Length > 5){
									LeanTween.rotate(geAnswers[i].transform.parent.gameObject,new Vector3(0,0,-10),1.5f);
									LeanTween.rotate(geAnswers[i].transform.parent.gameObject,new Vector3(0,0,+10),3.0f).setDelay(1.5f).setLoopPingPong();
								}else{
									LeanTween.rotate(geAnswers[i].transform.parent.gameObject,new Vector3(0,0,-25),1.5f);
									LeanTween.rotate(geAnswers[i].transform.parent.gameObject,new Vector3(0,0,+25),3.0f).setDelay(1.5f).setLoopPingPong();
								}
							}else{
								if(geAnswers[i].GetComponent<AnswerControllerIngles4b>().textAnswer.Length > 5){
									LeanTween.rotate(geAnswers[i].transform.parent.gameObject,new Vector3(0,0,+10),1.5f);
									LeanTween.rotate(geAnswers[i].transform.parent.gameObject,new Vector3(0,0,-10),3.0f).setDelay(1.5f).setLoopPingPong();
								}else{
									LeanTween.rotate(geAnswers[i].transform.parent.gameObject,new Vector3(0,0,+25),1.5f);
									LeanTween.rotate(geAnswers[i].transform.parent.gameObject,new Vector3(0,0,-25),3.0f).setDelay(1.5f).setLoopPingPong();
								}
							}
						}
					}
				}else if(geAnswers[i] != null && geAnswers[i].transform.parent == null){
					// An answer without a parent gets no sway and is turned back to upright.
					if(geAnswers[i].transform.localEulerAngles.z < 0){						
						geAnswers[i].transform.localEulerAngles = new Vector3(0,0,geAnswers[i].transform.localEulerAngles.z + (5.0f * Time.deltaTime));
					}else{
						geAnswers[i].transform.localEulerAngles = new Vector3(0,0,0);
					}
				}
			}
		}
	}
		
	/// <summary>
	/// Starting the storm also clears stopStorm, so FixedUpdate switches from sway to wind.
	/// </summary>
	void StartStorm(){					
		startStorm = true;
		stopStorm = false;	
		audioManager.PlayFX("Trueno");
	}	
	
	/// <summary>
	/// Marks the wait for Update's halfway step and starts the sky fade to alpha 0.4 over 5.5
	/// seconds, delayed by sec minus 15: for a 20 second wait it runs from 5 to 10.5 seconds.
	/// </summary>
	IEnumerator WaitForStartStorm(float sec){
		waitStorm = true;
		timeToStartStorm = sec;
		timerResetOffsetStorm =  Time.time;
		if (GEcielo_Ingles4b.transform.childCount > 0) {
			foreach (Transform subchild in GEcielo_Ingles4b.transform) {	   
				LeanTween.alpha(subchild.gameObject,0.4f,5.5f).setDelay(sec - 15.0f);
			}		
		}
		yield return new WaitForSeconds(sec);
		StartStorm();
		// Only levels 1 to 3 end storms and loop back to a new one; elsewhere the first storm
		// lasts for the rest of the level.
		if(level == 1 || level == 2 || level == 3){
			StartCoroutine(WaitForStopStorm(Random.Range(minTimeStopStorm, maxTimeStopStorm)));
		}
	}
	
	/// <summary>
	/// Ends the storm after sec seconds, then schedules the next one, so on levels 1 to 3 storm and
	/// calm repeat until the level ends.
	/// </summary>
	IEnumerator WaitForStopStorm(float sec){
		waitSopStorm = true;
		timeToStopStorm = sec;
		timerResetOffsetStopStorm =  Time.time;
		yield return new WaitForSeconds(sec);		
		showBlackClouds = false;
		StopStorm();
		StartCoroutine(WaitForStartStorm(Random.Range(minTimeStartStorm, maxTimeStartStorm)));
	}
	
	/// <summary>
	/// Fades the sky back to full alpha over 1.5 seconds and keeps the rain sound for 2 more
	/// seconds; StopAudioStorm is called by name so Update can cancel it.
	/// </summary>
	void StopStorm(){
		if (GEcielo_Ingles4b.transform.childCount > 0) {
			foreach (Transform child in GEcielo_Ingles4b.transform) {		
				LeanTween.alpha(child.gameObject,1f,1.5f);
			}
		}		
		stopStorm = true;
		startStorm = false;
		Invoke("StopAudioStorm",2.0f);		
	}	
	void StopAudioStorm(){
		audioManager.SetToggle("LluviaViento", false);
	}
			
	/// <summary>
	/// Spawns one gray cloud per call and keeps calling itself every 0.5 to 1.5 seconds while
	/// showBlackClouds holds.
	/// </summary>
	IEnumerator CloudsBlack(float sec){
		yield return new WaitForSeconds(sec);
		if(showBlackClouds){
			// Random.Range with ints excludes the upper bound, so r is 0 to 3 and each case picks
			// one sprite.
			int r = Random.Range(0,4);			
			GameObject geInstantiateCloud = null;
			geInstantiateCloud = Instantiator.getInstance().InstantiateObject(GECloud);
			switch(r){
				case 0:
					geInstantiateCloud.GetComponent<SpriteRenderer>().sprite = spriteCloud1;
				break;
				case 1:
					geInstantiateCloud.GetComponent<SpriteRenderer>().sprite = spriteCloud2;
				break;
				case 2:
					geInstantiateCloud.GetComponent<SpriteRenderer>().sprite = spriteCloud3;
				break;
				case 3:
					geInstantiateCloud.GetComponent<SpriteRenderer>().sprite = spriteCloud4;
				break;
				default:
					geInstantiateCloud.GetComponent<SpriteRenderer>().sprite = spriteCloud1;
				break;
			}
			geInstantiateCloud.GetComponent<SpriteRenderer>().color = Color.gray;
			float randy = 0f;
			// In a full storm clouds sit high, viewport y 0.8 to 1; otherwise 0.4 to 1.
			if(storm){
				randy = Random.Range(0.8f,1f);
			}else{
				randy = Random.Range(0.4f,1f);
			}			
			geInstantiateCloud.transform.position = Camera.main.ViewportToWorldPoint(new Vector3(1.1f,randy,distance));
			// The small snow effect is made at the origin, then parented and zeroed locally so it
			// sits at the cloud's centre and moves with it.
			GameObject geEffectMiniSnow = Instantiator.getInstance().InstantiateObjectAtPosition(GEEffectSnowMini,new Vector3(0.0f,0.0f,0.0f));
			geEffectMiniSnow.transform.parent = geInstantiateCloud.transform;
			geInstantiateCloud.transform.parent = gameObject.transform;
			geEffectMiniSnow.transform.localPosition = new Vector3(0.0f,0.0f,0.0f);
			// Clouds start just right of the screen at viewport x 1.1 and drift to -1.5 over 35 to
			// 50 seconds, so they fully leave the view.
			Vector3 finalpos = Camera.main.ViewportToWorldPoint(new Vector3(-1.5f,randy,distance));
			float randt = Random.Range(35f,50f);			
			LeanTween.move(geInstantiateCloud,finalpos,randt);
			// Half of the clouds pulse between full and 0.7 alpha.
			int valpha = Random.Range(0,2);
			if(valpha == 1){		
				LeanTween.alpha(geInstantiateCloud,0.7f,0.5f).setLoopPingPong();
			}
			float rand = 0.0f;
			rand = Random.Range(0.5f,1.5f);
			if(showBlackClouds){
				StartCoroutine(CloudsBlack(rand));
			}
		}
	}
	
	/// <summary>
	/// Spawns white clouds only while no storm is shown and enough game time remains; once either
	/// test fails the chain ends until Update starts it again after a storm.
	/// </summary>
	IEnumerator CloudsWhite(float sec){
		yield return new WaitForSeconds(sec);
		// With timeGame 120 the limit is (60 - 30) + 30 = 60, so white clouds spawn only while
		// more than 60 seconds remain.
		if(!showBlackClouds && timeLeft > ((timeGame /2) - (timeGame / 4)) + 30){
			int r = Random.Range(0,4);			
			GameObject geInstantiateCloud = Instantiator.getInstance().InstantiateObject(GECloud);
			switch(r){
				case 0:
					geInstantiateCloud.GetComponent<SpriteRenderer>().sprite = spriteCloud1;
				break;
				case 1:
					geInstantiateCloud.GetComponent<SpriteRenderer>().sprite = spriteCloud2;
				break;
				case 2:
					geInstantiateCloud.GetComponent<SpriteRenderer>().sprite = spriteCloud3;
				break;
				case 3:
					geInstantiateCloud.GetComponent<SpriteRenderer>().sprite = spriteCloud4;
				break;
				default:
					geInstantiateCloud.GetComponent<SpriteRenderer>().sprite = spriteCloud1;
				break;
			}

			float randy = Random.Range(0.4f,1f);
			geInstantiateCloud.transform.position = Camera.main.ViewportToWorldPoint(new Vector3(1.1f,randy,distance));
			geInstantiateCloud.transform.parent = gameObject.transform;
			Vector3 finalpos = Camera.main.ViewportToWorldPoint(new Vector3(-1.5f,randy,distance));
			float randt = Random.Range(35f,50f);			
			LeanTween.move(geInstantiateCloud,finalpos,randt);
			float rand = 0.0f;
			// Next white cloud comes 1 to maxTimeInstantiateClouds seconds later.
			rand = Random.Range(1f,maxTimeInstantiateClouds);
			if(!showBlackClouds){
				StartCoroutine(CloudsWhite(rand));
			}
		}
	}
	/// <summary>
	/// Builds and schedules the falling answer objects for one play; wrong answers are judged
	/// against actualJugadaRespuestas[move], so the argument must be that same play.
	/// </summary>
	void SetAnswers(JugadaRespuestasGeneral ListRespuestasAux){							
		List<Answer> lisanswer = new List<Answer>();		
		Answer answeraux = new Answer();
		List<Answer> lisfailanswer = new List<Answer>();
		// Every listed answer is used once with its index; answers other than the first correct
		// index also go into the pool of wrong answers.
		for(int i = 0; i < ListRespuestasAux.respuestas.Count; i++){
			answeraux = new Answer();
			answeraux.setAnswer(ListRespuestasAux.respuestas[i].ToString());
			answeraux.setAnswerIndex(i);
			lisanswer.Add(answeraux);
			if(actualJugadaRespuestas[move].indicerespuestacorrecta[0] != i){
				lisfailanswer.Add(answeraux);
			}
		}		
		// Extra copies are drawn at random from that pool with repeats: 4 answers with one correct
		// and 6 extras give 10 objects.
		for(int i = 0; i < totalFailsAnswersToInstantiated; i++){
			int randFail = Random.Range(0,lisfailanswer.Count);
			answeraux = new Answer();
			answeraux.setAnswer(lisfailanswer[randFail].getAnswer());
			answeraux.setAnswerIndex(lisfailanswer[randFail].getAnswerIndex());
			lisanswer.Add(answeraux);
		}
		int totalParachutes = lisanswer.Count;
		geAnswers = new GameObject[totalParachutes];
		for(int i = 0; i < totalParachutes;i++){
			// Picking a random remaining entry and removing it afterwards shuffles the list
			// without repeats; the range shrinks by one each pass to match.
			int rand = Random.Range(0,totalParachutes - (i));	
			// Each object starts at a random x across the full top width at viewport height 0.9.
			geAnswers[i] = Instantiator.getInstance().InstantiateObjectAtPosition(geAnswerLevel,new Vector3(Random.Range(instantiateDropsStart,instantiateDropsFinish),Camera.main.ViewportToWorldPoint(new Vector3(0.55f,0.9f,distance)).y,0));
			geAnswers[i].GetComponent<AnswerControllerIngles4b>().textAnswer = lisanswer[rand].getAnswer();
			geAnswers[i].GetComponent<AnswerControllerIngles4b>().answerindex = lisanswer[rand].getAnswerIndex();
			geAnswers[i].GetComponent<AnswerControllerIngles4b>().lvl = this;
			// Kinematic until CreateAnswer is called, so physics does not move them before they
			// are released.
			geAnswers[i].GetComponent<Rigidbody2D>().isKinematic = true;
			lisanswer.RemoveAt(rand);			
			// Releases are spaced 2.5 seconds apart, so the tenth object waits 22.5 seconds.
			object[] parms = new object[2]{geAnswers[i],(i * 2.5f)};
			// Started by name so OnClickButton can stop all pending releases with
			// StopCoroutine("WaitToCreateParachute").
			StartCoroutine("WaitToCreateParachute",parms);
		}
	}

	/// <summary>
	/// Unpacks the object and delay packed by SetAnswers, since a coroutine started by name takes
	/// one argument.
	/// </summary>
	IEnumerator WaitToCreateParachute(object[] parms){		
		GameObject geParachuteAux = (GameObject) parms[0];
		float sec = (float)parms[1];
		yield return new WaitForSeconds(sec);		
		geParachuteAux.GetComponent<AnswerControllerIngles4b>().CreateAnswer();
	}	
		
	void SetQuestion(string pregunta){
		this.menuGames.menuGamesPanelGame.SetTextQuestion(pregunta);
	}
	
	/// <summary>
	/// Shows the solved question: the text is passed through ResolveTextSize with 45, then the
	/// blank marker is replaced with the correct answer wrapped in lime colour tags.
	/// </summary>
	void ResetQuestion(JugadaRespuestasGeneral ListRespuestasAux){
		string pregunta = ListRespuestasAux.pregunta;
		string textquestion = UtilsCustom.getInstance().ResolveTextSize(pregunta,45);
		for(int i = 0; i < ListRespuestasAux.indicerespuestacorrecta.Count; i++){			
			textquestion = textquestion.Replace("_____","<color=lime>" + ListRespuestasAux.respuestas[ListRespuestasAux.indicerespuestacorrecta[i]].ToString() + "</color>");
		}
		this.menuGames.menuGamesPanelGame.SetTextQuestion(textquestion);
	}
	
	/// <summary>
	/// Gives a drop point for a new answer; the size argument insets the normal range from both
	/// screen edges.
	/// </summary>
	public Vector3 GetPosition(float size){
		// The generator is reseeded from a value it draws itself before each position is picked.
		Random.seed = Random.Range(0,10000);
		// During a storm answers drop from the right-shifted storm band at viewport height 0.8, so
		// the wind carries them across the screen.
		if(startStorm){
			return new Vector3(Random.Range(instantiateDropsStartStorm.x,instantiateDropsFinishStorm.x),Camera.main.ViewportToWorldPoint(new Vector3(0.55f,0.8f,distance)).y,0);			
		}else{
			return new Vector3(Random.Range(instantiateDropsStart + size,instantiateDropsFinish - size),Camera.main.ViewportToWorldPoint(new Vector3(0.55f,0.9f,distance)).y,0);
		}
	}	
	
	/// <summary>
	/// Loads the next play; in the bonus variant it first sets a 20 second minimum and resets the
	/// timer bar.
	/// </summary>
	void NextMoving(){            
        if (level5Bonus) {
			SetMinTimeExcersice (20f);
			geInstantiateProgressBarTimerGame.GetComponent<ProgressBarTimerGameController> ().ResetProgressTime ();
		}	
		// The finished play is removed so it is not asked again, and the next one is chosen at
		// random from the rest.
		actualJugadaRespuestas.RemoveAt (move);
		move = Random.Range (0,actualJugadaRespuestas.Count);
		SetQuestion (actualJugadaRespuestas[move].pregunta);			
		SetAnswers (actualJugadaRespuestas[move]);
	}
	
	/// <summary>
	/// Called when the ship catches an answer object; the index -99 marks a bonus star instead of
	/// an answer.
	/// </summary>
	public void OnClickButton(GameObject GEButton,int answerindex){
		// A star leaves the round running: it applies its bonus, hides the star after 0.25
		// seconds, squeezes the ship to 0.8 scale and back within 0.3 seconds and re-enables it
		// after that.
		if(answerindex == -99){
			Instantiator.getInstance().InstantiateObjectAtPosition(GEEffectStar,GEButton.transform.position);
			audioManager.PlayFX("CogerEstrella");
			BonusStar(GEButton.GetComponent<AnswerControllerIngles4b>().bonusType);
			StartCoroutine(WaitForDisabledAnswer(GEButton,0.25f));
            LeanTween.scale(geInstantiateShip, geInstantiateShip.transform.localScale * 0.8f, 0.15f).setEase(LeanTweenType.easeOutQuad);
            LeanTween.scale(geInstantiateShip, shipOriginalScale, 0.15f).setEase(LeanTweenType.easeInQuad).setDelay(0.15f);
            StartCoroutine(WaitForEnableDevice(0.3f));
		}else{
			// Pending releases are stopped so no more answers of this play appear after the catch.
			StopCoroutine("WaitForStartDrop");
			StopCoroutine("WaitToCreateParachute");
			// Only the first entry of the correct index list counts as right.
			if(answerindex == actualJugadaRespuestas[move].indicerespuestacorrecta[0]){				
				RightPosition(GEButton);
			}else{				
				FailExercise(GEButton);
			}			
			// The game clock is paused until WaitForNextMoving resumes it.
			NextExercise(true);		
			PauseGameTime(true);
			// Clears the round's remaining objects: the right answer had autoDestroy cleared in
			// RightPosition, so it survives; stars are destroyed themselves, other answers through
			// their parent.
			for(int i = 0; i < geAnswers.Length;i++){
				if(geAnswers[i] != null){
					if(geAnswers[i].GetComponent<AnswerControllerIngles4b>().autoDestroy){
						Instantiator.getInstance().InstantiateAndDestroyAtPosition(GEEffectFailExplocionAnswer,geAnswers[i].transform.position,2);
						if(geAnswers[i].GetComponent<AnswerControllerIngles4b>().answerindex == -99){
							Instantiator.getInstance().DestroyGameObject(geAnswers[i],0.0f);
						}else{
							// The caught object is skipped by position, and a failed catch has
							// already lost its parent in FailExercise.
							if(GEButton.transform.position != geAnswers[i].transform.position && geAnswers[i] != null && geAnswers[i].transform.parent != null){
								Instantiator.getInstance().DestroyGameObject(geAnswers[i].transform.parent.gameObject,0.0f);
							}
						}
					}
				}
			}
            // The ship is re-enabled after 2.5 seconds and the next step runs after 2, then 0.5
            // more in WaitForStartContinueExercise.
            StartCoroutine(WaitForEnableDevice(2.5f));
            StartCoroutine(WaitForStartContinueExercise(2f));
		}		
	}

    /// <summary>
    /// Shared by every catch and miss path to restart the ship's animation after a delay.
    /// </summary>
    IEnumerator WaitForEnableDevice(float sec) {
        yield return new WaitForSeconds(sec);
        geInstantiateShip.GetComponent<ClickShipMoveControllerIngles4b>().StartAnimation();
    }

    /// <summary>
    /// Fades the bonus text in and slides it to the point UtilsCustom gives for viewport 0.5, 0.15
    /// over timeHideBonus.
    /// </summary>
    void ShowBonusPanel() {
        LeanTween.alpha(textoBonus, 1.0f, 0.1f);
        LeanTween.moveY(textoBonus, UtilsCustom.getInstance().ScreenPositionVP(0.5f, 0.15f, "fondo_level").y, timeHideBonus).setEase(LeanTweenType.easeOutQuad);
    }

    /// <summary>
    /// Slides the text to viewport y -0.15, then clears and hides it once the slide has finished.
    /// </summary>
    void HideBonusPanel() {
        LeanTween.moveY(textoBonus, UtilsCustom.getInstance().ScreenPositionVP(0.5f, -0.15f, "fondo_level").y, timeHideBonus).setEase(LeanTweenType.easeInQuad);
        StartCoroutine(WaitUntilBonusTextHidden(timeHideBonus));
    }

    IEnumerator WaitUntilBonusTextHidden(float Secs) {
        yield return new WaitForSeconds(Secs);
        bonustext.text = string.Empty;
        LeanTween.alpha(textoBonus, 0.0f, 0.1f);
    }

    /// <summary>
    /// Type 1 adds a life, 2 speeds the ship up and 3 slows it down; both speed effects last 10
    /// seconds.
    /// </summary>
    void BonusStar(int typebonus) {
        enabledBonus = true;
        if (typebonus == 1)
        {
            // At three lives a life bonus is swapped for a speed effect; the int Random.Range(2,
            // 4) gives 2 or 3.
            if (geInstantiateHeartController && geInstantiateHeartController.GetComponent<HeartsController>().actualLives == 3)
            {
                typebonus = Random.Range(2, 4);
                if (typebonus == 4)
                {
                    typebonus = 3;
                }
            }
        }
        // In the bonus variant there is no heart controller, so type 1 shows nothing and
        // enabledBonus stays set.
        switch(typebonus){
            case 1:                
                if (geInstantiateHeartController && geInstantiateHeartController.GetComponent<HeartsController>().actualLives < 3)
                {
                    geInstantiateHeartController.GetComponent<HeartsController>().AddLive();
                    ShowBonusPanel();
                    bonustext.text = LTController.getInstance().getText("matematicas5a_starEffectLive");
                    // A life bonus is instant, so the flag is cleared at once and the panel hides
                    // after 3 seconds.
                    enabledBonus = false;
                    StartCoroutine(WaitForExitPanelBonus(3.0f));
                }
            break;
            case 2:
			    // With default values the ship's top speed rises from 5 to 8.
			    geInstantiateShip.GetComponent<ClickShipMoveControllerIngles4b>().maxSpeed = maxSpeedShip;
                ShowBonusPanel();
                bonustext.text = LTController.getInstance().getText("matematicas5a_starEffectFast");
                StartCoroutine(WaitForRestartSpeed(10.0f));
            break;
            case 3:
			    // With default values the ship's top speed drops from 5 to 0.5.
			    geInstantiateShip.GetComponent<ClickShipMoveControllerIngles4b>().maxSpeed = minSpeedShip;                
                ShowBonusPanel();
                bonustext.text = LTController.getInstance().getText("matematicas5a_starEffectSlow");
                StartCoroutine(WaitForRestartSpeed(10.0f));
            break;
		}
    }

    IEnumerator WaitForExitPanelBonus(float sec) {
        yield return new WaitForSeconds(sec);
        HideBonusPanel();
    }

	/// <summary>
	/// Restores the standard top speed, clears the bonus flag and hides the panel.
	/// </summary>
	IEnumerator WaitForRestartSpeed(float sec){
		yield return new WaitForSeconds(sec);
		geInstantiateShip.GetComponent<ClickShipMoveControllerIngles4b>().maxSpeed = standarSpeedShip;
		enabledBonus = false;
		HideBonusPanel();
	}	
	
	IEnumerator WaitForDisabledAnswer(GameObject geAnswerRight,float sec){
		yield return new WaitForSeconds(sec);
		if(geAnswerRight != null){
			geAnswerRight.SetActive(false);
		}				
	}	
	/// <summary>
	/// Handles a right catch: plays sounds, shows the filled-in question, sets the answer on the
	/// ship and runs base.RightPosition.
	/// </summary>
	public override void RightPosition(GameObject geAnswerRight = null){		
		audioManager.PlayFX("Hit");
		audioManager.PlayFX("Magico");
		ResetQuestion(actualJugadaRespuestas[move]);
		// Must happen before the cleanup loop in OnClickButton so this answer is not destroyed
		// with the others.
		geAnswerRight.GetComponent<AnswerControllerIngles4b>().autoDestroy = false;
        LeanTween.scale(geInstantiateShip, geInstantiateShip.transform.localScale * 1.2f, 0.15f).setEase(LeanTweenType.easeOutQuad);
        LeanTween.scale(geInstantiateShip, shipOriginalScale, 0.15f).setEase(LeanTweenType.easeInQuad).setDelay(0.15f);
        // Snaps the answer 0.4 units above the ship and upright.
        geAnswerRight.transform.position = new Vector3(geInstantiateShip.transform.position.x,geInstantiateShip.transform.position.y + 0.4f,geInstantiateShip.transform.position.z);
		geAnswerRight.transform.eulerAngles = new Vector3(0f,0f,0f);
		// The effect is placed at the answer's x but at a fixed world height.
		GameObject geEffectRightAnswerAux = Instantiator.getInstance().InstantiateObjectAtPosition(GEEffectRightAnswer,new Vector3(geAnswerRight.transform.position.x,7.205938f,0));
		geEffectRightAnswerAux.transform.localEulerAngles = new Vector3(90f,180f,0f);		
		base.RightPosition(geAnswerRight);
		PlayEnglishAudios();
		// Wings appear after 1.5 seconds and the answer is destroyed at 3.5 seconds.
		StartCoroutine(WaitForCreateWings(geAnswerRight,geEffectRightAnswerAux,1.5f));
		StartCoroutine(WaitForDestroyAnswer(geAnswerRight,3.5f));		
	}
	
	/// <summary>
	/// Adds wings to the answer, stops the effect's particle emission, and destroys the effect 3
	/// seconds later.
	/// </summary>
	IEnumerator WaitForCreateWings(GameObject geanswerRight,GameObject geeffect,float sec){
		yield return new WaitForSeconds(sec);
		geanswerRight.GetComponent<AnswerControllerIngles4b>().CreateWings();		
		// The emission module is a struct handle; setting enabled on the copy still changes the
		// particle system.
		ParticleSystem.EmissionModule peEffect = geeffect.GetComponent<ParticleSystem>().emission;
		peEffect.enabled = false;
		audioManager.PlayFX("Alas");
		Destroy(geeffect,3.0f);
	}
	/// <summary>
	/// Ends the right answer's display by destroying it.
	/// </summary>
	IEnumerator WaitForDestroyAnswer(GameObject GEAnswerRight,float sec){
		yield return new WaitForSeconds(sec);
		Destroy(GEAnswerRight);
	}
	
	/// <summary>
	/// Handles a wrong catch: costs one life when hearts exist, plays the ship's fail animation and
	/// sounds, and calls base.FailExercise last.
	/// </summary>
	public override void FailExercise(GameObject GEButton){	
		// Detaching the answer lets it fall on its own and keeps OnClickButton's cleanup from
		// destroying it through a parent.
		GEButton.gameObject.transform.parent = null;
		GEButton.GetComponent<AnswerControllerIngles4b>().RestartAgain();	
		if(geInstantiateHeartController){
			geInstantiateHeartController.GetComponent<HeartsController>().RemoveLive();
		}
		geInstantiateShip.GetComponent<ClickShipMoveControllerIngles4b>().FailAnimation();
		audioManager.PlayFX("Fail");
		audioManager.PlayFX("Rebote");
		// The answer shrinks to nothing over 2 seconds and is destroyed at 2.5.
		LeanTween.scale(GEButton,Vector3.zero,2f);
		StartCoroutine(WaitForDestroyFail(2.5f,GEButton));
        StartCoroutine(WaitForEnableDevice(1.2f));
		base.FailExercise(GEButton);		
	}

	/// <summary>
	/// Bonus variant: a timeout counts as a miss, clearing all objects still marked autoDestroy and
	/// continuing after 2 seconds; in every case the timer bar is reset and the clock resumed.
	/// </summary>
	public override void NextExerciseBonus5Level(bool timeout,bool excersiceRight){	
		base.NextExerciseBonus5Level (timeout,excersiceRight);
		if (timeout) {
			PauseGameTime (false);
			NextExercise (false);
			Vibrate ();
			audioManager.PlayFX ("Fail");					
			geInstantiateShip.GetComponent<ClickShipMoveControllerIngles4b>().FailAnimation();
			StartCoroutine(WaitForEnableDevice(1.2f));
			StartCoroutine(WaitForStartContinueExercise(2f));							

			for(int i = 0; i < geAnswers.Length;i++){
				if(geAnswers[i] != null){
					if(geAnswers[i].GetComponent<AnswerControllerIngles4b>().autoDestroy){
						Instantiator.getInstance().InstantiateAndDestroyAtPosition(GEEffectFailExplocionAnswer,geAnswers[i].transform.position,2);						
						Instantiator.getInstance().DestroyGameObject(geAnswers[i],0.0f);												
					}
				}
			}
		}
		geInstantiateProgressBarTimerGame.GetComponent<ProgressBarTimerGameController> ().ResetProgressTime ();		
		PauseGameTime (false); 
	}

	/// <summary>
	/// Destroys a failed answer after its shrink tween has finished.
	/// </summary>
	IEnumerator WaitForDestroyFail(float sec,GameObject ge){
		yield return new WaitForSeconds(sec);
		Instantiator.getInstance().DestroyGameObject(ge,0.0f);
	}
	
	/// <summary>
	/// When exerciseNow equals exercise outside the bonus variant, only startGame is set and no new
	/// play loads; otherwise the next play loads half a second later.
	/// </summary>
	IEnumerator WaitForStartContinueExercise(float sec){
		yield return new WaitForSeconds(sec);
		if (!level5Bonus && exerciseNow == exercise) {
			startGame = true; 
		} else {
			StartCoroutine(WaitForNextMoving(0.5f));
		}
	}

	/// <summary>
	/// Resumes the clock, then loads the next play.
	/// </summary>
	IEnumerator WaitForNextMoving(float sec){
		yield return new WaitForSeconds(sec);
		ContinueGameTime(); 
		NextMoving();		
	}
	
	/// <summary>
	/// Tears down the level: audio, every object made through Instantiator, and the bonus text
	/// moved below the view; it shows again the pause background hidden in Start.
	/// </summary>
	public override void ExitGame(){
		audioManager.Destroy();
		Instantiator.getInstance().DestroyAllGameObjects();
		if(geBackGroundMenuPause != null){
			geBackGroundMenuPause.SetActive(true);
		}
		textoBonus.transform.position = Camera.main.ViewportToWorldPoint(new Vector3(0.55f, -0.09f, distance));
		base.ExitGame();
	}
	
	/// <summary>
	/// Describes the current play by its ToString.
	/// </summary>
	public override string getPlayDescription(){		
		return actualJugadaRespuestas[move].ToString();
	}

	/// <summary>
	/// Starts the spoken audio for the current play and schedules its removal after the length
	/// LenghtAudio reports.
	/// </summary>
	void PlayEnglishAudios(){						
		StartCoroutine(Play());
		StartCoroutine(DeleteAudio(englishController.LenghtAudio(actualJugadaRespuestas[move].preguntaaudio.ToString())));
	}
	
	/// <summary>
	/// The wait after starting the audio delays nothing else, since no caller waits on this
	/// coroutine.
	/// </summary>
	IEnumerator Play()
	{
		englishController.startAudio(actualJugadaRespuestas[move].preguntaaudio.ToString());		
		yield return new WaitForSeconds(1);
	}
	
	/// <summary>
	/// Removes the spoken audio once sec seconds have passed.
	/// </summary>
	IEnumerator DeleteAudio(float sec)
	{		
		yield return new WaitForSeconds(sec);
		englishController.DeleteAudioToSpeak();
	}
}
