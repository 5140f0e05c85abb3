using UnityEngine;

public class Fireworks : MonoBehaviour {
	public GameObject geFireworks;
	void Start () {
		// The effect is made a child, so it goes away when this object is destroyed.
		GameObject effect = Instantiate (geFireworks, this.transform.position, Quaternion.identity) as GameObject;
		effect.name = "Fireworks";
		effect.transform.parent = this.transform;
	}
}
