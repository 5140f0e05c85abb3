using UnityEngine;
using UnityEngine.UI;
using static Player.Kit;

namespace Player
{
	/// <summary>The alert layer (MenuAlertsUI): the generic alert panel that message, yes/no and loading alerts clone.</summary>
	public static partial class Prefabs
	{
		static void Prefabs_General_CanvasControllerAlerts(GameObject root)
		{
			var alerts = Get<MenuAlertsUI>(Add(root, typeof(Canvas), typeof(MenuAlertsUI)));
			alerts.gePanelBackGround = Obj("PanelBackGround", root, typeof(Image));
			alerts.gePanelBackGround.SetActive(false);
			var panel = Obj("PanelAlert", (Transform)null, typeof(Image), typeof(PanelAlertUI));
			var ui = Get<PanelAlertUI>(panel);
			ui.uiTextAlertTitle = Text("TextAlertTitle", panel);
			ui.uiTextAlertDescription = Text("TextAlertDescription", panel);
			ui.geButtonAlertClose = Obj("ButtonAlertClose", panel, typeof(Button));
			ui.uiButtonAlertClose = Text("Text", ui.geButtonAlertClose);
			ui.gePanelOptions = Obj("PanelOptions", panel);
			ui.geButtonAlertOption1 = Obj("ButtonAlertOption1", ui.gePanelOptions, typeof(Button));
			ui.uiButtonAlertOption1 = Text("Text", ui.geButtonAlertOption1);
			ui.geButtonAlertOption2 = Obj("ButtonAlertOption2", ui.gePanelOptions, typeof(Button));
			ui.uiButtonAlertOption2 = Text("Text", ui.geButtonAlertOption2);
			ui.geImageAlertLoading = Obj("ImageAlertLoading", panel, typeof(Image));
			ui.geImageAlertLoading.SetActive(false);
			alerts.gePanelAlert = panel;
		}
	}
}
