using UnityEngine;

/// <summary>
/// Fireworks of the medal alert. The component starts disabled; AlertMedal hands it its audio
/// manager and enables it when the medal has finished spinning, so Start runs then.
/// </summary>
public class FireworksController : MonoBehaviour {
	public GameObject geFireworks;
	public AudioClip clipFireworks;
	public AudioManager audioManager;
	void Start () {
		// The effect is made a child, so it goes away when this object is destroyed.
		GameObject effect = Instantiate (geFireworks, this.transform.position, Quaternion.identity) as GameObject;
		effect.name = "Fireworks";
		effect.transform.parent = this.transform;
		audioManager.AddFX ("Fireworks", clipFireworks, 1.0f);
		audioManager.PlayFX ("Fireworks");
	}
}
