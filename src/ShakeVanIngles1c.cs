/*
 * Ping-pongs the object's local y to moveY over vel seconds, endlessly.
 */
using UnityEngine;

public class ShakeVanIngles1c : MonoBehaviour {

	public float moveY = -1.5f;
	public float vel = 0.1f;

	void Start () {
		
		LeanTween.moveLocalY(gameObject, moveY, vel).setLoopPingPong();
	}
}
