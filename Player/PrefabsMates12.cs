using UnityEngine;
using static Player.Kit;

namespace Player
{
	/// <summary>The prefabs of the maths games of courses 1 to 4 (issue 12) and their pieces.</summary>
	public static partial class Prefabs
	{
		// Matematicas1c: a falling answer label, caught by the trolley's trigger.
		static void Mates12_Matematicas1c_Label(GameObject root)
		{
			Get<BoxCollider2D>(Add(root, typeof(BoxCollider2D))).isTrigger = true;
			Obj("Text", root, typeof(TextMesh));
		}

		// Matematicas2: a robot carrying an answer (face, label, light), digital or with clock hands.
		static void Mates12_Matematicas2_Robot(GameObject root)
		{
			var t = Get<TextoMatematicas2>(Add(root, typeof(Animation), typeof(TextoMatematicas2)));
			Obj("Face", root, typeof(SpriteRenderer));
			t.Texto = Obj("Text", root, typeof(TextMesh));
			Obj("Light", root);
		}
		static void Mates12_Matematicas2_RobotAnalog(GameObject root) { Mates12_Matematicas2_Robot(root); Add(root, typeof(ClockAnalog)); }

		// Matematicas2: the swinging controller; its detector (child 2) beams up over the robot in front of it.
		static void Mates12_Matematicas2_Mando(GameObject root)
		{
			Obj("Tip", root);
			Obj("Touch", root, typeof(touchControllerMatematicas2));
			var d = Obj("Detector", root, typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(Rigidbody2D), typeof(doorDetectorControllerMates2));
			Get<BoxCollider2D>(d).isTrigger = true;
			Get<BoxCollider2D>(d).size = new Vector2(1, 60);
			Get<Rigidbody2D>(d).isKinematic = true;
		}

		// Matematicas2b: the snake, its segments (child 0 the eyes, 1 the body, 2 the border) and an answer bubble.
		static void Mates12_Matematicas2b_Snake(GameObject root)
		{
			var snake = Get<ControllerSnakeMatematicas2b>(Add(root, typeof(ControllerSnakeMatematicas2b)));
			snake.letrisSprite = new[] { new Sprite { name = "head" }, new Sprite { name = "body" }, new Sprite { name = "tail" } };
			snake.geAnswerLevel1 = Scenes.Asset("Mates12/Matematicas2b/Segment");
		}
		static void Mates12_Matematicas2b_Segment(GameObject root)
		{
			Get<Rigidbody2D>(Add(root, typeof(Animator), typeof(CircleCollider2D), typeof(Rigidbody2D))).isKinematic = true;
			Obj("EyesAgudas", root);
			Obj("Body", root, typeof(SpriteRenderer));
			Obj("Border", root, typeof(SpriteRenderer));
		}
		static void Mates12_Matematicas2b_Satelite(GameObject root)
		{
			Get<Rigidbody2D>(Add(root, typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(SateliteControllerMatematicas2b))).gravityScale = 0;
			Get<Rigidbody2D>(root).isKinematic = true;
			Obj("answertext", root, typeof(TextMesh));
			Obj("Back", root, typeof(SpriteRenderer));
		}
	}
}
