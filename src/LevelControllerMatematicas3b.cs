/*
 * Runs a shooting round in which answer ducklings glide back and forth along three rows while a
 * question is shown, and each hit on a duckling is scored against the correct indices of the
 * current move. Start loads the move list for the level and builds the timer bar, slingshot,
 * hearts, sounds, waves, random obstacles and a frame of blinking lights, then shows a randomly
 * picked move 0.5 s later. Each duckling loops through AnimationDuckling by tween completion
 * callbacks until its tweens are cancelled. OnClickButton ends a round on a miss, or once every
 * correct index has been hit; WaitForStartContinueExercise then destroys the ducklings and either
 * stops or, through NextMoving, removes the played move and shows another. The lights share one
 * repeating ChangeLights invoke, whose rate and pattern the right, fail and restore paths switch.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class LevelControllerMatematicas3b : LevelController
{
	[Header ("PROGRESSBAR")]
	public GameObject progressBarTimerGame;
	/// <summary>
	/// Timer bar instance, created once in Start. It is reset through its
	/// ProgressBarTimerGameController on bonus moves and on timeouts.
	/// </summary>
	private GameObject geInstantiateProgressBarTimerGame;

	[Header ("AUDIOS")]
	public AudioManager AudioManager;
	public AudioClip hitSound;
	public AudioClip failSound;
	public AudioClip gameMusic;
	public AudioClip golpeSound;
	public AudioClip cogerSound;
	public AudioClip soltarSound;
	public AudioClip reboteSound;
	public AudioClip piedraSound;
	public AudioClip movMecanicoSound;

	[Header ("EFFECTS GAME")]
	public GameObject hitParticle;
	public GameObject failParticle;

	[Header ("LIVES")]
	public GameObject GEHeartController;
	/// <summary>
	/// Created only when level5Bonus is false, so FailExercise checks for it before removing a
	/// life.
	/// </summary>
	private GameObject geInstantiateHeartController;

	[Header ("SPECIFIC GAME")]
	public GameObject geAnswerLevel1;
	/// <summary>
	/// Ducklings of the current move, indexed by row slot. SetAnswers replaces them and
	/// WaitForStartContinueExercise destroys them.
	/// </summary>
	private GameObject[] geAnswers;
	/// <summary>
	/// Scene object that Start hides and ExitGame shows again.
	/// </summary>
	private GameObject geBackGroundMenuPause;

	/// <summary>
	/// Moves still to be played, indexed by move. NextMoving removes each played move, so none
	/// repeats.
	/// </summary>
	private List<JugadaRespuestasGeneral> actualJugadaRespuestas = new List<JugadaRespuestasGeneral> ();
	[Header ("POSITIONS DUCKS")]
	private GameObject geTargetAnswer1;
	private GameObject geTargetAnswer2;
	private GameObject geTargetAnswer3;
	/// <summary>
	/// A single flag shared by every duckling and flipped on each AnimationDuckling call.
	/// Consecutive passes of different ducklings therefore alternate direction; no duckling keeps a
	/// direction of its own.
	/// </summary>
	private bool moveToLeft = true;
	/// <summary>
	/// Overwritten by getActualDifficulty on every duckling pass, so a value set in the Inspector
	/// only lasts until the first pass.
	/// </summary>
	public float velocityTargetDuckling = 4f;
	/// <summary>
	/// When false, Start never looks up the wave objects and ExitGame skips resetting them.
	/// </summary>
	public bool moveWaves = true;

	[Header ("SLING SHOOT")]
	public GameObject geSlingShoot;
	private GameObject geInstantiateSlingShot;
	/// <summary>
	/// Child of the slingshot instance named GEBaseSlingShot. On levels 3 and 4 its controller's
	/// failShoot is cleared on a right hit and incremented on a miss.
	/// </summary>
	private GameObject geInstantiateSlingShotBase;

	private GameObject geWave2;
	private Vector3 geWave2InitPos;
	private GameObject geWave1;
	private Vector3 geWave1InitPos;

	/// <summary>
	/// When true, every pass runs leftward and the answer text is no longer counter-rotated.
	/// </summary>
	public bool sameDirectionsDuckling;
	/// <summary>
	/// True only on difficulty 0. It is handed to the slingshot base as enableTarget.
	/// </summary>
	private bool enableShowTarget = true;

	/// <summary>
	/// How many obstacles to show. Start clamps it to the number of named obstacles found.
	/// </summary>
	public int countShowObstacles;
	private GameObject geGroupObstacles;
	/// <summary>
	/// After Start, this list holds only the obstacles that stayed hidden, because each shown one
	/// is removed when it is picked.
	/// </summary>
	private List<GameObject> myListObstacles = new List<GameObject>();

	public GameObject geLight;
	/// <summary>
	/// Z gap from the camera to the background. It is the depth for every screen-to-world and
	/// viewport-to-world conversion used to place the lights.
	/// </summary>
	private float distance;
	private Vector2 distancelevel;
	/// <summary>
	/// Spacing between neighbouring lights, written by wordposition. The top row uses its x and the
	/// side columns use its y.
	/// </summary>
	private Vector2 distancebox;
	private Vector2 realleveldistance;
	/// <summary>
	/// Centre point for the side columns. LoadLights uses a local variable of the same name
	/// instead.
	/// </summary>
	private Vector2 vCenterPosition;

	public Sprite sprtLightOn;
	public Sprite sprtLightOff;

	[Header ("LIGHTS")]
	private List<GameObject> myListLightsUps = new List<GameObject> ();
	private List<GameObject> myListLightsLeft = new List<GameObject> ();
	private List<GameObject> myListLightsRight = new List<GameObject> ();

	/// <summary>
	/// Right hits counted within the current move. It is reset only when the round ends.
	/// </summary>
	private int totalRightsAnswers;

	public override void Start ()
	{		
		base.Start ();

		// Levels 1 to 4 each load one question set and level 5 mixes sets 1 to 4. Any other level
		// leaves the list empty.
		if (level == 1) {
			actualJugadaRespuestas = JugadasLevelsGeneral.getInstance ().LevelMoves (new int[]{ 1 }, loadCustomQuestion);
		}

		if (level == 2) {
			actualJugadaRespuestas = JugadasLevelsGeneral.getInstance ().LevelMoves (new int[]{ 2 }, loadCustomQuestion);
		}

		if (level == 3) {
			actualJugadaRespuestas = JugadasLevelsGeneral.getInstance ().LevelMoves (new int[]{ 3 }, loadCustomQuestion);
		}

		if (level == 4) {
			actualJugadaRespuestas = JugadasLevelsGeneral.getInstance ().LevelMoves (new int[]{ 4 }, loadCustomQuestion);
		}

		if (level == 5) {
			actualJugadaRespuestas = JugadasLevelsGeneral.getInstance ().LevelMoves (new int[]{ 1, 2, 3, 4 }, loadCustomQuestion);
		}

		if (difficulty == 0) {
			enableShowTarget = true;
		} else {
			enableShowTarget = false;
		}

		GameObject fondo = GameObject.Find ("fondo_level");
		// Depth is fondo_level's z minus the camera's z.
		distance = (fondo.transform.position - Camera.main.transform.position).z;

		GameObject ZoneView = GameObject.Find ("GEZoneView");
		StartOrthographicCamera (ZoneView);

		if (geInstantiateProgressBarTimerGame == null) {
			geInstantiateProgressBarTimerGame = Instantiator.getInstance ().InstantiateObject (progressBarTimerGame);
			geInstantiateProgressBarTimerGame.transform.parent = gameObject.transform;
			geInstantiateProgressBarTimerGame.GetComponent<ProgressBarTimerGameController> ().Level = gameObject;
		}

		geBackGroundMenuPause = GameObject.Find ("GEBackgroundMenuPause");
		if (geBackGroundMenuPause != null) {
			geBackGroundMenuPause.SetActive (false);
		}

		// The slingshot is placed at a fixed world point. Only its child named GEBaseSlingShot is
		// linked to this level and told whether to show a target.
		geInstantiateSlingShot = Instantiator.getInstance ().InstantiateObjectAtPosition (geSlingShoot, new Vector3 (0.0f, 13.54277f, 0));
		if (geInstantiateSlingShot.transform.childCount > 0) {
			foreach (Transform child in geInstantiateSlingShot.transform) {
				if (child.gameObject.name.Equals ("GEBaseSlingShot")) {
					geInstantiateSlingShotBase = child.gameObject;
					child.gameObject.GetComponent<SlingShotControllerMatematicas3b> ().levelAnswersControllerMatematicas3b = this;
					child.gameObject.GetComponent<SlingShotControllerMatematicas3b> ().enableTarget = enableShowTarget;
				}
			}
		}

		// Sounds are registered under the keys that PlayFX uses. This class itself plays only
		// Fail, Hit and Golpe.
		AudioManager = GameObject.Find ("_AudioManager").GetComponent<AudioManager> ();
		AudioManager.AddFX ("Fail", failSound);
		AudioManager.AddFX ("Hit", hitSound);
		AudioManager.AddFX ("Golpe", golpeSound);
		AudioManager.AddFX ("Coger", cogerSound);
		AudioManager.AddFX ("Soltar", soltarSound);
		AudioManager.AddFX ("Rebote", reboteSound);
		AudioManager.AddFX ("SacarPiedra", piedraSound);
		AudioManager.AddMusica (gameMusic);
		AudioManager.PlayMusica ();

		// In bonus mode no hearts are created, so FailExercise has no life to remove.
		if (!level5Bonus) {
			geInstantiateHeartController = Instantiator.getInstance ().InstantiateObject (GEHeartController);
			geInstantiateHeartController.transform.position = new Vector3 (geInstantiateHeartController.transform.position.x, geInstantiateHeartController.transform.position.y, 0);
			geInstantiateHeartController.transform.parent = gameObject.transform;
			geInstantiateHeartController.GetComponent<HeartsController> ().levelcontroller = this;
		}

		// Row anchors for the ducklings: rows 2 and 3 use targets 2 and 3, and every other row
		// uses target 1.
		geTargetAnswer1 = GameObject.Find ("GEInstantiateTarget1");
		geTargetAnswer2 = GameObject.Find ("GEInstantiateTarget2");
		geTargetAnswer3 = GameObject.Find ("GEInstantiateTarget3");

		KeyListener.StartKeyListener ();

		// Wave 1 starts 0.5 s after wave 2, so the two loops stay out of step.
		if (moveWaves) {
			geWave1 = GameObject.Find ("GEWave1");
			geWave1InitPos = geWave1.transform.position;
			Invoke ("AnimationWavesInvoke", 0.5f);

			geWave2 = GameObject.Find ("GEWave2");
			geWave2InitPos = geWave2.transform.position;
			AnimationWaves (geWave2);
		}

		// All three named obstacles are hidden first, then countShowObstacles of them are shown at
		// random without repeats. Example: with three found and a count of 2, two distinct
		// obstacles appear and one stays hidden; a count of 5 is clamped to 3 and all of them
		// show.
		geGroupObstacles = GameObject.Find ("GEGroupObstacles");
		if (geGroupObstacles.transform.childCount > 0) {
			foreach (Transform child in geGroupObstacles.transform) {
				if (child.gameObject.name.Equals ("GEObstacle1") || child.gameObject.name.Equals ("GEObstacle2") || child.gameObject.name.Equals ("GEObstacle3")) {
					myListObstacles.Add (child.gameObject);
					child.gameObject.SetActive (false);
				}
			}
		}

		if (countShowObstacles > myListObstacles.Count) {
			countShowObstacles = myListObstacles.Count;
		}

		if (countShowObstacles > 0) {
			for (int i = 0; i < countShowObstacles; i++) {
				// Removing each picked obstacle keeps the next draw from choosing it again.
				int number = UnityEngine.Random.Range (0, myListObstacles.Count);
				myListObstacles [number].SetActive (true);
				myListObstacles.RemoveAt (number);
			}
		}

		// Integer Random.Range excludes its upper bound, so this is a valid index whenever the
		// list is not empty.
		move = UnityEngine.Random.Range (0, actualJugadaRespuestas.Count);

		LoadLights ();


		// The zoom and height change after LoadLights, so the lights keep the positions computed
		// from the earlier view.
		if (SystemConfig.getInstance ().ShowAds ()) {
			Camera.main.orthographicSize = 3.5f;
			Camera.main.transform.localPosition = new Vector3 (Camera.main.transform.localPosition.x, 20.68f, Camera.main.transform.localPosition.z);
		}

		StartCoroutine (WaitForStartSecuencialSpeak (0.5f));
	}


	#region LIGHTS

	/// <summary>
	/// Builds a row of 18 lights along the top of the view and two side columns of 10, alternating
	/// off and on, then starts the 0.5 s blink.
	/// </summary>
	private void LoadLights ()
	{
		GameObject geLightGroup = new GameObject ();
		geLightGroup.name = "GEGroupLightsUp";
		geLightGroup.transform.parent = gameObject.transform;

		int numbersLigths = 18;
		wordposition (numbersLigths);

		// Viewport point (0.5, 0.975) is the top centre of the view. This local hides the field of
		// the same name.
		Vector2 vCenterPosition = Camera.main.ViewportToWorldPoint (new Vector3 (0.5f, 0.975f, distance));

		for (int i = 0; i < numbersLigths; i++) {
			
			GameObject geLightInstantiate = Instantiator.getInstance ().InstantiateObject (geLight);

			myListLightsUps.Add (geLightInstantiate);
			myListLightsUps [i].transform.parent = geLightGroup.transform;
			myListLightsUps [i].transform.localEulerAngles = new Vector3 (0, 0, 180);

			if (i == 0) {
				// The first light sits 9 spacings (18 / 2 in integer division) left of centre.
				// Each later light is one spacing right of the previous light's world x.
				myListLightsUps [i].transform.localPosition = new Vector2 (vCenterPosition.x - (distancebox.x * (numbersLigths / 2)), vCenterPosition.y);
			} else {
				myListLightsUps [i].transform.localPosition = new Vector2 ((myListLightsUps [i - 1].transform.position.x) + distancebox.x, vCenterPosition.y);
			}

			// Even indices start off and odd ones start on, so the toggling in ChangeLights makes
			// the pattern alternate.
			int par = i % 2;
			if (par == 0) {					
				myListLightsUps [i].GetComponent<SpriteRenderer> ().sprite = sprtLightOff;
			} else {
				myListLightsUps [i].GetComponent<SpriteRenderer> ().sprite = sprtLightOn;
			}
		}


		LoadLightsVertical ("GEGroupLightsLeft", true, myListLightsLeft);
		LoadLightsVertical ("GEGroupLightsRight", false, myListLightsRight);


		InvokeRepeating ("ChangeLights", 0f, 0.5f);
	}

	/// <summary>
	/// Builds one column of 10 lights at 2% or 98% of the view width, rotated 270 degrees on the
	/// left and 90 on the right.
	/// </summary>
	private void LoadLightsVertical (String nameGroup, Boolean left, List<GameObject> myListLightsVertical)
	{
		GameObject geLightGroup = new GameObject ();
		geLightGroup.name = nameGroup;
		geLightGroup.transform.parent = gameObject.transform;

		int numbersLigths = 10;
		wordposition (numbersLigths, false);
		if (left) {
			vCenterPosition = Camera.main.ViewportToWorldPoint (new Vector3 (0.02f, 0.5f, distance));
		} else {
			vCenterPosition = Camera.main.ViewportToWorldPoint (new Vector3 (0.98f, 0.5f, distance));
		}
		for (int i = 0; i < numbersLigths; i++) {

			GameObject geLightInstantiate = Instantiator.getInstance ().InstantiateObject (geLight);

			myListLightsVertical.Add (geLightInstantiate);
			myListLightsVertical [i].transform.parent = geLightGroup.transform;
			if (left) {
				myListLightsVertical [i].transform.localEulerAngles = new Vector3 (0, 0, 270);
			} else {
				myListLightsVertical [i].transform.localEulerAngles = new Vector3 (0, 0, 90);
			}



			if (i == 0) {
				// The first light sits 5 spacings below the vertical centre. Each later light is
				// one y spacing from the previous light's world y.
				myListLightsVertical [i].transform.localPosition = new Vector2 (vCenterPosition.x, vCenterPosition.y - (distancebox.y * (numbersLigths / 2)));
			} else {
				myListLightsVertical [i].transform.localPosition = new Vector2 (vCenterPosition.x, (myListLightsVertical [i - 1].transform.position.y) + distancebox.y);
			}

			int par = i % 2;
			if (par == 0) {					
				myListLightsVertical [i].GetComponent<SpriteRenderer> ().sprite = sprtLightOff;
			} else {
				myListLightsVertical [i].GetComponent<SpriteRenderer> ().sprite = sprtLightOn;
			}
		}
	}

	/// <summary>
	/// Derives the spacing for totalItems lights: it divides a span by the count, removes two of
	/// those spacings from the span and divides again, giving span × (n − 2) / n². Example for the
	/// top row: a left edge at world x −9 gives a span of 18; 18 / 18 = 1, then 18 − 2 = 16, and 16
	/// / 18 ≈ 0.89.
	/// </summary>
	private void wordposition (int totalItems, Boolean horizontal = true)
	{		
		if (horizontal) {
			// Screen x 0 gives the world x of the left edge, and the span is minus twice that
			// value.
			distancelevel = Camera.main.ScreenToWorldPoint (new Vector3 (0, Camera.main.pixelWidth / 2, distance));
			realleveldistance = -distancelevel * 2f;
			distancebox = realleveldistance / totalItems;
			realleveldistance = realleveldistance - distancebox * 2;
			distancebox = realleveldistance / totalItems;
		} else {
			// Screen y 0 gives the world y of the bottom edge, and the span is minus half of it.
			// Example with n = 10 and a bottom edge at y −8: the span is 4, 4 / 10 = 0.4, 4 − 0.8
			// = 3.2, so the spacing is 0.32.
			distancelevel = Camera.main.ScreenToWorldPoint (new Vector3 (Camera.main.pixelHeight / 2, 0, distance));
			realleveldistance = -distancelevel * 0.5f;

			distancebox = realleveldistance / totalItems;
			realleveldistance = realleveldistance - distancebox * 2;
			distancebox = realleveldistance / totalItems;
		}
	}

	/// <summary>
	/// Flips every light: one showing sprtLightOn turns off and any other sprite turns on. Starting
	/// from the alternating layout, the pattern shifts one step on each call.
	/// </summary>
	private void ChangeLights ()
	{
		for (int i = 0; i < myListLightsUps.Count; i++) {				
			if (myListLightsUps [i].GetComponent<SpriteRenderer> ().sprite == sprtLightOn) {						
				myListLightsUps [i].GetComponent<SpriteRenderer> ().sprite = sprtLightOff;
			} else {					
				myListLightsUps [i].GetComponent<SpriteRenderer> ().sprite = sprtLightOn;
			}
		}


		for (int i = 0; i < myListLightsLeft.Count; i++) {				
			if (myListLightsLeft [i].GetComponent<SpriteRenderer> ().sprite == sprtLightOn) {						
				myListLightsLeft [i].GetComponent<SpriteRenderer> ().sprite = sprtLightOff;
			} else {					
				myListLightsLeft [i].GetComponent<SpriteRenderer> ().sprite = sprtLightOn;
			}
		}

		for (int i = 0; i < myListLightsRight.Count; i++) {				
			if (myListLightsRight [i].GetComponent<SpriteRenderer> ().sprite == sprtLightOn) {						
				myListLightsRight [i].GetComponent<SpriteRenderer> ().sprite = sprtLightOff;
			} else {					
				myListLightsRight [i].GetComponent<SpriteRenderer> ().sprite = sprtLightOn;
			}
		}

	}

	/// <summary>
	/// Stops the blink and leaves all lights off. Used on a miss or a timeout until RestoreLights
	/// runs.
	/// </summary>
	private void LightsOff ()
	{
		CancelInvoke ("ChangeLights");

		for (int i = 0; i < myListLightsUps.Count; i++) {				
			myListLightsUps [i].GetComponent<SpriteRenderer> ().sprite = sprtLightOff;
		}


		for (int i = 0; i < myListLightsLeft.Count; i++) {				
			myListLightsLeft [i].GetComponent<SpriteRenderer> ().sprite = sprtLightOff;
		}

		for (int i = 0; i < myListLightsRight.Count; i++) {				
			myListLightsRight [i].GetComponent<SpriteRenderer> ().sprite = sprtLightOff;
		}
	}

	/// <summary>
	/// Cancels whichever blink rate is running, including the 0.1 s one set by RightPosition. It
	/// then resets the off/on alternation and restarts the 0.5 s blink.
	/// </summary>
	private void RestoreLights ()
	{
		CancelInvoke ("ChangeLights");

		for (int i = 0; i < myListLightsUps.Count; i++) {

			int par = i % 2;
			if (par == 0) {
				myListLightsUps [i].GetComponent<SpriteRenderer> ().sprite = sprtLightOff;
			} else {
				myListLightsUps [i].GetComponent<SpriteRenderer> ().sprite = sprtLightOn;
			}
		}


		for (int i = 0; i < myListLightsLeft.Count; i++) {

			int par = i % 2;
			if (par == 0) {
				myListLightsLeft [i].GetComponent<SpriteRenderer> ().sprite = sprtLightOff;
			} else {
				myListLightsLeft [i].GetComponent<SpriteRenderer> ().sprite = sprtLightOn;
			}
		}

		for (int i = 0; i < myListLightsRight.Count; i++) {

			int par = i % 2;
			if (par == 0) {
				myListLightsRight [i].GetComponent<SpriteRenderer> ().sprite = sprtLightOff;
			} else {
				myListLightsRight [i].GetComponent<SpriteRenderer> ().sprite = sprtLightOn;
			}
		}

		InvokeRepeating ("ChangeLights", 0f, 0.5f);
	}

	#endregion

	/// <summary>
	/// Wrapper with no parameters, so wave 1 can be started both by Invoke and by a plain
	/// completion callback.
	/// </summary>
	private void AnimationWavesInvoke ()
	{
		AnimationWaves (geWave1);
	}

	/// <summary>
	/// Runs one loop of a wave. Four tweens move it 0.8 left, 0.3 up, back right, then back down to
	/// where it began, all measured from its position when the call started. The parameter is an
	/// object because the looping call arrives as a completion parameter.
	/// </summary>
	private void AnimationWaves (System.Object wave1)
	{
		GameObject ObwaveAux = wave1 as GameObject;
		LeanTweenController.getInstance ().MoveObjectsDelay (ObwaveAux, ObwaveAux.transform.position.x - 0.8f, ObwaveAux.transform.position.y, 0.5f, 0.1f, LeanTweenType.linear);
		LeanTweenController.getInstance ().MoveObjectsDelay (ObwaveAux, ObwaveAux.transform.position.x - 0.8f, ObwaveAux.transform.position.y + 0.3f, 0.5f, 0.5f, LeanTweenType.animationCurve);
		LeanTweenController.getInstance ().MoveObjectsDelay (ObwaveAux, ObwaveAux.transform.position.x, ObwaveAux.transform.position.y + 0.3f, 0.5f, 1f, LeanTweenType.linear);
		LTDescr Ob = LeanTweenController.getInstance ().MoveObjectsWithCallBackDelay (ObwaveAux, ObwaveAux.transform.position.x, ObwaveAux.transform.position.y, 0.5f, 1.5f, LeanTweenType.linear);

		// GEWave2 restarts itself through the completion parameter. Any other wave restarts
		// geWave1 through AnimationWavesInvoke.
		if (StringCompare.IsEqual (ObwaveAux.name, "GEWave2")) {
			Ob.setOnComplete ((System.Object obCallbackp) => {
				AnimationWaves (obCallbackp);
			}).setOnCompleteParam (ObwaveAux);
		} else {
			Ob.setOnComplete (() => {
				AnimationWavesInvoke ();
			});
		}
	}

	/// <summary>
	/// Moves a duckling across its row once, then chains the next pass through the tween's
	/// completion with a random 0 to 1.2 s delay. Leftward passes face forward and run from the row
	/// anchor to 10 units left of it. Rightward passes turn the duckling 180 degrees about y and
	/// run from 10 units left of the anchor back to it.
	/// </summary>
	private void AnimationDuckling (System.Object obduckling)
	{
		GameObject geDucklingAux = (GameObject)obduckling;
		velocityTargetDuckling = getActualDifficulty ();
		if (geDucklingAux != null) {				
			// The shared flag is flipped before the sorting call so the text turn matches this
			// pass. sameDirectionsDuckling forces leftward only after that call.
			moveToLeft = !moveToLeft;
			SetSortingLayerDuckling (geDucklingAux, geDucklingAux.GetComponent<AnswerControllerMatematicas3b> ().rowShow, moveToLeft);
			if (sameDirectionsDuckling) {
				moveToLeft = true;
			}
				
			LTDescr newAux;
			if (moveToLeft) {
				geDucklingAux.transform.localEulerAngles = new Vector3 (0.0f, 0.0f, 0.0f);
				// rowShow 2 and 3 use their own anchors. Any other value, including rows above 3,
				// falls back to anchor 1.
				if (geDucklingAux.GetComponent<AnswerControllerMatematicas3b> ().rowShow == 2) {
					geDucklingAux.transform.position = geTargetAnswer2.transform.position;
					newAux = LeanTweenController.getInstance ().MoveObjectsWithCallBack (geDucklingAux, geTargetAnswer2.transform.position.x - 10f, geDucklingAux.transform.position.y, velocityTargetDuckling);
				} else if (geDucklingAux.GetComponent<AnswerControllerMatematicas3b> ().rowShow == 3) {
					geDucklingAux.transform.position = geTargetAnswer3.transform.position;
					newAux = LeanTweenController.getInstance ().MoveObjectsWithCallBack (geDucklingAux, geTargetAnswer3.transform.position.x - 10f, geTargetAnswer3.transform.position.y, velocityTargetDuckling);
				} else {
					geDucklingAux.transform.position = geTargetAnswer1.transform.position;
					newAux = LeanTweenController.getInstance ().MoveObjectsWithCallBack (geDucklingAux, geTargetAnswer1.transform.position.x - 10f, geTargetAnswer1.transform.position.y, velocityTargetDuckling);
				}
			} else {
				geDucklingAux.transform.localEulerAngles = new Vector3 (0.0f, 180f, 0.0f);
				if (geDucklingAux.GetComponent<AnswerControllerMatematicas3b> ().rowShow == 2) {
					geDucklingAux.transform.position = new Vector3 (geTargetAnswer2.transform.position.x - 10f, geTargetAnswer2.transform.position.y, geTargetAnswer2.transform.position.z);
					newAux = LeanTweenController.getInstance ().MoveObjectsWithCallBack (geDucklingAux, geTargetAnswer2.transform.position.x, geDucklingAux.transform.position.y, velocityTargetDuckling);
				} else if (geDucklingAux.GetComponent<AnswerControllerMatematicas3b> ().rowShow == 3) {
					geDucklingAux.transform.position = new Vector3 (geTargetAnswer3.transform.position.x - 10f, geTargetAnswer3.transform.position.y, geTargetAnswer3.transform.position.z);
					newAux = LeanTweenController.getInstance ().MoveObjectsWithCallBack (geDucklingAux, geTargetAnswer3.transform.position.x, geTargetAnswer3.transform.position.y, velocityTargetDuckling);
				} else {
					geDucklingAux.transform.position = new Vector3 (geTargetAnswer1.transform.position.x - 10f, geTargetAnswer1.transform.position.y, geTargetAnswer1.transform.position.z);
					newAux = LeanTweenController.getInstance ().MoveObjectsWithCallBack (geDucklingAux, geTargetAnswer1.transform.position.x, geTargetAnswer1.transform.position.y, velocityTargetDuckling);
				}
			}
				
			// The duckling is passed as the completion parameter because the callback receives it
			// as an object.
			newAux.setOnComplete ((System.Object obCallback) => {
				AnimationDuckling (obCallback);
			}).setOnCompleteParam (geDucklingAux).setDelay (UnityEngine.Random.Range (0f, 1.2f));
		}
	}

	/// <summary>
	/// Orders the duckling's sprites so rows 1, 2 and 3 draw back to front. The body gets −64, −54
	/// or −28, the GEBase child one below the body, and answertext one above it; any other row
	/// keeps its current order.
	/// </summary>
	private void SetSortingLayerDuckling (GameObject geDucklingAux, int position, Boolean MoveToLeft)
	{
		switch (position) {
		case 1:
			geDucklingAux.GetComponent<SpriteRenderer> ().sortingOrder = -64;
			break;
		case 2:
			geDucklingAux.GetComponent<SpriteRenderer> ().sortingOrder = -54;
			break;
		case 3:
			geDucklingAux.GetComponent<SpriteRenderer> ().sortingOrder = -28;
			break;
		default:
			break;
		}

		if (geDucklingAux.transform.childCount > 0) {
			foreach (Transform child in geDucklingAux.transform) {
				if (child.gameObject.name.Equals ("GEBase")) {
					switch (position) {
					case 1:
						child.gameObject.GetComponent<SpriteRenderer> ().sortingOrder = -65;
						break;
					case 2:
						child.gameObject.GetComponent<SpriteRenderer> ().sortingOrder = -55;
						break;
					case 3:
						child.gameObject.GetComponent<SpriteRenderer> ().sortingOrder = -29;
						break;
					default:
						break;
					}
				}

				if (child.gameObject.name.Equals ("answertext")) {

					switch (position) {
					case 1:
						child.gameObject.GetComponent<Reubicador> ().SortingLayerID = -63;
						child.gameObject.GetComponent<Reubicador> ().SortingOrder = -63;
						break;
					case 2:
						child.gameObject.GetComponent<Reubicador> ().SortingLayerID = -53;
						child.gameObject.GetComponent<Reubicador> ().SortingOrder = -53;
						break;
					case 3:
						child.gameObject.GetComponent<Reubicador> ().SortingLayerID = -27;
						child.gameObject.GetComponent<Reubicador> ().SortingOrder = -27;
						break;
					default:
						break;
					}
					// The text turns 180 degrees about y whenever its parent does, which cancels
					// the mirroring so the answer stays readable on rightward passes.
					if (!sameDirectionsDuckling) {
						if (MoveToLeft) {
							child.gameObject.transform.localEulerAngles = new Vector3 (0.0f, 0.0f, 0.0f);
						} else {
							child.gameObject.transform.localEulerAngles = new Vector3 (0.0f, 180f, 0.0f);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// startGame and the first move are both set only after the delay. In bonus mode the game timer
	/// is also resumed.
	/// </summary>
	private IEnumerator WaitForStartSecuencialSpeak (float sec)
	{
		yield return new WaitForSeconds (sec);
		startGame = true;
		SetAnswers (actualJugadaRespuestas [move]);
		SetQuestion (actualJugadaRespuestas [move].pregunta);			
		if (level5Bonus) {
			startGame = true;
			ContinueGameTime ();
		}
	}

	/// <summary>
	/// Creates one duckling per answer and shuffles the answers across rows. Slot i takes a random
	/// remaining answer, keeps that answer's original index for scoring, gets rowShow i + 1 and
	/// starts moving after i × 0.5 s. Example: with answers 7, 9 and 12, a first draw of 2 puts 12
	/// in row 1 with answerindex 2, leaving 7 and 9 for rows 2 and 3.
	/// </summary>
	private void SetAnswers (JugadaRespuestasGeneral ListRespuestasAux)
	{
		List<Answer> ListAnswers = new List<Answer> ();
		for (int i = 0; i < ListRespuestasAux.respuestas.Count; i++) {
			Answer answerGeneral = new Answer ();
			answerGeneral.setAnswer (ListRespuestasAux.respuestas [i].ToString ());
			answerGeneral.setAnswerIndex (i);
			ListAnswers.Add (answerGeneral);
		}			
		geAnswers = new GameObject[ListRespuestasAux.respuestas.Count];
		for (int i = 0; i < ListRespuestasAux.respuestas.Count; i++) {				
			int rang = UnityEngine.Random.Range (0, ListAnswers.Count);
			geAnswers [i] = Instantiator.getInstance ().InstantiateObject (geAnswerLevel1);
			geAnswers [i].name = "Duckling" + i;
			geAnswers [i].GetComponent<AnswerControllerMatematicas3b> ().GELevel = gameObject;
			geAnswers [i].GetComponent<AnswerControllerMatematicas3b> ().answerindex = (int)ListAnswers [rang].getAnswerIndex ();

			if (geAnswers [i].transform.childCount > 0) {
				foreach (Transform child in geAnswers [i].transform) {
					if (child.gameObject.name.Equals ("answertext")) {
						child.gameObject.GetComponent<TextMesh> ().text = ListAnswers [rang].getAnswer ();
					}
				}
			}

			geAnswers [i].GetComponent<AnswerControllerMatematicas3b> ().rowShow = i + 1;				
			StartCoroutine (WaitForStartAnimation (geAnswers [i], i * 0.5f));
			// Removing the drawn answer keeps each answer on exactly one duckling.
			ListAnswers.RemoveAt (rang);
		}
	}

	private IEnumerator WaitForStartAnimation (GameObject geDucklingAux, float sec)
	{
		yield return new WaitForSeconds (sec);
		AnimationDuckling (geDucklingAux);
	}

	#region QUESTIONS

	/// <summary>
	/// Passes the question through ResolveTextSize with 45, then through ReplaceString with "_",
	/// the chosen answer and "lime". It shows the result and writes it back to pregunta, so a later
	/// right hit in the same move starts from the updated text.
	/// </summary>
	private JugadaRespuestasGeneral ResetQuestion (JugadaRespuestasGeneral ListRespuestasAux, String val)
	{
		string sPregunta = ListRespuestasAux.pregunta;
		string respuesta = UtilsCustom.getInstance ().ResolveTextSize (sPregunta, 45);
		respuesta = UtilsCustom.getInstance ().ReplaceString (respuesta, "_", val, "lime");
		menuGames.menuGamesPanelGame.SetTextQuestion (respuesta);
		ListRespuestasAux.pregunta = respuesta;
		return ListRespuestasAux;
	}

	private void SetQuestion (string question)
	{
		menuGames.menuGamesPanelGame.SetTextQuestion (question);
	}

	#endregion

	/// <summary>
	/// Removes the move just played so it cannot be drawn again, then picks and shows a random
	/// remaining one. In bonus mode the timer is reset first, with a 10 s minimum.
	/// </summary>
	private void NextMoving ()
	{
		if (level5Bonus) {
			SetMinTimeExcersice (10f);
			geInstantiateProgressBarTimerGame.GetComponent<ProgressBarTimerGameController> ().ResetProgressTime ();
		}
		actualJugadaRespuestas.RemoveAt (move);
		move = UnityEngine.Random.Range (0, actualJugadaRespuestas.Count);			
		SetQuestion (actualJugadaRespuestas [move].pregunta);
		SetAnswers (actualJugadaRespuestas [move]);
	}

	/// <summary>
	/// Scores a hit on a duckling by its original answer index. A miss ends the round at once;
	/// right hits end it only when their count reaches the number of correct indices. Example:
	/// correct indices [0, 2] need two right hits, so after the first one only the question updates
	/// and the round goes on.
	/// </summary>
	public void OnClickButton (GameObject GEButton, int answerindex)
	{		
		AudioManager.PlayFX ("Golpe");
		Boolean fail = true;
		for (int i = 0; i < actualJugadaRespuestas [move].indicerespuestacorrecta.Count; i++) {
			if (actualJugadaRespuestas [move].indicerespuestacorrecta [i] == answerindex) {
				fail = false;
				totalRightsAnswers++;
				actualJugadaRespuestas [move] = ResetQuestion (actualJugadaRespuestas [move], actualJugadaRespuestas [move].respuestas [answerindex].ToString ());
				break;
			}
		}
		// Every hit duckling spins 720 degrees about y for 0.4 s, then drops 2 units once the spin
		// ends.
		LeanTween.cancel (GEButton);
		LeanTween.rotateAround (GEButton, new Vector3 (0, 1, 0), 720.0f, 0.4f).setEase (LeanTweenType.easeOutQuad);
		LeanTween.moveLocalY (GEButton, GEButton.transform.position.y - 2f, 0.2f).setDelay (0.4f);

		// fail is tested alongside the count, so a miss after a partial right answer still ends
		// the round.
		if (totalRightsAnswers == actualJugadaRespuestas [move].indicerespuestacorrecta.Count || fail) {
			if (fail) {
				FailExercise (GEButton);
			} else {
				RightPosition (GEButton);
			}
			totalRightsAnswers = 0;
			// Ducklings other than the hit one bob up 0.1 and then sink. They are told apart by
			// name, which SetAnswers makes unique within a move.
			foreach (GameObject geButtonAux in geAnswers) {
				if (!geButtonAux.name.Equals (GEButton.name)) {
					LeanTween.cancel (geButtonAux);
					LeanTween.moveLocalY (geButtonAux, geButtonAux.transform.position.y + 0.1f, 0.2f);
					LeanTween.moveLocalY (geButtonAux, geButtonAux.transform.position.y - 2f, 0.2f).setDelay (0.2f);
				}
			}
			// Timing is paused, and the ducklings are cleared 1.5 s later, after their drop tweens
			// have run.
			NextExercise (true);
			PauseGameTime (true);
			StartCoroutine (WaitForStartContinueExercise (1.5f));
		}
	}

	/// <summary>
	/// On levels 3 and 4 a right hit clears the slingshot's failShoot count. The lights switch to a
	/// 0.1 s blink until RestoreLights sets them back.
	/// </summary>
	public override void RightPosition (GameObject GEButton = null)
	{
		if (level == 3 || level == 4) {
			geInstantiateSlingShotBase.GetComponent<SlingShotControllerMatematicas3b> ().failShoot = 0;
		}
		AudioManager.PlayFX ("Hit");
		Instantiator.getInstance ().InstantiateObjectAtPosition (hitParticle, GEButton.transform.position);

		CancelInvoke ("ChangeLights");
		InvokeRepeating ("ChangeLights", 0f, 0.1f);
		base.RightPosition (GEButton);
	}

	/// <summary>
	/// Tweens are cancelled before destruction, so no pass callback runs for a duckling that is
	/// gone. Outside bonus mode, once exerciseNow equals exercise only startGame is set; otherwise
	/// the next move follows 0.5 s later.
	/// </summary>
	private IEnumerator WaitForStartContinueExercise (float sec)
	{
		yield return new WaitForSeconds (sec);			
		foreach (GameObject itemAnswer in geAnswers) {
			LeanTween.cancel (itemAnswer);
		}
		foreach (GameObject itemGameobject in geAnswers) {
			Instantiator.getInstance ().DestroyGameObjectByID (itemGameobject.GetInstanceID ());
		}
		RestoreLights ();
		if (!level5Bonus && exerciseNow == exercise) {
				startGame = true;
		} else {
			StartCoroutine (WaitForNextMoving (0.5f));
		}
	}

	private IEnumerator WaitForNextMoving (float sec)
	{
		yield return new WaitForSeconds (sec);
		ContinueGameTime ();
		NextMoving ();
	}

	/// <summary>
	/// On levels 3 and 4 each miss adds one to the slingshot's failShoot. The hit duckling's
	/// collider is disabled so it cannot be scored again, and the lights stay off until
	/// RestoreLights.
	/// </summary>
	public override void FailExercise (GameObject GEButton)
	{
		if (level == 3 || level == 4) {
			geInstantiateSlingShotBase.GetComponent<SlingShotControllerMatematicas3b> ().failShoot += 1;
		}
		AudioManager.PlayFX ("Fail");
		if (geInstantiateHeartController) {
			geInstantiateHeartController.GetComponent<HeartsController> ().RemoveLive ();
		}

		Instantiator.getInstance ().InstantiateObjectAtPosition (failParticle, GEButton.transform.position);
		GEButton.GetComponent<Collider2D> ().enabled = false;
		LeanTween.cancel (GEButton);
		LeanTween.moveLocalY (GEButton, GEButton.transform.position.y + 0.1f, 0.4f);
		LeanTween.moveLocalY (GEButton, GEButton.transform.position.y - 2f, 0.2f).setDelay (0.4f);
		LightsOff ();
		base.FailExercise (GEButton);
	}

	/// <summary>
	/// The base handling runs first. On a timeout every duckling sinks 1 unit, the lights go off
	/// and cleanup follows after 2.5 s. In every case the timer bar is reset and timing is
	/// unpaused.
	/// </summary>
	public override void NextExerciseBonus5Level (Boolean timeout, Boolean excersiceRight)
	{
		base.NextExerciseBonus5Level (timeout, excersiceRight);
		if (timeout) {
			PauseGameTime (false);
			base.NextExercise (false);
			Vibrate ();
			AudioManager.PlayFX ("Fail");
			foreach (GameObject itemAnswer in geAnswers) {
				LeanTween.cancel (itemAnswer);
				LeanTween.moveLocalY (itemAnswer, itemAnswer.transform.position.y + 0.1f, 0.4f);
				LeanTweenController.getInstance ().MoveObjectsDelay (itemAnswer, itemAnswer.transform.position.x, itemAnswer.transform.position.y - 1f, 0.5f, 0.4f, LeanTweenType.easeInCirc);
			}
			LightsOff ();
			StartCoroutine (WaitForStartContinueExercise (2.5f));
		}
		geInstantiateProgressBarTimerGame.GetComponent<ProgressBarTimerGameController> ().ResetProgressTime ();
		PauseGameTime (false);
	}

	/// <summary>
	/// Wave tweens are cancelled and the waves are put back at the positions saved in Start. The
	/// pause background that Start hid is shown again before the base exit runs.
	/// </summary>
	public override void ExitGame ()
	{
		if (moveWaves) {
			LeanTween.cancel (geWave1);
			LeanTween.cancel (geWave2);
			geWave1.transform.position = geWave1InitPos;
			geWave2.transform.position = geWave2InitPos;
		}

		AudioManager.Destroy ();
		Instantiator.getInstance ().DestroyAllGameObjects ();
		if (geBackGroundMenuPause != null) {
			geBackGroundMenuPause.SetActive (true);
		}
		base.ExitGame ();
	}

	/// <summary>
	/// Describes the move currently at index move.
	/// </summary>
	public override string getPlayDescription ()
	{
		return actualJugadaRespuestas [move].ToString ();
	}

}
