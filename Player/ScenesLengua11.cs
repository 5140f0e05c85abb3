using System;
using System.Linq;
using UnityEngine;
using static Player.Kit;

namespace Player
{
	/// <summary>The Spanish games of courses 4 to 6 (issue 11): their scenes around the levels.</summary>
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
	}
}
