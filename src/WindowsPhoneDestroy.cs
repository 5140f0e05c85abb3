/// <summary>
/// Removes its GameObject at Awake when the player platform is WP8Player.
/// </summary>
public class WindowsPhoneDestroy : UnityEngine.MonoBehaviour {

	// Use this for initialization
	void Awake () {
		if(UnityEngine.Application.platform == UnityEngine.RuntimePlatform.WP8Player) {
			UnityEngine.Object.Destroy (this.gameObject);
		}
	}
}
