/*
 * Runs the pizza-fractions game, where each round from the level's set is a delivery round (tipo
 * below 3) or a manufacture round. In a delivery round the player drags a pizza from the table to
 * a delivery bot. In a manufacture round the pizzomatic is fed ingredients toward three goal
 * weights. Start sets up the UI, audio and world, and a coroutine then shows the first round.
 * Results from RightPosition, FailExercise, bot departures and timeouts lead to
 * WaitForStartContinueExercise. That coroutine either stops scheduling or, after two seconds,
 * drops the finished round and picks a random next one. The index move selects the current round
 * for the other methods.
 */
using System;
using UnityEngine;
using System.Xml.Serialization;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using Random=UnityEngine.Random;

public class LevelControllerMatematicas4b : LevelController {

    [Header ("PROGRESSBAR")]
    public GameObject progressBarTimerGame;
    private GameObject GEInstantiateProgressBarTimerGame;
    
	[Header ("AUDIOS")]
    public AudioManager AudioManager;
    public AudioClip hitSound, failSound, gameMusic, toogleMecanic, toogleElectricity, fxFius, fxBaking;

    [Header ("EFFECTS GAME")]
    public GameObject GEEffectRightAnswer;
	public GameObject GEEffectFailAnswer;
    [Header ("LIVES")]
    public GameObject GEHeartController;
    private GameObject GEInstantiateHeartController;

    [Header ("Others")]
    public bool blockButton;
    public GameObject GELevel;
    private GameObject GEInstantiateLevel;

    public Transform lvlSecondPositionMarker;

    public Transform[] deliveryBotStartPosition, deliveryBotEndPosition;

    /// <summary>
    /// pizzasInstantiated holds the pizzas shown this round, plus the finished pizza in manufacture
    /// rounds. deliveryBotsInstantiated holds the live bots, searched by moveID when a round fails.
    /// </summary>
    private List<GameObject> pizzasInstantiated, deliveryBotsInstantiated;

    TableControllerMatematicas4b tableController;
    /// <summary>
    /// The drop target under the dragged pizza, kept by PizzaOverMe. When it is null, a drop counts
    /// as a fall to the floor.
    /// </summary>
    GameObject pizzaOverMe;

    public bool isDraggingAPizza;

    public PizzomaticControllerMatematicas4b pizzomaticController;

    [Header ("GameObjects Templates")]
    public GameObject destroyIngredientFX;
    public GameObject pizzaTemplate, deliveryBotTemplate, cleanerBotTemplate;

    [Header ("Difficulty")]
    public float minSpeedIngredient = 1f;
    public float maxSpeedIngredient = 3f;
	public float actualSpeedIngredient;
    public float maxTimeToReturnRobot = 3f;
    public float minTimeToReturnRobot;
    /// <summary>
    /// Both the world slide time and the delay before a round spawns, so pizzas and bots appear
    /// once the slide ends.
    /// </summary>
    public float changeLevelTime = 3f;

    public List<JugadaRespuestasGeneral> actualJugadaRespuestas = new List<JugadaRespuestasGeneral>();

    /// <summary>
    /// Flips on every bot spawn, so bots alternate between the two start and end lanes.
    /// </summary>
    private bool firstDeliveryBot = true;

    private string questionTextDeliveryLevel = "Arrastra la pizza con las porciones que pide el robot repartidor.";
    private string questionTextManufactureLevel = "Añade las cantidades correctas al Pizz'o'mático para hacer una pizza.";

	public override void Start()
    {
        base.Start();

        // The timer stays paused until WaitForNextMovingTime resumes it when the first round is
        // shown.
        PauseGameTime (true);

        StartOrthographicCamera (3, true, Vector3.zero);

        if(level == 1) {
            actualJugadaRespuestas = JugadasLevelsGeneral.getInstance ().LevelMoves (new int[]{1}, loadCustomQuestion);
        }
        if(level == 2) {
            actualJugadaRespuestas = JugadasLevelsGeneral.getInstance ().LevelMoves (new int[]{2}, loadCustomQuestion);
        }
        if(level == 3) {
            actualJugadaRespuestas = JugadasLevelsGeneral.getInstance ().LevelMoves (new int[]{3}, loadCustomQuestion);
        }
        if(level == 4) {
            actualJugadaRespuestas = JugadasLevelsGeneral.getInstance ().LevelMoves (new int[]{4}, loadCustomQuestion);
        }
        if(level == 5) {
            // Level 5 draws from both set 2 and set 4, so delivery and manufacture rounds are
            // mixed.
            actualJugadaRespuestas = JugadasLevelsGeneral.getInstance ().LevelMoves (new int[]{2,4}, loadCustomQuestion);
        }

        questionTextDeliveryLevel = LTController.getInstance().getText("matematicas4b_question_type1");
        questionTextManufactureLevel = LTController.getInstance().getText("matematicas4b_question_type2");

		GEInstantiateLevel = Instantiator.getInstance().InstantiateObjectAtOrigin(GELevel);
        GEInstantiateProgressBarTimerGame = Instantiate(progressBarTimerGame) as GameObject;
        GEInstantiateProgressBarTimerGame.GetComponent<ProgressBarTimerGameController>().Level = gameObject;

        // Hearts exist only outside the bonus level, which is why FailExercise checks for them.
        if (!level5Bonus) {
            GEInstantiateHeartController = Instantiate(GEHeartController) as GameObject;
            GEInstantiateHeartController.transform.parent = gameObject.transform;
            GEInstantiateHeartController.GetComponent<HeartsController>().levelcontroller = this;
        }
        
        AudioManager = GameObject.Find("_AudioManager").GetComponent<AudioManager>();
        AudioManager.AddFX("Fail", failSound, 1f);
        AudioManager.AddFX("Hit", hitSound, 1f);
        AudioManager.AddFX("Fius", fxFius, 1f);
        AudioManager.AddFX("Baking", fxBaking, 1f);
        AudioManager.AddToggle("Electricity", toogleElectricity, 0.02f);
        AudioManager.AddToggle("Mecanic", toogleMecanic, 0.15f);
        AudioManager.AddMusica(gameMusic);
        AudioManager.PlayMusica();

        // Unity's integer Random.Range excludes the upper bound, so move falls within the list.
        move = Random.Range(0, actualJugadaRespuestas.Count);

        KeyListener.StartKeyListener ();

        // Snaps the world into place without a tween for the first round; later rounds use
        // MoveWorld.
        SetWorld();

        // Bot start points sit just past the right edge of the viewport (x 1.1), at 60% and 30% of
        // its height.
        deliveryBotStartPosition[0].position = UtilsCustom.getInstance().ScreenPositionVP(1.1f, 0.6f ,"fondo_level");

        deliveryBotStartPosition[1].position = UtilsCustom.getInstance().ScreenPositionVP(1.1f, 0.3f , "fondo_level");

        tableController = GEInstantiateLevel.GetComponentInChildren<TableControllerMatematicas4b>();
        pizzomaticController = GEInstantiateLevel.GetComponentInChildren<PizzomaticControllerMatematicas4b>();

        pizzasInstantiated = new List<GameObject>() ;
        deliveryBotsInstantiated = new List<GameObject>() ;

        // For example, min 1, max 3 and difficulty 0.5 give speed 2, which each ingredient reads
        // in its Start.
        actualSpeedIngredient = Mathf.Lerp (minSpeedIngredient, maxSpeedIngredient, getActualDifficulty());

        if(SystemConfig.getInstance().ShowAds()) {
            Camera.main.transform.localPosition = new Vector3( Camera.main.transform.localPosition.x, 20.65f ,  Camera.main.transform.localPosition.z);
        }

        StartCoroutine (WaitForStartSecuencialSpeak (0.5f));
    }

    private void OnEnable() {
         // Left clicks destroy ingredients. Unsubscribing in OnDisable keeps a disabled level from
         // still handling clicks.
         KeyListener.onLeftPressedWithGameObject += DestroyIngredient;
    }

    private void OnDisable() {
        KeyListener.onLeftPressedWithGameObject -= DestroyIngredient;
    }

    private void DestroyIngredient(Vector3 position, GameObject ingredient)
    {
        // Clicks are ignored in delivery rounds and on objects without an ingredient controller.
        if (!IsDeliveryLevel() && ingredient != null && ingredient.GetComponent<IngredientControllerMatematicas4b>() != null) {
            ingredient.GetComponent<IngredientControllerMatematicas4b>().DestroyIngredient();
        }
    }

	private IEnumerator WaitForStartSecuencialSpeak(float sec)
  {	
		yield return new WaitForSeconds (sec);
        // Shows the first round, then WaitForNextMovingTime with zero delay starts the game clock.
        SetAnswers(actualJugadaRespuestas[move]);
        SetQuestion(IsDeliveryLevel() ? questionTextDeliveryLevel : questionTextManufactureLevel);
        StartCoroutine (WaitForNextMovingTime( 0 ));
    }

    public override void Update()
    {
        // While waitToFinish is set, base Update does not run.
        if (!waitToFinish)
        {
            base.Update();
        }
    }

	private void SetQuestion (string pregunta)
	{		
	    menuGames.menuGamesPanelGame.SetTextQuestion(pregunta);
	}

  	private void SetAnswers (JugadaRespuestasGeneral ListRespuestasAux)
	{
        // Slides the world to the position for this round's type before the old pizzas are
        // cleared.
        MoveWorld();

        if(IsDeliveryLevel()) {
            foreach(GameObject pizza in pizzasInstantiated) {
                // Crashed pizzas are left for their cleaner bot, while the remaining pizzas from
                // the old round are destroyed.
                if(pizza && !pizza.GetComponent<PizzaControllerMatematicas4b>().ItCrashed()) Instantiator.getInstance().DestroyGameObject(pizza);
            }
            pizzasInstantiated.Clear();
        }
		List<Answer> answerList = new List<Answer> ();

		for(int i = 0 ; i < ListRespuestasAux.respuestas.Count ; i ++) {
			Answer respu = new Answer ();
			// The index i becomes the pizza's answerID, which PizzaMoved compares with the bot's
			// answerID.
			respu.setAnswer(string.Empty + ListRespuestasAux.respuestas [i].ToString() );
            respu.setAnswerIndex (i);
			answerList.Add (respu);
		}

        // Spawning waits changeLevelTime so that the new round appears after MoveWorld's slide.
        StartCoroutine (SpawnMove(changeLevelTime, answerList));

        blockButton = false;
	}

	private void NextMoving()
	{
        if(level5Bonus) {
            // In the bonus level each round resets its minimum time to 20 and restarts the
            // progress bar.
            SetMinTimeExcersice(20f);
            GEInstantiateProgressBarTimerGame.GetComponent<ProgressBarTimerGameController>().ResetProgressTime();
        }

        // The finished round is removed so it cannot repeat, and the next one is drawn from the
        // rest.
        actualJugadaRespuestas.RemoveAt(move);
        move = Random.Range(0, actualJugadaRespuestas.Count);

        SetAnswers(actualJugadaRespuestas[move]);
        SetQuestion(IsDeliveryLevel() ? questionTextDeliveryLevel : questionTextManufactureLevel);
	}

	public override void RightPosition(GameObject GEButton = null)
	{
        AudioManager.PlayFX("Hit");
        blockButton = true;

        Instantiate (GEEffectRightAnswer, GEButton.transform.position, Quaternion.identity);
        // Manufacture rounds add 20 points here, while delivery rounds add nothing extra.
        score += IsDeliveryLevel() ? 0 : 20;
        base.RightPosition (GEButton);
        PauseGameTime (true);
        NextExercise(true);

        StartCoroutine (WaitForStartContinueExercise(0f));
	}

	public override void FailExercise(GameObject GEButton)
	{
        Instantiate (GEEffectFailAnswer, GEButton.transform.position, Quaternion.identity);
        // No hearts controller exists in the bonus level, so nothing is removed there.
        if(GEInstantiateHeartController) GEInstantiateHeartController.GetComponent<HeartsController>().RemoveLive();

        AudioManager.PlayFX("Fail");

        base.FailExercise(GEButton);
        PauseGameTime (true);
        base.NextExercise(false);

        // Waits one second so the fail effects play before the next step.
        StartCoroutine (WaitForStartContinueExercise(1f));
    }

    public override void NextExerciseBonus5Level(bool timeout, bool excersiceRight)
	{
        base.NextExerciseBonus5Level(timeout, excersiceRight);
        // A timeout plays the fail feedback, stops the pizzomatic and sends off this round's bot.
        // The bot is matched by moveID against the current round id.
        if(timeout) {
            PauseGameTime (false);
            base.NextExercise(false);
            Vibrate();
            AudioManager.PlayFX("Fail");
            pizzomaticController.StopPizzomatic();
            foreach(GameObject bot in deliveryBotsInstantiated) {
                if(bot.GetComponent<DeliveryBotControllerMatematicas4b>().moveID.Equals(actualJugadaRespuestas[move].id)) {
                    // getSomePizza is set before WrongAnswerAnimation, as in CrashSequence.
                    bot.GetComponent<DeliveryBotControllerMatematicas4b>().getSomePizza = true;
                    bot.GetComponent<DeliveryBotControllerMatematicas4b>().WrongAnswerAnimation();
                    break;
                }
            }
            StartCoroutine(WaitForStartContinueExercise( 0f));
        }
        GEInstantiateProgressBarTimerGame.GetComponent<ProgressBarTimerGameController>().ResetProgressTime();
        PauseGameTime (false);
    }

    private IEnumerator WaitForStartContinueExercise(float sec)
    {
        yield return new WaitForSeconds(sec);

        // Outside the bonus level, once exerciseNow equals exercise, no next round is scheduled
        // and only startGame is set.
        if(!level5Bonus && exerciseNow == exercise) {
            startGame = true;
        }else {
            // Otherwise leftover delivery pizzas are cleared first, then the next round and the
            // clock resume together after 2 seconds.
            if(IsDeliveryLevel()) DestroyDeliveryMove();
            StartCoroutine (WaitForNextMoving(2));
            StartCoroutine (WaitForNextMovingTime(2));
        }
    }

    private IEnumerator WaitForNextMovingTime(float sec)
    {
        yield return new WaitForSeconds(sec);
        startGame = true;
        ContinueGameTime ();
    }

    private IEnumerator WaitForNextMoving(float sec)
    {
        yield return new WaitForSeconds(sec);
        NextMoving();
    }

    public override void ExitGame() {
        StopOrthographicCamera ();
        AudioManager.Destroy();
        Destroy(GEInstantiateProgressBarTimerGame);
        Destroy(GEInstantiateHeartController);
        Instantiator.getInstance().DestroyAllGameObjects();

        base.ExitGame ();
    }

    public override string getPlayDescription() {
        return actualJugadaRespuestas[move].ToString();
    }

    private void SetWorld () {
        // Delivery rounds use the origin and manufacture rounds use the marker, matching
        // MoveWorld.
        Vector3 finalPos = IsDeliveryLevel() ? Vector3.zero : lvlSecondPositionMarker.position;
        GEInstantiateLevel.transform.position = finalPos;
    }

    private void MoveWorld () {

        // The mechanic loop plays only during manufacture rounds.
        if(IsDeliveryLevel()) AudioManager.SetToggle("Mecanic", false);
        else AudioManager.SetToggle("Mecanic", true);

        Vector3 finalPos = IsDeliveryLevel() ? Vector3.zero : lvlSecondPositionMarker.position;
        LeanTweenController.getInstance().MoveObjects(GEInstantiateLevel, finalPos.x , finalPos.y , changeLevelTime);
    }

    /// <summary>
    /// Resolves a drop. With no target the pizza crashes and a cleaner bot is called. On the table
    /// it is put back. On a bot it wins only if both answerIDs match, for example pizza 2 on bot 2.
    /// </summary>
    public void PizzaMoved(GameObject pizza) {

        PizzaControllerMatematicas4b pizzaController = pizza.GetComponent<PizzaControllerMatematicas4b>();

        if(!pizzaOverMe) {
            pizza.GetComponent<Collider2D>().enabled = false;
            CallCleanerBot(pizza);
            CrashSequence(pizzaController);
            return;
        }

        if(pizzaOverMe.name.Contains("Table")) {
            tableController.RecoverPizza(pizza);
            return;
        }

        if(pizzaController.answerID.Equals(pizzaOverMe.GetComponent<DeliveryBotControllerMatematicas4b>().answerID)) WinSequence(pizza);
        else FailSequence(pizza);
    }

    public void PizzaOverMe(GameObject other, bool isOverMe) {
        // On enter, other becomes the target. On exit, the target clears only if other is the
        // current one. For example, entering the table while over bot A and then leaving A keeps
        // the table.
        pizzaOverMe = isOverMe ? other : pizzaOverMe != null && !pizzaOverMe.Equals(other) ? pizzaOverMe : null;
    }

    public void CrashSequence(PizzaControllerMatematicas4b pizzaController) {

        // The crashed pizza leaves the table, the others lose their colliders, and this round's
        // bot leaves unhappy. Then the clock pauses for 2.5 s.
        tableController.RemovePizza(pizzaController.gameObject);

        pizzaController.CrashWithTheFloor();
        DeactivePizzasCollider();
        foreach(GameObject bot in deliveryBotsInstantiated) {
            if(bot.GetComponent<DeliveryBotControllerMatematicas4b>().moveID.Equals(actualJugadaRespuestas[move].id)) {
                bot.GetComponent<DeliveryBotControllerMatematicas4b>().getSomePizza = true;
                bot.GetComponent<DeliveryBotControllerMatematicas4b>().WrongAnswerAnimation();
                break;
            }
        }

        PauseGameTime(true);
        StartCoroutine(WaitForStartContinueExercise(2.5f));

    }

    public void WinSequence(GameObject pizza) {
        if(IsDeliveryLevel()) {

            tableController.RemovePizza(pizza);
            pizzasInstantiated.Remove(pizza);
            // Parenting to the bot makes the pizza travel away with it after the 0.2 s move onto
            // pizzaPosition.
            pizza.transform.parent = pizzaOverMe.transform;
            LeanTweenController.getInstance().MoveObjects(pizza, pizzaOverMe.GetComponent<DeliveryBotControllerMatematicas4b>().pizzaPosition.position , 0.2f);
            pizzaOverMe.GetComponent<DeliveryBotControllerMatematicas4b>().RightAnswerAnimation();
            DeactivePizzasCollider();

            // The pizza is passed as the button so the effect appears where it was dropped.
            RightPosition(pizza);

        }else {
            pizzomaticController.StopPizzomatic();
            AudioManager.PlayFX("Fius");
            // A finished whole pizza, 1/1, appears on the table without drag or collider, so it
            // cannot be played.
            GameObject pizzaDone = Instantiator.getInstance().InstantiateObject(pizzaTemplate);
            pizzaDone.transform.position = GetPizzaSpawnPosition();
            pizzaDone.GetComponent<PizzaControllerMatematicas4b>().answerText = "1/1";
            pizzaDone.GetComponent<PizzaDragableMatematicas4b>().enabled = false;
            pizzaDone.GetComponent<Collider2D>().enabled = false;
            tableController.AddPizza(pizzaDone);
            pizzasInstantiated.Add(pizzaDone);

            RightPosition(pizzomaticController.gameObject);
        }
    }

    public void FailSequence(GameObject pizza) {
        if(IsDeliveryLevel()) {

            // The width is read before the collider is disabled, because a disabled collider
            // reports empty bounds.
            float width = pizza.gameObject.GetComponent<Collider2D>().bounds.size.x;
            pizza.GetComponent<Collider2D>().enabled = false;
            tableController.RemovePizza(pizza);

            pizzaOverMe.GetComponent<DeliveryBotControllerMatematicas4b>().WrongAnswerAnimation();
            pizza.GetComponent<PizzaControllerMatematicas4b>().CrashPizzaAnimation();

            bool pizzaEsquerra = false;
            // The threshold is table x plus half the table width plus half the pizza width. For
            // example, with table x 0, width 4 and pizza width 1 the threshold is 2.5. A pizza at
            // x 2 is pushed right and cleaned after 1 s, while one at x 3 shrinks and is cleaned
            // at once.
            if(pizza.transform.position.x < tableController.gameObject.GetComponent<BoxCollider2D>().bounds.size.x*0.5f + tableController.gameObject.transform.position.x + width*0.5f ) {
                pizzaEsquerra = true;
                LeanTween.moveX(pizza, pizza.transform.position.x + 1f, 1f).setEase(LeanTweenType.easeInBack);
            }

            if(pizzaEsquerra) {
                StartCoroutine(WaitForCleanPizza(pizza, 1f));
            }else {
                LeanTween.scale(pizza , pizza.transform.localScale*0.6f , 0.5f);
				CallCleanerBot(pizza);
            }

            DeactivePizzasCollider();
            FailExercise(pizza);
        }else {
            // In manufacture rounds the object passed in carries a hole controller, and its type
            // picks how the pizzomatic breaks.
            pizzomaticController.BreakPizzomatic(pizza.GetComponent<HoleControllerMatematicas4b>().type);
            FailExercise(pizzomaticController.gameObject);
        }
    }

    private IEnumerator WaitForCleanPizza(GameObject gepizza, float delay)
    {
        yield return new WaitForSeconds(delay);

        CallCleanerBot(gepizza);
    }

    private void DeactivePizzasCollider() {
        foreach(GameObject pizza in pizzasInstantiated) {
            // Only pizzas still on the table are disabled, so pizzas on bots or the floor are
            // untouched.
            if(tableController.HasPizza(pizza))  pizza.GetComponent<Collider2D>().enabled = false;
        }
    }

	public void CallCleanerBot(GameObject pizza, bool addLife = false) {
        // The cleaner is a child of the level, so it moves with the world.
        GameObject bot = Instantiator.getInstance().InstantiateObjectAsChildren(cleanerBotTemplate, GEInstantiateLevel);
        bot.GetComponent<CleanerBotControllerMatematicas4b>().pizzaToClean = pizza;
    }

    private IEnumerator SpawnMove (float sec, List<Answer> answerList) {
        yield return new WaitForSeconds (sec);

        if(IsDeliveryLevel()) SpawnDeliveryMove(answerList);
        else SpawnManufactureMove(answerList);
    }

    private void SpawnDeliveryMove(List<Answer> answerList) {
        DestroyDeliveryMove();

        foreach(Answer answer in answerList) {
            SpawnPizza(answer);
        }

        SpawnDeliveryBot();
    }

    private void DestroyDeliveryMove() {
        pizzaOverMe = null;
        // Pizzas still on the table slide to the spawn point over 1 s and are destroyed after 1 s.
        // The others are left as they are.
        Vector3 newPizzaPos = GetPizzaSpawnPosition();

        foreach(GameObject pizza in pizzasInstantiated) {
            if(tableController.RemovePizza(pizza)) {
                LeanTweenController.getInstance().MoveObjects(pizza, newPizzaPos.x, newPizzaPos.y, 1f).setEase(LeanTweenType.easeInBack);
                Instantiator.getInstance().DestroyGameObject(pizza, 1f);
            }
        }
    }

    private void SpawnManufactureMove(List<Answer> answerList) {
        // For example, "1,5_2_0,5" becomes "1.5_2_0.5". It is split on underscores and parsed
        // invariantly to 1.5, 2 and 0.5. At least three parts are needed.
        string[] pregunta = actualJugadaRespuestas[move].pregunta.Replace(',','.').Split(new char[]{'_'});
        float[] goalValues = new float[3];

        for(int i = 0 ; i < 3 ; i++)
        {
            goalValues[i] = float.Parse(pregunta[i],CultureInfo.InvariantCulture);
        }

        pizzomaticController.SetGoalValues(goalValues);

        List<float> respuestesWheatCorrectes = new List<float>();
        List<float> respuestesMeatCorrectes = new List<float>();
        List<float> respuestesVegetablesCorrectes = new List<float>();

        for(int i = 0 ; i < actualJugadaRespuestas[move].respuestas.Count ; i++) {

            // Values 1, 2 and 3 sort the answers into wheat, meat and vegetables, and other values
            // are skipped.
            switch(actualJugadaRespuestas[move].contadorrespuestacorrecta[i]) {

                case 1:
                    respuestesWheatCorrectes.Add(float.Parse(actualJugadaRespuestas[move].respuestas[i].ToString()));
                break;
                case 2:
                    respuestesMeatCorrectes.Add(float.Parse(actualJugadaRespuestas[move].respuestas[i].ToString()));
                break;
                case 3:
                    respuestesVegetablesCorrectes.Add(float.Parse(actualJugadaRespuestas[move].respuestas[i].ToString()));
                break;
            }
        }

        pizzomaticController.StartPizzomatic();
    }

    private void SpawnPizza(Answer answer) {
        GameObject pizza = Instantiator.getInstance().InstantiateObjectAsChildrenAtPosition(pizzaTemplate, GEInstantiateLevel, GetPizzaSpawnPosition());
        pizza.GetComponent<PizzaControllerMatematicas4b>().answerID = answer.getAnswerIndex();
        pizza.GetComponent<PizzaControllerMatematicas4b>().answerText = answer.getAnswer();
        // Adding index + 2 draws later answers above earlier ones, and above the base order.
        pizza.GetComponent<Reubicador>().SortingOrder = pizza.GetComponent<Reubicador>().SortingOrder + answer.getAnswerIndex() + 2;
        tableController.AddPizza(pizza);
        pizzasInstantiated.Add(pizza);
    }

    public void DestroyPizza(GameObject pizzaToDestroy) {
        pizzasInstantiated.Remove(pizzaToDestroy);
        tableController.RemovePizza(pizzaToDestroy);
        Instantiator.getInstance().DestroyGameObject(pizzaToDestroy);
    }

    private void SpawnDeliveryBot() {
        GameObject bot = Instantiator.getInstance().InstantiateObjectAsChildrenAtPosition(deliveryBotTemplate, GEInstantiateLevel, new Vector3(2f,15f));
        DeliveryBotControllerMatematicas4b botController = bot.GetComponent<DeliveryBotControllerMatematicas4b>();

        // The first bot uses lane 0, the next lane 1, and so on alternately.
        botController.startPosition = firstDeliveryBot ? deliveryBotStartPosition[0] : deliveryBotStartPosition[1];
        botController.endPosition = firstDeliveryBot ? deliveryBotEndPosition[0] : deliveryBotEndPosition[1];
        // The first entry of indicerespuestacorrecta is the correct answer index that the pizzas'
        // answerIDs are matched against.
        botController.answerID = actualJugadaRespuestas[move].indicerespuestacorrecta[0];
        botController.moveID = actualJugadaRespuestas[move].id;
        botController.questionText = actualJugadaRespuestas[move].pregunta;

        firstDeliveryBot = !firstDeliveryBot;

        deliveryBotsInstantiated.Add(bot);
    }

    public void DestroyDeliveryBot(GameObject botToDestroy, bool tookPizza) {

        AudioManager.SetToggle("Electricity", false);
        // A bot leaving without a pizza ends the round unanswered, so the game pauses, records the
        // time and continues after 1 s.
        if(!tookPizza) {
            PauseGameTime (true);
            timeOffSetExercise = Time.time;
            StartCoroutine(WaitForStartContinueExercise(1f));
        }
        deliveryBotsInstantiated.Remove(botToDestroy);
        Instantiator.getInstance().DestroyGameObject(botToDestroy);
    }

    public bool IsDeliveryLevel() {
        // Depends on move, so it reflects the round currently selected.
        return actualJugadaRespuestas[move].tipo < 3;
    }

    private Vector3 GetPizzaSpawnPosition() {
        Vector3 pizzaSpawnPosition = GameObject.Find("PizzaSpawnPosition").transform.position;
        // The z value is zeroed so spawned pizzas stay on the 2D plane whatever the marker's
        // depth.
        pizzaSpawnPosition.z = 0;
        return pizzaSpawnPosition;
    }
}
