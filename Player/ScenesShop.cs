using UnityEngine;
using UnityEngine.UI;
using static Player.Kit;

namespace Player
{
	/// <summary>Small scenes of the shop, alerts and medals jobs, hosting what the shell's screens hold.</summary>
	public static partial class Scenes
	{
		/// <summary>A levels screen's shop button (ButtonShopControllerSceneLevel): it opens the shop, or asks to subscribe.</summary>
		static void SceneShop()
		{
			Obj("SoundManagerBackGround", (Transform)null, typeof(AudioSource), typeof(AudioManager));
			var canvas = Obj("CanvasLevels", (Transform)null, typeof(Canvas));
			var shop = Get<ButtonShopControllerSceneLevel>(Obj("ShopController", canvas, typeof(ButtonShopControllerSceneLevel)));
			shop.geButtonBuy = Obj("ButtonBuy", canvas, typeof(Button));
			Get<Button>(shop.geButtonBuy).onClick.AddListener(shop.ShowAlertShop);
		}
	}
}
