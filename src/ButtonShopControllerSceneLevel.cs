/*
 * Manages the level-select buy button and the shop or subscription alert. Start hides the button
 * on desktop builds and in GameCenter or Freemium mode, and in GamesPPD mode when
 * CheckIsPurchasePPD(true) is true. ShowAlertShop blocks every level button and opens either the
 * shop alert or a yes/no subscription question. The buttons stay blocked until HideAlertShop,
 * FinishPurchaseAlertShop or RequestAlert unlocks them.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ButtonShopControllerSceneLevel : MonoBehaviour, MenuAlertsUIInterface
{

	public MenuGames menuGames;
	public ButtomControllerGamesSelectLevel[] buttomControllerGamesSelectLevel;
	public CameraControllerGamesSelectLevel cameraControllerGamesSelectLevel;
	public GameObject geButtonBuy;
	/// <summary>
	/// Operation id sent with the two-button alert; RequestAlert compares against it to recognise
	/// the reply to this question.
	/// </summary>
	private int alertOperation_Subscription = 1;

	private void Start()
	{
		// PC, Mac and Linux builds skip to the else branch, which hides the buy button in every
		// mode.
		if (SystemConfig.getInstance().TipoCompilarPlataforma != SystemConfig.CompilarPlataforma.PC && SystemConfig.getInstance().TipoCompilarPlataforma != SystemConfig.CompilarPlataforma.Mac && SystemConfig.getInstance().TipoCompilarPlataforma != SystemConfig.CompilarPlataforma.Linux)
		{

			if (SystemConfig.getInstance().modeCompile == SystemConfig.ModeCompile.GamesPPD)
			{

				if (StoreController.getInstance().CheckIsPurchasePPD(true))
				{
					//Ocultado boton
					geButtonBuy.SetActive(false);
				}
			}
			else if (SystemConfig.getInstance().modeCompile == SystemConfig.ModeCompile.GameCenter || SystemConfig.getInstance().modeCompile == SystemConfig.ModeCompile.Freemium)
			{
				//Ocultado boton
				geButtonBuy.SetActive(false);
			}
		}
		else
		{
			geButtonBuy.SetActive(false);	
		}
	}

	public void ShowAlertShop()
	{

		// GamesPPD always opens the shop, and GameCenter does so only when the current player has
		// no subscription. Any other mode returns without blocking the buttons.
		if ((SystemConfig.getInstance().modeCompile == SystemConfig.ModeCompile.GamesPPD)
		    ||
		    (SystemConfig.getInstance().modeCompile == SystemConfig.ModeCompile.GameCenter &&
		     PlayerController.getInstance().dataSystem._enanoActual.Suscription == false))
		{
			
			// Sets blockButton on every level button before the alert opens. Only the unlock paths
			// below clear it.
			BlockButtons();

			if (SystemConfig.getInstance().modeCompile == SystemConfig.ModeCompile.GamesPPD)
			{
				// The shop alert controller gets a reference to this instance before it is shown.
				MenuAlertShopController.getInstance().buttonShopControllerSceneLevel = this;
				MenuAlertShopController.getInstance().ShowMenuAlertShop();
			}
			else
			{
				// Passing this and alertOperation_Subscription sends the player's answer back to
				// RequestAlert with that operation id.
				MenuAlertsUI.getInstance().ShowAlert2Buttons(LTController.getInstance().getText("alertAdviseSubscriptionGameCenterQuestion"),
					LTController.getInstance().getText("buttonYes"),
					LTController.getInstance().getText("buttonNo"),
					this,
					alertOperation_Subscription,
					null);
			}
		}
	}

	public void BlockButtons(bool hideMenu = true)
	{
		
		foreach (ButtomControllerGamesSelectLevel b in buttomControllerGamesSelectLevel)
		{
			b.blockButton = true;
		}
	}

	public void UnlockButtons()
	{
		
		foreach (ButtomControllerGamesSelectLevel b in buttomControllerGamesSelectLevel)
		{
			b.blockButton = false;
		}
	}

	public void HideAlertShop()
	{
		if (SystemConfig.getInstance().ModeDebug)
		{
			Debug.Log("HideAlertShop");
		}
		UnlockButtons();
	}

	public void FinishPurchaseAlertShop()
	{
		if (SystemConfig.getInstance().ModeDebug)
		{
			Debug.Log("FinishPurchaseAlertShop");
		}
		// Re-runs gate opening so that levels a purchase has just unlocked open without reloading
		// the scene.
		if (cameraControllerGamesSelectLevel != null)
		{
			cameraControllerGamesSelectLevel.OpenGatesByLevel();
		}
		UnlockButtons();

		//Comprobando si ha realizado la compra, para ocultar boton
		if (StoreController.getInstance().CheckIsPurchasePPD(true))
		{
			//Ocultado boton
			geButtonBuy.SetActive(false);
		}
		else
		{
			//Mostrar boton
			geButtonBuy.SetActive(true);
		}

	}

	public void RequestAlert(System.Object myobject, int operationAlert, int button)
	{

		// Replies carrying any other operation id are ignored. For the subscription question the
		// buttons unlock whatever the answer, and button 1 (Yes) also loads SceneLoginUserManager.
		if (operationAlert == alertOperation_Subscription)
		{
			UnlockButtons();
			//Yes
			if (button == 1)
			{
				SceneLoadController.getInstance().StartLoading("SceneLoginUserManager", true);
			}
		}
	}
}
