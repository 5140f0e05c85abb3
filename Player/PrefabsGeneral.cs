/*
 * Fills each app-wide singleton prefab with the components its getInstance looks for, added to the
 * root itself. Add skips a type the root already has, so a second call on the same root duplicates
 * nothing. Most prefabs get one script; webServiceController and AssetsBundleManager get two.
 */
using UnityEngine;
using static Player.Kit;

namespace Player
{
	/// <summary>The app's own singletons: each prefab holds the script its getInstance looks for.</summary>
	public static partial class Prefabs
	{
		static void Prefabs_General_webServiceController(GameObject root) { Add(root, typeof(WebServiceController), typeof(WebServiceClient)); }
		static void Prefabs_General_LTController(GameObject root) { Add(root, typeof(LTController)); }
		static void Prefabs_General_GEUtils(GameObject root) { Add(root, typeof(UtilsCustom)); }
		static void Prefabs_General_GEKeyListener(GameObject root) { Add(root, typeof(KeyListener)); }
		static void Prefabs_General_GESceneLoadController(GameObject root) { Add(root, typeof(SceneLoadController)); }
		static void Prefabs_General_InternetController(GameObject root) { Add(root, typeof(InternetController)); }
		static void Prefabs_General_GETorrinorAnalytics(GameObject root) { Add(root, typeof(TorrinorAnalytics)); }
		static void Prefabs_General_ThreadController(GameObject root)
		{
			// The thread prefab also makes GESimpleThread as a separate root with a SimpleThread,
			// reachable only through geSimpleThread.
			Get<ThreadController>(Add(root, typeof(ThreadController))).geSimpleThread = Obj("GESimpleThread", (Transform)null, typeof(SimpleThread));
		}
		static void Prefabs_General_GEInstantiator(GameObject root) { Add(root, typeof(Instantiator)); }
		static void Prefabs_General_GELeanTweenController(GameObject root) { Add(root, typeof(LeanTweenController)); }
		static void Prefabs_General_GEStorecontroller(GameObject root) { Add(root, typeof(StoreController)); }
		static void Prefabs_General_AssetsBundleManager(GameObject root) { Add(root, typeof(AssetsBundleManager), typeof(AssetsBundleManagerDownload)); }
		static void Prefabs_General_GECallJavaPluginGeneralAndroid(GameObject root) { Add(root, typeof(CallJavaPluginGeneralAndroid)); }
		static void Prefabs_General_GECallJavaPluginNaranyaCustomAndroid(GameObject root) { Add(root, typeof(CallJavaPluginNaranyaCustomAndroid)); }
		/// <summary>
		/// GETouchBlock gets only a collider and no script, so a point tap that
		/// Physics2D.OverlapPoint resolves to it sends mouse messages to nothing.
		/// </summary>
		static void Prefabs_General_GETouchBlock(GameObject root) { Add(root, typeof(BoxCollider2D)); }
	}
}
