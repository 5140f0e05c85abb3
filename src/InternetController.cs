/*
 * Checks connectivity by requesting a web page and, on failure, shows a two-button alert that
 * either retries or quits the app. CheckInternet stores the caller's callback and runs the request
 * coroutine. It calls the callback with true only on success; on failure the callback is not
 * called but kept, so RequestAlert can retry with it. The component persists across scene loads.
 */
using UnityEngine;
using System;
using System.Collections;

public class InternetController : MonoBehaviour, MenuAlertsUIInterface
{
	/// <summary>
	/// Operation id passed to the alert and matched in RequestAlert to recognise replies to this
	/// check.
	/// </summary>
	private const int operation_check_internet = 1;

	private static InternetController internetController;
	private Action<bool> callback;

	
	// Acceso al controlador de conexion a internet de la aplicación
	public static InternetController getInstance() {
		if (internetController == null) {
			GameObject gameObject = GameObject.Find ("InternetController");
			
			if (gameObject == null) {
				gameObject = Instantiate(Resources.Load("Prefabs/General/InternetController"),Vector3.zero, Quaternion.identity) as GameObject;
				gameObject.name = "InternetController";
			}
			
			internetController = gameObject.GetComponent<InternetController> ();
		}
		
		return internetController;
	}
	
	
	/// <summary>
	/// Awake este metodo esta declarado para que InternetController permanezca durante todo el ciclo de vida de la App
	/// </summary>
	private void Awake(){
		DontDestroyOnLoad (gameObject);
	}
	
	public void CheckInternet(Action <bool> callbackAux)
	{
		callback = callbackAux;
		StartCoroutine (checkInternetConnection (((bool isConnected) =>
		                                          {
			if (!isConnected) {
				MenuAlertsUI.getInstance().ShowAlert2Buttons(LTController.getInstance().getText("checkInternet"),LTController.getInstance().getText("labelTextHelp8"),LTController.getInstance().getText("labelTextHelp1"),this,operation_check_internet,null);
			} else {
				//If the application is Freemium, it checks whether the ads are loaded
				if(SystemConfig.getInstance().modeCompile == SystemConfig.ModeCompile.Freemium){
					GoogleMobileAdsCustom.getInstance().CheckIsLoad();
				}
				callback(isConnected);
			}	
		})));

	}
	
	
	private IEnumerator checkInternetConnection(Action<bool> action){
		WWW www = new WWW ("http://google.com");
		yield return www;
		// Any non-null error from the request counts as offline; the response body is never read.
		if (www.error != null) {
			action (false);
		} else {
			action (true);
		}
	}

	public void RequestAlert(System.Object myobject, int operationAlert, int button) {
        if (operationAlert == operation_check_internet)
        {
            // Button 1 retries with the stored callback; any other button quits the application.
            if (button == 1)
            {
                CheckInternet(callback);
            }
            else
            {
                Application.Quit();
            }
        }
	}
}
