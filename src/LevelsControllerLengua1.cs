/*
 * Runs one round of the word-bubble game. Start loads the level's entries, builds the player,
 * spawners, walls, timer bar and, outside level 5, hearts, registers sounds, then calls
 * NextMoving. Each caught bubble arrives through CatchWord, which compares its text with the
 * expected correct answer and goes to RightPosition or FailExercise. move indexes the current
 * entry, wordPos picks the expected answer, and posChangeColor measures how much TextColor shows
 * as done. NextMoving and NextExercise reset these between entries, and every finished or failed
 * entry leaves the list.
 */
#pragma warning disable 0168
#pragma warning disable 0219
using UnityEngine;
using System.Collections.Generic;
using Random = UnityEngine.Random;
using UnityEngine.UI;

public class LevelsControllerLengua1 : LevelController
{
	private List<JugadaRespuestasGeneral> actualJugadaRespuestas=new List<JugadaRespuestasGeneral>();

	
	[Header ("PROGRESSBAR")]
	public GameObject progressBarTimerGame;
	private GameObject GEInstantiateProgressBarTimerGame;

	[Header ("EFFECTS GAME")]
	public GameObject hitParticle;
	public GameObject failParticle;
    [Header("AUDIO")]
    public AudioManager AudioManager;
	public AudioClip hitSound;
	public AudioClip failSound;
    public AudioClip gameMusic;
    public AudioClip collisionSound;
    public AudioClip explosionSound;
    public AudioClip flyingToggleSound;
    public AudioClip jumpSound;
    public AudioClip wordSound;
    public AudioClip burbujaSound;
    [Header ("LIVES")]
	public GameObject GEHeartController; // GAME OBJECT
	private GameObject GEInstantiateHeartController; // INSTANTIATE

	[Header ("SPECIFIC GAME")]
	public string description;
	public GameObject player;
	public GameObject SpawnBurbujas;
    public GameObject SpawnEnemies;
	public int wordPos;
    public GameObject WallController;
    public int timeToDestroyBall;
    private int posChangeColor;
    public GameObject burbujasContainer;

    /// <summary>
    /// These subscriptions to static KeyListener events are undone in OnDisable, so a disabled
    /// controller does not stay attached to them.
    /// </summary>
    private void OnEnable()
    {
        KeyListener.onLeftPressedWithGameObject += OnClick;
        KeyListener.onLeftReleased += OnLeftRelease;
    }

    private void OnDisable()
    {
        KeyListener.onLeftPressedWithGameObject -= OnClick;
        KeyListener.onLeftReleased -= OnLeftRelease;
    }

    public override void Start ()
	{
		base.Start();
		startGame = true;


		// Levels 1 to 4 draw from their own group of entries, and level 5 draws from all four
		// groups.
		if (level == 1) {
			actualJugadaRespuestas = JugadasLevelsGeneral.getInstance ().LevelMoves (new[] {1}, loadCustomQuestion, false);
		} 
		if (level == 2) {
			actualJugadaRespuestas = JugadasLevelsGeneral.getInstance ().LevelMoves (new[] {2}, loadCustomQuestion, false);
		}
		if (level == 3) {
			actualJugadaRespuestas = JugadasLevelsGeneral.getInstance ().LevelMoves (new[] {3}, loadCustomQuestion, false);
		}
		if (level == 4) {
			actualJugadaRespuestas = JugadasLevelsGeneral.getInstance ().LevelMoves (new[] {4}, loadCustomQuestion, false);
		}
		if (level == 5) {
			actualJugadaRespuestas = JugadasLevelsGeneral.getInstance ().LevelMoves (new[] {1,2,3,4}, loadCustomQuestion, false); // leng Todas
		} else {
			GEInstantiateHeartController = Instantiate (GEHeartController);
			GEInstantiateHeartController.transform.parent = this.gameObject.transform;
			GEInstantiateHeartController.GetComponent<HeartsController> ().levelcontroller = this;
		}

		GameObject background = GameObject.Find ("fondo_level");
		StartOrthographicCamera (background, true);

		player = Instantiate (player);
		player.GetComponent<PlayerControlLengua1> ().level = this.gameObject;
		player.GetComponent<PlayerControlLengua1> ().lvl = this;

		SpawnBurbujas=Instantiate(SpawnBurbujas);
        SpawnBurbujas.GetComponent<BackgroundPropSpawnerLengua1>().timeToDestroyBall = timeToDestroyBall;
        SpawnBurbujas.GetComponent<BackgroundPropSpawnerLengua1>().level = this.gameObject;

        SpawnEnemies = Instantiate(SpawnEnemies);

        WallController = Instantiate(WallController);

		GEInstantiateProgressBarTimerGame = Instantiate (progressBarTimerGame);
		GEInstantiateProgressBarTimerGame.GetComponent<ProgressBarTimerGameController> ().Level = this.gameObject;


		// NextMoving removes this index before anything is shown, so the first entry played is a
		// second random pick.
		move = Random.Range(0, actualJugadaRespuestas.Count);

        burbujasContainer = new GameObject("BurbujasContainer");

        this.AudioManager = GameObject.Find("_AudioManager").GetComponent<AudioManager>();
		// Keys such as BurbujaRota, SaltoEnemigo and ColisionBicho are the names the bubble and
		// enemy scripts pass to PlayFX.
		this.AudioManager.AddFX("Fail", failSound, 1f);
		this.AudioManager.AddFX("Hit", hitSound,1f);
        this.AudioManager.AddFX("ColisionBicho", collisionSound, 0.5f);
        this.AudioManager.AddFX("Explosion", explosionSound, 1f);
        this.AudioManager.AddFX("Word", wordSound, 1f);
        this.AudioManager.AddToggle("Propulsar", flyingToggleSound, 0.1f);
        this.AudioManager.AddFX("SaltoEnemigo", jumpSound, 0.1f);
        this.AudioManager.AddFX("BurbujaRota", burbujaSound, 0.3f);
        this.AudioManager.AddMusica(gameMusic);
        this.AudioManager.PlayMusica();

        KeyListener.StartKeyListener();

        NextMoving();

	}

	void NextMoving () {
				if (level5Bonus) {ContinueGameTime();}
				wordPos = 0;
				// The entry just played leaves the list whether it was solved or failed, so no
				// entry repeats. At least one entry must remain for the new index to be valid.
				actualJugadaRespuestas.RemoveAt (move);
				move = Random.Range (0, actualJugadaRespuestas.Count);

				SpawnBurbujas.GetComponent<BackgroundPropSpawnerLengua1> ().values = actualJugadaRespuestas [move].respuestas;
				// For type 3 the first correct answer is already shown, so wordPos starts at 1,
				// the spawner counter at 1 and posChangeColor at that answer's length.
				if (actualJugadaRespuestas [move].tipo == 3) {
						SpawnBurbujas.GetComponent<BackgroundPropSpawnerLengua1> ().value = 1;
						SpawnBurbujas.GetComponent<BackgroundPropSpawnerLengua1> ().nvl = level;
						posChangeColor = actualJugadaRespuestas [move].respuestas [actualJugadaRespuestas [move].indicerespuestacorrecta [0]].ToString ().Length;
						wordPos = 1;
						TextColor ();
				} else {
						SpawnBurbujas.GetComponent<BackgroundPropSpawnerLengua1> ().value = 0;
						SpawnBurbujas.GetComponent<BackgroundPropSpawnerLengua1> ().nvl = level;
						posChangeColor = 0;
						TextColor ();
				}
		}

	public override void CatchWord (GameObject word)
	{
		// The expected text is the correct answer at position wordPos; a bubble showing any other
		// text counts as a failure.
		if (actualJugadaRespuestas [move].respuestas [actualJugadaRespuestas [move].indicerespuestacorrecta [wordPos]].ToString ().Equals (word.GetComponentInChildren<TextMesh> ().text)) {											
												RightPosition (word);
		} else {
												FailExercise (word);
		}

	}

	public override void RightPosition (GameObject word = null)
	{
		// word must be non-null despite its default, since its position is read here.
		Instantiate (hitParticle, word.transform.position, Quaternion.identity);

		bool nextMovePerform = false;
        this.AudioManager.PlayFX("Word");
        SpawnBurbujas.GetComponent<BackgroundPropSpawnerLengua1> ().value++;

		if (actualJugadaRespuestas[move].tipo == 3 || actualJugadaRespuestas[move].tipo == 4) {
            
            // Types 3 and 4 count caught characters against the total length of all correct
            // answers. With correct answers "ca" and "sa", type 3 starts at 2, and catching "sa"
            // reaches 4, which completes the entry.
            posChangeColor+= actualJugadaRespuestas [move].respuestas [actualJugadaRespuestas [move].indicerespuestacorrecta [wordPos]].ToString ().Length;
            
            if (posChangeColor == getLengthOfRespuesta ()) {
                this.AudioManager.PlayFX("Hit");
                base.RightPosition (word);
			    NextMoving ();
			    NextExercise ();
			    nextMovePerform = true;
			if (level == 5) {
			SetFinishExerciseLevel5 ();
				}

			}
		} else if (actualJugadaRespuestas[move].tipo == 1 || actualJugadaRespuestas[move].tipo == 2) {
			posChangeColor++;
			// Types 1 and 2 expect one correct answer per character of pregunta: for "sol", the
			// third right catch, at wordPos 2, completes it.
			if (wordPos + 1 == actualJugadaRespuestas[move].pregunta.Length) {
                this.AudioManager.PlayFX("Hit");
                base.RightPosition (word);
				NextMoving ();
				NextExercise ();
				nextMovePerform = true;	
			if (level == 5) {
			SetFinishExerciseLevel5 ();
				}

			}
		}

		// Type 3 never advances wordPos, so every catch for it is compared against the
		// same expected answer.
		if (actualJugadaRespuestas[move].tipo != 3 && !nextMovePerform) {
			// nextMovePerform stops this step from pushing the new entry's wordPos past the 0 that
			// NextMoving set after a completion.
			wordPos++;
		}
		TextColor ();

	}

	public override void FailExercise (GameObject word)
	{
		if (level == 5) {
		SetFinishExerciseLevel5 ();
		}

		wordPos = 0;
		// These resets apply to the failed entry, which NextMoving below removes; NextMoving and
		// NextExercise then set them again for the next entry.
		if (actualJugadaRespuestas [move].tipo == 3) {
			SpawnBurbujas.GetComponent<BackgroundPropSpawnerLengua1> ().value = 1;
			posChangeColor = actualJugadaRespuestas [move].respuestas [0].ToString ().Length;
			wordPos = 1;
		} else {
			SpawnBurbujas.GetComponent<BackgroundPropSpawnerLengua1> ().value = 0;
			posChangeColor = 0;
		}
		// This is null in level 5, where no hearts are created.
		if (GEInstantiateHeartController != null) {
			GEInstantiateHeartController.GetComponent<HeartsController>().RemoveLive();
		}		
		
		base.FailExercise (word);
		NextMoving ();
		NextExercise ();
		isNextExercise = true;
        if (level == 5)
			SetFinishExerciseLevel5 ();
        
		Instantiate (failParticle, word.transform.position, Quaternion.identity);
        this.AudioManager.PlayFX("Explosion");
		player.GetComponent<PlayerControlLengua1> ().FailMove ();
		TextColor ();
	}
		


	public override string getPlayDescription()
	{

		return actualJugadaRespuestas [move].ToString ();

	}

	public override bool NextExercise(bool addpoints=true) {
		// For type 3, posChangeColor restarts at the length of respuestas[0], the answer TextColor
		// always shows in green. This runs after NextMoving, so its value is the one the next
		// TextColor uses. Every child of burbujasContainer is then destroyed before the next
		// entry.
		if (actualJugadaRespuestas [move].tipo == 3) {
			posChangeColor = actualJugadaRespuestas [move].respuestas [0].ToString ().Length;
		} else {
			posChangeColor = 0;
		}
        foreach (Transform child in burbujasContainer.transform)
        {
            GameObject.Destroy(child.gameObject);
        }

        base.NextExercise(addpoints);
        return false;
	}

	
	public override void ExitGame ()
	{
        this.AudioManager.Destroy();

		if (GEInstantiateHeartController != null) {
			Destroy (GEInstantiateHeartController);
		}

        // Destroy takes effect only after the current frame's update, so the children of
        // SpawnEnemies and burbujasContainer can still be walked below.
        Destroy(this.gameObject);
		Destroy(SpawnBurbujas);
        Destroy (SpawnEnemies);
        
        Destroy(GEInstantiateProgressBarTimerGame);

        foreach (Transform child in SpawnEnemies.transform)
        {
            GameObject.Destroy(child.gameObject);
        }
        foreach (Transform child in burbujasContainer.transform)
        {
            GameObject.Destroy(child.gameObject);
        }
        WallController.GetComponent<WallControllerLengua1>().SelfDestroy();
        player.GetComponent<PlayerControlLengua1>().SelfDestroy();
        StopOrthographicCamera ();
		base.ExitGame ();
	}

	private void OnClick (Vector3 t, GameObject ge)
	{
	}
	private void OnLeftRelease (Vector3 t)
	{
	}

	/// <summary>
	/// Sums the lengths of every correct answer, so "ca" and "sa" give 4. RightPosition compares
	/// posChangeColor with this total for types 3 and 4.
	/// </summary>
	public int getLengthOfRespuesta() {
		int lengthrespuesta = 0;
        for (int j = 0; j < actualJugadaRespuestas[move].indicerespuestacorrecta.Count; j++)
        {
            for (int k = 0; k < actualJugadaRespuestas[move].respuestas[actualJugadaRespuestas[move].indicerespuestacorrecta[j]].ToString().Length; k++)
            {
                lengthrespuesta++;
            }
        }
        return lengthrespuesta;
    }

	public void TextColor() {
		string texto = string.Empty;
		string pregunta = actualJugadaRespuestas [move].pregunta;
		bool flag = true;
		if (actualJugadaRespuestas [move].tipo == 3) {
			// Type 3 shows respuestas[0] in green, then shows each later correct answer either
			// spelled out or as one dash per character.
			pregunta = "<color=green>" +actualJugadaRespuestas [move].respuestas [0].ToString ();
						for (int i = 1; i < actualJugadaRespuestas [move].indicerespuestacorrecta.Count; i++) {
								for (int j = 0; j < actualJugadaRespuestas [move].respuestas [actualJugadaRespuestas [move].indicerespuestacorrecta [i]].ToString ().Length; j++) {
										string caracter = string.Empty + actualJugadaRespuestas [move].respuestas [actualJugadaRespuestas [move].indicerespuestacorrecta [i]].ToString () [j];
										// A whole answer is revealed at once, because the test
										// uses i and not j. With respuestas[0] "ca" and answer 1
										// "sa" the threshold is 3, so a posChangeColor of 2 prints
										// "--" and 4 prints "sa".
										if (posChangeColor > i + actualJugadaRespuestas[move].respuestas[0].ToString().Length) {
												pregunta = pregunta + caracter;
										} else {
												// flag closes the colour tag only once: at the first
												// hidden character, or after the loop when nothing
												// is hidden.
												if (flag) {
														pregunta = pregunta + "</color>";
														flag = false;
												}
										pregunta += "-";
										}
								}
						}
				if (flag) {
								pregunta = pregunta + "</color>";
						}
				texto = actualJugadaRespuestas [move].pregunta + " \n" + pregunta;
		} else {
			if (pregunta.Length != 1) {
				// The first posChangeColor characters of the question show in lime and the rest in
				// white, so "sol" with 1 gives a lime "s" and a white "ol". posChangeColor must
				// stay between 0 and the question's length for Substring to work.
				texto = "<color=lime>" + pregunta.Substring (0, posChangeColor) + "</color>" + "<color=white>" + pregunta.Substring (posChangeColor, pregunta.Length - posChangeColor) + "</color>";
			} else {
				// A one-character question is always drawn all white, whatever posChangeColor is.
				texto = "<color=white>" + pregunta.Substring (0) + "</color>";
			}
		}
		menuGames.menuGamesPanelGame.SetTextQuestion(texto);
	}

	public override void NextExerciseBonus5Level(bool timeout, bool excersiceRight)
	{
		base.NextExerciseBonus5Level(timeout,excersiceRight);
		// A timeout ends the entry like a failure, with a vibration, the explosion sound and the
		// player's FailMove, but it adds no points and removes no heart. The timer bar is reset on
		// every call, timeout or not.
		if (timeout) {
			PauseGameTime (false);
			Vibrate ();
			this.AudioManager.PlayFX ("Explosion");
			player.GetComponent<PlayerControlLengua1> ().FailMove ();
			TextColor ();
			NextMoving ();
			NextExercise (false);
			isNextExercise = true;
			if (level == 5) {
				SetFinishExerciseLevel5 ();
			}
		}
		GEInstantiateProgressBarTimerGame.GetComponent<ProgressBarTimerGameController> ().ResetProgressTime ();
		PauseGameTime (false);
    }


}
