/*
 * Builds the alert-layer prefabs that the Prefabs table serves by path. Each method takes the
 * prefab's root, adds a Canvas or the controller script to it with Kit.Add, and fills the
 * controller's fields with child objects made by Kit.Obj and Kit.Text. The panels an alert copies
 * are made as roots of their own, with a null parent, so the controller reaches them only through
 * its fields. Listeners are wired here only for the notification close button and the
 * parental-gate buttons.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using static Player.Kit;

namespace Player
{
	/// <summary>The alert layer and the alerts loaded by their getInstance: messages, the parental gate, the shop, the medal.</summary>
	public static partial class Prefabs
	{
		/// <summary>MenuAlertsUI: the dark background, and the panels it copies for each alert (unregistered assets).</summary>
		static void Prefabs_General_CanvasControllerAlerts(GameObject root)
		{
			// Add returns the root itself, so Get reads the MenuAlertsUI just added; the
			// background starts inactive.
			var alerts = Get<MenuAlertsUI>(Add(root, typeof(Canvas), typeof(MenuAlertsUI)));
			alerts.gePanelBackGround = Obj("PanelBackGround", root, typeof(Image));
			alerts.gePanelBackGround.SetActive(false);

			// The (Transform)null cast picks between Obj's Transform and GameObject overloads,
			// which a bare null would make ambiguous; the panel becomes a root outside the alert
			// layer.
			var alert = Get<PanelAlertUI>(Obj("PanelAlert", (Transform)null, typeof(PanelAlertUI)));
			GameObject a = alert.gameObject;
			alert.uiTextAlertTitle = Text("TextAlertTitle", a);
			alert.uiTextAlertDescription = Text("TextAlertDescription", a);
			alert.geButtonAlertClose = Obj("ButtonAlertClose", a, typeof(Button));
			alert.uiButtonAlertClose = Text("TextButtonAlertClose", alert.geButtonAlertClose);
			alert.gePanelOptions = Obj("PanelOptions", a);
			alert.geButtonAlertOption1 = Obj("ButtonAlertOption1", alert.gePanelOptions, typeof(Button));
			alert.uiButtonAlertOption1 = Text("TextButtonAlertOption1", alert.geButtonAlertOption1);
			alert.geButtonAlertOption2 = Obj("ButtonAlertOption2", alert.gePanelOptions, typeof(Button));
			alert.uiButtonAlertOption2 = Text("TextButtonAlertOption2", alert.geButtonAlertOption2);
			// The loading image is built inactive, like the background.
			alert.geImageAlertLoading = Obj("ImageAlertLoading", a, typeof(Image));
			alert.geImageAlertLoading.SetActive(false);
			alerts.gePanelAlert = a;

			var input = Get<PanelAlertInputFieldUI>(Obj("PanelAlertInputField", (Transform)null, typeof(PanelAlertInputFieldUI)));
			GameObject i = input.gameObject;
			input.uiTextAlertTitle = Text("TextAlertInputTitle", i);
			input.uiTextAlertDescription = Text("TextAlertInputDescription", i);
			// The pin field is an InputField named InputFieldPin, so the player's "type
			// InputFieldPin TEXT" command reaches it by name.
			input.uiInputFieldPin = Get<InputField>(Obj("InputFieldPin", i, typeof(InputField)));
			input.geButtonAlertOK = Obj("ButtonAlertOK", i, typeof(Button));
			input.uiTextAlertOK = Text("TextButtonAlertOK", input.geButtonAlertOK);
			input.geButtonAlertCancel = Obj("ButtonAlertCancel", i, typeof(Button));
			input.uiTextAlertCancel = Text("TextButtonAlertCancel", input.geButtonAlertCancel);
			alerts.gePanelAlertInputField = i;

			// Child 0 is what the result alert scales up.
			var battle = Get<PanelAlertResultBattleUI>(Obj("PanelAlertResultBattle", (Transform)null, typeof(Image), typeof(PanelAlertResultBattleUI)));
			GameObject content = Obj("PanelResultBattle", battle.gameObject);
			battle.uiTextAlertLevel = Text("TextBattleLevel", content);
			battle.uiTextAlertResult = Text("TextBattleResult", content);
			// Builds the same six objects for each player, numbered by u: for u = 2 the names run
			// ImageUser2, TextUser2Name and so on through TextUser2Score, and the if sends the six
			// references to the user1 or user2 fields.
			for (int u = 1; u <= 2; u++)
			{
				GameObject user = Obj("PanelUser" + u, content);
				Image avatar = Get<Image>(Obj("ImageUser" + u, user, typeof(Image)));
				Text name = Text("TextUser" + u + "Name", user), school = Text("TextUser" + u + "School", user);
				Text rights = Text("TextUser" + u + "Rights", user), fails = Text("TextUser" + u + "Fails", user), score = Text("TextUser" + u + "Score", user);
				if (u == 1) { battle.imageUser1 = avatar; battle.uiTextUser1NameUser = name; battle.uiTextUser1School = school; battle.uiTextUser1Rights = rights; battle.uiTextUser1Fails = fails; battle.uiTextUser1Score = score; }
				else { battle.imageUser2 = avatar; battle.uiTextUser2NameUser = name; battle.uiTextUser2School = school; battle.uiTextUser2Rights = rights; battle.uiTextUser2Fails = fails; battle.uiTextUser2Score = score; }
			}
			// The close button sits under the content, so it belongs to child 0 with the rest.
			battle.geButtonAlertClose = Obj("ButtonBattleClose", content, typeof(Button));
			battle.uiTextButtonAlertClose = Text("TextButtonBattleClose", battle.geButtonAlertClose);
			alerts.gePanelAlertResultBattle = battle.gameObject;

			// The news panel slides in from above; its close button closes it.
			var note = Get<PanelAlertNotificationUI>(Obj("PanelAlertNotification", (Transform)null, typeof(AlertNotifications), typeof(PanelAlertNotificationUI)));
			note.uiTextAlertTitle = Text("TextNotificationTitle", note.gameObject);
			note.uiTextAlertDescription = Text("TextNotificationDescription", note.gameObject);
			note.geButtonClose = Obj("ButtonNotificationClose", note.gameObject, typeof(Button));
			Get<AlertNotifications>(note.gameObject).innerText = note.uiTextAlertTitle;
			// A tap on the close button goes through Button.OnPointerClick, which runs this
			// listener and so AlertNotifications.Close.
			Get<Button>(note.geButtonClose).onClick.AddListener(Get<AlertNotifications>(note.gameObject).Close);
			note.transform.localPosition = new Vector3(0, 65, 0);
			alerts.gePanelAlertNotifications = note.gameObject;
		}

		/// <summary>The parental gate: a question of three numbers in words, three slots and a keypad.</summary>
		static void Prefabs_General_CanvasControllerParentalGates(GameObject root)
		{
			// The keypad pairs each word with its index: words[3] is "tres" with number 3, and
			// ButtonNumber3 calls OnClickButtonNumber(3).
			var gate = Get<ParentalGatesUI>(Add(root, typeof(Canvas), typeof(ParentalGatesUI)));
			gate.textQuestion = Text("TextQuestion", Obj("PanelQuestion", root, typeof(Image)));
			string[] words = { "cero", "uno", "dos", "tres", "cuatro", "cinco", "seis", "siete", "ocho", "nueve" };
			for (int n = 0; n < words.Length; n++)
			{
				gate.myListCodes.Add(new ParentalGatesUI.Codes { text = words[n], number = n });
				Get<Button>(Obj("ButtonNumber" + n, root, typeof(Button))).onClick.AddListener(Digit(gate, n));
			}
			// Three answer slots, TextAnswer0 to TextAnswer2, sit directly under the root.
			for (int n = 0; n < 3; n++) gate.myListTextAnswers.Add(Text("TextAnswer" + n, root));
			Get<Button>(Obj("ButtonClear", root, typeof(Button))).onClick.AddListener(gate.OnClickButtonClear);
			Get<Button>(Obj("ButtonExit", root, typeof(Button))).onClick.AddListener(gate.OnClickButtonExit);
		}
		/// <summary>
		/// Each call makes a lambda over its own parameter. A lambda written inside the for loop
		/// would capture the single loop variable, which ends at 10 for every button.
		/// </summary>
		static UnityAction Digit(ParentalGatesUI gate, int n) { return () => gate.OnClickButtonNumber(n); }

		/// <summary>The shop alert: the panel it copies offers the subject, the course, more information and a close.</summary>
		static void Prefabs_General_GEMenuAlertShopController(GameObject root)
		{
			// The shop panel is a root object that only gePanelAlertShop points to. Its four
			// buttons get no listener here.
			var shop = Get<MenuAlertShopController>(Add(root, typeof(Canvas), typeof(MenuAlertShopController)));
			var panel = Get<PanelAlertShopUI>(Obj("PanelAlertShop", (Transform)null, typeof(PanelAlertShopUI)));
			panel.uiTextAlertDescriptionSubject = Text("TextDescriptionSubject", panel.gameObject);
			panel.uiTextAlertDescriptionCourse = Text("TextDescriptionCourse", panel.gameObject);
			panel.geButtonBuySubject = Obj("ButtonBuySubject", panel.gameObject, typeof(Button));
			panel.geButtonBuyCourse = Obj("ButtonBuyCourse", panel.gameObject, typeof(Button));
			panel.geButtonShowMore = Obj("ButtonShowMore", panel.gameObject, typeof(Button));
			panel.geButtonClose = Obj("ButtonCloseShop", panel.gameObject, typeof(Button));
			shop.gePanelAlertShop = panel.gameObject;
		}

		/// <summary>The medal alert: the medal, its shines, the label and the accept button (touched through 2D physics), and its fireworks, off until the medal has spun.</summary>
		static void Prefabs_General_GEAlertMedal(GameObject root)
		{
			// AlertMedal and FireworksController share the root, and every medal part below is a
			// child of it.
			var medal = Get<AlertMedal>(Add(root, typeof(AlertMedal), typeof(FireworksController)));
			medal.geMedal = Obj("Medal", root, typeof(SpriteRenderer));
			medal.geMedalShine = Obj("MedalShine", root, typeof(SpriteRenderer));
			medal.geShine1 = Obj("Shine1", root, typeof(SpriteRenderer));
			medal.geShine2 = Obj("Shine2", root, typeof(SpriteRenderer));
			medal.starBurst = Obj("StarBurst", root, typeof(ParticleSystem));
			medal.textLabel = Obj("TextLabel", root);
			medal.textMesTitle = Get<TextMesh>(Obj("TextTitle", medal.textLabel, typeof(TextMesh)));
			medal.buttonOk = Obj("ButtonOk", root, typeof(SpriteRenderer));
			medal.buttonOk.transform.localPosition = new Vector3(0, -3, 0);
			// The accept button's BoxCollider2D is what Physics2D.OverlapPoint finds for a point
			// tap. The kinematic Rigidbody2D keeps it from moving under gravity.
			medal.geButton = Obj("ButtonAccept", medal.buttonOk, typeof(BoxCollider2D), typeof(Rigidbody2D));
			Get<Rigidbody2D>(medal.geButton).isKinematic = true;
			medal.buttonText = Obj("TextButton", medal.buttonOk, typeof(TextMesh));
			medal.textMesButton = Get<TextMesh>(medal.buttonText);
			// The burst, the label and the OK button start inactive.
			foreach (GameObject g in new[] { medal.starBurst, medal.textLabel, medal.buttonOk }) g.SetActive(false);
			var fireworks = Get<FireworksController>(root);
			// The fireworks object is a root of its own. The controller is disabled, so Unity
			// calls none of its updates, and the player's Send skips it until something enables
			// it.
			fireworks.geFireworks = Obj("Fireworks", (Transform)null, typeof(ParticleSystem));
			fireworks.enabled = false;
		}
	}
}
