using System;
using UnityEngine;
using static Player.Kit;

namespace Player
{
	/// <summary>The English games of courses 4 to 6: each scene holds its game controller with the five levels, and the objects the level's scripts look up by name.</summary>
	public static partial class Scenes
	{
		/// <summary>The five levels of one of these games (the framework's game scene around them), each set by level, and the English audios on the camera.</summary>
		static void InglesGame<T>(Action<T> level, bool audiosByResources = false) where T : LevelController
		{
			if (audiosByResources) Add(Camera.main.gameObject, typeof(AudioSource), typeof(AudiosInglesResourcesController));
			else Get<AudiosInglesController>(Add(Camera.main.gameObject, typeof(AudioSource), typeof(AudiosInglesController))).audios = new[] { new AudioClip() };
			var levels = new LevelController[5];
			for (int i = 0; i < 5; i++)
			{
				T lc = Level<T>(i + 1);
				level(lc);
				levels[i] = lc;
			}
			GameScene(levels);
		}


		static Sprite NamedSprite(string name) { var s = Sprite.Create(null, new Rect(0, 0, 64, 64), new Vector2(32, 32)); s.name = name; return s; }
		static Sprite[] NamedSprites(int n) { var s = new Sprite[n]; for (int i = 0; i < n; i++) s[i] = NamedSprite("sprite" + i); return s; }
		static GameObject SpriteChild(string name, GameObject parent, params object[] components)
		{
			var g = Obj(name, parent, components);
			Add(g, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>().sprite = NamedSprite(name);
			return g;
		}

		/// <summary>Ingles4: the hen shoots the picked answer egg at the saucer that beams the chickens up.</summary>
		static void Ingles4()
		{
			SpriteChild("fondo_level", null);
			SpriteChild("cielo_Ingles", null).transform.localScale = new Vector3(28, 28, 1);
			SpriteChild("montes_Ingles4", null); SpriteChild("montes_Ingles2", null); SpriteChild("montes_Ingles3", null);
			Obj("GEInstantiateOvnis1", (Transform)null).transform.position = new Vector3(-6, 4, 0);
			Obj("GEInstantiateOvnis2", (Transform)null).transform.position = new Vector3(6, 4, 0);
			Obj("GEBorderTop", (Transform)null, typeof(BoxCollider2D)).transform.position = new Vector3(0, 9, 0);
			var hen = SpriteChild("GEHen", null, typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(DragShotMoverIngles4));
			hen.transform.position = new Vector3(-7.5f, -3, 0);
			Get<Rigidbody2D>(hen).isKinematic = true;
			var mover = Get<DragShotMoverIngles4>(hen);
			// Pulled back like a sling (the finger below the hen), it shoots the egg the other way; the aiming arrow grows while it aims.
			mover.minZAnglePC = -90; mover.maxZAnglePC = 90; mover.pauseOnDrag = false;
			mover.levelControllerIngles4 = None<LevelControllerIngles4>();
			mover.GEBullet = Resources.Load<GameObject>("Prefabs/Ingles4/GEBulletIngles4");
			mover.GEnewArrow = Resources.Load<GameObject>("Prefabs/Ingles4/Arrow");
			mover.GEArrow = Obj("GEArrow", hen);
			mover.GECanon = Obj("GECanon", hen);
			Obj("Ass", hen);
			Obj("GEPins", (Transform)null);
			var answers = Obj("GEGroupAnswers", (Transform)null);
			for (int i = 0; i < 4; i++)
			{
				var egg = SpriteChild("GEAnswer" + i, answers, typeof(BoxCollider2D), typeof(Rigidbody2D), typeof(AnswerControllerIngles4));
				egg.transform.position = new Vector3(-3 + 2 * i, -3, 0);
				Get<Rigidbody2D>(egg).isKinematic = true;
				Obj("Text", egg, typeof(TextMesh));
			}
			Obj("ChangeEggDetector", (Transform)null, typeof(BoxCollider2D), typeof(ChangeEggControllerIngles4)).GetComponent<BoxCollider2D>().isTrigger = true;
			Obj("NubeAnswers", (Transform)null);
			InglesGame<LevelControllerIngles4>(lc =>
			{
				lc.GEOvni = Resources.Load<GameObject>("Prefabs/Ingles4/GEOvni");
				lc.GEGroupChikens = Resources.Load<GameObject>("Prefabs/Ingles4/GEGroupChikens");
				lc.PrefabHuevoFlotante = Resources.Load<GameObject>("Prefabs/Ingles4/HuevoFlotante");
				lc.textOverEggPrefab = Resources.Load<GameObject>("Prefabs/Ingles4/TextOverEgg");
				lc.TextoEfimeroGO = Resources.Load<GameObject>("Prefabs/Ingles/TextoEfimero");
				lc.spriteBackGround = NamedSprites(4);
				lc.spriteBackGroundFloor = NamedSprites(4);
				lc.geHen = hen;
				// The aiming arrow grows and shrinks in the level's difficulty (seconds), faster when harder.
				lc.minDifficulty = 1.5f;
				lc.maxDifficulty = 0.75f;
			});
		}

		/// <summary>Ingles4b: answer words fall on parachutes into the sea; the ship sails under the right one to catch it.</summary>
		static void Ingles4b()
		{
			InglesGame<LevelControllerIngles4b>(lc =>
			{
				lc.geShip = Resources.Load<GameObject>("Prefabs/Ingles4b/Ship");
				lc.geAnswerLevel = Resources.Load<GameObject>("Prefabs/Ingles4b/Answer");
				lc.GECloud = Resources.Load<GameObject>("Prefabs/Ingles4b/Cloud");
				lc.GEEffectRightAnswer = Asset("Prefabs/Ingles/Effect");
			}, true);
			SpriteChild("fondo_level", null).transform.position = new Vector3(0, 0, 0);
			Obj("GEGroupBottom", (Transform)null);
			SpriteChild("Sky", Obj("GESkies", (Transform)null));
			Obj("questiontext", Obj("TextoBonus", (Transform)null), typeof(TextMesh));
			Obj("GEBorderLeftClouds", (Transform)null);
			foreach (string group in new[] { "GEGroupWaters", "GEGroupWatersMiddle", "GEGroupWatersBackGround" })
				Obj("Water", Obj(group, (Transform)null), typeof(MeshRenderer), typeof(ScrollControllerIngles4b));
			Obj("GEWaterMiddleRelleno", (Transform)null, typeof(MeshRenderer));
			Obj("GEBorderLeft", (Transform)null);
			Obj("GEBorderRight", (Transform)null);
			Obj("GEInstantiateBubblesWater", (Transform)null).transform.position = new Vector3(0, -3, 0);
			Obj("GEInstantiateShip", (Transform)null).transform.position = new Vector3(0, -2.5f, 0);
			Obj("GEBottomEarth", (Transform)null, typeof(BoxCollider2D)).transform.position = new Vector3(0, -6, 0);
		}

		/// <summary>Ingles4c: a row of bolins; the child picks the bolin of the asked place, then the burrow of the right word.</summary>
		static void Ingles4c()
		{
			var positions = Obj("GEBolinPositions", (Transform)null);
			for (int i = 0; i < 22; i++) Obj("Position" + i, positions).transform.position = new Vector3(-9 + 1.1f * i, -3, 0);
			InglesGame<LevelControllerIngles4c>(lc =>
			{
				lc.GELevel = Asset("Prefabs/Ingles4c/Level");
				lc.bolinTemplate = Asset("Prefabs/Ingles4c/Bolin");
				lc.geInstantiatorBurrows = Asset("Prefabs/Ingles4c/Burrows");
				lc.geInitBurrow = Asset("Prefabs/Ingles4c/InitBurrow");
				lc.geBolinPositions = positions;
			}, true);
			var back = SpriteChild("fondo_level", null, typeof(BackgroundEffectControllerIngles4c));
			back.transform.localScale = new Vector3(40, 40, 1);
			var effect = Get<BackgroundEffectControllerIngles4c>(back);
			effect.background = Get<SpriteRenderer>(back);
			effect.backgrounds = NamedSprites(4);
			effect.burrowSprites = NamedSprites(4);
		}

		/// <summary>Ingles5b: the spaceship flies into the asteroid of the right answer and avoids the others.</summary>
		static void Ingles5b()
		{
			InglesGame<LevelControllerIngles5b>(lc =>
			{
				lc.GELevel = Asset("Prefabs/Ingles5b/Level");
				lc.geSpaceShipTemplate = Asset("Prefabs/Ingles5b/SpaceShip");
				lc.geAsteroidManager = Asset("Prefabs/Ingles5b/AsteroidManager");
				lc.geAnswerManager = Asset("Prefabs/Ingles5b/AnswerManager");
				lc.backGroundPlanetTemplate = Asset("Prefabs/Ingles5b/Planet");
				lc.backGroundTextures = NamedSprites(4);
				lc.backGroundPlanetTextures = NamedSprites(2);
			}, true);
			SpriteChild("fondo_level", null);
		}

		/// <summary>Ingles5c: bolins call from the windows of a burning building; the hose puts out the fire of the right word.</summary>
		static void Ingles5c()
		{
			InglesGame<LevelControllerIngles5c>(lc =>
			{
				lc.GELevel = Asset("Prefabs/Ingles5c/Wall");
				lc.GELevelIntro = Asset("Prefabs/Ingles5c/WallIntro");
				lc.GEHose = Asset("Prefabs/Ingles5c/Hose");
				lc.GEBolin = Asset("Prefabs/Ingles5c/Bolin");
				lc.GEFire = Asset("Prefabs/Ingles5c/Fire");
			}, true);
			SpriteChild("fondo_level", null).transform.localScale = new Vector3(28, 28, 1);
			Obj("Door", (Transform)null, typeof(Animator));
			Obj("DoorBackground", (Transform)null);
		}

		/// <summary>Ingles6: the snake eats the satellites of the sentence's words in order and keeps off walls, blocks and its own tail.</summary>
		static void Ingles6()
		{
			var places = new System.Collections.Generic.List<GameObject>();
			var grid = Obj("GEItemsPositions", (Transform)null);
			for (int x = -2; x <= 2; x++)
				for (int y = -1; y <= 1; y++)
				{
					var place = Obj("Position", grid);
					// Rows between the walls that the level puts at the view's edges (the top one at its 0.8, about y 1.2 to 2.2).
					place.transform.position = new Vector3(2 * x, y - 0.5f, 0);
					places.Add(place);
				}
			InglesGame<LevelControllerIngles6>(lc =>
			{
				lc.Snake = Asset("Prefabs/Ingles6/Snake");
				lc.GESatelite = Asset("Prefabs/Ingles6/Satelite");
				lc.PopupEstrella = Asset("Prefabs/Ingles6/PopupStar");
				lc.SpritesSateliteBackground = NamedSprites(2);
				lc.itemsPositions = places;
			});
			SpriteChild("fondo_level", null);
			SpriteChild("geBackGroundGame", null);
			// The walls along the screen's edges.
			string[] walls = { "GELeftWall", "GERightWall", "GEUpWall", "GEDowntWall" };
			for (int i = 0; i < 4; i++)
			{
				var wall = Obj(walls[i], (Transform)null, typeof(BoxCollider2D));
				wall.transform.position = i < 2 ? new Vector3(i == 0 ? -9.4f : 9.4f, 0, 0) : new Vector3(0, i == 2 ? 5.5f : -5.5f, 0);
				Get<BoxCollider2D>(wall).size = i < 2 ? new Vector2(1, 12) : new Vector2(20, 1);
			}
			var blocks = Obj("GEGroupBlocks", (Transform)null);
			foreach (string block in new[] { "GEBlock", "GEBlock2", "GEBlock3", "GEBlock4" }) SpriteChild(block, blocks, typeof(BoxCollider2D)).transform.position = new Vector3(0, 2.5f, 0);
			foreach (string start in new[] { "GEInstantiateSnakePosition", "GEInstantiateSnakePosition2", "GEInstantiateSnakePosition3", "GEInstantiateSnakePosition4" })
				Obj(start, (Transform)null).transform.position = new Vector3(-3.5f, -0.5f, 0);
		}

		/// <summary>Ingles6b: the spaceship lands softly on the platform of the right word.</summary>
		static void Ingles6b()
		{
			InglesGame<LevelControllerIngles6b>(lc =>
			{
				lc.GELevel = Asset("Prefabs/Ingles6b/Level");
				lc.spaceShipTemplate = Asset("Prefabs/Ingles6b/SpaceShip");
				lc.geGUIController = Asset("Prefabs/Ingles6b/GUIController");
				lc.landingPlatformTemplate = Asset("Prefabs/Ingles6b/LandingPlatform");
				lc.floorsTemplate = new[] { Asset("Prefabs/Ingles6b/Floor") };
				lc.borderTemplate = Asset("Prefabs/Ingles6b/Border");
				// The ship falls by the level's difficulty (its gravity scale).
				lc.minDifficulty = 0.3f;
			}, true);
			SpriteChild("fondo_level", null);
			// The camera (and the game screen's marker) on the sky where the level makes the ship (y 14), over the floor it makes at 12.
			Camera.main.transform.position = GameObject.Find("Marker4").transform.position = new Vector3(0, 14, -10);
		}

		/// <summary>Ingles6c: the tank shoots the balloons of the words in order, and breaks the falling meteorites.</summary>
		static void Ingles6c()
		{
			var starts = Obj("GEInitPositions", (Transform)null);
			var ends = Obj("GEFinalPositions", (Transform)null);
			for (int i = 0; i < 3; i++)
			{
				Obj("Init" + i, starts).transform.position = new Vector3(-3 + 3 * i, 27, 0);
				Obj("Final" + i, ends).transform.position = new Vector3(-3 + 3 * i, 17, 0);
			}
			InglesGame<LevelControllerIngles6c>(lc =>
			{
				lc.GELevel = Asset("Prefabs/Ingles6c/Level");
				lc.geButtons = Asset("Prefabs/Ingles6c/Buttons");
				lc.geTank = Asset("Prefabs/Ingles6c/Tank");
				lc.geBalloonTemplate = Asset("Prefabs/Ingles6c/Balloon");
				lc.meteoriteTemplate = Asset("Prefabs/Ingles6c/Meteorite");
				lc.geInitPositions = starts;
				lc.geFinalPositions = ends;
				// The balloons fly in at the level's difficulty (their speed).
				lc.minDifficulty = 1;
				lc.maxDifficulty = 2;
			}, true);
			SpriteChild("fondo_level", null).transform.localScale = new Vector3(28, 28, 1);
			Obj("GEInstantiatedPositionTank", (Transform)null).transform.position = new Vector3(0, -3.5f, 0);
		}

		/// <summary>Ingles5: the robot walks the town's streets to the asked building (levels 3 and 4: it first fetches the helper robot).</summary>
		static void Ingles5()
		{
			InglesGame<LevelControllerIngles5>(lc =>
			{
				lc.geLevelIngles5MapA = Asset("Prefabs/Ingles5/MapA");
				lc.geLevelIngles5MapB = Asset("Prefabs/Ingles5/MapB");
				lc.GEPanel = Asset("Prefabs/Ingles5/Panel");
				lc.GEPlayer = Asset("Prefabs/Ingles5/Player");
				lc.GEBitHelp = Asset("Prefabs/Ingles5/BitHelp");
				lc.FlechaEdificio = Asset("Prefabs/Ingles5/Flecha");
				lc.plane12GE = lc.plane34GE = Asset("Prefabs/Ingles5/Plane");
				lc.GEEffectEnterBit = Asset("Prefabs/Ingles5/EffectEnterBit");
				lc.GEEffectHelp = Asset("Prefabs/Ingles/Effect");
				lc.spriteZoneOk = NamedSprite("zoneOk");
				lc.GEInstantiateBitHelp = None<GameObject>();
			});
			// The start cells (1-based x and y on the map, facing 0 right, 1 up, 2 left, 3 down), each with the
			// fewest moves to each building, found on the maps.
			var distances = Get<DistancesControllerIngles5>(Obj("DistancesControllerIngles5", (Transform)null, typeof(DistancesControllerIngles5)));
			MapsIngles5.getInstance().LoadMap1();
			var map12 = MapsIngles5.getInstance().Map;
			MapsIngles5.getInstance().LoadMap2();
			var map34 = MapsIngles5.getInstance().Map;
			distances.respawnsMap12 = new[] { Respawn5(map12, 2, 1, 2) };
			distances.respawnsMap34 = new[] { Respawn5(map34, 2, 2, 1) };
			distances.respawnsRobot = new[] { Respawn5(map34, 4, 4, 0) };
		}

		/// <summary>A start cell with the fewest moves (turns, and walks of a cell, to the corner or to the end, as the
		/// panel's buttons move the robot on the street cells) until it faces each building.</summary>
		static RespawnPoint Respawn5(System.Collections.Generic.List<InfoMapsCoordinatesXIngles5> map, int x, int y, int facing)
		{
			int[] dx = { 1, 0, -1, 0 }, dy = { 0, -1, 0, 1 };
			Func<int, int, int> cell = (cx, cy) => cy < 0 || cy >= map.Count || cx < 0 || cx >= map[cy].CoordinatesX.Count ? -2 : map[cy].CoordinatesX[cx].Answerindex;
			var moves = new int[26];
			for (int i = 0; i < moves.Length; i++) moves[i] = 99;
			var seen = new System.Collections.Generic.Dictionary<(int, int, int), int> { [(x - 1, y - 1, facing)] = 0 };
			var queue = new System.Collections.Generic.Queue<(int, int, int)>(seen.Keys);
			while (queue.Count > 0)
			{
				var (px, py, d) = queue.Dequeue();
				int n = seen[(px, py, d)], front = cell(px + dx[d], py + dy[d]);
				if (front > 0 && n < moves[front - 1]) moves[front - 1] = n;
				var next = new System.Collections.Generic.List<(int, int, int)> { (px, py, (d + 1) % 4), (px, py, (d + 3) % 4) };
				for (int walk = 0; walk < 3; walk++)
				{
					int cx = px, cy = py;
					while (cell(cx + dx[d], cy + dy[d]) == -1)
					{
						cx += dx[d]; cy += dy[d];
						if (walk == 0 || walk == 1 && map[cy].CoordinatesX[cx].Cross) break;
					}
					next.Add((cx, cy, d));
				}
				foreach (var s in next) if (!seen.ContainsKey(s)) { seen[s] = n + 1; queue.Enqueue(s); }
			}
			return new RespawnPoint { indexPosition = new Vector2(x, y), initRotation = facing, distances = moves };
		}
	}
}
