using UnityEngine;
using static Player.Kit;

namespace Player
{
	/// <summary>The app's own singletons: each prefab holds the script its getInstance looks for.</summary>
	public static partial class Prefabs
	{
		static void Prefabs_General_webServiceController(GameObject root) { Add(root, "WebServiceController", "WebServiceClient"); }
		static void Prefabs_General_LTController(GameObject root) { Add(root, "LTController"); }
		static void Prefabs_General_GEUtils(GameObject root) { Add(root, "UtilsCustom"); }
		static void Prefabs_General_GEKeyListener(GameObject root) { Add(root, "KeyListener"); }
		static void Prefabs_General_GESceneLoadController(GameObject root) { Add(root, "SceneLoadController"); }
		static void Prefabs_General_InternetController(GameObject root) { Add(root, "InternetController"); }
		static void Prefabs_General_GETorrinorAnalytics(GameObject root) { Add(root, "TorrinorAnalytics"); }
		static void Prefabs_General_ThreadController(GameObject root) { Add(root, "ThreadController"); }
		static void Prefabs_General_GEInstantiator(GameObject root) { Add(root, "Instantiator"); }
		static void Prefabs_General_GELeanTweenController(GameObject root) { Add(root, "LeanTweenController"); }
		static void Prefabs_General_GEStorecontroller(GameObject root) { Add(root, "StoreController"); }
		static void Prefabs_General_AssetsBundleManager(GameObject root) { Add(root, "AssetsBundleManager"); }
		static void Prefabs_General_GECallJavaPluginGeneralAndroid(GameObject root) { Add(root, "CallJavaPluginGeneralAndroid"); }
		static void Prefabs_General_GECallJavaPluginNaranyaCustomAndroid(GameObject root) { Add(root, "CallJavaPluginNaranyaCustomAndroid"); }
		static void Prefabs_General_GETouchBlock(GameObject root) { Add(root, typeof(BoxCollider2D)); }
	}
}
