/*
 * Runs one level of a word game in which the player aims a hose at an answer box or at words in a
 * text, with the water stream following the pointer. Start fetches the moves and converts them
 * with ConvertPlay, then picks a mode in rand: the level number, or 1 to 3 at random on level 5.
 * It sets up the sprites, scoreboard, audio and effects, and chains WaitingForStartGame, SetText,
 * LoadQuestions and SetQuestion to open a round. KeyListener pointer events are checked by
 * CheckingBox in mode 1 or by CheckWordsLengua4a in other modes, and lead to RightPosition or
 * FailExercise. ChangeExercise, ResetText/CreatingWords or DestroyText then drop the used question
 * or text and draw the next one. The shared state is move (index into actualJugadaRespuestas),
 * randQ (index into jugadasDelTexto) and rand.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class Level1Lengua4a : LevelController {

	[Header("PROGRESSBAR")]
	public GameObject progressBarTimerGame;
	private GameObject GEInstantiateProgressBarTimerGame;
	//Efectos visuales
	[Header("EFFECTS GAME")]
	public GameObject RightEffect;
	public GameObject FailEffect;
	public GameObject geHojasEscondidas;
	public GameObject geEfectoSalpicadura;
	private GameObject geInstantiatedEfectoSalpicadura;
	private GameObject geInstantiatedManguera;
	private GameObject geInstantitedLiquid;
	private ParticleSystem lps;

	[Header("LIVES")]
	public GameObject GEHeartController;
	private GameObject GEInstantiateHeartController;
	//Audios FX
	[Header("AUDIOS")]
	public AudioManager AudioManager;
	public AudioClip hitSound;
	public AudioClip failSound;
	public AudioClip gameMusic;
	public AudioClip abreOjosSound;
	public AudioClip ambienteSound;
	public AudioClip chorroAguaSound;
	public AudioClip arbolSacudeSound;
	public AudioClip saleRespuestaSound;
	public AudioClip huyeRespuestaSound;

	[Header("SPECIFIC GAME")]
	public Sprite[] backgroundList = null;
	private GameObject background = null;
	private float distance;
	/// <summary>
	/// Play mode from 1 to 4. On levels other than 5 it equals the level. On level 5 it starts at 1
	/// to 3, and SetQuestion then remaps it from the drawn question's id through claveLvl.
	/// </summary>
	public int rand;

	private GameObject backTree;
	/// <summary>
	/// Indexed the same way as backgroundList.
	/// </summary>
	public Sprite[] treeList;

	private GameObject geInstantiatedText;
	/// <summary>
	/// Counter that names the words "Word0", "Word1" and so on. A value of zero marks the first
	/// word, which goes at the anchor position.
	/// </summary>
	private int wordNumber;

	//Respuestas
	[Header("ANSWERS")]
	public GameObject geAnswerLevel1;
	public GameObject geAnswerBox;
	public GameObject geMarcador;
	private GameObject geInstantiatedMarcador;
	public GameObject geBase;
	private GameObject geInstantiatedBase;
	private GameObject geInstantiatedAnswerBox;
	/// <summary>
	/// Boxes spawned by SetAnswer for the current question. It is cleared on each SetAnswer call
	/// and walked on timeout to remove the boxes.
	/// </summary>
	private List<GameObject> answerBoxes = new List<GameObject> ();
	//Resoluciones
	private GameObject Aciertos;
	private GameObject Total;
	private int indexTotal;
	/// <summary>
	/// Index of the current question in jugadasDelTexto. SetQuestion draws it, and Painting,
	/// SetAnswer, the click checks and ChangeExercise all read it.
	/// </summary>
	private int randQ;

	//Mouse
	[Header("MOUSE PC")]
	public Texture textureMouseNormalPC;
	public Texture textureMouseClickPC;
	/// <summary>
	/// Right edge x and baseline y of the last word placed. The next word is laid out from these
	/// values.
	/// </summary>
	private Vector2 lastWordPosition;

	public List<JugadaTextoLengua4a> actualJugadaRespuestas = new List<JugadaTextoLengua4a> ();
	public List<JugadaRespuestasGeneral> actualJugadaRespuestasNew = new List<JugadaRespuestasGeneral> ();
	/// <summary>
	/// Questions of the current text that fit the mode. LoadQuestions fills it, and ChangeExercise
	/// or CreatingWords remove an entry once its question is finished.
	/// </summary>
	private List<JugadaRespuestasLengua4a> jugadasDelTexto = new List<JugadaRespuestasLengua4a> ();

	private bool pressed;

	/// <summary>
	/// Count of words judged right for the current word question. EfectoPuntuaciones raises it, and
	/// RightPosition compares it with the number of answers.
	/// </summary>
	private int indexRightAnswer;

	/// <summary>
	/// Stored in Start after the sprites are set, so that ExitGame can put both objects back after
	/// the intro tweens moved them.
	/// </summary>
	private Vector3 positionTree;
	private Vector3 positionBackground;

	/// <summary>
	/// Maps a question id to a mode. Id 1 gives 1, ids 2-3 give 2, ids 4-6 give 3 and id 7 gives 4.
	/// </summary>
	private Dictionary<int,int> claveLvl = new Dictionary<int, int> ();

	/// <summary>
	/// The three pointer events drive the hose and the answer checks. OnDisable removes the same
	/// handlers, so a disabled level gets no callbacks.
	/// </summary>
	private void OnEnable() {
		// Suscribe to key event
		KeyListener.onLeftPressedWithGameObject += OnClickPressed;
		KeyListener.onLeftMovedWithGameObject += OnClickMove;
		KeyListener.onLeftReleasedWithGameObject += OnClickReleased;
	}

	// Desuscribe from key event
	private void OnDisable() {
		// Unsubscribe
		KeyListener.onLeftPressedWithGameObject -= OnClickPressed;
		KeyListener.onLeftMovedWithGameObject -= OnClickMove;
		KeyListener.onLeftReleasedWithGameObject -= OnClickReleased;
	}

	public override void Start () {
		base.Start ();

		// Fetches the moves of group 1, and ConvertPlay then fills actualJugadaRespuestas from
		// them.
		actualJugadaRespuestasNew = JugadasLevelsGeneral.getInstance ().LevelMoves (new int[] {1},loadCustomQuestion);

		ConvertPlay ();

		// CARGA EL FONDO CORRESPONDIENTE
		background = GameObject.Find ("fondo_level");
		backTree = GameObject.Find ("fondo_Arbol");

		// Level 1 takes sprite index 0. Level 5 waits until rand is known, further down.
		if(level!=5){
			background.GetComponent <SpriteRenderer>().sprite = backgroundList[level-1];
			backTree.GetComponent <SpriteRenderer>().sprite = treeList[level-1];
		}

		// Depth gap from the camera to the background plane. It is passed as z to every
		// ViewportToWorldPoint call so that spawned objects land in that plane.
		distance = (background.transform.position - Camera.main.transform.position).z;

		// Dictionary.Add throws on a key that already exists, so this must run only once per
		// instance.
		IdLevel ();

		//Aleatorio 1, 2 o 3
		if(level == 5){
			// The integer Random.Range excludes its upper bound, so this gives 1, 2 or 3.
			rand = Random.Range (1, 4);
		}else{
			rand = level;
		}
		// Word modes count hits on a scoreboard. Level 5 always gets one because SetQuestion can
		// switch it into a word mode. Aciertos and Total stay null when no scoreboard is spawned.
		if (rand != 1 || level==5) {

			//INSTANCIA AL MARCADOR
			if (SystemConfig.getInstance ().ShowAds ()) {
				// With ads the scoreboard sits at 90% of the viewport height. Otherwise y 1.5
				// places it above the top of the view until SetQuestion moves it.
				this.geInstantiatedMarcador = Instantiator.getInstance ().InstantiateObjectAtPosition (geMarcador, Camera.main.ViewportToWorldPoint (new Vector3 (0.5f, 0.9f, distance)));
			} else {
				this.geInstantiatedMarcador = Instantiator.getInstance ().InstantiateObjectAtPosition (geMarcador, Camera.main.ViewportToWorldPoint (new Vector3 (0.5f, 1.5f, distance)));
			}

			//Get Puntuaciones del marcador y puntuación total
			Aciertos = GameObject.Find ("Aciertos");
			Total = GameObject.Find ("Total");
		}

		background = GameObject.Find ("fondo_level");
		backTree = GameObject.Find ("fondo_Arbol");

		// On level 5, rand is 1 to 3 here, so the sprite indices are 0 to 2.
		if(level!=5){
			background.GetComponent <SpriteRenderer>().sprite = backgroundList[level-1];
			backTree.GetComponent <SpriteRenderer>().sprite = treeList[level-1];
		}else{
			background.GetComponent <SpriteRenderer>().sprite = backgroundList[rand-1];
			backTree.GetComponent <SpriteRenderer>().sprite = treeList[rand-1];
		}

		positionBackground = background.transform.position;
		positionTree = backTree.transform.position;

		//PROGRESS BAR SI LO HUBIERA
		if (this.GEInstantiateProgressBarTimerGame == null)
		{
			// The progress bar gets this level's GameObject so that it can call back into the
			// level.
			GEInstantiateProgressBarTimerGame = Instantiator.getInstance().InstantiateObject(progressBarTimerGame);
			//Enviamos al progressbar la referencia del padre que lo ha instanciado para poder ejecutar metodos del padre
			GEInstantiateProgressBarTimerGame.GetComponent<ProgressBarTimerGameController>().Level = this.gameObject;
		}

		//Corazones
		if(level!=5){
			if(this.GEInstantiateHeartController == null)
			{
				GEInstantiateHeartController = Instantiator.getInstance().InstantiateObject(GEHeartController);
				GEInstantiateHeartController.transform.parent = this.gameObject.transform;
				//Enviamos al heartcontroller la referencia de este padre
				GEInstantiateHeartController.GetComponent<HeartsController>().levelcontroller = this;
			}
		}


		//AUDIOS
		this.AudioManager= GameObject.Find("_AudioManager").GetComponent<AudioManager>();
		this.AudioManager.AddFX("Fail",failSound,1f);
		this.AudioManager.AddFX("Hit",hitSound,1f);
		this.AudioManager.AddToggle("FondoSound",ambienteSound,1f);

		this.AudioManager.AddFX("ArbolSacudeError",arbolSacudeSound,1f);
		this.AudioManager.AddToggle("SoltarAgua",chorroAguaSound,1f);

		this.AudioManager.AddFX("AbreOjosAcierto",abreOjosSound,1f);

		this.AudioManager.AddFX("SaleRespuesta",saleRespuestaSound,1f);
		this.AudioManager.AddFX("HuyeRespuesta",huyeRespuestaSound,1f);

		this.AudioManager.AddMusica(gameMusic);
		this.AudioManager.PlayMusica();

		this.AudioManager.SetToggle ("FondoSound",true);

		// The base object sits at 5% of the viewport height. WritingWordInBase shows the
		// instruction label on it.
		geInstantiatedBase = Instantiator.getInstance().InstantiateObjectAtPosition(geBase, Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 0.05f, distance)));

		// The hose and the liquid emitter are found in the scene by name. MovingHose uses both
		// every frame.
		geInstantiatedManguera = GameObject.Find ("Manguera");
		geInstantitedLiquid = GameObject.Find("FireLengua4");
		lps = geInstantitedLiquid.GetComponent<ParticleSystem> ();
		geInstantiatedEfectoSalpicadura = Instantiator.getInstance().InstantiateObject(geEfectoSalpicadura);

		// Gives the background and tree intro tweens 2 seconds before play starts.
		StartCoroutine (WaitingForStartGame (2f));

		// Key listener init
		KeyListener.StartKeyListener();
	}

	/// <summary>
	/// Fills claveLvl. For example, a question with id 5 makes rand 3 on level 5.
	/// </summary>
	private void IdLevel(){
		claveLvl.Add (1, 1);
		claveLvl.Add (2, 2);
		claveLvl.Add (3, 2);
		claveLvl.Add (4, 3);
		claveLvl.Add (5, 3);
		claveLvl.Add (6, 3);
		claveLvl.Add (7, 4);
	}

	/// <summary>
	/// Slides the background to local y 0, fades its first child and moves the tree to local y 0.5,
	/// all over sec. With ads the camera is then raised and narrowed before play starts and
	/// SetText(0) builds the first text.
	/// </summary>
	private IEnumerator WaitingForStartGame(float sec){
		LeanTween.moveLocalY (background, 0f, sec);
		LeanTween.alpha (background.transform.GetChild (0).gameObject, 0f, sec);
		LeanTween.moveLocalY (backTree, 0.5f, sec);

		yield return new WaitForSeconds (sec);

		if (SystemConfig.getInstance().ShowAds()){
			Camera.main.transform.localPosition = new Vector3(Camera.main.transform.localPosition.x, 15.43f, Camera.main.transform.localPosition.z);
			Camera.main.fieldOfView = 49f;
		}

		this.startGame = true;
		StartCoroutine (SetText (0));
	}

	/// <summary>
	/// Frame updates stop while waitToFinish is set. Otherwise the hose follows the pointer every
	/// frame.
	/// </summary>
	public override void Update () {
		if (!waitToFinish) {
			base.Update();
			MovingHose ();
		}
	}

	/// <summary>
	/// When the exercise count is reached, only startGame is set. Otherwise SetQuestion draws from
	/// the remaining questions, or moves on to a new text when none remain.
	/// </summary>
	private IEnumerator WaitForStartContinueExercise (float sec=0) { //espera sec segundos para hacer el siguiente ejercicio
		yield return new WaitForSeconds (sec);

		if (exerciseNow == exercise) {
			this.startGame = true;
		} else {
			SetQuestion ();
		}
	}

	/// <summary>
	/// Builds a text round. LoadQuestions picks move and fills jugadasDelTexto, and SetQuestion
	/// picks randQ before layout because ConvertWord needs the current question.
	/// </summary>
	private IEnumerator SetText(float sec){
		yield return new WaitForSeconds (sec);

		LoadQuestions ();

		wordNumber = 0;

		SetQuestion ();

		List<GameObject> Words = new List<GameObject> ();

		//Creamos un objeto vacio en el que indicaremos la posición de inicio de escritura
		geInstantiatedText = Instantiator.getInstance ().InstantiateEmptyObject ();
		// The parent is named after the text's id and acts as the top-left anchor for the word
		// layout.
		geInstantiatedText.name = "Text" + actualJugadaRespuestas [move].id;

		if (SystemConfig.getInstance().ShowAds()){
			geInstantiatedText.transform.position = Camera.main.ViewportToWorldPoint (new Vector3 (0.17f, 0.65f, distance));
		}else{
			geInstantiatedText.transform.position = Camera.main.ViewportToWorldPoint (new Vector3 (0.17f, 0.75f, distance));
		}


		// Splits on single spaces, so double spaces give empty pieces. The Trim check below skips
		// those.
		string[] split = actualJugadaRespuestas [move].texto.Split (new char[] { ' ' });

		BoxCollider2D collider2d = null;
		GameObject geInstantiatedWord = null;

		//Calculo de los límites de pantalla
		float screenLimit = Camera.main.ViewportToWorldPoint (new Vector3 (1 - 0.15f, 0.7f, distance)).x;
		
		foreach (string s in split) {
			if (s.Trim () != string.Empty) {

				//Instanciamos y le damos nombre al gameobject
				geInstantiatedWord = Instantiator.getInstance ().InstantiateObject (geAnswerLevel1);
				geInstantiatedWord.name = "Word" + wordNumber;
				//Lo asignamos como hijo del panel de las palabras.
				geInstantiatedWord.transform.parent = geInstantiatedText.transform;

				Destroy (geInstantiatedWord.GetComponent<OutlineText> ());

				// Words are shown through ConvertWord in mode 4, and on level 5 when the drawn
				// question has id 7.
				if(rand == 4 || (level==5 && jugadasDelTexto[randQ].id == 7)){
					geInstantiatedWord.GetComponent<TextMesh>().text = GetComponent<NoAccentsLengua4a>().ConvertWord(s, jugadasDelTexto[randQ]);
				}else{
					geInstantiatedWord.GetComponent<TextMesh>().text = s;
				}				

				// Each word gets a trigger collider that starts disabled. WordColliders turns it
				// on later for modes other than 1.
				collider2d = geInstantiatedWord.AddComponent<BoxCollider2D>();
				collider2d.isTrigger = true;
				collider2d.enabled = false;

				if (wordNumber == 0) {
					geInstantiatedWord.transform.position = geInstantiatedText.transform.position;
				} else {
					//Controlar el cambio de línea antes de salir de los límites.
					if (lastWordPosition.x + geInstantiatedWord.transform.position.x + geInstantiatedWord.GetComponent<Renderer> ().bounds.size.x * 0.5f > screenLimit) {
						geInstantiatedWord.transform.position = new Vector3 (geInstantiatedText.transform.position.x + geInstantiatedWord.GetComponent<Renderer> ().bounds.size.x * 0.5f - 0.8f, lastWordPosition.y - 0.5f, 0);
					} else {
						// Example: previous right edge x 2 and word width 1 give a centre of 2 +
						// 0.5 + 0.1 = 2.6.
						geInstantiatedWord.transform.position = new Vector3 (lastWordPosition.x + geInstantiatedWord.GetComponent<Renderer> ().bounds.size.x * 0.5f + 0.1f, lastWordPosition.y, 0);
					}
				}

				// Stores the right edge, not the centre. A centre of 2.6 with width 1 stores x
				// 3.1.
				lastWordPosition = new Vector3(geInstantiatedWord.transform.position.x + geInstantiatedWord.GetComponent<Renderer>().bounds.size.x * 0.5f, geInstantiatedWord.transform.position.y, 0);

				// Tilts each word by a random angle within ±2.5 degrees.
				geInstantiatedWord.transform.eulerAngles = new Vector3 (0, 0, Random.Range (-2.5f, 2.5f));

				Words.Add (geInstantiatedWord);
				// Starts at zero scale so that the staggered tween below pops it in.
				geInstantiatedWord.transform.localScale = Vector3.zero;

				wordNumber++;

			}

		}

		if (rand != 4) {
			GetComponent<NoAccentsLengua4a> ().CleanWordsUsed ();
		}

		// Staggers the words by 0.05 s each. With 10 words the last starts at 0.45 s and delayAnt
		// ends at 0.5, so the text controller starts at 0.55 s.
		float delayAnt = 0f; //a menor delay, mas rapido conjuga las palabras

		foreach (GameObject go in Words) {
			LeanTween.scale (go, Vector3.one, 0.3f).setEase (LeanTweenType.easeOutBack).setDelay (delayAnt);
			delayAnt = delayAnt + 0.05f;
		}
		//Para que la ultima palabra tenga mas delay
		StartCoroutine (WaitToInitHidingWords (delayAnt+0.05f));

		// Word colliders are needed only when words are the targets. Mode 1 uses answer boxes
		// instead.
		if (rand != 1) {
			WordColliders (true);
		}
		
		//Reanudamos el tiempo
		ContinueGameTime();
	}

	/// <summary>
	/// Adds the TextControllerLengua4a only once per text parent, but calls Init again on every
	/// rebuild.
	/// </summary>
	private IEnumerator WaitToInitHidingWords(float secs){
		yield return new WaitForSeconds (secs);

		if (!geInstantiatedText.GetComponent<TextControllerLengua4a> ()) {
			geInstantiatedText.AddComponent<TextControllerLengua4a> ();
		}

		geInstantiatedText.GetComponent<TextControllerLengua4a> ().Init (this);
	}

	private void LoadQuestions(){

		// When every text has been used, the moves are fetched again and converted before a text
		// is drawn.
		if(actualJugadaRespuestas.Count == 0) {
			actualJugadaRespuestasNew = JugadasLevelsGeneral.getInstance ().LevelMoves(new int[]{1},loadCustomQuestion);
			ConvertPlay ();
		}
		// Draws a random text. The text is removed from the list only by DestroyText, once all its
		// questions are used.
		move = Random.Range (0, actualJugadaRespuestas.Count);

		// Level 5 takes every question of the text that has answers, whatever its id. If none
		// qualify, LoadQuestions calls itself to draw again, and the text just drawn stays in the
		// list.
		if (level == 5) {
			for (int a = 0; a < actualJugadaRespuestas[move].miListadoRespuestas.Count; a++) {
					if(actualJugadaRespuestas[move].miListadoRespuestas[a].respuestas.Count != 0){
						jugadasDelTexto.Add (actualJugadaRespuestas [move].miListadoRespuestas [a]);
					}
			}
			if (jugadasDelTexto.Count == 0) {
				LoadQuestions();
			}
		} else {
			// Modes other than 5 keep only their own ids: mode 1 takes id 1, mode 2 ids 2-3, mode
			// 3 ids 4-6 with answers, and mode 4 id 7.
			if (rand == 1) {
				for (int a = 0; a < actualJugadaRespuestas[move].miListadoRespuestas.Count; a++) {
						if(actualJugadaRespuestas[move].miListadoRespuestas[a].id == 1){
							jugadasDelTexto.Add (actualJugadaRespuestas [move].miListadoRespuestas [a]);
						}
				}
			} else if (rand == 2) {
				for (int a = 0; a < actualJugadaRespuestas[move].miListadoRespuestas.Count; a++) {
					if (actualJugadaRespuestas [move].miListadoRespuestas [a].id == 2 || actualJugadaRespuestas [move].miListadoRespuestas [a].id == 3) {
						jugadasDelTexto.Add (actualJugadaRespuestas [move].miListadoRespuestas [a]);
					}
				}
			} else if (rand == 3) {
				for (int a = 0; a < actualJugadaRespuestas[move].miListadoRespuestas.Count; a++) {
					if (actualJugadaRespuestas [move].miListadoRespuestas [a].id == 4 || actualJugadaRespuestas [move].miListadoRespuestas [a].id == 5 || actualJugadaRespuestas [move].miListadoRespuestas [a].id == 6) {
						if(actualJugadaRespuestas[move].miListadoRespuestas[a].respuestas.Count != 0){
							jugadasDelTexto.Add (actualJugadaRespuestas [move].miListadoRespuestas [a]);
						}
					}
				}
			} else if (rand == 4) {
				for (int a = 0; a < actualJugadaRespuestas[move].miListadoRespuestas.Count; a++) {
					if (actualJugadaRespuestas [move].miListadoRespuestas [a].id == 7) {
						jugadasDelTexto.Add (actualJugadaRespuestas [move].miListadoRespuestas [a]);
					}
				}
			}
		}
	}

	/// <summary>
	/// With questions left, it draws one, places the scoreboard, sets colours and starts either the
	/// boxes or the word counters. With none left, it tears down the text.
	/// </summary>
	private void SetQuestion(){
		if (jugadasDelTexto.Count > 0) {
			
			randQ = Random.Range (0, jugadasDelTexto.Count);

			// Id 1 questions show their prompt in the panel. Other ids hide the panel and lower
			// the scoreboard to 1.02 when there are no ads.
			if (jugadasDelTexto [randQ].id == 1) {
				if (geInstantiatedMarcador != null) {
					if (SystemConfig.getInstance().ShowAds()){
						geInstantiatedMarcador.transform.position = Camera.main.ViewportToWorldPoint (new Vector3 (0.5f, 0.9f, distance));
					}else{
						geInstantiatedMarcador.transform.position = Camera.main.ViewportToWorldPoint (new Vector3 (0.5f, 1.5f, distance));
					}
				}

				menuGames.menuGamesPanelGame.SetTextQuestion (jugadasDelTexto[randQ].pregunta);
			} else {
				menuGames.menuGamesPanelGame.HidePanelQuestion (true,true);
				if (geInstantiatedMarcador != null) {
					
					if (SystemConfig.getInstance().ShowAds()){
						geInstantiatedMarcador.transform.position = Camera.main.ViewportToWorldPoint (new Vector3 (0.5f, 0.9f, distance));
					}else{
						geInstantiatedMarcador.transform.position = Camera.main.ViewportToWorldPoint (new Vector3 (0.5f, 1.02f, distance));
					}
				}
			}
			// Keeps the mode from before the level 5 remap, so a switch from boxes to words can
			// turn the word colliders on.
			int randOld = rand;

			if(level == 5){
				//para que se ponga en sintonia con el id del jugadasdeltexto
				rand = claveLvl [jugadasDelTexto [randQ].id];
			}

			Painting ();

			// Id 1 spawns answer boxes after 1 s. Other ids reset the scoreboard to 0 hits and a
			// total equal to the answer count, then show it after 0.3 s.
			if (jugadasDelTexto [randQ].id == 1) {
				StartCoroutine (SetAnswer (1));
			} else {
				//Set que calcula el número de respuestas que le quedan al marcador antes de terminar.
				indexRightAnswer = 0;
				Aciertos.GetComponent<TextMesh> ().text = indexRightAnswer.ToString ();
				indexTotal = jugadasDelTexto [randQ].respuestas.Count;
				Total.GetComponent<TextMesh> ().text = indexTotal.ToString ();
				StartCoroutine (ResetPuntuaciones (0.3f,false));

				if (randOld == 1) {
					WordColliders (true); //Activar los añadidos en el faro
				}
			}
		} else {
			//Eliminar el div de la pregunta
			if (rand == 1) {
				menuGames.menuGamesPanelGame.SetTextQuestion (string.Empty);
			}
			DestroyText ();
		}
	}

	/// <summary>
	/// Shrinks and disables every word, destroys the parent after 0.3 s, and removes the text so it
	/// is not drawn again until the list is refetched. A new text is built 0.5 s later.
	/// </summary>
	private void DestroyText(){
				if (geInstantiatedText != null) {
						foreach (Transform child in geInstantiatedText.transform) {
								if (child.name.StartsWith ("Word")) {
										if (child.GetComponent<Collider2D> ()) {
												child.GetComponent<Collider2D> ().enabled = false;
										}
										LeanTween.cancel (child.gameObject);
										LeanTween.scale (child.gameObject, Vector3.zero, 0.3f).setEase (LeanTweenType.easeInBack);
								}
						}

						Instantiator.getInstance ().DestroyGameObject (geInstantiatedText, 0.3f);
						actualJugadaRespuestas.RemoveAt (move);
						StartCoroutine (SetText (0.5f));
				}
		}

	/// <summary>
	/// Spawns one box per answer at a random viewport position. Box index i is what CheckingBox
	/// compares with the stored correct index.
	/// </summary>
	private IEnumerator SetAnswer(float sec){
		yield return new WaitForSeconds (sec);
		GameObject box = null;
		GameObject box1 = null;
		answerBoxes.Clear ();
		for (int i = 0; i<jugadasDelTexto [randQ].respuestas.Count; i++) {
			float randx = Random.Range (0.3f, 0.8f);
			float randy = 0f;
			if (SystemConfig.getInstance().ShowAds()){
				randy = Random.Range (0.2f, 0.7f);
			}else{
				randy = Random.Range (0.3f, 0.8f);
			}

			box = Instantiator.getInstance ().InstantiateObjectAtPosition (geAnswerBox, Camera.main.ViewportToWorldPoint (new Vector3 (randx, randy, distance)));
			box.GetComponent<MovingBoxLengua4a> ().lvlController = this;
			box.GetComponent<AnswerControllerLengua4a>().answerindex = i;
			box.name = "AnswerBox" + i;

			// Each later box is linked both ways with the first box and given sorting orders 1 and
			// 4. With more than two boxes, the first box ends up linked to the last one.
			if (i == 0) {
				box1 = box;
			} else {
				box.GetComponent<MovingBoxLengua4a> ().otherBox = box1;
				box1.GetComponent<MovingBoxLengua4a> ().otherBox = box;
				box.GetComponent<MovingBoxLengua4a> ().forceSortingOrder = 1;
				box1.GetComponent<MovingBoxLengua4a> ().forceSortingOrder = 4;
			}

			//Asignamos la respuesta al texto 3D
			box.GetComponentInChildren<TextMesh> ().text = UtilsCustom.getInstance().ResolveTextSize(jugadasDelTexto [randQ].respuestas [i],20);

			// Answers longer than 20 characters get a smaller font and a larger box.
			if (jugadasDelTexto [randQ].respuestas [i].Length > 20) {
				box.GetComponentInChildren<TextMesh> ().fontSize = 34;
				box.GetComponent<MovingBoxLengua4a> ().principalScale = new Vector3(1.5f,1.5f,0);
				box.GetComponentInChildren<TextMesh> ().transform.localScale = new Vector3(0.6f,0.6f,0);
			}
			geInstantiatedAnswerBox = box;
			answerBoxes.Add (box);

			// The full, unresized answer also goes into the Mouth/answertext child.
			foreach (Transform child in box.transform) {
				if (StringCompare.IsEqual (child.name, "Mouth")) {
					foreach (Transform child1 in child) {
						if (StringCompare.IsEqual (child1.name, "answertext")) {
							//Aqui Le asignamos la respuesta
							#pragma warning disable

							child1.GetComponent<TextMesh> ().text = jugadasDelTexto [randQ].respuestas [i];
							#pragma warning restore
						}
					}
				}
			}
		}

	}

	/// <summary>
	/// Aims the hose at the pointer, sizes the water stream to reach it and moves the splash there.
	/// </summary>
	private void MovingHose(){
		Vector3 worldMousePosition = Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, distance));
		Vector2 v2MousePosition = new Vector2 (worldMousePosition.x, worldMousePosition.y);
		//Encontrar el Angulo de game object hasta el mouse.
		float angle = Mathf.Atan2 ((v2MousePosition).x - geInstantiatedManguera.transform.position.x, (v2MousePosition).y - geInstantiatedManguera.transform.position.y);
		float angulo = angle * Mathf.Rad2Deg;

		//Aplicamos el angulo que ha girado la manguera
		geInstantiatedManguera.transform.eulerAngles = new Vector3 (0, 0, -angulo);

		//Angulo necesario para el liquido.
		float angleLiquido = angle * Mathf.Rad2Deg;


		//MODO CERAMICA
		Vector3 target = new Vector3(v2MousePosition.x, v2MousePosition.y , 0);
		
		float liquidDistance = Vector3.Distance(target, geInstantitedLiquid.transform.position);
		
		
		// increase all particles lifetime
		var particles = new ParticleSystem.Particle[lps.particleCount + 1];
		var count = lps.GetParticles(particles);
		
		for(int i = 0; i < count; i++)
		{
			particles[i].startLifetime = liquidDistance / lps.startSpeed;
		}
		
		// reset with new lifetime;
		lps.SetParticles(particles, count);
		geInstantiatedEfectoSalpicadura.transform.position = worldMousePosition;

		//Aplica un poco de trigonometria para calcular el angulo.
		geInstantitedLiquid.transform.eulerAngles = new Vector3 (angleLiquido - 90, 90, 0);

	}

	/// <summary>
	/// Runs on every press. It starts the looping water sound, plays the particle system together
	/// with its children and turns on the splash emitter.
	/// </summary>
	private void Fire(){

		this.AudioManager.SetToggle("SoltarAgua",true);

		lps.Play (true);
		geInstantiatedEfectoSalpicadura.GetComponent<ParticleEmitter> ().emit = true;

	}

	/// <summary>
	/// Stops the stream, its sound and the splash. The particle system is null-checked first.
	/// </summary>
	private void StopFire(){

		if (lps != null) {
			lps.Stop();
		}

		this.AudioManager.SetToggle("SoltarAgua",false);

		geInstantiatedEfectoSalpicadura.GetComponent<ParticleEmitter> ().emit = false;
	}

	/// <summary>
	/// Picks a stream colour and an instruction label for each question id from 1 to 7, and shows
	/// the label on the base after 0.3 s.
	/// </summary>
	private void Painting(){
		if (jugadasDelTexto [randQ].id == 1) {
			lps.startColor = Color.cyan;
			StartCoroutine (WritingWordInBase (LTController.getInstance ().getText ("instruction_lengua4a_text_Responde"), Color.cyan, 0.3f));
		} else if (jugadasDelTexto [randQ].id == 2) {
			lps.startColor = Color.blue;
			StartCoroutine (WritingWordInBase (LTController.getInstance ().getText ("instruction_lengua4a_text_Sustantivos"), Color.blue, 0.3f));
		} else if (jugadasDelTexto [randQ].id == 3) {
			lps.startColor = Color.red;
			StartCoroutine (WritingWordInBase (LTController.getInstance ().getText ("instruction_lengua4a_text_Adjetivos"), Color.red, 0.3f));
		} else if (jugadasDelTexto [randQ].id == 4) {
			lps.startColor = Color.green;
			StartCoroutine (WritingWordInBase (LTController.getInstance ().getText ("instruction_lengua4a_text_Agudas"), Color.green, 0.3f));
		} else if (jugadasDelTexto [randQ].id == 5) {
			lps.startColor = Color.magenta;
			StartCoroutine (WritingWordInBase (LTController.getInstance ().getText ("instruction_lengua4a_text_Llanas"), Color.magenta, 0.3f));
		} else if (jugadasDelTexto [randQ].id == 6) {
			lps.startColor = Color.grey;
			StartCoroutine (WritingWordInBase (LTController.getInstance ().getText ("instruction_lengua4a_text_Esdrujulas"), Color.grey, 0.3f));
		} else if (jugadasDelTexto [randQ].id == 7) {
			lps.startColor = Color.cyan;
			StartCoroutine (WritingWordInBase (LTController.getInstance ().getText ("instruction_lengua4a_text_Acentos"), Color.cyan, 0.3f));
		}

		// Forces full opacity, then applies the same colour to the total counter and the splash
		// tint.
		Color col = new Color (lps.startColor.r, lps.startColor.g, lps.startColor.b, 1);
		lps.startColor = col;

		if (Total != null) {
			Total.GetComponent<TextMesh> ().color = col;
		}

		geInstantiatedEfectoSalpicadura.GetComponent<ParticleRenderer>().material.SetColor ("_TintColor", lps.startColor);
	}

	/// <summary>
	/// Finds Palabras/MarkerPalabra under the base. With close set it shrinks the marker; otherwise
	/// it sets the text and colour and scales it up to 5.77.
	/// </summary>
	private IEnumerator WritingWordInBase(string text, Color col, float sec, bool close = false){
		yield return new WaitForSeconds (sec);

		foreach(Transform child in geInstantiatedBase.transform){
			if (StringCompare.IsEqual (child.name, "Palabras")) {

				foreach(Transform child1 in child){
					if(StringCompare.IsEqual(child1.name,"MarkerPalabra")){

						if (close) {
							LeanTween.scale(child1.gameObject,Vector3.zero,0.2f).setEase(LeanTweenType.easeInBack);
						} else {
							child1.GetComponent<TextMesh>().text = text;
							child1.GetComponent<TextMesh>().color = col;
							LeanTween.scale(child1.gameObject,new Vector3(5.77f,5.77f,0.0f),0.2f).setEase(LeanTweenType.easeOutBack);
						}
						
					}
				}

			}
		}
	}

	/// <summary>
	/// Waits sec, then fades the background to transparent over one second.
	/// </summary>
	private IEnumerator DayNight(float sec){
		yield return new WaitForSeconds (sec);
		LeanTween.alpha (background, 0f, 1f);
	}

	/// <summary>
	/// In mode 1 a single right box ends the question. Level 5 rebuilds the words through
	/// ResetText, and other levels go to ChangeExercise.
	/// </summary>
	public override void RightPosition(GameObject selectedAnswer = null){
		this.AudioManager.PlayFX("Hit");
		Instantiator.getInstance ().InstantiateObjectAtPosition (this.RightEffect,selectedAnswer.transform.position);
		if (rand == 1) {
			base.RightPosition ();
			NextExercise (true);
			if(level == 5){
				StartCoroutine(ResetText(0.7f)); //wait to animation menos rapida
			}else{
				ChangeExercise();
			}
		}else{
			// EfectoPuntuaciones raises indexRightAnswer before its first yield, so the check
			// below already sees the new count. With 3 answers, the third right word makes it 3
			// and completes the question.
			StartCoroutine (EfectoPuntuaciones((GameObject)Instantiate (Total, Total.transform.position, Total.transform.rotation),0.5f));
			
			if(indexRightAnswer == jugadasDelTexto[randQ].respuestas.Count){ //si es igual al numero de respuestas es que ha llegado al final
				base.RightPosition ();
				NextExercise (true);
				// Mode 4 leaves the label and scoreboard up. Other modes hide them.
				if(rand != 4){
					StartCoroutine(WritingWordInBase(string.Empty,Color.black, 0f, true));
					StartCoroutine(ResetPuntuaciones(0.8f,true)); //wait a que se levante la camarilla					
				}

				// With other questions left, ResetText rebuilds the words for the next one, and
				// CreatingWords removes this one. For the last question, ChangeExercise removes
				// it.
				if (jugadasDelTexto.Count>1) {
					StartCoroutine (ResetText (0.7f));//wait to animation para que puedan ver el texto antes de ser eliminado
				} else {
					ChangeExercise ();
				}
			}
		}
	}

	/// <summary>
	/// Flies a copy of the total onto the hit counter, raises the hit count and decreases the total
	/// parsed from its text, so 3 becomes 2. The total thus shows the answers still remaining.
	/// </summary>
	private IEnumerator EfectoPuntuaciones(GameObject Objeto, float Tiempo){
		indexRightAnswer += 1;
		Aciertos.GetComponent<TextMesh> ().text = indexRightAnswer.ToString ();

		Objeto.GetComponent<TextMesh> ().color = Total.GetComponent<TextMesh> ().color;
		LeanTween.move (Objeto, Aciertos.transform.position, Tiempo);
		LeanTween.rotate (Objeto, new Vector3 (0, 0, -180), Tiempo);
		LeanTween.alpha (Objeto, 0, Tiempo);

		Total.transform.localScale = new Vector3 (0, 0, 0);
		LeanTween.scale (Total, new Vector3 (1, 1, 1), Tiempo * 2);

		int NuevoValor = int.Parse (Total.GetComponent<TextMesh> ().text) - 1;
		Total.GetComponent<TextMesh> ().text = NuevoValor.ToString ();

		yield return new WaitForSeconds (Tiempo);
		Destroy (Objeto);

		Instantiator.getInstance ().InstantiateObjectAtPosition (this.RightEffect,Aciertos.transform.position);

		LeanTween.scale (Aciertos, new Vector3 (1.5f, 1.5f, 1.5f), Tiempo / 2).setEase(LeanTweenType.easeOutQuad);
		LeanTween.scale (Aciertos, new Vector3 (1, 1, 1), Tiempo / 2).setDelay (Tiempo / 2);
	}

	/// <summary>
	/// A wrong word costs a heart on levels other than 5, but the word question goes on. A wrong
	/// box ends a mode 1 question.
	/// </summary>
	public override void FailExercise(GameObject selectedAnswer){

		this.AudioManager.PlayFX("Fail");
		Instantiator.getInstance ().InstantiateObjectAtPosition(this.FailEffect, selectedAnswer.transform.position);
		base.FailExercise ();
		this.Vibrate ();
		
		//Restamos vida
		if(level != 5){
			GEInstantiateHeartController.GetComponent<HeartsController>().RemoveLive();
		}
		
		if (rand == 1) {
			NextExercise (false);
			
			if(level == 5){
				SetFinishExerciseLevel5();
				StartCoroutine(ResetText(0.7f)); //wait to animation menos rapida
			}else{
				ChangeExercise();
			}


		}
	}

	/// <summary>
	/// Removes the finished question. When none remain, WaitForStartContinueExercise either ends
	/// play or moves on to a new text; otherwise the next question is set after 0.5 s.
	/// </summary>
	private void ChangeExercise() {
		jugadasDelTexto.RemoveAt (randQ); //eliminamos los textos ya acertados


		//(si no quedan textos) no queda ninguna pregunta, pues comprobacion extra y pasa a la continuacion del ejercicio
		if (jugadasDelTexto.Count == 0) {
			StartCoroutine (WaitForStartContinueExercise (0.0f));
		} else {
			StartCoroutine (WaitForSetQuestion (0.5f));
		}
	}

	private IEnumerator WaitForSetQuestion(float sec) {
		yield return new WaitForSeconds(sec);
		//(si quedan textos) aplicamos la pregunta no respondida e iteramos a demas preguntas
		SetQuestion ();
	}

	/// <summary>
	/// Destroys the spawned objects and stops the water if the pointer is still held. It then
	/// removes audio and the key listener and restores the background and tree to their saved
	/// positions and full opacity before the base exit runs.
	/// </summary>
	public override void ExitGame(){
		Instantiator.getInstance().DestroyAllGameObjects();
		
		if(pressed){
			StopFire();
		}
		
		this.AudioManager.SetToggle("FondoSound",false);
		this.AudioManager.Destroy();
		
		// Key listener destroy
		KeyListener.DestroyKeyListener();		
		
		//(esto solo saldria en caso de que hayan terminado el juego sin tener los 5 aciertos o hayan querido cancelar el juego)
		if(LeanTween.isTweening(background)){
			LeanTween.cancel(background);
		}
		background.transform.position = positionBackground;
		backTree.transform.position = positionTree;
		
		LeanTween.alpha(background,1f,0.5f);
		
		base.ExitGame();
	}

	
	// PUNTUACIONES Y AVISO DE FIN DE EJERCICIO
	//=======================================================
	private IEnumerator ResetPuntuaciones(float sec, bool hide=true){ //wait a que se levante la camarilla, sec es el tiempo de espera	
		yield return new WaitForSeconds (sec);
		if (hide) {
			LeanTween.scale (Aciertos, Vector3.zero, 0.3f).setEase (LeanTweenType.easeInBack);
			LeanTween.scale (Total, Vector3.zero, 0.3f).setEase (LeanTweenType.easeInBack);
		} else {
			LeanTween.scale (Aciertos, Vector3.one, 0.3f).setEase (LeanTweenType.easeOutBack);
			LeanTween.scale (Total, Vector3.one, 0.3f).setEase (LeanTweenType.easeOutBack);
		}

	}

	/// <summary>
	/// The water fires on every press, even when nothing is under the pointer. ge is the object hit
	/// by the press.
	/// </summary>
	private void OnClickPressed (Vector3 t, GameObject ge) {
		pressed = true;
		Fire ();

		//Comprobar que tenga algo en la mano
		if (!ge) {
			return;
		}
		if (rand == 1) {
			CheckingBox (ge);
		} else {
			// The word's collider is turned off before judging it, so dragging over the same word
			// cannot judge it twice.
			ge.GetComponent<Collider2D>().enabled = false;
			
			if(GetComponent<CheckWordsLengua4a>().CheckingWords(ge,jugadasDelTexto[randQ])){
				RightPosition(ge);
			}else{
				FailExercise(ge);
			}
		}
	}
	
	/// <summary>
	/// Judges targets as the pointer sweeps over them while held, in the same way as a press, but
	/// without starting the water again.
	/// </summary>
	private void OnClickMove (Vector3 t, GameObject ge) {
		//Comprobar que tenga algo en la mano
		if (!ge) {
			return;
		}

		if (rand == 1) {
			CheckingBox (ge);
		} else {
			ge.GetComponent<Collider2D>().enabled = false;
			
			if(GetComponent<CheckWordsLengua4a>().CheckingWords(ge,jugadasDelTexto[randQ])){
				RightPosition(ge);
			}else{
				FailExercise(ge);
			}
		}
	}
	
	private void OnClickReleased (Vector3 t, GameObject ge) {
		pressed = false;
		StopFire ();
	}

	/// <summary>
	/// Only objects named AnswerBox* count. The box's index is compared with the stored correct
	/// index of the current question.
	/// </summary>
	private void CheckingBox(GameObject ge){
		if (ge.name.StartsWith ("AnswerBox")) {

			if (ge.GetComponent<AnswerControllerLengua4a> ().answerindex  == jugadasDelTexto [randQ].indicerespuestacorrecta) {
				ge.GetComponent<MovingBoxLengua4a> ().Correct ();
				Instantiator.getInstance ().InstantiateObjectAtPosition (this.RightEffect, ge.transform.position);
				RightPosition(ge);
			} else {
				ge.GetComponent<MovingBoxLengua4a> ().Fail ();
				Instantiator.getInstance ().InstantiateObjectAtPosition (this.FailEffect,ge.transform.position);
				FailExercise (ge);
			}

		}
	}

	/// <summary>
	/// With add true it enables the collider of every Word child, and with false it disables them.
	/// It does nothing when no text exists.
	/// </summary>
	private void WordColliders(bool add = true){ //falso desactiva los collider de todas las palabras del texto para que no pongan molestar.
		if(geInstantiatedText != null)
		{
			foreach(Transform child in geInstantiatedText.transform){
				if(child.name.StartsWith("Word")){
					if(add){
						child.GetComponent<Collider2D>().enabled = true;
					}else{
						child.GetComponent<Collider2D>().enabled = false;
					}

				}
			}
		}
	}

	/// <summary>
	/// Shrinks the current words and destroys them after 0.4 s but keeps the text parent.
	/// CreatingWords lays out the same text again 0.5 s later.
	/// </summary>
	IEnumerator ResetText (float sec)
	{
		yield return new WaitForSeconds (sec);
				foreach (Transform child in geInstantiatedText.transform) {
						LeanTween.cancel (child.gameObject);
						LeanTween.scale (child.gameObject, Vector3.zero, 0.3f).setEase (LeanTweenType.easeInBack);
						Instantiator.getInstance ().DestroyGameObject (child.gameObject, 0.4f);
				}
				StartCoroutine (CreatingWords (0.5f));
	}
	
	/// <summary>
	/// Repeats the layout from SetText but keeps the current parent. It first drops the current
	/// question and draws the next one, as ChangeExercise would, so the words suit that question.
	/// </summary>
	private System.Collections.IEnumerator CreatingWords(float sec){
		yield return new WaitForSeconds (sec);

		// Runs after the delay, so randQ still points at the question that was just finished.
		jugadasDelTexto.RemoveAt (randQ); //eliminamos los textos ya acertados
		if (jugadasDelTexto.Count > 0) {
			SetQuestion ();
		}

		wordNumber = 0;
		List<GameObject> Words = new List<GameObject> ();
		string[] split = actualJugadaRespuestas [move].texto.Split (new char[] { ' ' });
		
		foreach (string s in split) {
			if (s.Trim () != string.Empty) {
				//Instanciamos y le damos nombre al gameobject
				GameObject geInstantiatedWord = Instantiator.getInstance ().InstantiateObject (geAnswerLevel1);
				geInstantiatedWord.name = "Word" + wordNumber;
				//Lo asignamos como hijo del panel de las palabras.
				geInstantiatedWord.transform.parent = geInstantiatedText.transform;

				// Only mode 4 is checked here. On level 5, the SetQuestion call above has already
				// remapped rand, so an id 7 question gives 4.
				if(rand == 4){
					geInstantiatedWord.GetComponent<TextMesh>().text = GetComponent<NoAccentsLengua4a>().ConvertWord(s, jugadasDelTexto[randQ]);
				}else{
					geInstantiatedWord.GetComponent<TextMesh>().text = s;
				}

				geInstantiatedWord.AddComponent<BoxCollider2D>();
				geInstantiatedWord.GetComponent<Collider2D>().isTrigger = true;
				geInstantiatedWord.GetComponent<Collider2D>().enabled = false;
				
				if (wordNumber == 0) {
					geInstantiatedWord.transform.position = geInstantiatedText.transform.position;
				} else {
					//Controlar el cambio de línea antes de salir de los límites.
					if (lastWordPosition.x + geInstantiatedWord.transform.position.x + geInstantiatedWord.GetComponent<Renderer> ().bounds.size.x * 0.5f > Camera.main.ViewportToWorldPoint (new Vector3 (0.85f, 0.7f, distance)).x) {
						geInstantiatedWord.transform.position = new Vector3 (geInstantiatedText.transform.position.x + geInstantiatedWord.GetComponent<Renderer> ().bounds.size.x * 0.5f - 0.8f, lastWordPosition.y - 0.5f, 0);
					} else {
						geInstantiatedWord.transform.position = new Vector3 (lastWordPosition.x + geInstantiatedWord.GetComponent<Renderer> ().bounds.size.x * 0.5f + 0.1f, lastWordPosition.y, 0);
					}
				}

				lastWordPosition = new Vector3(geInstantiatedWord.transform.position.x + geInstantiatedWord.GetComponent<Renderer>().bounds.size.x * 0.5f, geInstantiatedWord.transform.position.y, 0);
				
				Words.Add (geInstantiatedWord);
				geInstantiatedWord.transform.localScale = Vector3.zero;
				
				wordNumber++;
				
			}
			
		}
		
		float delayAnt = 0f; //a menor delay, mas rapido conjuga las palabras
		
		foreach (GameObject go in Words) {
			LeanTween.scale (go, Vector3.one, 0.3f).setEase (LeanTweenType.easeOutBack).setDelay (delayAnt);
			delayAnt = delayAnt + 0.05f;
		}
		//Para que la ultima palabra tenga mas delay
		StartCoroutine (WaitToInitHidingWords (delayAnt+0.05f));
		
		if (rand != 1) {
			WordColliders (true);
		}

		if (rand != 4) {
			GetComponent<NoAccentsLengua4a> ().CleanWordsUsed ();
		}

		// With no questions left, play continues through WaitForStartContinueExercise.
		if (jugadasDelTexto.Count == 0) {
			StartCoroutine (WaitForStartContinueExercise (0.0f));
		}
	}

	/// <summary>
	/// Rebuilds the generic moves into JugadaTextoLengua4a entries, numbering them with ids from 1
	/// upward in list order. Start calls this, and LoadQuestions calls it again after the moves are
	/// fetched anew.
	/// </summary>
	private void ConvertPlay(){
		int moveno = 1;
		foreach(JugadaRespuestasGeneral n_jg in actualJugadaRespuestasNew){

			string n_preg = n_jg.pregunta;
			List<object> n_listarespuestas = n_jg.respuestas;
			List<JugadaRespuestasLengua4a> n_miListadoRespuestas = new List<JugadaRespuestasLengua4a>();

			//cada respuesta tiene 3 campos el indicevoz, la respuesta y el indice correcto
			for(int i= 0; i < n_listarespuestas.Count; i++){
				// Each answer entry is split on '&': part 0 is the answer text and part 1 holds
				// the words.
				string[] n_respuesta = n_listarespuestas[i].ToString().Split('&');
				// Reads the voice index and the correct index at i from parallel lists, which must
				// hold at least as many entries as the answers.
				int n_indicevoz = n_jg.contadorrespuestacorrecta[i];
				int n_indicerespcorrecta = n_jg.indicerespuestacorrecta[i];

				//ajusto las lengua4a
				if(n_indicerespcorrecta == 1)n_indicerespcorrecta = 99;

				// Splits the word field on '#', so "x&a#b" gives the text "x" and the words ["a",
				// "b"].
				string[] n_auxwords = n_respuesta[1].ToString().Split('#');
				List<string> n_words = new List<string>();
				foreach(string n_aw in n_auxwords){
					n_words.Add(n_aw.ToString());
				}


				n_miListadoRespuestas.Add(new JugadaRespuestasLengua4a(n_indicevoz,n_respuesta[0],n_words,n_indicerespcorrecta));
			}

			JugadaTextoLengua4a n_jugadatexto = new JugadaTextoLengua4a(moveno,n_preg,n_miListadoRespuestas);
			actualJugadaRespuestas.Add(n_jugadatexto);
			
			moveno++;
		}
	}

	/// <summary>
	/// On timeout the round counts as failed. Box rounds remove all their boxes, and word rounds
	/// clear up as if they had been completed. The timer bar resets whether or not time ran out.
	/// </summary>
	public override void NextExerciseBonus5Level(bool timeout, bool excersiceRight)
	{
		base.NextExerciseBonus5Level(timeout, excersiceRight);
		if(timeout)
		{
			// Game time is paused while the round is cleared and resumed by ContinueGameTime at
			// the end.
			this.PauseGameTime(false);
			
			NextExercise (false);
			Vibrate ();
			
			if(rand == 1){
				// Every box spawned for this question is removed.
				foreach (GameObject aiguat in answerBoxes) {
					if (aiguat != null) {
						aiguat.GetComponent<MovingBoxLengua4a>().Destroy();
					}
				}
				ChangeExercise ();
			}else{
				// Hides the label and scoreboard the same way a completed word round does.
				StartCoroutine(WritingWordInBase(string.Empty,Color.black, 0f, true));
				StartCoroutine(ResetPuntuaciones(0.8f,true)); //wait a que se levante la camarilla					
				
				if (jugadasDelTexto.Count>1) {
					StartCoroutine (ResetText (0.7f));//wait to animation para que puedan ver el texto antes de ser eliminado
				} else {
					ChangeExercise ();
				}
			}
			
			this.ContinueGameTime();
		}
		GEInstantiateProgressBarTimerGame.GetComponent<ProgressBarTimerGameController>().ResetProgressTime();
	}
}
