/// <summary>
/// Receives from WebServiceClient the body and HTTP status code of a finished request, with the
/// request's operation, returnObject and caller.
/// </summary>
public interface WebServiceClientResult {
	void RequestClient(string response, int operation, int HTTP_StatusCode, object returnObject, WebServiceInterface webServiceInterface);
}
