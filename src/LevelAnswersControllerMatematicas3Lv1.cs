/*
 * Runs one level of a maths game where each question is answered by picking one of several
 * baskets, each labelled with one candidate answer. Start loads the plays for the current level
 * and creates the progress bar, the hearts (except in level 5), the ball and the sounds. After a
 * short delay it shows the first question and its baskets. OnClickButton receives the chosen
 * basket and its answer index, respawns the ball, and routes to RightPosition or FailExercise.
 * After a right answer the baskets are shrunk and destroyed, the play is removed, and NextMoving
 * picks another at random. In level 5 a timeout reaching NextExerciseBonus5Level does the same.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

public class LevelAnswersControllerMatematicas3Lv1 : LevelController
{

    //PROGRESSBAR
    [Header("PROGRESSBAR")]
    public GameObject progressBarTimerGame;
    /// <summary>
    /// Created once in Start behind a null check, and reset on level 5 bonus moves.
    /// </summary>
    private GameObject GEInstantiateProgressBarTimerGame;

    //MUSIC
    [Header("AUDIOS")]
    public AudioManager AudioManager;
    public AudioClip hitSound;
    public AudioClip failSound;
    public AudioClip gameMusic;
    public AudioClip golpeSound;
    public AudioClip cogerSound;
    public AudioClip soltarSound;
    public AudioClip reboteSound;

    //Lives
    [Header("LIVES")]
    public GameObject GEHeartController;
    /// <summary>
    /// Only exists for levels other than 5; Start and FailExercise both skip it there.
    /// </summary>
    private GameObject GEInstantiateHeartController;

    //Particles
    [Header("EFFECTS GAME")]
    public GameObject hitParticle;
    public GameObject failParticle;

    //BACKGROUND
    [Header("BACKGROUND")]
    public Sprite spriteBackGround;
    private GameObject GEBackground;
    /// <summary>
    /// Its sprite renderer is hidden in Start and shown again in ExitGame, and its depth from the
    /// camera sets distance.
    /// </summary>
    private GameObject geFondo_Level;

    //SPECIFIC GAME
    [Header("SPECIFIC GAME")]
    private GameObject GETextAnswer;
    /// <summary>
    /// Starts true, so no basket can be chosen before the first SetAnswers finishes; SetAnswers
    /// clears it and RightPosition sets it again.
    /// </summary>
    public bool blockButton = true;

    public GameObject geAnswerLevel1;
    /// <summary>
    /// Baskets of the current play, rebuilt by SetAnswers and destroyed by RightPosition,
    /// EliminarCestas and ExitGame.
    /// </summary>
    private GameObject[] geAnswers;
    /// <summary>
    /// World point near the bottom centre of the view where every ball is spawned.
    /// </summary>
    private Vector2 vCenter;
    /// <summary>
    /// World point at the view centre; its y anchors the vertical stack of baskets.
    /// </summary>
    private Vector2 vCenterBasket;

    public Vector2 vRightBlock;
    public Vector2 vLeftBlock;
    /// <summary>
    /// Reset to 0 in SetAnswers and raised by one on each right answer.
    /// </summary>
    private int indexAnswersRight = 0;
    public GameObject GEBall;
    /// <summary>
    /// The single live ball; OnClickButton destroys it and makes a new one.
    /// </summary>
    private GameObject GEInstantiateBall;

    private Vector2 distancelevel;
    /// <summary>
    /// After wordposition runs, its y is the vertical gap between stacked baskets.
    /// </summary>
    private Vector2 distancebox;
    private Vector2 realleveldistance;

    private GameObject GEStartBaskets;
    private TextMesh questionText;
    private TextMesh questionTextSombra;
    public GameObject GERespawnEffect;

    //SPRITES BASKETS
    [Header("SPRITES BASKETS")]
    public Sprite spriteAnsewerBackGround1;
    public Sprite spriteAnsewerForeGround1;
    public Sprite spriteAnsewerBackGround2;
    public Sprite spriteAnsewerForeGround2;

    //BASKETS
    [Header("BASKETS")]
    public GameObject cesta0;
    public GameObject cesta1;
    public GameObject cesta2;

    //Varda la velocidad que tendran las cestas
    public float VelocityBasket = 300f;

    // Variable privada
    private List<JugadaRespuestasGeneral> actualJugadaRespuestas = new List<JugadaRespuestasGeneral>();
    /// <summary>
    /// Camera-to-background depth, used as the z of viewport-to-world conversions so the points
    /// land on the background plane.
    /// </summary>
    private float distance;
    // CONFIGURACION MOUSE PC
    [Header("MOUSE PC")]
    public Texture textureMousePC;
    public Texture textureClickMousePC;

    public override void Start()
    {
        base.Start();
        // Levels 1 to 4 each load one group of plays and level 5 mixes groups 1 to 4; for any
        // other level the list keeps its empty initial value.
        if (level == 1)
        {            
            actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[] { 1 }, loadCustomQuestion);
        }
        if (level == 2)
        {           
            actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[] { 2 }, loadCustomQuestion);
        }
        if (level == 3)
        {            
            actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[] { 3 }, loadCustomQuestion);
        }
        if (level == 4)
        {          
            actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[] { 4 }, loadCustomQuestion);
        }
        if (level == 5)
        {            
            actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[] { 1,
                                                                             2,
                                                                         3,
                                                                     4 }, loadCustomQuestion);
        }
       
        if (GEInstantiateProgressBarTimerGame == null)
        {
            GEInstantiateProgressBarTimerGame = Instantiate(progressBarTimerGame);
            GEInstantiateProgressBarTimerGame.GetComponent<ProgressBarTimerGameController>().Level = this.gameObject;
        }
        // Level 5 has no lives, so no hearts are created.
        if (level != 5)
        {
            GEInstantiateHeartController = Instantiate(GEHeartController);
            GEInstantiateHeartController.GetComponent<HeartsController>().levelcontroller = this;
        }        
       
        var GEPared_inferior = GameObject.Find("GEGroupDown");      
        var distanceVertical = Camera.main.ViewportToWorldPoint(new Vector3(0.5F, 0.075f, distance));

        //Centramos la posicion de GEPared_inferior para el IPHONE X
        GEPared_inferior.transform.position = new Vector3(GEPared_inferior.transform.position.x, distanceVertical.y, GEPared_inferior.transform.position.z);

        //Pared inferior fondo
        geFondo_Level = GameObject.Find("fondo_level");

        // Desactivando el render del fondo
        geFondo_Level.GetComponent<SpriteRenderer>().enabled = false;

        // Tamaño del fondo para la camara
        distance = (geFondo_Level.transform.position - Camera.main.transform.position).z;
        GEBackground = GameObject.Find("GEBackGroundGame");
        if (GEBackground != null)
        {
            GEBackground.GetComponent<SpriteRenderer>().sprite = spriteBackGround;
        }
        GEStartBaskets = GameObject.Find("GEStartBaskets");
        var GEFondo_parte_inferior = GameObject.Find("fondo-parte-inferior");
        GEFondo_parte_inferior.transform.position = Camera.main.ViewportToWorldPoint(new Vector3(0.5F, 0.040F, distance));
        vCenterBasket = Camera.main.ViewportToWorldPoint(new Vector3(0.5F, 0.50F, distance));
        // Viewport x 0.1 and 0.9 mark the side limits at mid height; vCenter at 6% height is the
        // ball's spawn point.
        vRightBlock = UtilsCustom.getInstance().ScreenPositionVP(0.9F, 0.50F, "fondo_level");
        vLeftBlock = UtilsCustom.getInstance().ScreenPositionVP(0.1F, 0.50F, "fondo_level");
        vCenter = Camera.main.ViewportToWorldPoint(new Vector3(0.5F, 0.06F, distance));
        GEInstantiateBall = Instantiate(GEBall, vCenter, Quaternion.identity);
        GEInstantiateBall.GetComponent<BallControllerMatematicas3>().lvl1 = this;
        AudioManager = GameObject.Find("_AudioManager").GetComponent<AudioManager>();
        // The names registered here are the keys that PlayFX uses later, such as Hit and Fail.
        AudioManager.AddFX("Fail", failSound);
        AudioManager.AddFX("Hit", hitSound);
        AudioManager.AddFX("Golpe", golpeSound);
        AudioManager.AddFX("Coger", cogerSound, 0.6f);
        AudioManager.AddFX("Soltar", soltarSound);
        AudioManager.AddFX("Rebote", reboteSound, 0.6f);
        AudioManager.AddMusica(gameMusic);
        AudioManager.PlayMusica();
       
        // Picks a random first play; its baskets and question appear only after the 0.1 s delay
        // below.
        move = UnityEngine.Random.Range(0, actualJugadaRespuestas.Count);
        StartCoroutine(WaitForStartSecuencialSpeak(0.1f));
    }

    public override void Update()
    {
        // While waitToFinish is true, the base update loop is skipped entirely.
        if (waitToFinish == false)
        {
            base.Update();
        }
    }

    #region Element Methods

    /// <summary>
    /// Starts the clock, then builds the baskets before the question text is shown.
    /// </summary>
    IEnumerator WaitForStartSecuencialSpeak(float sec)
    {
        yield return new WaitForSeconds(sec);
        startGame = true;
        ContinueGameTime();
        SetAnswers(actualJugadaRespuestas[move].respuestas);
        SetQuestion(actualJugadaRespuestas[move].pregunta);
    }

    /// <summary>
    /// Cleanup in two stages: with Destruir false, the object's ParticleSystem is stopped after
    /// Segundos and the object is destroyed 2 s later; with Destruir true, it is destroyed after
    /// Segundos. Objects passed with false need a ParticleSystem component.
    /// </summary>
    IEnumerator DestruirEnSegundos(GameObject Objeto, float Segundos, bool Destruir = false)
    {
        yield return new WaitForSeconds(Segundos);

        if (Destruir)
            Destroy(Objeto);
        else
        {
            Objeto.GetComponent<ParticleSystem>().Stop();
            StartCoroutine(DestruirEnSegundos(Objeto, 2F, true));
        }
    }

    /// <summary>
    /// Shows one basket per answer in shuffled order. Each Answer keeps its index in the play's
    /// list, so the index a basket carries still matches indicerespuestacorrecta after shuffling.
    /// </summary>
    private void SetAnswers(List<object> ListRespuestasAux)
    {        
        indexAnswersRight = 0;
        List<Answer> listAnswers = new List<Answer>();
        for (int i = 0; i < ListRespuestasAux.Count; i++)
        {
            Answer answer = new Answer();
            answer.setAnswer(ListRespuestasAux[i].ToString());
            answer.setAnswerIndex(i);
            listAnswers.Add(answer);
        }
        wordposition(ListRespuestasAux.Count);
        geAnswers = new GameObject[ListRespuestasAux.Count];
        for (int i = 0; i < ListRespuestasAux.Count; i++)
        {
            // Draws from the answers not yet placed, and the RemoveAt at the end of the loop keeps
            // each answer to a single basket. For example, with three answers pos comes from 0-2,
            // then 0-1, then 0.
            int pos = UnityEngine.Random.Range(0, listAnswers.Count);
            geAnswers[i] = Instantiate(geAnswerLevel1);
            geAnswers[i].GetComponent<BasketMoveControllerMatematicas3>().levelControllerMatemacias3a = this;
            geAnswers[i].name = "cesta" + i;
            geAnswers[i].transform.localRotation = Quaternion.Euler(0F, 0F, 360F);
            
            if (i == 0)
            {
                cesta0 = geAnswers[i];
            }
            if (i == 1)
            {
                cesta1 = geAnswers[i];
            }
            if (i == 2)
            {
                cesta2 = geAnswers[i];
            }
            UnityEngine.Random.seed = UnityEngine.Random.Range(0, 10000);
            // Random horizontal spot between 10% and 90% of the view width, converted to world x.
            var randomPositionX = UnityEngine.Random.Range(0.1f, 0.9f);
            var distanceWidth = Camera.main.ViewportToWorldPoint(new Vector3(randomPositionX, 0.0f, distance));                        
            randomPositionX = distanceWidth.x;
            if (i == 0)
            {
                // The stack starts Count/2 gaps below the centre, using integer division. With
                // three answers the first basket sits one gap below vCenterBasket, the second on
                // the centre line and the third one gap above. Only the first three baskets get a
                // y here.
                geAnswers[i].transform.position = new Vector2(randomPositionX, vCenterBasket.y - (distancebox.y * (ListRespuestasAux.Count / 2)));
            }
            if (i == 1)
            {
                geAnswers[i].transform.position = new Vector2(randomPositionX, geAnswers[i - 1].transform.position.y + distancebox.y);
            }
            if (i == 2)
            {
                geAnswers[i].transform.position = new Vector2(randomPositionX, geAnswers[i - 1].transform.position.y + distancebox.y);
            }

            // The spawn effect is parented to the level, then stopped and destroyed by
            // DestruirEnSegundos.
            GameObject respawn = Instantiate(GERespawnEffect, geAnswers[i].transform.position, Quaternion.identity);
            respawn.transform.parent = this.gameObject.transform;
            StartCoroutine(DestruirEnSegundos(respawn, 2F));
            // name asset
            int rndAssetSprite = UnityEngine.Random.Range(0, 2);
            if (geAnswers[i].transform.childCount > 0)
            {
                foreach (Transform child in geAnswers[i].transform)
                {
                    if (child.gameObject.name.Equals("answertext1"))
                    {
                        child.gameObject.GetComponent<TextMesh>().text = UtilsCustom.getInstance().ResolveTextSize(listAnswers[pos].getAnswer(), 20);
                    }
                    if (child.gameObject.name.Equals("answerballenter"))
                    {
                        child.gameObject.GetComponent<AnswerControllerMatematicas3>().GELevel = this.gameObject;
                        // The original answer index, not the slot i, is what OnClickButton later
                        // compares with the correct index.
                        child.gameObject.GetComponent<AnswerControllerMatematicas3>().answerindex = listAnswers[pos].getAnswerIndex();
                    }
                    if (child.gameObject.name.Equals("answerbackground"))
                    {
                        if (rndAssetSprite == 0)
                        {
                            child.gameObject.GetComponent<SpriteRenderer>().sprite = spriteAnsewerBackGround1;
                        }
                        else
                        {
                            child.gameObject.GetComponent<SpriteRenderer>().sprite = spriteAnsewerBackGround2;
                        }
                    }
                    if (child.gameObject.name.Equals("answerforeground"))
                    {
                        if (rndAssetSprite == 0)
                        {
                            child.gameObject.GetComponent<SpriteRenderer>().sprite = spriteAnsewerForeGround1;
                        }
                        else
                        {
                            child.gameObject.GetComponent<SpriteRenderer>().sprite = spriteAnsewerForeGround2;
                        }
                    }
                }
            }
            LeanTween.scale(geAnswers[i], new Vector3(0.15F, 0.15F, 0.15F), 2.0F);
            listAnswers.RemoveAt(pos);
        }
        // Input is re-enabled only once every basket has been built.
        blockButton = false;
    }

    /// <summary>
    /// Works out the vertical spacing for totalAnswers baskets from a world point taken at
    /// GEStartBaskets' depth; only the y of the result is used later.
    /// </summary>
    private void wordposition(int totalAnswers)
    {
        //Tomo la distancia entre la camara y GEStartButtons y convierto los dos puntos mas extremos de la cámara a coordenadas del mundo (lado izquierdo - lado derecho) con la altura del ese GameObject (GEStartBaskets)
        var GEZPosition = GEStartBaskets.transform.position - Camera.main.transform.position;
        // Screen point with x 0 and y at half of pixelWidth, converted at GEStartBaskets' depth.
        distancelevel = Camera.main.ScreenToWorldPoint(new Vector3(0, Camera.main.pixelWidth / 2, GEZPosition.z)); //media pantalla

        //invertimos la posicion de distancelevel (necesario para las cestas)
        Vector2 actualdistancelevel = distancelevel * -1;

        //El espacio entre cestas
        distancebox = actualdistancelevel / totalAnswers;
        // Subtracts two gaps as margin. Worked example: if the negated y is 6 and there are 3
        // answers, the first gap is 2, realleveldistance is 6 - 4 = 2, and the final gap below is
        // 2 / 3 ≈ 0.67. With two answers the margin takes the whole distance and the gap becomes
        // 0.
        realleveldistance = actualdistancelevel - (distancebox * 2);


        //Calcular cuanto mide en vertical cada cesta
        distancebox = realleveldistance / totalAnswers;
    }

    private void SetQuestion(string Pregunta)
    {
        // The ??? placeholder becomes a red bold question mark through rich-text tags; text
        // without it passes through unchanged.
        string _Pregunta = Pregunta.Replace("???", "<color=#ff0000><b> ? </b></color>");
        menuGames.menuGamesPanelGame.SetTextQuestion(_Pregunta);

    }

    /// <summary>
    /// Moves to another random play; in level 5 bonus mode it first sets a 10 s minimum time and
    /// restarts the progress bar.
    /// </summary>
    private void NextMoving()
    {
        if (level5Bonus)
        {
            SetMinTimeExcersice(10f);
            if (GEInstantiateProgressBarTimerGame != null && GEInstantiateProgressBarTimerGame.GetComponent<ProgressBarTimerGameController>() != null)
            {
                GEInstantiateProgressBarTimerGame.GetComponent<ProgressBarTimerGameController>().ResetProgressTime();
            }
        }
        // Drops the finished play before choosing, so its index cannot be drawn again.
        actualJugadaRespuestas.RemoveAt(move);
        move = UnityEngine.Random.Range(0, actualJugadaRespuestas.Count);

        


        // Unlike the first play, the question text is set here before the baskets.
        SetQuestion(actualJugadaRespuestas[move].pregunta);
        SetAnswers(actualJugadaRespuestas[move].respuestas);
    }
    #endregion Element Methods
    #region Input Methods
    /// <summary>
    /// Always respawns the ball at vCenter, growing it from zero to 0.12 over 0.5 s, and relinks it
    /// to this level before judging the answer. Only the first entry of indicerespuestacorrecta
    /// counts as correct.
    /// </summary>
    public void OnClickButton(GameObject GEButton, int answerindex)
    {
        Destroy(GEInstantiateBall);
        GEInstantiateBall = Instantiate(GEBall, vCenter, Quaternion.identity);
        GEInstantiateBall.transform.localScale = new Vector3(0, 0, 0);
        LeanTween.scale(GEInstantiateBall, new Vector3(0.12f, 0.12f, 0.12f), 0.5F).setEase(LeanTweenType.easeInOutBack);
        GEInstantiateBall.GetComponent<BallControllerMatematicas3>().lvl1 = this;
        
        if (answerindex == actualJugadaRespuestas[move].indicerespuestacorrecta[0])        
        {
            // Clearing the question hides it while the baskets are removed.
            SetQuestion(String.Empty);
            // Position right
            RightPosition(GEButton);
        }
        else
        {
            // Position wrong
            FailExercise(GEButton);
        }
    }

    /// <summary>
    /// If exerciseNow equals exercise after the delay, only startGame is turned back on and no new
    /// baskets are built; otherwise the next play follows after another 0.5 s.
    /// </summary>
    IEnumerator WaitForStartContinueExercise(float sec)
    {
        yield return new WaitForSeconds(sec);
        if (exerciseNow == exercise)
        {
            startGame = true;            
        }
        else
        {
            StartCoroutine(WaitForNextMoving(0.5f));
        }
    }

    IEnumerator WaitForNextMoving(float sec)
    {
        yield return new WaitForSeconds(sec);
        startGame = true;
        ContinueGameTime();
        NextMoving();
    }

    /// <summary>
    /// Plays the hit sound and particle at the basket, shrinks each basket over 0.5 s and destroys
    /// it after 1 s, and blocks input. It then lets the base class and NextExercise record the
    /// result, and keeps startGame off until the delayed continuation runs.
    /// </summary>
    public override void RightPosition(GameObject GEButton = null)
    {
        AudioManager.PlayFX("Hit");
        Instantiate(hitParticle, GEButton.transform.position, Quaternion.identity);

        // Destruimos las cestas con texto viejo
        for (int i = 0; i < geAnswers.Length; i++)
        {
            geAnswers[i].GetComponent<BasketMoveControllerMatematicas3>().Estela.enabled = false;
            LeanTween.scale(geAnswers[i], new Vector3(0, 0, 0), 0.5F).setEase(LeanTweenType.easeOutExpo);
            StartCoroutine(DestruirEnSegundos(geAnswers[i], 1F, true));
        }
        blockButton = true;
        indexAnswersRight++;

        base.RightPosition(GEButton);

        NextExercise();

        startGame = false;
        //Tiempo para crear las nuevas cestas, sino al crearlas inmediatamente pues ya hay cestas there, se hacian grandes
        StartCoroutine(WaitForStartContinueExercise(0.5f));
    }


    /// <summary>
    /// Plays the fail sound, removes a heart outside level 5, shows the fail particle at the
    /// basket, then defers to the base class.
    /// </summary>
    public override void FailExercise(GameObject GEButton)
    {
        AudioManager.PlayFX("Fail");
        if (level != 5)
        {
            GEInstantiateHeartController.GetComponent<HeartsController>().RemoveLive();
        }
        Instantiate(failParticle, GEButton.transform.position, Quaternion.identity);        
        base.FailExercise(GEButton);
    }
    #endregion Input Methods
    #region Destroy Memory
    /// <summary>
    /// Tears down what Start and SetAnswers created and shows the background sprite that Start hid,
    /// before the base exit runs.
    /// </summary>
    public override void ExitGame()
    {
        AudioManager.Destroy();
        Destroy(GEInstantiateProgressBarTimerGame);
        Destroy(GEInstantiateBall);
        geFondo_Level.GetComponent<SpriteRenderer>().enabled = true;
        for (int i = 0; i < geAnswers.Length; i++)
        {
            Destroy(geAnswers[i]);
        }
        Destroy(GEInstantiateHeartController);
        base.ExitGame();
    }
    #endregion Destroy Memory
    #region Communitacion Methods
    public override string getPlayDescription()
    {
        // Describes the current play through its ToString.
        return actualJugadaRespuestas[move].ToString();
    }

    #endregion Communitacion Methods
    #region Work Methods

    /// <summary>
    /// Same shrink-and-destroy as in RightPosition, without blocking input or recording a result.
    /// </summary>
    private void EliminarCestas()
    {
        // Destruimos las cestas con texto viejo
        for (int i = 0; i < geAnswers.Length; i++)
        {
            geAnswers[i].GetComponent<BasketMoveControllerMatematicas3>().Estela.enabled = false;
            LeanTween.scale(geAnswers[i], new Vector3(0, 0, 0), 0.5F).setEase(LeanTweenType.easeOutExpo);
            StartCoroutine(DestruirEnSegundos(geAnswers[i], 1F, true));
        }
    }
    #endregion Work Methods
    #region overrideLevel5Methods
    /// <summary>
    /// Used for level 5 bonus moves. On a timeout it pauses the clock, calls base.NextExercise with
    /// false, vibrates, clears the baskets and loads another play. The progress bar is reset in
    /// every case.
    /// </summary>
    public override void NextExerciseBonus5Level(bool timeout, bool excersiceRight)
    {
        base.NextExerciseBonus5Level(timeout, excersiceRight);
        if (timeout)
        {
            PauseGameTime(false);
            base.NextExercise(false);
            Vibrate();
            //Eliminamos las cestas aunque no haya matado ninguna            
            EliminarCestas();
            NextMoving();
        }
        GEInstantiateProgressBarTimerGame.GetComponent<ProgressBarTimerGameController>().ResetProgressTime();
    }
    #endregion overrideLevel5Methods

}
