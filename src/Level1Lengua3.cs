/*
 * Runs a word-asteroid level. Start loads the moves for the level's play types and builds hearts,
 * the timer bar, the lower zone and audio; LevelCustom then picks a random unanswered move.
 * preparingwords fills the field with asteroids up to NumberOfAsteroids, labels them with the
 * move's answers or distractors, and shows the word type and question. ForceFieldTrigger reads i
 * and actualJugadaRespuestas to judge dropped asteroids and calls DestroyWord or Fail. A blank
 * pregunta marks a move as used, and level 5 is timed with an asteroid count that grows.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Level1Lengua3 : LevelController
{
    /// <summary>
    /// Moves store their type as tipo, compared against these values: Synonyms 1, Antonyms 2,
    /// Polysemics 3, WordsFamily 4.
    /// </summary>
    public enum PlayType
    {
        None,
        Synonyms,
        Antonyms,
        Polysemics,
        WordsFamily
    }
    [Header("PROGRESSBAR")]
    public GameObject progressBarTimerGame;
    GameObject GEInstantiateProgressBarTimerGame;

    [Header("EFFECTS GAME")]
    public GameObject RightAnimation;
    public GameObject FailAnimation;
    public GameObject EfectoImpacto;    

    [Header("LIVES")]
    public GameObject GEHeartController;
    GameObject GEInstantiateHeartController;

    [Header("AUDIO")]
    public AudioManager AudioManager;
    public AudioClip hitSound;
    public AudioClip failSound;
    public AudioClip gameMusic;
    public AudioClip electricidadSound;
    public AudioClip atraccionSound;
    public AudioClip golpeRocaSound;
    public AudioClip repulsionSound;

    [Header("SPECIFIC GAME")]
    public GameObject sin;
    public GameObject ant;
    public GameObject pol;
    public GameObject fam;
    public GameObject background;
    public GameObject ZonaBaja;
    /// <summary>
    /// Index of the current move in actualJugadaRespuestas; ForceFieldTrigger reads it to judge
    /// hits.
    /// </summary>
    public int i;
    /// <summary>
    /// Counts correct hits. While it is 0, levels 2 and above skip Polysemics moves, new asteroids
    /// get no extra push, and gravity is switched off after spawning.
    /// </summary>
    int numberOfWords;
    bool next;
    /// <summary>
    /// Id of the current move; asteroids built from the move with this id get the answer labels.
    /// </summary>
    public int moveCorrect;
    float startLevel5Game = 0;
    float timeRealGame = 0;
    /// <summary>
    /// Ensures the level-5 asteroid increment happens once per 30-second mark rather than every
    /// frame of that second.
    /// </summary>
    bool cogido;
    string textQuestion;

    [Header("MARKERS")]
    public GameObject wordsmarker;

    [Header("THROW")]
    public ThrowLengua3 th;
    public Vector3 levelpos;

    [Header("ASTEROIDS")]
    public GameObject cdf;
    public GameObject AsteroidPrefab;
    public Sprite[] AsteroidsSprites;
    public Sprite[] AsteroidsSpritesOn;
    public Transform[] markersAsteroid;
    /// <summary>
    /// Holds the current move's id plus the indices drawn in creatingwords, passed to
    /// GetUniqueRandomInt; cleared after each correct hit.
    /// </summary>
    List<int> listIdAsteroidCreate = new List<int>();
    
    [Header("OBJECTS")]
    public GameObject geAnswerLevel1;
    /// <summary>
    /// Moves for this level; setting pregunta to empty marks a move as finished so LevelCustom
    /// skips it.
    /// </summary>
    public List<JugadaRespuestasGeneral> actualJugadaRespuestas = new List<JugadaRespuestasGeneral>();
    GameObject GETextAnswer;
    public bool nextword = true;
    public int NumberOfAsteroids = 10;
    /// <summary>
    /// Live asteroids; creatingwords tops this list up toward NumberOfAsteroids, and DestroyWord
    /// removes hit ones.
    /// </summary>
    public List<AsteroidLengua3> Comets = new List<AsteroidLengua3>();

    public override void Start()
    {
        // The start time is taken before base.Start, so Update's 30-second steps count from here.
        if (level==5)
        {
            startLevel5Game = Time.time;
        }

        base.Start();

        startGame = true;

        // Level 1 uses synonyms, 2 antonyms, 3 and 4 polysemics plus word families, and 5 all
        // four; level 4 also doubles the asteroid count (10 to 20 by default).
        if (level == 1)
        {
            actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[] { (int)PlayType.Synonyms }, loadCustomQuestion, false);
        }
        if (level == 2)
        {
            actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[] { (int)PlayType.Antonyms }, loadCustomQuestion, false);
        }
        if (level == 3)
        {
            actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[] { (int)PlayType.Polysemics, (int)PlayType.WordsFamily }, loadCustomQuestion, false);
        }
        if (level == 4)
        {
            actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[] { (int)PlayType.Polysemics, (int)PlayType.WordsFamily }, loadCustomQuestion, false);
            NumberOfAsteroids *= 2;
        }
        if (level == 5)
        {
            actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[] { (int)PlayType.Synonyms, (int)PlayType.Antonyms, (int)PlayType.Polysemics, (int)PlayType.WordsFamily }, loadCustomQuestion, false);
        }

        // Hearts are created here unless level5Bonus is set; the check below adds them for any
        // non-5 level still without them.
        if (!this.level5Bonus)
        {
            GEInstantiateHeartController = (GameObject)Instantiate(GEHeartController);
            GEInstantiateHeartController.transform.parent = gameObject.transform;
            GEInstantiateHeartController.GetComponent<HeartsController>().levelcontroller = this;
        }

        if (GEInstantiateProgressBarTimerGame == null)
        {
            GEInstantiateProgressBarTimerGame = (GameObject)Instantiate(progressBarTimerGame);
            GEInstantiateProgressBarTimerGame.GetComponent<ProgressBarTimerGameController>().Level = this.gameObject;
        }

         // When level is not 5 and no heart controller was created above, one is created here.
         if(level != 5 && GEInstantiateHeartController == null)
        {
            GEInstantiateHeartController = (GameObject)Instantiate(GEHeartController);
            GEInstantiateHeartController.transform.parent = gameObject.transform;
            GEInstantiateHeartController.GetComponent<HeartsController>().levelcontroller = this;
        }

        // The shared background is hidden during this game, and ExitGame shows it again.
        background = GameObject.Find("fondo_level2");
        background.GetComponent<SpriteRenderer>().enabled = false;

        ZonaBaja = Instantiator.getInstance().InstantiateObject(ZonaBaja);

		// Children are found by name. Under MarkerTipoPalabra the child order 0 to 3 must be pol,
		// fam, ant, sin, or ShowWordType lights the wrong marker.
		foreach (Transform child in this.ZonaBaja.transform)
		{
			if (child.gameObject.name.Equals("CampoDeFuerza"))
			{
				cdf = child.gameObject;
			}

			if (child.gameObject.name.Equals("MarkerTipoPalabra"))
			{
				pol = child.transform.GetChild(0).gameObject;
				fam = child.transform.GetChild(1).gameObject;
				ant = child.transform.GetChild(2).gameObject;
				sin = child.transform.GetChild(3).gameObject;
			}

			if (child.gameObject.name.Equals("MarkerPalabra"))
			{
				GETextAnswer = child.transform.GetChild(0).gameObject;
				wordsmarker = child.gameObject;
			}
		}

        if (SystemConfig.getInstance().ShowAds())
        {
            GameObject top = GameObject.Find("top");
            // With ads shown, the object named top is lowered to the panel's minimum score height.
            top.transform.position = new Vector3(top.transform.position.x, menuGames.menuGamesPanelGame.GetMinHeightScreenPanelScore(), top.transform.position.z);
        }

        levelpos = background.transform.position - Camera.main.transform.position;

        menuGames.menuGamesPanelGame.HidePanelQuestion(true, true);

        // Places ZonaBaja at the bottom centre of the view at a depth equal to minus the camera z;
        // with the camera at z = -10, that is the z = 0 plane.
        this.ZonaBaja.transform.position = Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 0, -Camera.main.transform.position.z));

        // Sounds are registered only when no AudioManager was assigned. Atraccion is a toggle at
        // 0.3 volume that DragableLengua3 switches on and off.
        if (this.AudioManager == null)
        {
            AudioManager = (AudioManager)GameObject.Find("_AudioManager").GetComponent<AudioManager>();
            AudioManager.AddFX("Fail", failSound, 1.0f);
            AudioManager.AddFX("Hit", hitSound, 1.0f);
            AudioManager.AddFX("Repulsion", repulsionSound, 1.0f);
            AudioManager.AddFX("Electricidad", electricidadSound, 1.0f);
            AudioManager.AddToggle("Atraccion", atraccionSound, 0.3f);
            AudioManager.AddFX("Golpe", golpeRocaSound, 0.05f);
            AudioManager.AddMusica(gameMusic);
            AudioManager.PlayMusica();
        }
        LevelCustom();
    }

    public override void Update()
    {
        // While waitToFinish is set, neither the base update nor the level-5 timer runs.
        if (!waitToFinish)
        {
            base.Update();
            if (level == 5)
            {
                timeRealGame = (Time.time - startLevel5Game);
                // At 30.4 seconds, (int) gives 30 and 30 % 30 is 0, so one asteroid is added and
                // cogido is set. At 31 seconds cogido clears, ready for 60. The count stops at 20.
                if (((int)timeRealGame % 30) == 0 && (int)timeRealGame != 0 && !cogido)
                {
                    cogido = true;
                    if (NumberOfAsteroids < 20)
                    {
                        NumberOfAsteroids++;
                    }
                    if (SystemConfig.getInstance().ModeDebug)
                    {
                        Debug.Log("Asteroide añadido");
                    }
                }
                else if (((int)timeRealGame % 30) != 0 && cogido)
                {
                    cogido = false;
                }
            }
        }
    }

    void LevelCustom()
    {
        // A random index is drawn, then redrawn until it lands on a move that is still open.
        this.i = UnityEngine.Random.Range(0, this.actualJugadaRespuestas.Count);
        nextword = false;
        this.cdf.GetComponent<ForceFieldTrigger>().l1l3 = this;

        // Levels 2 and above also reject Polysemics moves until one word has been hit; level 1
        // only rejects used moves.
        switch (level)
        {
            case 1:
                while (actualJugadaRespuestas[i].pregunta.Equals(string.Empty) )
                {
                    i = UnityEngine.Random.Range(0, this.actualJugadaRespuestas.Count);
                }
                break;
            case 2:
                while ((actualJugadaRespuestas[i].pregunta.Equals(string.Empty)) || (actualJugadaRespuestas[i].tipo == (int)PlayType.Polysemics && numberOfWords == 0))
                {
                    i = UnityEngine.Random.Range(0, this.actualJugadaRespuestas.Count);
                }
                break;
            default:
                while (actualJugadaRespuestas[i].pregunta.Equals(string.Empty)|| (numberOfWords == 0 && actualJugadaRespuestas[i].tipo == (int)PlayType.Polysemics))
                {
                    i = UnityEngine.Random.Range(0, this.actualJugadaRespuestas.Count);
                }
                break;
        }
        
        while (actualJugadaRespuestas[i].pregunta.Equals(string.Empty))
        {
            i = UnityEngine.Random.Range(0, this.actualJugadaRespuestas.Count);
        }

        // The trigger, moveCorrect and the exclusion list are all updated to the chosen move
        // before any asteroid is built.
        this.cdf.GetComponent<ForceFieldTrigger>().i = i;
        this.moveCorrect = this.actualJugadaRespuestas[i].id;
        listIdAsteroidCreate.Add(this.moveCorrect);

        this.preparingwords(i);
        if (this.level == 5)
        {
            ContinueGameTime();
        }

    }



    /// <summary>
    /// Distractor asteroids are made first, then the marker text. The answer asteroids come last,
    /// so creating compares their labels against the new question text.
    /// </summary>
    void preparingwords(int i){
		this.creatingwords(i);

        if (numberOfWords == 0)
        {
            StartCoroutine(AllocateWords(0.3f));
        }

		this.ShowWordType(this.actualJugadaRespuestas[i].tipo);

        // A Polysemics question shows "?" because its asteroid carries the pregunta itself (tipo 3
        // in creating).
        if (wordsmarker.transform.childCount > 0)
        {
            textQuestion = string.Empty;
            if (actualJugadaRespuestas[i].tipo != (int)PlayType.Polysemics)
            {
                textQuestion = actualJugadaRespuestas[i].pregunta.ToString();
            }
            else
            {
                textQuestion = "?";
            }
            wordsmarker.transform.GetChild(0).gameObject.GetComponent<TextMesh>().text = UtilsCustom.getInstance().ResolveTextSize(textQuestion, 20);
        }

        // One asteroid is made per answer for most types, but only one for Polysemics; since
        // creating can skip a call, fewer may appear.
        if (this.actualJugadaRespuestas[i].tipo != (int)PlayType.Polysemics)
        {
            for (int j = 0; j < this.actualJugadaRespuestas[i].respuestas.Count; j++)
            {
                this.creating(this.actualJugadaRespuestas[i], j);
            }
        }
        else {
            this.creating(this.actualJugadaRespuestas[i]);
        }

	}

    /// <summary>
    /// Only asteroids already in Comets after 0.3 seconds lose gravity. This runs on the first word
    /// alone, so the first set drops briefly and then floats.
    /// </summary>
    IEnumerator AllocateWords(float sec)
    {
        yield return new WaitForSeconds(sec);
        for (int i = 0; i < Comets.Count; i++)
        {
            Comets[i].GetComponent<Rigidbody2D>().gravityScale = 0;
        }

    }

	void creatingwords(int i){
        // Example: with 8 comets, a limit of 10, and a WordsFamily move with 3 answers drawn at j
        // = 8, three calls run and j ends at 12. Up to 11 asteroids result.
        for (int j = this.Comets.Count; j < this.NumberOfAsteroids; j++)
        {
            // ranman[0] is used as an index into actualJugadaRespuestas and is recorded in
            // listIdAsteroidCreate.
            int [] ranman = UtilsCustom.getInstance().GetUniqueRandomInt(1,0,actualJugadaRespuestas.Count - 1,listIdAsteroidCreate);
            listIdAsteroidCreate.Add(ranman[0]);
            if (this.actualJugadaRespuestas[ranman[0]].tipo != (int)PlayType.WordsFamily)
            {
                this.creating(this.actualJugadaRespuestas[ranman[0]],-1);
            }
            else
            {
                for (int k=0;k< this.actualJugadaRespuestas[ranman[0]].respuestas.Count; k++)
                {
                    this.creating(this.actualJugadaRespuestas[ranman[0]], k);
                    j++;
                }                
            }
        }
    }


    /// <summary>
    /// ic picks a random answer. When that answer's text equals textQuestion, nothing is created. A
    /// move with no answers also creates nothing, since Range(0, 0) gives 0 and 0 &lt; 0 fails.
    /// </summary>
    void creating(JugadaRespuestasGeneral ans,int resp = -1)
    {
        int rn = UnityEngine.Random.Range(0, this.markersAsteroid.Length);
        
        int iw = UnityEngine.Random.Range(0, 3);

        int ic = UnityEngine.Random.Range(0, ans.respuestas.Count);

        if (ic > -1 && ic < ans.respuestas.Count && !ans.respuestas[ic].ToString().Equals(textQuestion))
        {
            GameObject Asteroid = (GameObject)Instantiator.getInstance().InstantiateObjectAtPosition(this.AsteroidPrefab, this.markersAsteroid[rn].position);
            Asteroid.GetComponent<AsteroidLengua3>().level = this.gameObject;
            SpriteRenderer AsteroidSprite = (SpriteRenderer)Asteroid.GetComponent("SpriteRenderer");
            // One index ai picks both the normal and the lit sprite, so the glow matches the rock.
            int ai = UnityEngine.Random.Range(0, this.AsteroidsSprites.Length);
            AsteroidSprite.sprite = this.AsteroidsSprites[ai];
            AsteroidSprite.sortingOrder = -1;
            Asteroid.GetComponent<DragableLengua3>().ResplandorSprite = this.AsteroidsSpritesOn[ai];
            Asteroid.GetComponent<DragableLengua3>().lvl1lengua3 = this;

            // After the first hit, new asteroids get an extra push. The even values 2, 4 and 6 of
            // 1..7 go up-left; the rest go up-right.
            if (numberOfWords > 0)
            {
                int rng = UnityEngine.Random.Range(1, 8);
                if (rng % 2 == 0)
                {
                    Asteroid.GetComponent<Rigidbody2D>().AddForce(new Vector2(-1.0f, 1.0f) * 200f);
                }
                else
                {
                    Asteroid.GetComponent<Rigidbody2D>().AddForce(new Vector2(1.0f, 1.0f) * 200f);
                }
            }
            
            if (Asteroid.transform.childCount > 0)
            {
                this.GETextAnswer = Asteroid.transform.GetChild(0).gameObject;

                // For the current move, types 1 and 2 always show the first answer whatever resp
                // is, type 3 shows pregunta, and type 4 shows answer resp.
                if (ans.id == moveCorrect)
                {
                    string txt = string.Empty;
                    switch (ans.tipo)
                    {
                        case 2:
                            txt = ans.respuestas[0].ToString();
                            break;
                        case 1:
                            txt = ans.respuestas[0].ToString();
                            break;
                        case 3:
                            txt = ans.pregunta;
                            break;
                        case 4:
                            if (resp >= 0 && ans.respuestas.Count >= resp)
                            {
                                txt = ans.respuestas[resp].ToString();
                            }
                            else
                            {
                                Debug.Log("Cometas: " + Comets.Count + ", Pregunta: " + ans.pregunta);
                            }
                            break;
                    }

                    Asteroid.name = "Asteroid" + txt;
                    this.GETextAnswer.GetComponent<TextMesh>().text = UtilsCustom.getInstance().ResolveTextSize(txt, 20);

                }
                else
                {
                    string txt = string.Empty;
                    
                    // A distractor shows answer ic unless the first answer is "0" or iw is 2 (one
                    // draw in three, since Range(0, 3) gives 0 to 2). In those cases it shows
                    // pregunta.
                    if (ans.respuestas.Count > 0 && !ans.respuestas[0].Equals("0") && iw!= 2)
                    {
                        txt = ans.respuestas[ic].ToString();
                    }
                    else
                    {
                        txt = ans.pregunta;
                    }

                    Asteroid.name = "Asteroid" + txt;
                    this.GETextAnswer.GetComponent<TextMesh>().text = UtilsCustom.getInstance().ResolveTextSize(txt, 20);
                }
            }
            // ForceFieldTrigger compares this id with the current move's id to decide a hit.
            Asteroid.GetComponent<AsteroidLengua3>().AsteroidNumber = ans.id;
            // Each component is mapped from 0..1 to -1..1, giving a random drift of up to 500
            // force per axis.
            float xDir = UnityEngine.Random.value * 2.0f;
            xDir -= 1.0f;
            float yDir = UnityEngine.Random.value * 2.0f;
            yDir -= 1.0f;
            Asteroid.GetComponent<Rigidbody2D>().AddForce(new Vector2(xDir, yDir) * 500f);

            Comets.Add(Asteroid.GetComponent<AsteroidLengua3>());
        }
    }

    /// <summary>
    /// Removes the hit asteroid and counts a correct answer. The move advances unless it is a word
    /// family with asteroids of the same id still left. On advancing, the move is marked used, the
    /// rest are scattered, and LevelCustom picks the next question.
    /// </summary>
    public void DestroyWord(Collider2D asteroidname)
    {
        next = true;
        bool continueLevel = false;
        GameObject AsteroidDestroyed = asteroidname.gameObject;
        Instantiate(RightAnimation, AsteroidDestroyed.transform.position, Quaternion.identity);
        for (int i = 0; i < this.Comets.Count; i++)
        {
            if (this.Comets[i] == AsteroidDestroyed.GetComponent<AsteroidLengua3>())
            {
                this.Comets.RemoveAt(i);
            }
        }

        

        // Example: a word-family move with three answer asteroids keeps the same question after
        // the first two hits and advances on the third.
        if (actualJugadaRespuestas[this.i].tipo == (int)PlayType.WordsFamily)
        {
            for (int i = 0; i < this.Comets.Count; i++)
            {
                if (this.Comets[i].AsteroidNumber == this.actualJugadaRespuestas[this.i].id)
                {
                    next = false;
                    break;
                }
            }
        }

        if (next)
        {
            this.actualJugadaRespuestas[this.i].pregunta = string.Empty;
            for (int i = 0; i < this.Comets.Count; i++)
            {
                float xDir = UnityEngine.Random.value * 2.0f;
                xDir -= 1.0f;
                float yDir = UnityEngine.Random.value * 2.0f;
                yDir -= 1.0f;
                this.Comets[i].GetComponent<Rigidbody2D>().AddForce(new Vector2(xDir, yDir) * 500f);
            }
            continueLevel = true;
        }

        Destroy(AsteroidDestroyed);
        Correct();
        
        // The exclusion list restarts after each hit, so earlier indices can be drawn again for
        // the next question.
        listIdAsteroidCreate = new List<int>();
        // Incremented before LevelCustom, so the first hit already lets Polysemics moves and the
        // extra asteroid push in.
        numberOfWords++;
        if (continueLevel)
        {
            continueLevel = false;
            this.LevelCustom();
        }
    }

    /// <summary>
    /// Level 5 closes its timed exercise first. The attraction toggle is then switched off because
    /// the dragged asteroid is gone.
    /// </summary>
    public void Correct()
    {
        this.RightPosition(null);
        if (level == 5)
        {
            SetFinishExerciseLevel5();
        }
        else
        {
            if (next)
            {
                next = false;
            }
        }
        this.NextExercise(true);

        AudioManager.PlayFX("Hit");

        AudioManager.SetToggle("Atraccion", false);
    }

    /// <summary>
    /// Level 5 ends the timed exercise and vibrates instead of taking a heart, and then moves to
    /// the next exercise as a wrong answer.
    /// </summary>
    public void Fail()
    {
        if (level == 5)
        {
            SetFinishExerciseLevel5();
            this.Vibrate();
        }
        else
        {
            GEInstantiateHeartController.GetComponent<HeartsController>().RemoveLive();
        }

        AudioManager.PlayFX("Fail");
        AudioManager.PlayFX("Repulsion");
        this.FailExercise(null);
        if (level == 5)
        {
            this.NextExercise(false);
        }
    }

    /// <summary>
    /// Destroys hearts and instantiated objects, hides the type markers, restores the background,
    /// clears the answertext label, and destroys audio and the timer bar before the base exit.
    /// </summary>
    public override void ExitGame()
    {
		Destroy (GEInstantiateHeartController);
        Instantiator.getInstance().DestroyAllGameObjects();
        sin.GetComponent<MeshRenderer>().enabled = false;
        ant.GetComponent<MeshRenderer>().enabled = false;
        pol.GetComponent<MeshRenderer>().enabled = false;
        fam.GetComponent<MeshRenderer>().enabled = false;
        background.GetComponent<SpriteRenderer>().enabled = true;

        if (this.wordsmarker.transform.childCount > 0)
        {
			foreach (Transform child in wordsmarker.transform)
			{
				if (child.gameObject.name.Equals("answertext"))
				{
					this.GETextAnswer = child.gameObject;
					this.GETextAnswer.GetComponent<TextMesh>().text = UtilsCustom.getInstance().ResolveTextSize(string.Empty, 20);
				}
			}
        }

        this.AudioManager.Destroy();

		Destroy(this.GEInstantiateProgressBarTimerGame);

        base.ExitGame();
    }

    /// <summary>
    /// All four markers are hidden first. tipo 1 to 4 then lights one; any other value leaves all
    /// hidden.
    /// </summary>
    void ShowWordType(int wordType)
    {
        sin.GetComponent<MeshRenderer>().enabled = false;
        ant.GetComponent<MeshRenderer>().enabled = false;
        pol.GetComponent<MeshRenderer>().enabled = false;
        fam.GetComponent<MeshRenderer>().enabled = false;
        switch (wordType)
        {
            case 1:
                sin.GetComponent<MeshRenderer>().enabled = true;
                break;
            case 2:
                ant.GetComponent<MeshRenderer>().enabled = true;
                break;
            case 3:
                pol.GetComponent<MeshRenderer>().enabled = true;
                break;
            case 4:
                fam.GetComponent<MeshRenderer>().enabled = true;
                break;
        }
    }

    public override void NextExerciseBonus5Level(bool timeout,bool excersiceRight)
    {
        base.NextExerciseBonus5Level (timeout,excersiceRight);
        // A timeout counts as a wrong answer, scatters the asteroids harder (800 force), vibrates,
        // and restarts the game timer. The progress bar is reset in every case.
        if (timeout)
        {
            this.NextExercise(false);

            for (int i = 0; i < this.Comets.Count; i++)
            {
                float xDir = UnityEngine.Random.value * 2.0f;
                xDir -= 1.0f;
                float yDir = UnityEngine.Random.value * 2.0f;
                yDir -= 1.0f;
                this.Comets[i].GetComponent<Rigidbody2D>().AddForce(new Vector2(xDir, yDir) * 800f);
            }
            Vibrate();
            ContinueGameTime();
        }
        GEInstantiateProgressBarTimerGame.GetComponent<ProgressBarTimerGameController>().ResetProgressTime();
    }
}
