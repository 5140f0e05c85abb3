using UnityEngine;
using static Player.Kit;

namespace Player
{
	/// <summary>The prefabs of the maths games of courses 1 to 4 (issue 12) and the game pieces they share.</summary>
	public static partial class Prefabs
	{
		// The lives and the time bar the level controllers instantiate.
		static void Mates12_Hearts(GameObject root) { Add(root, typeof(HeartsController)); }
		static void Mates12_ProgressBar(GameObject root) { Add(root, typeof(ProgressBarTimerGameController)); }

		// Matematicas1c: a falling answer label, caught by the trolley's trigger.
		static void Mates12_Matematicas1c_Label(GameObject root)
		{
			Get<BoxCollider2D>(Add(root, typeof(BoxCollider2D))).isTrigger = true;
			Obj("Text", root, typeof(TextMesh));
		}
	}
}
