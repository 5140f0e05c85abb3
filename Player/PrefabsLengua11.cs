using UnityEngine;
using static Player.Kit;

namespace Player
{
	/// <summary>The assets of the Spanish games of courses 4 to 6 (issue 11).</summary>
	public static partial class Prefabs
	{
		/// <summary>A thrown bottle: its letter over a tappable body that falls.</summary>
		static void Prefabs_Lengua4c_GEBottleLengua4c(GameObject root)
		{
			Add(root, typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(Rigidbody2D), typeof(BottleControllerLengua4c));
			Get<BoxCollider2D>(root).size = new Vector2(1, 1.5f);
			Obj("answertext", root, typeof(TextMesh));
		}
	}
}
