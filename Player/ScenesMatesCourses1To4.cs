using System;
using System.Linq;
using UnityEngine;
using static Player.Kit;

namespace Player
{
	/// <summary>The scenes of the maths games of courses 1 to 4.</summary>
	public static partial class Scenes
	{
		/// <summary>A maths game scene: the background the games measure the screen on, and the
		/// framework's frame with levels 1 to 5 of controller T, each given its own inspector values by setup.</summary>
		static GameController GameOnBackground<T>(Action<T> setup = null) where T : LevelController
		{
			Obj("fondo_level", (Transform)null, typeof(SpriteRenderer));
			return GameScene(Enumerable.Range(1, 5).Select(n => { T l = Level<T>(n); if (setup != null) setup(l); return (LevelController)l; }).ToArray());
		}

		/// <summary>Answers fall on labels; the child drives the trolley under the right one.</summary>
		static void Matematicas1c()
		{
			GameOnBackground<LevelControllerMatematicas1c>(l =>
			{
				l.geLabel = Asset("Mates/Matematicas1c/Label");
				var trolley = Obj("Trolley", l.gameObject, typeof(BoxCollider2D), typeof(Rigidbody2D), typeof(TrolleyControllerMatematicas1c));
				Get<Rigidbody2D>(trolley).isKinematic = true;
				trolley.transform.position = Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 0.1f, 10));
			});
		}

		static Sprite[] LoadedSprites(int n) { return Enumerable.Range(1, n).Select(i => Resources.Load<Sprite>("sprite" + i)).ToArray(); }

		/// <summary>Robots carrying answers show behind opening doors; the child fires the swinging controller at the right one.</summary>
		static void Matematicas2()
		{
			GameOnBackground<LevelAnswersControllerMatematicas2>(l =>
			{
				l.spriteBackGroundSky = LoadedSprites(4);
				l.spriteDoors = LoadedSprites(4);
				l.spriteDoorBackgrounds = LoadedSprites(2);
				l.GEMandoPrefab = Asset("Mates/Matematicas2/Mando");
				// Seconds of the controller's sweep, from the easiest to the hardest.
				l.minDifficulty = 6;
				l.maxDifficulty = 3;
			});
			var back = Obj("Background", (Transform)null);
			Obj("BackgroundLevel", back, typeof(SpriteRenderer));
			var doors = Obj("CollectionsDoors", back);
			for (int d = 1; d <= 15; d++) Obj("Door" + d, doors, typeof(SpriteRenderer), typeof(StatusDoor), typeof(Animation));
			for (int d = 1; d <= 3; d++) Obj("Door" + d + "Background", doors, typeof(SpriteRenderer));
			string[] robots = { "RobotIzq", "RobotCentro", "RobotDer" };
			for (int r = 0; r < 3; r++)
			{
				var robot = Obj(robots[r], doors, typeof(BoxCollider2D), typeof(NuevoRobotMatematicas2));
				robot.transform.position = new Vector3(5 * (r - 1), 0, 0);
				Get<BoxCollider2D>(robot).isTrigger = true;
				var n = Get<NuevoRobotMatematicas2>(robot);
				n.GEDoor = GameObject.Find("Door" + (r + 1));
				n.RobotDigitalAbajo = n.RobotDigitalArriba = Asset("Mates/Matematicas2/Robot");
				n.RobotAnalogicoAbajo = n.RobotAnalogicoArriba = Asset("Mates/Matematicas2/RobotAnalog");
				// The robot in front of the door is the holder's first child, as the level's lookups expect; its label
				// and the level (set again at each question) are given so that no placeholder comes before it.
				n.Robot = (GameObject)UnityEngine.Object.Instantiate(n.RobotDigitalAbajo, robot.transform);
				n.Marker = n.Robot.transform.GetChild(1).gameObject;
				n.GELevel = robot;
			}
			Obj("RelojPreguntaAnalogico", (Transform)null, typeof(ClockAnalogRobotito));
			Obj("Text", Obj("RelojPreguntaDigital", (Transform)null), typeof(TextMesh));
			Obj("TextoPregunta", (Transform)null, typeof(Animation));
			var touch = Obj("TouchZone", (Transform)null, typeof(BoxCollider2D), typeof(Rigidbody2D));
			Get<Rigidbody2D>(touch).isKinematic = true;
			touch.transform.position = Camera.main.ViewportToWorldPoint(new Vector3(0.05f, 0.05f, 10));
		}

		/// <summary>A snake steered by the finger eats the bubble with the right answer, between walls and blocks.</summary>
		static void Matematicas2b()
		{
			var places = Obj("ItemsPositions", (Transform)null);
			foreach (float x in new[] { -3.5f, -2f, 2f, 3.5f })
				foreach (float y in new[] { -1.5f, 0.5f })
					Obj("Position", places).transform.position = new Vector3(x, y, 0);
			GameOnBackground<LevelControllerMatematicas2b>(l =>
			{
				l.Snake = Asset("Mates/Matematicas2b/Snake");
				l.GESatelite = Asset("Mates/Matematicas2b/Satelite");
				l.SpritesSateliteBackground = LoadedSprites(2);
				l.sprtWalls = LoadedSprites(4);
				l.sprtBlocks = LoadedSprites(4);
				l.itemsPositions = places.transform.Cast<Transform>().Select(t => t.gameObject).ToList();
			});
			Obj("geBackGroundGame", (Transform)null, typeof(SpriteRenderer));
			var blocks = Obj("GEGroupBlocks", (Transform)null);
			// A block of levels 2 to 4 stands in the field between the bubbles; the head dies on its trigger.
			for (int b = 2; b <= 4; b++)
			{
				var block = Obj("GEBlock" + b, blocks, typeof(SpriteRenderer), typeof(BoxCollider2D));
				block.transform.position = new Vector3(0, -1.5f, 0);
				Get<BoxCollider2D>(block).isTrigger = true;
			}
			foreach (string p in new[] { "", "2", "3", "4" }) Obj("GEInstantiateSnakePosition" + p, (Transform)null).transform.position = new Vector3(-1, 0, 0);
			// The level puts each wall at an edge of the field (the top one under the question); its trigger lies outside, so a head that crashes into it dies.
			string[] walls = { "GELeftWall", "GERightWall", "GEUpWall", "GEDowntWall" };
			for (int i = 0; i < 4; i++)
			{
				var wall = Get<BoxCollider2D>(Obj(walls[i], (Transform)null, typeof(SpriteRenderer), typeof(BoxCollider2D)));
				Obj("Side", wall.gameObject, typeof(SpriteRenderer));
				wall.size = i < 2 ? new Vector2(1, 20) : new Vector2(40, 1);
				wall.offset = new[] { Vector2.left, Vector2.right, Vector2.up, Vector2.down }[i] / 2;
				wall.isTrigger = true;
			}
		}

		/// <summary>Balloons carrying answers rise into the sky; the child pops the right one, while seagulls fly by.</summary>
		static void Matematicas2c()
		{
			// Seagulls come from the left and fly right (a position named with an 'r' sends them left).
			var seagulls = Obj("SeagullLeft", (Transform)null);
			seagulls.transform.position = new Vector3(-30, 30, 0);
			GameOnBackground<LevelControllerMatematicas2c>(l =>
			{
				l.geBalloon = Asset("Mates/Matematicas2c/Balloon");
				l.geBackGroundGame = Asset("Mates/Matematicas2c/Background");
				// The sky is as wide as a screen of 1920 pixels; the camera is fitted to it.
				l.sprtBackGroundGame = new Sprite { name = "sky", rect = new Rect(0, 0, 1920, 1080) };
				l.geClouds = Asset("Mates/Matematicas2c/Clouds");
				l.seagullTemplate = Asset("Mates/Matematicas2c/Seagull");
				l.seagullGeneratePositions = new[] { seagulls.transform };
				// Seconds of a seagull's flight, from the easiest to the hardest.
				l.minDifficulty = 6;
				l.maxDifficulty = 3;
			});
			Get<BoxCollider2D>(Obj("TopBorder", (Transform)null, typeof(BoxCollider2D))).size = new Vector2(100, 1);
		}

		/// <summary>Baskets carrying answers slide across the court; the child throws the ball into the right one.</summary>
		static void Matematicas3()
		{
			GameOnBackground<LevelAnswersControllerMatematicas3Lv1>(l =>
			{
				l.GEBall = Asset("Mates/Matematicas3/GEBall");
				l.geAnswerLevel1 = Asset("Mates/Matematicas3/Basket");
				l.GERespawnEffect = Asset("Mates/Matematicas3/Respawn");
				// Seconds a basket takes across the court, from the easiest to the hardest.
				l.minDifficulty = 6;
				l.maxDifficulty = 3;
			});
			foreach (string n in new[] { "GEGroupDown", "GEBackGroundGame", "GEStartBaskets" }) Obj(n, (Transform)null, typeof(SpriteRenderer));
			// The floor (the level puts it at the viewport's 4%) has its top under the ball resting at 6%, where it catches a throw.
			var floor = Get<BoxCollider2D>(Obj("fondo-parte-inferior", (Transform)null, typeof(BoxCollider2D)));
			floor.size = new Vector2(100, 1);
			floor.offset = new Vector2(0, -0.35f);
		}

		/// <summary>Ducklings carrying answers swim by in three rows; the child shoots the right one with the slingshot.</summary>
		static void Matematicas3b()
		{
			GameOnBackground<LevelControllerMatematicas3b>(l =>
			{
				l.geSlingShoot = Asset("Mates/Matematicas3b/SlingShot");
				l.geAnswerLevel1 = Asset("Mates/Matematicas3b/Duckling");
				l.geLight = Asset("Mates/Matematicas3b/Light");
				l.sprtLightOn = new Sprite { name = "on" };
				l.sprtLightOff = new Sprite { name = "off" };
				// Seconds a duckling takes across the pond, from the easiest to the hardest.
				l.minDifficulty = 6;
				l.maxDifficulty = 3;
			});
			// The pond's view (the camera is fitted to it) and the game screen's camera marker where the level plays: the slingshot at y 13.5, the ducklings' rows above it.
			var view = Obj("GEZoneView", (Transform)null, typeof(SpriteRenderer));
			Get<SpriteRenderer>(view).sprite = new Sprite { name = "pond", rect = new Rect(0, 0, 1920, 1080) };
			view.transform.position = new Vector3(0, 15.5f, 0);
			GameObject.Find("Marker4").transform.position = new Vector3(0, 15.5f, -10);
			for (int r = 1; r <= 3; r++) Obj("GEInstantiateTarget" + r, (Transform)null).transform.position = new Vector3(5, 14.5f + r, 0);
			Obj("GEWave1", (Transform)null, typeof(SpriteRenderer));
			Obj("GEWave2", (Transform)null, typeof(SpriteRenderer));
			var obstacles = Obj("GEGroupObstacles", (Transform)null);
			for (int o = 1; o <= 3; o++) Obj("GEObstacle" + o, obstacles, typeof(SpriteRenderer));
		}

		/// <summary>A pizzeria: the child drags to the delivery robot the pizza with the portions it asks for
		/// or, in the Pizz'o'matic levels, lets the right amounts of each ingredient into the machine.</summary>
		static void Matematicas4b()
		{
			Func<string, float, float, Transform> mark = (n, x, y) => { var m = Obj(n, (Transform)null); m.transform.position = new Vector3(x, y, 0); return m.transform; };
			var second = mark("SecondPositionMarker", 0, -10);
			var starts = new[] { mark("DeliveryStart1", 8, 0.5f), mark("DeliveryStart2", 8, -1.5f) };
			var ends = new[] { mark("DeliveryEnd1", 3, 0.5f), mark("DeliveryEnd2", 3, -1.5f) };
			mark("PizzaSpawnPosition", -6, -1);
			mark("FridgeMarker", -6, 8);
			GameOnBackground<LevelControllerMatematicas4b>(l =>
			{
				l.GELevel = Asset("Mates/Matematicas4b/Kitchen");
				l.lvlSecondPositionMarker = second;
				l.deliveryBotStartPosition = starts;
				l.deliveryBotEndPosition = ends;
				l.pizzaTemplate = Asset("Mates/Matematicas4b/Pizza");
				l.deliveryBotTemplate = Asset("Mates/Matematicas4b/DeliveryBot");
				l.cleanerBotTemplate = Asset("Mates/Matematicas4b/CleanerBot");
			});
		}

		/// <summary>Picture frames carrying shapes slide along three rows; the child paints those with the shape asked for
		/// (in the cube levels, with the colour of the chosen paint cube).</summary>
		static void Matematicas4c()
		{
			GameOnBackground<LevelControllerMatematicas4c>(l =>
			{
				l.geAnswerLevel1 = Asset("Mates/Matematicas4c/Picture");
				l.geShoot = Asset("Mates/Matematicas4c/Shoot");
				l.geBolin = Asset("Mates/Matematicas4c/Bolin");
				// The shapes as the data's counters number them, and the paint of each cube.
				l.myListAnswersSprites = new[] { "circulo", "cuadrado", "triangulo", "estrella" }.Select(n => new Sprite { name = n }).ToList();
				l.myListSprtShoot = LoadedSprites(3).ToList();
				l.myListSprtFakes = LoadedSprites(2).ToList();
				l.countAnswersFails = 2;
				// Seconds a picture takes along its row, from the easiest to the hardest.
				l.minDifficulty = 6;
				l.maxDifficulty = 3;
			});
			Get<SpriteRenderer>(Obj("GEGameBackGround", (Transform)null, typeof(SpriteRenderer))).sprite = new Sprite { name = "wall", rect = new Rect(0, 0, 1920, 1080) };
			for (int r = 1; r <= 3; r++) Obj("GEInstantiateTarget" + r, (Transform)null).transform.position = new Vector3(0, 2.5f * (r - 2), 0);
			for (int c = 1; c <= 3; c++)
			{
				var cube = Obj("GECube" + c, (Transform)null, typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(Rigidbody2D), typeof(CubeControllerMatematicas4c));
				Get<Rigidbody2D>(cube).isKinematic = true;
				// Only touched: a falling picture passes it.
				Get<BoxCollider2D>(cube).isTrigger = true;
				Get<CubeControllerMatematicas4c>(cube).cube = c - 1;
				cube.transform.position = new Vector3(2 * (c - 2), -4, 0);
			}
			// Under the whole wall and wider, so every knocked-off picture falls on it and goes.
			var down = Obj("GEBlockDown", (Transform)null, typeof(BoxCollider2D));
			down.transform.position = new Vector3(0, -8, 0);
			Get<BoxCollider2D>(down).size = new Vector2(40, 1);
		}

		/// <summary>A robot opens its head: the child picks the chip with the answer from the blackboard and lets the
		/// machine's hook drop it into the hole of the robot's board.</summary>
		static void Mates4()
		{
			GameOnBackground<Level1Mates4>(l =>
			{
				l.geRobotBoard = l.geRobotBoard2 = l.geRobotBoard4 = l.geRobotBoard5 = l.geRobotBoard7 = Asset("Mates/Mates4/Board");
				l.SmallChip = l.BigChip = l.BigMediumChip = l.BigBigChip = Asset("Mates/Mates4/Chip");
				l.SmallChipHole = l.BigChipHole = Asset("Mates/Mates4/Hole");
				l.WordPosition = Asset("Mates/Mates4/WordPosition");
				l.MaquinaRecogeChipsPrefab = Asset("Mates/Mates4/Machine");
				// Seconds of the hook's sweep, from the easiest to the hardest.
				l.minDifficulty = 6;
				l.maxDifficulty = 3;
			});
			Get<SpriteRenderer>(Obj("GERiticulaGame", (Transform)null, typeof(SpriteRenderer))).sprite = new Sprite { name = "grid", rect = new Rect(0, 0, 1920, 1080) };
			Obj("GEBackGroundPause", (Transform)null);
			Obj("GECenterBlackboard", (Transform)null).transform.position = new Vector3(-3, 3, 0);
			Obj("Blackboard", (Transform)null, typeof(Animator));
			Obj("Head", Obj("Robot", (Transform)null, typeof(Animation)), typeof(Animation));
			Obj("Chest", Obj("2Robot", (Transform)null, typeof(Animation)), typeof(Animation));
			foreach (string part in new[] { "Eyes", "Mouth", "2Eyes", "2Mouth", "2Body" })
			{
				var g = Obj(part, (Transform)null);
				foreach (string face in new[] { "Normal", "Happy", "Sad", "Good", "Bad" }) Obj(face, g, typeof(SpriteRenderer));
			}
		}
	}
}
