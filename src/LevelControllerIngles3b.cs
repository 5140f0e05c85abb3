/*
 * Runs a memory card game: the player turns face-down cards to find all cards of one group, in
 * pairs or, when groupBy3Cards is set, in triples, while a calendar of post-its marks the groups.
 * Start loads three answer pools and sets up the timer, lives, audio and camera.
 * StartAnswersRandom then builds the groups, DrawItemsCards deals them in random order onto a
 * grid, and DrawItemsCalendar places the post-its. Each tap goes through OnClickButton and, one
 * second later, WaitForCheckExersice, which tracks the group being matched and ends in
 * RightExercise or FailExercise. Matched cards are locked and moved to a pile by CollectCards, and
 * canTouch blocks taps while a check or flip is running.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

public class LevelControllerIngles3b : LevelController
{
	#region Variables definition
	/// <summary>
	/// Answer pools for the three card kinds (TypeCard 0, 1 and 2). Entries taken from pools 1 and
	/// 3 are removed, so they do not repeat on later boards; pool 2 is read by position and is not
	/// consumed.
	/// </summary>
	private List<JugadaRespuestasGeneral> myListAnwersType1 = new List<JugadaRespuestasGeneral>();
	private List<JugadaRespuestasGeneral> myListAnwersType2 = new List<JugadaRespuestasGeneral>();
	private List<JugadaRespuestasGeneral> myListAnwersType3 = new List<JugadaRespuestasGeneral>();
	/// <summary>
	/// One entry per group, holding its calendar cell (ColumnCalendar, IndexDataRow) and, once the
	/// calendar is drawn, its post-it object.
	/// </summary>
	private List<GroupCardsIngles3b> myListGroupCards = new List<GroupCardsIngles3b>();
	/// <summary>
	/// Cards still waiting to be dealt. DrawItemsCards takes a random entry and removes it for each
	/// grid slot it fills.
	/// </summary>
	private List<CardsIngles3b> myListCards = new List<CardsIngles3b>();
	/// <summary>
	/// Cards already turned for the group being matched. They are released (canFlip true) on a
	/// mismatch or a bonus card, and locked on a match.
	/// </summary>
	private List<GameObject> myListGECardsSelect = new List<GameObject>();

	[Header("PROGRESSBAR")]
	public GameObject progressBarTimerGame;
	private GameObject geInstantiateProgressBarTimerGame;

	[Header("LIVES")]
	public GameObject GEHeartController;
	private GameObject GEInstantiateHeartController;

	[Header("AUDIO")]
	public AudioManager AudioManager;
	public AudioClip hitSound;
	public AudioClip failSound;
	public AudioClip gameMusic;

	[Header("EFFECTS GAME")]
	public GameObject GEEffectRightAnswer;
	public GameObject GEEffectFailAnswer;

	[Header("CARD")]
	public GameObject geCard;
	/// <summary>
	/// Z offset from the camera to the background. It is used as the depth in every viewport and
	/// screen conversion, so computed points lie on the background plane.
	/// </summary>
	private float distance;
	private Vector2 distancelevel;
	private Vector2 distancebox;
	private Vector2 realleveldistance;
	/// <summary>
	/// Card objects on the current board. DrawItemsCards replaces this list, so cards that stay on
	/// the pile are no longer in it.
	/// </summary>
	private List<GameObject> myListGECards;
	public int totalCardsRows = 4;
	public int totalCardsColumns = 4;


	[Header("CALENDAR")]
	public GameObject geCalendar;
	public GameObject gePostIt;
	public bool groupBy3Cards;
	/// <summary>
	/// Group id of the card turned first in the current attempt; -1 means no attempt is open.
	/// </summary>
	private int groupActualSelected = -1;
	/// <summary>
	/// How many cards of groupActualSelected are turned; -1 when no attempt is open.
	/// </summary>
	private int countCardsSelected = -1;
	public bool canTouch;
	/// <summary>
	/// The calendar grid is 7 columns by 8 rows. Groups whose cell falls outside it get no post-it.
	/// </summary>
	private int totalColumnsCalendar = 7;
	private int totalCalendarRows = 8;
	/// <summary>
	/// Grows by 2 for each collected card and is never reset, so every card gets its own stacking
	/// index on the pile.
	/// </summary>
	private int indexCollectCard = 0;
	Vector3 positionCollectCards;
	/// <summary>
	/// Index into myListAnwersType2 for the group being built. Once it passes the end of that pool,
	/// the remaining groups are filled with blank bonus cards.
	/// </summary>
	private int positionDay = 0;
	private AudiosInglesResourcesController englishController;

	[Header("SPRITES")]
	public Sprite[] myListSpritesCards;

	public GameObject geTimeTextCalendar;

	[Serializable]
	public class CardsItem
	{
		public Sprite sprtBack;
		public Sprite sprtFront;
	}

	GameObject geBackGroundMenuPause;

	private GameObject geInstantiateCalendar;

	private int nRights = 0;
	private bool changeTable;

	/// <summary>
	/// Indexed by TypeCard (0 to 3), so it needs at least four entries.
	/// </summary>
	public List<CardsItem> myCardsItem;
	#endregion

	#region General
	public override void Start()
	{
		// The reduced time is also copied into timeExercise.
		timeGame = timeGame - getActualDifficulty();
		timeExercise = timeGame;

		base.Start();

		myListAnwersType1 = JugadasLevelsGeneral.getInstance().LevelMoves(new int[] { 1 }, loadCustomQuestion);
		myListAnwersType2 = JugadasLevelsGeneral.getInstance().LevelMoves(new int[] { 2 }, loadCustomQuestion);
		myListAnwersType3 = JugadasLevelsGeneral.getInstance().LevelMoves(new int[] { 3 }, loadCustomQuestion);

		GameObject background = GameObject.Find("fondo_level");

		// With a camera that looks along z, the z difference is the depth needed later to map
		// viewport points onto the background.
		distance = (background.transform.position - Camera.main.transform.position).z;


		this.StartOrthographicCamera(GameObject.Find("GEBackGround"));

		menuGames.menuGamesPanelGame.HidePanelQuestion(true, true);



		if (!level5Bonus)
		{
			//GE Instantiate progressBarTimerGame
			geInstantiateProgressBarTimerGame = Instantiator.getInstance().InstantiateObject(progressBarTimerGame);
			geInstantiateProgressBarTimerGame.GetComponent<ProgressBarTimerGameController>().Level = this.gameObject;


			//GE Instantiate HeartController
			GEInstantiateHeartController = Instantiate(GEHeartController) as GameObject;
			GEInstantiateHeartController.transform.parent = this.gameObject.transform;
			GEInstantiateHeartController.GetComponent<HeartsController>().levelcontroller = this;
			GEInstantiateHeartController.GetComponent<HeartsController>().SetUnbreakableHearts();
		}

		geBackGroundMenuPause = GameObject.Find("GEBackgroundMenuPause");

		if (geBackGroundMenuPause != null)
		{
			geBackGroundMenuPause.SetActive(false);
		}


		// Pile position for collected cards, near the top right of the view.
		positionCollectCards =
			Camera.main.ViewportToWorldPoint(new Vector3(0.8f, 0.9f, distance));

		AudioManager = GameObject.Find("_AudioManager").GetComponent<AudioManager>();
		AudioManager.AddFX("Fail", failSound, 1);
		AudioManager.AddFX("Hit", hitSound, 1);
		AudioManager.AddMusica(gameMusic);
		AudioManager.PlayMusica();

		KeyListener.StartKeyListener();
		englishController = Camera.main.gameObject.GetComponent<AudiosInglesResourcesController>();


		// Builds the groups and draws both the cards and the calendar. It must run before the flip
		// loop below, which walks myListGECards.
		StartAnswersRandom();

		// With ads shown, the camera is lifted, and from level 3 on it also gets a smaller
		// orthographic size.
		if (level == 1 || level == 2)
		{
			if (SystemConfig.getInstance().ShowAds())
			{
				Camera.main.transform.localPosition = new Vector3(Camera.main.transform.localPosition.x, (21.12f), Camera.main.transform.localPosition.z);
			}
		}
		else
		{
			if (SystemConfig.getInstance().ShowAds())
			{
				Camera.main.transform.localPosition = new Vector3(Camera.main.transform.localPosition.x, (21.1f), Camera.main.transform.localPosition.z);
				Camera.main.orthographicSize = (3.4f);
			}
		}

		// Levels 1 and 3 first show every card face up for 2.5 s with the clock paused. Other
		// levels start after 0.5 s with cards face down.
		if (level == 1 || level == 3)
		{
			this.PauseGameTime(false);
			foreach (GameObject itemCard in myListGECards)
			{
				itemCard.GetComponent<AnswerControllerIngles3b>().StartFlip();

			}
			StartCoroutine(WaitForPrepareGame(2.5f));
		}
		else
		{
			StartCoroutine(WaitForStartGame(0.5f));
		}
	}
	/// <summary>
	/// Ends the preview: it turns all cards back, allows taps and resumes the clock, then starts
	/// the game one second later.
	/// </summary>
	IEnumerator WaitForPrepareGame(float sec)
	{
		yield return new WaitForSeconds(sec);
		foreach (GameObject itemCard in myListGECards)
		{
			itemCard.GetComponent<AnswerControllerIngles3b>().BackFlip();
		}
		canTouch = true;
		this.ContinueGameTime();
		StartCoroutine(this.WaitForStartGame(1f));
	}

	/// <summary>
	/// Levels 1 and 3 already enabled touch in WaitForPrepareGame; here only level 2 and levels 4
	/// and above get it.
	/// </summary>
	IEnumerator WaitForStartGame(float sec)
	{
		yield return new WaitForSeconds(sec);
		startGame = true;
		if (level == 2 || level >= 4)
		{
			canTouch = true;
		}
	}

	/// <summary>
	/// Builds one group per pair or triple of grid slots and fills myListCards with their cards,
	/// then draws the board and the calendar. With a 4x4 grid there are 16/2 = 8 groups, or 16/3 =
	/// 5 groups (integer division) for triples.
	/// </summary>
	private void StartAnswersRandom()
	{
		int totalRandom = totalCardsRows * totalCardsColumns / 2;
		if (groupBy3Cards)
		{
			totalRandom = totalCardsRows * totalCardsColumns / 3;
		}

		int GrpCard = 0;

		myListGroupCards.Clear();
		positionDay = 0;
		for (int i = 0; i < totalRandom; i++)
		{
			GroupCardsIngles3b myGroupCard = new GroupCardsIngles3b();
			myGroupCard.GroupCard = GrpCard;
			myGroupCard.MyGroupCards = new List<CardsIngles3b>();

			CardsIngles3b answer = new CardsIngles3b();


			// A real group needs an unused entry of pool 2. If pool 2 is shorter than the group
			// count, the extra groups become blank bonus cards.
			if (positionDay <= (myListAnwersType2.Count - 1))
			{
				// The pool 1 card is the only one added to MyGroupCards, and its text is shown on
				// the group's post-it.
				int index = UnityEngine.Random.Range(0, myListAnwersType1.Count);
				answer.IndexCard = myListAnwersType1[index].id;
				answer.QuestionCard = myListAnwersType1[index].pregunta;
				answer.AnswerCard = myListAnwersType1[index].pregunta.ToString();

				answer.AudioIndexCard = myListAnwersType1[index].preguntaaudio;
				answer.GroupCard = GrpCard;
				answer.TypeCard = 0;
				myListCards.Add(answer);
				myListAnwersType1.RemoveAt(index);
				myGroupCard.MyGroupCards.Add(answer);

				answer = new CardsIngles3b();
				answer.IndexCard = myListAnwersType2[positionDay].id;
				answer.QuestionCard = myListAnwersType2[positionDay].pregunta;
				answer.AnswerCard = myListAnwersType2[positionDay].pregunta.ToString();
				answer.AudioIndexCard = myListAnwersType2[positionDay].preguntaaudio;
				answer.GroupCard = GrpCard;
				answer.TypeCard = 1;
				// Maps the pool 2 id to a calendar column from 0 to 6. Two id ranges give the same
				// seven columns; any other id goes to column 0.
				switch (myListAnwersType2[positionDay].id)
				{
					case 18:
						myGroupCard.ColumnCalendar = 0;
						break;

					case 19:
						myGroupCard.ColumnCalendar = 1;
						break;

					case 20:
						myGroupCard.ColumnCalendar = 2;
						break;

					case 21:
						myGroupCard.ColumnCalendar = 3;
						break;

					case 22:
						myGroupCard.ColumnCalendar = 4;
						break;

					case 23:
						myGroupCard.ColumnCalendar = 5;
						break;

					case 24:
						myGroupCard.ColumnCalendar = 6;
						break;

					case 12110:
						myGroupCard.ColumnCalendar = 0;
						break;

					case 12111:
						myGroupCard.ColumnCalendar = 1;
						break;

					case 12112:
						myGroupCard.ColumnCalendar = 2;
						break;

					case 12113:
						myGroupCard.ColumnCalendar = 3;
						break;

					case 12114:
						myGroupCard.ColumnCalendar = 4;
						break;

					case 12115:
						myGroupCard.ColumnCalendar = 5;
						break;

					case 12116:
						myGroupCard.ColumnCalendar = 6;
						break;

					default:
						myGroupCard.ColumnCalendar = 0;
						break;
				}
				// The pool 2 card joins the deal but not MyGroupCards.
				myListCards.Add(answer);

				if (groupBy3Cards)
				{
					answer = new CardsIngles3b();
					int indexMyListAnwersType3 = UnityEngine.Random.Range(0, myListAnwersType3.Count);
					answer.IndexCard = myListAnwersType3[indexMyListAnwersType3].id;
					answer.QuestionCard = myListAnwersType3[indexMyListAnwersType3].pregunta;
					// The third card shows the first answer of the pool 3 entry. The entry's id
					// becomes the group's row key, and its question becomes the time label drawn
					// beside that row.
					answer.AnswerCard = myListAnwersType3[indexMyListAnwersType3].respuestas[0].ToString();
					answer.AudioIndexCard = myListAnwersType3[indexMyListAnwersType3].respuestasaudios[0];
					answer.GroupCard = GrpCard;
					answer.TypeCard = 2;
					myListCards.Add(answer);
					myGroupCard.IndexDataRow = myListAnwersType3[indexMyListAnwersType3].id;
					myGroupCard.TextTime = myListAnwersType3[indexMyListAnwersType3].pregunta;
					myListAnwersType3.RemoveAt(indexMyListAnwersType3);
				}
				else
				{
					// For pairs, the row is random from 0 to 6, because the int Range excludes 7.
					myGroupCard.IndexDataRow = UnityEngine.Random.Range(0, 7);
				}
			}
			else
			{
				// Filler card (TypeCard 3) belongs to no group. Tapping it triggers
				// UpAllCardsBonus instead of matching.
				answer.IndexCard = -1;
				answer.QuestionCard = string.Empty;
				answer.AnswerCard = string.Empty;
				answer.GroupCard = -1;
				answer.TypeCard = 3;
				answer.AudioIndexCard = -1;
				myListCards.Add(answer);
				myGroupCard.MyGroupCards.Add(answer);

				answer = new CardsIngles3b();
				answer.IndexCard = -1;
				answer.QuestionCard = string.Empty;
				answer.AnswerCard = string.Empty;
				answer.GroupCard = -1;
				answer.TypeCard = 3;
				answer.AudioIndexCard = -1;
				// Column -1 never matches a calendar column, so filler groups get no post-it.
				myGroupCard.ColumnCalendar = -1;
				myListCards.Add(answer);

				if (groupBy3Cards)
				{
					answer = new CardsIngles3b();
					answer.IndexCard = -1;
					answer.QuestionCard = string.Empty;
					answer.AnswerCard = string.Empty;
					answer.TypeCard = 3;
					answer.GroupCard = -1;
					answer.AudioIndexCard = -1;
					myGroupCard.ColumnCalendar = -1;
					myListCards.Add(answer);
					myGroupCard.IndexDataRow = -1;
				}
			}


			myListGroupCards.Add(myGroupCard);
			positionDay++;
			GrpCard++;
		}

		// Sorts groups by row key. For triples, the ids of pool 3 are then replaced by ranks
		// 0..n-1; for example, keys 40, 12 and 33 end up as rows 2, 0 and 1.
		myListGroupCards = myListGroupCards.OrderBy(x => x.IndexDataRow).ToList();

		if (groupBy3Cards)
		{
			for (int i = 0; i < myListGroupCards.Count; i++)
			{
				myListGroupCards[i].IndexDataRow = i;
			}
		}

		DrawItemsCards();
		DrawItemsCalendar();
	}

	/// <summary>
	/// Deals myListCards onto a totalCardsRows by totalCardsColumns grid in random order, under a
	/// new "GroupCards" parent.
	/// </summary>
	private void DrawItemsCards()
	{
		// Cards of the previous board that were not collected go with it; collected cards stay on
		// the pile.
		if (myListGECards != null)
		{
			foreach (GameObject oldCard in myListGECards)
			{
				// A card that is face up and locked has been collected and stays on the pile;
				// every other card of the old board is destroyed.
				if (oldCard.GetComponent<AnswerControllerIngles3b>().canFlip || !oldCard.GetComponent<AnswerControllerIngles3b>().upCard)
				{
					Destroy(oldCard);
				}
			}
		}

		myListGECards = new List<GameObject>();

		GameObject groupItemCard = new GameObject();
		groupItemCard.name = "GroupCards";
		groupItemCard.transform.parent = this.gameObject.transform;
		groupItemCard.transform.position = Vector3.zero;

		Vector3 myPos = Vector3.zero;
		// Sets distancebox, the horizontal step between card columns.
		this.wordpositionCards(totalCardsColumns);

		GameObject ge = null;
		// The card prefab's "GeBack" child provides the row height. Without it, no cards are
		// dealt.
		if (geCard.transform.childCount > 0)
			foreach (Transform child in geCard.transform)
				if (child.gameObject.name.Equals("GeBack"))
					ge = child.gameObject;

		if (ge != null)
		{
			for (int j = 0; j < totalCardsRows; j++)
			{
				myPos.y = j * ge.GetComponent<Renderer>().bounds.size.y;
				for (int i = 0; i < totalCardsColumns; i++)
				{
					// Three-card groups may not fill the board (5 groups make 15 cards for 4x4);
					// the slots left over stay empty.
					if (myListCards.Count == 0) break;
					GameObject card = Instantiator.getInstance().InstantiateObject(geCard);
					card.transform.parent = groupItemCard.transform;
					if (i == 0)
					{
						// The first column starts half the grid width left of the origin, and each
						// later card is one step right of the previous one.
						card.transform.position = new Vector2((myPos.x - distancebox.x * (totalCardsColumns / 2)), myPos.y);
					}
					else
					{
						card.transform.position =
							new Vector2(myListGECards[myListGECards.Count - 1].transform.position.x + distancebox.x, myPos.y);
					}

					card.GetComponent<AnswerControllerIngles3b>().GELevel = this.gameObject;

					int indexList = UnityEngine.Random.Range(0, myListCards.Count);
					card.GetComponent<AnswerControllerIngles3b>().cardIngles3b = myListCards[indexList];
					card.GetComponent<AnswerControllerIngles3b>().SetText(UtilsCustom.getInstance().ResolveTextSize(myListCards[indexList].AnswerCard, 10));
					// Front sprite by card kind. Filler cards get the back of kind 0 or 1 at
					// random, so they cannot be told apart before turning.
					card.GetComponent<AnswerControllerIngles3b>().sprBackGroundFront = myCardsItem[myListCards[indexList].TypeCard].sprtFront;

					if (myListCards[indexList].TypeCard != 3)
					{
						card.GetComponent<AnswerControllerIngles3b>().sprBackGroundBack = myCardsItem[myListCards[indexList].TypeCard].sprtBack;
					}
					else
					{
						card.GetComponent<AnswerControllerIngles3b>().sprBackGroundBack = myCardsItem[UnityEngine.Random.Range(0, 2)].sprtBack;
					}

					myListCards.RemoveAt(indexList);

					myListGECards.Add(card);
				}
			}
		}

		// Moves the whole grid into view after the cards are placed relative to the origin.
		groupItemCard.transform.position = Camera.main.ViewportToWorldPoint(new Vector3(0.565f, 0.375f, distance));
	}

	/// <summary>
	/// Shows the "GEPostItFinish" mark on the post-it of the matched group by setting its scale and
	/// running an elastic scale tween over 0.5 s.
	/// </summary>
	private void CrossPostIt(int indexGroup)
	{
		foreach (GroupCardsIngles3b itemGroup in myListGroupCards)
		{
			if (itemGroup.GroupCard == indexGroup)
			{
				if (itemGroup.GePostIt.transform.childCount > 0)
				foreach (Transform child in itemGroup.GePostIt.transform)
				if(child.gameObject.name.Equals("GEPostItFinish"))
				{
					child.gameObject.transform.localScale = new Vector3(0.6653876f, 0.6653876f, 0);
					LeanTweenController.getInstance().Scale(child.gameObject, new Vector3(0.6653876f, 0.6653876f, 0), 0.5f, LeanTweenType.easeOutElastic);
				}
			}
		}
	}

	/// <summary>
	/// Wordposition cards.
	/// </summary>
	/// <param name="totalItems">Total items.</param>
	private void wordpositionCards(int totalItems)
	{
		// Converts a screen point at x 0 to world space. Its negated coordinates, times the
		// multiplier, give the total span used for spacing.
		distancelevel =
			(Vector2)Camera.main.ScreenToWorldPoint(new Vector3(0, Camera.main.pixelWidth / 2, distance));

		float screenMultiplier = 2f;

		// From level 3 on, screens narrower than 16:9 use a larger multiplier; for example, 4:3
		// gives 1.333 / 1.778 = 0.75, which is below 1, so the multiplier is 2.5.
		if (level >= 3) //this is to handle projection in different screens from level 3 on
		{
			float screenProportion = 16.0f / 9.0f;
			float mainProportion = (float)Screen.width / (float)Screen.height;
			float proportionFactor = mainProportion / screenProportion;

			if (proportionFactor < 1.0f)
			{
				//Forcing for phones, tested on different phones
				screenMultiplier = 2.5f;
			}
			else
			{
				screenMultiplier = 2f;
			}
		}

		// The span is divided twice. For a total x of 8 with 4 columns: 8/4 = 2, then 8 - 2*2 = 4,
		// and 4/4 = 1 is the step.
		Vector2 total = (-this.distancelevel) * screenMultiplier;

		this.distancebox = total / totalItems;
		this.realleveldistance = total - (this.distancebox * 2);
		this.distancebox = this.realleveldistance / totalItems;
	}

	#region Calendar
	/// <summary>
	/// Creates the calendar once and reuses it. Each call replaces its "GroupPostIts" child with
	/// new post-its for the current groups.
	/// </summary>
	private void DrawItemsCalendar()
	{
		if (!geInstantiateCalendar)
		{
			geInstantiateCalendar = Instantiator.getInstance().InstantiateObject(geCalendar);
		}

		geInstantiateCalendar.transform.parent = this.gameObject.transform;
		if (geInstantiateCalendar.transform.childCount > 0)
		{
			foreach (Transform child in geInstantiateCalendar.transform)
			{
				if (child.gameObject.name.Equals("GroupPostIts"))
				{
					Destroy(child.gameObject);
				}
			}
		}

		GameObject groupPostIt = new GameObject();
		groupPostIt.name = "GroupPostIts";
		groupPostIt.transform.parent = geInstantiateCalendar.gameObject.transform;
		groupPostIt.transform.position = Vector3.zero;
		Vector3 myPos = Vector3.zero;
		// Zeroing distancebox here leaves post-it offsets at zero. The card spacing computed
		// earlier has already been used by DrawItemsCards.
		this.distancebox = Vector2.zero;
		this.realleveldistance = Vector2.zero;
		float width = 0.52f;

		float height = 0.29f;

		// Each cell is 0.52 wide and 0.29 high; for example, a group in row 2, column 3 sits at
		// (1.56, 0.58) before the group is shifted.
		for (int j = 0; j < totalCalendarRows; j++)
		{
			myPos.y = j * height;

			for (int e = 0; e < totalColumnsCalendar; e++)
			{
				myPos.x = e * width;

				for (int i = 0; i < myListGroupCards.Count; i++)
				{
					if (myListGroupCards[i].IndexDataRow == j && myListGroupCards[i].ColumnCalendar == e)
					{
						GameObject postIt = Instantiator.getInstance().InstantiateObject(gePostIt);
						myListGroupCards[i].GePostIt = postIt;
						myListGroupCards[i].GePostIt.transform.parent = groupPostIt.transform;
						myListGroupCards[i].GePostIt.transform.position =
							new Vector2(myPos.x + distancebox.x, myPos.y);
						if (myListGroupCards[i].GePostIt.transform.childCount > 0)
						{
							foreach (Transform child in myListGroupCards[i].GePostIt.transform)
							{
								if (child.gameObject.name.Equals("answertext"))
								{
									// The post-it shows the text of the group's pool 1 card, sized
									// by ResolveTextSize with 13.
									child.gameObject.GetComponent<TextMesh>().text = UtilsCustom.getInstance().ResolveTextSize(myListGroupCards[i].MyGroupCards[0].AnswerCard.ToString(), 13);
								}
							}
						}
						if (groupBy3Cards && myListGroupCards[i].IndexDataRow == j && myListGroupCards[i].ColumnCalendar == e)
						{
							GameObject timeText = Instantiator.getInstance().InstantiateObject(geTimeTextCalendar);
							timeText.transform.parent = groupPostIt.transform;
							// The time label is placed one cell width left of column 0, on the
							// same row.
							timeText.transform.position = new Vector2((width + distancebox.x) * -1, myPos.y);
							timeText.GetComponent<TextMesh>().text = UtilsCustom.getInstance().ResolveTextSize(myListGroupCards[i].TextTime, 12);
						}
					}
				}
			}
		}

		groupPostIt.transform.localPosition = Vector3.zero;
		// Levels 1 and 2 use a larger calendar scale and start it below the bottom edge of the
		// view (viewport y -0.11). Later levels use a different offset and a start height that
		// depends on whether the screen is squared.
		if (level == 1 || level == 2)
		{
			groupPostIt.transform.localPosition = new Vector3(-1.611972f, -0.3152084f, 0);
			geInstantiateCalendar.GetComponent<CalendarControllerIngles3b>().destinationPositionScreen =
				Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 0.33f, distance));

			geInstantiateCalendar.transform.position =
				Camera.main.ViewportToWorldPoint(new Vector3(0.5f, -0.11f, distance));
			geInstantiateCalendar.GetComponent<CalendarControllerIngles3b>().scaleCalendar = 2.25f;
		}
		else
		{
			groupPostIt.transform.localPosition = new Vector3(-1.449089f, -1.372005f, 0);
			geInstantiateCalendar.GetComponent<CalendarControllerIngles3b>().destinationPositionScreen =
				Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, distance));
			geInstantiateCalendar.GetComponent<CalendarControllerIngles3b>().scaleCalendar = 1.8f;

			if(UtilsCustom.getInstance().IsSquaredScreen())
			{
				geInstantiateCalendar.transform.position = Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 0.1f, distance));
			}
			else
			{
				geInstantiateCalendar.transform.position =
					Camera.main.ViewportToWorldPoint(new Vector3(0.5f, -0.025f, distance));
			}
			
		}
		// The calendar controller gets this level and its target position and scale.
		geInstantiateCalendar.GetComponent<CalendarControllerIngles3b>().levelControllerIngles3b = this;
		if (geInstantiateCalendar.transform.childCount > 0)
		{
			foreach (Transform child in geInstantiateCalendar.transform)
			{
				if (child.gameObject.name.Equals("GETitle"))
				{
					child.gameObject.GetComponent<TextMesh>().text = this.GetMonth();
				}
			}
		}
	}

	/// <summary>
	/// Returns a random English month name for the calendar title. The int Range gives 0 to 11, so
	/// each named case can come up.
	/// </summary>
	private string GetMonth()
	{
		string month = string.Empty;
		int randMonth = UnityEngine.Random.Range(0, 12);
		switch (randMonth)
		{
			case 0:
				month = "January";
				break;

			case 1:
				month = "February ";
				break;

			case 2:
				month = "March";
				break;

			case 3:
				month = "April";
				break;

			case 4:
				month = "May";
				break;

			case 5:
				month = "June";
				break;

			case 6:
				month = "July";
				break;

			case 7:
				month = "August";
				break;

			case 8:
				month = "September";
				break;

			case 9:
				month = "October";
				break;

			case 10:
				month = "November";
				break;

			case 11:
				month = "December";
				break;

			default:
				month = "January";
				break;
		}

		return month;
	}
	#endregion
	#endregion

	public override void Update()
	{
		// The base update is skipped while waitToFinish is set.
		if (!waitToFinish)
		{
			base.Update();
		}
	}

	#region Collection, Calendars and CheckExercise

	/// <summary>
	/// Entry for a tapped card. It blocks further taps and plays the card's audio, then checks the
	/// card after one second; a filler card also blocks the calendar.
	/// </summary>
	public void OnClickButton(GameObject geCardSelected, CardsIngles3b cardIngles3b)
	{
		canTouch = false;
		englishController.startAudio(cardIngles3b.AudioIndexCard.ToString());
		if (cardIngles3b.TypeCard == 3)
		{
			geInstantiateCalendar.GetComponent<CalendarControllerIngles3b>().canTouch = false;
		}
		StartCoroutine(this.WaitForCheckExersice(1f, geCardSelected, cardIngles3b));
	}

	/// <summary>
	/// Matching logic. The first card opens an attempt for its group. Another card of the same
	/// group completes a pair, or for triples is added while countCardsSelected is below 2, so the
	/// third card completes the match: counts go 1, 2, then match. A card of another group fails
	/// the attempt.
	/// </summary>
	IEnumerator WaitForCheckExersice(float sec, GameObject geCardSelected, CardsIngles3b cardIngles3b)
	{
		yield return new WaitForSeconds(sec);
		if (cardIngles3b.TypeCard == 3)
		{
			canTouch = false;
			geCardSelected.GetComponent<AnswerControllerIngles3b>().canFlip = false;
			this.UpAllCardsBonus();
		}
		else
		{
			if (groupActualSelected == -1)
			{
				groupActualSelected = cardIngles3b.GroupCard;
				countCardsSelected = 1;
				myListGECardsSelect.Add(geCardSelected);
				canTouch = true;
			}
			else
			{
				if (groupActualSelected == cardIngles3b.GroupCard)
				{
					if (groupBy3Cards)
					{
						if (countCardsSelected < 2)
						{
							myListGECardsSelect.Add(geCardSelected);
							countCardsSelected++;
							canTouch = true;
						}
						else
						{
							this.RightExercise(geCardSelected, cardIngles3b);
						}
					}
					else
					{
						this.RightExercise(geCardSelected, cardIngles3b);
					}
				}
				else
				{
					// Releases the cards of the failed attempt so that ReturnToBackCard can turn
					// them face down with the wrong card.
					foreach (GameObject itemCard in myListGECardsSelect)
					{
						itemCard.GetComponent<AnswerControllerIngles3b>().canFlip = true;
					}


					groupActualSelected = -1;
					countCardsSelected = -1;
					myListGECardsSelect = new List<GameObject>();
					canTouch = false;
					this.FailExercise(geCardSelected);
					this.ReturnToBackCard();
				}
			}
		}

	}

	/// <summary>
	/// Bonus after a filler card: it pauses the clock and collects locked cards. It then turns
	/// every face-down card up and ends any open attempt. After 6 s, ReturnToBackCard turns back
	/// all cards that are still flippable.
	/// </summary>
	private void UpAllCardsBonus()
	{
		this.PauseGameTime(true);
		foreach (GameObject itemCard in myListGECardsSelect)
		{
			itemCard.GetComponent<AnswerControllerIngles3b>().canFlip = true;
		}

		this.CollectCards();

		foreach (GameObject itemCard in myListGECards)
		{
			if (!itemCard.GetComponent<AnswerControllerIngles3b>().upCard)
			{
				itemCard.GetComponent<AnswerControllerIngles3b>().StartFlip();
			}
		}
		myListGECardsSelect = new List<GameObject>();
		groupActualSelected = -1;
		countCardsSelected = -1;
		Invoke("ReturnToBackCard", 6f);
	}

	/// <summary>
	/// Turns face down every card that is up and still flippable; collected and locked cards stay
	/// as they are. Taps come back one second later.
	/// </summary>
	private void ReturnToBackCard()
	{
		foreach (GameObject itemCard in myListGECards)
		{
			if (itemCard.GetComponent<AnswerControllerIngles3b>().upCard && itemCard.GetComponent<AnswerControllerIngles3b>().canFlip)
			{
				itemCard.GetComponent<AnswerControllerIngles3b>().BackFlip();
			}
		}

		Invoke("EnableCanTouch", 1f);
	}

	private void EnableCanTouch()
	{
		canTouch = true;
		geInstantiateCalendar.GetComponent<CalendarControllerIngles3b>().canTouch = true;
	}

	/// <summary>
	/// Sends each card that is face up, locked and has an enabled collider to the pile. While
	/// DisableCardsTouch has turned the colliders off, no card qualifies.
	/// </summary>
	private void CollectCards()
	{
		foreach (GameObject itemCard in myListGECards)
		{
			if (itemCard.GetComponent<AnswerControllerIngles3b>().upCard &&
				!itemCard.GetComponent<AnswerControllerIngles3b>().canFlip && itemCard.GetComponent<Collider2D>().enabled)
			{
				this.indexCollectCard = this.indexCollectCard + 2;
				itemCard.GetComponent<AnswerControllerIngles3b>().CollectCard(positionCollectCards, indexCollectCard);
				itemCard.GetComponent<AnswerControllerIngles3b>().canFlip = false;
			}
		}

		Invoke("EnableCanTouch", 1f);
	}

	/// <summary>
	/// Handles a completed group. In the bonus level, every 7th match (7, 14, ...) adds 7 to
	/// exercise and sets a new board to be dealt after 2 s.
	/// </summary>
	private void RightExercise(GameObject geCardSelected, CardsIngles3b cardIngles3b)
	{
		if (level5Bonus)
		{
			nRights++;

			if (nRights % 7 == 0)
			{
				exercise += 7;
				changeTable = true;
			}
		}

		this.AudioManager.PlayFX("Hit");
		Instantiator.getInstance().InstantiateObjectAtPosition(GEEffectRightAnswer, geCardSelected.transform.position);
		// Locks the earlier cards of the group and the last one, so CollectCards sends all of them
		// to the pile.
		foreach (GameObject itemCard in myListGECardsSelect)
		{
			itemCard.GetComponent<AnswerControllerIngles3b>().canFlip = false;
		}
		geCardSelected.GetComponent<AnswerControllerIngles3b>().canFlip = false;
		this.CollectCards();
		this.CrossPostIt(cardIngles3b.GroupCard);
		myListGECardsSelect = new List<GameObject>();
		groupActualSelected = -1;
		countCardsSelected = -1;

		RightPosition(geCardSelected);
		// NextExercise runs between the pause and the resume of the clock.
		this.PauseGameTime(true);
		NextExercise(true);
		this.ContinueGameTime();

		if (changeTable)
		{
			StartCoroutine(WaitToChangeExercise());
		}
	}

	/// <summary>
	/// Rebuilds groups, board and calendar from what is left in the pools. Uncollected cards of the
	/// old board are destroyed, and the pile is kept.
	/// </summary>
	IEnumerator WaitToChangeExercise()
	{
		yield return new WaitForSeconds(2f);
		StartAnswersRandom();
		changeTable = false;
	}

	#endregion

	/// <summary>
	/// Turns off the box colliders of all cards on the current board; EnableCardsTouch turns them
	/// back on.
	/// </summary>
	public void DisableCardsTouch()
	{

		foreach (GameObject itemCard in myListGECards)
		{
			itemCard.GetComponent<BoxCollider2D>().enabled = false;
		}
	}

	public void EnableCardsTouch()
	{
		foreach (GameObject itemCard in myListGECards)
		{
			itemCard.GetComponent<BoxCollider2D>().enabled = true;
		}
	}

	/// <summary>
	/// Costs a life only outside the bonus level, where the heart controller exists, then plays the
	/// fail effect and sound at the card.
	/// </summary>
	public override void FailExercise(GameObject GEButton)
	{
		if (!level5Bonus)
		{
			GEInstantiateHeartController.GetComponent<HeartsController>().RemoveLive();
		}

		Instantiator.getInstance().InstantiateObjectAtPosition(GEEffectFailAnswer, GEButton.transform.position);
		this.AudioManager.PlayFX("Fail");
	}

	/// <summary>
	/// Tears down the level: it destroys the audio manager, sets the camera back to perspective and
	/// destroys the objects made through Instantiator. It shows the pause background again, which
	/// Start hid, and destroys the hearts before base.ExitGame.
	/// </summary>
	public override void ExitGame()
	{
		this.AudioManager.Destroy();
		Camera.main.orthographic = false;

		Instantiator.getInstance().DestroyAllGameObjects();

		if (geBackGroundMenuPause != null)
		{
			geBackGroundMenuPause.SetActive(true);
		}

		Destroy(GEInstantiateHeartController);

		base.ExitGame();
	}
}
