using System;
using System.Linq;
using UnityEngine;
using static Player.Kit;

namespace Player
{
	/// <summary>The scenes of the maths games of courses 1 to 4 (issue 12).</summary>
	public static partial class Scenes
	{
		/// <summary>The frame of a game scene: its sound, the camera's markers, the background the games
		/// measure the screen on, and the game controller with one inactive level object per level
		/// (1 to 5, level 5 the bonus one), each made by `level`, with the lives and time bar it instantiates.</summary>
		static GameController Game12(Func<int, GameObject> level)
		{
			Obj("_AudioManager", (Transform)null, typeof(AudioSource), typeof(AudioManager));
			var cam = Get<CameraControllerGames>(Obj("cameraController", (Transform)null, typeof(CameraControllerGames)));
			cam._positionMarkers = Enumerable.Range(0, 5).Select(i => Obj("Marker" + i, cam.gameObject)).ToArray();
			foreach (var m in cam._positionMarkers) m.transform.position = new Vector3(0, 0, -10);
			Obj("fondo_level", (Transform)null, typeof(SpriteRenderer));
			Obj("MenuSolutionsController", (Transform)null, typeof(MenuSolutionsController));
			var gc = Get<GameController>(Obj("GameController", (Transform)null, typeof(GameController)));
			gc.levels = Enumerable.Range(1, 5).Select(i =>
			{
				GameObject g = level(i);
				g.name = "Level" + i;
				g.SetActive(false);
				var lc = Get<LevelController>(g);
				lc.level = i;
				lc.level5Bonus = i == 5;
				foreach (var f in new[] { "GEHeartController", "progressBarTimerGame" })
				{
					var field = lc.GetType().GetField(f);
					if (field != null) field.SetValue(lc, Resources.Load(f == "GEHeartController" ? "Mates12/Hearts" : "Mates12/ProgressBar"));
				}
				return g;
			}).ToArray();
			return gc;
		}

		/// <summary>Answers fall on labels; the child drives the trolley under the right one.</summary>
		static void Matematicas1c()
		{
			Game12(i =>
			{
				var g = Obj("Level", (Transform)null, typeof(LevelControllerMatematicas1c));
				Get<LevelControllerMatematicas1c>(g).geLabel = (GameObject)Resources.Load("Mates12/Matematicas1c/Label");
				return g;
			});
			var trolley = Obj("Trolley", (Transform)null, typeof(BoxCollider2D), typeof(Rigidbody2D), typeof(TrolleyControllerMatematicas1c));
			Get<Rigidbody2D>(trolley).isKinematic = true;
			trolley.transform.position = Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 0.1f, 10));
		}

		static Sprite[] Sprites12(int n) { return Enumerable.Range(1, n).Select(i => Resources.Load<Sprite>("sprite" + i)).ToArray(); }

		/// <summary>Robots carrying answers show behind opening doors; the child fires the swinging controller at the right one.</summary>
		static void Matematicas2()
		{
			Game12(i =>
			{
				var g = Obj("Level", (Transform)null, typeof(LevelAnswersControllerMatematicas2));
				var lc = Get<LevelAnswersControllerMatematicas2>(g);
				lc.spriteBackGroundSky = Sprites12(4);
				lc.spriteDoors = Sprites12(4);
				lc.spriteDoorBackgrounds = Sprites12(2);
				lc.GEMandoPrefab = (GameObject)Resources.Load("Mates12/Matematicas2/Mando");
				return g;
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
				n.RobotDigitalAbajo = n.RobotDigitalArriba = (GameObject)Resources.Load("Mates12/Matematicas2/Robot");
				n.RobotAnalogicoAbajo = n.RobotAnalogicoArriba = (GameObject)Resources.Load("Mates12/Matematicas2/RobotAnalog");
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
	}
}
