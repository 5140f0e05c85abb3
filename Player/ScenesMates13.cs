using UnityEngine;
using static Player.Kit;

namespace Player
{
	public static partial class Scenes
	{
		/// <summary>Science2a: the answers' level template on a plain background.</summary>
		static void Science2a()
		{
			Obj("fondo_level", (Transform)null, typeof(SpriteRenderer));
			Obj("GELevelBackGround", (Transform)null, typeof(SpriteRenderer));
			GameScene(Level<LevelControllerScience2a>(1), Level<LevelControllerScience2a>(2), Level<LevelControllerScience2a>(3), Level<LevelControllerScience2a>(4), Level<LevelControllerScience2a>(5));
		}
	}
}
