/*
 * Runs one level of a two-mode word game. Start loads the level's question pool, lays out the
 * hippo objects for the chosen difficulty and picks a mode from the level number. Mode 1 builds a
 * new Game1Lengua2a word to slice for each question, while mode 2 feeds one reused Game2Lengua2a
 * object a new answer string. Questions are drawn at random from actualJugadaRespuestas and
 * removed once played, so none repeats in a session. Correct, Fail and the bonus timeout each
 * pause the timer and start WaitForStartContinueExercise, which either loads the next question or
 * only sets startGame.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Linq;
using System;
using System.Collections.Generic;

public class LevelControllerLengua2a : LevelController {
	[Header ("GAME 1")]
	public GameObject geGame1;
	/// <summary>
	/// Current mode-1 word object; creatingnextword replaces it on each question, and
	/// DescartarPalabra and DestruirPalabraEn act on it.
	/// </summary>
	GameObject firstpart;

	[Header ("GAME 2")]
	public GameObject geGame2;
	/// <summary>
	/// Mode-2 object, created once in Start and reused for every question.
	/// </summary>
	GameObject secondpart;

	[Header ("PROGRESSBAR")]
	public GameObject progressBarTimerGame;
	GameObject GEInstantiateProgressBarTimerGame;

	[Header ("EFFECTS GAME")]
	public GameObject PrefabFlechas;
	public GameObject PrefabEfectoCortar;
	/// <summary>
	/// InicializarRecursos creates this slicing effect only in mode 1, so in mode 2 it stays null
	/// unless assigned in the Inspector.
	/// </summary>
	public GameObject EfectoCortar;

	[Header ("AUDIOS")]
	public AudioManager AudioManager;
	public AudioClip hitSound;
	public AudioClip failSound;
	public AudioClip gameMusic;               
	public AudioClip comerSound;
	public AudioClip cortarRamaSound;
	public AudioClip danzaHiposSound;
	public AudioClip lanzaObjetosSound;
	public AudioClip destroyWordSound;
	public AudioClip vomitarSound;

	[Header ("LIVES")]
	public GameObject GEInstantiateHeartController;
	public GameObject PrefabVidas;

	[Header ("BACKGROUND")]
	public Sprite sprtBackground;
	GameObject geBackGroundMenuPause;
	GameObject geBackGroundGame;

	/// <summary>
	/// Questions still playable this session: a filtered copy of prepareJugadaRespuestas, from
	/// which each question is removed once it has been played.
	/// </summary>
	List<JugadaRespuestasGeneral> actualJugadaRespuestas = new List<JugadaRespuestasGeneral> ();
	List<JugadaRespuestasGeneral> prepareJugadaRespuestas = new List<JugadaRespuestasGeneral> ();

	[Header ("SPECIFIC GAME")]
	public bool touch;
	GameObject h4pos;
	/// <summary>
	/// Start overwrites this with the mode chosen from the level number, so the Inspector value
	/// does not decide which mode runs.
	/// </summary>
	public bool typeGame2;
	public bool hippofaster;
	/// <summary>
	/// For mode 1 leveleasy wins over levelhard when filtering questions; if both are false, no
	/// word is created.
	/// </summary>
	public bool leveleasy = true;
	public bool levelhard;

	public override void Start () {
		base.Start ();
		startGame = true;
		geBackGroundMenuPause = GameObject.Find ("GEBackgroundMenuPause");
		if (geBackGroundMenuPause != null) {
			geBackGroundMenuPause.SetActive (false);
		}
		// A camera marker index of 5 is stepped back to 4 before the level begins.
		int currentPosInMap = CameraControllerGames.getInstance ().GetPositionMarker ();
		if (currentPosInMap == 5) {
			CameraControllerGames.getInstance ().moveToMarker (currentPosInMap - 1);
		}
		// Loads the full pool for this level; PrepareLevelQuestions filters it by tipo later.
		prepareJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[]{1}, loadCustomQuestion, false);

		GEInstantiateProgressBarTimerGame = Instantiate (progressBarTimerGame);
		// The progress bar keeps a reference back to this level object.
		GEInstantiateProgressBarTimerGame.GetComponent<ProgressBarTimerGameController> ().Level = gameObject;

		GameObject h1 = GameObject.Find ("h1");
		GameObject h2 = GameObject.Find ("h2");
		GameObject h3 = GameObject.Find ("h3");
		h4pos = GameObject.Find ("h4");
		// Easy layout: h1 to h3 go to fixed positions and angles, and h4 is hidden (sprite,
		// collider, child sprites) with its thought bubble off; ExitGame turns these back on.
		if(leveleasy){
			h1.transform.position = new Vector2 (-2.930493f, 53.49328f);
			h1.transform.rotation = Quaternion.Euler(0, 0, 134.93f);

			h2.transform.position = new Vector2 (3.314263f, 53.10604f);
			h2.transform.rotation = Quaternion.Euler(0, 0, 35.77498f);

			h3.transform.position = new Vector2 (-0.09285428f, 47.36454f);
			h3.transform.rotation = Quaternion.Euler(0, 0, 269.89f);
	
			h4pos.GetComponent<SpriteRenderer>().enabled = false;
			h4pos.GetComponent<BoxCollider2D> ().enabled = false;
			h4pos.GetComponent<HipposTrigger> ().DesactivarPensamiento ();
			if (h4pos.transform.childCount > 0) {
				foreach (Transform child in h4pos.transform) {
					if (child.GetComponent<SpriteRenderer> () != null) {
						child.GetComponent<SpriteRenderer> ().enabled = false;
					}
				}
			}
		}else{


			// Harder layout: four hippos at 90, 0, 270 and 180 degrees, with h4 made visible and
			// collidable again.
			h1.transform.position = new Vector2 (-0.0936549f, 54.84827f);
			h1.transform.rotation = Quaternion.Euler(0, 0, 90);

			h2.transform.position = new Vector2 (3.81913f, 50.98655f);
			h2.transform.rotation = Quaternion.Euler(0, 0, 0);

			h3.transform.position = new Vector2 (-0.1630005f, 47.04331f);
			h3.transform.rotation = Quaternion.Euler(0, 0, 270);

			h4pos.transform.position = new Vector2 (-3.81913f, 50.99851f);
			h4pos.transform.rotation = Quaternion.Euler(0, 0, 180);

			h4pos.GetComponent<SpriteRenderer>().enabled = true;
			h4pos.GetComponent<BoxCollider2D> ().enabled = true;
			if (h4pos.transform.childCount > 0) {
				foreach (Transform child in h4pos.transform) {
					if (child.GetComponent<SpriteRenderer> () != null) {
						child.GetComponent<SpriteRenderer> ().enabled = true;
					}
				}
			}
		}

		// Levels 1 and 3 always play mode 1 and levels 2 and 4 mode 2; any other level picks one
		// at random, because Range(0, 2) returns only 0 or 1.
		bool typegame = false;
		if (level == 1 || level == 3) {
			typegame = false;
		} else if (level == 2 || level == 4) {
			typegame = true;
		} else {
			int chooseType = UnityEngine.Random.Range (0, 2);
			if (chooseType == 1) {
				typegame = false;
			} else {
				typegame = true;
			}
		}
		typeGame2 = typegame;
		InicializarRecursos(typegame);
		// Mode 2 links its object back to this controller, and the camera size depends on whether
		// ads are shown.
		if (typegame) {
			secondpart = Instantiator.getInstance().InstantiateObject(geGame2);
			secondpart.GetComponent<Game2Lengua2a> ().lvl1lengua2 = this;
			secondpart.SetActive (true);

			if (SystemConfig.getInstance().ShowAds()) {
				Camera.main.transform.localPosition = new Vector3 (0, 51.72f, -8.1f);
				StartOrthographicCamera (4.03f);
			} else {
				StartOrthographicCamera (3.5f);
			}
		} else {
			// Mode 1 frames the camera on the background object, then swaps its sprite for
			// sprtBackground.
			GameObject backgroundGame = GameObject.Find ("backgroundGame");
			StartOrthographicCamera (backgroundGame);
			backgroundGame = GameObject.Find ("backgroundGame");
			backgroundGame.GetComponent<SpriteRenderer> ().sprite = sprtBackground;
		}

		// Runs last because it writes to secondpart and EfectoCortar, which the steps above
		// create.
		PrepareLevelQuestions ();
	}

	/// <summary>
	/// Sets up what both modes share. It moves the camera to the mode's marker, registers sounds
	/// and music, and spawns the slicing effect in mode 1 only. It also creates or reuses the
	/// hearts controller under this object and shows the cutting instruction only in mode 1.
	/// </summary>
	private void InicializarRecursos(bool game2 = false){
		GameObject marker;
		if (game2) {
			marker = GameObject.Find ("MarkerRepartir");
		} else {
			marker = GameObject.Find ("MarkerCortar");
		}
		Camera.main.transform.position = marker.transform.position;

		// The names added here are the keys later passed to PlayFX, such as DestroyWord in
		// DescartarPalabra.
		if (this.AudioManager == null) {
			this.AudioManager = GameObject.Find ("_AudioManager").GetComponent<AudioManager> ();
			this.AudioManager.AddFX ("Fail", this.failSound, 1f);
			this.AudioManager.AddFX ("Hit", this.hitSound, 1f);
			this.AudioManager.AddFX ("Comer", this.comerSound, 1f);
			this.AudioManager.AddFX ("CortarRama", this.cortarRamaSound, 1f);
			this.AudioManager.AddFX ("Danza", this.danzaHiposSound, 1f);
			this.AudioManager.AddFX ("Lanzar", this.lanzaObjetosSound, 1f);
			this.AudioManager.AddFX ("Vomitar", this.vomitarSound, 1f);
			this.AudioManager.AddFX ("DestroyWord", this.destroyWordSound, 1f);
			this.AudioManager.AddMusica (this.gameMusic);
			this.AudioManager.PlayMusica ();
		}
		if (EfectoCortar == null && !game2) {//Instanciar el efecto de cortar
			EfectoCortar = Instantiate (PrefabEfectoCortar);
		}
		if (GEInstantiateHeartController == null) {
			GEInstantiateHeartController = Instantiate (PrefabVidas);
		}
		// Parenting and linking run even when the hearts object already existed, so a pre-assigned
		// one also reports to this controller.
		GEInstantiateHeartController.transform.parent = gameObject.transform;		
		GEInstantiateHeartController.GetComponent<HeartsController> ().levelcontroller = this;

		// Both panels are hidden first, so mode 1 starts from a known state before its question
		// text is shown.
		menuGames.menuGamesPanelGame.HidePanelQuestion (true, true);
		if (!game2) {
			menuGames.menuGamesPanelGame.ShowPanelQuestion ();
			menuGames.menuGamesPanelGame.SetTextQuestion (LTController.getInstance ().getText ("lengua2a_text_CortarPalabras"));
		} else {
			menuGames.menuGamesPanelGame.HidePanelQuestion (true, true);
		}
	}

	/// <summary>
	/// Builds the playable pool for the chosen mode and difficulty, picks a random first question,
	/// hands it to that mode's object and then resumes the timer.
	/// </summary>
	private void PrepareLevelQuestions(){
		// Reseeds the global Random from its own output; every later Range call in this class
		// shares that generator.
		UnityEngine.Random.seed = UnityEngine.Random.Range (0, 10000);
		if (typeGame2) {
			if (level == 2) {
				// evitar que haya palabras agudas, porque para el nivel 2 no tiene sentido 
				for (int i = 0; i < prepareJugadaRespuestas.Count; i++) {
					if (prepareJugadaRespuestas [i].tipo != 4) {
						actualJugadaRespuestas.Add (prepareJugadaRespuestas [i]);
					}
				}
			} else {
				actualJugadaRespuestas.AddRange (prepareJugadaRespuestas);
			}
			// Range with an int maximum excludes that maximum, so move is a valid index whenever
			// the pool is non-empty.
			move = UnityEngine.Random.Range (0, actualJugadaRespuestas.Count);
			string[] letterhippposan = new string[actualJugadaRespuestas [move].pregunta.Length];
			for (int c = 0 ; c < actualJugadaRespuestas [move].pregunta.Length; c++) {
				letterhippposan [c] = actualJugadaRespuestas [move].pregunta [c].ToString ();	
			}
			// Joining the characters one by one gives back the pregunta text, e.g. "casa" becomes
			// c, a, s, a and then "casa"; that text, the question type and the difficulty flags go
			// to the mode-2 object.
			string playerAnswer = string.Join (string.Empty, letterhippposan);
			secondpart.GetComponent<Game2Lengua2a> ().typeQuestion = actualJugadaRespuestas [move].tipo;
			secondpart.GetComponent<Game2Lengua2a> ().leveleasy = leveleasy;
			secondpart.GetComponent<Game2Lengua2a> ().hippofaster = hippofaster;
			secondpart.GetComponent<Game2Lengua2a> ().SetAnswer (playerAnswer);
		}
		else if (leveleasy){
			for (int i = 0; i < prepareJugadaRespuestas.Count; i++) {
				if (prepareJugadaRespuestas [i].tipo != 4 && prepareJugadaRespuestas [i].tipo != 1) {
					actualJugadaRespuestas.Add (prepareJugadaRespuestas [i]);
				}
			}
			move = UnityEngine.Random.Range (0, actualJugadaRespuestas.Count);
			creatingnextword();
		}else if (levelhard) {
			for (int i = 0; i < prepareJugadaRespuestas.Count; i++) {
				if (prepareJugadaRespuestas [i].tipo != 1) {
					actualJugadaRespuestas.Add (prepareJugadaRespuestas [i]);
				}
			}
			move = UnityEngine.Random.Range (0, actualJugadaRespuestas.Count);
			creatingnextword();
		}else if(leveleasy == false && levelhard == false){
			Debug.Log("No difficult selected");
		}
		// The timer resumes in every branch, including when no difficulty is set.
		ContinueGameTime();
		if(EfectoCortar != null && EfectoCortar.activeSelf == false){
			EfectoCortar.SetActive (true);
		}
	}

	/// <summary>
	/// Creates a fresh mode-1 word for actualJugadaRespuestas[move], passing its letters one per
	/// element and its length, then derives the cut positions and the highlighted letters from the
	/// respuestas index list.
	/// </summary>
	private void creatingnextword(){
		firstpart = Instantiator.getInstance().InstantiateObject(geGame1);

		firstpart.GetComponent<Game1Lengua2a> ().lvl1lengua2 = this;
		firstpart.GetComponent<Game1Lengua2a> ().respuestas = actualJugadaRespuestas [move].pregunta.Select (c => c.ToString ()).ToArray ().ToList<object> ();
		firstpart.GetComponent<Game1Lengua2a> ().tamristra = actualJugadaRespuestas [move].pregunta.Length;
		if (actualJugadaRespuestas [move].tipo != 1) {
			List<int> ansidx = new List<int> ();
			bool first = true;
			// The first entry is skipped, and each later one minus 1 becomes a cut position; e.g.
			// respuestas ["0","2","4"] gives ansidx [1, 3].
			foreach(string idx in actualJugadaRespuestas [move].respuestas){
				int indexSeparation = int.Parse (idx);
				if (first) {
					first = false;
				} else {
					ansidx.Add (indexSeparation - 1);
				}
			}
			firstpart.GetComponent<Game1Lengua2a>().ansidx = ansidx;
			// With k = indicerespuestacorrecta[0], acentuar runs from respuestas[k] up to
			// respuestas[k+1], or to the end of the word when k is the last entry. For "casa" with
			// respuestas ["0","2"] and k = 1 there is no entry 2, so the range is 2 to 4, giving
			// [2, 3].
			List<int> acent = new List<int> ();
			int totallength = actualJugadaRespuestas [move].pregunta.Length;
			if ((actualJugadaRespuestas [move].respuestas.Count > actualJugadaRespuestas [move].indicerespuestacorrecta [0] + 1)) {
				totallength = int.Parse (actualJugadaRespuestas [move].respuestas [actualJugadaRespuestas [move].indicerespuestacorrecta [0] + 1].ToString());
			}
			for (int i = int.Parse (actualJugadaRespuestas [move].respuestas [actualJugadaRespuestas [move].indicerespuestacorrecta[0]].ToString()); i < totallength; i++) {
				acent.Add (i);
			}
			firstpart.GetComponent<Game1Lengua2a> ().acentuar = acent;
		} else {
			firstpart.GetComponent<Game1Lengua2a> ().ansidx = actualJugadaRespuestas [move].respuestas.OfType<int>().ToList();
			firstpart.GetComponent<Game1Lengua2a> ().acentuar = actualJugadaRespuestas [move].indicerespuestacorrecta;
		}
		// Non-null here, because creatingnextword is reached only in mode 1, where
		// InicializarRecursos creates the effect.
		EfectoCortar.SetActive (true);
	}

	/// <summary>
	/// Removes the question just played, picks another at random from what remains and hands it to
	/// the active mode. The bound check skips removal when move is stale, e.g. 0 on an empty pool.
	/// When nothing remains, no question is set up, but the timer still resumes.
	/// </summary>
	private void NextQuestionGame(){
		if (move < actualJugadaRespuestas.Count) {
			actualJugadaRespuestas.RemoveAt (move);
		}
		UnityEngine.Random.seed = UnityEngine.Random.Range (0, 10000);
		move = UnityEngine.Random.Range (0, actualJugadaRespuestas.Count);
		if (actualJugadaRespuestas.Count > 0) {
			if (typeGame2) {
				string[] letterhippposan = new string[actualJugadaRespuestas [move].pregunta.Length];
				for (int c = 0 ; c < actualJugadaRespuestas [move].pregunta.Length; c++) {
					letterhippposan [c] = actualJugadaRespuestas [move].pregunta [c].ToString ();	
				}
				string playerAnswer = string.Join (string.Empty, letterhippposan);
				secondpart.GetComponent<Game2Lengua2a> ().typeQuestion = actualJugadaRespuestas [move].tipo;
				secondpart.GetComponent<Game2Lengua2a> ().leveleasy = leveleasy;
				secondpart.GetComponent<Game2Lengua2a> ().hippofaster = hippofaster;
				secondpart.GetComponent<Game2Lengua2a> ().SetAnswer (playerAnswer);
			} else {
				if( EfectoCortar != null && EfectoCortar.activeSelf == false){
					EfectoCortar.SetActive (true);
				}
				creatingnextword();
			}
		}

		ContinueGameTime ();
	}

	/// <summary>
	/// A right answer counts the exercise, pauses the timer and continues after 1 second.
	/// </summary>
	public void Correct(){
		RightPosition ();
		NextExercise (true);
		PauseGameTime ();
		StartCoroutine (WaitForStartContinueExercise (1f));
	}

	/// <summary>
	/// A wrong answer counts a failed exercise and removes one heart. In mode 1 the word is also
	/// thrown apart and destroyed after 2.5 seconds, the same delay as the wait before continuing.
	/// </summary>
	public void Fail(bool PrimeraParte = true){
		FailExercise ();
		NextExercise (false);
		PauseGameTime ();
		if(!typeGame2){
			DescartarPalabra (true,2.5f);
		}
		StartCoroutine (WaitForStartContinueExercise (2.5f));
		if (GEInstantiateHeartController != null) {
			GEInstantiateHeartController.GetComponent<HeartsController> ().RemoveLive ();
		}
	}

	/// <summary>
	/// After the delay, it only sets startGame when outside level5Bonus and exerciseNow equals
	/// exercise; in every other case it loads the next question.
	/// </summary>
	IEnumerator WaitForStartContinueExercise(float sec){
		yield return new WaitForSeconds (sec);
		if (!level5Bonus && exerciseNow == exercise) {
			startGame = true;
		} else {
			NextQuestionGame ();
		}
	}

	/// <summary>
	/// Disables the word's help, throws its letters, plays the destroy sound and destroys the word
	/// after timeToDestroy seconds. With PrimeraParte true each direct child of wordgo is thrown;
	/// with false, each child's own children are thrown instead.
	/// </summary>
	public void DescartarPalabra(bool PrimeraParte = true, float timeToDestroy = 2.5f){
		if (firstpart != null && firstpart.GetComponent<Game1Lengua2a> () != null) {
			firstpart.GetComponent<Game1Lengua2a> ().DesactivarAyuda ();	
		}
		if (firstpart != null && firstpart.GetComponent<Game1Lengua2a> () != null) {
			if (firstpart.GetComponent<Game1Lengua2a> ().wordgo.transform.childCount > 0) {
				foreach (Transform child in firstpart.GetComponent<Game1Lengua2a> ().wordgo.transform) {
					if (PrimeraParte) {
						StartCoroutine (TirarFrutaEn (child, UnityEngine.Random.value * 0.2f));	
					} else {
						foreach (Transform child2 in child) {
							StartCoroutine (TirarFrutaEn (child2, UnityEngine.Random.value * 0.2f));
						}
					}
				}
			}
		}
		AudioManager.PlayFX ("DestroyWord");
		StartCoroutine (DestruirPalabraEn (timeToDestroy));
	}

	/// <summary>
	/// Makes a letter a free physics body. Turning off isKinematic lets forces and gravity act, and
	/// making the collider a trigger stops solid collisions. It then gets an impulse with x from -6
	/// to 0 (up to -5 minus up to 1), y from 0 to 10, and a torque of up to 500.
	/// </summary>
	IEnumerator TirarFrutaEn(Transform child, float secs){
		yield return new WaitForSeconds (0f);
		if (child != null && child.GetComponent<Rigidbody2D> () != null) {
			child.GetComponent<Rigidbody2D> ().isKinematic = false;
			child.GetComponent<BoxCollider2D> ().isTrigger = true;
			child.GetComponent<Rigidbody2D> ().AddForce (new Vector3 (UnityEngine.Random.value * -5f - UnityEngine.Random.value, UnityEngine.Random.value * 10f, 0f), ForceMode2D.Impulse);
			child.GetComponent<Rigidbody2D> ().AddTorque (UnityEngine.Random.value * 500f);
		}
	}

	/// <summary>
	/// After secs seconds, hands removal of the wrong word to the mode-1 object.
	/// </summary>
	IEnumerator DestruirPalabraEn(float secs){
		yield return new WaitForSeconds (secs);
		if (firstpart != null) {//Destruir la palabra todas las coineidencias
			firstpart.GetComponent<Game1Lengua2a> ().DestruirPalabraErronea ();
		}
	}

	/// <summary>
	/// On timeout the exercise counts as failed: the device vibrates, the mode-1 word is thrown
	/// away or the mode-2 fruit destroyed, and play continues after 2.5 seconds. In every case the
	/// progress bar restarts and the timer pauses until NextQuestionGame resumes it.
	/// </summary>
	public override void NextExerciseBonus5Level(bool timeout, bool excersiceRight){
		base.NextExerciseBonus5Level (timeout, excersiceRight);
		if (timeout) {
			NextExercise(false);
			Vibrate ();
			if(!typeGame2){
				DescartarPalabra (true, 2.5f);
			}
			if (secondpart != null && secondpart.GetComponent<Game2Lengua2a> ().fruit != null) {
				Instantiator.getInstance().DestroyGameObject (secondpart.GetComponent<Game2Lengua2a> ().fruit,0f);
			}
			StartCoroutine (WaitForStartContinueExercise (2.5f));
		}
		GEInstantiateProgressBarTimerGame.GetComponent<ProgressBarTimerGameController> ().ResetProgressTime ();
		PauseGameTime ();
	}

 	/// <summary>
 	/// Releases what this level created: audio manager, progress bar, hearts, every object spawned
 	/// through Instantiator, and the camera setup. It then re-enables h4 and the pause background,
 	/// which Start may have turned off, and only then calls the base exit.
 	/// </summary>
 	public override void ExitGame(){
		this.AudioManager.Destroy ();
		Destroy (GEInstantiateProgressBarTimerGame);
		Destroy (GEInstantiateHeartController);

		Instantiator.getInstance().DestroyAllGameObjects();

		StopOrthographicCamera ();
		h4pos.GetComponent<HipposTrigger> ().ActivarPensamiento ();
		h4pos.GetComponent<SpriteRenderer>().enabled = true;
		h4pos.GetComponent<BoxCollider2D> ().enabled = true;
		if (h4pos.transform.childCount > 0) {
			foreach (Transform child in h4pos.transform) {
				if (child.GetComponent<SpriteRenderer> () != null) {
					child.GetComponent<SpriteRenderer> ().enabled = true;
				}
			}
		}
		if (geBackGroundMenuPause != null) {
			geBackGroundMenuPause.SetActive (true);
		}
		base.ExitGame();
	}
}
