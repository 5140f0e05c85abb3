using UnityEngine;
using static Player.Kit;

namespace Player
{
	/// <summary>The prefabs of the maths games of courses 5 and 6 and of the science games.</summary>
	public static partial class Prefabs
	{
		// The level's time bar and hearts, as these games instantiate them.
		static void Prefabs_Mates13_ProgressBarTimerGame(GameObject root) { Add(root, typeof(ProgressBarTimerGameController)); }
		static void Prefabs_Mates13_HeartController(GameObject root) { Add(root, typeof(HeartsController)); }

		// Matematicas5: a falling number, the ship with the collider that catches it, a cloud.
		static void Prefabs_Matematicas5_Answer(GameObject root)
		{
			Get<Rigidbody2D>(Add(root, typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(AnswerControllerMatematicas5))).isKinematic = true;
			Get<BoxCollider2D>(root).isTrigger = true;
			Obj("answertextMatematicas5", root, typeof(TextMesh));
		}
		static void Prefabs_Matematicas5_Ship(GameObject root)
		{
			Add(root, typeof(ShipControllerMatematicas5));
			Get<BoxCollider2D>(Obj("GEShipCollider", root, typeof(BoxCollider2D))).isTrigger = true;
		}
		static void Prefabs_Matematicas5_Cloud(GameObject root) { Add(root, typeof(SpriteRenderer)); }
	}
}
