/*
 * Keeps one persistent manager that checks whether game asset bundles are already in Unity's
 * cache, queues downloads for a single game or for every game of a course, and loads a cached
 * bundle before switching scene. DownloadGames builds a list of requests and hands the first one
 * to the sibling AssetsBundleManagerDownload component. Each completion comes back through
 * FinishDownload, which advances the shared totalScenesDownloaded index and starts the next
 * request. GetUrls writes the two URL fields that its callers read right afterwards, so it must be
 * called before each use. Remote versions come from player data and local ones from PlayerPrefs,
 * and the static actualWWWBundle holds the single bundle kept loaded.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using System.IO;

public class AssetsBundleManager : MonoBehaviour, AssetsBundleResult
{
	/// <summary>
	/// Written by GetUrls for the game last passed to it and read right after by the caller, like
	/// urlLocal below.
	/// </summary>
	string urlAssetBundle = string.Empty;
	string urlLocal;

	/// <summary>
	/// Requests of the current batch in download order. It is cleared at the start of each
	/// DownloadGames call and indexed by totalScenesDownloaded, and the download coroutine reads
	/// its Count to scale progress.
	/// </summary>
	public List<ObjectAssetsBundleRequest> listObjectAssetsBundleRequestToDownload = new List<ObjectAssetsBundleRequest> ();

	AssetsBundleManagerDownload assetsBundleManagerDownload;

	private static AssetsBundleManager assetsBundleManager = null;

	/// <summary>
	/// Resolves the singleton lazily. It first looks for a scene object named AssetsBundleManager,
	/// and otherwise instantiates the prefab from Resources and renames it so later Find calls
	/// match. The reference is cached after the first call.
	/// </summary>
	public static AssetsBundleManager getInstance ()
	{
		if (assetsBundleManager == null) {
			GameObject go = GameObject.Find ("AssetsBundleManager");
			if (go == null) {
				go = Instantiate (Resources.Load ("Prefabs/General/AssetsBundleManager"), Vector3.zero, Quaternion.identity) as GameObject;
				go.name = "AssetsBundleManager";
			}
			assetsBundleManager = go.GetComponent<AssetsBundleManager> ();
		}
		return assetsBundleManager;
	}

	void Awake ()
	{
		// Keeps the manager and its download component alive across scene loads, which
		// LoadSceneLevels needs because it keeps running while the scene changes.
		DontDestroyOnLoad (transform.gameObject);
	}

	void Start ()
	{
		// Cached here, but every method that starts or stops a download fetches it again if it is
		// still null, since those calls can arrive before Start runs.
		assetsBundleManagerDownload = GetComponent<AssetsBundleManagerDownload> ();
	}

	#region CheckIfExistFile
	/// <summary>
	/// Checks one game against the cache at its remote version. When it is cached, the caller is
	/// told at once with FinishDownload(false, false); otherwise a one-item batch download starts.
	/// The course id 0 is ignored in Game mode.
	/// </summary>
	public void CheckGame (AssetsBundleInterface assetsBundleInterfaceAux, string gameAux)
	{
		if (SystemConfig.getInstance ().ModeDebug) {
			Debug.Log ("CheckGame: " + gameAux);
		}
		bool existData = CheckIfLocal (ObjectAssetsBundleRequest.TypeDownload.Game, 0, gameAux);
		if (existData) {
			assetsBundleInterfaceAux.FinishDownload (false, false);
		} else {
			DownloadGames (assetsBundleInterfaceAux, ObjectAssetsBundleRequest.TypeDownload.Game, 0, gameAux);
		}
	}

	/// <summary>
	/// Count of finished requests in the batch, which is also the index of the request in progress;
	/// with three queued, it reads 1 while the second one downloads.
	/// </summary>
	public int totalScenesDownloaded;

	/// <summary>
	/// In Course mode, each game whose Configcourse equals idCourseAux is queued; in Game mode,
	/// each game whose title equals gameAux. The first request is indexed directly, so at least one
	/// game must match or that index access throws.
	/// </summary>
	public void DownloadGames (AssetsBundleInterface assetsBundleInterfaceAux, ObjectAssetsBundleRequest.TypeDownload typeDownloadAux, int idCourseAux, string gameAux)
	{
		totalScenesDownloaded = 0;
		listObjectAssetsBundleRequestToDownload.Clear ();

		if (SystemConfig.getInstance ().ModeDebug) {
			Debug.Log ("DownloadGames TRY: " + gameAux);
		}
			
				
		foreach (var item in GamesManager.getInstance().myListSystemGames) {
			if (typeDownloadAux == ObjectAssetsBundleRequest.TypeDownload.Course) {
				if (item.Configcourse == idCourseAux) {
					if (SystemConfig.getInstance ().ModeDebug) {
						Debug.Log ("DownloadGames: " + item.Configtitle);
					}
					listObjectAssetsBundleRequestToDownload.Add (PrepareDownload (assetsBundleInterfaceAux, typeDownloadAux, item));					
				}
			} else if (item.Configtitle.Equals (gameAux)) {
				if (SystemConfig.getInstance ().ModeDebug) {
					Debug.Log ("DownloadGames: " + item.Configtitle);
				}
				listObjectAssetsBundleRequestToDownload.Add (PrepareDownload (assetsBundleInterfaceAux, typeDownloadAux, item));
			}
		}

		if(assetsBundleManagerDownload == null) {
			assetsBundleManagerDownload = GetComponent<AssetsBundleManagerDownload> ();
		}
		// Set before each Download call and cleared by FinishDownload and CancelDownload.
		isDownloading = true;
		assetsBundleManagerDownload.Download (listObjectAssetsBundleRequestToDownload [totalScenesDownloaded]);
	}

	public bool isDownloading;

	public ObjectAssetsBundleRequest PrepareDownload (AssetsBundleInterface assetsBundleInterfaceAux, ObjectAssetsBundleRequest.TypeDownload typeDownloadAux, ObjectJuego objectJuegoAux)
	{
		ObjectAssetsBundleRequest objectAssetsBundleRequest = new ObjectAssetsBundleRequest ();

		// GetUrls fills the shared URL fields for this game, and they are copied into the request
		// at once, before any other call can overwrite them.
		GetUrls (objectJuegoAux.Configtitle);

		objectAssetsBundleRequest.objectJuego = objectJuegoAux;
		objectAssetsBundleRequest.typeDownload = typeDownloadAux;
		objectAssetsBundleRequest.urlAssetBundle = urlAssetBundle;
		objectAssetsBundleRequest.urlLocal = urlLocal;
		// The target cache version is the remote one for the game's course, so the download
		// replaces any older cached copy; course ids outside 1 to 6 give -1.
		objectAssetsBundleRequest.remoteVersion = GetRemoteVersion (objectJuegoAux.Configcourse);
		objectAssetsBundleRequest.assetsBundleResult = this;
		objectAssetsBundleRequest.assetsBundleInterface = assetsBundleInterfaceAux; 

		return objectAssetsBundleRequest;
	}

	/// <summary>
	/// Builds both paths from the game title. For game G on a GooglePlay build, urlLocal is
	/// streamingAssetsPath + "/AssetBundles/G.unity3d" and urlAssetBundle is UrlAssetBundles +
	/// version + "/Android/G.unity3d". Platforms not listed keep only the base, the version and a
	/// slash.
	/// </summary>
	private void GetUrls (string game)
	{
		urlLocal = Application.streamingAssetsPath + "/AssetBundles/" + game + ".unity3d";
		urlAssetBundle = SystemConfig.getInstance().UrlAssetBundles + SystemConfig.getInstance().version + "/";

		if (SystemConfig.getInstance ().TipoCompilarPlataforma == SystemConfig.CompilarPlataforma.GooglePlay 
		    || SystemConfig.getInstance().TipoCompilarPlataforma == SystemConfig.CompilarPlataforma.Amazon
		    || SystemConfig.getInstance ().TipoCompilarPlataforma == SystemConfig.CompilarPlataforma.Movistar
		    || SystemConfig.getInstance().TipoCompilarPlataforma == SystemConfig.CompilarPlataforma.Naranya
		    || SystemConfig.getInstance().TipoCompilarPlataforma == SystemConfig.CompilarPlataforma.Claro
		    || SystemConfig.getInstance ().TipoCompilarPlataforma == SystemConfig.CompilarPlataforma.Orange
		    || SystemConfig.getInstance().TipoCompilarPlataforma == SystemConfig.CompilarPlataforma.SamsungApps 
		    || SystemConfig.getInstance().TipoCompilarPlataforma == SystemConfig.CompilarPlataforma.Tigo
		    || SystemConfig.getInstance().TipoCompilarPlataforma == SystemConfig.CompilarPlataforma.Alcatel 
            || SystemConfig.getInstance().TipoCompilarPlataforma == SystemConfig.CompilarPlataforma.MovistarLatm
		    || SystemConfig.getInstance().TipoCompilarPlataforma == SystemConfig.CompilarPlataforma.Vodafone) {
			urlAssetBundle = urlAssetBundle + "Android/" + game + ".unity3d";
			if (SystemConfig.getInstance ().LoadBundlesLocal) {
				urlAssetBundle = "file://" + SystemConfig.getInstance ().UrlLoadLocalBundles + game + ".unity3d";
			}

		}

		if (SystemConfig.getInstance().TipoCompilarPlataforma == SystemConfig.CompilarPlataforma.AppleStore) {
			urlAssetBundle = urlAssetBundle + "iOS/" + game + ".unity3d";
			if (SystemConfig.getInstance ().LoadBundlesLocal) {
				urlAssetBundle = "file://" + SystemConfig.getInstance ().UrlLoadLocalBundles + game + ".unity3d";
			}

		}

		if (SystemConfig.getInstance().TipoCompilarPlataforma == SystemConfig.CompilarPlataforma.WindowsPhoneStore) {
			urlAssetBundle = urlAssetBundle + "WP8/" + game + ".unity3d";
			if (SystemConfig.getInstance ().LoadBundlesLocal) {
				urlAssetBundle = "file://" + SystemConfig.getInstance ().UrlLoadLocalBundles + game + ".unity3d";
			}

		}

		if (SystemConfig.getInstance().TipoCompilarPlataforma == SystemConfig.CompilarPlataforma.WebGl) {
			urlAssetBundle = urlAssetBundle + "WebGl/" + game + ".unity3d";
			if (SystemConfig.getInstance ().LoadBundlesLocal) {
				urlAssetBundle = "file://" + SystemConfig.getInstance ().UrlLoadLocalBundles + game + ".unity3d";
			}
		}

	}

	/// <summary>
	/// Maps course ids 1 to 6 to the bundle versions held in player data; any other id yields -1.
	/// </summary>
	public int GetRemoteVersion (int idCourse)
	{
		int versionReturn = -1;
		switch (idCourse) {
		case 1:
			versionReturn = PlayerController.getInstance ().dataSystem.bundleVersionPrimaryCache;
			break;
		case 2:
			versionReturn = PlayerController.getInstance ().dataSystem.bundleVersionSecondaryCache;
			break;
		case 3:
			versionReturn = PlayerController.getInstance ().dataSystem.bundleVersionThirdCache;
			break;
		case 4:
			versionReturn = PlayerController.getInstance ().dataSystem.bundleVersionFourthCache;
			break;
		case 5:
			versionReturn = PlayerController.getInstance ().dataSystem.bundleVersionFifthCache;
			break;
		case 6:
			versionReturn = PlayerController.getInstance ().dataSystem.bundleVersionSixthCache;
			break;
		default:
			break;
		}

		return versionReturn;
	}

	/// <summary>
	/// Same mapping over PlayerPrefs keys. PlayerPrefs.GetInt returns 0 for a key that was never
	/// written, so a course that was never downloaded reads as version 0.
	/// </summary>
	public int GetLocalVersion (int idCourse)
	{
		int versionReturn = -1;
		switch (idCourse) {
		case 1:
			versionReturn = PlayerPrefs.GetInt ("assetBundlePrimary");
			break;
		case 2:
			versionReturn = PlayerPrefs.GetInt ("assetBundleSecondary");
			break;
		case 3:
			versionReturn = PlayerPrefs.GetInt ("assetBundleThird");
			break;
		case 4:
			versionReturn = PlayerPrefs.GetInt ("assetBundleFourth");
			break;
		case 5:
			versionReturn = PlayerPrefs.GetInt ("assetBundleFifth");
			break;
		case 6:
			versionReturn = PlayerPrefs.GetInt ("assetBundleSixth");
			break;
		default:
			break;
		}

		return versionReturn;
	}

	/// <summary>
	/// Stores a version only for course ids 1 to 6, and returns the value passed in whether or not
	/// it was stored.
	/// </summary>
	int SetLocalVersion (int idCourse, int version)
	{
		switch (idCourse) {
		case 1:
			PlayerPrefs.SetInt ("assetBundlePrimary", version);
			break;
		case 2:
			PlayerPrefs.SetInt ("assetBundleSecondary", version);
			break;
		case 3:
			PlayerPrefs.SetInt ("assetBundleThird", version);
			break;
		case 4:
			PlayerPrefs.SetInt ("assetBundleFourth", version);
			break;
		case 5:
			PlayerPrefs.SetInt ("assetBundleFifth", version);
			break;
		case 6:
			PlayerPrefs.SetInt ("assetBundleSixth", version);
			break;
		default:
			break;
		}
		return version;
	}
	#endregion

	/// <summary>
	/// Stops the running download coroutine, then removes the cached bundles of the game or course
	/// and releases loaded assets. FinishDownload also reaches this method when a failed download
	/// asks for its cache to be cleared.
	/// </summary>
	public void CancelDownload (ObjectAssetsBundleRequest.TypeDownload typeDownloadAux, int idCourseAux, string gameAux)
	{
		if (SystemConfig.getInstance ().ModeDebug) {
			Debug.Log ("Cancelando Descarga: " + gameAux);
		}
		if(assetsBundleManagerDownload == null) {
			assetsBundleManagerDownload = GetComponent<AssetsBundleManagerDownload> ();
		}
		isDownloading = false;
		assetsBundleManagerDownload.StopDownload ();
		DeleteLocalData (typeDownloadAux, idCourseAux, gameAux);
		Resources.UnloadUnusedAssets ();
	}

	#region Limpiar los datos de una ruta
	public void DeleteLocalData (ObjectAssetsBundleRequest.TypeDownload typeDownloadAux, int idCourseAux, string gameAux)
	{
		foreach (var item in GamesManager.getInstance().myListSystemGames) {
			if (typeDownloadAux == ObjectAssetsBundleRequest.TypeDownload.Course) {
				if (item.Configcourse == idCourseAux) {
					GetUrls (item.Configtitle);
					// The cache names a bundle by its file; every version of it goes.
					Caching.ClearAllCachedVersions (Path.GetFileName (urlAssetBundle));
				}
			} else if (item.Configtitle.Equals (gameAux)) {
				GetUrls (item.Configtitle);
				Caching.ClearAllCachedVersions (Path.GetFileName (urlAssetBundle));
			}
		}
		// Also releases the bundle currently held in actualWWWBundle.
		UnloadAssetBundles ();
	}
	#endregion

	#region Comprobamos si ya existe en memoria
	/// <summary>
	/// In Game mode, returns whether the first game with that title is cached at its remote
	/// version, and false when no title matches. In Course mode, returns true only when every game
	/// of the course is cached: a single miss sets returnValue and flips the answer to false. A
	/// course with no games returns true.
	/// </summary>
	public bool CheckIfLocal (ObjectAssetsBundleRequest.TypeDownload typeDownloadAux, int idCourseAux, string gameAux)
	{
		bool returnValue = false;
		foreach (var item in GamesManager.getInstance().myListSystemGames) {
			if (typeDownloadAux == ObjectAssetsBundleRequest.TypeDownload.Course) {
				if (item.Configcourse == idCourseAux) {
					GetUrls (item.Configtitle);
					int versionTemp = GetRemoteVersion (item.Configcourse);
					if (!Caching.IsVersionCached (urlAssetBundle, versionTemp)) {
						returnValue = true;
					}

				}
			} else if (item.Configtitle.Equals (gameAux)) {
				GetUrls (item.Configtitle);
				int versionTemp = GetRemoteVersion (item.Configcourse);
				if (Caching.IsVersionCached (urlAssetBundle, versionTemp) == true) {
					return true;
				} else
					return false;
			}
		}

		if (typeDownloadAux == ObjectAssetsBundleRequest.TypeDownload.Course) {
			if (returnValue == true) {
				return false;
			} else
				return true;
		} else
			return false;
	}
	#endregion

	/// <summary>
	/// Loads the selected game's bundle at the locally recorded version, then switches to that
	/// game's own scene. The local version is written only after a batch finishes without error.
	/// </summary>
	public IEnumerator ForceLoadCourse ()
	{
		UnloadAssetBundles ();
		if (SystemConfig.getInstance ().ModeDebug) {
			Debug.Log ("ForceLoadCourse");
		}

		GetUrls (GamesManager.getInstance().myGameSelect.Configtitle);

		// Kept in the static field so the bundle stays loaded into the next scene until
		// UnloadAssetBundles releases it.
		actualWWWBundle = WWW.LoadFromCacheOrDownload (urlAssetBundle, GetLocalVersion (GamesManager.getInstance().myGameSelect.Configcourse));

		yield return actualWWWBundle;

		SceneManager.LoadSceneAsync (GamesManager.getInstance().myGameSelect.Configscenegame);

	}

	public void LoadAssetBundlesGameAndSceneLevels ()
	{
		StartCoroutine (WaitForLoadAssetBundlesGame ());
	}

	/// <summary>
	/// Static, so every instance shares it. It holds at most one bundle, and each load first
	/// unloads the previous one.
	/// </summary>
	static WWW actualWWWBundle;

	/// <summary>
	/// Same steps as ForceLoadCourse, but it ends in the fixed scene SceneLevels through a second
	/// coroutine.
	/// </summary>
	IEnumerator WaitForLoadAssetBundlesGame ()
	{
		UnloadAssetBundles ();
		if (SystemConfig.getInstance ().ModeDebug) {
			Debug.Log ("LoadAssetBundlesGame");
		}
		GetUrls (GamesManager.getInstance().myGameSelect.Configtitle);

		actualWWWBundle = WWW.LoadFromCacheOrDownload (urlAssetBundle, GetLocalVersion (GamesManager.getInstance().myGameSelect.Configcourse));

		yield return actualWWWBundle;

		StartCoroutine (LoadSceneLevels ());
	}

	IEnumerator LoadSceneLevels ()
	{
		AsyncOperation async = SceneManager.LoadSceneAsync ("SceneLevels");
		yield return async;
		if (SystemConfig.getInstance ().ModeDebug) {
			Debug.Log ("Loading complete");
		}
	}

	#region Descargar los AssetBundles
	/// <summary>
	/// Unload(false) frees the bundle's data but leaves assets already taken from it alive. The WWW
	/// is then disposed and the field cleared, so a second call finds null and only runs
	/// UnloadUnusedAssets.
	/// </summary>
	public void UnloadAssetBundles ()
	{
		if (SystemConfig.getInstance ().ModeDebug) {
			Debug.Log ("UnloadAssetBundles");
		}	

		if (actualWWWBundle != null) {
			if (actualWWWBundle.assetBundle != null) {
				actualWWWBundle.assetBundle.Unload (false);
				if (SystemConfig.getInstance ().ModeDebug) {
					Debug.Log ("UnloadAssetBundles borro todo contenido assets");
				}
				Destroy (actualWWWBundle.assetBundle);
			}
		}
		if (actualWWWBundle != null) {
			actualWWWBundle.Dispose ();
		}

		actualWWWBundle = null;

		Resources.UnloadUnusedAssets ();

	}

	/// <summary>
	/// Callback from the download coroutine for each request. It counts the request as done; if
	/// more remain and there was no error, it starts the next one and tells the caller with a true
	/// second flag. Otherwise the batch ends: on success, the remote version of this request's
	/// course is saved as local, and the caller gets a false second flag. With three queued, the
	/// first two completions start items 1 and 2, and the third saves the version.
	/// </summary>
	public void FinishDownload (bool error, bool deleteAssetsBundle, ObjectAssetsBundleRequest objectAssetsBundleRequest)
	{
		isDownloading = false;
		// When the coroutine asks for cache deletion, this game or course is cancelled and its
		// cached copies cleared before the request is counted.
		if (deleteAssetsBundle) {
			CancelDownload (objectAssetsBundleRequest.typeDownload, objectAssetsBundleRequest.objectJuego.Configcourse, objectAssetsBundleRequest.objectJuego.Configtitle);
		}
		totalScenesDownloaded += 1;
		UnloadAssetBundles ();
		// An error ends the batch even with items left, so the remaining requests are not
		// attempted.
		if (totalScenesDownloaded != listObjectAssetsBundleRequestToDownload.Count && !error) {
			if (assetsBundleManagerDownload == null) {
				assetsBundleManagerDownload = GetComponent<AssetsBundleManagerDownload> ();
			}
			isDownloading = true;
			assetsBundleManagerDownload.Download (listObjectAssetsBundleRequestToDownload [totalScenesDownloaded]);	
			objectAssetsBundleRequest.assetsBundleInterface.FinishDownload (error, true);	
		} else {
			if (!error) {
				SetLocalVersion (objectAssetsBundleRequest.objectJuego.Configcourse, GetRemoteVersion (objectAssetsBundleRequest.objectJuego.Configcourse));
			}
			objectAssetsBundleRequest.assetsBundleInterface.FinishDownload (error, false);	
		}
	}

	#endregion
}
