/// <summary>
/// One request to the platform, filled by WebServiceController and sent by WebServiceClient.
/// requestParams is "&amp;key=value..." already escaped (sent in the query for GET, in the body for
/// POST), or a JSON text when typeSend is Json.
/// </summary>
public class ObjectWebServiceRequest {

	public enum TypeSend {Form, Json};

	public string url;
	public string requestParams = string.Empty;
	public WebServiceClient.httpMethodType httpMethod;
	public TypeSend typeSend = TypeSend.Form;
	public int operation;
	/// <summary>
	/// Handed back untouched to RequestClient (the battle being sent).
	/// </summary>
	public object returnObject;
	public WebServiceClientResult webServiceClientResult;
	public WebServiceInterface webServiceInterface;
}
