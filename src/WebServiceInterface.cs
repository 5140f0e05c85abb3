/// <summary>
/// Caller of a WebServiceController request: gets the answer (parsed, raw or null as the operation
/// decides), the operation number (WebServiceController.SIOperation_...) and the HTTP status code.
/// </summary>
public interface WebServiceInterface {
	void Request(object myobject, int operation, int HTTP_StatusCode);
}
