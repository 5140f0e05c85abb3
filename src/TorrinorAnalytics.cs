using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// Torrinor analytics.
/// 
/// Envio de analyticas.
/// </summary>
public class TorrinorAnalytics : MonoBehaviour {

	private string platform;
	private string appName;
	private string m_screenResolution;
	private string m_viewportSize;
	private string m_userLanguage;
	private int userRecurrent;
	private static TorrinorAnalytics torrinorAnalytics;
	private string appVersion = "0.0.1";
	private string descriptionDevice = String.Empty;

	//Datos del dispositivo
	private string deviceName = String.Empty;
	private string deviceModel = String.Empty;
	private string deviceType = String.Empty;
	private string operatingSystem = String.Empty;
	private string deviceUniqueIdentifier = String.Empty;

	//WS Analytics
	private string url = "http://platform.example/ws/analytics-general";

	public static TorrinorAnalytics getInstance(){
		if (torrinorAnalytics == null) {
			GameObject gameObject = GameObject.Find ("GETorrinorAnalytics");

			if (gameObject == null) {
				gameObject = Instantiate(Resources.Load("Prefabs/General/GETorrinorAnalytics"),Vector3.zero, Quaternion.identity) as GameObject;
				// Instantiate names the copy with a "(Clone)" suffix; the rename lets the Find
				// above locate it by name.
				gameObject.name = "GETorrinorAnalytics";
			}
		
			torrinorAnalytics = gameObject.GetComponent<TorrinorAnalytics> ();
		}
		return torrinorAnalytics;
	}

	/// <summary>
	/// Awake este metodo esta declarado para que torrinorAnalytics permanezca durante todo el ciclo de vida de la App
	/// </summary>
	private void Awake(){
		// Keeps the cached static instance and its running request coroutines alive across scene
		// loads.
		DontDestroyOnLoad (gameObject);
	}

	void Start () {
	}

	/// <summary>
	/// Envias the open app.
	/// </summary>
	public void SendOpenApp(){

		// Get platform
		platform = SystemConfig.getInstance().GetPlatform();

		//Get the nameApp
		appName = Application.productName;

		//Get the VersionApp
		appVersion = SystemConfig.getInstance().version;

		//Get the screen resolution
		m_screenResolution = "" + Screen.width + "x" + Screen.height;

		//Get the screen resolution viewport size
		m_viewportSize = "" + Screen.currentResolution.width + "x" + Screen.currentResolution.height;

		//Get user language
		m_userLanguage = Application.systemLanguage.ToString();

		//Datos del dispositivo
		deviceName = SystemInfo.deviceName;

		deviceModel = SystemInfo.deviceModel;

		deviceType = SystemInfo.deviceType.ToString();

		operatingSystem = SystemInfo.operatingSystem;

		deviceUniqueIdentifier = SystemInfo.deviceUniqueIdentifier;

		descriptionDevice = String.Empty;

		// PlayerPrefs.GetInt returns 0 when the key is missing, so a first launch reads as a new
		// user.
		userRecurrent = PlayerPrefs.GetInt ("userRecurrent");

		//Preguntamos si es un usuario nuevo o recurrente
		if (userRecurrent == 0) {
			SendEvent ("openAppNew");

		} else {
			SendEvent ("openAppRecurrent");

		}

	}

	/// <summary>
	/// envia los datos capturados de tipo de perfil, dispositivo y eventos
	/// </summary>
	/// <param name="evento">Evento.</param>
	public void SendEvent(string evento){

		// Reads the fields that SendOpenApp fills, so an event sent before it carries appVersion
		// "0.0.1", empty device strings and unset screen and language fields.
		WWWForm form = new WWWForm();

		form.AddField("platform", platform);
		form.AddField("appName", appName);
		form.AddField("appVersion", appVersion);
		form.AddField("language", m_userLanguage);
		form.AddField("screenResolution", m_screenResolution);
		form.AddField("viewportSize", m_viewportSize);

		form.AddField("deviceUniqueIdentifier", deviceUniqueIdentifier);
		form.AddField("deviceName", deviceName);
		form.AddField("deviceModel", deviceModel);
		form.AddField("deviceType", deviceType);
		form.AddField("operatingSystem", operatingSystem);
		form.AddField("descriptionDevice", descriptionDevice);

		form.AddField("event", evento);

		WWW request = new WWW(url, form);
		// The reply is handled by a coroutine on this object, so the response is awaited without
		// blocking the caller.
		StartCoroutine(WaitForRequest(request));

	}

	private IEnumerator WaitForRequest(WWW www)
	{
		yield return www;
		
		// check for errors
		if (www.error != null) {
			// The flag is only set after a successful response, so if the first report fails, the
			// next launch sends openAppNew again.
			Debug.Log ("WWW Error: " + www.error);
		} else if (userRecurrent == 0) {
			//Guardo la perfencia del usuario Recurrente
			PlayerPrefs.SetInt ("userRecurrent", 1);
			PlayerPrefs.Save ();
		}
	}
}
