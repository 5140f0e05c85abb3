using UnityEngine;
using UnityEngine.UI;
using static Player.Kit;

namespace Player
{
	/// <summary>Small scenes of the shop, alerts and medals jobs, hosting what the shell's screens hold.</summary>
	public static partial class Scenes
	{
		/// <summary>A levels screen's shop: the buy button and two level buttons (a locked level opens the shop, or asks to
		/// subscribe), and an operator's membership bridge.</summary>
		static void SceneShop()
		{
			Obj("SoundManagerBackGround", (Transform)null, typeof(AudioSource), typeof(AudioManager));
			Obj("FeaturesController", (Transform)null, typeof(FeaturesController));
			var canvas = Obj("CanvasLevels", (Transform)null, typeof(Canvas));
			var shop = Get<ButtonShopControllerSceneLevel>(Obj("ShopController", canvas, typeof(ButtonShopControllerSceneLevel)));
			shop.geButtonBuy = Obj("ButtonBuy", canvas, typeof(Button));
			Get<Button>(shop.geButtonBuy).onClick.AddListener(shop.ShowAlertShop);
			Obj("MembershipBridge", (Transform)null, typeof(MembershipBridge));
			// The levels screen's canvas is not run here.
			var levels = Obj("CanvasSceneLevels", (Transform)null, typeof(CanvasSceneLevels));
			levels.SetActive(false);
			shop.buttomControllerGamesSelectLevel = new ButtomControllerGamesSelectLevel[2];
			for (int n = 1; n <= 2; n++)
			{
				var level = Get<ButtomControllerGamesSelectLevel>(Obj("ButtonLevel" + n, (Transform)null, typeof(BoxCollider2D), typeof(ButtomControllerGamesSelectLevel)));
				level.startLevel = n;
				level.GELaurel = Obj("Laurel", level.gameObject, typeof(SpriteRenderer));
				level.GETrophy = Obj("Trophy", level.gameObject, typeof(SpriteRenderer));
				level.ParticulasLevel5 = Obj("ParticulasLevel5", level.gameObject, typeof(ParticleSystem));
				level.finishAnimation = true;
				level.buttonShopControllerSceneLevel = shop;
				level.canvasSceneLevels = Get<CanvasSceneLevels>(levels);
				level.transform.position = new Vector3(3 * n, 0, 0);
				shop.buttomControllerGamesSelectLevel[n - 1] = level;
			}
		}
	}
}
