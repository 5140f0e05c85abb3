/*
 * Runs a tongue-aiming minigame in which a creature (bulgo) slides in from a random screen edge
 * and swings a tongue preview back and forth. The player taps to launch the tongue at one of
 * several segmented chains (tribelulas) whose body segments carry answer texts, while flying
 * enemies (picus) circle on looping iTween paths. Start loads the moves for the level, sets up
 * camera, audio and hearts, and calls LevelCustom, which picks a correct move, spawns enemies and
 * chains and calls InitBulgo. Hit controllers report back through Correct or Fail, which stop the
 * tongue, scatter the bugs and call EndBulgo; its coroutine chain ends in DestroyBulgo, which
 * clears everything and calls LevelCustom again. Update keeps chain segments trailing their head,
 * relabels segments when a chain turns, and drives the tongue swing and the stun shake through
 * flags shared with those methods.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Level1Lengua6 : LevelController {

	[Header("LIVES")]
	public GameObject GEHeartController;
	public GameObject GEInstantiateHeartController;

	[Header("PROGRESSBAR")]
	public GameObject progressBarTimerGame;
	GameObject GEInstantiateProgressBarTimerGame;

	[Header("AUDIOS")]
	public AudioManager AudioManager;
	public AudioClip hitSound;
	public AudioClip failSound;
	public AudioClip lenguetazoSound;
	public AudioClip moscasSound;
	public AudioClip vomitarSound;
	public AudioClip cogerEstrellaSound;
	public AudioClip salpicaduraEstrellaSound;
	public AudioClip gameMusic;

	[Header("EFFECTS GAME")]
	public GameObject hitEffect;
	public GameObject failEffect;

	[Header ("Tribelulas")]
	public GameObject geHeadTri;
	public GameObject geBackTri;
	public GameObject geTailTri;
	GameObject HeadTri;
	GameObject backTri;
	GameObject tailTri;
	GameObject GETextAnswer;
	public Tribelulas T;
	GameObject debugPathPoints;
	
	[Header("JUGADAS")] public List<JugadaRespuestasGeneral> actualJugadaRespuestas = new List<JugadaRespuestasGeneral>(); //jugada actual
	/// <summary>
	/// Target count of chains per round; LevelCustom keeps creating chains until TribelulasList
	/// reaches it.
	/// </summary>
	public int NumberOfTribelulas = 4;
	List<Tribelulas> TribelulasList = new List<Tribelulas>();
	
	/// <summary>
	/// Length of each chain's path array; MakingTriPath sets the last entry equal to the first so
	/// the looped path closes.
	/// </summary>
	public int TribelulasPathPoints = 4;

	public float TribelulasSpeed = 15f;

	/// <summary>
	/// Time.time when Start ran; Update subtracts it to get the seconds played in level 5.
	/// </summary>
	float startLevel5Game;
	float timeRealGame;
	/// <summary>
	/// In level 5 one extra enemy is added each time the whole-second play time reaches a multiple
	/// of this value, up to maxPicusLevel5.
	/// </summary>
	int timeToCreatePicusLevel5 = 25;
	int maxPicusLevel5 = 4;
	/// <summary>
	/// Latch that stops the level-5 enemy increment from repeating on every frame of the same
	/// matching second.
	/// </summary>
	bool cogido;

	public float TongueVelocity = 0.5f;
 
    [Header ("Parameters Bulgo")]
	public bool moveTongue;
	public float TongueInitVelocity;
	public bool bad;
	public bool good;
	bool moveBulgo;
	
    [Header ("Picus")]
	public int NumberOfPicus = 2;
	List<Picus> PicusList = new List<Picus> ();
    public Picus P;

    public int PicusPathPoints = 4;
    public float PicusSpeed = 15f;
    
    Vector3 normalSizeTribelulas;

    [Header ("GameObjects")]
    public GameObject geBulgo;
    public GameObject gePicus;
	GameObject bulgo;
	public GameObject bulgoTongue;

	[Header ("Stars")]
    public GameObject geStar;
	GameObject star;
    public GameObject geWater;

	bool showstar; //registrar action de boton pulsando y mostrar estrella

	[Header ("Others")]
	public bool touch; //si "touch" estas pulsando el boton
	GameObject fondo;
	public GameObject backGroundPrefab;
	GameObject instantiatedBackGround;
	Vector3 distance; //distancia del fondo
	/// <summary>
	/// Index into actualJugadaRespuestas of the current correct move; MoveString and the first
	/// chain of a round both read it.
	/// </summary>
	int i;
	GameObject geLevel;
	/// <summary>
	/// tipo of the move picked as correct for the current round; copied into every chain part's hit
	/// controller as jugadaCorrecta.
	/// </summary>
	int correctMove;
	int r; //random int

	public bool NoHaSidoPresionadoBulgo = true;
	public bool NoHaSidoSoltadaLengua = true;

	public Animator AnimacionLengua;
	public bool PresionandoBulgo; 
	public bool SoltandoLengua;
	public bool firstTouch;
	/// <summary>
	/// Either 1 or -1, chosen in each InitBulgo; flips the direction of the plus or minus 80 degree
	/// tongue swing in Update.
	/// </summary>
	int invertFactor = 1;
	
	int cuadranteBulgo;
	/// <summary>
	/// Z rotation chosen by BulgoInitPos for the current screen edge; InitBulgo applies it before
	/// computing the off-screen start point.
	/// </summary>
	float bulgoRotationAdjustment;
	Vector3 initPositionBulgo; // Variable para almacenar la posición inicial del bulgo


	/// <summary>
	/// Handle of the running countdown, so EndBulgo can stop it before the bulgo is repositioned.
	/// </summary>
	Coroutine countdownCoroutine;

	public GameObject markerTribelulasPosition;

	/// <summary>
	/// Seconds between a star appearing and its second splash, read by EsperarSalpicaduraEstrella.
	/// </summary>
	float TiempoEsperaEstrella;

    public override void Start() {

		startLevel5Game = Time.time;

        base.Start();

		// Start game
		startGame = true;

		// In the level-5 bonus mode the game timer is resumed right away.
		if (level5Bonus) {
			startGame = true;

			ContinueGameTime();
		}

		// Levels 1 and 2 use move sets 1 and 2, levels 3 and 4 share set 3, and level 5 mixes all
		// three sets.
		if (level == 1) {
			actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[]{1},loadCustomQuestion);
		}
		if (level == 2) {
			actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[]{2},loadCustomQuestion);
		}
		if (level == 3 || level == 4) {
			actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[]{3},loadCustomQuestion);
		}
		// The else pairs only with the level 5 test, so for every other level the number of
		// enemies equals the level number (level 3 gives 3 enemies); level 5 starts from the
		// inspector value and grows in Update.
		if (level == 5) {
			actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[]{1,2,3},loadCustomQuestion);
		}
		else {
			NumberOfPicus=level;
		}

		GEInstantiateProgressBarTimerGame = Instantiate(progressBarTimerGame);
		// The progress bar gets this level's GameObject so it can report back to it.
		GEInstantiateProgressBarTimerGame.GetComponent<ProgressBarTimerGameController> ().Level = gameObject;

		// The scene background sprite is cleared and replaced by the instantiated prefab, whose
		// first child is handed to StartOrthographicCamera.
		fondo = GameObject.Find ("fondo_level");
		fondo.GetComponent<SpriteRenderer> ().sprite = null;

		instantiatedBackGround = Instantiate (backGroundPrefab);
		StartOrthographicCamera(instantiatedBackGround.transform.GetChild(0).gameObject, true);

		// When ads are shown the camera is raised and zoomed in; this happens before distance is
		// taken, so that offset reflects the final camera position.
		if(SystemConfig.getInstance().ShowAds())
		{
			Camera.main.transform.localPosition = new Vector3(Camera.main.transform.localPosition.x, 15.66f, Camera.main.transform.localPosition.z);
			Camera.main.orthographicSize = 3.75f;	                	
		}
		
		// Only distance.z is used later, as the depth passed to every ViewportToWorldPoint call.
		distance = fondo.transform.position - Camera.main.transform.position;

		geLevel = GameObject.Find ("Level");

		menuGames.menuGamesPanelGame.HidePanelQuestion (true);

		// Level 5 has no hearts, so GEInstantiateHeartController stays null there and Fail skips
		// the life loss.
		if (level != 5) {
			GEInstantiateHeartController = Instantiate (GEHeartController);
			GEInstantiateHeartController.transform.parent = gameObject.transform;
			GEInstantiateHeartController.GetComponent<HeartsController> ().levelcontroller = this;
		}

		// The names registered here are the keys used by PlayFX and SetToggle throughout this
		// class; renaming one requires changing both sides.
		AudioManager = GameObject.Find ("_AudioManager").GetComponent<AudioManager> ();
		AudioManager.AddFX ("Fail", failSound);
		AudioManager.AddFX ("Hit", hitSound);
		AudioManager.AddFX ("Lenguetazo", lenguetazoSound);
		AudioManager.AddToggle ("Moscas", moscasSound, 0.02f);
		AudioManager.AddFX ("Vomitar", vomitarSound);
		AudioManager.AddFX ("CogerEstrella", cogerEstrellaSound);
		AudioManager.AddFX ("SalpicarEstrella", salpicaduraEstrellaSound, 0.1f);
		AudioManager.AddMusica (gameMusic);
		AudioManager.PlayMusica ();

		// Keeps the inspector value before InitBulgo overwrites both velocities from the
		// difficulty.
		TongueInitVelocity = TongueVelocity;
		menuGames.gePanelGame.SetActive (true);
		// Starts the first round; it relies on distance, geLevel and the audio set up above.
		LevelCustom (true);
    }

	// Update is called once per frame
	public override void Update () {

		// While waitToFinish is set only the else branch runs, freezing every chain head's iTween
		// path.
		if (!waitToFinish) {
			base.Update ();

			//Make move in Game
			if (menuGames.GetComponent<MenuGames> ().actualScreen == StatusMenuGames.Game) {
				// A tap needs both an active touch and a mouse-button-down event in the same
				// frame; OnClick then launches the tongue if the preview is showing.
				if (Input.touchCount > 0) {
					if (Input.GetMouseButtonDown (0)) {
						OnClick ();
					}
				}
			}

			if (level == 5) {
				// Worked example: at 25.4 s of play the whole-second value is 25, and 25 % 25 is
				// 0, so one enemy is added and cogido is set. Frames still at second 25 add
				// nothing, and at 26 the remainder is 1, so cogido resets. The new count takes
				// effect when LevelCustom builds the next round.
				timeRealGame = Time.time - startLevel5Game;
				if((int)timeRealGame%timeToCreatePicusLevel5 == 0 && (int)timeRealGame!=0 && cogido==false){
					cogido=true;
					if (NumberOfPicus < maxPicusLevel5) {
						NumberOfPicus=NumberOfPicus+1;
					}
					if (SystemConfig.getInstance().ModeDebug) {
						Debug.Log("Picus añadido");
					}

				}else if((int)timeRealGame%25 != 0 && cogido){
					cogido=false;
				}
			}

			// Lógica para verificar si hay algún toque en la pantalla
			int fingerCount = 0;
			// Touches count only once firstTouch is set; Canceled and Ended touches are ignored.
			foreach (var touch in Input.touches) {
				if (touch.phase != TouchPhase.Canceled && touch.phase != TouchPhase.Ended && firstTouch) {
					fingerCount++;
				}
			}

			// Si no hay toques en la pantalla
			if (fingerCount == 0 && firstTouch){
				// With firstTouch set and no finger down, the bulgo controller is told on every
				// frame that the button is released.
				bulgo.GetComponent<BulgoControllerLengua6>().NoButton();
			}

			for (int b = 0; b < TribelulasList.Count; b++) {

				// Tribelulas is a struct, so TriTemp is a copy; changes to its flags must be
				// written back into the list, as the FacingWords call below does.
				Tribelulas TriTemp = new Tribelulas ();
				TriTemp = TribelulasList [b];

				if (SystemConfig.getInstance().ModeDebug) {
					// These debug lines read path indexes 0 to 4 of each chain.
					Debug.DrawLine (TriTemp.tribelulaPath [0], TriTemp.tribelulaPath [1], Color.white);
					Debug.DrawLine (TriTemp.tribelulaPath [1], TriTemp.tribelulaPath [2], Color.green); 
					Debug.DrawLine (TriTemp.tribelulaPath [2], TriTemp.tribelulaPath [3], Color.yellow);
					Debug.DrawLine (TriTemp.tribelulaPath [3], TriTemp.tribelulaPath [4], Color.red);
					Debug.DrawLine (TriTemp.tribelulaPath [4], TriTemp.tribelulaPath [0], Color.black);
				}
				if (TriTemp.tribelula [0] != null) {
					// Segments are only rearranged while the chain container has no parent.
					if (TriTemp.tribelula [0].transform.parent.transform.parent == null) {

						// Each segment after the head is pulled to a fixed distance from the one
						// before it, along their current direction. With localScale.y 0.5 the gap
						// becomes 0.6 units, so the body trails the head as iTween moves it.
						for (int x = 0; x < TriTemp.tribelula.Length; x++) {
							if (x != 0) {
								Vector3 diff = TriTemp.tribelula [x].transform.position - TriTemp.tribelula [x - 1].transform.position;
								diff = diff.normalized * TriTemp.tribelula [x].transform.localScale.y * 1.2f;
								TriTemp.tribelula [x].transform.position = diff + TriTemp.tribelula [x - 1].transform.position;
							}
						}

						// Every segment but the last faces away from the next one; the tail uses
						// the reverse pair, with the tail flag for its own offset.
						for (int z = 0; z < TriTemp.tribelula.Length - 1; z++) {
							FacingSprite (TriTemp.tribelula [z], TriTemp.tribelula [z + 1], false);
						}
						FacingSprite (TriTemp.tribelula [TriTemp.tribelula.Length - 1], TriTemp.tribelula [TriTemp.tribelula.Length - 2], true);

						// Written back because FacingWords returns the updated struct copy.
						TribelulasList [b] = FacingWords (1f, TriTemp);
					}
				}
			}
			// Each cycle snaps the tongue to the bulgo angle minus 80 degrees (times
			// invertFactor), tweens it to plus 80 and back, and each leg takes TongueVelocity
			// seconds. For bulgo z 180 and invertFactor 1 it sweeps between 100 and 260 degrees.
			// The next cycle is armed only if touch is still false when the return leg ends.
			if (moveTongue && !touch) {
				moveTongue = false;
				bulgoTongue.transform.eulerAngles = new Vector3 (0, 0, bulgo.transform.localEulerAngles.z - 80*invertFactor);
				LeanTween.rotate (bulgoTongue.gameObject, new Vector3 (0, 0, bulgo.transform.localEulerAngles.z + 80*invertFactor), TongueVelocity).setOnComplete (() => {
					LeanTween.rotate (bulgoTongue.gameObject, new Vector3 (0, 0, bulgo.transform.localEulerAngles.z - 80*invertFactor), TongueVelocity).setOnComplete (() => {
						if (!touch) {
							moveTongue = true;
						}
					});
				});
			}

			// Stun shake set by EndBulgo on a bad hit: six 0.05 s moves staggered by 0.05 s delays
			// alternate between the current position plus and minus (0.05, 0.01). All targets are
			// computed from the position at this frame, with z set to 0.
			if (moveBulgo) {
				moveBulgo = false;
				LeanTween.move (bulgo, new Vector3 (bulgo.transform.position.x + 0.05f, bulgo.transform.position.y + 0.01f, 0), 0.05f);
				LeanTween.move (bulgo, new Vector3 (bulgo.transform.position.x - 0.05f, bulgo.transform.position.y - 0.01f, 0), 0.05f).setDelay (0.05f);
				LeanTween.move (bulgo, new Vector3 (bulgo.transform.position.x + 0.05f, bulgo.transform.position.y + 0.01f, 0), 0.05f).setDelay (0.1f);
				LeanTween.move (bulgo, new Vector3 (bulgo.transform.position.x - 0.05f, bulgo.transform.position.y - 0.01f, 0), 0.05f).setDelay (0.15f);
				LeanTween.move (bulgo, new Vector3 (bulgo.transform.position.x + 0.05f, bulgo.transform.position.y + 0.01f, 0), 0.05f).setDelay (0.2f);
				LeanTween.move (bulgo, new Vector3 (bulgo.transform.position.x - 0.05f, bulgo.transform.position.y - 0.01f, 0), 0.05f).setDelay (0.25f);
			}
		}else{
			// Stops the movement of letters when the player has lost the game
			for (int b = 0; b < TribelulasList.Count; b++) {
				Tribelulas TriTemp = new Tribelulas ();
				TriTemp = TribelulasList [b];
				if(TriTemp.tribelula[0].gameObject != null){
					iTween.Stop(TriTemp.tribelula[0].gameObject);
				}
			}
		}
	}

	/// <summary>
	/// Shows or hides the tongue preview by tweening the alpha of the tongue's first child.
	/// Existing tweens on that child are cancelled first, so a looping blink cannot fight a fade.
	/// Showing sets alpha to 0.5 and blinks between it and 1 every 0.2 s; hiding fades to 0 over
	/// 0.4 s and only then deactivates the tongue.
	/// </summary>
	public void ActivateTonguePrev(bool activate) {
		GameObject hijolengua = bulgoTongue.transform.GetChild(0).gameObject;
		LeanTween.cancel(hijolengua);
		if(activate) {
			bulgoTongue.SetActive(true);
			hijolengua.GetComponent<SpriteRenderer>().color = new Color(hijolengua.GetComponent<SpriteRenderer>().color.r, hijolengua.GetComponent<SpriteRenderer>().color.g, hijolengua.GetComponent<SpriteRenderer>().color.b, 0.5f);
			LeanTween.alpha(hijolengua, 1, 0.2f).setLoopPingPong();
		} else {
			LeanTween.alpha(hijolengua, 0, 0.4f).setOnComplete(()=> {
				bulgoTongue.SetActive(false);
			});
		}
	}	


	/// <summary>
	/// Points s1's first child along the vector from s2 to s1, measured in the XY plane: with s2 at
	/// (0,0) and s1 at (1,1) the child gets z 45 degrees. Non-tail segments get a world rotation;
	/// the tail uses its local rotation with 200 degrees subtracted. A zero vector, when both sit
	/// at the same spot, leaves the rotation as it was.
	/// </summary>
	void FacingSprite(GameObject s1, GameObject s2,bool tail) {

		Vector3 diff = s1.transform.position - s2.transform.position;
		diff=new Vector3 (diff.x, diff.y, 0);
		diff.Normalize ();

		if (diff != Vector3.zero) {
			float rot_z = Mathf.Atan2 (diff.y, diff.x) * Mathf.Rad2Deg;
			if(!tail){
				s1.transform.GetChild (0).eulerAngles = new Vector3 (0f, 0f, rot_z);
			}else{
				s1.transform.GetChild (0).localEulerAngles = new Vector3 (0f, 0f, rot_z - 200);
			}
		}
	}

	/// <summary>
	/// Relabels a chain's segments when its heading changes and returns the updated struct, which
	/// callers must store back. A head rotation between 110 and 260 degrees marks it as facing
	/// left, and the left and right flags make each relabel happen once per direction change.
	/// Facing left, segment i+1 shows answer i; facing right, the order reverses, so answers A, B,
	/// C read A, B, C in one case and C, B, A in the other. Texts still tweening are skipped.
	/// </summary>
	Tribelulas FacingWords(float sec, Tribelulas tribe) {
		if (tribe.tribelula [0].transform.GetChild(0).eulerAngles.z > 110 && tribe.tribelula [0].transform.GetChild(0).eulerAngles.z < 260) {
			if (!tribe.left) {
				tribe.left = true;

				if (tribe.right) {
					tribe.right = false;
				}
				for (int i = 0; i < actualJugadaRespuestas [tribe.idxjugada].respuestas.Count; i++) {
					if (tribe.tribelula [i + 1].transform.childCount > 0) {
						foreach (Transform t in tribe.tribelula [i + 1].transform) {
							if (t.gameObject.name.Equals ("answertext") && !LeanTween.isTweening(t.gameObject)) {
								GETextAnswer = t.gameObject;
								// Left relabel: the segment dips to 0.9 of normal size while the
								// text shrinks to zero, the text is swapped, and both grow back
								// after 0.4 s.
								LeanTween.scale(t.parent.gameObject,0.9f * normalSizeTribelulas,0.1f).setEase(LeanTweenType.easeInBack);
								Vector3 localScale = t.localScale;
								LeanTween.scale(t.gameObject, Vector3.zero, 0.1f).setEase(LeanTweenType.easeInBack);
								if (GETextAnswer.GetComponent<TextMesh> ()) {
									GETextAnswer.GetComponent<TextMesh> ().text = UtilsCustom.getInstance().ResolveTextSize(actualJugadaRespuestas [tribe.idxjugada].respuestas [i].ToString(),20);
								}
								// Regresa la escala a su estado actual más rápidamente
								LeanTween.scale(t.gameObject, localScale, 0.2f).setDelay(.4f).setEase(LeanTweenType.easeOutBack);
								LeanTween.scale(t.parent.gameObject,normalSizeTribelulas,0.4f).setDelay(.4f).setEase(LeanTweenType.easeOutBack);
							}
						}
					}
				}
			}
		}else if (!tribe.right) {
			tribe.right = true;

			if (tribe.left) {
				tribe.left = false;
			}
			// r walks the segments forward from 1 while i walks the answers backwards.
			int r = 1;
            for (int i = actualJugadaRespuestas [tribe.idxjugada].respuestas.Count - 1; i > -1; i--) {
				if (tribe.tribelula [r].transform.childCount > 0) {
					foreach (Transform t in tribe.tribelula [r].transform) {
						if (t.gameObject.name.Equals ("answertext") && !LeanTween.isTweening(t.gameObject)) {
							GETextAnswer = t.gameObject;
							// Right relabel: the text is hidden almost instantly and swapped, then
							// fades in over 0.4 s after a 0.4 s delay while the segment bounces
							// back to normal size.
							LeanTween.alpha(t.gameObject,0f,0.0005f);
							LeanTween.scale(t.parent.gameObject,0.9f * normalSizeTribelulas,0.1f).setEase(LeanTweenType.easeInBack);
							GETextAnswer.GetComponent<TextMesh> ().text = UtilsCustom.getInstance().ResolveTextSize(actualJugadaRespuestas [tribe.idxjugada].respuestas [i].ToString(),20);
							LeanTween.alpha(t.gameObject,1f,0.4f).setDelay(.4f);
							LeanTween.scale(t.parent.gameObject,normalSizeTribelulas,0.4f).setDelay(.4f).setEase(LeanTweenType.easeOutBack);
						}
					}
				}
				r++;
			}
		}
		return tribe;
	}

	/// <summary>
	/// Sets up a new round when the base class reports a pending exercise change. It picks a random
	/// move as the correct one, tops up enemies to NumberOfPicus and chains to NumberOfTribelulas,
	/// then resumes the timer and brings in a new bulgo. Lists that are already full are left as
	/// they are, which is why DestroyBulgo clears them first.
	/// </summary>
	void LevelCustom(bool nextword) {
		if (nextExerciseBLevel5 || exercise != exerciseNow) {
			if (nextword) {
				nextword = false;

				// i and correctMove stay fixed for the whole round; MoveString reads i to build
				// the question.
				i = Random.Range (0, actualJugadaRespuestas.Count);
				correctMove = actualJugadaRespuestas[i].tipo;

				if (PicusList.Count < NumberOfPicus) {
					while (PicusList.Count < NumberOfPicus) {
						CreatingEnemies ();
					}
				}

				if (TribelulasList.Count < NumberOfTribelulas) {

					while (TribelulasList.Count < NumberOfTribelulas) {
						// The first chain of a round carries the correct move. Later chains get a
						// random move, redrawn by NewIdx so its tipo lies in the same group as the
						// correct one, for example 7, 8 or 9 when correctMove is 8. Moves whose
						// tipo is outside these groups keep the first random pick.
						if (TribelulasList.Count != 0) {
							int triIndex = Random.Range (0, actualJugadaRespuestas.Count);
							switch (correctMove) {
							case 5: case 6: 
								//Si  i no está mal
								if (actualJugadaRespuestas [triIndex].tipo != 5 || actualJugadaRespuestas [triIndex].tipo != 6) {
									triIndex = NewIdx (correctMove, 5, 6, 0);
								}
								break;
							case 7: case 8: case 9:
								//Si  i no está mal
								if (actualJugadaRespuestas [triIndex].tipo != 7 || actualJugadaRespuestas [triIndex].tipo != 8 || actualJugadaRespuestas [triIndex].tipo != 9) {
									triIndex = NewIdx (correctMove, 7, 8, 9);
								}
								break;
							case 10: case 11:
								//Si  i no está mal
								if (actualJugadaRespuestas [triIndex].tipo != 10 || actualJugadaRespuestas [triIndex].tipo != 11) {
									triIndex = NewIdx (correctMove, 10, 11, 0);
								}
								break;
							case 12: case 13: case 14:
								//Si  i no está mal
								if (actualJugadaRespuestas [triIndex].tipo != 12 || actualJugadaRespuestas [triIndex].tipo != 13 || actualJugadaRespuestas [triIndex].tipo != 14) {
									triIndex = NewIdx (correctMove, 12, 13, 14);
								}
								break;
							case 15: case 16: case 17:
								//Si  i no está mal
								if (actualJugadaRespuestas [triIndex].tipo != 15 || actualJugadaRespuestas [triIndex].tipo != 16 || actualJugadaRespuestas [triIndex].tipo != 17) {
									triIndex = NewIdx (correctMove, 15, 16, 17);
								}
								break;
							case 18: case 19: case 20:
								//Si  i no está mal
								if (actualJugadaRespuestas [triIndex].tipo != 18 || actualJugadaRespuestas [triIndex].tipo != 19 || actualJugadaRespuestas [triIndex].tipo != 20) {
									triIndex = NewIdx (correctMove, 18, 19, 20);
								}
								break;
							case 21: case 22: case 23:
								//Si  i no está mal
								if (actualJugadaRespuestas [triIndex].tipo != 21 || actualJugadaRespuestas [triIndex].tipo != 22 || actualJugadaRespuestas [triIndex].tipo != 23) {
									triIndex = NewIdx (correctMove, 21, 22, 23);
								}
								break;
							}
							CreatingTribelulas (triIndex);
						} else {
							CreatingTribelulas (i);
						}
					}
				}

				ContinueGameTime ();

                InitBulgo (true);

			}
		}
	}

	/// <summary>
	/// Draws random indexes until the move's tipo equals n1, n2 or n3; an n3 of 0 marks a
	/// two-member group. The loop ends as soon as a matching entry is drawn, and the correct move's
	/// own entry matches.
	/// </summary>
	int NewIdx(int corrmov, int n1, int n2, int n3) {
		int index;
		if (n3 != 0) {
			index = Random.Range (0, actualJugadaRespuestas.Count);
			while (actualJugadaRespuestas [index].tipo != n1 && actualJugadaRespuestas [index].tipo != n2 && actualJugadaRespuestas [index].tipo != n3) {
				index = Random.Range (0, actualJugadaRespuestas.Count);
			}
		} else {
			index = Random.Range (0, actualJugadaRespuestas.Count);
			while (actualJugadaRespuestas [index].tipo != n1 && actualJugadaRespuestas [index].tipo != n2) {
				index = Random.Range (0, actualJugadaRespuestas.Count);
			}
		}
		return index;
	}

	// InitBulgo ahora puede usar la posición inicial almacenada en caso necesario
	void InitBulgo(bool instantiateNew = true) {
		// Only a fresh bulgo resets the tongue speed; repositioning through the countdown keeps
		// the current one.
		if (instantiateNew) {
			bulgo = Instantiate (geBulgo) as GameObject;
			bulgo.GetComponent<BulgoControllerLengua6> ().lvl1 = this;

			// The swing duration is a quarter or a half of the difficulty value: if
			// getActualDifficulty returns 2, each leg takes 0.5 s below difficulty 1 and 1 s
			// otherwise.
			if (difficulty < 1f) {
				TongueInitVelocity = getActualDifficulty() / 4;
				TongueVelocity = getActualDifficulty() / 4;
			} else {
				TongueInitVelocity = getActualDifficulty() / 2;
				TongueVelocity = getActualDifficulty() / 2;
			}
		}

		Vector3 bulgoPos = BulgoInitPos();
		float rotation = bulgoRotationAdjustment;
		bulgo.transform.rotation = Quaternion.Euler(new Vector3(0, 0, rotation)); // Ajustar la rotación del bulgo

		// The child named Tongue becomes bulgoTongue, which Update swings and ActivateTonguePrev
		// shows and hides.
		if (bulgo.gameObject.transform.childCount > 0) {
			foreach (Transform t in bulgo.transform) {
				if (t.transform.name.Equals("Tongue")){ // parte de la lengua del bulgo
					bulgoTongue = t.gameObject;
				}
			}
		}

		// Calcular y guardar la posición intermedia inicial del bulgo
		initPositionBulgo = bulgoPos + 2 * bulgo.transform.right; // Posición intermedia inicial
		bulgo.transform.position = initPositionBulgo;

		string str = MoveString();
		// The question line is a localized prompt in green followed by the text for the current
		// move's tipo.
		str = "<color=#09FF00>"+LTController.getInstance().getText("Lengua6a_innerQuestion")+"</color>\n"+str;
		
		menuGames.gePanelGame.GetComponent<MenuGamesPanelGame> ().SetTextQuestion (str);

		LeanTween.cancel (bulgo);
		LeanTween.move(bulgo, bulgoPos, 0.75f).setEase(LeanTweenType.easeOutBack);

		// A destroyed bulgo's Animator compares equal to null in Unity, so the reference is looked
		// up again for each new bulgo through the child path 0/0/0.
		if (AnimacionLengua == null && bulgo != null) {
			AnimacionLengua = bulgo.transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<Animator>();
			AnimacionLengua.Rebind();
		}
		LeanTween.cancel(bulgoTongue.gameObject); // Detener cualquier movimiento previo de la lengua
		ActivateTonguePrev (true); // Mostrar la previsualización
		moveTongue = true; // Habilitar el movimiento de la lengua
		// Picks the swing direction at random each time the bulgo is placed.
		invertFactor=Random.value > 0.5f ? 1 : -1;

		LeanTween.scale(bulgo, new Vector3(0.25f,0.25f,0.25f), 2.0f).setEase(LeanTweenType.easeInQuad).setLoopPingPong();

		// Iniciar la cuenta atrás para mover el bulgo a la siguiente posición
		countdownCoroutine = StartCoroutine(CountdownToChangeBulgoPosition(getActualDifficulty()));
	}

	// Espera el tiempo de dificultad y luego mueve el bulgo a la siguiente posición
	IEnumerator CountdownToChangeBulgoPosition(float timeToChange) {
		// After the difficulty delay, if the tongue has not been released, the bulgo slides back
		// out. InitBulgo(false) then places it at a new random edge and starts another countdown,
		// so the bulgo keeps relocating until a throw.
		yield return new WaitForSeconds(timeToChange);
		// Ocultar la previsualización

		if (!SoltandoLengua){
			ActivateTonguePrev (false);
			LeanTween.move(bulgo, initPositionBulgo, 0.5f).setEase(LeanTweenType.easeInBack);
			yield return new WaitForSeconds(1f);
			InitBulgo(false); // Reiniciar bulgo en la posición inicial almacenada
		}
	}
	
	IEnumerator WaitForCreatingStars(float sec) {
		// Calls CreatingStars after sec seconds.
		yield return new WaitForSeconds (sec);
		CreatingStars ();
	}

	// Extraemos la lógica para calcular la posición inicial del bulgo en un método independiente
	Vector3 BulgoInitPos() {
		// Integer Random.Range excludes its upper bound, so cuadranteBulgo is 0 to 4. Each case
		// picks a viewport point on the left, bottom or right edge, with any random height or
		// offset kept inside 0.15 to 0.6 or 0.85. It also picks a rotation that turns the bulgo's
		// local right outward from the screen.
		cuadranteBulgo = Random.Range (0, 5);
		Vector3 viewportPos;

		switch (cuadranteBulgo) {
			case 0: // fuera izquierda arriba
				viewportPos = new Vector3 (0f, Random.Range (0.15f, 0.6f), distance.z);
				bulgoRotationAdjustment = 180f;
				break;
			case 1: // fuera izquierda abajo
				viewportPos = new Vector3 (0f, 0f, distance.z);
				bulgoRotationAdjustment = 225f;
				break;
			case 2: // fuera abajo
				viewportPos = new Vector3 (Random.Range (0.15f, 0.85f), 0f, distance.z);
				bulgoRotationAdjustment = 270f;
				break;
			case 3: // fuera derecha abajo
				viewportPos = new Vector3 (1f, 0f, distance.z);
				bulgoRotationAdjustment = -45f;
				break;
			case 4: // fuera derecha arriba
				viewportPos = new Vector3 (1f, Random.Range (0.15f, 0.6f), distance.z);
				bulgoRotationAdjustment = 0f;
				break;
			default:
				viewportPos = new Vector3 (Random.Range (0.15f, 0.85f), 0f, distance.z);
				bulgoRotationAdjustment = 270f;
				break;
		}
		// distance.z gives the depth at which the viewport point is mapped into the world.
		Vector3 mov = Camera.main.ViewportToWorldPoint (viewportPos);
		return mov;		
	}
	
	/// <summary>
	/// Ends the bulgo's turn after a hit, a miss or a timeout. It stops the relocation countdown,
	/// then shows stunned eyes and starts the shake when bad is set, or plays the eat animation and
	/// happy eyes when good is set. It also shrinks and destroys any visible star. After 0.5 s
	/// FinishBulgo slides the bulgo out, and DestroyBulgo follows 1 s later and starts the next
	/// round.
	/// </summary>
	public void EndBulgo() {
		StopCoroutine (countdownCoroutine);
		if (bad) {
			if (bulgo.gameObject.transform.childCount > 0) {
				foreach (Transform t in bulgo.transform) {
					if (t.transform.name.Equals ("GroguiEyes")) { // ojos de aturdido
						if (t.gameObject.transform.childCount > 0) {
							foreach (Transform t2 in t.transform) {
								// Every child of GroguiEyes whose name starts with Ojo has its
								// renderer turned on.
								if (t2.transform.name.StartsWith ("Ojo")) {
									t2.GetComponent<SpriteRenderer> ().enabled = true;

								}
							}
						}
					}
				}
			}
			moveBulgo = true;
		}
		if (good) {
			if (bulgo.gameObject.transform.childCount > 0) {
				foreach (Transform t in bulgo.transform) {
					if (t.transform.name.Equals ("Tongue")){ // parte de la lengua del bulgo
						if (t.gameObject.transform.childCount > 0) {
							foreach (Transform t2 in t.transform) {
								// The eat trigger sits on the Good child of Tongue/TongueSprite.
								if (t2.transform.name.Equals ("TongueSprite")){ // Sprite de la lengua
									if (t2.gameObject.transform.childCount > 0) {
										foreach (Transform t3 in t2.transform) {
											if (t3.transform.name.Equals ("Good")){ // Parte del sprite de la lengua que se ve al tocar buena jugada
												t3.GetComponent<Animator>().SetTrigger("eat");
											}			
										}
									}
								}			
							}

						}
					} else if (t.transform.name.Equals ("HappyEyes")) { // ojos felices
						foreach (Transform t2 in t.transform) {
							if (t2.transform.name.StartsWith ("Ojo")) { //Ojos buenos
								t2.GetComponent<SpriteRenderer> ().enabled = true;
							}
						}
					}

				}
			}

		}

		// The star is cancelled, shrunk to zero over 0.5 s and destroyed after 0.1 s.
		if (showstar) {
			showstar = false;
			if (star.gameObject != null) {
				LeanTween.cancel (star.gameObject);
                LeanTween.scale (star, new Vector3 (0f, 0f, 0f), 0.5f).setEase (LeanTweenType.easeInExpo);
				StartCoroutine (DestroyingStars (.1f));
			}
		}

		StartCoroutine (FinishBulgo (.5f));
	}
				
	IEnumerator FinishBulgo(float sec) {
		// Waits, tweens the bulgo back to its off-screen start point over 0.5 s, and schedules its
		// destruction 1 s later.
		yield return new WaitForSeconds (sec);
		LeanTween.move(bulgo, initPositionBulgo, 0.5f).setEase(LeanTweenType.easeInBack);
		StartCoroutine(DestroyBulgo(1f));
	}

	/// <summary>
	/// Resets the per-turn flags and destroys the bulgo, every enemy, every chain container
	/// (reached through the head's parent) and the debug path markers. It then empties both lists,
	/// so LevelCustom(true) builds a complete new round.
	/// </summary>
	IEnumerator DestroyBulgo(float sec) {
		yield return new WaitForSeconds (sec);
		Destroy (bulgo);
		//Variables golpeado y cogiendo buenas
		PresionandoBulgo = false;
		SoltandoLengua = false;
		//Variables Pulsando
		touch = false;
		bad = false;
		good = false;

        for (int j = 0; j < PicusList.Count; j++)
        {
            Destroy (PicusList[j].picus.gameObject);
		}

		PicusList.Clear ();

		for (int j = 0; j < TribelulasList.Count; j++) {

			if (TribelulasList[j].tribelula[0] != null) {
				Destroy (TribelulasList [j].tribelula [0].transform.parent.gameObject);
			}
		}
		if (debugPathPoints != null) {
			Destroy (debugPathPoints);
		}
		TribelulasList.Clear ();

		LevelCustom (true);
	}

	// Picus
	void CreatingEnemies () {
		// P is a field because MakingPath(2) positions P.picus and fills P.PicusPath; the struct
		// added to PicusList is a separate copy.
		P = new Picus ();
		P.picus = Instantiate (gePicus) as GameObject;

		PicusList.Add (P);

		// Names run Picus1, Picus2 and so on, by list size.
		P.picus.name = "Picus" + PicusList.Count;
		P.picus.gameObject.GetComponent<BadHitControllerLengua6>().lvl1 = this;
		P.PicusPath = new Vector3[PicusPathPoints];
		P.ExitWay = new Vector3 (0, 0, 0);
		MakingPath (2);
		
		// The 1 s delay lets the LeanTween entrance from MakingPath finish. iTween then sends
		// ChangingPicusDelay to the Level object with P as argument, so that method name must stay
		// as it is.
		iTween.MoveTo (P.picus, iTween.Hash ("path", P.PicusPath, "speed", PicusSpeed, "easetype", "linear", "delay", 1.0f, "onComplete", "ChangingPicusDelay", "oncompleteparams", P, "onCompleteTarget", geLevel));

		AudioManager.SetToggle ("Moscas", true);
	}

	/// <summary>
	/// Replaces the one-shot path with the same path on loop; the path closes on itself because its
	/// last point equals its first.
	/// </summary>
	void ChangingPicusDelay(Picus Pi) {
		iTween.Stop (Pi.picus);
		iTween.MoveTo (Pi.picus, iTween.Hash ("path", Pi.PicusPath, "speed", PicusSpeed, "easetype", "linear", "loopType", "loop"));
	}

	/// <summary>
	/// Builds a path into P (type 2) or T (type 1). A coin flip picks the left or right side: the
	/// object is placed just off screen at viewport x -0.3 or 1.3 and tweened over 1 s to x 0.2 or
	/// 0.8. The height there is 0.5 to 0.8, and that point becomes path point 0.
	/// </summary>
	void MakingPath(int type) {
		Vector3 mov, mov2;
		float num = Random.Range (0.0f, 1.0f);
		// Convert.ToInt32 rounds, so num below 0.5 gives 0 and num above gives 1.
		int x = System.Convert.ToInt32 (num);
		float randomY = Random.Range (0.5f, 0.8f);

		if (x == 0) {
			mov = Camera.main.ViewportToWorldPoint (new Vector3 (0.2f, randomY, distance.z)); //first stopping point in screen
			mov2 = Camera.main.ViewportToWorldPoint (new Vector3 (-0.3f, 0.5f, distance.z)); //first stopping point out of screen
		} else {
			mov = Camera.main.ViewportToWorldPoint (new Vector3 (0.8f, randomY, distance.z));
			mov2 = Camera.main.ViewportToWorldPoint (new Vector3 (1.3f, 0.5f, distance.z));
		}
		if (type == 1) {
			T.tribelula [0].transform.position = mov2;
			LeanTween.move (T.tribelula [0], mov, 1.0f);
		} else if (type == 2) {
			P.picus.transform.position = mov2;
			LeanTween.move (P.picus, mov, 1.0f);
		}

		if (type == 1) {
			T.tribelulaPath [0] = mov;
		} else if (type == 2) {
			P.PicusPath [0] = mov;
		}

		if (type == 1) {
			// For type 1 each middle point must differ in height from the previous one by more
			// than 0.1, and the second middle point must lie at least 0.5 away horizontally from
			// the first.
			float previousY = 0f;
			float previousX = 0f;
			for (int i = 1; i < (TribelulasPathPoints - 1); i++) {

				num = Random.Range (0.1f, 0.9f);
				randomY = Random.Range (0.5f, 0.8f);

				if(i == 2 && num < previousX + 0.5f && num > previousX - 0.5f){
					while (num < previousX + 0.5f && num > previousX - 0.5f) {
						num = Random.Range (0.0f, 1.0f);
					}
				}

				if(previousY < randomY + 0.1f && previousY > randomY - 0.1f){
					while (previousY < randomY + 0.1f && previousY > randomY - 0.1f) {
						randomY = Random.Range (0.5f, 0.8f);
					}
				}
				if(previousY > randomY + 0.1f || previousY < randomY - 0.1f){	
					mov = Camera.main.ViewportToWorldPoint (new Vector3 (num, randomY, distance.z));
					T.tribelulaPath [i] = mov;
					previousY = randomY;
					previousX = num;

				}
			}
			T.tribelulaPath [TribelulasPathPoints - 1] = T.tribelulaPath [0]; //salida de la derecha-izquierda, top -1f
		} else if (type == 2) {
			// Enemy middle points are unconstrained random spots at viewport x 0.1 to 0.9 and
			// height 0.5 to 0.85; with four path points that is two random points between the
			// shared start and end.
			for (int i = 1; i < (PicusPathPoints - 1); i++) {
				num = Random.Range (0.1f, 0.9f);
				randomY = Random.Range (0.5f, 0.85f);
				mov = Camera.main.ViewportToWorldPoint (new Vector3 (num, randomY, distance.z));
				P.PicusPath [i] = mov;
			}
			P.PicusPath [PicusPathPoints - 1] = P.PicusPath [0];
		}
        
	}

	/// <summary>
	/// Scatters every free enemy and chain after a hit or a miss. Each free one stops its path,
	/// pulses its scale twice between 0.3 and its previous size, and gets an exit point just off
	/// the left or right edge at viewport height 0.8 to 2. Run moves them there 0.7 s later.
	/// Enemies with a parent, and chains whose container has a parent, are left alone.
	/// </summary>
	public void MovingAllBugs() {
		for (int j = 0; j < PicusList.Count; j++) {
			if (PicusList [j].picus.transform.parent == null)
			{
				iTween.Stop(PicusList[j].picus.gameObject);
				Vector3 MoveAway = PicusList[j].picus.transform.localScale;
				LeanTween.scale(PicusList[j].picus.gameObject, new Vector3(0.3f,0.3f,1.0f), 0.5f).setEase(LeanTweenType.easeOutElastic);
				LeanTween.scale(PicusList[j].picus.gameObject, MoveAway, 0.5f).setDelay(0.2f).setEase(LeanTweenType.easeOutElastic);
				LeanTween.scale(PicusList[j].picus.gameObject, new Vector3(0.3f,0.3f,1.0f), 0.5f).setDelay(0.4f).setEase(LeanTweenType.easeOutElastic);
				LeanTween.scale(PicusList[j].picus.gameObject, MoveAway, 0.5f).setDelay(0.6f).setEase(LeanTweenType.easeOutElastic);
				float num = Random.Range (0.0f, 1.0f);
				int x = System.Convert.ToInt32 (num);
				float randomY = Random.Range (0.8f, 2f);
				Vector3 PicM;
				if (x == 0) {
					PicM = Camera.main.ViewportToWorldPoint (new Vector3 (-0.3f, randomY, distance.z));
				} else {
					PicM = Camera.main.ViewportToWorldPoint (new Vector3 (1.3f, randomY, distance.z));
				}
				// Picus is a struct, so the exit point is set on a copy that is then stored back
				// into the list.
				Picus PicA = PicusList[j];
				PicA.ExitWay = PicM;
				PicusList[j] = PicA;
			}
		}
		for (int z = 0; z < TribelulasList.Count; z++) {			
			if (TribelulasList [z].tribelula [0].transform.parent.transform.parent == null) {
				iTween.Stop (TribelulasList [z].tribelula [0].gameObject);
				Vector3 MoveAway = TribelulasList [z].tribelula [0].transform.localScale;
				// All segments of a chain pulse toward the head's previous scale.
				for (int y = 0; y < TribelulasList [z].tribelula.Length; y++) {
					LeanTween.scale (TribelulasList [z].tribelula [y].gameObject, new Vector3 (0.3f, 0.3f, 1.0f), 0.5f).setEase (LeanTweenType.easeOutElastic);
					LeanTween.scale (TribelulasList [z].tribelula [y].gameObject, MoveAway, 0.5f).setDelay (0.2f).setEase (LeanTweenType.easeOutElastic);
					LeanTween.scale (TribelulasList [z].tribelula [y].gameObject, new Vector3 (0.3f, 0.3f, 1.0f), 0.5f).setDelay (0.4f).setEase (LeanTweenType.easeOutElastic);
					LeanTween.scale (TribelulasList [z].tribelula [y].gameObject, MoveAway, 0.5f).setDelay (0.6f).setEase (LeanTweenType.easeOutElastic);
				}
				float num = Random.Range (0.0f, 1.0f);
				int x = System.Convert.ToInt32 (num);
				float randomY = Random.Range (0.8f, 2f);
				Vector3 TriM;
				if (x == 0) {
					TriM = Camera.main.ViewportToWorldPoint (new Vector3 (-0.3f, randomY, distance.z));
				} else {
					TriM = Camera.main.ViewportToWorldPoint (new Vector3 (1.3f, randomY, distance.z));
				}
				Tribelulas TriA = TribelulasList [z];
				TriA.exitWay = TriM;
				TribelulasList [z] = TriA;
			}
		}

		StartCoroutine(Run(0.7f));
	}

	IEnumerator Run(float sec) {
		// Silences the fly loop at once. After sec seconds it tweens each remaining free enemy and
		// chain head to its exit point over 0.7 s.
		AudioManager.SetToggle ("Moscas", false);
		yield return new WaitForSeconds (sec);
		for (int i = 0; i < PicusList.Count; i++) {

			if (PicusList [i].picus != null) {
				if (PicusList [i].picus.transform.parent == null) {
					LeanTween.move (PicusList [i].picus.gameObject, PicusList [i].ExitWay, 0.7f);
				}
			}
		}

		for (int i = 0; i < TribelulasList.Count; i++) {
			if (TribelulasList [i].tribelula [0] != null) {
				if (TribelulasList [i].tribelula [0].transform.parent.transform.parent == null) {
					LeanTween.move (TribelulasList [i].tribelula [0].gameObject, TribelulasList [i].exitWay, 0.7f);
				}
			}
		}
		// A coroutine started by name can be stopped by name, so this cancels a pending second
		// star splash.
		StopCoroutine ("EsperarSalpicaduraEstrella");
	}

	//Crear Tribelulas
	void CreatingTribelulas(int idx) {
			// Builds one chain for move idx under a new container object: a head, one body segment
			// per answer and a tail, so tribelula holds answer count plus 2 entries (3 answers
			// give 5). Every part gets the chain's tipo as answerindex and the round's correctMove
			// as jugadaCorrecta, so hit controllers can compare the two. After the chain is added
			// it is labelled, given a path and sent along it.
			T = new Tribelulas ();

		GameObject go = new GameObject ();
		go.name = "tribelula" + TribelulasList.Count.ToString ();
		T.tribelula = new GameObject[actualJugadaRespuestas[idx].respuestas.Count + 2];
		T.tribelulaPath = new Vector3[TribelulasPathPoints];
		T.idxjugada = idx;
		T.left = false;
		T.right = false;

		HeadTri = (GameObject)Instantiate (geHeadTri);
		HeadTri.transform.parent = go.transform;
		HeadTri.name = "head";
		CircleCollider2D colider = HeadTri.AddComponent<CircleCollider2D> ();
		colider.isTrigger=false;
		T.tribelula [0] = HeadTri;
		HeadTri.GetComponent<AnswerControllerLengua6> ().answerindex = actualJugadaRespuestas[idx].tipo;
		HeadTri.GetComponent<BadHitControllerLengua6> ().jugadaCorrecta = correctMove;
		HeadTri.GetComponent<BadHitControllerLengua6> ().lvl1 = this;

		// The third chain of a round starts with its head turned 180 degrees.
		if (TribelulasList.Count == 2) {
			HeadTri.transform.eulerAngles = new Vector3 (0, 0, 180);
		}
		int x = 1;
		int index = -1;
		int resp=-1;
		// Only chains with more than three answers have a segment whose inner child stays active:
		// the one at index Count / 2, so 5 answers give index 2. With three or fewer answers resp
		// stays -1 and every segment's inner child is destroyed.
		if(actualJugadaRespuestas[idx].respuestas.Count>3){
			resp = actualJugadaRespuestas[idx].respuestas.Count/2;
		}
		// Answers are created from last to first, so segment 1 holds the last answer, the same
		// order FacingWords uses for a right-facing chain.
		for (int n = actualJugadaRespuestas[idx].respuestas.Count - 1; n > -1; n--) {
			backTri = (GameObject)Instantiate (geBackTri);
			backTri.name = actualJugadaRespuestas[idx].respuestas[n].ToString();
			backTri.transform.parent = go.transform;
			CircleCollider2D collider = backTri.AddComponent<CircleCollider2D> ();
			collider.isTrigger=false;
			backTri.GetComponent<AnswerControllerLengua6> ().answerindex = actualJugadaRespuestas[idx].tipo;
			backTri.GetComponent<BadHitControllerLengua6> ().jugadaCorrecta = correctMove;
			// SortingOrder starts at -1 and drops by 2 per segment (-1, -3, -5 and so on), with
			// the tail one step lower again, so each part draws behind the one before it.
			backTri.GetComponent<Reubicador> ().SortingOrder = index;
			backTri.GetComponent<BadHitControllerLengua6> ().lvl1 = this;
            		// Every body segment overwrites this value; FacingWords scales back to it
            		// after its relabel bounces.
            		normalSizeTribelulas = backTri.transform.localScale;

			//Cambio para que unicamente se ponga el texto en un objeto
			if(resp == n){
				backTri.transform.GetChild (0).GetChild(0).gameObject.SetActive(true);
			}else{
				Destroy(backTri.transform.GetChild (0).GetChild (0).gameObject);
			}

			T.tribelula [x] = backTri;
			// Initial positions are 0.3 units left of the previous part at y 0; Update re-spaces
			// them once the head moves.
			T.tribelula [x].transform.position = new Vector3 (T.tribelula [x - 1].transform.position.x - 0.3f, 0, 0);
			if (T.tribelula [x].transform.childCount > 0) {
				foreach (Transform t in T.tribelula [x].transform) {
					if (t.gameObject.name.Equals ("answertext") && !LeanTween.isTweening(t.gameObject)) {
						GETextAnswer = t.gameObject;
						GETextAnswer.GetComponent<TextMesh> ().text = UtilsCustom.getInstance().ResolveTextSize(actualJugadaRespuestas [idx].respuestas [n].ToString(),20);
					}
				}
			}
			x++;
			index = index - 2;
		}

		tailTri = (GameObject)Instantiate (geTailTri);
		tailTri.name = "tail";
		tailTri.transform.parent = go.transform;
		CircleCollider2D collider2 = tailTri.AddComponent<CircleCollider2D> ();
		collider2.isTrigger=false;
		tailTri.GetComponent<AnswerControllerLengua6> ().answerindex = actualJugadaRespuestas[idx].tipo;
		tailTri.GetComponent<BadHitControllerLengua6> ().jugadaCorrecta = correctMove;
		tailTri.GetComponent<Reubicador> ().SortingOrder = index;
		tailTri.GetComponent<BadHitControllerLengua6> ().lvl1 = this;
		T.tribelula [x] = tailTri;

		T.tribelula [x].transform.position = new Vector3 (T.tribelula [x - 1].transform.position.x - 0.3f, 0, 0);

		TribelulasList.Add (T);

		// FacingWords is called on the chain just added; the result is written back to its own
		// slot, Count - 1.
		if (TribelulasList.Count == 1) {
			TribelulasList [0] = FacingWords (1f, T);
		} else if (TribelulasList.Count == 2) {
			TribelulasList [1] = FacingWords (1f, T);
		} else {
			TribelulasList [TribelulasList.Count - 1] = FacingWords (1f, T);
		}

		MakingTriPath ();
		// As with enemies, the 1 s delay covers the LeanTween entrance in MakingTriPath, after
		// which ChangingTriDelay is sent to the Level object to loop the path.
		iTween.MoveTo (T.tribelula [0], iTween.Hash ("path", T.tribelulaPath, "speed", TribelulasSpeed, "easetype", "linear", "delay", 1.0f, "onComplete", "ChangingTriDelay", "oncompleteparams", T, "onCompleteTarget", geLevel));
	}

	/// <summary>
	/// Restarts the chain head on its path with looping; the rest of the body follows through
	/// Update.
	/// </summary>
	void ChangingTriDelay(Tribelulas Tri) {
		iTween.Stop (Tri.tribelula [0]);
		iTween.MoveTo (Tri.tribelula [0], iTween.Hash ("path", Tri.tribelulaPath, "speed", TribelulasSpeed, "easetype", "linear", "looptype", "loop"));			
	}

	/// <summary>
	/// Places the newest chain T off screen and tweens its head to path point 0 over 1 s. The first
	/// chain comes from the far left to viewport (0.2, 0.6 to 0.7), the third from the far right to
	/// (0.8, same height), and any other from above to (0.6, 0.8). The last path point is then set
	/// to point 0 so the looped path closes.
	/// </summary>
	void MakingTriPath() {

		Vector3 mov, mov2;
		float z = Random.Range (0.6f, 0.7f);

		if (TribelulasList.Count == 1) { //pos 1
			mov = Camera.main.ViewportToWorldPoint (new Vector3 (0.2f, z, distance.z)); // horizontal, vertical
			//pos 3
			mov2 = Camera.main.ViewportToWorldPoint (new Vector3 (-2.8f, 0.5f, distance.z));
		} else if (TribelulasList.Count == 3) {
			mov = Camera.main.ViewportToWorldPoint (new Vector3 (0.8f, z, distance.z));
			//pos 3
			mov2 = Camera.main.ViewportToWorldPoint (new Vector3 (2.8f, 0.5f, distance.z));
		} else {
			mov = Camera.main.ViewportToWorldPoint (new Vector3 (0.6f, 0.8f, distance.z));
			//pos 3
			mov2 = Camera.main.ViewportToWorldPoint (new Vector3 (0.5f, 2.8f, distance.z));
		}

		T.tribelula [0].transform.position = mov2;
		LeanTween.move (T.tribelula [0], mov, 1.0f);
		T.tribelulaPath [0] = mov;
		// The path pattern r (1 to 5) is drawn only for the first chain of a round, so later
		// chains use the same pattern; each pattern has separate fixed points for the first,
		// second and third chains.
		if (TribelulasList.Count == 1) {
			r = Random.Range (1, 6);
		}
		Paths(r);
		T.tribelulaPath [TribelulasPathPoints - 1] = T.tribelulaPath [0]; //salida de la derecha-izquierda, top -1f
	}

	/// <summary>
	/// Fills path points 1 to 4 of T from a fixed table selected by pattern n and by the current
	/// chain count; only counts 1 to 3 have entries.
	/// </summary>
	void Paths(int n) {
		switch (n) {
		case 1:
			if (TribelulasList.Count == 1) {
				T.tribelulaPath [1] = Camera.main.ViewportToWorldPoint (new Vector3 (0.3f, 0.5f, distance.z));
				T.tribelulaPath [2] = Camera.main.ViewportToWorldPoint (new Vector3 (0.35f, 0.25f, distance.z));
				T.tribelulaPath [3] = Camera.main.ViewportToWorldPoint (new Vector3 (0.1f, 0.3f, distance.z));
				T.tribelulaPath [4] = Camera.main.ViewportToWorldPoint (new Vector3 (0.15f, 0.4f, distance.z));
			} else if (TribelulasList.Count == 2) {
				T.tribelulaPath [1] = Camera.main.ViewportToWorldPoint (new Vector3 (0.35f, 0.65f, distance.z));
				T.tribelulaPath [2] = Camera.main.ViewportToWorldPoint (new Vector3 (0.4f, 0.5f, distance.z));
				T.tribelulaPath [3] = Camera.main.ViewportToWorldPoint (new Vector3 (0.5f, 0.4f, distance.z));
				T.tribelulaPath [4] = Camera.main.ViewportToWorldPoint (new Vector3 (0.7f, 0.55f, distance.z));
			} else if (TribelulasList.Count == 3) {
				T.tribelulaPath [1] = Camera.main.ViewportToWorldPoint (new Vector3 (0.5f, 0.25f, distance.z));
				T.tribelulaPath [2] = Camera.main.ViewportToWorldPoint (new Vector3 (0.8f, 0.3f, distance.z));
				T.tribelulaPath [3] = Camera.main.ViewportToWorldPoint (new Vector3 (0.9f, 0.4f, distance.z));
				T.tribelulaPath [4] = Camera.main.ViewportToWorldPoint (new Vector3 (0.85f, 0.55f, distance.z));
			}
			break;
		case 2:
			if (TribelulasList.Count == 1) {
				T.tribelulaPath [1] = Camera.main.ViewportToWorldPoint (new Vector3 (0.35f, 0.55f, distance.z));
				T.tribelulaPath [2] = Camera.main.ViewportToWorldPoint (new Vector3 (0.45f, 0.45f, distance.z));
				T.tribelulaPath [3] = Camera.main.ViewportToWorldPoint (new Vector3 (0.35f, 0.35f, distance.z));
				T.tribelulaPath [4] = Camera.main.ViewportToWorldPoint (new Vector3 (0.1f, 0.25f, distance.z));
			} else if (TribelulasList.Count == 2) {
				T.tribelulaPath [1] = Camera.main.ViewportToWorldPoint (new Vector3 (0.4f, 0.65f, distance.z));
				T.tribelulaPath [2] = Camera.main.ViewportToWorldPoint (new Vector3 (0.7f, 0.25f, distance.z));
				T.tribelulaPath [3] = Camera.main.ViewportToWorldPoint (new Vector3 (0.4f, 0.25f, distance.z));
				T.tribelulaPath [4] = Camera.main.ViewportToWorldPoint (new Vector3 (0.65f, 0.6f, distance.z));
			} else if (TribelulasList.Count == 3) {
				T.tribelulaPath [1] = Camera.main.ViewportToWorldPoint (new Vector3 (0.75f, 0.75f, distance.z));
				T.tribelulaPath [2] = Camera.main.ViewportToWorldPoint (new Vector3 (0.52f, 0.25f, distance.z));
				T.tribelulaPath [3] = Camera.main.ViewportToWorldPoint (new Vector3 (0.85f, 0.4f, distance.z));
				T.tribelulaPath [4] = Camera.main.ViewportToWorldPoint (new Vector3 (0.9f, 0.55f, distance.z));
			}
			break;
		case 3:
			if (TribelulasList.Count == 1) {
				T.tribelulaPath [1] = Camera.main.ViewportToWorldPoint (new Vector3 (0.3f, 0.7f, distance.z));
				T.tribelulaPath [2] = Camera.main.ViewportToWorldPoint (new Vector3 (0.4f, 0.5f, distance.z));
				T.tribelulaPath [3] = Camera.main.ViewportToWorldPoint (new Vector3 (0.2f, 0.3f, distance.z));
				T.tribelulaPath [4] = Camera.main.ViewportToWorldPoint (new Vector3 (0.1f, 0.4f, distance.z));
			} else if (TribelulasList.Count == 2) {
				T.tribelulaPath [1] = Camera.main.ViewportToWorldPoint (new Vector3 (0.3f, 0.25f, distance.z));
				T.tribelulaPath [2] = Camera.main.ViewportToWorldPoint (new Vector3 (0.4f, 0.25f, distance.z));
				T.tribelulaPath [3] = Camera.main.ViewportToWorldPoint (new Vector3 (0.6f, 0.5f, distance.z));
				T.tribelulaPath [4] = Camera.main.ViewportToWorldPoint (new Vector3 (0.7f, 0.6f, distance.z));
			} else if (TribelulasList.Count == 3) {
				T.tribelulaPath [1] = Camera.main.ViewportToWorldPoint (new Vector3 (0.5f, 0.3f, distance.z));
				T.tribelulaPath [2] = Camera.main.ViewportToWorldPoint (new Vector3 (0.8f, 0.35f, distance.z));
				T.tribelulaPath [3] = Camera.main.ViewportToWorldPoint (new Vector3 (0.9f, 0.5f, distance.z));
				T.tribelulaPath [4] = Camera.main.ViewportToWorldPoint (new Vector3 (0.85f, 0.6f, distance.z));
			}
			break;
		case 4:
			if (TribelulasList.Count == 1) {
				T.tribelulaPath [1] = Camera.main.ViewportToWorldPoint (new Vector3 (0.5f, 0.25f, distance.z));
				T.tribelulaPath [2] = Camera.main.ViewportToWorldPoint (new Vector3 (0.4f, 0.2f, distance.z));
				T.tribelulaPath [3] = Camera.main.ViewportToWorldPoint (new Vector3 (0.3f, 0.3f, distance.z));
				T.tribelulaPath [4] = Camera.main.ViewportToWorldPoint (new Vector3 (0.15f, 0.45f, distance.z));
			} else if (TribelulasList.Count == 2) {
				T.tribelulaPath [1] = Camera.main.ViewportToWorldPoint (new Vector3 (0.4f, 0.65f, distance.z));
				T.tribelulaPath [2] = Camera.main.ViewportToWorldPoint (new Vector3 (0.4f, 0.5f, distance.z));
				T.tribelulaPath [3] = Camera.main.ViewportToWorldPoint (new Vector3 (0.6f, 0.4f, distance.z));
				T.tribelulaPath [4] = Camera.main.ViewportToWorldPoint (new Vector3 (0.65f, 0.6f, distance.z));
			} else if (TribelulasList.Count == 3) {
				T.tribelulaPath [1] = Camera.main.ViewportToWorldPoint (new Vector3 (0.6f, 0.3f, distance.z));
				T.tribelulaPath [2] = Camera.main.ViewportToWorldPoint (new Vector3 (0.7f, 0.2f, distance.z));
				T.tribelulaPath [3] = Camera.main.ViewportToWorldPoint (new Vector3 (0.8f, 0.3f, distance.z));
				T.tribelulaPath [4] = Camera.main.ViewportToWorldPoint (new Vector3 (0.9f, 0.5f, distance.z));
			}
			break;
		case 5:
			if (TribelulasList.Count == 1) {
				T.tribelulaPath [1] = Camera.main.ViewportToWorldPoint (new Vector3 (0.38f, 0.5f, distance.z));
				T.tribelulaPath [2] = Camera.main.ViewportToWorldPoint (new Vector3 (0.4f, 0.35f, distance.z));
				T.tribelulaPath [3] = Camera.main.ViewportToWorldPoint (new Vector3 (0.15f, 0.28f, distance.z));
				T.tribelulaPath [4] = Camera.main.ViewportToWorldPoint (new Vector3 (0.15f, 0.5f, distance.z));
			} else if (TribelulasList.Count == 2) {
				T.tribelulaPath [1] = Camera.main.ViewportToWorldPoint (new Vector3 (0.7f, 0.65f, distance.z));
				T.tribelulaPath [2] = Camera.main.ViewportToWorldPoint (new Vector3 (0.65f, 0.5f, distance.z));
				T.tribelulaPath [3] = Camera.main.ViewportToWorldPoint (new Vector3 (0.45f, 0.55f, distance.z));
				T.tribelulaPath [4] = Camera.main.ViewportToWorldPoint (new Vector3 (0.4f, 0.7f, distance.z));
			} else if (TribelulasList.Count == 3) {
				T.tribelulaPath [1] = Camera.main.ViewportToWorldPoint (new Vector3 (0.6f, 0.28f, distance.z));
				T.tribelulaPath [2] = Camera.main.ViewportToWorldPoint (new Vector3 (0.8f, 0.3f, distance.z));
				T.tribelulaPath [3] = Camera.main.ViewportToWorldPoint (new Vector3 (0.9f, 0.5f, distance.z));
				T.tribelulaPath [4] = Camera.main.ViewportToWorldPoint (new Vector3 (0.85f, 0.6f, distance.z));
			}
			break;
		}

		// In debug mode one marker per path point 0 to 4 is placed under a shared pathPoints
		// object and named pattern-count - index; DestroyBulgo removes these markers.
		if (SystemConfig.getInstance().ModeDebug) {
			if (debugPathPoints == null) {
				debugPathPoints = new GameObject ("pathPoints");
			}
			for (int i = 0; i < 5; i++) {
				GameObject go;
				go = (GameObject)Instantiate (markerTribelulasPosition, T.tribelulaPath [i], Quaternion.identity);
				go.name = n + "-" + TribelulasList.Count.ToString () + " - " + i;
				go.transform.parent = debugPathPoints.transform;
			}
		}
	}
	
	/// <summary>
	/// Spawns a bonus star with a one-in-ten chance, when Random.Range(0, 10) equals 1, at viewport
	/// x 0.4 to 0.6 and height 0.55 to 0.7. It grows to 0.3 over 2 s while blinking, starts
	/// shrinking to zero at 1.7 s and spins 720 degrees over 8 s. Its hit controller receives a
	/// bonus type of 1 to 3, also used in its name. A splash plays now under the star, and again
	/// after TiempoEsperaEstrella if the star still exists.
	/// </summary>
	void CreatingStars() { //en medio de la pantalla
		int num = Random.Range (0, 10);
		if (num == 1) {
			showstar = true;
			float y = Random.Range (0.4f, 0.6f);
			float z = Random.Range (0.55f, 0.7f);
			Vector3 mov = Camera.main.ViewportToWorldPoint (new Vector3 (y, z, distance.z));
			int num2 = Random.Range (1, 4);
			star = (GameObject)Instantiate (geStar, mov, Quaternion.identity);
			LeanTween.scale(star, new Vector3(0.3f, 0.3f, 0.3f), 2.0f).setEase(LeanTweenType.easeOutExpo);
			LeanTween.alpha(star.gameObject, 0.5f, 0.3f).setRepeat(-1).setLoopPingPong();
			LeanTween.scale(star, new Vector3 (0f, 0f, 0f), 1.5f).setDelay(1.7f).setEase (LeanTweenType.easeInExpo);
			TiempoEsperaEstrella = 4.1f;
			// Started by name so Run can stop it by name.
			StartCoroutine("EsperarSalpicaduraEstrella");
			LeanTween.rotateAround (star, new Vector3 (0f, 0f, 1f), 720f, 8f).setEase (LeanTweenType.easeOutQuad);
			star.GetComponent<BadHitControllerLengua6>().lvl1 = this;
			star.GetComponent<BadHitControllerLengua6>().bonusType = num2;
			star.name = "Star" + num2;

			Instantiate(geWater, new Vector3 (mov.x, mov.y-0.2f, mov.z), Quaternion.identity); //efecto agua sobre punto final
			AudioManager.PlayFX ("SalpicarEstrella");
		}
	}
	
	/// <summary>
	/// Spawns the water effect at v3 and plays the splash sound.
	/// </summary>
	void Salpicar(Vector3 v3) {
			Instantiate(geWater, v3, Quaternion.identity);
			AudioManager.PlayFX ("SalpicarEstrella");
	}
	
	IEnumerator EsperarSalpicaduraEstrella() {
		yield return new WaitForSeconds(TiempoEsperaEstrella); //tiempo en el aire
		if (star != null) { //mientras no la cojan
			Salpicar(star.transform.position); //efecto agua sobre punto final
		}
	}
	
	/// <summary>
	/// Destroys the current star after sec seconds if it still exists.
	/// </summary>
	IEnumerator DestroyingStars(float sec) {
		yield return new WaitForSeconds (sec);
		if (star != null) {
			Destroy (star);
		}
	}

	/// <summary>
	/// Called on a correct hit: stops the tongue and ends the turn through PararLengua, then plays
	/// the hit feedback at Position and records the right answer. It pauses the timer, passing true
	/// in level 5, and advances with a success.
	/// </summary>
	public void Correct(Vector3 Position) {
		PararLengua();
		AudioManager.PlayFX ("Hit"); 
		Instantiate (hitEffect, Position, Quaternion.identity);
		RightPosition(null);
		PauseGameTime(level == 5);
		NextExercise (true);
	}

	/// <summary>
	/// Shared stop path for hits, misses and timeouts: fires the stop trigger only if the Animator
	/// is initialized, scatters the bugs and ends the bulgo's turn.
	/// </summary>
	public void PararLengua(){
		if(AnimacionLengua.isInitialized){
			AnimacionLengua.SetTrigger("stop");
		}
		MovingAllBugs();
		EndBulgo();
	}

	/// <summary>
	/// Called on a wrong hit: takes the same stop path as Correct, records the failure and advances
	/// without success. It plays the fail and vomit sounds and the effect, and removes a life when
	/// hearts exist.
	/// </summary>
	public void Fail(Vector3 Position) {
		PararLengua();
		FailExercise(null);
		NextExercise(false);
		PauseGameTime(level == 5);
		AudioManager.PlayFX ("Fail");
		AudioManager.PlayFX ("Vomitar");
		Instantiate (failEffect, Position, Quaternion.identity);
		if (GEInstantiateHeartController != null) {
			GEInstantiateHeartController.GetComponent<HeartsController> ().RemoveLive ();
		}
	}

	/// <summary>
	/// Tears down the round like DestroyBulgo but without starting a new one: the audio manager,
	/// star, bulgo, enemies and chains are removed and the motion flags cleared before the base
	/// class exits.
	/// </summary>
	public override void ExitGame() {
		AudioManager.Destroy ();
		//Detener estrella
		if (star != null) {
			if (star.gameObject != null) {
				LeanTween.cancel (star.gameObject);
                LeanTween.scale (star, new Vector3 (0f, 0f, 0f), 0.5f).setEase (LeanTweenType.easeInExpo);
				StartCoroutine (DestroyingStars (.5f));
			}
		}

		if (bulgo != null) {
			Destroy (bulgo);
		}
		touch = false;
		bad = false;
		good = false;

        for (int j = 0; j < PicusList.Count; j++)
        {
            Destroy (PicusList[j].picus.gameObject);
		}
		PicusList.Clear ();

		for (int j = 0; j < TribelulasList.Count; j++) {

			if (TribelulasList[j].tribelula[0] != null) {
				Destroy (TribelulasList [j].tribelula [0].transform.parent.gameObject);
			}
		}
		TribelulasList.Clear ();

		moveBulgo = false;
		moveTongue = false;

		base.ExitGame();
	}

	// Lo usa el boton de pausa para reanudar los eventos al salir de pausa
	public void RestoreStars() {
		// After 10 s the tongue swing speed goes back to the value set by InitBulgo, if it was
		// changed in the meantime.
		StartCoroutine (WaitForRestoreStars (10f));
	}

	IEnumerator WaitForRestoreStars(float sec) {
		yield return new WaitForSeconds (sec);
		if (TongueVelocity != TongueInitVelocity) {
			TongueVelocity = TongueInitVelocity;
		}
	}

	string MoveString () {

		// The localized key is built from the current move's tipo, so a move with tipo 8 reads
		// Lengua6a_textType8.
		string str = LTController.getInstance().getText("Lengua6a_textType" + actualJugadaRespuestas[i].tipo);
		return str;

	}

	void OnClick() {
		// A tap only launches the tongue while its preview is active, from InitBulgo until the
		// preview fade-out completes.
		if (bulgo != null && bulgoTongue != null && bulgoTongue.gameObject.activeSelf) {
			bulgo.GetComponent<BulgoControllerLengua6> ().LanzarLengua ();
		}
		
		
	}

	// Perder el juego por timeout en nivel bonus
	public override void NextExerciseBonus5Level(bool timeout, bool excersiceRight = false)
	{
		// base runs first; on timeout the turn is then treated as a miss.
		base.NextExerciseBonus5Level(timeout, excersiceRight);

		// A timeout sets the same flags as a released tongue that hit something bad, so EndBulgo
		// shakes the bulgo and the round restarts; the tongue tweens are cancelled before
		// PararLengua.
		if (timeout) {
		    PauseGameTime(false);
		    NextExercise(false);
		    Vibrate();
			firstTouch = false;
			SoltandoLengua = true;
			NoHaSidoSoltadaLengua = false;
			touch = true;
		    bad = true;
			PararPrevisualizacionLengua();
			PararLengua();
		}

		// Whether or not it timed out, the progress bar restarts and the timer runs again.
		GEInstantiateProgressBarTimerGame.GetComponent<ProgressBarTimerGameController>().ResetProgressTime();
		PauseGameTime(false);
	}

	/// <summary>
	/// Cancels any tween on the Tongue child, including the swing started in Update.
	/// </summary>
	private void PararPrevisualizacionLengua() {
		foreach (Transform t in bulgo.transform) {
			if (t.transform.name.Equals ("Tongue")){
				if(LeanTween.isTweening(t.gameObject)) {
					LeanTween.cancel(t.gameObject);
				}
			}
		}
	}

	/// <summary>
	/// Value type: copies taken from PicusList must be stored back after changes.
	/// </summary>
	public struct Picus{
		public GameObject picus;
		/// <summary>
		/// Closed loop: the last point equals the first.
		/// </summary>
		public Vector3[] PicusPath;
		public Vector3 ExitWay;
	}

	/// <summary>
	/// Value type like Picus; tribelula[0] is the head and the last entry is the tail, with one
	/// body segment per answer between them.
	/// </summary>
	public struct Tribelulas{
		public GameObject[] tribelula;
		public Vector3[] tribelulaPath;
		public Vector3 exitWay;
		/// <summary>
		/// Index into actualJugadaRespuestas of the move whose answers this chain shows.
		/// </summary>
		public int idxjugada;
		/// <summary>
		/// left and right record which order FacingWords last applied; at most one of them is true.
		/// </summary>
		public bool left;
		public bool right;
	}
}
