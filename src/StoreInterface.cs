/// <summary>
/// Told by StoreController (and the carrier billing plugins) how a purchase or subscription
/// operation ended.
/// </summary>
public interface StoreInterface {
	void RequestStoreController(StoreController.operationCodeRequest operation, StoreController.statusCodeRequest statusCode, object resultObject);
}
