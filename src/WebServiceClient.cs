using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The component beside WebServiceController that talks to the platform: sends each
/// ObjectWebServiceRequest with WWW (GET with requestParams in the query, POST with them in the
/// body) and hands the body and HTTP status code back to its WebServiceClientResult.
/// </summary>
public class WebServiceClient : MonoBehaviour {

	public enum httpMethodType {HTTP_METHOD_GET, HTTP_METHOD_POST};

	/// <summary>
	/// Status handed back when no answer arrives (no connection).
	/// </summary>
	private const int HTTP_StatusCodeNoAnswer = 500;

	// Callers send a request and load the next scene at once (the stars after a login, the
	// metrics, the language), so the answer must outlive the scene that asked.
	void Awake () {
		DontDestroyOnLoad (gameObject);
	}

	/// <summary>
	/// Starts the request; the answer comes later through RequestClient. login keeps the parameters
	/// (the password) out of the debug log.
	/// </summary>
	public void SendRequest(ObjectWebServiceRequest objectWebServiceRequest, bool login){
		if(SystemConfig.getInstance().ModeDebug)Debug.Log("SendRequest "+objectWebServiceRequest.operation+" "+objectWebServiceRequest.url+(login ? string.Empty : " "+objectWebServiceRequest.requestParams));
		StartCoroutine(WaitForRequest(objectWebServiceRequest));
	}

	private IEnumerator WaitForRequest(ObjectWebServiceRequest objectWebServiceRequest){
		string requestParams = objectWebServiceRequest.requestParams ?? string.Empty;
		WWW www;
		if(objectWebServiceRequest.httpMethod == httpMethodType.HTTP_METHOD_GET){
			string url = objectWebServiceRequest.url;
			if(!requestParams.Equals(string.Empty)){
				url = url + (url.Contains("?") ? "&" : "?") + requestParams.TrimStart('&');
			}
			www = new WWW(url);
		} else {
			Dictionary<string, string> headers = new Dictionary<string, string>();
			headers.Add("Content-Type", objectWebServiceRequest.typeSend == ObjectWebServiceRequest.TypeSend.Json ? "application/json" : "application/x-www-form-urlencoded");
			www = new WWW(objectWebServiceRequest.url, System.Text.Encoding.UTF8.GetBytes(requestParams), headers);
		}
		yield return www;

		// The status line ("HTTP/1.1 200 OK") is the STATUS response header.
		int HTTP_StatusCode = HTTP_StatusCodeNoAnswer;
		string status;
		if(www.responseHeaders.TryGetValue("STATUS", out status)){
			HTTP_StatusCode = int.Parse(status.Split(' ')[1]);
		}
		if(SystemConfig.getInstance().ModeDebug)Debug.Log("RequestClient "+objectWebServiceRequest.operation+" "+HTTP_StatusCode+" "+www.error);
		objectWebServiceRequest.webServiceClientResult.RequestClient(www.text, objectWebServiceRequest.operation, HTTP_StatusCode, objectWebServiceRequest.returnObject, objectWebServiceRequest.webServiceInterface);
	}

	/// <summary>
	/// Drops every request in progress: their answers are not handed back.
	/// </summary>
	public void StopAllConnections(){
		StopAllCoroutines();
	}
}
