/*
 * Sends trigger contacts of the answer box with either side limit or another balloon to its
 * balloon's ChangeDirection, so the box bounces the same way the balloon body does.
 */
using UnityEngine;

public class BoxAnswerIngles6c : MonoBehaviour {

	public BalloonControllerIngles6c balloonControllerIngles6c;
	
	private void OnTriggerEnter2D (Collider2D other)
    {
		if (other.gameObject.name.Equals ("limitRight")) {
			balloonControllerIngles6c.ChangeDirection (other.gameObject);
		}
		if (other.gameObject.name.Equals ("limitLeft")) {
			balloonControllerIngles6c.ChangeDirection (other.gameObject);
		}
		if (other.gameObject.GetComponent<BalloonControllerIngles6c> ()) {
			balloonControllerIngles6c.ChangeDirection (other.gameObject);
		}
	}
}
