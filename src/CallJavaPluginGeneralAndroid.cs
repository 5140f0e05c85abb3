/*
 * Connects a Unity scene to an Android Java plugin through one scene object that is found or
 * spawned on demand. It holds a single Java connector, built from the current Unity activity on
 * first use. Public methods make sure that connector exists and then call the Java method of the
 * same name. Messages coming back from the plugin arrive as strings at the private receiver
 * methods, which update player storage fields, sound and pause state.
 */
using System;
using UnityEngine;

public class CallJavaPluginGeneralAndroid : MonoBehaviour
{
	static CallJavaPluginGeneralAndroid callJavaPluginGeneralAndroid;
	#region Mobile Only android

	private AndroidJavaObject javaClass = null;
	
	#endregion

	/// <summary>
	/// Read once when the component is created, so later changes to the debug mode do not affect
	/// this instance's logging.
	/// </summary>
	private bool vdebug = SystemConfig.getInstance ().ModeDebug;
	
	static CallJavaPluginGeneralAndroid() 
	{
		if (Application.platform == RuntimePlatform.Android) 
		{	

		}
	}

	/// <summary>
	/// Uses the cached component when there is one, otherwise the object found by name, otherwise a
	/// copy of the prefab. Renaming the copy lets later Find calls locate it. If the object lacks
	/// this component the cache stays null, and the next call looks it up again.
	/// </summary>
	public static CallJavaPluginGeneralAndroid getInstance() 
	{
		if (callJavaPluginGeneralAndroid == null) 
		{
			GameObject go=GameObject.Find ("GECallJavaPluginGeneralAndroid");
			if(go==null)
			{
				GameObject fab = Resources.Load("Prefabs/General/GECallJavaPluginGeneralAndroid") as GameObject;
				go = Instantiate(fab,Vector3.zero,Quaternion.identity) as GameObject;
				go.name="GECallJavaPluginGeneralAndroid";
			}

			callJavaPluginGeneralAndroid=go.GetComponent<CallJavaPluginGeneralAndroid>();

		}
		
		return callJavaPluginGeneralAndroid;
	}

	#region Mobile Only android

	void checkInstance()
	{
		// Built only once, with the current activity passed to the connector's constructor; every
		// outgoing call runs this check first.
		if (javaClass == null)
		{
			AndroidJavaClass jp = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject activity  = jp.GetStatic<AndroidJavaObject>("currentActivity");

			javaClass = new AndroidJavaObject("com.melrivex.plugingeneral.ActivityUnityConector", new object[]{activity});
		}
	}

    // This function must match on UnityCallable "appUnityreadSharedPreferences" inside Java Code of the plugin
    void appUnityReadSharedPreferences(string data)
    {
        if (vdebug) Debug.Log("On appUnityReadSharedPreferences data message: " + data);
        // Splits on single spaces and uses only the first two parts, so "key abc" sets
        // keyMobileStore to "abc", while "value a b" keeps only "a". A message with no space is
        // ignored.
        string[] lstDatasAll = data.Split(' ');
        if (lstDatasAll.Length > 1)
        {
            if (lstDatasAll[0].Equals("key"))
                PlayerController.getInstance().dataSystem.keyMobileStore = lstDatasAll[1];
            if (lstDatasAll[0].Equals("value"))
                PlayerController.getInstance().dataSystem.valueMobileStore = lstDatasAll[1];
        }
    }

    void appUnitySendStatusPhoneCall(string data)
    {
        if (vdebug) Debug.Log("On appUnitySendStatusPhoneCall data message: " + data);
        GameObject loSound = GameObject.Find("SoundManagerBackGround");
        // Falls back to a second audio object name; if neither exists, only the silence flag
        // changes.
        if (loSound == null) loSound = GameObject.Find("_AudioManager");
        // Any state other than "CALL_STATE_IDLE" is treated as an active call: it silences audio,
        // stops sounds and pauses the game menu when one exists.
        if (data.Equals("CALL_STATE_IDLE"))
        {
                SystemConfig.getInstance().ForceSilence = false;
                if (loSound != null)
                    loSound.GetComponent<AudioManager>().PlayMusica();
        }
        else
        {
            SystemConfig.getInstance().ForceSilence = true;
            if (loSound != null)
                loSound.GetComponent<AudioManager>().StopAllSounds();
            MenuGames _MenuGames = FindObjectOfType<MenuGames>();
            if (_MenuGames != null)
                _MenuGames.ForcePause();
        }
    }

    /// <summary>
    /// This receiver and the next one only log when debug is on and change no state.
    /// </summary>
    void appUnityDestroy(string data)
    {
        if (vdebug) Debug.Log("On appUnityDestroy data message: " + data);
    }

    void appUnityGetFreeDiskspace(string data)
    {
        if (vdebug) Debug.Log("On appUnityGetFreeDiskspace data message: " + data);
    }

	#endregion

	#region Functions with Java Plugin
	//Lunch App

	#region Launch App by AppPackage
	public void unityAppOpenAppPluginGeneral()
	
	{
		if (vdebug) Debug.Log("BeforeCalling Java Function : unityAppOpenAppPluginGeneral ");
		
		checkInstance();
        javaClass.Call("unityAppOpenAPPPluginGeneral", new object[] { "com.example.viewerapp" });
		
		if (vdebug) Debug.Log("This is After Calling Java Function: unityAppOpenAppPluginGeneral");
	}
	#endregion

    #region Launch App by AppFile

    public void unityAppOpenFilePluginGeneral(string vfile)
    {
        if (vdebug) Debug.Log("BeforeCalling Java Function : unityAppOpenFilePluginGeneral ");

        checkInstance();
        javaClass.Call("unityAppOpenFilePluginGeneral", new object[] { vfile });

        if (vdebug) Debug.Log("This is After Calling Java Function: unityAppOpenFilePluginGeneral");
    }

    #endregion

    #region Save in Mobile storage

    public void unityAppWriteSharedPreferencesPluginGeneral(string key, string value)
    {
        if (vdebug) Debug.Log("BeforeCalling Java Function : unityAppWriteSharedPreferencesPluginGeneral ");

        checkInstance();
        javaClass.Call("unityAppWriteSharedPreferencesPluginGeneral", new object[] { key, value });

        if (vdebug) Debug.Log("This is After Calling Java Function: unityAppWriteSharedPreferencesPluginGeneral");
    }

    #endregion

    #region Read in Mobile storage

    public void unityAppReadSharedPreferencesPluginGeneral(string key)
    {
        if (vdebug) Debug.Log("BeforeCalling Java Function : unityAppReadSharedPreferencesPluginGeneral ");

        checkInstance();
        // Returns nothing to C#; keyMobileStore and valueMobileStore change only when the plugin
        // calls appUnityReadSharedPreferences.
        javaClass.Call("unityAppReadSharedPreferencesPluginGeneral", new object[] { key });

        if (vdebug) Debug.Log("This is After Calling Java Function: unityAppReadSharedPreferencesPluginGeneral");
    }

    #endregion

    #region Destroy APP
    public void unityAppDestroy()

    {
        if (vdebug) Debug.Log("BeforeCalling Java Function : unityAppDestroy ");

        checkInstance();
        // The Java method receives one empty string as its only argument.
        javaClass.Call("unityAppDestroy", new object[] { string.Empty });

        if (vdebug) Debug.Log("This is After Calling Java Function: unityAppDestroy");
    }
    #endregion

	#endregion
}
