using System;
using UnityEngine;
using static Player.Kit;

namespace Player
{
	/// <summary>Scenes of the English games of courses 1 to 3 (Ingles1a to Ingles3c).</summary>
	public static partial class Scenes
	{
		// A sprite of a real picture's size (pixels at 100 a unit), for the backgrounds the camera fits to.
		static Sprite PictureSprite(float width = 1920, float height = 1080) { return new Sprite { name = "picture", rect = new Rect(0, 0, width, height) }; }

		// The game scene around the five levels of T, each set up by setup; "fondo_level" the background.
		static void GameWithPicture<T>(Action<T> setup) where T : LevelController
		{
			Get<SpriteRenderer>(Obj("fondo_level", (Transform)null, typeof(SpriteRenderer))).sprite = PictureSprite();
			var levels = new LevelController[5];
			for (int n = 1; n <= 5; n++)
			{
				T level = Level<T>(n);
				setup(level);
				levels[n - 1] = level;
			}
			GameScene(levels);
		}

		/// <summary>Ingles2a: the robot thinks the answers in clouds that open and close; a tap on the right cloud answers.</summary>
		static void Ingles2a()
		{
			Get<AudiosInglesController>(Add(Camera.main.gameObject, typeof(AudioSource), typeof(AudiosInglesController))).audios = new[] { new AudioClip { name = "0" } };
			var sky = Obj("GEBackclouds", (Transform)null);
			foreach (string name in new[] { "BackgroundLevelDia", "BackgroundLevelTarde", "BackgroundLevelNoche" })
				Obj(name, sky, typeof(SpriteRenderer));
			GameWithPicture<LevelAnswersControllerIngles2aLv1>(lc =>
			{
				lc.geRobot = Asset("Prefabs/Ingles2a/Robot");
			});
		}

		/// <summary>Ingles2b: a class of pupils in three rows; the pupil holding the right answer is tapped.</summary>
		static void Ingles2b()
		{
			Add(Camera.main.gameObject, typeof(AudioSource), typeof(AudiosInglesResourcesController));
			Get<SpriteRenderer>(Obj("zone_camera", (Transform)null, typeof(SpriteRenderer))).sprite = PictureSprite();
			var seats = new Transform[9];
			for (int i = 0; i < seats.Length; i++)
				(seats[i] = Obj("Seat" + i, (Transform)null).transform).position = new Vector3(2 * (i % 3) - 2, 2 * (i / 3) - 2, 0);
			GameWithPicture<LevelControllerIngles2b>(lc =>
			{
				lc.GEBolinTemplate = Asset("Prefabs/Ingles2b/Bolin");
				lc.sprBolinesLvl1 = new Sprite[seats.Length];
				for (int i = 0; i < seats.Length; i++) lc.sprBolinesLvl1[i] = new Sprite { name = "bolin" + (i + 1) };
				lc.sprBolinesGeneric = new[] { new Sprite { name = "bolin" } };
				lc.rowsCapacity = new[] { 3, 3, 3 };
				lc.worldPositions = seats;
				// from level 2 an answering pupil changes seats every 0.75 to 1 times this many seconds (the game's
				// difficulty between the two), never before its last 3-second swap is over
				lc.minDifficulty = 6;
				lc.maxDifficulty = 4;
			});
		}

		/// <summary>Ingles2c: the boring machine is dragged into the rock of the right answer, among wandering ants.</summary>
		static void Ingles2c()
		{
			Add(Camera.main.gameObject, typeof(AudioSource), typeof(AudiosInglesResourcesController));
			var rocks = Obj("GERockPositions", (Transform)null);
			for (int i = 0; i < 6; i++)
				Obj("Rock" + i, rocks).transform.position = new Vector3(2 + 3 * (i % 2), 3 - 2.5f * (i / 2), 0);
			var ants = Obj("GEAntPositions", (Transform)null);
			for (int i = 0; i < 13; i++)
				Obj("Ant" + i, ants).transform.position = new Vector3(-4 + (i % 7) * 2, i < 7 ? 4.5f : -4.5f, 0);
			GameWithPicture<LevelControllerIngles2c>(lc =>
			{
				lc.geRockRandomPosition = rocks;
				lc.geAntRandomPosition = ants;
				lc.rockTemplate = new[] { Asset("Prefabs/Ingles2c/Rock"), Asset("Prefabs/Ingles2c/Rock") };
				lc.geBackgroundsList = Asset("Prefabs/Ingles2c/Backgrounds");
				lc.geAnts = Asset("Prefabs/Ingles2c/GEAntIngles2c");
				lc.geTBM = Asset("Prefabs/Ingles2c/TBM");
			});
		}

		/// <summary>Ingles3c: the animals stand on their marks; the ones the question names are dragged into the van.</summary>
		static void Ingles3c()
		{
			Add(Camera.main.gameObject, typeof(AudioSource), typeof(AudiosInglesResourcesController));
			for (int i = 0; i < 4; i++)
				Obj("Mark" + i, (Transform)null).transform.position = new Vector3(-6 + 2.5f * i, -2, 0);
			var van = Obj("VanIngles3c", (Transform)null, typeof(SpriteRenderer));
			van.transform.position = new Vector3(5, 0, 0);
			Get<BoxCollider2D>(Obj("VanTrigger", Obj("Body", van), typeof(BoxCollider2D), typeof(VanTriggerIngles3c))).isTrigger = true;
			string[] animals = { "Cat", "Dog", "Cow", "Pig", "Duck", "Horse" };
			GameWithPicture<LevelControllerIngles3c>(lc =>
			{
				lc.animalTemplates = new GameObject[animals.Length];
				lc.animalSounds = new AudioClip[animals.Length];
				for (int i = 0; i < animals.Length; i++)
				{
					lc.animalTemplates[i] = Asset("Prefabs/Ingles3c/Anim" + animals[i] + "Ingles3c");
					lc.animalSounds[i] = new AudioClip { name = animals[i] };
				}
			});
		}

		/// <summary>Ingles3b: a memory board; a pair (an activity and its day, and its time from level 3) fills the calendar.</summary>
		static void Ingles3b()
		{
			Add(Camera.main.gameObject, typeof(AudioSource), typeof(AudiosInglesResourcesController));
			Get<SpriteRenderer>(Obj("GEBackGround", (Transform)null, typeof(SpriteRenderer))).sprite = PictureSprite();
			GameWithPicture<LevelControllerIngles3b>(lc =>
			{
				lc.groupBy3Cards = lc.level >= 3;
				lc.geCard = Asset("Prefabs/Ingles3b/Card");
				lc.geCalendar = Asset("Prefabs/Ingles3b/Calendar");
				lc.gePostIt = Asset("Prefabs/Ingles3b/PostIt");
				lc.geTimeTextCalendar = Asset("Prefabs/Ingles3b/TimeText");
				// the card's back and face by its kind: word, day, time, blank
				lc.myCardsItem = new System.Collections.Generic.List<LevelControllerIngles3b.CardsItem>();
				for (int i = 0; i < 4; i++)
					lc.myCardsItem.Add(new LevelControllerIngles3b.CardsItem { sprtBack = new Sprite { name = "back" + i }, sprtFront = new Sprite { name = "front" + i } });
			});
		}

		/// <summary>Ingles3: the words of a sentence fly up as food; slicing them in order drops them into the saucepan.</summary>
		static void Ingles3()
		{
			Get<AudiosInglesController>(Add(Camera.main.gameObject, typeof(AudioSource), typeof(AudiosInglesController))).audios = new[] { new AudioClip { name = "0" } };
			Obj("GEBackGroundLevel", (Transform)null, typeof(SpriteRenderer));
			var board = Obj("BlackBoard", (Transform)null);
			// the collider only sizes the text: the food flies through it
			Get<BoxCollider2D>(Obj("Text", board, typeof(TextMesh), typeof(MeshRenderer), typeof(BoxCollider2D))).isTrigger = true;
			Obj("PrincipalText", board, typeof(TextMesh), typeof(MeshRenderer));
			Obj("LeftMarker", (Transform)null).transform.position = new Vector3(-6, -5, 0);
			Obj("RightMarker", (Transform)null).transform.position = new Vector3(6, -5, 0);
			Obj("GESaucepanPosition", (Transform)null).transform.position = new Vector3(0, -3, 0);
			GameWithPicture<Level1Ingles3>(lc =>
			{
				lc.food = new System.Collections.Generic.List<GameObject> { Asset("Prefabs/Ingles3/FoodSmall"), Asset("Prefabs/Ingles3/FoodBig") };
				lc.geSaucepan = Asset("Prefabs/Ingles3/Saucepan");
				lc.GEColumnBlack = lc.GEColumnWhite = Asset("Prefabs/Ingles3/Smoke");
				lc.minSpeedFood = lc.maxSpeedFood = 12;
				lc.minGravityFood = lc.maxGravityFood = 1;
			});
		}

		/// <summary>
		/// Ingles1a: the bus stops and people run about (levels 1, 2), letters rock under a rolling number
		/// (3), hearts pop around a pronoun (4); the right ones are tapped.
		/// </summary>
		static void Ingles1a()
		{
			Get<AudiosInglesController>(Add(Camera.main.gameObject, typeof(AudioSource), typeof(AudiosInglesController), typeof(AudiosBonusIngles2))).audios = new[] { new AudioClip { name = "0" } };
			Obj("MenuPause", (Transform)null);
			// levels 1 and 2: the street, its spots, the bus stop and the robot that asks
			Get<SpriteRenderer>(Obj("BackgroundLevel", (Transform)null, typeof(SpriteRenderer))).sprite = PictureSprite();
			Obj("Street", Obj("Scenario", (Transform)null), typeof(SpriteRenderer));
			Obj("GEPositionInstantiateBus", (Transform)null).transform.position = new Vector3(0, 2, 0);
			Spots("PointsListLevel1", 11, 5, -6, -3.5f, 3, 2);
			var robot = Obj("PackRobotCustomIngles1a", (Transform)null, typeof(Animation), typeof(Robot));
			Get<Robot>(robot).GESpeak = Obj("GESpeak", robot);
			Obj("questiontext", Get<Robot>(robot).GESpeak, typeof(TextMesh), typeof(MeshRenderer));
			Get<Animator>(Obj("Robotito", Obj("GEPositionRobotito", robot, typeof(Animation)), typeof(Animator))).runtimeAnimatorController = new RuntimeAnimatorController { name = "Robotito" };
			Get<Robot>(robot).Fuego = Obj("Fuego", robot, typeof(Animation));
			// levels 3 and 4: the field and its spots
			Get<SpriteRenderer>(Obj("FondoLvl2y3Ingles1a", (Transform)null, typeof(SpriteRenderer))).sprite = PictureSprite();
			Spots("PointsListLevel3", 11, 5, -6, -3.5f, 3, 2);
			Spots("PointsListLevel4", 7, 4, -4.5f, -3, 3, 2.5f);
			GameWithPicture<LevelAnswersControllerIngles1aLv1>(lc =>
			{
				lc.GEEffectRight = lc.GEEffectError = Asset("Prefabs/Ingles1a/Effect");
				lc.geBus = Asset("Prefabs/Ingles1a/Bus");
				lc.geAnswerLevel1 = Asset("Prefabs/Ingles1a/answerPerson");
				lc.geAnswerLevel3 = Asset("Prefabs/Ingles1a/answerLetter");
				lc.geCloudNumber = Asset("Prefabs/Ingles1a/CloudNumber");
				lc.geHeartslvl4 = Asset("Prefabs/Ingles1a/Hearts");
				GameObject number = Asset("Prefabs/Ingles1a/Number"), pronoun = Asset("Prefabs/Ingles1a/Pronoun");
				lc.geOne = lc.geTwo = lc.geThree = lc.geFour = lc.geFive = lc.geSix = lc.geSeven = lc.geEight = lc.geNine = lc.geTen = number;
				lc.geI = lc.geYou = lc.geHe = lc.geShe = lc.geIt = lc.geWe = lc.geThey = pronoun;
			});
		}

		// A list of spots, in rows of perRow from (x, y), dx and dy apart.
		static void Spots(string name, int count, int perRow, float x, float y, float dx, float dy)
		{
			var list = Obj(name, (Transform)null);
			for (int i = 0; i < count; i++)
				Obj("Point" + i, list).transform.position = new Vector3(x + dx * (i % perRow), y + dy * (i / perRow), 0);
		}
	}
}
