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
	}
}
