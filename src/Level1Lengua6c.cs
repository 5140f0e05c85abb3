/*
 * Runs a Unity level where a text is laid out word by word and the player answers questions about
 * it by picking words, picking whole lines, or shooting at answer boats. Start turns the loaded
 * moves into texts with their questions and builds the scene. After a short delay it lays out a
 * random text and asks one of its questions. OnClickPressed sends each click, by the current
 * question's id, to a word check, a line check, or a cannon shot that ends in CheckingBox.
 * RightPosition and FailExercise update the score, lives and effects; when a question is done,
 * ChangeExercise drops it and either asks another question on the same text or, once none are
 * left, DestroyText moves on to a new text. Shared state lives in fields: move selects the text,
 * randQ the question in jugadasDelTexto, actualMoveIndex its id and indexRightAnswer the progress.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Relies on the base LevelController for timing, exercise counting and the move field, and needs a
/// CheckWordsLengua6c component on the same GameObject, since ChangeWord and OnClickPressed fetch
/// it with GetComponent.
/// </summary>
public class Level1Lengua6c : LevelController
{
    #region "General"
    [Header("GENERAL")]
    //Configuración del panel de preguntas
    Dictionary<int, string> innerQuestions;
    public GameObject GELevel;
    /// <summary>
    /// Instance of GELevel created once by SetLevel; the bow object is parented under it.
    /// </summary>
    GameObject GEInstantiatedLevel;
    #endregion 
    #region "Hearts"
    [Header("HEARTS")]
    public GameObject GEHeartController;
    /// <summary>
    /// Created only when level5Bonus is false; FailExercise checks the same flag before using it.
    /// </summary>
    GameObject GEInstantiateHeartController;
    #endregion
    #region "ProgressBar"
    [Header("PROGRESS BAR")]
    public GameObject progressBarTimerGame;
    /// <summary>
    /// Its controller gets this GameObject as Level; NextExerciseBonus5Level resets its progress
    /// time.
    /// </summary>
    GameObject GEInstantiateProgressBarTimerGame;
    #endregion
    #region "Configuración de EFECTOS de respuesta acertada y fallo"
    [Header("EFFECTS")]
    //EFECTO DE RESPUESTA ACERTADA
    public GameObject RightEffect;
    //EFECTO DE RESPUESTA FALLIDA
    public GameObject FailEffect;
    #endregion 
    #region "OBJECTS"
    [Header("OBJECTS")]
    public GameObject GEproa;
    /// <summary>
    /// SetLevel collects the objects three levels below it into Canyons.
    /// </summary>
    GameObject GEInstantiatedProa;
    //texto posición 
    public GameObject GEBall;
    public GameObject geWord;
    /// <summary>
    /// Container returned by SetText; its "Word" children carry the line index used by line
    /// questions. DestroyText and ResetText replace it when the text is rebuilt.
    /// </summary>
    GameObject geInstantiatedText;
    /// <summary>
    /// World units per second the text scrolls in Update while an arrow is held.
    /// </summary>
    public float textMoveVelocity;
    /// <summary>
    /// Result of LastChildInGameObject on the text; Update stops upward scrolling against its
    /// viewport height.
    /// </summary>
    GameObject textLastChild;
    //Preguntas y respuestas
    public GameObject geBoat;
    GameObject geInstantiatedBoat;
    /// <summary>
    /// Spawn points for answer boats; SetAnswer places each boat on a distinct index chosen through
    /// GetUniqueRandomInt.
    /// </summary>
    public List<GameObject> boatMarkers;
    public GameObject geMarcador;
    GameObject geInstantiatedMarcador;
    //Configuración de puntuaciones por aciertos
    GameObject Aciertos;
    GameObject Total;
    /// <summary>
    /// Number of answers in the current word or line question, as set by SetQuestion.
    /// </summary>
    int indexTotal;
    //Variable Random
    int randQ;
    //Configuración de los diferentes ejercicios
    public List<JugadaTextoLengua6c> actualJugadaRespuestas = new List<JugadaTextoLengua6c>();
    /// <summary>
    /// Raw moves from JugadasLevelsGeneral; ConvertPlay turns each one into an entry of
    /// actualJugadaRespuestas.
    /// </summary>
    public List<JugadaRespuestasGeneral> actualJugadaRespuestasNew = new List<JugadaRespuestasGeneral>();
    /// <summary>
    /// Questions of the current text that this level allows; LoadQuestions fills it and
    /// ChangeExercise empties it one entry at a time.
    /// </summary>
    List<JugadaRespuestasLengua6c> jugadasDelTexto = new List<JugadaRespuestasLengua6c>();
    //Configuración del juego
    int actualMoveIndex;
    /// <summary>
    /// Right picks so far in the current question; for line questions it is also the index of the
    /// next expected line in respuestas.
    /// </summary>
    int indexRightAnswer;
    /// <summary>
    /// Cannon objects from the bow hierarchy, chosen at random by CanyonShoot.
    /// </summary>
    List<GameObject> Canyons = new List<GameObject>();
    //Configuración del texto
    //El máximo número de líneas en el texto
    public float TextVXPos = 0.17f;
    /// <summary>
    /// Viewport x used when the first token of a text is "$".
    /// </summary>
    public float TextConverVXPos = 0.27f;
    /// <summary>
    /// Viewport x used when the first token of a text is "$$".
    /// </summary>
    public float TextPoetryVXPos = 0.37f;
    /// <summary>
    /// Viewport y of the first line; Start lowers it to 0.45 when ads are shown.
    /// </summary>
    public float TextVYPos = 0.75f;
    /// <summary>
    /// Line index past which SetText adds scroll arrows; 0 turns the check off.
    /// </summary>
    public int maxLines = 7;
    public float lineLength = 0.8f;//máximo x*largo de texto (x<VXPos)
    /// <summary>
    /// Created by CreateArrows and destroyed by SetText when a text fits; OnClickPressed and Update
    /// recognise both arrows only by their names.
    /// </summary>
    GameObject upArrow;
    GameObject downArrow;                               
    /// <summary>
    /// Disabled while words must be clicked and enabled again for boat questions.
    /// </summary>
    GameObject geWater;
    #endregion /FIN VARIABLES
    #region "Audios"
    [Header("AUDIOS")]
    public AudioManager AudioManager;//Componente de AudioManager
    //Audios del juego, añadir vuestros audios mediante el editor a estas variables públicas.
    //Efecto al acertar
    public AudioClip hitSound;
    //Efecto al fallar la respuesta
    public AudioClip failSound;
    //Musica de fondo del nivel
    public AudioClip gameMusic;
    //Ambiente
    public AudioClip ambienteSound;
    //Disparo
    public AudioClip canyonSound;
    public AudioClip pirateSound;
    public AudioClip waterSound;
    #endregion
    #region "Mouse PC"
    [Header("MOUSE PC")]
    public Texture textureMousePC;
    #endregion
    /// <summary>
    /// Right edge and height of the last word placed during layout; the next word is positioned
    /// from it and the lower arrow uses its height.
    /// </summary>
    Vector2 lastWordPosition;
    /// <summary>
    /// Set while an arrow is held down, together with goPressed; any release clears both.
    /// </summary>
    bool pressing;
    GameObject goPressed;
    /// <summary>
    /// Boats of the current boat question; DestroyBoats clears it.
    /// </summary>
    List<GameObject> instantiatedAnswer = new List<GameObject>();
    /// <summary>
    /// SetAnswer appends boatMarkers to it on each call, and boats are placed by index into it.
    /// </summary>
    List<GameObject> boatMarkersCopy = new List<GameObject>();
    #region MonoBehavior
    void OnEnable()
    {
        // Subscribed here and removed in OnDisable, so a disabled level receives no clicks.
        KeyListener.onLeftPressedWithGameObject += OnClickPressed;
        KeyListener.onLeftReleasedWithGameObject += OnClickReleased;
    }

    void OnDisable()
    {
        KeyListener.onLeftPressedWithGameObject -= OnClickPressed;
        KeyListener.onLeftReleasedWithGameObject -= OnClickReleased;

    }
    public override void Start()
    {

        #region "Loagicas de cambio por coherencia de tiempo en cada Level"
        // Difficulty shortens the game time, and exercise time and remaining time start from that
        // same value. For example, timeGame 60 with difficulty 10 gives 50 for all three.
        timeGame = timeGame - getActualDifficulty();
        timeExercise = timeGame;
        timeLeft = timeGame;
        #endregion "Fin lógicas cambio de tiempo."

        #region Heredado
        base.Start();
        //Inicialización de la cámara  (cámara fija)
        StartOrthographicCamera(GameObject.Find("fondo_level"), true, new Vector3());

        // Show ADS
        if (SystemConfig.getInstance().ShowAds())
        {
            // With ads the camera moves up and shows a smaller area, and the text starts lower, at
            // viewport y 0.45.
            Camera.main.transform.localPosition = new Vector3(Camera.main.transform.localPosition.x, 20.52f, Camera.main.transform.localPosition.z);
            Camera.main.orthographicSize = 3.97f;
            TextVYPos = 0.45f;
        }
        #endregion

        //Obtención del array de preguntas que utilizaremos en este nivel.
        actualJugadaRespuestasNew = JugadasLevelsGeneral.getInstance().LevelMoves(new int[] { 1 }, loadCustomQuestion, false);
        //Carga preguntas desde global_exercises
        ConvertPlay();
        // Must run before any question is asked, because SetQuestion and the score coroutines use
        // the marker, Aciertos and Total that it looks up.
        SetLevel(true);
        // Looked up by name after SetLevel has instantiated the level prefab.
        geWater = GameObject.Find("Juego53_marMask");
        LoadSounds();
        InitInnerQuestions();
        // Text layout waits 0.5 s; by then ConvertPlay has already filled actualJugadaRespuestas.
        StartCoroutine(WaitingForStartGame(0.5f));
        KeyListener.StartKeyListener();
    }
    /// <summary>
    /// Sets startGame, pauses the clock on the bonus level (SetQuestion resumes it 2.5 s after a
    /// question is asked through ContinueTime), then lays out the first text.
    /// </summary>
    IEnumerator WaitingForStartGame(float sec)
    {
        yield return new WaitForSeconds(sec);
        startGame = true;
        if (level5Bonus)
        {
            PauseGameTime(true);
        }
        StartCoroutine(SetText(0.0f));
    }
    /// <summary>
    /// Reached from ChangeExercise once a text has no questions left. If all exercises are done,
    /// only startGame is set. Otherwise SetQuestion runs with an empty jugadasDelTexto, falls
    /// through to DestroyText, and so moves on to the next text.
    /// </summary>
    IEnumerator WaitForStartContinueExercise(float sec = 0)
    {
        yield return new WaitForSeconds(sec);//Damos tiempo a ver la última respuesta
        if (exerciseNow == exercise)//HECHOS TODOS LOS EJERCICIOS
        {
            startGame = true;
        }
        else//SIGUIENTE EJERCICIO
        {
            SetQuestion();
        }
    }
    /// <summary>
    /// Order matters: LoadQuestions sets move, which the layout call reads, and SetQuestion needs
    /// both the questions and the laid-out words.
    /// </summary>
    IEnumerator SetText(float sec)
    {
        yield return new WaitForSeconds(sec);
        LoadQuestions();
        geInstantiatedText = SetText(actualJugadaRespuestas[move].id, actualJugadaRespuestas[move].texto, geWord, TextVXPos, TextConverVXPos, TextPoetryVXPos, TextVYPos, maxLines, lineLength, 0.5f, 0.1f, true, true);
        if (geInstantiatedText != null)
        {
            textLastChild = UtilsCustom.getInstance().LastChildInGameObject(geInstantiatedText);
        }
        SetQuestion();
    }
    /// <summary>
    /// Lays the words out left to right in a new container, wrapping lines, and returns the
    /// container. Tokens are split on spaces. "$" or "$$" as the first token moves the container to
    /// TextConverVXPos or TextPoetryVXPos; a later "$" forces the next word onto a new line; "_"
    /// does the same with double spacing; every other token becomes a word, hidden at scale zero
    /// with a disabled trigger collider.
    /// </summary>
    public GameObject SetText(int id, string text, GameObject geWord, float TextVXPos, float TextConverVXPos, float TextPoetryVXPos, float TextVYPos, int maxLines = 7, float xLimit = 0.85f, float distanceBetweenLines = 0.5f, float distanceBetweenWords = 0.1f, bool effects = true, bool effectsDelay = true)
    {
        //Propagación del texto 
        int index = 0;
        // World x of the wrap limit, taken from viewport x xLimit; the callers here pass
        // lineLength.
        float xText = UtilsCustom.getInstance().ScreenPositionVP(xLimit, 0.5f, "fondo_level").x;
        bool enter = false;
        bool converPosition = false;
        bool fullPosition = false;
        int lines = 0;
        bool moreLinesThanMax = false;
        List<GameObject> geWords = new List<GameObject>();
        GameObject txto = Instantiator.getInstance().InstantiateEmptyObject();
        txto.name = "Text" + id;

        // Splitting on single spaces yields empty tokens for repeated spaces; the Trim check below
        // skips them without counting a word.
        string[] words = text.Split(' ');

        BoxCollider2D textBoxCollider = null;
        GameObject textWord = null;
        #region "GESTIÓN DE LÍNEAS (3 límites)"

        foreach (string word in words)
        {
            #region "Mostrar solo limite de TOTAL de lineas"
            // Checked before each token, so once the line counter passes maxLines (index 8 with
            // the default 7, which is the ninth line), arrows are created once, spanning from
            // TextVYPos down to the last placed word.
            if (lines > maxLines && maxLines != 0 && !moreLinesThanMax)
            {
                moreLinesThanMax = true;
                CreateArrows(0.9f, TextVYPos, UnityEngine.Camera.main.WorldToViewportPoint(lastWordPosition).y);
            }
            #endregion
            if (word.Trim() != string.Empty)
            {
                #region "Switch para detectar cambios de línea por &"
                //Gestión de los & que producen enter o centrado en las líneas
                if (StringCompare.IsEqual(word, "$") || StringCompare.IsEqual(word, "$$"))
                {
                    // index counts placed words, not tokens, so "$" or "$$" moves the container
                    // only while no real word has been placed.
                    if (index == 0) //FIRST WORD
                    {
                        //FULL POSITION
                        if (StringCompare.IsEqual(word, "$"))
                        {
                            txto.transform.position = UtilsCustom.getInstance().ScreenPositionVP(TextConverVXPos, TextVYPos, "fondo_level");
                        }
                        //CONVER POSITION
                        else if (StringCompare.IsEqual(word, "$$"))
                        {
                            txto.transform.position = UtilsCustom.getInstance().ScreenPositionVP(TextPoetryVXPos, TextVYPos, "fondo_level");
                        }
                        // Set for either marker, so the first word gets the same left-aligned
                        // placement used on new lines instead of sitting at the container origin.
                        fullPosition = true;
                    }
                    else
                    {
                        // Consumed by the next word, which it forces onto a new line at normal
                        // spacing.
                        converPosition = true;
                    }
                }
                else if (StringCompare.IsEqual(word, "_"))
                {
                    // Forces the next word onto a new line at twice distanceBetweenLines.
                    enter = true;
                }
                else
                {
                    #endregion

                    //Instanciar palabras individuales en nuestro objeto. Hay que dar posiciones.
                    if (index == 0 && !fullPosition)
                    {
                        // Plain texts get their default start position when the first real word
                        // appears.
                        txto.transform.position = UtilsCustom.getInstance().ScreenPositionVP(TextVXPos, TextVYPos, "fondo_level");
                    }
                    textWord = Instantiator.getInstance().InstantiateObject(geWord);
                    textWord.name = "Word" + index;
                    textWord.transform.parent = txto.transform;
                    // Line index counted from 0; line questions compare it with the answer
                    // strings.
                    textWord.GetComponent<WordTypeLengua6c>().wordLine = lines;
                    textWord.GetComponent<TextMesh>().text = word;
                    // Colliders stay off until WordColliders enables them for a word or line
                    // question.
                    textBoxCollider = textWord.AddComponent<BoxCollider2D>();
                    textBoxCollider.isTrigger = true;
                    textBoxCollider.enabled = false;
                    //La primera palabra define la posición de linea eje
                    //Posición individual, en un principio arriba a la derecha por cada palabra
                    #region "GESTIÓN DE POSICIONES"
                    if (index == 0)
                    {
                        if (fullPosition)
                        {
                            // Putting the centre at half the width minus 0.8 from the container x
                            // puts the left edge 0.8 left of it. For example, width 1.0 gives a
                            // centre at x − 0.3 and a left edge at x − 0.8.
                            textWord.transform.position = new Vector3(txto.transform.position.x + textWord.GetComponent<Renderer>().bounds.size.x * 0.5f - 0.8f, txto.transform.position.y, 0);
                        }
                        else
                        {
                            textWord.transform.position = txto.transform.position;
                        }
                    }
                    else if (((lastWordPosition.x + textWord.transform.position.x + textWord.GetComponent<Renderer>().bounds.size.x * 0.5f) > xText) || converPosition || enter)
                    {
                        // A new line starts when lastWordPosition.x plus the new word's current x
                        // plus half its width passes xText, or when a "$" or "_" is pending. The
                        // word is then left-aligned as for the first word and placed one spacing
                        // below the previous word, or two spacings after "_".
                        float tmpDistanceBetweenLines = distanceBetweenLines;
                        //Cambio de línea : Posición máxima excede del fondo del texto
                        //gestión de posiciones varias
                        if (converPosition)
                        {
                            converPosition = false;
                        }
                        else if (enter)
                        {
                            // The doubling is undone right after this word is placed, so only this
                            // one break is wider.
                            distanceBetweenLines *= 2;
                        }
                        textWord.transform.position = new Vector3(txto.transform.position.x + textWord.GetComponent<Renderer>().bounds.size.x * 0.5f - 0.8f, lastWordPosition.y - distanceBetweenLines, 0);
                        lines++;
                        textWord.GetComponent<WordTypeLengua6c>().wordLine = lines;
                        if (enter)
                        {
                            //Restauración de la distancia entre lineas
                            distanceBetweenLines = tmpDistanceBetweenLines;
                            enter = false;
                        }
                    }
                    else
                    {
                        //Si todo va bien la posición de la nueva palabra es la última + el tamaño + la distancia entre palabras
                        textWord.transform.position = new Vector3(lastWordPosition.x + textWord.GetComponent<Renderer>().bounds.size.x * 0.5f + distanceBetweenWords, lastWordPosition.y, 0);
                    }
                    #endregion
                    // Stores the right edge, not the centre, so the next word only needs to add
                    // its own half width.
                    lastWordPosition = new Vector3(textWord.transform.position.x + textWord.GetComponent<Renderer>().bounds.size.x * 0.5f, textWord.transform.position.y, 0);
                    geWords.Add(textWord);
                    // The words stay hidden until the appearance step; with effects false they
                    // remain at scale zero.
                    textWord.transform.localScale = Vector3.zero;
                    index++;
                }
            }
        }
        #endregion
        #region "IF DE CONTROL DE ORIENTACIÓN"
        // Arrows left from an earlier, longer text are removed when this text fits.
        if (!moreLinesThanMax)//No hay flechas de desplazamiento vertical
        {
            if (upArrow != null)
            {
                Instantiator.getInstance().DestroyGameObject(upArrow, 0f);
            }
            if (downArrow != null)
            {
                Instantiator.getInstance().DestroyGameObject(downArrow, 0f);
            }
        }
        #endregion
        //Si el efecto está activado hacemos aparecer las palabras ( teniendo en cuenta si es necesario un delay)
        #region "APARICION PALABRAS"
        if (effects)
        {
            float increaseTime = 0f;
            foreach (GameObject geW in geWords)
            {
                geW.transform.localScale = new Vector3(1, 1, 1);
                if (effectsDelay)
                {
                    increaseTime += 0.05f;
                }
            }
        }
        #endregion
        return txto;
    }
    /// <summary>
    /// Recreates both scroll arrows as sprites with kinematic bodies and box colliders, so clicks
    /// reach them. They start transparent and fade in over 2 s. Both sit at viewport x VXPos +
    /// 0.05; the up arrow is at VYUpPos and the down arrow, turned 180°, at 0.1 above VYBottomPos.
    /// </summary>
    void CreateArrows(float VXPos, float VYUpPos, float VYBottomPos)
    {
        #region "UP ARROW"
        //Instatiamos y configuramos ArribaAbajo UP
        if (upArrow != null)
        {
            Instantiator.getInstance().DestroyGameObject(upArrow, 0f);
        }
        upArrow = Instantiator.getInstance().InstantiateEmptyObject();
        upArrow.name = "UpArrow";
        upArrow.AddComponent<SpriteRenderer>();
        upArrow.GetComponent<SpriteRenderer>().sprite = UtilsCustom.getInstance().textArrow;
        upArrow.AddComponent<Rigidbody2D>();
        upArrow.GetComponent<Rigidbody2D>().isKinematic = true;
        upArrow.AddComponent<BoxCollider2D>();
        upArrow.transform.position = UtilsCustom.getInstance().ScreenPositionVP(VXPos + 0.05f, VYUpPos, "fondo_level");
        upArrow.transform.localScale = new Vector3(0.4f, 0.4f, 0);
        upArrow.GetComponent<SpriteRenderer>().color = new Color(upArrow.GetComponent<SpriteRenderer>().color.r, upArrow.GetComponent<SpriteRenderer>().color.g, upArrow.GetComponent<SpriteRenderer>().color.b, 0f);
        #endregion
        #region "DOWN ARROW"
        //Instatiamos y configuramos ArribaAbajo DOWN
        if (downArrow != null)
        {
            Instantiator.getInstance().DestroyGameObject(downArrow, 0f);
        }
        downArrow = Instantiator.getInstance().InstantiateEmptyObject();
        downArrow.name = "DownArrow";
        downArrow.AddComponent<SpriteRenderer>();
        downArrow.GetComponent<SpriteRenderer>().sprite = UtilsCustom.getInstance().textArrow;
        downArrow.AddComponent<Rigidbody2D>();
        downArrow.GetComponent<Rigidbody2D>().isKinematic = true;
        downArrow.AddComponent<BoxCollider2D>();
        downArrow.transform.eulerAngles = new Vector3(0, 0, 180.0f);
        downArrow.transform.position = UtilsCustom.getInstance().ScreenPositionVP(VXPos + 0.05f, VYBottomPos + 0.1f, "fondo_level");
        downArrow.transform.localScale = new Vector3(0.4f, 0.4f, 0);
        downArrow.GetComponent<SpriteRenderer>().color = new Color(downArrow.GetComponent<SpriteRenderer>().color.r, downArrow.GetComponent<SpriteRenderer>().color.g, downArrow.GetComponent<SpriteRenderer>().color.b, 0f);
        #endregion
        LeanTween.alpha(upArrow, 1, 2.0f);
        LeanTween.alpha(downArrow, 1, 2.0f);      
    }
    /// <summary>
    /// Picks a random text into move and appends to jugadasDelTexto those of its questions this
    /// level allows: id 2 (boats) on level 1, ids 1 and 3 on other levels, and all ids on the bonus
    /// level. The list is not cleared here; ChangeExercise empties it before the next call.
    /// </summary>
    void LoadQuestions()
    {
        move = UnityEngine.Random.Range(0, actualJugadaRespuestas.Count);
        if (level == 1)
        {
            for (int i = 0; i < actualJugadaRespuestas[move].miListadoRespuestas.Count; i++)
            {
                if (actualJugadaRespuestas[move].miListadoRespuestas[i].id == 2)
                {
                    jugadasDelTexto.Add(actualJugadaRespuestas[move].miListadoRespuestas[i]);
                }
            }
        }
        else if (level != 1 && !level5Bonus)
        {
            for (int i = 0; i < actualJugadaRespuestas[move].miListadoRespuestas.Count; i++)
            {
                
                if (actualJugadaRespuestas[move].miListadoRespuestas[i].id == 1/*desconocida*/|| actualJugadaRespuestas[move].miListadoRespuestas[i].id == 3 /*Relacion*/)
                {
                    jugadasDelTexto.Add(actualJugadaRespuestas[move].miListadoRespuestas[i]);
                }
            }
        }
        else if (level5Bonus)
        {

            for (int i = 0; i < actualJugadaRespuestas[move].miListadoRespuestas.Count; i++)
            {
                    jugadasDelTexto.Add(actualJugadaRespuestas[move].miListadoRespuestas[i]);
            }             
        }
        // Recurses until a text yields at least one question for this level; texts without one
        // are dropped, so the recursion ends once a single text is left.
        if (jugadasDelTexto.Count == 0 && actualJugadaRespuestas.Count > 1)//Seguridad
        {
            actualJugadaRespuestas.RemoveAt(move);
            LoadQuestions();
        }
    }
    /// <summary>
    /// Asks a random remaining question of the current text or, when none remain, retires the text.
    /// For id 2 it hides the marker and spawns boats after 1 s. For other ids it shows the
    /// counters, lifts the text and enables the word colliders.
    /// </summary>
    void SetQuestion()
    {
        if (jugadasDelTexto.Count > 0)
        {
            randQ = UnityEngine.Random.Range(0, jugadasDelTexto.Count);
            //SI ES DE INFORMATIVO O RELACION leeremos todas las palabras
            //SI ES DESCONOCIDA solo habra que pulsar N palabras, y deberemos de marcar N cajas
            actualMoveIndex = jugadasDelTexto[randQ].id;

            if (level5Bonus)
            {
                //Lanzamos correuntina y reanudamos el tiempo
                StartCoroutine(ContinueTime(2.5f));
            }
            if (actualMoveIndex == 2)
            {
                if (geInstantiatedMarcador != null)
                {
                    // Viewport y 1.5 lies above the screen, which keeps the counters out of view
                    // during boat questions.
                    geInstantiatedMarcador.transform.position = UtilsCustom.getInstance().ScreenPositionVP(0.5f, 1.5f, "fondo_level");
                }
            }
            else
            {
                geInstantiatedMarcador.transform.position = UtilsCustom.getInstance().ScreenPositionVP(0.5f, 0.2f, "fondo_level");
            }
            List<string> formatedQuestion = new List<string>();
            formatedQuestion.Add(jugadasDelTexto[randQ].pregunta);
            menuGames.menuGamesPanelGame.SetTextQuestion(UtilsCustom.getInstance().TextColorAndPutInLine(LTController.getInstance().getText("lengua6c_question"), formatedQuestion, "#09FF00", "#FFFFFF", 0, -1, 70));

            if (actualMoveIndex == 2)
            {
                StartCoroutine(SetAnswer(1.0f));
                
            }
            else
            {
                #region "GESTIÓN DE INDICADORES Y BARCAZA"
                //Desavtivamos el water para poder pulsar los colliders de las palabras
                geWater.SetActive(false);
                //Movemos el texto a la zona de escritura (en la pantalla)
             
                    if (SystemConfig.getInstance().ShowAds())
                    {
                        // With ads, the text goes to the panel height returned by
                        // GetMaxHeightScreenPanelScore.
                        geInstantiatedText.transform.position = new Vector3(geInstantiatedText.transform.position.x, menuGames.menuGamesPanelGame.GetMaxHeightScreenPanelScore(), geInstantiatedText.transform.position.z);
                }
                else
                    {
                        geInstantiatedText.transform.position = new Vector3(geInstantiatedText.transform.position.x, UtilsCustom.getInstance().ScreenPositionVP(0.0f, 0.7f, "fondo_level").y, geInstantiatedText.transform.position.z);
                    }
                
                //Indicadores de acierto definidos globales
                indexRightAnswer = 0;               
                Aciertos.GetComponent<TextMesh>().text = indexRightAnswer.ToString();
                //Asignamos total.
                indexTotal = jugadasDelTexto[randQ].respuestas.Count;
                Total.GetComponent<TextMesh>().text = indexTotal.ToString();
                //Colocamos su etiqueta
                StartCoroutine(ResetPuntuaciones(0.3f, false));
                //Creamos sus palabras en el mundo
                WordColliders(true);
                #endregion
            }
        }
        //Hemos dado todas las preguntas y ahora se acabó el nivel 
        else
        {
            // actualMoveIndex still holds the id of the last question asked.
            if (actualMoveIndex == 2)
            {
                menuGames.menuGamesPanelGame.SetTextQuestion(string.Empty);
            }
            DestroyText();
        }
    }
    IEnumerator ContinueTime(float sec)
    {
        yield return new WaitForSeconds(sec);
        ContinueGameTime();
    }
    /// <summary>
    /// Disables the word colliders so fading words cannot be clicked during the 0.3 s before they
    /// are destroyed. It then drops the text from actualJugadaRespuestas and lays out a new one 0.5
    /// s later. Nothing happens when no text exists.
    /// </summary>
    void DestroyText()
    {
        if (geInstantiatedText != null)
        {
            foreach (Transform gw in geInstantiatedText.transform)
            {
                if (gw.name.StartsWith("Word") && gw.GetComponent<Collider2D>())
                {
                    //Desactivamos el collider de dichas palabras
                    gw.GetComponent<Collider2D>().enabled = false;
                }
            }
            Instantiator.getInstance().DestroyGameObject(geInstantiatedText, 0.3f);
            actualJugadaRespuestas.RemoveAt(move);
            StartCoroutine(SetText(0.5f));
        }
    }
    /// <summary>
    /// Brings the water back and, unless ads are shown, returns the text to viewport y 0.5. It
    /// spawns one boat per answer, storing the answer index and text in its
    /// AnswerControllerLengua6c, where CheckingBox later compares that index with
    /// indicerespuestacorrecta.
    /// </summary>
    IEnumerator SetAnswer(float sec)
    {
        yield return new WaitForSeconds(sec);
        geWater.SetActive(true);
        if (SystemConfig.getInstance().ShowAds())
        {
        } else
          geInstantiatedText.transform.position = new Vector3(geInstantiatedText.transform.position.x, UtilsCustom.getInstance().ScreenPositionVP(0.0f, 0.5f, "fondo_level").y, geInstantiatedText.transform.position.z);
        
        List<int> forbiddenNumbers = new List<int>();
        //Copianos para ir borrando - en vez de carcular siempre los usados
        boatMarkersCopy.AddRange(boatMarkers);
        int[] markerInt = new int[1];
        for (int i = 0; i < jugadasDelTexto[randQ].respuestas.Count; i++)
        {
            // forbiddenNumbers collects markers already used, so no two boats share a spawn point.
            markerInt = UtilsCustom.getInstance().GetUniqueRandomInt(1, 0, 3, forbiddenNumbers);
            geInstantiatedBoat = Instantiator.getInstance().InstantiateObjectAtPosition(geBoat, boatMarkersCopy[markerInt[0]].transform.position);
            geInstantiatedBoat.GetComponent<AnswerControllerLengua6c>().answerindex = i;
            geInstantiatedBoat.name = "Boat" + i;
            geInstantiatedBoat.GetComponent<AnswerControllerLengua6c>().answer = jugadasDelTexto[randQ].respuestas[i];
            forbiddenNumbers.Add(markerInt[0]);
            instantiatedAnswer.Add(geInstantiatedBoat);
        }
    }
    /// <summary>
    /// On a boat question, one right pick ends the question. On word and line questions, each pick
    /// is counted, and the question ends only once all answers are found: the text is rebuilt if
    /// other questions remain, otherwise ChangeExercise runs.
    /// </summary>
    public override void RightPosition(GameObject selectedAnswer = null)
    {
        Instantiator.getInstance().InstantiateObjectAtPosition(RightEffect, selectedAnswer.transform.position);
        AudioManager.PlayFX("Pirate");
        if (actualMoveIndex == 2)
        {
            base.RightPosition();
            //Corrutina para resetear la palabra
            NextExercise(true);
            DestroyBoats(selectedAnswer);
            ChangeExercise();
        }
        else
        {

            //Incremento visual 
            StartCoroutine(EfectoPuntuaciones(Instantiate(Total, Total.transform.position, Total.transform.rotation) as GameObject, 0.5f));
            // On word questions with id 1, the picked word gets a hat.
            if (actualMoveIndex == 1)
            {
                PutPirateHat(selectedAnswer);
            }

            // EfectoPuntuaciones increments indexRightAnswer before its first yield, and
            // StartCoroutine runs that part at once, so this comparison already sees the new
            // count. Example: with 3 answers, the third right pick makes it 3 and the question
            // ends.
            if (indexRightAnswer == jugadasDelTexto[randQ].respuestas.Count)
            {
                //Reseteo de marcador (por si lo estas viendo
                base.RightPosition();
                //Corrutina para resetear la palabra
                NextExercise(true);
                // Rebuilding through ResetText resets the colliders, colours and hats of this text
                // before the next question; its CreatingWords step calls ChangeExercise itself.
                if (jugadasDelTexto.Count > 1)
                {
                    StartCoroutine(ResetText(0.7f));
                }
                else
                {
                    ChangeExercise();
                }
            }
        }
    }
    /// <summary>
    /// Shows the first SpriteRenderer found under ge, placed on a randomly chosen side of the word
    /// at x ±width/2.5 and y 0.1, and tilted 17.5° or −22.5° to match.
    /// </summary>
    void PutPirateHat(GameObject ge)
    {
        GameObject pirateSprite = ge.GetComponentInChildren<SpriteRenderer>().gameObject;
        if (((int)UtilsCustom.getInstance().ChooseRandomlyBetweenTwoObjects(0, 1) != 1))
        {
            pirateSprite.transform.localPosition = new Vector3(-ge.GetComponent<Renderer>().bounds.size.x / 2.5f, 0.1f, 0);
            pirateSprite.transform.eulerAngles = new Vector3(0, 0, 17.5f);
        }
        else
        {
            pirateSprite.transform.localPosition = new Vector3(ge.GetComponent<Renderer>().bounds.size.x / 2.5f, 0.1f, 0);
            pirateSprite.transform.eulerAngles = new Vector3(0, 0, -22.5f);           
        }
        pirateSprite.GetComponent<SpriteRenderer>().enabled = true;
    }
    /// <summary>
    /// Flies a copy of Total to Aciertos while it turns half a circle and fades over Tiempo,
    /// updates both counters, then destroys the copy and pulses Aciertos. Total shows the answers
    /// still missing: with 3 answers, the first pick changes it from 3 to 2. Int32.Parse relies on
    /// Total holding the number set by SetQuestion.
    /// </summary>
    IEnumerator EfectoPuntuaciones(GameObject Objeto, float Tiempo)
    {
        indexRightAnswer = indexRightAnswer + 1;
        Aciertos.GetComponent<TextMesh>().text = indexRightAnswer.ToString();
        LeanTween.move(Objeto, Aciertos.transform.position, Tiempo);
        LeanTween.rotate(Objeto, new Vector3(0f, 0f, -180f), Tiempo);
        LeanTween.alpha(Objeto, 0f, Tiempo);
        Total.transform.localScale = new Vector3(0.0f, 0.0f, 0.0f);
        LeanTween.scale(Total, new Vector3(1f, 1f, 1f), Tiempo * 2);
        int NuevoValor = Int32.Parse(Total.GetComponent<TextMesh>().text) - 1;
        Total.GetComponent<TextMesh>().text = NuevoValor.ToString();
        yield return new WaitForSeconds(Tiempo);
        Destroy(Objeto);
        Instantiator.getInstance().InstantiateObjectAtPosition(RightEffect, Aciertos.transform.position);
        LeanTween.scale(Aciertos, new Vector3(1.5f, 1.5f, 1.5f), Tiempo / 2).setEase(LeanTweenType.easeOutQuad); ;
        LeanTween.scale(Aciertos, new Vector3(1f, 1f, 1f), Tiempo / 2).setDelay(Tiempo / 2);
    }
    /// <summary>
    /// Plays the fail feedback and takes a life outside the bonus level. Only boat questions end on
    /// a failure. Word and line questions stay open for another pick, and on the bonus level the
    /// clock resumes.
    /// </summary>
    public override void FailExercise(GameObject selectedAnswer)
    {
        AudioManager.PlayFX("Water");
        Instantiator.getInstance().InstantiateObjectAtPosition(FailEffect, selectedAnswer.transform.position);
        Vibrate();
        
        if (!level5Bonus)
        {
            GEInstantiateHeartController.GetComponent<HeartsController>().RemoveLive();
        }
        //Corrutina para resetear la palabra
        if (actualMoveIndex == 1)
        {
            // Marks the wrongly picked word in blue.
            selectedAnswer.GetComponent<TextMesh>().color = Color.blue; 
        }
        base.FailExercise(null);
        NextExercise(true);
        if (actualMoveIndex == 2)
        {
            DestroyBoats(selectedAnswer);
            ChangeExercise();
        }
        else if(level5Bonus)
        {
            ContinueGameTime();
        }
    }
    /// <summary>
    /// After the base handling, a timeout ends the current question just as finishing it would,
    /// except that NextExercise gets false, and then the clock resumes. Whether or not there was a
    /// timeout, the progress bar is then reset and game time paused.
    /// </summary>
    public override void NextExerciseBonus5Level(bool timeout, bool excersiceRight)
    {
        base.NextExerciseBonus5Level(timeout, excersiceRight);
        //Controlar el timeout en completar el ejercicio completo
        if (timeout)
        {
            NextExercise(false);
            Vibrate();
            
            if (actualMoveIndex == 2)
            {
                DestroyBoats();
                ChangeExercise();
            }
            else
            {
                StartCoroutine(ResetPuntuaciones(0.8f, true)); 
                if (jugadasDelTexto.Count > 1)
                {
                    StartCoroutine(ResetText(0.7f));
                }
                else
                {
                    ChangeExercise();
                }
            }
            ContinueGameTime();
        }
        GEInstantiateProgressBarTimerGame.GetComponent<ProgressBarTimerGameController>().ResetProgressTime();
        PauseGameTime(true);
    }
    /// <summary>
    /// Removes the finished question at randQ. If others remain, the next one is asked after 0.5 s;
    /// otherwise WaitForStartContinueExercise decides between ending the game and moving to the
    /// next text.
    /// </summary>
    void ChangeExercise()
    {
        jugadasDelTexto.RemoveAt(randQ);
        if (jugadasDelTexto.Count == 0)
        {
            StartCoroutine(WaitForStartContinueExercise());
        }
        else
        {
            StartCoroutine(WaitForSetQuestion(0.5f));
        }
    }
    IEnumerator WaitForSetQuestion(float sec)
    {
        yield return new WaitForSeconds(sec);
        SetQuestion();
    }
    #region "Inicialización y configuracion del Panel de preguntas"   
    public override void ExitGame()
	{
		Instantiator.getInstance().DestroyAllGameObjects();
        DestroyBoats(null);
        AudioManager.SetToggle("Ambiente", false);
        AudioManager.Destroy();
        KeyListener.DestroyKeyListener();
        base.ExitGame();
	}
    #endregion
    #region "GESTIÓN DE AUDIO"
    /// <summary>
    /// The effect names registered here are the keys PlayFX uses elsewhere ("Canyon", "Pirate",
    /// "Water"). The ambient loop is a toggle at volume 0.05 that ExitGame switches off.
    /// </summary>
    private void LoadSounds()
    {

        AudioManager = GameObject.Find("_AudioManager").GetComponent<AudioManager>();
        AudioManager.AddFX("Fail", failSound, 1);
        AudioManager.AddFX("Hit", hitSound, 1);
        AudioManager.AddFX("Canyon", canyonSound, 1);
        AudioManager.AddFX("Pirate", pirateSound, 1);
        AudioManager.AddFX("Water", waterSound, 1);

        AudioManager.AddToggle("Ambiente", ambienteSound, 0.05f);

        AudioManager.AddMusica(gameMusic);
        AudioManager.PlayMusica();

        AudioManager.SetToggle("Ambiente", true);
    }
    #endregion
    void InitInnerQuestions()
    {
        innerQuestions = new Dictionary<int, string>();
        innerQuestions.Add(0, "Pregunta interna de  ejemplo  Ingles5c");
    }
    /// <summary>
    /// With first set, instantiates the level and the bow and collects every object three levels
    /// below the bow as a cannon. Each call also creates the score marker off screen at viewport y
    /// 1.5, finds Aciertos and Total by name, spawns the progress bar and, outside the bonus level,
    /// spawns the hearts parented to this level.
    /// </summary>
    void SetLevel(bool first = false)
    {
        /******PROA*****/
        if (first)
        {
            GEInstantiatedLevel = Instantiator.getInstance().InstantiateObject(GELevel);
            GEInstantiatedProa = Instantiator.getInstance().InstantiateObjectAsChildrenAtPosition(GEproa, GEInstantiatedLevel, UtilsCustom.getInstance().ScreenPositionVP(0.5f, -0.1f, "fondo_level"));
            foreach (Transform child in GEInstantiatedProa.transform)
            {
                //Jugadas
                foreach (Transform water in child)
                {
                    //Aguas
                    foreach (Transform canyon in water)
                    {
                        //Jugadas
                        Canyons.Add(canyon.gameObject);
                    }
                }
            }
        }
        geInstantiatedMarcador = Instantiator.getInstance().InstantiateObjectAtPosition(geMarcador, UtilsCustom.getInstance().ScreenPositionVP(0.5f, 1.5f, "fondo_level"));
        Aciertos = GameObject.Find("Aciertos");
        Total = GameObject.Find("Total");
        /*******PROGRESSBAR*******/
        GEInstantiateProgressBarTimerGame = Instantiate(progressBarTimerGame) as GameObject;
        GEInstantiateProgressBarTimerGame.GetComponent<ProgressBarTimerGameController>().Level = this.gameObject;
        /*******HEARTS*******/
        if (!level5Bonus)
        {
            GEInstantiateHeartController = Instantiate(GEHeartController) as GameObject;
            GEInstantiateHeartController.transform.parent = this.gameObject.transform;
            GEInstantiateHeartController.GetComponent<HeartsController>().levelcontroller = this;
        }
    }
    /// <summary>
    /// After sec, springs both counters to zero when hide is set, or to full size otherwise.
    /// </summary>
    IEnumerator ResetPuntuaciones(float sec, bool hide = true) {
        yield return new WaitForSeconds(sec);
        //Reset tamaño holotipos
        if (hide)
        {
            LeanTween.scale(Aciertos, Vector3.zero, 0.3f).setEase(LeanTweenType.easeSpring);
            LeanTween.scale(Total, Vector3.zero, 0.3f).setEase(LeanTweenType.easeSpring);
        }
        else
        {
            LeanTween.scale(Aciertos, Vector3.one, 0.3f).setEase(LeanTweenType.easeSpring);
            LeanTween.scale(Total, Vector3.one, 0.3f).setEase(LeanTweenType.easeSpring);
        }
    }
    /// <summary>
    /// Turns off the collider of every word on ge's line, so a line can be chosen only once.
    /// </summary>
    void DesactivateLine(GameObject ge)
    {
        foreach (Transform word in geInstantiatedText.transform)
        {
            if (word.GetComponent<WordTypeLengua6c>().wordLine == ge.GetComponent<WordTypeLengua6c>().wordLine)
            {
                word.GetComponent<Collider2D>().enabled = false;
            }
        }
    }
    /// <summary>
    /// Animates every word of the line with a 0.05 s stagger, then reports a single right or fail
    /// result, using the last word of the line as the selected answer.
    /// </summary>
    void SetLine(int line, bool right)
    {
        float wait = 0f;
        GameObject lastWord = null;
        foreach (Transform word in geInstantiatedText.transform)
        {
            if (word.GetComponent<WordTypeLengua6c>().wordLine == line)
            {
                //Desactivar colliders de la línea y activación de efectos visuales de acierto/fallo
                StartCoroutine(ChangeWord(wait, word.gameObject, right));
                wait += 0.05f;
                lastWord = word.gameObject;
            }
        }
        if (right)
        {
            RightPosition(lastWord);
        }
        else
        {
            FailExercise(lastWord);
        }
    }
    /// <summary>
    /// After the delay, a wrong word gets the bad animation and turns blue; a right word gets
    /// Despertar and a hat.
    /// </summary>
    IEnumerator ChangeWord(float sec, GameObject word, bool right)
    {
        yield return new WaitForSeconds(sec);
        if (!right)
        {
            GetComponent<CheckWordsLengua6c>().BadAnimation(word);
            word.GetComponent<TextMesh>().color = Color.blue;
        }
        else
        {
            GetComponent<CheckWordsLengua6c>().Despertar(word);
            PutPirateHat(word);
        }
    }
    /// <summary>
    /// Fires from a random cannon: plays a sound, shows a flash at its first child, pops its scale,
    /// and sends a ball that reaches ge in 0.4 s and is destroyed after 0.5 s.
    /// </summary>
    void CanyonShoot(GameObject ge, bool check = false)
    {
        int canyon = UnityEngine.Random.Range(0, Canyons.Count);
        // A canyon that is still tweening skips the shot; with check set, the boat answer is then
        // checked at once.
        if (!LeanTween.isTweening(Canyons[canyon]))
        {
            AudioManager.PlayFX("Canyon");
            Vector3 scale = Canyons[canyon].transform.localScale;
            Instantiator.getInstance().InstantiateObjectAtPosition(FailEffect, Canyons[canyon].transform.GetChild(0).transform.position);
            LeanTween.scale(Canyons[canyon], Canyons[canyon].transform.localScale + new Vector3(0.3f, 0.3f, 0.5f), 0.2f).setEase(LeanTweenType.easeSpring);
            LeanTween.scale(Canyons[canyon], scale, 0.2f).setDelay(0.2f).setEase(LeanTweenType.easeSpring);
            GameObject ball = Instantiator.getInstance().InstantiateObjectAtPosition(GEBall, Canyons[canyon].transform.GetChild(0).transform.position);
            //CheckBox   
            if (check)
            {
                // CheckingBox runs when the ball arrives, so the boat answer is judged only after
                // the 0.4 s flight.
                LeanTween.move(ball, ge.transform.position, 0.4f).setOnComplete(CheckingBox).setOnCompleteParam(ge);
            }
            else
            {
                LeanTween.move(ball, ge.transform.position, 0.4f);
            }
            LeanTween.scale(ball, new Vector3(0.15f, 0.15f, 0.15f), 0.2f);
            Instantiator.getInstance().DestroyGameObject(ball, 0.5f);
        }
        else if (check)
        {
            CheckingBox(ge);
        }
    }
    /// <summary>
    /// Routes a press. Arrows start scrolling; otherwise the current question id chooses between a
    /// boat shot, a line check and a word check.
    /// </summary>
    void OnClickPressed(Vector3 t, GameObject ge)
    {
        if (!ge) { return; }
        if (!StringCompare.IsEqual(ge.name, "UpArrow") && !StringCompare.IsEqual(ge.name, "DownArrow"))
        {
            if (actualMoveIndex == 2)
            {
                foreach (GameObject falseBoat in instantiatedAnswer)
                {
                    // Every boat collider is turned off before the shot, so no second boat can be
                    // chosen while the ball is in flight.
                    falseBoat.GetComponentInChildren<Collider2D>().enabled = false;
                }
                CanyonShoot(ge, true);
            }
            else if (actualMoveIndex == 3)
            {
                //Desactivamos la línea de la palabra
                DesactivateLine(ge);
                CanyonShoot(ge);
                //Comprobación de línea
                if (ge.GetComponent<WordTypeLengua6c>().wordLine == Convert.ToInt32(jugadasDelTexto[randQ].respuestas[indexRightAnswer]))
                {
                    SetLine(ge.GetComponent<WordTypeLengua6c>().wordLine, true);
                }
                else
                {
                    SetLine(ge.GetComponent<WordTypeLengua6c>().wordLine, false);
                }
            }
            else
            {
                //Desactivamos el collider de la palabra pulsada
                ge.GetComponent<Collider2D>().enabled = false;
                //Lanzamos el disparo del cañonero
                if (GetComponent<CheckWordsLengua6c>().CheckingWords(ge, jugadasDelTexto[randQ]))
                {
                    CanyonShoot(ge);
                    RightPosition(ge);
                }
                else
                {
                    CanyonShoot(ge);
                    FailExercise(ge);
                }
            }
        }
        else
        {
            pressing = true;
            goPressed = ge;
        }
    }
    /// <summary>
    /// Any release ends scrolling, whatever object it reports.
    /// </summary>
    void OnClickReleased(Vector3 t, GameObject ge)
    {
        pressing = false;
        goPressed = null;
    }
    /// <summary>
    /// While an arrow is held, moves the text by textMoveVelocity per second: upward until its last
    /// word reaches the up arrow's viewport height, downward until its first word reaches the down
    /// arrow's.
    /// </summary>
    public override void Update()
    {
        base.Update();
        if (pressing)
        {
            if (StringCompare.IsEqual(goPressed.name, "UpArrow"))
            {
                //Cuando el mundo enseña el centro de la última palabra de ese texto, parar.
                if (Camera.main.WorldToViewportPoint(textLastChild.transform.position).y < Camera.main.WorldToViewportPoint(goPressed.transform.position).y)
                {
                    geInstantiatedText.transform.Translate(new Vector3(0, (textMoveVelocity * (1 * Time.deltaTime)), 0));
                }
            }
            else if (StringCompare.IsEqual(goPressed.name, "DownArrow"))
            {
                //Cuando el mundo enseña el centro de la última palabra de ese texto, parar.
                if (Camera.main.WorldToViewportPoint(geInstantiatedText.transform.GetChild(0).transform.position).y > Camera.main.WorldToViewportPoint(goPressed.transform.position).y)
                {
                    geInstantiatedText.transform.Translate(new Vector3(0, (textMoveVelocity * (-1 * Time.deltaTime)), 0));
                }
            }
        }
    }
    /// <summary>
    /// Receives its target as an object through LeanTween's onComplete parameter and ignores
    /// anything whose name does not start with "Boat".
    /// </summary>
    void CheckingBox(object go)
    {
        GameObject boat = (GameObject)go;
        if (boat.name.StartsWith("Boat"))
        {
            foreach (GameObject falseBoat in instantiatedAnswer)
            {
                falseBoat.GetComponentInChildren<Collider2D>().enabled = false;
            }
            if (boat.GetComponentInParent<AnswerControllerLengua6c>().answerindex == jugadasDelTexto[randQ].indicerespuestacorrecta)
            {
                RightPosition(boat);
            }
            else
            {
                FailExercise(boat);
            }
        }
    }
    /// <summary>
    /// Enables or disables the collider of every "Word" child of the current text.
    /// </summary>
    void WordColliders(bool add = true)
    {
        if (geInstantiatedText != null)
        {
            foreach (Transform gw in geInstantiatedText.transform)
            {
                if (gw.name.StartsWith("Word"))
                {
                    if (add)
                    {
                        gw.GetComponent<Collider2D>().enabled = true;
                    }
                    else
                    {
                        gw.GetComponent<Collider2D>().enabled = false;
                    }
                }
            }
        }
    }
    /// <summary>
    /// Shrinks the current words and destroys them after 0.4 s, then rebuilds the same text, with
    /// move unchanged, 0.5 s later.
    /// </summary>
    IEnumerator ResetText(float sec)
    {
        yield return new WaitForSeconds(sec);
        foreach (Transform child in geInstantiatedText.transform)
        {
            LeanTween.scale(child.gameObject, Vector3.zero, 0.3f).setEase(LeanTweenType.easeSpring);
            Instantiator.getInstance().DestroyGameObject(child.gameObject, 0.4f);
        }
        StartCoroutine(CreatingWords(0.5f));
    }
    IEnumerator CreatingWords(float sec)
    {
        yield return new WaitForSeconds(sec);
        // The rebuilt container replaces geInstantiatedText; ChangeExercise then drops the
        // finished question and asks the next.
        geInstantiatedText = SetText(actualJugadaRespuestas[move].id, actualJugadaRespuestas[move].texto, geWord, TextVXPos, TextConverVXPos, TextPoetryVXPos, TextVYPos, maxLines, lineLength, 0.5f, 0.1f, true, true);
        ChangeExercise();
        if (geInstantiatedText != null)
        {
            textLastChild = UtilsCustom.getInstance().LastChildInGameObject(geInstantiatedText);
        }
    }
    /// <summary>
    /// The selected boat shrinks and is destroyed after 0.5 s; the others shrink after 1 s and are
    /// destroyed at 1.5 s, so the chosen one vanishes first. −99 matches no answer index, so with
    /// no selection all boats take the delayed path.
    /// </summary>
    void DestroyBoats(GameObject selectedAnswer = null) {        
        int indexAnswer = -99;
        if (selectedAnswer != null)
        {
            indexAnswer = selectedAnswer.GetComponentInParent<AnswerControllerLengua6c>().answerindex;
        }
        foreach (GameObject falseBoat in instantiatedAnswer)
        {
            if (falseBoat.GetComponent<AnswerControllerLengua6c>().answerindex != indexAnswer)
            {
                LeanTween.scale(falseBoat, Vector3.zero, 0.5f).setDelay(1.0f);
                Instantiator.getInstance().DestroyGameObject(falseBoat, 1.5f);
            }
            else
            {
                LeanTween.scale(falseBoat, Vector3.zero, 0.5f);
                Instantiator.getInstance().DestroyGameObject(falseBoat, 0.5f);                
            }            
        }
        instantiatedAnswer.Clear();
    }
    /*
    ##############
    ##### CODIGO ADAPTADO
    ##############
    */
    void ConvertPlay()
    {
        // Text ids are numbered from 1 in load order.
        int i = 1;
        
        foreach (JugadaRespuestasGeneral jugada in actualJugadaRespuestasNew)
        {
            string sormulaemos = jugada.pregunta;
            List<object> miListadoRespuestas = jugada.respuestas;
            List<JugadaRespuestasLengua6c> miListado = new List<JugadaRespuestasLengua6c>();
            for (int j = 0; j < miListadoRespuestas.Count; j++)
            {
                    // Each answer entry is split on '&': part 0 becomes the question text and part
                    // 1 is split on '#' into its answers. Example: "Q&a#b#c" gives "Q" with
                    // answers a, b and c. An entry without '&' throws IndexOutOfRangeException at
                    // str[1].
                    string[] str = miListadoRespuestas[j].ToString().Split('&');
                    
                    // contadorrespuestacorrecta and indicerespuestacorrecta are read at the same
                    // index as the answer entry, so both lists must be at least as long as
                    // respuestas.
                    int contadorrespuestacorrecta = jugada.contadorrespuestacorrecta[j];
                    string[] pregunta = str[1].ToString().Split('#');
                    List<string> miListadoPregunta = new List<string>();
                    foreach (string preguntitas in pregunta)
                    {
                        miListadoPregunta.Add(preguntitas.ToString());
                    }
                    miListado.Add(new JugadaRespuestasLengua6c(contadorrespuestacorrecta, str[0], miListadoPregunta, jugada.indicerespuestacorrecta[j]));
            }
            // jugada.pregunta becomes the text that SetText lays out.
            JugadaTextoLengua6c jugadaInsertada = new JugadaTextoLengua6c(i, sormulaemos, miListado, false);
            actualJugadaRespuestas.Add(jugadaInsertada);
            i++;
        }
    }
    #endregion

}
