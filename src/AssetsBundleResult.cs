/// <summary>
/// Gets from AssetsBundleManagerDownload the end of a download, with whether the cached bundle has
/// to be deleted.
/// </summary>
public interface AssetsBundleResult {
	void FinishDownload(bool error, bool deleteAssetsBundle, ObjectAssetsBundleRequest objectAssetsBundleRequest);
}
