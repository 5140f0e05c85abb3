using System;
using System.Linq;
using UnityEngine;
using static Player.Kit;

namespace Player
{
	/// <summary>The Spanish games of courses 1 to 3: their scenes around the levels.</summary>
	public static partial class Scenes
	{
		/// <summary>The five levels of a game, each given its game's inspector values.</summary>
		static LevelController[] Levels<T>(Action<T> set) where T : LevelController
		{
			return Enumerable.Range(1, 5).Select(n => { T l = Level<T>(n); set(l); return (LevelController)l; }).ToArray();
		}

		/// <summary>A scene sprite of w x h units at (x, y), with the components given.</summary>
		static GameObject Scenery(string name, float x, float y, float w, float h, params object[] components)
		{
			var g = Obj(name, (Transform)null, components);
			Get<SpriteRenderer>(Add(g, typeof(SpriteRenderer))).sprite = Prefabs.Art(name, w, h);
			g.transform.position = new Vector3(x, y, 0);
			return g;
		}

		/// <summary>Lengua1c: ducks swim along the river to the waterfall; the answers are whirl portals above it.</summary>
		static void Lengua1c()
		{
			Scenery("fondo_level", 0, 0, 18, 10);
			Obj("MarkerStartDucksBot", (Transform)null).transform.position = new Vector3(-9, 0, 0);
			Obj("MarkerFinalDucks", (Transform)null).transform.position = new Vector3(9, 0, 0);
			Get<BoxCollider2D>(Scenery("WaterFall", 9.5f, 0, 1, 10, typeof(BoxCollider2D))).size = new Vector2(1, 10);
			// The ducks' swim lasts from 20 s (easiest) to 10 s.
			GameScene(Levels<LevelControllerLengua1c>(l => { l.geDuck = Asset("Prefabs/Lengua1c/GEDuckLengua1c"); l.gePortal = Asset("Prefabs/Lengua1c/GEPortalLengua1c"); l.minDifficulty = 20; l.maxDifficulty = 10; }));
		}

		/// <summary>Lengua3c: three gates hold the answers' ships; the right one flies up to the top blocker, enemies cross the sky.</summary>
		static void Lengua3c()
		{
			Scenery("fondo_level", 0, 0, 18, 10);
			Scenery("GEGameBackGround", 0, 0, 18, 10);
			Get<BoxCollider2D>(Scenery("GEBlockUp", 0, 4.5f, 18, 1, typeof(BoxCollider2D))).size = new Vector2(30, 1);
			// Enemies alive at once: none on the easiest setting, up to three.
			GameScene(Levels<LevelControllerLengua3c>(l => { l.geAnswerLevel = Asset("Prefabs/Lengua3c/GEAnswerLengua3c"); l.geEnemy = Asset("Prefabs/Lengua3c/GEEnemyLengua3c"); l.show3Answers = true; l.maxDifficulty = 3; }));
		}

		/// <summary>Lengua1: the flying player catches the falling letter bubbles of the word in order.</summary>
		static void Lengua1()
		{
			Scenery("fondo_level", 0, 0, 18, 10);
			Get<BoxCollider2D>(Scenery("Suelo", 0, -5.5f, 18, 1, typeof(BoxCollider2D))).size = new Vector2(30, 1);
			GameScene(Levels<LevelsControllerLengua1>(l =>
			{
				l.player = Asset("Prefabs/Lengua1/player2dLengua1");
				l.SpawnBurbujas = Asset("Prefabs/Lengua1/SpawnBurbujas");
				l.SpawnEnemies = Asset("Prefabs/Lengua1/SpawnEnemies");
				l.WallController = Asset("Prefabs/Lengua1/WallController");
				l.timeToDestroyBall = 3;
			}));
		}

		/// <summary>Lengua1b: word tyres are dragged onto the car's wheel slots and hammered home, a tap a letter.</summary>
		static void Lengua1b()
		{
			Scenery("fondo_level", 0, 0, 18, 10);
			// The ground the tyres fall on; the level puts a side wall out of each edge of the screen.
			Get<BoxCollider2D>(Scenery("Suelo", 0, -5.5f, 18, 1, typeof(BoxCollider2D))).size = new Vector2(30, 1);
			// A tyre left on its slot must be hammered within 8 s (easiest) to 4 s.
			GameScene(Levels<LevelControllerLengua1b>(l =>
			{
				l.GETireTemplate = Asset("Prefabs/Lengua1b/GETireLengua1b");
				l.sideCollider = Asset("Prefabs/Lengua1b/SideCollider");
				l.GECarTemplates = new[] { Asset("Prefabs/Lengua1b/GECar2Lengua1b"), Asset("Prefabs/Lengua1b/GECar3Lengua1b"), Asset("Prefabs/Lengua1b/GECar4Lengua1b") };
				l.minDifficulty = 8;
				l.maxDifficulty = 4;
			}));
		}

		/// <summary>Lengua2b: a penalty: aimed and shot at the answer hanging in the goal, past the keeper.</summary>
		static void Lengua2b()
		{
			Scenery("fondo_level", 0, 0, 18, 10);
			Get<CircleCollider2D>(Scenery("GECenterInstantiateBall", 0, -3, 1, 1, typeof(CircleCollider2D))).isTrigger = true;
			foreach (string post in new[] { "Left", "Right" })
				Get<BoxCollider2D>(Scenery(post, post == "Left" ? -7 : 7, 0, 0.3f, 2, typeof(BoxCollider2D))).isTrigger = true;
			Get<BoxCollider2D>(Scenery("Up", 0, 1.2f, 14, 0.3f, typeof(BoxCollider2D))).isTrigger = true;
			Scenery("GEFloor", 0, -8, 18, 1, typeof(BoxCollider2D));
			Scenery("BrokenCamera", 0, 0, 18, 10);
			GameScene(Levels<LevelAnswersControllerLengua2b>(l =>
			{
				l.geBall = Asset("Prefabs/Lengua2b/GEBallLengua2b");
				l.geGoalKeeper = Asset("Prefabs/Lengua2b/GEGoalKeeperLengua2b");
				l.geAnswer = Asset("Prefabs/Lengua2b/GEAnswerLengua2b");
				// The stands of the crowd, started with the level they cheer.
				Obj("Gradas", l.gameObject, typeof(Animator), typeof(StepsController));
			}));
		}

		/// <summary>Lengua3: word asteroids float in space; the one that answers is dragged into the force field.</summary>
		static void Lengua3()
		{
			Scenery("fondo_level2", 0, 0, 18, 10);
			// The screen's edges keep the pushed asteroids on it; the top one (its lower side at its place) the level lowers under the score panel.
			var top = Get<BoxCollider2D>(Obj("top", (Transform)null, typeof(BoxCollider2D)));
			top.transform.position = new Vector3(0, 5, 0);
			top.size = new Vector2(30, 1);
			top.offset = new Vector2(0, 0.5f);
			foreach (int side in new[] { -1, 1 }) Get<BoxCollider2D>(Scenery("Border", side * 9.4f, 0, 1, 30, typeof(BoxCollider2D))).size = new Vector2(1, 30);
			Get<BoxCollider2D>(Scenery("Border", 0, -5.5f, 30, 1, typeof(BoxCollider2D))).size = new Vector2(30, 1);
			Transform[] markers = Enumerable.Range(0, 5).Select(i => Obj("MarkerAsteroid" + i, (Transform)null).transform).ToArray();
			for (int i = 0; i < markers.Length; i++) markers[i].position = new Vector3(-6 + 3 * i, 2 - (i % 2), 0);
			// Asteroids: fewer than the questions of a level (level 4 doubles them); a push every 3 s (easiest) to 1 s.
			GameScene(Levels<Level1Lengua3>(l =>
			{
				l.ZonaBaja = Asset("Prefabs/Lengua3/ZonaBaja");
				l.AsteroidPrefab = Asset("Prefabs/Lengua3/AsteroidLengua3");
				l.AsteroidsSprites = new[] { Prefabs.Art("Asteroid", 1, 1) };
				l.AsteroidsSpritesOn = new[] { Prefabs.Art("AsteroidOn", 1, 1) };
				l.markersAsteroid = markers;
				l.NumberOfAsteroids = 5;
				l.minDifficulty = 3;
				l.maxDifficulty = 1;
				l.EfectoImpacto = l.RightAnimation = l.FailAnimation = Asset("Prefabs/Games/Effect");
				l.AudioManager = None<AudioManager>();
			}));
		}

		/// <summary>Lengua3b: fish carry the sentence's words; the hook lands those that answer and each goes in its bucket.</summary>
		static void Lengua3b()
		{
			Scenery("fondo_level", 0, 0, 18, 10);
			Scenery("26_mar", 0, -2, 18, 6);
			Scenery("26_mar_profundo", 0, -3, 18, 4);
			Scenery("26_cieloSprite", 0, 3, 18, 4);
			Get<BoxCollider2D>(Scenery("WaterSurface", 0, 1, 18, 0.1f, typeof(BoxCollider2D))).isTrigger = true;
			Obj("rInit", (Transform)null).transform.position = new Vector3(-7, -1, 0);
			Obj("rMin", (Transform)null).transform.position = new Vector3(-7, -3.5f, 0);
			Obj("rMax", (Transform)null).transform.position = new Vector3(-7, -1, 0);
			Sprite[] backgrounds = Enumerable.Range(0, 4).Select(i => Prefabs.Art("Background" + i, 18, 10)).ToArray();
			// The water of this screen: surface at y 1, fish no lower than -4, swimming between x -7 and 7.
			GameScene(Levels<LevelControllerLengua3b>(l =>
			{
				l.GELevel = Asset("Prefabs/Lengua3b/GELevelLengua3b");
				l.GEFishTemplates = new[] { Asset("Prefabs/Lengua3b/GEFishLengua3b") };
				l.GEBoatTemplate = Asset("Prefabs/Lengua3b/BoatTemplate");
				l.GEBadObjectTemplate = new[] { Asset("Prefabs/Lengua3b/BadBottleLengua3b") };
				l.GEBucketsTemplates = Enumerable.Range(0, 3).Select(i => Asset("Prefabs/Lengua3b/GEBuckets" + i + "Lengua3b")).ToArray();
				l.skyBackgrounds = l.waterBackgrounds = backgrounds;
				l.splashEffect = Asset("Prefabs/Games/Effect");
				l.GECurrentFish = l.GEInstantiatedBuckets = None<GameObject>();
				l.topLimit = 1;
				l.bottomLimit = -4;
				l.leftLimit = -7;
				l.rightLimit = 7;
				// Fish swim at 1 (easiest) to 2 units a second; buckets stay 3 s to 1 s.
				l.minDifficulty = 1;
				l.maxDifficulty = 2;
			}));
		}

		/// <summary>
		/// Lengua2a: game 1 (levels 1 and 3) cuts the word's branches at its syllables and picks the stressed one;
		/// game 2 (levels 2 and 4) throws the word's fruit to the hippo of its stress (h1 aguda ... h4 sobresdrújula).
		/// </summary>
		static void Lengua2a()
		{
			// Game 1, by the river.
			Obj("MarkerCortar", (Transform)null).transform.position = new Vector3(0, 0, -10);
			Scenery("backgroundGame", 0, 0, 18, 10);
			Scenery("paisaje", 0, 0, 18, 10);
			Obj("VCenter", (Transform)null);
			// Game 2, the hippos' pond: the fruit starts in the bag at the centre of their ring.
			Obj("MarkerRepartir", (Transform)null).transform.position = new Vector3(0, 51, -10);
			Scenery("fondo_level2", 0, 51, 10, 8);
			Scenery("bag", 0, 51, 1, 1, typeof(bagtrigger));
			var hippos = Obj("hippos", (Transform)null);
			hippos.transform.position = new Vector3(0, 51, 0);
			for (int i = 1; i <= 4; i++) Hippo("h" + i, hippos);
			GameScene(Levels<LevelControllerLengua2a>(l =>
			{
				l.geGame1 = Asset("Prefabs/Lengua2a/Game1Lengua2a");
				l.geGame2 = Asset("Prefabs/Lengua2a/Game2Lengua2a");
				l.PrefabEfectoCortar = Asset("Prefabs/Games/Effect");
				l.PrefabVidas = Asset("Prefabs/Games/HeartController");
				l.EfectoCortar = l.GEInstantiateHeartController = None<GameObject>();
				l.customController = None<CustomController>();
				l.AudioManager = None<AudioManager>();
				// Levels 3 and 4 are the hard ones: every stress type, and the fourth hippo.
				l.leveleasy = l.level < 3;
				l.levelhard = !l.leveleasy;
			}));
		}

		/// <summary>A hippo of the ring: it swallows fruit at its mouth, and a thought of clouds floats over its head.</summary>
		static void Hippo(string name, GameObject ring)
		{
			var hippo = Obj(name, ring, typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(Animator), typeof(HipposTrigger));
			Get<BoxCollider2D>(hippo).isTrigger = true;
			Get<BoxCollider2D>(hippo).size = new Vector2(1.5f, 1.5f);
			var h = Get<HipposTrigger>(hippo);
			h.TragarPoint = Obj("TragarPoint", hippo);
			var thought = Get<PensamientoHipopotamoLengua2>(Obj("Pensamiento", hippo, typeof(PensamientoHipopotamoLengua2)));
			thought.CabezaHipo = Obj("Cabeza", hippo);
			thought.MarcadorNube = Obj("MarcadorNube", hippo);
			thought.MarcadorNube.transform.localPosition = new Vector3(1, 2, 0);
			thought.NubeGrande = Obj("NubeGrande", hippo, typeof(SpriteRenderer), typeof(Animation));
			thought.NubeMedia = Obj("NubeMedia", hippo, typeof(SpriteRenderer), typeof(Animation));
			thought.NubeChica = Obj("NubeChica", hippo, typeof(SpriteRenderer), typeof(Animation));
			h.GOPensamiento = thought.gameObject;
		}
	}
}
