/*
 * Builds and sends the HTTP requests the game makes to its platform server, then turns the replies
 * into results for the caller. Each public request method fills an ObjectWebServiceRequest with
 * form parameters, HTTP method, URL and an integer operation id. It sets itself as the result
 * handler and the caller's WebServiceInterface as the final listener, then hands the request to
 * the WebServiceClient on the same GameObject. That client later calls RequestClient, which
 * switches on the operation id, updates shared player and game state held by PlayerController and
 * GamesManager, and forwards either a parsed object or the raw response together with the HTTP
 * status. Most calls append the access token that a successful LoginEnano stores in
 * PlayerController, so login has to come first, and several requests first flush queued metrics or
 * queued battle results.
 */
using UnityEngine;
using System.Collections.Generic;
using Boomlagoon.JSON;

/// <summary>
/// Singleton component that both builds requests and receives their replies. The operation id set
/// when a request is sent is the only link between that request and the branch of RequestClient
/// that handles its reply, so a new request needs a new id and a matching case.
/// </summary>
public class WebServiceController : MonoBehaviour , WebServiceClientResult {
	/// <summary>
	/// Token appended instead of the user's own token by SendRating and GetMovesGame when the build
	/// is not in the GameCenter compile mode, so those two requests can be made without a logged-in
	/// user.
	/// </summary>
	public 	const string access_token_ppd = "YOUR_PPD_ACCESS_TOKEN";
	
	/// <summary>
	/// Operation ids carried on each request and matched by the switch in RequestClient. Only their
	/// distinctness matters: C# rejects duplicate case labels, so two constants with the same value
	/// that are both used in the switch would not compile. Gaps and ordering, such as 2 and 4 being
	/// declared further down, mean nothing to this class.
	/// </summary>
	public 	const int SIOperation_GetLanguages = 1;
	public 	const int SIOperation_SendAvatarEnano = 5;
	public 	const int SIOperation_GetLogros = 6;
	public 	const int SIOperation_GetRanking = 7;
	public 	const int SIOperation_GetListStar = 8;
	public 	const int SIOperation_GetUserInfo = 9;
	public 	const int SIOperation_LoginEnano = 10;
	public 	const int SIOperation_SendMetrics = 11;
	public 	const int SIOperation_SendEnanoVariables = 12;
	public 	const int SIOperation_BuyPPD = 13;
	public 	const int SIOperation_GetListMessages = 14;
	public 	const int SIOperation_PostRemoveMessage = 15;
	public 	const int SIOperation_PostMessageReaded = 16;
	public 	const int SIOperation_PostStartBattle = 17;
	public 	const int SIOperation_PostBattleAcceptUser = 18;
	public 	const int SIOperation_PostBattleCancelUser = 19;
	public 	const int SIOperation_PostBattleResult = 20;
	public 	const int SIOperation_PostAddFriend = 21;
	public 	const int SIOperation_GetListFriends = 22;
	public 	const int SIOperation_PostDeleteFriend = 23;
	public 	const int SIOperation_PostConfirmAddFriend = 24;
	public 	const int SIOperation_PostRejectAddFriend = 25;
	public 	const int SIOperation_GetCurrentBattles = 26;
	public 	const int SIOperation_PostCancelSubscriptionClaroKids = 28;
	public 	const int SIOperation_PostRenewSubscriptionClaroKids = 29;
	public 	const int SIOperation_GetMovesGame = 30;
	
	public 	const int SIOperation_PostCancelSubscriptionMovistarLatm = 31;
	public 	const int SIOperation_PostRenewSubscriptionMovistarLatm = 32;
	public 	const int SIOperation_PostCancelSubscriptionNaranya = 33;
	public 	const int SIOperation_PostRenewSubscriptionNaranya = 34;
	public 	const int SIOperation_PostRegisterNewProfile = 35;
	public 	const int SIOperation_PostEditProfile = 36;
	public 	const int SIOperation_PostDeleteProfile = 37;
	public 	const int SIOperation_PostModifyUserManager = 38;
	public 	const int SIOperation_RegisterUserManager = 2;
	public 	const int SIOperation_PostSubscriptionStore = 4;
	
	public 	const int SIOperation_PostSendRate = 39;
	public 	const int SIOperation_GetMaintenanceInfo = 40;
	public 	const int SIOperation_PostChangeLanguage = 41;


	
	/// <summary>
	/// Ids from 100 up belong to the subscription-check requests, whose replies RequestClient
	/// forwards raw to the listener.
	/// </summary>
	public 	const int SIOperation_GetDocomoCheckSubscriptionVodafoneAndOthers = 100;
	public 	const int SIOperation_GetDocomoCheckSubscriptionEmocion = 101;
	public 	const int SIOperation_GetDocomoCheckSubscriptionWithBridgeToken = 102;
	

	/// <summary>
	/// Transport component taken from the same GameObject in Start. Every send path fetches it
	/// again when it is still null, because a request can be made before Start has run, for example
	/// in the same frame in which getInstance instantiated the prefab.
	/// </summary>
	private WebServiceClient webServiceClient = null;
	
	/// <summary>
	/// Client credentials and grant type that LoginEnano posts along with the user's name and
	/// password. The grant type value password is the OAuth flow in which user credentials are
	/// exchanged for an access token.
	/// </summary>
	private string _client_id = "YOUR_CLIENT_ID";
	private string _client_secret = "YOUR_CLIENT_SECRET";
	private string _gran_type = "password";
	
	private string _urlGetLanguages = "ws/config-languages"; //devuelve la configuración de los idiomas disponible

	private string _urlLogin = "oauth/v2/token"; //Devuelve el access token

	/// <summary>
	/// Paths that end in access_token= expect the token to be concatenated straight after them. Any
	/// further query parameters are then added with &amp;, as GetLogrosEnano does with &amp;enano=.
	/// </summary>
	private string _urlMetrics = "api/set-metricas?access_token=";
	private string _urlRequestUserInfo = "api/get-user-info?access_token="; //Devuelve la info del usuario
	private string _urlSetAvatar = "api/set-avatar?access_token=";
	private string _urlGetListStar = "api/get-list-star?access_token="; //obtiene la lista de niveles del usuario
	private string _urlGetLogros = "api/get-logros?access_token="; //obtiene la lista de logros del usuario
	private string _urlGetRanking= "api/get-ranking?access_token="; //obtiene la lista de ranking
	private string _urlGetListMessages = "api/mensajeria/list-mensajes?access_token="; //Devuelve la lista de mensajes
	private string _urlPostRemoveMessage = "api/mensajeria/remove-mensajes?access_token=";
	private string _urlPostMessageReaded = "api/mensajeria/read-mensajes?access_token=";

	private string _urlPostChangeLanguage = "api/changeLanguage?access_token=";

	private string _urlSetUserVariables = "api/set-user-variables?access_token=";
	private string _urlBuyPPD = "api/inapp?access_token=";
	private string _urlPostStartBattle  = "api/battles/start-battle?access_token=";
	private string _urlPostBattleAcceptUser = "api/battles/acept-battle?access_token=";
	private string _urlPostBattleCancelUser = "api/battles/cancel-battle?access_token=";	
	private string _urlPostBattleResult = "api/battles/result-battle?access_token=";
	private string _urlGetCurrentBattles = "api/battles/current-battles?access_token=";
	private string _urlPostAddFriend = "api/add-user-friend?access_token=";
	private string _urlPostDeleteFriend = "api/delete-user-friend?access_token=";
	private string _urlGetListFriends = "api/list-user-friend?access_token=";
	private string _urlPostConfirmAddFriend = "api/accept-user-friend?access_token=";
	private string _urlPostRejectAddFriend = "api/reject-user-friend?access_token=";

	private string _urlPostSendRate = "api/rating/new?access_token=";
	
	private string _urlRequestMaintenanceInfo = "api/get-maintenance-info?access_token=";
	
	private string _urlPostCancelSubscriptionNaranya = "api/naranyaSuscancel?access_token=";
	private string _urlPostRenewSubscriptionNaranya = "api/naranyaSusrenove?access_token=";
	
	private string _urlGetMovesGame = "api/JugadasJson?access_token=";
	
	private string _urlPostRegisterNewProfile = "api/registroext/player/new?access_token=";
	private string _urlPostEditProfile = "api/registroext/player/edit?access_token=";
	private string _urlPostDeleteProfile = "api/registroext/player/delete?access_token=";
	private string _urlPostModifyUserManager = "api/registroext/father/edit?access_token=";
	/// <summary>
	/// Unlike the api paths, this path has no token slot. RegisterUserManager joins it to UrlServer
	/// and adds nothing after it.
	/// </summary>
	private string _urlRegisterUserManager = "registroext/father/new";
	private string _urlPostSubscriptionUserManager = "api/post-subscription-user?access_token=";
	
	
	/// <summary>
	/// These two strings are used as the whole request URL. No UrlServer prefix and no token are
	/// added to them.
	/// </summary>
	private string _urlGetDocomoCheckSubscriptionVodafoneAndOthers= "http://vo.subscriptions.example/subscribe_status/external?returnurl=http://platform.example/subscriptions/callback/json";
	private string _urlGetDocomoCheckSubscriptionEmocion= "http://em.subscriptions.example/subscribe_status/external?returnurl=http://platform.example/subscriptions/callback/json";
	private string _urlGetDocomoCheckSubscriptionWithBridgeToken= "subscriptions/callback/json";

	/// <summary>
	/// Read once, when the component is constructed. Branches that test this field ignore any later
	/// change to SystemConfig.ModeDebug, while the checks that read ModeDebug directly follow the
	/// current value.
	/// </summary>
	private bool debugMode = SystemConfig.getInstance().ModeDebug;

	private static WebServiceController webServiceController = null;
	/// <summary>
	/// Lazy singleton lookup. It returns the cached component if there is one; otherwise it finds
	/// the scene object named webServiceController; otherwise it instantiates the prefab from
	/// Resources. The prefab must carry this component (and a WebServiceClient), or the cached
	/// value stays null and every caller receives null.
	/// </summary>
	public static WebServiceController getInstance()
	{
		if(webServiceController == null) 
		{	
			GameObject result = GameObject.Find("webServiceController");
			if(result == null) 
			{
				// Instantiate names the copy with a (Clone) suffix. The name is reset right after
				// so that a later GameObject.Find by name finds this object and does not create a
				// second one.
				result = Instantiate(Resources.Load("Prefabs/General/webServiceController"), Vector3.zero, Quaternion.identity) as GameObject;
				result.name = "webServiceController";
			}
			webServiceController = result.GetComponent<WebServiceController>();
		}
		return webServiceController;
	}
	
	private void Start()
	{
		// Caches the transport. Request methods repeat this lookup themselves in case they run
		// before Start.
		webServiceClient = this.GetComponent<WebServiceClient>();
	}

	/**
	 * Petición que trae el idioma de ajustes del sistema.
	 **/
	public void GetLanguages(WebServiceInterface webServiceInterface){
		
		// A token-free GET with no body, so it can run before login. On a 200 reply RequestClient
		// parses the body into a list of language configs; on any other status it passes the raw
		// response.
		ObjectWebServiceRequest objectWebServiceRequest = new ObjectWebServiceRequest();
		//parámetros a enviar
		objectWebServiceRequest.requestParams = string.Empty;
		objectWebServiceRequest.httpMethod = WebServiceClient.httpMethodType.HTTP_METHOD_GET;
		
		//DESDE SYSTEM CONFIG CON EL ENTORNO EN EL QUE ESTAMOS
		objectWebServiceRequest.url = SystemConfig.getInstance().UrlServer+""+_urlGetLanguages;
		
		objectWebServiceRequest.operation = SIOperation_GetLanguages;
		objectWebServiceRequest.webServiceClientResult = this;
		objectWebServiceRequest.webServiceInterface = webServiceInterface;

		if(SystemConfig.getInstance().ModeDebug)Debug.Log("GetLanguages ");
		if(webServiceClient == null)
		{
			webServiceClient = this.GetComponent<WebServiceClient>();
		}
		// The second argument is true only in LoginEnano; every other request in this class passes
		// false.
		this.webServiceClient.SendRequest (objectWebServiceRequest, false);	
	}

	/**
	 * Petición que envia al servidor que se ha comprado PPD
	 **/
	public void BuyPPD(string idPPD, WebServiceInterface webServiceInterface){

		// Queued metrics are flushed first whenever the user is logged in. Unlike the read
		// requests further down, this check looks at the login flag and not at the metrics count.
		if(PlayerController.getInstance().dataSystem._login){			
			SendMetrics(null);
		}
		
		if(SystemConfig.getInstance().ModeDebug)Debug.Log("BuyPPD "+idPPD);
		
		Dictionary<string, string> paramsSend = new Dictionary<string, string>();
		paramsSend.Add("inapp", idPPD);
		// installPPD holds the identifier that an earlier purchase reply returned. Until one has
		// been stored, identificador is sent empty, and the BuyPPD branch of RequestClient saves
		// the server's value from the first 200 reply that contains one.
		if(!PlayerPrefs.GetString("installPPD").Equals(string.Empty)){
			paramsSend.Add("identificador", PlayerPrefs.GetString("installPPD"));
		} else {
			paramsSend.Add("identificador", string.Empty);
		}
		// Example body: inapp x1, no stored identifier and store ios give
		// &inapp=x1&identificador=&store=ios, with the pairs in the order the dictionary
		// enumerates its keys.
		paramsSend.Add("store", SystemConfig.getInstance().GetPlatform());
		
		string paramsString = ConvertDictionaryToString(paramsSend);
		
		ObjectWebServiceRequest objectWebServiceRequest = new ObjectWebServiceRequest();
		//parámetros a enviar
		objectWebServiceRequest.requestParams = paramsString;
		objectWebServiceRequest.httpMethod = WebServiceClient.httpMethodType.HTTP_METHOD_POST;
		
		//DESDE SYSTEM CONFIG CON EL ENTORNO EN EL QUE ESTAMOS
		objectWebServiceRequest.url = SystemConfig.getInstance().UrlServer+""+_urlBuyPPD+ PlayerController.getInstance().dataSystem._access_token;
		
		objectWebServiceRequest.operation = SIOperation_BuyPPD;
		objectWebServiceRequest.webServiceClientResult = this;
		objectWebServiceRequest.webServiceInterface = webServiceInterface;
		if(webServiceClient == null){
			webServiceClient = this.GetComponent<WebServiceClient>();
		}
		this.webServiceClient.SendRequest (objectWebServiceRequest, false);	
	}

	/**
	 * Petición de login de enano
	 **/
	public void LoginEnano(string userInput, string passwordInput, WebServiceInterface webServiceInterface){

		if(SystemConfig.getInstance().ModeDebug)Debug.Log("LoginEnano "+userInput);
		
		// Form body for the token endpoint: user credentials plus the fixed client credentials and
		// grant type from the fields above. With user u and password p it begins
		// &username=u&password=p&client_id=…, and every value is URL-escaped by EscapeParam.
		Dictionary<string, string> paramsSend = new Dictionary<string, string>();
		paramsSend.Add("username", userInput);
		paramsSend.Add("password", passwordInput);
		paramsSend.Add("client_id", _client_id);
		paramsSend.Add("client_secret", _client_secret);
		paramsSend.Add("grant_type", _gran_type);
		
		string paramsString = ConvertDictionaryToString(paramsSend);
		
		ObjectWebServiceRequest objectWebServiceRequest = new ObjectWebServiceRequest();
		//parámetros a enviar
		objectWebServiceRequest.requestParams = paramsString;
		objectWebServiceRequest.httpMethod = WebServiceClient.httpMethodType.HTTP_METHOD_POST;
		
		//DESDE SYSTEM CONFIG CON EL ENTORNO EN EL QUE ESTAMOS
		objectWebServiceRequest.url = SystemConfig.getInstance().UrlServer+""+_urlLogin ;
		
		objectWebServiceRequest.operation = SIOperation_LoginEnano;
		objectWebServiceRequest.webServiceClientResult = this;
		objectWebServiceRequest.webServiceInterface = webServiceInterface;
		if(webServiceClient == null){
			webServiceClient = this.GetComponent<WebServiceClient>();
		}
		// The only request sent with true as the second argument.
		this.webServiceClient.SendRequest (objectWebServiceRequest, true);	
	}

	/**
	 * Petición que trae los logros del enano actual
	 **/
	public void GetLogrosEnano(WebServiceInterface webServiceInterface){
		
		// Queued metrics for the current enano are sent ahead of this read. SendMetrics gets a
		// null listener because its branch in RequestClient never calls a listener. It handles its
		// own reply, including clearing the metrics on 200.
		if(PlayerController.getInstance().dataSystem._enanoActual._metrics.Count > 0){			
			SendMetrics(null);
		}
		
		ObjectWebServiceRequest objectWebServiceRequest = new ObjectWebServiceRequest();
		//parámetros a enviar
		objectWebServiceRequest.requestParams = string.Empty;
		objectWebServiceRequest.httpMethod = WebServiceClient.httpMethodType.HTTP_METHOD_GET;
		
		//DESDE SYSTEM CONFIG CON EL ENTORNO EN EL QUE ESTAMOS
		objectWebServiceRequest.url = SystemConfig.getInstance().UrlServer+""+_urlGetLogros+ PlayerController.getInstance().dataSystem._access_token+"&enano="+PlayerController.getInstance().dataSystem._enanoActual.Id.ToString();
		
		
		objectWebServiceRequest.operation = SIOperation_GetLogros;
		objectWebServiceRequest.webServiceClientResult = this;
		objectWebServiceRequest.webServiceInterface = webServiceInterface;

		if(SystemConfig.getInstance().ModeDebug)Debug.Log("GetLogrosEnano ");
		if(webServiceClient == null)
		{
			webServiceClient = this.GetComponent<WebServiceClient>();
		}
		this.webServiceClient.SendRequest (objectWebServiceRequest, false);	
	}
	
	
	/**
	 * Petición que a partir del token devuelve la info de usuario e hijo
	 **/
	public void GetUserInfo(WebServiceInterface webServiceInterface){
		
		// Metrics are flushed only when the current enano has queued entries, so _enanoActual must
		// already be set before this call.
		if(PlayerController.getInstance().dataSystem._enanoActual._metrics.Count > 0){			
			SendMetrics(null);
		}
		
		ObjectWebServiceRequest objectWebServiceRequest = new ObjectWebServiceRequest();
		//parámetros a enviar
		objectWebServiceRequest.requestParams = string.Empty;
		objectWebServiceRequest.httpMethod = WebServiceClient.httpMethodType.HTTP_METHOD_GET;
		
		//DESDE SYSTEM CONFIG CON EL ENTORNO EN EL QUE ESTAMOS
		objectWebServiceRequest.url = SystemConfig.getInstance().UrlServer+""+_urlRequestUserInfo+ PlayerController.getInstance().dataSystem._access_token;
		objectWebServiceRequest.operation = SIOperation_GetUserInfo;
		objectWebServiceRequest.webServiceClientResult = this;
		objectWebServiceRequest.webServiceInterface = webServiceInterface;


		if(SystemConfig.getInstance().ModeDebug)Debug.Log("GetUserInfo ");
		if(webServiceClient == null)
		{
			webServiceClient = this.GetComponent<WebServiceClient>();
		}
		this.webServiceClient.SendRequest (objectWebServiceRequest, false);	
	}

	/**
	 * Petición que a partir del token devuelve la info de el estado de mantenimiento
	 **/
	public void GetMaintenanceInfo(WebServiceInterface webServiceInterface){
		
		// Same metrics flush as the other reads. This must run with a current enano in place,
		// since its metrics list is read before any request is made.
		if(PlayerController.getInstance().dataSystem._enanoActual._metrics.Count > 0){			
			SendMetrics(null);
		}
		
		ObjectWebServiceRequest objectWebServiceRequest = new ObjectWebServiceRequest();
		//parámetros a enviar
		objectWebServiceRequest.requestParams = string.Empty;
		objectWebServiceRequest.httpMethod = WebServiceClient.httpMethodType.HTTP_METHOD_GET;
		
		//DESDE SYSTEM CONFIG CON EL ENTORNO EN EL QUE ESTAMOS
		objectWebServiceRequest.url = SystemConfig.getInstance().UrlServer+""+_urlRequestMaintenanceInfo+ PlayerController.getInstance().dataSystem._access_token;
		objectWebServiceRequest.operation = SIOperation_GetMaintenanceInfo;
		objectWebServiceRequest.webServiceClientResult = this;
		objectWebServiceRequest.webServiceInterface = webServiceInterface;
		
		if(SystemConfig.getInstance().ModeDebug)Debug.Log("GetMaintenanceInfo ");
		if(webServiceClient == null)
		{
			webServiceClient = this.GetComponent<WebServiceClient>();
		}
		this.webServiceClient.SendRequest (objectWebServiceRequest, false);	
	}

	/**
	 * Petición que trae el ranking semanal
	 **/
	public void GetRanking(WebServiceInterface webServiceInterface){
		
		if(PlayerController.getInstance().dataSystem._enanoActual._metrics.Count > 0){			
			SendMetrics(null);
		}
		Dictionary<string, string> paramsSend = new Dictionary<string, string>();
		// The course number becomes a text label. For example, CourseSelect 3 gives curso=3º
		// Primaria before escaping, and the escaped label is sent as the POST body.
		paramsSend.Add("curso", GamesManager.getInstance().CourseSelect+"º Primaria");
		string paramsString = ConvertDictionaryToString(paramsSend);
		
		ObjectWebServiceRequest objectWebServiceRequest = new ObjectWebServiceRequest();
		//parámetros a enviar
		objectWebServiceRequest.requestParams = paramsString;
		objectWebServiceRequest.httpMethod = WebServiceClient.httpMethodType.HTTP_METHOD_POST;
		
		//DESDE SYSTEM CONFIG CON EL ENTORNO EN EL QUE ESTAMOS
		objectWebServiceRequest.url = SystemConfig.getInstance().UrlServer+""+_urlGetRanking+ PlayerController.getInstance().dataSystem._access_token;
		objectWebServiceRequest.operation = SIOperation_GetRanking;
		objectWebServiceRequest.webServiceClientResult = this;
		objectWebServiceRequest.webServiceInterface = webServiceInterface;


		if(SystemConfig.getInstance().ModeDebug)Debug.Log("GetRanking ");
		if(webServiceClient == null)
		{
			webServiceClient = this.GetComponent<WebServiceClient>();
		}
		this.webServiceClient.SendRequest (objectWebServiceRequest, false);	
	}

	/**
	 * Petición que trae las estrellas obtenidas por el hijo
	 **/
	public void GetListStar(WebServiceInterface webServiceInterface){
		
		// Metrics are flushed before star data is fetched. SendMetrics also calls this method with
		// a null listener after a successful metrics reply, so a refresh follows each accepted
		// batch.
		if(PlayerController.getInstance().dataSystem._enanoActual._metrics.Count > 0){			
			SendMetrics(null);
		}
		
		// GET with an empty body. The enano id travels in the query string built below.
		string paramsString = string.Empty;
		
		ObjectWebServiceRequest objectWebServiceRequest = new ObjectWebServiceRequest();
		//parámetros a enviar
		objectWebServiceRequest.requestParams = paramsString;
		objectWebServiceRequest.httpMethod = WebServiceClient.httpMethodType.HTTP_METHOD_GET;
		
		//DESDE SYSTEM CONFIG CON EL ENTORNO EN EL QUE ESTAMOS
		objectWebServiceRequest.url = SystemConfig.getInstance().UrlServer+""+_urlGetListStar+ PlayerController.getInstance().dataSystem._access_token+"&enano="+PlayerController.getInstance().dataSystem._enanoActual.Id.ToString();
		objectWebServiceRequest.operation = SIOperation_GetListStar;
		objectWebServiceRequest.webServiceClientResult = this;
		objectWebServiceRequest.webServiceInterface = webServiceInterface;

		if(SystemConfig.getInstance().ModeDebug)Debug.Log("GetListStar ");
		if(webServiceClient == null)
		{
			webServiceClient = this.GetComponent<WebServiceClient>();
		}
		this.webServiceClient.SendRequest (objectWebServiceRequest, false);	
	}

	/**
	 * Petición que envía las métricas
	 **/
	public void SendMetrics(WebServiceInterface webServiceInterface){
		
		// getMetricsJSON is read here for the log and again below for the body. Both reads see the
		// same queued metrics unless they change in between.
		if(debugMode)Debug.Log("SendMetrics "+PlayerController.getInstance().getMetricsJSON());
		
		ObjectWebServiceRequest objectWebServiceRequest = new ObjectWebServiceRequest();
		//parámetros a enviar
		objectWebServiceRequest.requestParams = PlayerController.getInstance().getMetricsJSON();
		objectWebServiceRequest.typeSend = ObjectWebServiceRequest.TypeSend.Json;
		objectWebServiceRequest.httpMethod = WebServiceClient.httpMethodType.HTTP_METHOD_POST;
		
		//DESDE SYSTEM CONFIG CON EL ENTORNO EN EL QUE ESTAMOS
		objectWebServiceRequest.url = SystemConfig.getInstance().UrlServer+""+_urlMetrics + PlayerController.getInstance().dataSystem._access_token;
		objectWebServiceRequest.operation = SIOperation_SendMetrics;
		objectWebServiceRequest.webServiceClientResult = this;
		objectWebServiceRequest.webServiceInterface = webServiceInterface;
		if(webServiceClient == null)
		{
			webServiceClient = this.GetComponent<WebServiceClient>();
		}
		this.webServiceClient.SendRequest (objectWebServiceRequest, false);	
	}

	/**
	 * Petición que envía el avatar seleccionado a la plataforma
	 **/
	public void PostUserSendAvatar(string avatarUrl, WebServiceInterface webServiceInterface){
		
		// The avatar value is sent as given, escaped, together with the current enano id. The
		// listener receives the raw reply.
		Dictionary<string, string> paramsSend = new Dictionary<string, string>();
		paramsSend.Add("avatar", avatarUrl);
		paramsSend.Add("enano", PlayerController.getInstance().dataSystem._enanoActual.Id.ToString());
		string paramsString = ConvertDictionaryToString(paramsSend);
		
		ObjectWebServiceRequest objectWebServiceRequest = new ObjectWebServiceRequest();
		//parámetros a enviar
		objectWebServiceRequest.requestParams = paramsString;
		objectWebServiceRequest.httpMethod = WebServiceClient.httpMethodType.HTTP_METHOD_POST;
		
		//DESDE SYSTEM CONFIG CON EL ENTORNO EN EL QUE ESTAMOS
		objectWebServiceRequest.url = SystemConfig.getInstance().UrlServer+""+_urlSetAvatar+ PlayerController.getInstance().dataSystem._access_token;
		objectWebServiceRequest.operation = SIOperation_SendAvatarEnano;
		objectWebServiceRequest.webServiceClientResult = this;
		objectWebServiceRequest.webServiceInterface = webServiceInterface;

		if(SystemConfig.getInstance().ModeDebug)Debug.Log("PostUserSendAvatar ");
		if(webServiceClient == null)
		{
			webServiceClient = this.GetComponent<WebServiceClient>();
		}
		this.webServiceClient.SendRequest (objectWebServiceRequest, false);	
	}
	
	/**
	 * Petición que envía el nuevo idioma seleccionado a la plataforma
	 **/
	public void PostChangeLanguage(string newLanguage, WebServiceInterface webServiceInterface){
		
		// Only the new language code is sent; the token identifies the account.
		Dictionary<string, string> paramsSend = new Dictionary<string, string>();
		paramsSend.Add("language", newLanguage);
		string paramsString = ConvertDictionaryToString(paramsSend);
		
		ObjectWebServiceRequest objectWebServiceRequest = new ObjectWebServiceRequest();
		//parámetros a enviar
		objectWebServiceRequest.requestParams = paramsString;
		objectWebServiceRequest.httpMethod = WebServiceClient.httpMethodType.HTTP_METHOD_POST;
		
		//DESDE SYSTEM CONFIG CON EL ENTORNO EN EL QUE ESTAMOS
		objectWebServiceRequest.url = SystemConfig.getInstance().UrlServer+""+_urlPostChangeLanguage+ PlayerController.getInstance().dataSystem._access_token;
		objectWebServiceRequest.operation = SIOperation_PostChangeLanguage;
		objectWebServiceRequest.webServiceClientResult = this;
		objectWebServiceRequest.webServiceInterface = webServiceInterface;

		if(SystemConfig.getInstance().ModeDebug)Debug.Log("PostChangeLanguage ");
		if(webServiceClient == null)
		{
			webServiceClient = this.GetComponent<WebServiceClient>();
		}
		this.webServiceClient.SendRequest (objectWebServiceRequest, false);	
	}
	
	/**
	 * Petición que envía las variables del enano
	 **/
	public void SendEnanoVariables(WebServiceInterface webServiceInterface){
		
		// Reports the device's operating system string and Unity's runtime platform name for the
		// current enano. Its reply is only logged in RequestClient; no listener is ever called,
		// even when one is passed.
		Dictionary<string, string> paramsSend = new Dictionary<string, string>();
		paramsSend.Add("version", SystemInfo.operatingSystem.ToString());	
		paramsSend.Add("plataforma", Application.platform.ToString());		
		paramsSend.Add("enano", PlayerController.getInstance().dataSystem._enanoActual.Id.ToString());
		string paramsString = ConvertDictionaryToString(paramsSend);
		
		ObjectWebServiceRequest objectWebServiceRequest = new ObjectWebServiceRequest();
		//parámetros a enviar
		objectWebServiceRequest.requestParams = paramsString;
		objectWebServiceRequest.httpMethod = WebServiceClient.httpMethodType.HTTP_METHOD_POST;
		
		//DESDE SYSTEM CONFIG CON EL ENTORNO EN EL QUE ESTAMOS
		objectWebServiceRequest.url = SystemConfig.getInstance().UrlServer+""+_urlSetUserVariables+ PlayerController.getInstance().dataSystem._access_token;
		objectWebServiceRequest.operation = SIOperation_SendEnanoVariables;
		objectWebServiceRequest.webServiceClientResult = this;
		objectWebServiceRequest.webServiceInterface = webServiceInterface;
		if(SystemConfig.getInstance().ModeDebug)Debug.Log("SendEnanoVariables ");
		if(webServiceClient == null)
		{
			webServiceClient = this.GetComponent<WebServiceClient>();
		}
		this.webServiceClient.SendRequest (objectWebServiceRequest, false);	
	}

	/**
	 * Petición que trae la lista de mensajes
	 **/
	public void GetListMessages(int userId, WebServiceInterface webServiceInterface){
		
		// Metrics are flushed only when the current enano has queued entries.
		if(PlayerController.getInstance().dataSystem._enanoActual._metrics.Count > 0){			
			SendMetrics(null);
		}
		
		ObjectWebServiceRequest objectWebServiceRequest = new ObjectWebServiceRequest();

		// An empty dictionary converts to an empty string, so this GET carries no body.
		Dictionary<string, string> paramsSend = new Dictionary<string, string>();
		string paramsString = ConvertDictionaryToString(paramsSend);
		
		//parámetros a enviar
		objectWebServiceRequest.requestParams = paramsString;
		objectWebServiceRequest.httpMethod = WebServiceClient.httpMethodType.HTTP_METHOD_GET;
		
		//DESDE SYSTEM CONFIG CON EL ENTORNO EN EL QUE ESTAMOS
		objectWebServiceRequest.url = SystemConfig.getInstance().UrlServer+""+_urlGetListMessages+ PlayerController.getInstance().dataSystem._access_token+"&enano="+userId;
		objectWebServiceRequest.operation = SIOperation_GetListMessages;
		objectWebServiceRequest.webServiceClientResult = this;
		objectWebServiceRequest.webServiceInterface = webServiceInterface;
		
		if(SystemConfig.getInstance().ModeDebug)Debug.Log("GetListMessages ");
		if(webServiceClient == null)
		{
			webServiceClient = this.GetComponent<WebServiceClient>();
		}
		this.webServiceClient.SendRequest (objectWebServiceRequest, false);	
	}

	/**
	 * Petición que marca un mensaje como leido
	 **/
	public void PostMessageAsReaded(int idMessage, WebServiceInterface webServiceInterface){

		
		// The message id and the current enano id are posted. RequestClient has no branch for this
		// operation, so the listener passed here is never called back.
		Dictionary<string, string> paramsSend = new Dictionary<string, string>();
		paramsSend.Add("id", idMessage.ToString());
		paramsSend.Add("enano", PlayerController.getInstance().dataSystem._enanoActual.Id.ToString());
		
		string paramsString = ConvertDictionaryToString(paramsSend);
		
		ObjectWebServiceRequest objectWebServiceRequest = new ObjectWebServiceRequest();
		//parámetros a enviar
		objectWebServiceRequest.requestParams = paramsString;
		objectWebServiceRequest.httpMethod = WebServiceClient.httpMethodType.HTTP_METHOD_POST;
		
		//DESDE SYSTEM CONFIG CON EL ENTORNO EN EL QUE ESTAMOS
		objectWebServiceRequest.url = SystemConfig.getInstance().UrlServer+""+_urlPostMessageReaded+ PlayerController.getInstance().dataSystem._access_token;
		objectWebServiceRequest.operation = SIOperation_PostMessageReaded;
		objectWebServiceRequest.webServiceClientResult = this;
		objectWebServiceRequest.webServiceInterface = webServiceInterface;
		
		if(SystemConfig.getInstance().ModeDebug)Debug.Log("PostMessageReaded ");
		if(webServiceClient == null)
		{
			webServiceClient = this.GetComponent<WebServiceClient>();
		}
		this.webServiceClient.SendRequest (objectWebServiceRequest, false);
	}
	
	/**
	 * Petición que borrar un mensaje
	 **/
	public void PostRemoveMessage(int idMessage, WebServiceInterface webServiceInterface){

		// Same body as marking a message read. The reply is passed raw to the listener, which must
		// not be null, because this branch calls it without a check.
		Dictionary<string, string> paramsSend = new Dictionary<string, string>();
		paramsSend.Add("id", idMessage.ToString());
		paramsSend.Add("enano", PlayerController.getInstance().dataSystem._enanoActual.Id.ToString());
		
		string paramsString = ConvertDictionaryToString(paramsSend);
		
		ObjectWebServiceRequest objectWebServiceRequest = new ObjectWebServiceRequest();
		//parámetros a enviar
		objectWebServiceRequest.requestParams = paramsString;
		objectWebServiceRequest.httpMethod = WebServiceClient.httpMethodType.HTTP_METHOD_POST;
		
		//DESDE SYSTEM CONFIG CON EL ENTORNO EN EL QUE ESTAMOS
		objectWebServiceRequest.url = SystemConfig.getInstance().UrlServer+""+_urlPostRemoveMessage+ PlayerController.getInstance().dataSystem._access_token;
		objectWebServiceRequest.operation = SIOperation_PostRemoveMessage;
		objectWebServiceRequest.webServiceClientResult = this;
		objectWebServiceRequest.webServiceInterface = webServiceInterface;
		
		if(SystemConfig.getInstance().ModeDebug)Debug.Log("PostRemoveMessage ");
		if(webServiceClient == null)
		{
			webServiceClient = this.GetComponent<WebServiceClient>();
		}
		this.webServiceClient.SendRequest (objectWebServiceRequest, false);
	}


	//=============================================================================================
	/// <summary>
	/// Registers the user manager.
	/// </summary>
	/// <param name="emailInput">Email input.</param>
	/// <param name="passwordInput">Password input.</param>
	/// <param name="promocode">Promocode.</param>
	/// <param name="webServiceInterface">Web service interface.</param>
	public void RegisterUserManager(string emailInput, string passwordInput, string promocode, string bridgeTokenDocomo, WebServiceInterface webServiceInterface){
		
		// Account creation: email, password and promo code are always sent, even when empty, since
		// EscapeParam turns null into an empty value.
		Dictionary<string, string> paramsSend = new Dictionary<string, string>();
		paramsSend.Add("email", emailInput);
		paramsSend.Add("password", passwordInput);
		paramsSend.Add("cod_promocode", promocode);
		// The bridge token is added only when it is neither null nor empty, so the usual
		// registration sends no such key at all.
		if(bridgeTokenDocomo != null && !bridgeTokenDocomo.Equals(string.Empty)){
			paramsSend.Add("docomo", bridgeTokenDocomo);
		}
		paramsSend.Add("storeapp", SystemConfig.getInstance().GetPlatform());
		
		//SI NO ES NI ORANGE NI DOCOMO
		if(!PlayerController.getInstance().dataSystem.keyMobileStore.Equals(string.Empty) && !PlayerController.getInstance().dataSystem.valueMobileStore.Equals(string.Empty)){
			paramsSend.Add(PlayerController.getInstance().dataSystem.keyMobileStore, PlayerController.getInstance().dataSystem.valueMobileStore);
		}
						   
		string paramsString = ConvertDictionaryToString(paramsSend);
		
		ObjectWebServiceRequest objectWebServiceRequest = new ObjectWebServiceRequest();
		//parámetros a enviar
		objectWebServiceRequest.requestParams = paramsString;
		objectWebServiceRequest.httpMethod = WebServiceClient.httpMethodType.HTTP_METHOD_POST;
		
		//DESDE SYSTEM CONFIG CON EL ENTORNO EN EL QUE ESTAMOS
		objectWebServiceRequest.url = SystemConfig.getInstance().UrlServer+_urlRegisterUserManager;
		
		objectWebServiceRequest.operation = SIOperation_RegisterUserManager;
		objectWebServiceRequest.webServiceClientResult = this;
		objectWebServiceRequest.webServiceInterface = webServiceInterface;
		if(SystemConfig.getInstance().ModeDebug)Debug.Log("RegisterUserManager "+emailInput);
		if(webServiceClient == null)
		{
			webServiceClient = this.GetComponent<WebServiceClient>();
		}
		webServiceClient.SendRequest (objectWebServiceRequest, false);
	}

	/**
	 * Petición que envía modificar la contraseña, el móvil y/o el promocode del usuario
	 * passwordInput = password del usuario,
	 * mobileInput = móvil del usuario
	 **/
	public void PostModifyUserManager(string passwordInput, string mobileInput, string promocode, WebServiceInterface webServiceInterface){
		
		// All three fields are always sent; a null or empty argument reaches the server as an
		// empty value.
		Dictionary<string, string> paramsSend = new Dictionary<string, string>();
		paramsSend.Add("password", passwordInput);
		paramsSend.Add("mobile", mobileInput);
		paramsSend.Add("cod_promocode", promocode);
		
		string paramsString = ConvertDictionaryToString(paramsSend);
		
		ObjectWebServiceRequest objectWebServiceRequest = new ObjectWebServiceRequest();
		//parámetros a enviar
		objectWebServiceRequest.requestParams = paramsString;
		objectWebServiceRequest.httpMethod = WebServiceClient.httpMethodType.HTTP_METHOD_POST;
		
		//DESDE SYSTEM CONFIG CON EL ENTORNO EN EL QUE ESTAMOS
		objectWebServiceRequest.url = SystemConfig.getInstance().UrlServer+""+_urlPostModifyUserManager + PlayerController.getInstance().dataSystem._access_token;
		objectWebServiceRequest.operation = SIOperation_PostModifyUserManager;
		objectWebServiceRequest.webServiceClientResult = this;
		objectWebServiceRequest.webServiceInterface = webServiceInterface;
		if(SystemConfig.getInstance().ModeDebug)Debug.Log("PostModifyUserManager ");
		if(webServiceClient == null)
		{
			webServiceClient = this.GetComponent<WebServiceClient>();
		}
		webServiceClient.SendRequest (objectWebServiceRequest, false);
	}

	/**
	 * Petición envío de suscripción, crear usuario y e hijo
	 **/
	public void PostSubscriptionStore(
	                                  string receipt, 
	                                  string platform, 
	                                  string user_access_token_purchase,  
	                                  string id_subscription,
	                                  string id_customer,
	                                  string first_charge,
	                                  string last_charge,
	                                  string next_charge,
	                                  WebServiceInterface webServiceInterface ){
		
		// Store receipt and billing details go in the body, with the store name under the key
		// store.
		Dictionary<string, string> paramsSend = new Dictionary<string, string>();
		paramsSend.Add("receipt", receipt);
		paramsSend.Add("id_subscription", id_subscription);
		paramsSend.Add("id_customer", id_customer);
		paramsSend.Add("first_charge", first_charge);
		paramsSend.Add("last_charge", last_charge);
		paramsSend.Add("next_charge", next_charge);
		paramsSend.Add("store", platform);
		
		string paramsString = ConvertDictionaryToString(paramsSend);
		
		ObjectWebServiceRequest objectWebServiceRequest = new ObjectWebServiceRequest();
		//parámetros a enviar
		objectWebServiceRequest.requestParams = paramsString;
		objectWebServiceRequest.httpMethod = WebServiceClient.httpMethodType.HTTP_METHOD_POST;
		
		//DESDE SYSTEM CONFIG CON EL ENTORNO EN EL QUE ESTAMOS
		objectWebServiceRequest.url = SystemConfig.getInstance().UrlServer+""+_urlPostSubscriptionUserManager + user_access_token_purchase;
		
		objectWebServiceRequest.operation = SIOperation_PostSubscriptionStore;
		objectWebServiceRequest.webServiceClientResult = this;
		objectWebServiceRequest.webServiceInterface = webServiceInterface;
		if(SystemConfig.getInstance().ModeDebug)Debug.Log("PostSubscriptionStore "+receipt+" "+platform);
		if(webServiceClient == null)
		{
			webServiceClient = this.GetComponent<WebServiceClient>();
		}
		webServiceClient.SendRequest (objectWebServiceRequest, false);
	}
	
	/**
	 * Petición envío reactivar la suscripción
	 **/
	public void PostRenewSubscriptionNaranya(string id_subscription, string id_customer, string first_charge, string last_charge, string next_charge,WebServiceInterface webServiceInterface){
		
		ObjectWebServiceRequest objectWebServiceRequest = new ObjectWebServiceRequest();
		
		// Subscription identifiers and the three charge values are posted with the stored token.
		// The reply branch hands the listener null and the status only.
		Dictionary<string, string> paramsSend = new Dictionary<string, string>();
		paramsSend.Add("id_subscription", id_subscription);
		paramsSend.Add("id_customer", id_customer);
		paramsSend.Add("first_charge", first_charge);
		paramsSend.Add("last_charge", last_charge);
		paramsSend.Add("next_charge", next_charge);
		
		string paramsString = ConvertDictionaryToString(paramsSend);
		
		//parámetros a enviar
		objectWebServiceRequest.requestParams = paramsString;
		objectWebServiceRequest.httpMethod = WebServiceClient.httpMethodType.HTTP_METHOD_POST;
		
		//DESDE SYSTEM CONFIG CON EL ENTORNO EN EL QUE ESTAMOS
		objectWebServiceRequest.url = SystemConfig.getInstance().UrlServer+""+_urlPostRenewSubscriptionNaranya+ PlayerController.getInstance().dataSystem._access_token; 
		objectWebServiceRequest.operation = SIOperation_PostRenewSubscriptionNaranya;

		objectWebServiceRequest.webServiceClientResult = this;
		objectWebServiceRequest.webServiceInterface = webServiceInterface;
		if(SystemConfig.getInstance().ModeDebug)Debug.Log("PostRenewSubscriptionNaranya ");
		if(webServiceClient == null)
		{
			webServiceClient = this.GetComponent<WebServiceClient>();
		}
		webServiceClient.SendRequest (objectWebServiceRequest, false);
	}
	
	/**
	 * Petición envío cancelar la suscripción
	 **/
	public void PostCancelSubscriptionNaranya(string id_subscription, string id_customer, WebServiceInterface webServiceInterface){
		
		ObjectWebServiceRequest objectWebServiceRequest = new ObjectWebServiceRequest();
		
		// Cancel sends just the subscription and customer ids. Like renew, its listener learns the
		// outcome from the status code alone.
		Dictionary<string, string> paramsSend = new Dictionary<string, string>();
		paramsSend.Add("id_subscription", id_subscription);
		paramsSend.Add("id_customer", id_customer);
		
		string paramsString = ConvertDictionaryToString(paramsSend);
		
		//parámetros a enviar
		objectWebServiceRequest.requestParams = paramsString;
		objectWebServiceRequest.httpMethod = WebServiceClient.httpMethodType.HTTP_METHOD_POST;
		
		//DESDE SYSTEM CONFIG CON EL ENTORNO EN EL QUE ESTAMOS
		objectWebServiceRequest.url = SystemConfig.getInstance().UrlServer+""+_urlPostCancelSubscriptionNaranya+ PlayerController.getInstance().dataSystem._access_token; 
		objectWebServiceRequest.operation = SIOperation_PostCancelSubscriptionNaranya;

		objectWebServiceRequest.webServiceClientResult = this;
		objectWebServiceRequest.webServiceInterface = webServiceInterface;
		if(SystemConfig.getInstance().ModeDebug)Debug.Log("PostCancelSubscriptionNaranya ");
		if(webServiceClient == null)
		{
			webServiceClient = this.GetComponent<WebServiceClient>();
		}
		webServiceClient.SendRequest (objectWebServiceRequest, false);
	}
	
	
	/**
	 * Petición envío register nueva nueva subcuenta (enano)
	 **/
	public void PostRegisterNewProfile(string profileNameInput, string profileAliasInput, string profilePasswordInput, int courseSelected, int idAvatar, WebServiceInterface webServiceInterface){
		
		ObjectWebServiceRequest objectWebServiceRequest = new ObjectWebServiceRequest();
		
		// New profile fields. The course and avatar integers are turned into decimal text, so
		// course 2 and avatar 7 give curso=2 and avatar=7.
		Dictionary<string, string> paramsSend = new Dictionary<string, string>();
		paramsSend.Add("alias", profileAliasInput);
		paramsSend.Add("nombre", profileNameInput);
		paramsSend.Add("passwordenano", profilePasswordInput);
		paramsSend.Add("avatar", idAvatar.ToString());
		paramsSend.Add("curso", courseSelected.ToString());
		
		string paramsString = ConvertDictionaryToString(paramsSend);
		
		//parámetros a enviar
		objectWebServiceRequest.requestParams = paramsString;
		objectWebServiceRequest.httpMethod = WebServiceClient.httpMethodType.HTTP_METHOD_POST;
		
		//DESDE SYSTEM CONFIG CON EL ENTORNO EN EL QUE ESTAMOS
		objectWebServiceRequest.url = SystemConfig.getInstance().UrlServer+""+_urlPostRegisterNewProfile + PlayerController.getInstance().dataSystem._access_token;
		objectWebServiceRequest.operation = SIOperation_PostRegisterNewProfile;
		
		objectWebServiceRequest.webServiceClientResult = this;
		objectWebServiceRequest.webServiceInterface = webServiceInterface;
		if(SystemConfig.getInstance().ModeDebug)Debug.Log("PostRegisterNewProfile ");
		if(webServiceClient == null)
		{
			webServiceClient = this.GetComponent<WebServiceClient>();
		}
		webServiceClient.SendRequest (objectWebServiceRequest, false);
	}
	
	
	
	
	/**
	 * Petición envío edit profile
	 **/
	public void PostEditProfile(string profileNameInput, string profileAliasInput, string profilePasswordInput, int course, int idAvatar, WebServiceInterface webServiceInterface){

		ObjectWebServiceRequest objectWebServiceRequest = new ObjectWebServiceRequest();
		
		Dictionary<string, string> paramsSend = new Dictionary<string, string>();
		paramsSend.Add("alias", profileAliasInput);
		paramsSend.Add("nombre", profileNameInput);
		// The password pair is added only when a new password was typed, so an edit with an empty
		// password sends no passwordenano key.
		if(!profilePasswordInput.Equals(string.Empty)){
			paramsSend.Add("passwordenano", profilePasswordInput);
		}
		paramsSend.Add("avatar", idAvatar.ToString());
		paramsSend.Add("curso", course.ToString());
		
		string paramsString = ConvertDictionaryToString(paramsSend);
		
		//parámetros a enviar
		objectWebServiceRequest.requestParams = paramsString;
		objectWebServiceRequest.httpMethod = WebServiceClient.httpMethodType.HTTP_METHOD_POST;
		
		//DESDE SYSTEM CONFIG CON EL ENTORNO EN EL QUE ESTAMOS
		objectWebServiceRequest.url = SystemConfig.getInstance().UrlServer+""+_urlPostEditProfile + PlayerController.getInstance().dataSystem._access_token;
		objectWebServiceRequest.operation = SIOperation_PostEditProfile;
		
		objectWebServiceRequest.webServiceClientResult = this;
		objectWebServiceRequest.webServiceInterface = webServiceInterface;
		if(SystemConfig.getInstance().ModeDebug)Debug.Log("PostEditProfile ");
		if(webServiceClient == null)
		{
			webServiceClient = this.GetComponent<WebServiceClient>();
		}
		webServiceClient.SendRequest (objectWebServiceRequest, false);
	}
	
	
	/**
	 * Petición que envía la eliminación de la subcuenta (enano)
	 **/
	public void PostDeleteProfile(string profileAliasInput, WebServiceInterface webServiceInterface){
		
		ObjectWebServiceRequest objectWebServiceRequest = new ObjectWebServiceRequest();
		
		Dictionary<string, string> paramsSend = new Dictionary<string, string>();
		// The profile to delete is identified by its alias alone.
		paramsSend.Add("alias", profileAliasInput);
		
		string paramsString = ConvertDictionaryToString(paramsSend);
		
		//parámetros a enviar
		objectWebServiceRequest.requestParams = paramsString;
		objectWebServiceRequest.httpMethod = WebServiceClient.httpMethodType.HTTP_METHOD_POST;
		
		//DESDE SYSTEM CONFIG CON EL ENTORNO EN EL QUE ESTAMOS
		objectWebServiceRequest.url = SystemConfig.getInstance().UrlServer+""+_urlPostDeleteProfile+ PlayerController.getInstance().dataSystem._access_token; 
		objectWebServiceRequest.operation = SIOperation_PostDeleteProfile;

		objectWebServiceRequest.webServiceClientResult = this;
		objectWebServiceRequest.webServiceInterface = webServiceInterface;



		if(SystemConfig.getInstance().ModeDebug)Debug.Log("PostDeleteProfile ");
		if(webServiceClient == null)
		{
			webServiceClient = this.GetComponent<WebServiceClient>();
		}
		webServiceClient.SendRequest (objectWebServiceRequest, false);
	}




	//ENEMISTADES



	/**
	 * Petición startBattle, crear batalla
	 **/
	public void PostStartBattle(ObjectBattle objectBattle, WebServiceInterface webServiceInterface){
		
		// Battle results and cancels still waiting in the queue are resent before a new battle
		// starts. Those resends use a null listener, so their failures do not start another round
		// of resends.
		SendBattlesPend();

		ObjectWebServiceRequest objectWebServiceRequest = new ObjectWebServiceRequest();
		// AÑADIR A PARÁMETROS USUARIOS
		Dictionary<string, string> paramsSend = new Dictionary<string, string>();
		// The level, game slug, rival's username and own enano id describe the new battle. On 200,
		// RequestClient writes the reply into _enanoActual.CurrentBattle, so that object must
		// exist before this call.
		paramsSend.Add("level", objectBattle.GameLevel.ToString());
		paramsSend.Add("slugJuego", objectBattle.GameSlug);
		paramsSend.Add("username", objectBattle.RivalEnano.Username);
		paramsSend.Add("enano", PlayerController.getInstance().dataSystem._enanoActual.Id.ToString());
		
		string paramsString = ConvertDictionaryToString(paramsSend);
		
		//parámetros a enviar
		objectWebServiceRequest.requestParams = paramsString;
		objectWebServiceRequest.httpMethod = WebServiceClient.httpMethodType.HTTP_METHOD_POST;
		
		//DESDE SYSTEM CONFIG CON EL ENTORNO EN EL QUE ESTAMOS
		objectWebServiceRequest.url = SystemConfig.getInstance().UrlServer+""+_urlPostStartBattle+ PlayerController.getInstance().dataSystem._access_token; 
		objectWebServiceRequest.operation = SIOperation_PostStartBattle;

		objectWebServiceRequest.webServiceClientResult = this;
		objectWebServiceRequest.webServiceInterface = webServiceInterface;
		if(SystemConfig.getInstance().ModeDebug)Debug.Log("PostStartBattle ");
		if(webServiceClient == null)
		{
			webServiceClient = this.GetComponent<WebServiceClient>();
		}
		webServiceClient.SendRequest (objectWebServiceRequest, false);
	}

	/**
	 * Petición que avisa que he aceptado que el usuario me reta
	 **/
	public void PostBattleAcceptUser(ObjectBattle objectBattle, WebServiceInterface webServiceInterface){
		
		// Queued results and cancels are flushed first, as with every other battle and friend
		// request.
		SendBattlesPend();

		ObjectWebServiceRequest objectWebServiceRequest = new ObjectWebServiceRequest();
		// AÑADIR A PARÁMETROS USUARIOS
		Dictionary<string, string> paramsSend = new Dictionary<string, string>();
		paramsSend.Add("idBattle", objectBattle.IdBattle.ToString());
		paramsSend.Add("enano", PlayerController.getInstance().dataSystem._enanoActual.Id.ToString());
		
		string paramsString = ConvertDictionaryToString(paramsSend);
		
		//parámetros a enviar
		objectWebServiceRequest.requestParams = paramsString;
		objectWebServiceRequest.httpMethod = WebServiceClient.httpMethodType.HTTP_METHOD_POST;
		
		//DESDE SYSTEM CONFIG CON EL ENTORNO EN EL QUE ESTAMOS
		objectWebServiceRequest.url = SystemConfig.getInstance().UrlServer+""+_urlPostBattleAcceptUser + PlayerController.getInstance().dataSystem._access_token; 
		objectWebServiceRequest.operation = SIOperation_PostBattleAcceptUser;
		objectWebServiceRequest.webServiceClientResult = this;
		objectWebServiceRequest.webServiceInterface = webServiceInterface;
		if(SystemConfig.getInstance().ModeDebug)Debug.Log("PostBattleAcceptUser ");
		if(webServiceClient == null)
		{
			webServiceClient = this.GetComponent<WebServiceClient>();
		}
		webServiceClient.SendRequest (objectWebServiceRequest, false);
	}
	
	/**
	 * Petición que avisa que me muevo de una pantalla a otra sin terminar la batalla
	 **/
	public void PostBattleCancelUser(bool saveStatus, ObjectBattle objectBattle, WebServiceInterface webServiceInterface){

		// With saveStatus true, the battle is marked rejected, queued and saved before anything is
		// sent, so it survives a failed request and SendBattlesPend can send it again later.
		// SendBattlesPend calls this method with false, so an object already in the queue is not
		// added a second time.
		if(saveStatus){
			objectBattle.statusBattle = ObjectBattle.StatusBattle.BattleRejected;
			PlayerController.getInstance().dataSystem._enanoActual.ListBattlesPendSend.Add (objectBattle);
			PlayerController.getInstance().SaveBattle();
		}

		ObjectWebServiceRequest objectWebServiceRequest = new ObjectWebServiceRequest();
		// AÑADIR A PARÁMETROS USUARIOS
		Dictionary<string, string> paramsSend = new Dictionary<string, string>();
		paramsSend.Add("idBattle", objectBattle.IdBattle.ToString());
		paramsSend.Add("enano", PlayerController.getInstance().dataSystem._enanoActual.Id.ToString());
		
		string paramsString = ConvertDictionaryToString(paramsSend);
		
		//parámetros a enviar
		objectWebServiceRequest.requestParams = paramsString;
		objectWebServiceRequest.httpMethod = WebServiceClient.httpMethodType.HTTP_METHOD_POST;
		
		//DESDE SYSTEM CONFIG CON EL ENTORNO EN EL QUE ESTAMOS
		objectWebServiceRequest.url = SystemConfig.getInstance().UrlServer+""+_urlPostBattleCancelUser + PlayerController.getInstance().dataSystem._access_token; 
		objectWebServiceRequest.operation = SIOperation_PostBattleCancelUser;

		objectWebServiceRequest.webServiceClientResult = this;
		objectWebServiceRequest.webServiceInterface = webServiceInterface;
		// returnObject comes back unchanged in RequestClient, where a 200 reply removes this exact
		// battle from the queue and saves.
		objectWebServiceRequest.returnObject = objectBattle;
		if(SystemConfig.getInstance().ModeDebug)Debug.Log("PostBattleCancelUser ");
		if(webServiceClient == null)
		{
			webServiceClient = this.GetComponent<WebServiceClient>();
		}
		webServiceClient.SendRequest (objectWebServiceRequest, false);
	}
	
	/**
	 * Petición que avisa de los resultados
	 **/
	public void PostBattleResult(bool saveStatus, ObjectBattle objectBattle, WebServiceInterface webServiceInterface){

		// Same queuing as PostBattleCancelUser, but with status BattleFinalized. SendBattlesPend
		// uses that status to pick this method when it resends the battle.
		if(saveStatus){			
			objectBattle.statusBattle = ObjectBattle.StatusBattle.BattleFinalized;
			PlayerController.getInstance().dataSystem._enanoActual.ListBattlesPendSend.Add (objectBattle);
			PlayerController.getInstance().SaveBattle();
		}
		
		ObjectWebServiceRequest objectWebServiceRequest = new ObjectWebServiceRequest();
		// AÑADIR A PARÁMETROS USUARIOS
		
		Dictionary<string, string> paramsSend = new Dictionary<string, string>();
		paramsSend.Add("idBattle", objectBattle.IdBattle.ToString());
		// The result fields are sent as decimal text, and the keys are the ones the server reads.
		// totalTime comes from TimeGameQuestions, while GameTime comes from
		// ResultBattleUserTimeGame.
		paramsSend.Add("score", objectBattle.ResultBattleUserscore.ToString());
		paramsSend.Add("totalQuestions", objectBattle.ResultBattleUserAnswers.ToString());
		paramsSend.Add("rightQuestions", objectBattle.ResultBattleUserAnswersCorrect.ToString());
		paramsSend.Add("totalTime", objectBattle.TimeGameQuestions.ToString());
		paramsSend.Add("GameTime", objectBattle.ResultBattleUserTimeGame.ToString());
		
		paramsSend.Add("enano", PlayerController.getInstance().dataSystem._enanoActual.Id.ToString());
		
		string paramsString = ConvertDictionaryToString(paramsSend);

		//parámetros a enviar
		objectWebServiceRequest.requestParams = paramsString;
		objectWebServiceRequest.httpMethod = WebServiceClient.httpMethodType.HTTP_METHOD_POST;
		
		//DESDE SYSTEM CONFIG CON EL ENTORNO EN EL QUE ESTAMOS
		objectWebServiceRequest.url = SystemConfig.getInstance().UrlServer+""+_urlPostBattleResult + PlayerController.getInstance().dataSystem._access_token; 
		objectWebServiceRequest.operation = SIOperation_PostBattleResult;

		objectWebServiceRequest.webServiceClientResult = this;
		objectWebServiceRequest.webServiceInterface = webServiceInterface;
		objectWebServiceRequest.returnObject = objectBattle;
		if(SystemConfig.getInstance().ModeDebug)Debug.Log("PostBattleResult ");
		if(webServiceClient == null)
		{
			webServiceClient = this.GetComponent<WebServiceClient>();
		}
		webServiceClient.SendRequest (objectWebServiceRequest, false);
	}

	/**
	 * Petición que trae las batallas en curso del enano actual
	 **/
	public void GetCurrentBattles(WebServiceInterface webServiceInterface){
		
		// The reply branch always gives the listener a list: the parsed battles on 200, or an
		// empty list otherwise. The status code is what separates "none" from "failed".
		ObjectWebServiceRequest objectWebServiceRequest = new ObjectWebServiceRequest();
		//parámetros a enviar
		objectWebServiceRequest.requestParams = string.Empty;
		objectWebServiceRequest.httpMethod = WebServiceClient.httpMethodType.HTTP_METHOD_GET;
		
		//DESDE SYSTEM CONFIG CON EL ENTORNO EN EL QUE ESTAMOS
		objectWebServiceRequest.url = SystemConfig.getInstance().UrlServer+""+_urlGetCurrentBattles+ PlayerController.getInstance().dataSystem._access_token+"&enano="+PlayerController.getInstance().dataSystem._enanoActual.Id.ToString(); 
		objectWebServiceRequest.operation = SIOperation_GetCurrentBattles;
		objectWebServiceRequest.webServiceClientResult = this;
		objectWebServiceRequest.webServiceInterface = webServiceInterface;
		if(SystemConfig.getInstance().ModeDebug)Debug.Log("GetCurrentBattles ");
		if(webServiceClient == null)
		{
			webServiceClient = this.GetComponent<WebServiceClient>();
		}
		webServiceClient.SendRequest (objectWebServiceRequest, false);
	}



	/**
	 * Petición peticçon de la lista de amigos
	 **/
	public void GetListFriends(WebServiceInterface webServiceInterface){

		// Queued battle updates are resent before the friend list is read.
		SendBattlesPend();

		ObjectWebServiceRequest objectWebServiceRequest = new ObjectWebServiceRequest();
		//parámetros a enviar
		objectWebServiceRequest.requestParams = string.Empty;
		objectWebServiceRequest.httpMethod = WebServiceClient.httpMethodType.HTTP_METHOD_GET;
		
		//DESDE SYSTEM CONFIG CON EL ENTORNO EN EL QUE ESTAMOS
		objectWebServiceRequest.url = SystemConfig.getInstance().UrlServer+""+_urlGetListFriends+ PlayerController.getInstance().dataSystem._access_token+"&enano="+PlayerController.getInstance().dataSystem._enanoActual.Id.ToString(); 
		objectWebServiceRequest.operation = SIOperation_GetListFriends;
		objectWebServiceRequest.webServiceClientResult = this;
		objectWebServiceRequest.webServiceInterface = webServiceInterface;

		if(SystemConfig.getInstance().ModeDebug)Debug.Log("GetListFriends ");
		if(webServiceClient == null)
		{
			webServiceClient = this.GetComponent<WebServiceClient>();
		}
		webServiceClient.SendRequest (objectWebServiceRequest, false);
	}
	
	/**
	 * Petición peticçon añadir amigo
	 **/
	public void PostAddFriend(string userName, WebServiceInterface webServiceInterface){

		// Pending battle updates go out first. The listener later receives null and must judge the
		// outcome by the status alone.
		SendBattlesPend();
	
		ObjectWebServiceRequest objectWebServiceRequest = new ObjectWebServiceRequest();
		// AÑADIR A PARÁMETROS USUARIOS
		Dictionary<string, string> paramsSend = new Dictionary<string, string>();
		paramsSend.Add("userName", userName);
		paramsSend.Add("enano", PlayerController.getInstance().dataSystem._enanoActual.Id.ToString());
		
		string paramsString = ConvertDictionaryToString(paramsSend);
		
		//parámetros a enviar
		objectWebServiceRequest.requestParams = paramsString;
		objectWebServiceRequest.httpMethod = WebServiceClient.httpMethodType.HTTP_METHOD_POST;
		
		//DESDE SYSTEM CONFIG CON EL ENTORNO EN EL QUE ESTAMOS
		objectWebServiceRequest.url = SystemConfig.getInstance().UrlServer+""+_urlPostAddFriend + PlayerController.getInstance().dataSystem._access_token; 
		objectWebServiceRequest.operation = SIOperation_PostAddFriend;
		objectWebServiceRequest.webServiceClientResult = this;
		objectWebServiceRequest.webServiceInterface = webServiceInterface;
		if(SystemConfig.getInstance().ModeDebug)Debug.Log("PostAddFriend  ");
		if(webServiceClient == null)
		{
			webServiceClient = this.GetComponent<WebServiceClient>();
		}
		webServiceClient.SendRequest (objectWebServiceRequest, false);
	}
	
	/**
	 * Petición envío borrar amigo
	 **/
	public void PostDeleteFriend(string userName, WebServiceInterface webServiceInterface){
		
		// Deleting is keyed by user name plus the current enano id, the same pair that adding
		// uses.
		SendBattlesPend();
		
		ObjectWebServiceRequest objectWebServiceRequest = new ObjectWebServiceRequest();
		// AÑADIR A PARÁMETROS USUARIOS
		Dictionary<string, string> paramsSend = new Dictionary<string, string>();
		paramsSend.Add("userName", userName);
		paramsSend.Add("enano", PlayerController.getInstance().dataSystem._enanoActual.Id.ToString());
		
		string paramsString = ConvertDictionaryToString(paramsSend);
		
		//parámetros a enviar
		objectWebServiceRequest.requestParams = paramsString;
		objectWebServiceRequest.httpMethod = WebServiceClient.httpMethodType.HTTP_METHOD_POST;
		
		//DESDE SYSTEM CONFIG CON EL ENTORNO EN EL QUE ESTAMOS
		objectWebServiceRequest.url = SystemConfig.getInstance().UrlServer+""+_urlPostDeleteFriend + PlayerController.getInstance().dataSystem._access_token; 
		objectWebServiceRequest.operation = SIOperation_PostDeleteFriend;

		objectWebServiceRequest.webServiceClientResult = this;
		objectWebServiceRequest.webServiceInterface = webServiceInterface;
		if(SystemConfig.getInstance().ModeDebug)Debug.Log("PostDeleteFriend  ");
		if(webServiceClient == null)
		{
			webServiceClient = this.GetComponent<WebServiceClient>();
		}
		webServiceClient.SendRequest (objectWebServiceRequest, false);
	}
	
	/**
	 * Petición que envía la aceptación de amigo
	 **/
	public void PostConfirmAddFriend(int idMessage, string userName, WebServiceInterface webServiceInterface){
		
		// Confirming also sends the id of the friend-request message, so the server can link the
		// answer to that request.
		SendBattlesPend();
		
		ObjectWebServiceRequest objectWebServiceRequest = new ObjectWebServiceRequest();
		// AÑADIR A PARÁMETROS USUARIOS
		Dictionary<string, string> paramsSend = new Dictionary<string, string>();
		paramsSend.Add("idMensaje", idMessage.ToString());
		paramsSend.Add("userName", userName);
		paramsSend.Add("enano", PlayerController.getInstance().dataSystem._enanoActual.Id.ToString());
		
		string paramsString = ConvertDictionaryToString(paramsSend);
		
		//parámetros a enviar
		objectWebServiceRequest.requestParams = paramsString;
		objectWebServiceRequest.httpMethod = WebServiceClient.httpMethodType.HTTP_METHOD_POST;
		
		//DESDE SYSTEM CONFIG CON EL ENTORNO EN EL QUE ESTAMOS
		objectWebServiceRequest.url = SystemConfig.getInstance().UrlServer+""+_urlPostConfirmAddFriend + PlayerController.getInstance().dataSystem._access_token; 
		objectWebServiceRequest.operation = SIOperation_PostConfirmAddFriend;

		objectWebServiceRequest.webServiceClientResult = this;
		objectWebServiceRequest.webServiceInterface = webServiceInterface;
		if(SystemConfig.getInstance().ModeDebug)Debug.Log("PostConfirmAddFriend  ");
		if(webServiceClient == null)
		{
			webServiceClient = this.GetComponent<WebServiceClient>();
		}
		webServiceClient.SendRequest (objectWebServiceRequest, false);
	}
	
	/**
	 * Petición que envía el rechazo de amigo
	 **/
	public void PostRejectAddFriend(int idMessage, string userName, WebServiceInterface webServiceInterface){
		
		// Same body as confirming, sent to the reject path. The listener again receives null and
		// the status.
		SendBattlesPend();
		
		ObjectWebServiceRequest objectWebServiceRequest = new ObjectWebServiceRequest();
		// AÑADIR A PARÁMETROS USUARIOS
		Dictionary<string, string> paramsSend = new Dictionary<string, string>();
		paramsSend.Add("idMensaje", idMessage.ToString());
		paramsSend.Add("userName", userName);
		paramsSend.Add("enano", PlayerController.getInstance().dataSystem._enanoActual.Id.ToString());
		
		string paramsString = ConvertDictionaryToString(paramsSend);
		
		//parámetros a enviar
		objectWebServiceRequest.requestParams = paramsString;
		objectWebServiceRequest.httpMethod = WebServiceClient.httpMethodType.HTTP_METHOD_POST;
		
		//DESDE SYSTEM CONFIG CON EL ENTORNO EN EL QUE ESTAMOS
		objectWebServiceRequest.url = SystemConfig.getInstance().UrlServer+""+_urlPostRejectAddFriend + PlayerController.getInstance().dataSystem._access_token; 
		objectWebServiceRequest.operation = SIOperation_PostRejectAddFriend;

		objectWebServiceRequest.webServiceClientResult = this;
		objectWebServiceRequest.webServiceInterface = webServiceInterface;
		if(SystemConfig.getInstance().ModeDebug)Debug.Log("PostRejectAddFriend  ");
		if(webServiceClient == null)
		{
			webServiceClient = this.GetComponent<WebServiceClient>();
		}
		webServiceClient.SendRequest (objectWebServiceRequest, false);
	}

	/**
	 * Envia el las batallas pend de enviar, lo necesitamos para que el usuario pueda ir 
	 * siempre actualizado
	 **/
	private void SendBattlesPend(){

		// Each queued battle is resent according to its status, with saveStatus false and a null
		// listener. A battle leaves the queue only when a reply comes back with 200, or 432 for
		// results, so a failed resend keeps it for the next call. Any other status is skipped and
		// stays queued.
		foreach(ObjectBattle battle in PlayerController.getInstance().dataSystem._enanoActual.ListBattlesPendSend){

			if(battle.statusBattle == ObjectBattle.StatusBattle.BattleFinalized){
				PostBattleResult(false, battle, null);
			}
			if(battle.statusBattle == ObjectBattle.StatusBattle.BattleRejected){
				PostBattleCancelUser(false, battle, null);
			}
			
		}
	}
	//=============================================================================================

	public void SendRating(
	                       string idUsuario, 
	                       string idGame, 	
	                       string rate, 	
	                       string opinionText, 	
	                       string platform, 	
	                       string tipoApp, 	
	                       string version, 
	                       string lastLevel,
	                       string date,
	                       WebServiceInterface webServiceInterface){
		
		ObjectWebServiceRequest objectWebServiceRequest = new ObjectWebServiceRequest();
		// AÑADIR A PARÁMETROS USUARIOS
		Dictionary<string, string> paramsSend = new Dictionary<string, string>();
		// The body keys are the server's field names. For example, rate goes under valoracion and
		// lastLevel under nivel, and every value is URL-escaped.
		paramsSend.Add("usuario", idUsuario);
		paramsSend.Add("juego", idGame);
		paramsSend.Add("comentario", opinionText);
		paramsSend.Add("fecha", date);
		paramsSend.Add("plataforma", platform);
		paramsSend.Add("tipo", tipoApp);
		paramsSend.Add("nivel", lastLevel);
		paramsSend.Add("valoracion", rate);
		paramsSend.Add("version", version);
		
		string paramsString = ConvertDictionaryToString(paramsSend);
		
		//parámetros a enviar
		objectWebServiceRequest.requestParams = paramsString;
		objectWebServiceRequest.httpMethod = WebServiceClient.httpMethodType.HTTP_METHOD_POST;
		
		//DESDE SYSTEM CONFIG CON EL ENTORNO EN EL QUE ESTAMOS
		if(SystemConfig.getInstance().modeCompile == SystemConfig.ModeCompile.GameCenter){
			objectWebServiceRequest.url = SystemConfig.getInstance().UrlServer+"" + _urlPostSendRate + PlayerController.getInstance().dataSystem._access_token;
		} else {
			objectWebServiceRequest.url = SystemConfig.getInstance().UrlServer+"" + _urlPostSendRate + access_token_ppd;
		}
		objectWebServiceRequest.operation = SIOperation_PostSendRate;
		
		objectWebServiceRequest.webServiceClientResult = this;
		objectWebServiceRequest.webServiceInterface = webServiceInterface;
		if(SystemConfig.getInstance().ModeDebug)Debug.Log("PostSendRate  ");
		if(webServiceClient == null)
		{
			webServiceClient = this.GetComponent<WebServiceClient>();
		}
		webServiceClient.SendRequest (objectWebServiceRequest, false);
	}


	/**
	 * Petición que trae las jugadas de un juego
	 **/
	public void GetMovesGame(string gameSlug, string language, WebServiceInterface webServiceInterface){
		
		// Metrics are flushed first, just as in the other reads that depend on the current enano.
		if(PlayerController.getInstance().dataSystem._enanoActual._metrics.Count > 0){			
			SendMetrics(null);
		}
		
		ObjectWebServiceRequest objectWebServiceRequest = new ObjectWebServiceRequest();
		//parámetros a enviar
		objectWebServiceRequest.requestParams = string.Empty;
		objectWebServiceRequest.httpMethod = WebServiceClient.httpMethodType.HTTP_METHOD_GET;
		
		//DESDE SYSTEM CONFIG CON EL ENTORNO EN EL QUE ESTAMOS
		if(SystemConfig.getInstance().modeCompile == SystemConfig.ModeCompile.GameCenter){
			// Slug and language are put into the query string, so they are escaped here. A null or
			// empty value becomes an empty parameter, such as &slug=, and the reply is passed raw
			// to the listener.
			objectWebServiceRequest.url = SystemConfig.getInstance().UrlServer+""+_urlGetMovesGame+ PlayerController.getInstance().dataSystem._access_token + "&slug=" +EscapeParam(gameSlug) +"&idioma="+EscapeParam(language);
		} else {
			objectWebServiceRequest.url = SystemConfig.getInstance().UrlServer+""+_urlGetMovesGame+access_token_ppd+"&slug=" +EscapeParam(gameSlug) +"&idioma="+EscapeParam(language);
		}
		objectWebServiceRequest.operation = SIOperation_GetMovesGame;
		objectWebServiceRequest.webServiceClientResult = this;
		objectWebServiceRequest.webServiceInterface = webServiceInterface;
		if(SystemConfig.getInstance().ModeDebug)Debug.Log("GetMovesGame ");
		if(webServiceClient == null)
		{
			webServiceClient = this.GetComponent<WebServiceClient>();
		}
		this.webServiceClient.SendRequest (objectWebServiceRequest, false);	
	}

	//##################################################################################################
	/**
	 * Petición que devuelve una url de subscrip´docomo
	 **/
	public void GetDocomoCheckSubscriptionVodafoneAndOthers(WebServiceInterface webServiceInterface){
		
		// Uses the stored absolute URL as it is, with no UrlServer prefix, no token and no body.
		// The listener receives the raw reply.
		ObjectWebServiceRequest objectWebServiceRequest = new ObjectWebServiceRequest();
		//parámetros a enviar
		objectWebServiceRequest.requestParams = string.Empty;
		objectWebServiceRequest.httpMethod = WebServiceClient.httpMethodType.HTTP_METHOD_GET;
		
		objectWebServiceRequest.url = _urlGetDocomoCheckSubscriptionVodafoneAndOthers; 
		
		objectWebServiceRequest.operation = SIOperation_GetDocomoCheckSubscriptionVodafoneAndOthers ;
		objectWebServiceRequest.webServiceClientResult = this;
		objectWebServiceRequest.webServiceInterface = webServiceInterface;
		if(SystemConfig.getInstance().ModeDebug)Debug.Log("GetDocomoCheckSubscriptionVodafoneAndOthers ");
		if(webServiceClient == null)
		{
			webServiceClient = this.GetComponent<WebServiceClient>();
		}
		this.webServiceClient.SendRequest (objectWebServiceRequest, false);	
	}
	
	/**
	 * Petición que devuelve una url de subscrip´docomo
	 **/
	public void GetDocomoCheckSubscriptionEmocion(WebServiceInterface webServiceInterface){
		
		// Same shape as the previous check, but with the second absolute URL field.
		ObjectWebServiceRequest objectWebServiceRequest = new ObjectWebServiceRequest();
		//parámetros a enviar
		objectWebServiceRequest.requestParams = string.Empty;
		objectWebServiceRequest.httpMethod = WebServiceClient.httpMethodType.HTTP_METHOD_GET;
		
		objectWebServiceRequest.url = _urlGetDocomoCheckSubscriptionEmocion; 
		
		objectWebServiceRequest.operation = SIOperation_GetDocomoCheckSubscriptionEmocion ;
		objectWebServiceRequest.webServiceClientResult = this;
		objectWebServiceRequest.webServiceInterface = webServiceInterface;
		if(SystemConfig.getInstance().ModeDebug)Debug.Log("GetDocomoCheckSubscriptionEmocion ");
		if(webServiceClient == null)
		{
			webServiceClient = this.GetComponent<WebServiceClient>();
		}
		this.webServiceClient.SendRequest (objectWebServiceRequest, false);	
	}
	
	/**
	 * Petición que devuelve una url de subscrip´docomo
	 **/
	public void GetDocomoCheckSubscriptionWithBridgeToken(string bridgeToken, WebServiceInterface webServiceInterface){
		
		ObjectWebServiceRequest objectWebServiceRequest = new ObjectWebServiceRequest();
		//parámetros a enviar
		objectWebServiceRequest.requestParams = string.Empty;
		objectWebServiceRequest.httpMethod = WebServiceClient.httpMethodType.HTTP_METHOD_GET;

		objectWebServiceRequest.url = _urlGetDocomoCheckSubscriptionWithBridgeToken;
		
		objectWebServiceRequest.operation = SIOperation_GetDocomoCheckSubscriptionWithBridgeToken ;
		objectWebServiceRequest.webServiceClientResult = this;
		objectWebServiceRequest.webServiceInterface = webServiceInterface;
		if(SystemConfig.getInstance().ModeDebug)Debug.Log("GetDocomoCheckSubscriptionWithBridgeToken ");
		if(webServiceClient == null)
		{
			webServiceClient = this.GetComponent<WebServiceClient>();
		}
		this.webServiceClient.SendRequest (objectWebServiceRequest, false);	
	}

	
	#region privateMethod
	
	/// <summary>
	/// Turns the parameters into a form string in the order the dictionary enumerates its keys. For
	/// example, {id: 5, enano: 42} gives &amp;id=5&amp;enano=42, and an empty dictionary gives an
	/// empty string.
	/// </summary>
	private string ConvertDictionaryToString(Dictionary<string, string> paramsSend){
		
		string paramsString = string.Empty;
		foreach (string key in paramsSend.Keys) 
		{
			// Every pair, including the first, is prefixed with &, so a non-empty result always
			// starts with &. Keys and values are escaped separately, so an & or = inside a value
			// cannot split a pair.
			paramsString = paramsString +"&"+EscapeParam(key)+"="+EscapeParam(paramsSend[key]);		
		}
		
		return paramsString;
	}

	private string EscapeParam(string value){
		if(string.IsNullOrEmpty(value)){
			return string.Empty;
		}
		return WWW.EscapeURL(value);
	}
	#endregion

	#region WebServiceClientResult implementation	
	
	/// <summary>
	/// Called by WebServiceClient for each request this class sent. The operation id picks the
	/// branch. Some branches forward the response at once; others pass parsing to
	/// ThreadController.ExecuteThread, whose second delegate receives the list that the first one
	/// returns and then calls the listener. Status 200 is the success test throughout, and 432 is
	/// also accepted for battle results.
	/// </summary>
	public void RequestClient(string response,int operation,int HTTP_StatusCode, object returnObject, WebServiceInterface webServiceInterface){

		if(SystemConfig.getInstance().ModeDebug)Debug.Log("LLego por aki "+operation+" "+HTTP_StatusCode);
		
		switch (operation) {
		case SIOperation_GetLanguages: 	
			if(HTTP_StatusCode == 200){
				// The body is parsed as a JSON array of language configs. The list is wrapped as
				// element 0 of the returned list, and that element is what the listener receives.
				ThreadController.getInstance().ExecuteThread( () => {
					JSONArray responseJson = JSONArray.Parse(response);
					List<LTController.ConfigLanguage> listLanguages = new List<LTController.ConfigLanguage>();
					listLanguages = JsonParserCustom.getInstance().ParserGetLanguages(responseJson);
					
					List<System.Object> returnObject1 = new List<System.Object>();
					returnObject1.Add( (System.Object)listLanguages);
					
					return returnObject1;
				},  delegate(List<System.Object> resultThread) {
					if(webServiceInterface!=null){
						webServiceInterface.Request(resultThread[0], operation, HTTP_StatusCode);
					}
				});
			} else { //ERROR
				webServiceInterface.Request(response, operation, HTTP_StatusCode);
			}
			break;


		// The listener always receives null and must act on the status alone. The identifier is
		// stored only when none is saved yet, so a later reply never replaces it. PlayerPrefs.Save
		// writes it to disk at once.
		case SIOperation_BuyPPD: 		
			if(HTTP_StatusCode == 200){	
				if(debugMode)Debug.Log("por aki "+response);
				JSONObject responseJson = JSONObject.Parse(response);
				if(PlayerPrefs.GetString("installPPD").Equals(string.Empty) && responseJson.GetValue("identificador")!=null){
					PlayerPrefs.SetString("installPPD", responseJson.GetString("identificador"));
					PlayerPrefs.Save();
				}
				
			} 
			if(webServiceInterface!=null){
				webServiceInterface.Request(null, operation, HTTP_StatusCode);
			}
			break;



		// The rating reply is passed on untouched.
		case SIOperation_PostSendRate: 		
			webServiceInterface.Request(response, operation, HTTP_StatusCode);
			break;




		// Registration gives the listener only the status, so a caller cannot read the reply body
		// from here.
		case SIOperation_RegisterUserManager: 		
			
			webServiceInterface.Request(null, operation, HTTP_StatusCode);
			
			break;
			
		case SIOperation_PostModifyUserManager: 		
			webServiceInterface.Request(response, operation, HTTP_StatusCode);
			break;
			
			
			
		case SIOperation_PostSubscriptionStore: 		
			webServiceInterface.Request(response, operation, HTTP_StatusCode);
			break;


			
		case SIOperation_PostRenewSubscriptionClaroKids: 		
			webServiceInterface.Request(null, operation, HTTP_StatusCode);
			break;
			
		case SIOperation_PostCancelSubscriptionClaroKids: 		
			webServiceInterface.Request(null, operation, HTTP_StatusCode);
			break;
			
			
		case SIOperation_PostRenewSubscriptionMovistarLatm: 		
			webServiceInterface.Request(null, operation, HTTP_StatusCode);
			break;
			
		case SIOperation_PostCancelSubscriptionMovistarLatm: 		
			webServiceInterface.Request(null, operation, HTTP_StatusCode);
			break;
			
		// The renew and cancel replies carry no parsed data; the listener gets null and the status
		// code.
		case SIOperation_PostRenewSubscriptionNaranya: 		
			webServiceInterface.Request(null, operation, HTTP_StatusCode);
			break;
			
		case SIOperation_PostCancelSubscriptionNaranya: 		
			webServiceInterface.Request(null, operation, HTTP_StatusCode);
			break;
			
			
			
		// The avatar and language replies are forwarded raw, and no local state is changed.
		case SIOperation_SendAvatarEnano: 		
			webServiceInterface.Request(response, operation, HTTP_StatusCode);
			break;
			
		case SIOperation_PostChangeLanguage: 		
			webServiceInterface.Request(response, operation, HTTP_StatusCode);
			break;
			
		case SIOperation_GetLogros: 	
			//=============================================================================
			ThreadController.getInstance().ExecuteThread( () => {
				// ListLogros is replaced by an empty list before the status is tested. Any reply
				// other than 200 therefore leaves the current enano with no achievements, rather
				// than the earlier ones.
				PlayerController.getInstance().dataSystem._enanoActual.ListLogros = new List<ObjectLogro>();
				if(HTTP_StatusCode == 200){
					
					JSONArray responseJson = JSONArray.Parse(response);
					
					if(debugMode)Debug.Log("Webservice WaitForGetLogros "+ responseJson);
					PlayerController.getInstance().dataSystem._enanoActual.ListLogros = JsonParserCustom.getInstance().ParserGetListLogros(responseJson);
					if(debugMode)Debug.Log("Webservice WaitForGetLogros total "+ PlayerController.getInstance().dataSystem._enanoActual.ListLogros.Count);
				} 
				
				return null;
			},
			              delegate(List<System.Object> resultThread) {
				if(webServiceInterface != null){
					// The listener receives the raw response once the list has been filled or
					// cleared, whatever the status.
					webServiceInterface.Request(response, operation, HTTP_StatusCode);
				}
			});
			//=============================================================================
			break;

		case SIOperation_LoginEnano: 	
			//=============================================================
			ThreadController.getInstance().ExecuteThread( () => {
				// On a 200 reply the access_token value is read with any double quotes removed and
				// stored in dataSystem, where every later token-bearing URL reads it. Other
				// statuses leave the previous token in place.
				if(HTTP_StatusCode == 200){	
					
					if(debugMode)Debug.Log("LoginEnano por aki "+response);
					JSONObject responseJson = JSONObject.Parse(response);
					
					//get access token
					PlayerController.getInstance().dataSystem._access_token = responseJson.GetString("access_token").ToString().Replace("\"", string.Empty);
				}
				
				return null;
			},
			              delegate(List<System.Object> resultThread) {
				if(webServiceInterface != null){
					webServiceInterface.Request(response, operation, HTTP_StatusCode);
				}
			});
			//===========================================================
			break;
			
			
			
		case SIOperation_GetUserInfo: 		
			//=============================================================
			ThreadController.getInstance().ExecuteThread( () => {
				
				// Parsed whatever the status. Success is judged by the parse giving an object that
				// has no error key.
				JSONObject responseJson = JSONObject.Parse(response);
				if(debugMode)Debug.Log("Webservice SIOperation_GetUserInfo "+ responseJson);
				
				// Only on success are the user fields filled in and _login set. _login is what
				// lets BuyPPD flush metrics. RestoreMyInfo runs only for logins that are not
				// user-manager logins.
				if(responseJson != null && responseJson.GetValue("error") == null){
					JsonParserCustom.getInstance().ParserGetUserInfo(responseJson, PlayerController.getInstance().dataSystem);
					if(!PlayerController.getInstance().dataSystem.loginUserManager){
						PlayerController.getInstance().RestoreMyInfo();
					}
					PlayerController.getInstance().dataSystem._login = true;
				}
				return null;
			},
			              delegate(List<System.Object> resultThread) {
				// SaveGame runs in the completion delegate even when parsing found an error, and
				// only after that is the listener told.
				PlayerController.getInstance().SaveGame();
				if(webServiceInterface != null){
					webServiceInterface.Request(response, operation, HTTP_StatusCode);
				}
			});
			//=============================================================
			break;

		case SIOperation_GetRanking: 		
			//=============================================================
			ThreadController.getInstance().ExecuteThread( () => {
				
				if(debugMode)Debug.Log("Webservice WaitForGetRanking "+ response);
				// On a 200 reply the listener receives a list of ranked Enano objects; otherwise
				// the work delegate returns null and the listener gets the raw response instead.
				if(HTTP_StatusCode == 200){	
					List<Enano> listRanking = new List<Enano>();
					JSONArray responseJson = JSONArray.Parse(response);
					
					
					listRanking = JsonParserCustom.getInstance().ParserGetListRanking(responseJson);
					
					
					List<System.Object> returnObject1 = new List<System.Object>();
					returnObject1.Add( (System.Object)listRanking);

					return returnObject1;
				}
				return null;
			},
			              delegate(List<System.Object> resultThread) {
				if(webServiceInterface != null){
					webServiceInterface.Request(resultThread != null ? resultThread[0] : response, operation, HTTP_StatusCode);
				}
			});
			//=============================================================
			break;

		//=========================================================
		// MAINTENANCE
		//=========================================================
		case SIOperation_GetMaintenanceInfo: 			
			//=============================================================
			ThreadController.getInstance().ExecuteThread( () => {
				
				if(debugMode)	Debug.Log("Webservice GetMaintenanceInfo "+ response);
				// Same pattern as the ranking: a list of games under maintenance on 200, or the
				// raw response on any other status.
				if(HTTP_StatusCode == 200){					
					
					JSONArray responseJson = JSONArray.Parse(response);
					List<ObjectJuego> listMaintenanceGames = new List<ObjectJuego>();
					listMaintenanceGames = JsonParserCustom.getInstance().ParserGetMaintenanceGames(responseJson);
					
					
					List<System.Object> returnObject1 = new List<System.Object>();
					returnObject1.Add( (System.Object)listMaintenanceGames);
					
					return returnObject1;
				}
				return null;
			},
			              delegate(List<System.Object> resultThread) {
				if(webServiceInterface != null){
					webServiceInterface.Request(resultThread != null ? resultThread[0] : response, operation, HTTP_StatusCode);
				}
			});
			//=============================================================
			break;
			
			
		case SIOperation_GetListStar: 			
			//=============================================================
			ThreadController.getInstance().ExecuteThread( () => {
				
				if(debugMode)Debug.Log("Webservice GetListStar "+ response);
				if(HTTP_StatusCode == 200){
					
					JSONArray responseJson = JSONArray.Parse(response);
					
					if(responseJson != null){
						// Star data is first written into the current enano's own game list, and
						// then copied onto the system game list below.
						JsonParserCustom.getInstance().ParserListStar(responseJson , PlayerController.getInstance().dataSystem._enanoActual );
						
						foreach(ObjectJuego game in GamesManager.getInstance().myListSystemGames){
							
							//limpiamos las estrellas por si acaso
							game.MyListTypeStars.Clear ();
							// Level 1 and no stars is what every system game keeps when the
							// enano's data does not list it.
							game.Configgamelevel = 1;
							
							//buscamos en el enano
							foreach(ObjectJuego gameEnano in PlayerController.getInstance().dataSystem._enanoActual.myListSystemGames){
								// Games are matched by Configtitle. Only the first match is
								// copied, because of the break.
								if(gameEnano.Configtitle.Equals(game.Configtitle)){
									game.Configgamelevel = gameEnano.Configgamelevel;
									game.MyListTypeStars = gameEnano.MyListTypeStars;

									break;
								}
							}
						}
					}
				}
				return null;
			},
			              delegate(List<System.Object> resultThread) {
			});
			//=============================================================
			break;



		case SIOperation_GetListMessages: 			
			//=============================================================
			ThreadController.getInstance().ExecuteThread( () => {
				
				if(debugMode)Debug.Log("Webservice SIOperation_GetListMessages "+ response);
				// On a 200 reply the listener receives the parsed messages; otherwise it gets the
				// raw response.
				if(HTTP_StatusCode == 200){
					
					JSONArray responseJson = JSONArray.Parse(response);
					List<ObjectMessage> listMessages = new List<ObjectMessage>();
					listMessages = JsonParserCustom.getInstance().ParserGetListMessages(responseJson);
					List<System.Object> returnObject1 = new List<System.Object>();
					returnObject1.Add( (System.Object)listMessages);
					
					return returnObject1;
				}
				return null;
			},
			              delegate(List<System.Object> resultThread) {
				if(webServiceInterface != null){
					webServiceInterface.Request(resultThread != null ? resultThread[0] : response, operation, HTTP_StatusCode);
				}
			});
			//=============================================================
			break;

		case SIOperation_PostRemoveMessage: 		
			// Removal replies are forwarded raw.
			webServiceInterface.Request(response, operation, HTTP_StatusCode);
			break;


		case SIOperation_SendEnanoVariables: 			
			// This reply is only logged; there is no listener call for it.
			if(debugMode)Debug.Log("Webservice SIOperation_SendEnanoVariables "+ response);
			break;
			
		///=========================================================
		// ENEMISTADES
		//=========================================================
			
		//StartBattle
		case SIOperation_PostStartBattle: 		
			//=============================================================
			ThreadController.getInstance().ExecuteThread( () => {
				if(debugMode)Debug.Log("Webservice SIOperation_PostStartBattle "+ response);
				// On a 200 reply the parsed data is written into the current enano's CurrentBattle
				// in place. The listener gets the raw response in every case.
				if(HTTP_StatusCode == 200){
					
					JSONObject responseJson = JSONObject.Parse(response);

					JsonParserCustom.getInstance().ParserStartBattle(responseJson, PlayerController.getInstance().dataSystem._enanoActual.CurrentBattle);

				}
				return null;
			},
			              delegate(List<System.Object> resultThread) {
				if(webServiceInterface != null){
					webServiceInterface.Request(response, operation, HTTP_StatusCode);
				}
			});
			//=============================================================
			break;

		//PostBattleAcceptUser
		case SIOperation_PostBattleAcceptUser: 	

			// Accepting a battle changes no local state here; the raw reply goes to the listener
			// if there is one.
			if(webServiceInterface != null){
				webServiceInterface.Request(response, operation, HTTP_StatusCode);
			}


			break;

		//PostBattleCancelUser
		case SIOperation_PostBattleCancelUser: 		
			
			
			// This is the battle that PostBattleCancelUser attached as returnObject. A resend from
			// SendBattlesPend attaches the same queued object.
			ObjectBattle objectBattleAccept = (ObjectBattle)returnObject;
			
			// On success the battle that was queued for resend is removed by reference through
			// returnObject, then saved. On failure of a caller's request every pending battle is
			// resent, including this one.
			if(HTTP_StatusCode == 200){
				if(objectBattleAccept != null){
					PlayerController.getInstance().dataSystem._enanoActual.ListBattlesPendSend.Remove (objectBattleAccept);
					PlayerController.getInstance().SaveBattle();
				}
			} else {
				//Si no se ha enviado comprobamos si tenemos alguna batalla pendiente
				if(webServiceInterface != null) SendBattlesPend();
			}


			// The listener, when one is present, is told after the queue has been updated.
			if(webServiceInterface != null){
				webServiceInterface.Request(response, operation, HTTP_StatusCode);
			}
			
			break;

		//PostBattleResult
		case SIOperation_PostBattleResult: 			
			//=============================================================
			if(HTTP_StatusCode == 200 || HTTP_StatusCode == 432){
				
				objectBattleAccept = (ObjectBattle)returnObject;
				if(objectBattleAccept != null){
					PlayerController.getInstance().dataSystem._enanoActual.ListBattlesPendSend.Remove (objectBattleAccept);
					PlayerController.getInstance().SaveBattle();
				}
			}
			
			ThreadController.getInstance().ExecuteThread( () => {
				
				if(debugMode)Debug.Log("Webservice SIOperation_PostBattleResult "+ response);

				if(HTTP_StatusCode == 200 || HTTP_StatusCode == 432){

					// On 200 or 432 the reply is parsed into a new ObjectBattle, and that object,
					// not the sent one, is what the listener receives.
					JSONObject responseJson = JSONObject.Parse(response);

					ObjectBattle returnBattle = JsonParserCustom.getInstance().ParserResultBattle(responseJson);


					List<System.Object> returnObject1 = new List<System.Object>();
					returnObject1.Add( (System.Object)returnBattle);
					
					return returnObject1;
				}
				return null;
			},
			              delegate(List<System.Object> resultThread) {

				// Only 200 and 432 produce a parsed list, so resultThread[0] is read only in that
				// branch. Other statuses resend pending battles when a caller is set and hand the
				// raw response to the caller.
				if( HTTP_StatusCode == 200 || HTTP_StatusCode == 432){
					if(webServiceInterface != null){
						webServiceInterface.Request(resultThread[0], operation, HTTP_StatusCode);
					}
				} else {
					//Si no se ha enviado comprobamos si tenemos alguna batalla pendiente
					if(webServiceInterface != null) SendBattlesPend();
					if(webServiceInterface != null){
						webServiceInterface.Request(response, operation, HTTP_StatusCode);
					}
				}

			});
			//=============================================================
			break;
			
		//GetCurrentBattles
		case SIOperation_GetCurrentBattles: 			
			//=============================================================
			ThreadController.getInstance().ExecuteThread( () => {
				
				if(debugMode)Debug.Log("Webservice GetCurrentBattles "+ response);
				List<ObjectBattle> listCurrentBattles = new List<ObjectBattle>();
				// A list is always returned, empty unless the status is 200. resultThread[0] in
				// the completion delegate therefore always exists.
				if(HTTP_StatusCode == 200){	
					JSONArray responseJson = JSONArray.Parse(response);
					if(debugMode)Debug.Log("Webservice GetCurrentBattles "+ responseJson);
					
					listCurrentBattles = JsonParserCustom.getInstance().ParserGetCurrentBattles(responseJson);

				}
				
				List<System.Object> returnObject1 = new List<System.Object>();
				returnObject1.Add( (System.Object)listCurrentBattles);
				
				return returnObject1;
			},
			              delegate(List<System.Object> resultThread) {
				if(webServiceInterface != null){
					webServiceInterface.Request(resultThread[0], operation, HTTP_StatusCode);
				}
			});
			//=============================================================
			break;

		// SIOperation_GetListFriends
		case SIOperation_GetListFriends: 			
			//=============================================================
			ThreadController.getInstance().ExecuteThread( () => {
				
				if(debugMode)Debug.Log("Webservice SIOperation_GetListFriends "+ response);
				List<Enano> MyListFriends = new List<Enano>();
				// As with current battles, a non-200 reply yields an empty list rather than the
				// raw response.
				if(HTTP_StatusCode == 200){	
					MyListFriends = JsonParserCustom.getInstance().ParserGetListFriends(JSONArray.Parse(response));
				}
				
				List<System.Object> returnObject1 = new List<System.Object>();
				returnObject1.Add( (System.Object)MyListFriends);
				
				return returnObject1;
			},
			              delegate(List<System.Object> resultThread) {
				if(webServiceInterface != null){
					webServiceInterface.Request(resultThread[0], operation, HTTP_StatusCode);
				}
			});
			//=============================================================
			break;
			
		//PostAddFriend
		case SIOperation_PostAddFriend: 
			// Add, delete, confirm and reject give the listener null and the status. They must be
			// called with a non-null listener, because these branches do not check for one.
			webServiceInterface.Request(null, operation, HTTP_StatusCode);
			break;
			
		//PostDeleteFriend
		case SIOperation_PostDeleteFriend: 
			webServiceInterface.Request(null, operation, HTTP_StatusCode);
			break;
			
		//PostConfirmAddFriend
		case SIOperation_PostConfirmAddFriend: 
			webServiceInterface.Request(null, operation, HTTP_StatusCode);
			break;
			
		//PostRejectAddFriend
		case SIOperation_PostRejectAddFriend: 			
			webServiceInterface.Request(null, operation, HTTP_StatusCode);
			break;



		//SIOperation_PostRegisterNewProfile
		case SIOperation_PostRegisterNewProfile: 		
			// The profile create, edit and delete replies are forwarded raw for the caller to
			// read.
			webServiceInterface.Request(response, operation, HTTP_StatusCode);
			break;
			
		//SIOperation_PostEditProfile
		case SIOperation_PostEditProfile: 		
			webServiceInterface.Request(response, operation, HTTP_StatusCode);
			break;
			
		//SIOperation_PostDeleteProfile
		case SIOperation_PostDeleteProfile: 		
			webServiceInterface.Request(response, operation, HTTP_StatusCode);
			break;


		case SIOperation_GetMovesGame: 		
			// The moves reply is forwarded raw; parsing is left to the listener.
			webServiceInterface.Request(response, operation, HTTP_StatusCode);
			break;


		case SIOperation_SendMetrics: 			
			// Queued metrics are cleared as soon as a 200 arrives, before the body is parsed. Any
			// other status keeps them queued for the next flush.
			if(HTTP_StatusCode == 200){
					//RESET METRICS
					PlayerController.getInstance().ResetMetric ();
				}
			//=============================================================
			ThreadController.getInstance().ExecuteThread( () => {
				
				if(debugMode)Debug.Log("Webservice SIOperation_SendMetrics "+ response);
				if(HTTP_StatusCode == 200){

					//Crear una lista que va a contener los logros conseguidos en la respuesta.
					JSONObject responseJson = JSONObject.Parse(response);
					// Set when any game reaches level 5 from another level. For example, a reply
					// with nivel 5 for a game stored at level 3 sets it; a game already at level 5
					// does not.
					bool nuevaCapitulo = false;
					if(responseJson != null &&responseJson.GetValue("juegos")!=null)
					{
						JSONArray juegosJson = new JSONArray(responseJson.GetArray("juegos"));
						List<ObjectLogro> listLogros = new List<ObjectLogro>();
						
						if(juegosJson != null){	
							for(int j = 0;j<juegosJson.Length;j++)
							{
								// Each entry of juegos is matched by slug against the Configtitle
								// of the system games, and entries with no match are ignored.
								JSONObject juegoJson = juegosJson[j].Obj;
								string slugJson = juegoJson.GetString("slug");
								
								foreach(ObjectJuego gameSystem in GamesManager.getInstance().myListSystemGames ){
									
									if(gameSystem.Configtitle.Equals(slugJson)){
										
										if(juegoJson.GetValue("nivel")!=null){
											
											if((int)juegoJson.GetNumber("nivel") == 5 && gameSystem.Configgamelevel != 5){
												nuevaCapitulo = true;											
											}
											
											// The local game level takes the server's value. This
											// runs after the level-5 test above, so that test
											// compares against the old level.
											gameSystem.Configgamelevel = (int)juegoJson.GetNumber("nivel");
										}
										
										//Logros de cada juego
										if(juegoJson.GetValue("medallas")!=null)
										{
											JSONArray logrosjSON = new JSONArray(juegoJson.GetArray("medallas"));
											
											string nombreLogro = string.Empty;
											string logroUrl = string.Empty;
											if(logrosjSON != null){	
												for(int i = 0;i<logrosjSON.Length;i++)
												{
													JSONObject logroJson = logrosjSON[i].Obj;
													// Backslashes and double quotes are removed from the
													// name and URL of each medal before use.
													nombreLogro = logroJson.GetString("nombre").ToString().Replace("\\", string.Empty).Replace("\"", string.Empty);
													logroUrl = logroJson.GetString("url").ToString().Replace("\\", string.Empty).Replace("\"", string.Empty);
													
													// Medals with an empty name are skipped; every kept
													// one is marked as obtained.
													if(!nombreLogro.Equals(string.Empty)){
														ObjectLogro logro = new ObjectLogro();
														logro.Conseguido = true;
														logro.Logrourl = logroUrl;
														logro.Nombre = nombreLogro;
														listLogros.Add(logro);
													}
												}
											}
										}	
									}
								}
							}
						}
						// Element 0 is the achievement list and element 1 is the new-chapter flag;
						// the completion delegate reads them in that order. When juegos is absent
						// the work delegate returns null and no alert appears.
						List<System.Object> returnThread = new List<System.Object>();
						returnThread.Add((System.Object)listLogros);
						returnThread.Add((System.Object)nuevaCapitulo);
						return returnThread;
					}
				}
				return null;
			},
			              delegate(List<System.Object> resultThread) {
				if(HTTP_StatusCode == 200){
					//Creamos la alerta
					GetListStar(null);
					if(resultThread != null && resultThread.Count > 1){
						List<ObjectLogro> list = (List<ObjectLogro>)resultThread[0];
						
						if(list!=null && list.Count > 0){
							MenuAlertsUI.getInstance().ShowAlertAchievement(list);
						}
						// The level-unlock alert is shown at most once per reply, however many
						// games reached level 5.
						if((bool)resultThread[1])
						{
							MenuAlertsUI.getInstance().ShowAlert(LTController.getInstance().getText("alertCongratulationsLevelUnlock"), null,-1,false, string.Empty);
						}
					}
				}
			});
			//=============================================================
			break;

		case SIOperation_GetDocomoCheckSubscriptionVodafoneAndOthers: 
			// The subscription-check replies are forwarded raw.
			webServiceInterface.Request(response, operation, HTTP_StatusCode);
			break;
			
		case SIOperation_GetDocomoCheckSubscriptionEmocion: 		
			webServiceInterface.Request(response, operation, HTTP_StatusCode);
			break;
			
		case SIOperation_GetDocomoCheckSubscriptionWithBridgeToken: 	
			webServiceInterface.Request(response, operation, HTTP_StatusCode);
			break;
		
		// Operations with no case, such as SIOperation_PostMessageReaded, end here and no listener
		// is called.
		default:                           
			break;
		}
	}
	
	/// <summary>
	/// Passes a stop request to the transport for every request it has open. It fetches the
	/// transport first, in case Start has not run yet.
	/// </summary>
	public void StopConnections(){
		if(SystemConfig.getInstance().ModeDebug)Debug.Log("StopConnections");
		if(webServiceClient == null)
		{
			webServiceClient = this.GetComponent<WebServiceClient>();
		}
		webServiceClient.StopAllConnections();
	}
	
	#endregion


}
