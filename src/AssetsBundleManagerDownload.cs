/*
 * Runs one bundle download as a coroutine for the manager, reporting progress to the request's
 * interface and the result to its AssetsBundleResult. A bundle already present as a file at
 * urlLocal is reported as a success without downloading. Otherwise Unity's cache fetches it at the
 * request's remoteVersion. Unless stopped, each run ends in a FinishDownload call, which lets the
 * manager start the next request.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class AssetsBundleManagerDownload : MonoBehaviour
{
	#region Download
	public void Download (ObjectAssetsBundleRequest objectAssetsBundleRequest)
	{
		object[] parms = new object[1] { objectAssetsBundleRequest };
		// Started by name with the request wrapped in an object array, because StopDownload stops
		// the coroutine by the same name string.
		StartCoroutine ("WaitForStartDownload", parms);
	}

	public void StopDownload ()
	{
		StopCoroutine ("WaitForStartDownload");
	}

	IEnumerator WaitForStartDownload (object[] parms)
	{
		ObjectAssetsBundleRequest objectAssetsBundleRequestAux = (ObjectAssetsBundleRequest)parms [0];

		AssetsBundleManager.getInstance ().UnloadAssetBundles ();
		if (SystemConfig.getInstance ().ModeDebug) {
			Debug.Log ("url " + objectAssetsBundleRequestAux.urlLocal + " " + objectAssetsBundleRequestAux.urlAssetBundle);
		}

		bool errorDownloadAssetsBundle = false;
		bool errorDownloadAssetsBundleDeleteCache = false;

		if (!File.Exists (objectAssetsBundleRequestAux.urlLocal)) {

			// Caching must be ready before LoadFromCacheOrDownload is used, so the coroutine waits
			// one frame at a time.
			while (!Caching.ready)
				yield return null;
						
			if (SystemConfig.getInstance ().ModeDebug) {
				Debug.Log ("Iniciando Descarga desde: " + objectAssetsBundleRequestAux.urlAssetBundle);
			}

			int actualVersion = objectAssetsBundleRequestAux.remoteVersion;
			float downloadProgress = 0f;
			objectAssetsBundleRequestAux.assetsBundleInterface.StarDownload ();
			if (SystemConfig.getInstance().ModeDebug) {
				Debug.Log (objectAssetsBundleRequestAux.urlAssetBundle);
			}

			using (WWW wwwDownload = WWW.LoadFromCacheOrDownload (objectAssetsBundleRequestAux.urlAssetBundle, actualVersion)) {
				if (wwwDownload != null) {
					float myPassedTimeForOneDownload = 0;
					float timeOffSetDonwload = Time.time;
					bool errorConnectionInternet = false;

					// Stall check: the timer restarts whenever progress changes, and if progress
					// stays the same for more than 10 seconds the loop ends as a failure.
					while (!wwwDownload.isDone && string.IsNullOrEmpty (wwwDownload.error)) {
						if (downloadProgress == wwwDownload.progress) {
							myPassedTimeForOneDownload = Time.time - timeOffSetDonwload;
							if (myPassedTimeForOneDownload > 10f) {
								errorDownloadAssetsBundle = true;
								errorConnectionInternet = true;
								break;
							}
						} else {
							timeOffSetDonwload = Time.time;
							myPassedTimeForOneDownload = 0;
						}

						if (wwwDownload != null)
							downloadProgress = wwwDownload.progress;

						float actualProgress = 0;

						if (AssetsBundleManager.getInstance ().listObjectAssetsBundleRequestToDownload.Count != 0) {
							// Overall progress spreads the current file across the batch: with
							// three requests, one done and the current one at 0.5, it is (0.5 + 1)
							// / 3 = 0.5.
							actualProgress = (downloadProgress + AssetsBundleManager.getInstance ().totalScenesDownloaded) / AssetsBundleManager.getInstance ().listObjectAssetsBundleRequestToDownload.Count;
						} else {
							actualProgress = downloadProgress;
						}

						objectAssetsBundleRequestAux.assetsBundleInterface.UpdateStatusDownload (actualProgress);
						yield return null;
					}

					// A download error or a missing bundle is reported at once as a failure
					// without cache deletion, and the coroutine ends here.
					if (wwwDownload == null || ((wwwDownload.error != null && !string.IsNullOrEmpty (wwwDownload.error)) || wwwDownload.assetBundle == null)) {
						if (wwwDownload != null)
							wwwDownload.Dispose ();
						errorDownloadAssetsBundle = true;
						errorConnectionInternet = true;
						objectAssetsBundleRequestAux.assetsBundleResult.FinishDownload (true, false, objectAssetsBundleRequestAux);
						yield break;
					}

					if (errorConnectionInternet) {
						errorDownloadAssetsBundle = true;
						errorDownloadAssetsBundleDeleteCache = true;
					} else if (wwwDownload.error != null) {
						if(SystemConfig.getInstance().ModeDebug) {
							Debug.Log ("StartDownload4");
						}
						errorDownloadAssetsBundle = true;
						errorDownloadAssetsBundleDeleteCache = true;
					} else {
						if (SystemConfig.getInstance ().ModeDebug) {
							Debug.Log ("Descargado AssetBundle: " + objectAssetsBundleRequestAux.urlAssetBundle);
						}
						// On success, only the in-memory bundle is released; the cached copy stays
						// for later loads.
						wwwDownload.assetBundle.Unload (false);
					}
				}
			}
		} 


		Resources.UnloadUnusedAssets ();

		objectAssetsBundleRequestAux.assetsBundleResult.FinishDownload (errorDownloadAssetsBundle, errorDownloadAssetsBundleDeleteCache, objectAssetsBundleRequestAux);

	}
	#endregion
}
