/*
 * Boots the app. Awake copies the inspector build settings into SystemConfig, picks the language,
 * prepares guest data outside GameCenter mode and starts language loading. Each later step arrives
 * as a callback through the implemented interfaces: FinishLoadLT requests languages, Request case
 * 1 loads player data in GameCenter mode and shows the cover, and ShowPortada(false) calls
 * LoadScene, which branches on the compile mode. In GameCenter mode a saved session goes through
 * login, user info, a second language load and maintenance info before StartGameCenter merges
 * progress and loads a scene; failures along that chain go to SceneLogin. The operation ids passed
 * out must match the switch cases that receive them.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class SceneLoad : MonoBehaviour, JugadasLevelsGeneralInterface, LTInterface, PlayerControllerInterface, WebServiceInterface
{

	/// <summary>
	/// The initializer only gives the default; the serialized inspector value replaces it, and
	/// Awake writes the field back into SystemConfig.
	/// </summary>
	public bool modeDeveloper = SystemConfig.getInstance().ModeDeveloper;
	public string bundleVersion = "2.28";
	public int bundleVersionCode = 128;

	[Space(5)]
	[Header ("ARCHIVO CONFIGURACION FREEMIUM SCENE")]
	public TextAsset asset;

    [Header("PORTADA")]
    public GameObject canvasPortada;
	public GameObject adPlaceHolder;
    public AudioManager soundManager;
	public GameObject geGalrotro;
	public GameObject geButtonPrivacy;

    [Header("CONFIGURACION APP")]
    public SystemLanguage languageAppForced;
    public string versionAppAssetsBundle;


    [Header("TIPO APP")]
    [Space(5)]
    public SystemConfig.CompilarPlataforma CompilarPlataforma = SystemConfig.CompilarPlataforma.GooglePlay;
    public SystemConfig.ModeCompile modeCompileAux = SystemConfig.ModeCompile.GameCenter;

    public bool allStoresAndroid = false;

    [Header("ZONA TESTEO BUNDLES APK")]
    [Space(5)]
    public bool loadBundlesLocal = SystemConfig.getInstance().LoadBundlesLocal;
    public string urlLoadLocalBundles = SystemConfig.getInstance().UrlLoadLocalBundles;
	//Operations
	const int operation_LT_load= 1;
	const int operation_LT_get_info_user= 2;

	/// <summary>
	/// Filled by the maintenance response in Request before StartGameCenter looks games up in it.
	/// </summary>
	List<ObjectJuego> maintenanceGames;



	void Awake()
	{
		
		SystemConfig.getInstance().TipoCompilarPlataforma = CompilarPlataforma;
        SystemConfig.getInstance().ModeDeveloper = modeDeveloper;
        SystemConfig.getInstance().modeCompile = modeCompileAux;


		SystemConfig.getInstance().version = versionAppAssetsBundle;


        // Unknown means no forced language, so the device language is used instead.
        if (languageAppForced != SystemLanguage.Unknown)
        {
            SystemConfig.getInstance().actualLanguage = LTController.getInstance().GetLanguage(LTController.GetLetterISOCodeFromSystemLanguage(languageAppForced));
        }
        else
        {
            SystemConfig.getInstance().actualLanguage = LTController.getInstance().GetLanguage(LTController.GetLetterISOCodeFromSystemLanguage(Application.systemLanguage));
        }

        SystemConfig.getInstance().LoadBundlesLocal = loadBundlesLocal;
        SystemConfig.getInstance().UrlLoadLocalBundles = urlLoadLocalBundles;

        CustomController.getInstance().IsMobile();
        GamesManager.getInstance().LoadMyListSystemGames();



		// get google analytics config
		GoogleAnalytics.getInstance ().appversion = SystemConfig.getInstance().version;

        if (SystemConfig.getInstance().modeCompile == SystemConfig.ModeCompile.Freemium)
        {
	

            // Freemium builds bind to a single game named in the stored settings, and ads are
            // requested here during startup.
            string gameName = SystemConfig.getInstance().LoadSettingsGameFreemium();
            GamesManager.getInstance().myGameSelect = GamesManager.getInstance().GetInfoGameScene(gameName);

			GoogleMobileAdsCustom.getInstance ().RequestBanner ();
			GoogleMobileAdsCustom.getInstance ().RequestInterstitial ();
            
      
			GoogleAnalytics.getInstance ().appname = "Freemium";
			GoogleAnalytics.getInstance ().profileId = "GA_PROFILE_ID_PLACEHOLDER";
        }



        // Every mode except GameCenter skips real login: fixed guest credentials are written and
        // marked as logged in before the local data load.
        if (SystemConfig.getInstance().modeCompile != SystemConfig.ModeCompile.GameCenter)
        {

            PlayerController.getInstance().dataSystem._access_token = "ACCESS_TOKEN_PLACEHOLDER";
            PlayerController.getInstance().dataSystem._login = true;
            PlayerController.getInstance().dataSystem._enanoActual.Username = "guestplayer";
            PlayerController.getInstance().dataSystem._enanoActual.Password = "PASSWORD_PLACEHOLDER";
            PlayerController.getInstance().LoadDataPPD();
        }


		// cargar idioma
		LTController.getInstance().InitLanguage(this,operation_LT_load);

		// The Galrotro platform swaps the privacy button for geGalrotro; every other platform
		// shows the privacy button.
		if (SystemConfig.getInstance ().TipoCompilarPlataforma == SystemConfig.CompilarPlataforma.Galrotro) {
			geButtonPrivacy.SetActive (false);
			geGalrotro.SetActive (true);
		} else {
			geButtonPrivacy.SetActive (true);
			geGalrotro.SetActive (false);
		}

    }
  

	void Start()
	{
    

		TorrinorAnalytics.getInstance ().SendOpenApp ();

		if (SystemConfig.getInstance ().modeCompile != SystemConfig.ModeCompile.Freemium) {
			PushNotificationsManager.getInstance();
		}

        if (SystemConfig.getInstance().modeCompile == SystemConfig.ModeCompile.GameCenter)
        {
       
            // GetString returns an empty string for a missing key, so a first run, or a version
            // change such as "1.0" to "1.1", clears the asset bundle cache.
            if (!string.Equals(versionAppAssetsBundle, PlayerPrefs.GetString("appVersion")))
            {
                Caching.CleanCache();
            }    
        }

		// Stored in every mode so the next GameCenter launch compares against it.
		PlayerPrefs.SetString("appVersion", versionAppAssetsBundle);
		PlayerPrefs.Save();



    }
    public void OnClickPrivacy()
    {
        Application.OpenURL("http://www.melrivex.com/politica-de-privacidad/");
    }

	public void ShowPortada(bool show)
	{
		canvasPortada.SetActive (show );

		if (SystemConfig.getInstance().modeCompile == SystemConfig.ModeCompile.Freemium)
		{
			
			float smartSizeAdvertising = GoogleMobileAdsCustom.getInstance().GetHeightSmartBanner();
			// The banner height is rescaled against the screen height. A 100-pixel banner on a
			// 1200-pixel screen gives 50, which becomes the image's top offset of -50.
			smartSizeAdvertising = (600 *smartSizeAdvertising )/ Screen.height;

			Vector2 offsetMax = canvasPortada.transform.GetChild(0).GetComponent<RectTransform>().offsetMax;
			// Image
			canvasPortada.transform.GetChild (0).GetComponent<RectTransform>().offsetMax = new Vector2(offsetMax.x,-smartSizeAdvertising);
	
		}

		// Showing the cover only resizes it; hiding it is what plays the sound and moves on to
		// LoadScene.
		if(show)
		{

		}
		else
		{
			soundManager.PlayFX("Siguiente");
			LoadScene();
		}

	}



    void LoadScene()
    {
        if (SystemConfig.getInstance().modeCompile == SystemConfig.ModeCompile.GameCenter)
        {
            StoreController.getInstance();
        }
        else if (SystemConfig.getInstance().modeCompile == SystemConfig.ModeCompile.GamesPPD)
        {
            StoreController.getInstance().InicializeStore();         
        }


        if (SystemConfig.getInstance().modeCompile == SystemConfig.ModeCompile.GameCenter)
        {
            // Any missing or empty saved session sends the player to the login scene. Otherwise
            // the saved pair logs in, and the reply returns as Request case 10.
            if (PlayerController.getInstance().dataSystem == null || PlayerController.getInstance().dataSystem.usernameSession == null || PlayerController.getInstance().dataSystem.usernameSession.Equals(string.Empty) || PlayerController.getInstance().dataSystem.passwordSession == null || PlayerController.getInstance().dataSystem.passwordSession.Equals(string.Empty))
            {
                SceneLoadController.getInstance().StartLoading("SceneLogin", true);
            }
            else
            {
                WebServiceController.getInstance().LoginEnano(PlayerController.getInstance().dataSystem.usernameSession, PlayerController.getInstance().dataSystem.passwordSession, this);
            }
        }
        else if (SystemConfig.getInstance().modeCompile == SystemConfig.ModeCompile.GamesPPD)
        {
            SceneLoadController.getInstance().StartLoading("SceneMain", true);
        }
        else
        {
            // The remaining modes load the selected game's levels only when online, finishing in
            // FinishLoadJugadasLevels; offline, this path does nothing further.
            InternetController.getInstance().CheckInternet((isInternet) =>
            {
                if (isInternet)
                {
                    JugadasLevelsGeneral.getInstance().LoadLevelsGameServer(GamesManager.getInstance().myGameSelect, this);
                }
            });
        }
    }



    /// <summary>
    /// A null token is ignored. An empty one loads stored data, answered in
    /// FinishOperationPlayerController. Any other value is saved as the access token before user
    /// info is requested, answered in Request case 9.
    /// </summary>
    public void SendTokenAutentificationWebGL(string token)
    {
        if (SystemConfig.getInstance().ModeDebug)
            Debug.Log("SendTokenAutentificationWebGL");


        if (token != null)
        {
            if (!token.Equals(string.Empty))
            {
                PlayerController.getInstance().dataSystem._access_token = token;

                WebServiceController.getInstance().GetUserInfo(this);
            }
            else
            {
                PlayerController.getInstance().LoadData(this);
            }
        }
    }

    #region WebServiceInterface

	/// <summary>
	/// Dispatches web service replies by operation id, as labelled in the debug logs. Only status
	/// 200 continues the chain, except in the languages case, which goes on either way.
	/// </summary>
	public void Request(System.Object myobject, int operation, int HTTP_StatusCode)
	{


        switch (operation)
        {
            case 10:


			if (SystemConfig.getInstance().ModeDebug)
				Debug.Log("Request SIOperation_LoginEnano " + HTTP_StatusCode);

                // On success, user info is fetched next and pending metrics are flushed. Any other
                // status drops the session and loads SceneLogin directly through SceneManager.
                if (HTTP_StatusCode == 200)
                {
                    WebServiceController.getInstance().GetUserInfo(this);
                    if (PlayerController.getInstance().dataSystem._enanoActual._metrics.Count > 0)
                        WebServiceController.getInstance().SendMetrics(this);

                }
                else
                {
                    PlayerController.getInstance().dataSystem._login = false;
                    PlayerController.getInstance().dataSystem._access_token = string.Empty;
                    SceneManager.LoadScene("SceneLogin");

				}

                break;
            case 9:

			if (SystemConfig.getInstance().ModeDebug)
				Debug.Log("Request SIOperation_GetInfoEnano " + HTTP_StatusCode);

                if (HTTP_StatusCode == 200)
                {

                    // Loads the language again, now under operation_LT_get_info_user, so
                    // FinishLoadLT continues with the maintenance request.
                    LTController.getInstance().InitLanguage(this, operation_LT_get_info_user);

                }
                else
                {
                    PlayerController.getInstance().dataSystem._login = false;
                    PlayerController.getInstance().dataSystem._access_token = string.Empty;
                    SceneManager.LoadScene("SceneLogin");

				}
                break;

        case 40:
            if (SystemConfig.getInstance().ModeDebug)
                Debug.Log("Request SIOperation_GetMaintenanceInfo " + HTTP_StatusCode);

            if (HTTP_StatusCode == 200)
            {
                // The payload for this operation is expected to be a List<ObjectJuego>; the cast
                // throws otherwise.
                this.maintenanceGames = (List<ObjectJuego>)myobject;

                StartGameCenter();
            }
            else
            {
                SceneManager.LoadScene("SceneLogin");
            }

        	break;
        case 1:
            if (SystemConfig.getInstance().ModeDebug)
                Debug.Log("Request SIOperation_GetLanguages " + HTTP_StatusCode);

            if (HTTP_StatusCode == 200)
            {

                List<LTController.ConfigLanguage> languagesList = (List<LTController.ConfigLanguage>)myobject;
                LTController.getInstance().UpdateListLanguages(languagesList);
            }
			// Runs whether or not the language list arrived: GameCenter mode loads player data,
			// and the cover is shown in every mode.
			if (SystemConfig.getInstance().modeCompile == SystemConfig.ModeCompile.GameCenter)
			{
				PlayerController.getInstance().LoadData(this);
			}
			ShowPortada(true);
 
            break;
        }


	}


    #endregion

    void StartGameCenter()
    {
        PushNotificationsManager.getInstance().RestartService();
        if (SystemConfig.getInstance().modeCompile == SystemConfig.ModeCompile.GameCenter)
        {
            StoreController.getInstance().CheckIsPurchaseSubscription(null);
        }

        // Manager logins go straight to the profile scene without the progress merge below.
        if (PlayerController.getInstance().dataSystem.loginUserManager)
        {
            SceneManager.LoadScene("SceneManagerProfile");
        }
        else
        {
            foreach (ObjectJuego objectJuego in GamesManager.getInstance().myListSystemGames)
            {

                ObjectJuego gameSelectSystem = objectJuego;
                // Each system game is reset to level 1 with no stars. It then takes the
                // maintenance flag, plus the saved level and stars from the first player entry
                // with the same Configtitle; games without a saved entry keep the reset values.
                gameSelectSystem.MyListTypeStars.Clear();
                gameSelectSystem.Configgamelevel = 1;

                ObjectJuego gameMaintenance = this.maintenanceGames.Find(x => x.Configtitle.Equals(gameSelectSystem.Configtitle));
                if (gameMaintenance != null)
                {
                    gameSelectSystem.IsMaintenance = gameMaintenance.IsMaintenance;
                }

                foreach (ObjectJuego gameSelect in PlayerController.getInstance().dataSystem._enanoActual.myListSystemGames)
                {
                    if (gameSelect.Configtitle.Equals(gameSelectSystem.Configtitle))
                    {
                        gameSelectSystem.Configgamelevel = gameSelect.Configgamelevel;
                        gameSelectSystem.MyListTypeStars = gameSelect.MyListTypeStars;

                        break;
                    }
                }
            }


            // Both sends pass a null callback, so their replies are not handled here.
            if (PlayerController.getInstance().dataSystem._enanoActual._metrics.Count > 0)
            {
                WebServiceController.getInstance().SendMetrics(null);
            }
            WebServiceController.getInstance().SendEnanoVariables(null);


            // Ads are requested only when SystemConfig allows them.
            if (SystemConfig.getInstance().ShowAds())
            {
                GoogleMobileAdsCustom.getInstance().RequestBanner();
                GoogleMobileAdsCustom.getInstance().RequestInterstitial();
            }

            SceneManager.LoadScene("SceneMain");
        }
    }
    #region PlayerControllerInterface

    /// <summary>
    /// Runs after player data loads. Clears the login flag and reapplies any forced language before
    /// branching on the compile mode.
    /// </summary>
    public void FinishOperationPlayerController(int operation)
    {

        PlayerController.getInstance().dataSystem._login = false;

        if (languageAppForced != SystemLanguage.Unknown)
        {
            SystemConfig.getInstance().actualLanguage = LTController.getInstance().GetLanguage(LTController.GetLetterISOCodeFromSystemLanguage(languageAppForced));
        }

        if (SystemConfig.getInstance().modeCompile != SystemConfig.ModeCompile.GameCenter)
        {
            PlayerController.getInstance().dataSystem._access_token = "ACCESS_TOKEN_PLACEHOLDER";
            PlayerController.getInstance().dataSystem._login = true;
            PlayerController.getInstance().dataSystem._enanoActual.Username = "guestplayer";
            PlayerController.getInstance().dataSystem._enanoActual.Password = "PASSWORD_PLACEHOLDER";

            // An empty installPPD preference triggers the "descarga" purchase call.
            if (PlayerPrefs.GetString("installPPD").Equals(string.Empty))
            {

                WebServiceController.getInstance().BuyPPD("descarga", null);

            }


			if (PlayerController.getInstance().dataSystem._enanoActual._metrics.Count > 0)
			{
				WebServiceController.getInstance().SendMetrics(null);
			}

            SceneLoadController.getInstance().StartLoading("SceneMain", true);
            
        }
        else
        {
            if (SystemConfig.getInstance().TipoCompilarPlataforma != SystemConfig.CompilarPlataforma.CybenoLatm)
            {
                if (Application.platform == RuntimePlatform.Android)
			    {
                    
				    // On Android, the shared preferences "key" and "value" are read through the
				    // plugin before the cover is shown.
				    CallJavaPluginGeneralAndroid.getInstance().unityAppReadSharedPreferencesPluginGeneral("key");
				    CallJavaPluginGeneralAndroid.getInstance().unityAppReadSharedPreferencesPluginGeneral("value");
           			 ShowPortada(true);
                }
                else
                {
               		ShowPortada(true);
                }
            }
            else
            {
                // es para acceder a loginfast
                PlayerController.getInstance().dataSystem.usernameSession = "demoplayer";
                // With a demo session stored, LoadScene takes the auto-login path instead of
                // opening SceneLogin.
                PlayerController.getInstance().dataSystem.passwordSession = "PASSWORD_PLACEHOLDER";
                ShowPortada(true);
            }
        }

    }
    #endregion


    #region jugadasLevelGeneralInterface
	/// <summary>
	/// Reapplies any forced language after the level load, then opens SceneLevels through the
	/// loading screen.
	/// </summary>
	public void FinishLoadJugadasLevels()
	{
		if (languageAppForced != SystemLanguage.Unknown)
		{
			SystemConfig.getInstance().actualLanguage = LTController.getInstance().GetLanguage(LTController.GetLetterISOCodeFromSystemLanguage(languageAppForced));
		}
		SceneLoadController.getInstance().StartLoading ("SceneLevels", true);
	}

    #endregion


    #region LTInterface

    /// <summary>
    /// Continues whichever chain started InitLanguage: the startup load fetches the language list,
    /// and the post-login load fetches maintenance info.
    /// </summary>
    public void FinishLoadLT(bool error, int operation)
    {
        switch (operation)
        {
        case operation_LT_load:
            WebServiceController.getInstance().GetLanguages(this);
            break;
        case operation_LT_get_info_user:   
            // para pruebas
            if (SystemConfig.getInstance().ModeDebug)
                Debug.LogWarning("<b>El lenguaje actual de este usuario es: " + SystemConfig.getInstance().actualLanguage.name + "</b>");
            
            WebServiceController.getInstance().GetMaintenanceInfo(this);
            break;
        }

    }

#endregion
}
