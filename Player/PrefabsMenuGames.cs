using UnityEngine;
using UnityEngine.UI;
using static Player.Kit;

namespace Player
{
	/// <summary>
	/// The in-game menus every game scene loads (GameController.Awake) and the pieces the game
	/// framework loads or a game scene holds as assets. Buttons find the live menu when tapped,
	/// since a prefab's copy shares the asset's listeners.
	/// </summary>
	public static partial class Prefabs
	{
		static void Prefabs_General__MenuGames(GameObject root) { MenuGames(root); }
		static void Prefabs_General__MenuGamesFreemium(GameObject root) { MenuGames(root); }

		static MenuGames Menu() { return Object.FindObjectOfType<MenuGames>(); }
		static T Panel<T>(System.Func<MenuGames, GameObject> panel) where T : Component { return panel(Menu()).GetComponent<T>(); }
		static GameObject Button(string name, GameObject parent, UnityEngine.Events.UnityAction click)
		{
			var b = Obj(name, parent, typeof(Image), typeof(Button));
			Get<Button>(b).onClick.AddListener(click);
			return b;
		}
		static GameObject Panel(string name, GameObject parent, System.Type script, MenuGames menu, bool active = false)
		{
			var p = Obj(name, parent, script);
			if (script != null) Get<PanelFragmentManagerMenuGames>(p).menuGames = menu;
			p.SetActive(active);
			return p;
		}

		static void MenuGames(GameObject root)
		{
			var menu = Get<MenuGames>(Add(root, typeof(Canvas), typeof(AudioSource), typeof(MenuGames)));
			menu.canvas = Get<Canvas>(root);

			// The ship frames the start, pause, solutions and end screens: subject logo and course.
			menu.gePanelShip = Obj("PanelShip", root);
			menu.geLogoSubject = Get<Image>(Obj("ImageLogoSubject", menu.gePanelShip, typeof(Image)));
			menu.geTitleGame = Text("TextTitleGame", menu.gePanelShip);
			menu.spriteListLogosSubjects = new[] { new Sprite { name = "Ingles" }, new Sprite { name = "Lengua" }, new Sprite { name = "Matematicas" }, new Sprite { name = "Science" } };

			// Start: the play button starts the chosen level and shows the game screen.
			menu.gePanelStartGame = Panel("PanelStartGame", root, typeof(PanelFragmentManagerMenuGames), menu);
			Button("ButtonPlay", menu.gePanelStartGame, () => { Menu().ChangeScreen(StatusMenuGames.Game); GameController.getInstance().StartGame(); });

			// Game: status, question, lives, counter, time bar and the pause button.
			var game = menu.gePanelGame = Panel("PanelGame", root, typeof(MenuGamesPanelGame), menu);
			var hud = menu.menuGamesPanelGame = Get<MenuGamesPanelGame>(game);
			var status = Obj("PanelStatus", game);
			Obj("ImageStatus", status, typeof(Image));
			hud.uiTextScore = Text("TextScore", status);
			hud.uiTextBonus = Text("TextBonus", status);
			hud.uiTextNumberQuestion = Text("TextNumberQuestion", status);
			hud.uiImageUser = Get<Image>(Obj("ImageUser", status, typeof(Image)));
			hud.rctImagePanelInfo = (RectTransform)Obj("ImagePanelInfo", status, typeof(Image)).transform;
			hud.progressBarGame = Get<ProgressBarGame>(Obj("ProgressBarGame", game, typeof(ProgressBarGame)));
			hud.progressBarGame.pBar = Get<Scrollbar>(Obj("Scrollbar", hud.progressBarGame.gameObject, typeof(Scrollbar)));
			hud.gePanelQuestion = Obj("PanelQuestion", game, typeof(Image));
			hud.uiTextQuestion = Text("TextQuestion", hud.gePanelQuestion);
			hud.geGroupLives = Obj("GroupLives", game);
			hud.geLives = new[] { Obj("Live1", hud.geGroupLives, typeof(Image)), Obj("Live2", hud.geGroupLives, typeof(Image)), Obj("Live3", hud.geGroupLives, typeof(Image)) };
			hud.gePanelCounter = Obj("PanelCounter", game);
			hud.uiTextTen = Text("TextTen", hud.gePanelCounter, "0");
			hud.uiTextUnid = Text("TextUnid", hud.gePanelCounter, "0");
			hud.uiPauseButton = Button("ButtonPause", game, () => Panel<MenuGamesPanelGame>(m => m.gePanelGame).OnClickMenuPause());

			// Pause: resume, restart, levels, home, sound and music.
			var pause = Get<MenuGamesPanelPause>(menu.gePanelPause = Panel("PanelPause", root, typeof(MenuGamesPanelPause), menu));
			pause.labelTitle = Text("TextTitlePause", pause.gameObject);
			Button("ButtonResume", pause.gameObject, () => Panel<MenuGamesPanelPause>(m => m.gePanelPause).OnClickPlay());
			pause.geButtonReset = Button("ButtonReset", pause.gameObject, () => Panel<MenuGamesPanelPause>(m => m.gePanelPause).OnClickReset());
			pause.geButtonLevels = Button("ButtonLevels", pause.gameObject, () => Panel<MenuGamesPanelPause>(m => m.gePanelPause).OnClickLevels());
			Button("ButtonHome", pause.gameObject, () => Panel<MenuGamesPanelPause>(m => m.gePanelPause).BackHomeGameCenter());
			pause.buttonImageSound = Get<Image>(Button("ButtonSound", pause.gameObject, () => Panel<MenuGamesPanelPause>(m => m.gePanelPause).OnClickSound()));
			pause.buttonImageMusic = Get<Image>(Button("ButtonMusic", pause.gameObject, () => Panel<MenuGamesPanelPause>(m => m.gePanelPause).OnClickMusic()));

			// Solutions: the level's hint; a tap goes on to the end screen.
			var solutions = Get<MenuGamesPanelSolutions>(menu.gePanelSolutions = Panel("PanelSolutions", root, typeof(MenuGamesPanelSolutions), menu));
			Add(solutions.gameObject, typeof(Animator));
			solutions.uiTextTitle = Text("TextTitleSolutions", solutions.gameObject);
			solutions.uiTextDescription = Text("TextDescriptionSolutions", solutions.gameObject);
			solutions.uiTouchText = Text("TextTouchSolutions", solutions.gameObject);
			solutions.uiImageSolutions = Get<Image>(Obj("ImageSolutions", solutions.gameObject, typeof(Image)));
			solutions.spriteBit = Get<Image>(Obj("ImageBit", solutions.gameObject, typeof(Image)));
			solutions.listBitSprites = new[] { new Sprite { name = "Bit" } };
			Button("ButtonCloseSolutions", solutions.gameObject, () => Panel<MenuGamesPanelSolutions>(m => m.gePanelSolutions).OnClickSolutions());

			// End: result text, stars, and next / retry / levels (or the drop build's exit).
			var end = Get<MenuEndController>(menu.gePanelEndGame = Panel("PanelEndGame", root, typeof(MenuEndController), menu));
			var box = Obj("PanelEnd", end.gameObject, typeof(Animator));
			end.labelTitle = Text("TextResult", box);
			end.starsManager = Get<StarsManager>(Obj("Stars", box, typeof(StarsManager)));
			end.starsManager.stars = new[] { Obj("Star1", end.starsManager.gameObject), Obj("Star2", end.starsManager.gameObject), Obj("Star3", end.starsManager.gameObject) };
			System.Func<MenuEndController> End = () => Panel<MenuEndController>(m => m.gePanelEndGame);
			end.gePanelButtonsNoDropNext = Obj("ButtonsNext", box);
			Button("ButtonNext", end.gePanelButtonsNoDropNext, () => End().OnClickNextLevel());
			Button("ButtonReturn", end.gePanelButtonsNoDropNext, () => End().OnClickReturn());
			end.gePanelButtonsNoDropRetry = Obj("ButtonsRetry", box);
			Button("ButtonRetry", end.gePanelButtonsNoDropRetry, () => End().OnClickRepeat());
			Button("ButtonReturn", end.gePanelButtonsNoDropRetry, () => End().OnClickReturn());
			end.gePanelButtonsDrop = Obj("ButtonsDrop", box);
			Button("ButtonExitGamesDrop", end.gePanelButtonsDrop, () => End().OnClickExitGamesDrop());
			Button("ButtonRate", box, () => End().OnClickRate());

			menu.gePanelRate = Panel("PanelRate", root, typeof(PanelFragmentManagerMenuGames), menu);
		}

		/// <summary>The on-screen keyboard (Keyboard.getInstance).</summary>
		static void Prefabs_General_Keyboard(GameObject root) { Add(root, typeof(Keyboard)); }

		/// <summary>The demo build's label over a game.</summary>
		static void _EtiquetaDemo(GameObject root) { Obj("TextDemo", root, typeof(TextMesh)); }

		// ---- assets a game scene holds (its level's inspector fields), built here once for every game ----

		/// <summary>The level's time bar (LevelController*.progressBarTimerGame).</summary>
		static void Prefabs_Games_ProgressBarTimerGame(GameObject root) { Add(root, typeof(ProgressBarTimerGameController)); }
		/// <summary>The level's lives (LevelController*.GEHeartController).</summary>
		static void Prefabs_Games_HeartController(GameObject root) { Add(root, typeof(HeartsController)); }
		/// <summary>The banner of a level ended early (LevelController.GEFinishGame).</summary>
		static void Prefabs_Games_FinishGame(GameObject root) { Obj("TextFinish", Add(root, typeof(TextFinishGame)), typeof(TextMesh)); }
		/// <summary>A hit or fail effect: it goes when its particles are done.</summary>
		static void Prefabs_Games_Effect(GameObject root) { Add(root, typeof(ParticleSystem), typeof(CFX_AutoDestructShuriken)); }
	}
}
