/// <summary>
/// Follows one bundle download queued in AssetsBundleManager: its start, its progress and its end.
/// </summary>
public interface AssetsBundleInterface {
	void StarDownload();
	void UpdateStatusDownload(float progress);
	void FinishDownload(bool error, bool moreDownloads);
}
