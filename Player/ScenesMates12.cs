using System;
using System.Linq;
using UnityEngine;
using static Player.Kit;

namespace Player
{
	/// <summary>The scenes of the maths games of courses 1 to 4 (issue 12).</summary>
	public static partial class Scenes
	{
		/// <summary>A game scene of issue 12: the background the games measure the screen on, and the
		/// framework's frame with levels 1 to 5 of controller T, each given its own inspector values by setup.</summary>
		static GameController Game12<T>(Action<T> setup = null) where T : LevelController
		{
			Obj("fondo_level", (Transform)null, typeof(SpriteRenderer));
			return GameScene(Enumerable.Range(1, 5).Select(n => { T l = Level<T>(n); if (setup != null) setup(l); return (LevelController)l; }).ToArray());
		}

		/// <summary>Answers fall on labels; the child drives the trolley under the right one.</summary>
		static void Matematicas1c()
		{
			Game12<LevelControllerMatematicas1c>(l =>
			{
				l.geLabel = Asset("Mates12/Matematicas1c/Label");
				var trolley = Obj("Trolley", l.gameObject, typeof(BoxCollider2D), typeof(Rigidbody2D), typeof(TrolleyControllerMatematicas1c));
				Get<Rigidbody2D>(trolley).isKinematic = true;
				trolley.transform.position = Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 0.1f, 10));
			});
		}

		static Sprite[] Sprites12(int n) { return Enumerable.Range(1, n).Select(i => Resources.Load<Sprite>("sprite" + i)).ToArray(); }

		/// <summary>Robots carrying answers show behind opening doors; the child fires the swinging controller at the right one.</summary>
		static void Matematicas2()
		{
			Game12<LevelAnswersControllerMatematicas2>(l =>
			{
				l.spriteBackGroundSky = Sprites12(4);
				l.spriteDoors = Sprites12(4);
				l.spriteDoorBackgrounds = Sprites12(2);
				l.GEMandoPrefab = Asset("Mates12/Matematicas2/Mando");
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
				n.RobotDigitalAbajo = n.RobotDigitalArriba = Asset("Mates12/Matematicas2/Robot");
				n.RobotAnalogicoAbajo = n.RobotAnalogicoArriba = Asset("Mates12/Matematicas2/RobotAnalog");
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
				foreach (float y in new[] { -1.5f, 1.5f })
					Obj("Position", places).transform.position = new Vector3(x, y, 0);
			Game12<LevelControllerMatematicas2b>(l =>
			{
				l.Snake = Asset("Mates12/Matematicas2b/Snake");
				l.GESatelite = Asset("Mates12/Matematicas2b/Satelite");
				l.SpritesSateliteBackground = Sprites12(2);
				l.sprtWalls = Sprites12(4);
				l.sprtBlocks = Sprites12(4);
				l.itemsPositions = places.transform.Cast<Transform>().Select(t => t.gameObject).ToList();
			});
			Obj("geBackGroundGame", (Transform)null, typeof(SpriteRenderer));
			var blocks = Obj("GEGroupBlocks", (Transform)null);
			for (int b = 2; b <= 4; b++) Obj("GEBlock" + b, blocks, typeof(SpriteRenderer), typeof(BoxCollider2D)).transform.position = new Vector3(0, 2, 0);
			foreach (string p in new[] { "", "2", "3", "4" }) Obj("GEInstantiateSnakePosition" + p, (Transform)null).transform.position = new Vector3(-1, 0, 0);
			foreach (string w in new[] { "GELeftWall", "GERightWall", "GEUpWall", "GEDowntWall" }) Obj("Side", Obj(w, (Transform)null, typeof(SpriteRenderer)), typeof(SpriteRenderer));
		}
	}
}
