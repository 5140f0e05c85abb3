using System;
using System.Linq;
using UnityEngine;
using static Player.Kit;

namespace Player
{
	/// <summary>The Spanish games of courses 4 to 6: their scenes around the levels.</summary>
	public static partial class Scenes
	{
		/// <summary>A named scene object at (x, y) with the components given.</summary>
		static GameObject At(string name, float x, float y, params object[] components)
		{
			var g = Obj(name, (Transform)null, components);
			g.transform.position = new Vector3(x, y, 0);
			return g;
		}

		/// <summary>Lengua4c: bottles thrown from both sides carry letters; the gun shoots the one that fills the word's gap.</summary>
		static void Lengua4c()
		{
			Scenery("fondo_level", 0, 0, 18, 10);
			Scenery("GEGameBackGround", 0, 0, 18, 10);
			var border = Get<BoxCollider2D>(At("GEDownBorder", 0, -8, typeof(BoxCollider2D)));
			border.size = new Vector2(60, 1);
			border.isTrigger = true;
			At("GEDoorLeft", -7, 0, typeof(Animator));
			At("GEDoorRight", 7, 0, typeof(Animator));
			Obj("GEPositionEffectShootGun", At("GEGun", 0, -4));
			At("GELeftInstantiate", -9, 0);
			At("GERightInstantiate", 9, 0);
			GameScene(Levels<LevelControllerLengua4c>(l => l.geBottle = Asset("Prefabs/Lengua4c/GEBottleLengua4c")));
		}

		/// <summary>Lengua5b: the frog hops up the lanes riding the logs to the answer it picks on the far bank; the hop buttons ride with it in the level.</summary>
		static void Lengua5b()
		{
			Scenery("fondo_level", 0, 0, 18, 10);
			GameScene(Levels<LevelControllerLengua5b>(l =>
			{
				l.geAnswer = Asset("Prefabs/Lengua5b/GEAnswerLengua5b");
				l.gePlatform = Asset("Prefabs/Lengua5b/GEPlatformLengua5b");
				var frog = Obj("Frog", l.gameObject, typeof(SpriteRenderer), typeof(Animator), typeof(Reubicador), typeof(FrogControllerLengua5b));
				frog.transform.localPosition = new Vector3(0, -3.5f, 0);
				var buttons = Get<ButtonsControllerLengua5b>(Obj("Buttons", l.gameObject, typeof(ButtonsControllerLengua5b)));
				buttons.frog = frog;
				buttons.geButtonTemplate = Asset("Prefabs/Lengua5b/GEButtonLengua5b");
			}));
		}

		/// <summary>A trigger border of w x h at (x, y); the level moves it to the screen's edge.</summary>
		static void Border(string name, float x, float y, float w, float h)
		{
			var c = Get<BoxCollider2D>(At(name, x, y, typeof(BoxCollider2D)));
			c.size = new Vector2(w, h);
			c.isTrigger = true;
		}

		/// <summary>Lengua5c: the surfer shoots the parachute carrying the answer as the boxes fly in from the right.</summary>
		static void Lengua5c()
		{
			Scenery("fondo_level", 0, 0, 18, 10);
			Scenery("GELevelBackGround", 0, 0, 18, 10);
			Border("GEDownBorder", 0, -6, 60, 1);
			Border("GELeftBorder", -12, 0, 1, 30);
			GameScene(Levels<LevelControllerLengua5c>(l =>
			{
				l.sprtBackGroundGame = Prefabs.Art("GELevelBackGround", 18, 10);
				l.geAnswer = Asset("Prefabs/Lengua5c/GEAnswerLengua5c");
				l.geSurf = Asset("Prefabs/Lengua5c/GESurfLengua5c");
				l.geClouds = Asset("Prefabs/Lengua5c/GECloudsLengua5c");
				l.speedAnswers = new Vector2(2, 1);
			}));
		}

		/// <summary>Lengua6b: words hang from balloons on the wind; popping a word's balloons drops it into the cube of its kind.</summary>
		static void Lengua6b()
		{
			Scenery("fondo_level", 0, 0, 18, 10);
			Scenery("GEGameBackGround", 0, 0, 18, 10);
			foreach (string name in new[] { "GEForest", "GEBuilds", "GEBackGroundDown" }) Scenery(name, 0, 0, 18, 10);
			Border("GEBlockLeft", -12, 0, 1, 30);
			Border("GEBlockRight", 12, 0, 1, 30);
			At("GEPositionCube", 0, -3);
			GameScene(Levels<LevelControllerLengua6b>(l =>
			{
				l.geAnswerLevel = Asset("Prefabs/Lengua6b/GEAnswerLengua6b");
				l.geCubeAnswerCorrect = Asset("Prefabs/Lengua6b/GECubeLengua6b");
				l.geClouds = Asset("Prefabs/Lengua5c/GECloudsLengua5c");
				l.sprtGameBackGround = l.sprtForest = l.sprtBuilds = l.sprtBackGroundDown = Prefabs.Art("GEGameBackGround", 18, 10);
				l.myListSpritesCubes = Enumerable.Range(0, 4).Select(i => Prefabs.Art("Cube" + i, 3, 1.5f)).ToArray();
				// The wind pushes the words with twice the difficulty, from 1 (easiest) to 2, up to 3 units a second, so the ten pairs of words of a level fit in its minute.
				l.minDifficulty = 1;
				l.maxDifficulty = 2;
				l.maxForceWind = 3;
			}));
		}

		/// <summary>Lengua6c: a pirate text; the bow's canyons shoot the boat with the answer (level 1) or the words asked for.</summary>
		static void Lengua6c()
		{
			Scenery("fondo_level", 0, 0, 18, 10);
			Scenery("Juego53_marMask", 0, -3, 18, 4);
			var markers = Enumerable.Range(0, 4).Select(i => At("BoatMarker" + i, -6 + 4 * i, -3)).ToList();
			GameScene(Levels<Level1Lengua6c>(l =>
			{
				Add(l.gameObject, typeof(CheckWordsLengua6c));
				l.GELevel = Asset("Prefabs/Lengua6c/GELevelLengua6c");
				l.GEproa = Asset("Prefabs/Lengua6c/GEProaLengua6c");
				l.GEBall = Asset("Prefabs/Lengua6c/GEBallLengua6c");
				l.geWord = Asset("Prefabs/Lengua6c/GEWordLengua6c");
				l.geBoat = Asset("Prefabs/Lengua6c/GEBoatLengua6c");
				l.geMarcador = Asset("Prefabs/Lengua6c/GEMarcadorLengua6c");
				l.boatMarkers = markers;
				l.textMoveVelocity = 2;
			}));
		}

		/// <summary>Lengua4a: a text under a tree; the hose's water hits the box with the answer (level 1) or the words asked for.</summary>
		static void Lengua4a()
		{
			Obj("Night", Scenery("fondo_level", 0, 0, 18, 10), typeof(SpriteRenderer));
			Scenery("fondo_Arbol", 0, 0, 18, 10);
			At("Manguera", 0, -4.5f);
			At("FireLengua4", 0, -4.5f, typeof(ParticleSystem));
			GameScene(Levels<Level1Lengua4a>(l =>
			{
				Add(l.gameObject, typeof(CheckWordsLengua4a), typeof(NoAccentsLengua4a));
				l.backgroundList = Enumerable.Range(1, 4).Select(i => Prefabs.Art("Background" + i, 18, 10)).ToArray();
				l.treeList = Enumerable.Range(1, 4).Select(i => Prefabs.Art("Tree" + i, 18, 10)).ToArray();
				l.geAnswerLevel1 = Asset("Prefabs/Lengua4a/GEWordLengua4a");
				l.geAnswerBox = Asset("Prefabs/Lengua4a/GEAnswerBoxLengua4a");
				l.geMarcador = Asset("Prefabs/Lengua6c/GEMarcadorLengua6c");
				l.geBase = Asset("Prefabs/Lengua4a/GEBaseLengua4a");
				l.geEfectoSalpicadura = Asset("Prefabs/Lengua4a/GESalpicaduraLengua4a");
			}));
		}

		/// <summary>Lengua6: the bulgo's swinging tongue catches the chain of bugs whose words are of the kind asked; picus and stars fly too.</summary>
		static void Lengua6()
		{
			Scenery("fondo_level", 0, 0, 18, 10);
			GameScene(Levels<Level1Lengua6>(l =>
			{
				l.backGroundPrefab = Asset("Prefabs/Lengua6/GEBackGroundLengua6");
				l.geBulgo = Asset("Prefabs/Lengua6/GEBulgoLengua6");
				l.geHeadTri = Asset("Prefabs/Lengua6/GEHeadTriLengua6");
				l.geBackTri = Asset("Prefabs/Lengua6/GEBackTriLengua6");
				l.geTailTri = Asset("Prefabs/Lengua6/GETailTriLengua6");
				l.gePicus = Asset("Prefabs/Lengua6/GEPicusLengua6");
				l.geStar = Asset("Prefabs/Lengua6/GEStarLengua6");
				l.AnimacionLengua = None<Animator>();
				// Three chains on their three ways; a way has its start, four points and its end again.
				l.NumberOfTribelulas = 3;
				l.TribelulasPathPoints = 6;
				// The bulgo waits from 8 s (easiest) to 4 s before moving; its tongue swings a quarter of that.
				l.minDifficulty = 8;
				l.maxDifficulty = 4;
			}));
		}

		/// <summary>Lengua5: caterpillars of words walk the road; the child picks the one of the kind asked and draws its way to the door of its class. Bees fly by, the lizard eats the tapped ones.</summary>
		static void Lengua5()
		{
			// The level raises the camera to this height.
			const float y = 15.09f;
			Scenery("fondo_level", 0, y, 18, 10);
			foreach (string name in new[] { "geBackgroundGame", "geBackgroundGame2", "geBackgroundGame3" }) Scenery(name, 0, y, 18, 10);
			var lizard = At("GELizard", -7, y - 3.5f, typeof(SpriteRenderer));
			Obj("GELanguage", lizard, typeof(SpriteRenderer), typeof(Animator));
			foreach (string eye in new[] { "EyeLeft", "EyeRight" }) Get<SpriteRenderer>(Obj(eye, lizard, typeof(SpriteRenderer))).enabled = false;
			// The road under the doors, from the right edge (where the caterpillars start) off the left one.
			At("GEInstantiateLetrisPosition", 9, y - 1.5f);
			Obj("GERoad0", At("GEGroupRoad", 0, 0)).transform.position = new Vector3(-12, y - 1.5f, 0);
			At("GEGroupPositions", 0, 0);
			At("GERightBlockUp", 8, y + 4.5f);
			At("GERightBlockDown", 8, y - 4.5f);
			Border("GEControlEnter", 0, 0, 0.2f, 10);
			Add(GameObject.Find("GEControlEnter"), typeof(ControlLetrisLengua5));
			At("GEControlExit", 0, 0);
			// Three doors over the road, one a class of word (doorAnswer 0, 1, 2); the burrow in the lower half of each.
			for (int i = 0; i < 3; i++)
			{
				var door = Get<DoorControllerLengua5>(At("GEDoorController", -5 + 4 * i, y + 2, typeof(BoxCollider2D), typeof(DoorControllerLengua5)));
				Get<BoxCollider2D>(door.gameObject).size = new Vector2(2.5f, 3);
				Get<BoxCollider2D>(door.gameObject).isTrigger = true;
				door.doorAnswer = i;
				door.GEDoor = Obj("GEDoor", door.gameObject, typeof(SpriteRenderer), typeof(Animation));
				door.GEPoster = Obj("GEPoster", door.gameObject, typeof(SpriteRenderer));
				door.Brillo = Obj("Brillo", door.gameObject, typeof(SpriteRenderer));
				door.GEBurrowPosition = Obj("GEBurrowPosition", door.gameObject, typeof(BoxCollider2D));
				door.GEBurrowPosition.transform.localPosition = new Vector3(0, -0.5f, 0);
				Get<BoxCollider2D>(door.GEBurrowPosition).size = new Vector2(0.6f, 0.6f);
				Get<BoxCollider2D>(door.GEBurrowPosition).isTrigger = true;
			}
			GameScene(Levels<LevelControllerLengua5>(l =>
			{
				l.lineFollowColliderLengua5 = Get<LineFollowColliderLengua5>(Add(l.gameObject, typeof(LineFollowColliderLengua5)));
				l.lineFollowColliderLengua5.DotPrefab = Asset("Prefabs/Lengua5/GEPositionFollowLengua5");
				l.geProgressBarTimerGame = Asset("Prefabs/Games/ProgressBarTimerGame");
				l.Letris = Asset("Prefabs/Lengua5/GELetrisLengua5");
				l.GEBee = Asset("Prefabs/Lengua5/GEBeeLengua5");
				l.FlechaSustantivosPrefab = Asset("Prefabs/Lengua5/GEFlechaLengua5");
				l.Prefab_TextoEfimero = Asset("Prefabs/Ingles/TextoEfimero");
				l.EfectoGolpePuerta = Asset("Prefabs/Games/Effect");
				l.sprtBackgroundGame = Prefabs.Art("BackgroundGame", 18, 10);
				l.letrisInstantiate = l.PuertaElegida = None<GameObject>();
				// One bee at a time (the difficulty adds its whole part); the caterpillars walk 1.5 to 3 units a second.
				l.maxBee = 0;
				l.minDifficulty = 1.5f;
				l.maxDifficulty = 3;
			}));
			// The game screen's camera marker at the level's height.
			GameObject.Find("Marker4").transform.position = new Vector3(0, y, -10);
		}
	}
}
