/*
 * Handles dragging an object that also carries a StethoscopeControllerScience1a. On grab it stops
 * any tween and turns its child colliders off. On release it goes kinematic, asks that controller
 * to check its position, and plays the catch or put sound.
 */
using UnityEngine;

public class DragableScience1a : DragableController {
	public float VerticalVelocity;
	public float Ymax ;
	public float Ymin ;

	public Vector3 Direction = Vector3.down;

	Vector3 positionInitial;

	public bool startTouch = false;

	public override bool OnTouchStarted(Vector3 touchPosition){
		startTouch = true;
		LeanTween.cancel(this.gameObject);
		GetComponent<Rigidbody2D>().freezeRotation = true;
		setCollider (false);
		GetComponent<StethoscopeControllerScience1a> ().lvlController.AudioManager.PlayFX ("CatchBall");
		return true;
	}

	public override bool OnTouchEnded(Vector3 touchPosition){
		startTouch 		= false;
		setCollider (false);
		GetComponent<Rigidbody2D>().isKinematic 	= true;
		GetComponent<StethoscopeControllerScience1a> ().CheckPosition ();
		GetComponent<StethoscopeControllerScience1a> ().lvlController.AudioManager.PlayFX ("PutBall");

		return true;
	}

	/// <summary>
	/// Only direct children whose names start with "Collider" are changed, and each of them must
	/// carry a Collider2D.
	/// </summary>
	public void setCollider(bool enabled){
		foreach(Transform child in transform) {
			if(child.name.StartsWith("Collider")){
				child.GetComponent<Collider2D>().enabled = enabled;
			}
		}
	}
}
