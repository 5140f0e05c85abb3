/*
 * Moves the frog in vertical hops of 0.75 units between its start height and six hops above it,
 * tweening each hop over 0.3 seconds and ignoring new hops until the current one ends. A normal
 * hop reports what the frog lands on to the level controller. When the frog ends up more than 10%
 * of the screen width past either side edge, Update asks the level controller once to kill it.
 * SinkFrog shrinks the frog and by default calls ReSpawn, which puts it one hop below its start
 * and forces a hop back up.
 */
using UnityEngine;
using System.Collections;

public class FrogControllerLengua5b : MonoBehaviour {

	private Vector3 initialScale;
	private Vector3 initialPosition;
	public LevelControllerLengua5b lvlController;
	private float jumpDistance = 0.75f;
	private float nJumps = 6f;
	private float frontRotation;
	private float bottomLimit;
	private float topLimit;
	private float leftLimit;
	private float rightLimit;
	private bool jumping;
	private bool dying;

	void Start () {
		lvlController = GameObject.Find ("Level").GetComponent<LevelControllerLengua5b> ();
		this.initialPosition = transform.position;
		this.initialScale = transform.localScale;
		this.SetRotation (this.frontRotation);
		this.bottomLimit = this.transform.position.y;
		// With 0.75 units and 6 hops, the top limit is 4.5 units above the start height.
		this.topLimit = this.bottomLimit + this.jumpDistance*this.nJumps;
		this.leftLimit = Camera.main.ViewportToWorldPoint (Vector3.right * -0.1f).x;
		this.rightLimit = Camera.main.ViewportToWorldPoint (Vector3.right + Vector3.right * 0.1f).x;
	}

	void Update () {
		// dying keeps KillFrog from being called every frame; ReSpawn clears it.
		if (!dying && (transform.position.x < leftLimit || transform.position.x > rightLimit)) {
			lvlController.KillFrog ();
			this.dying = true;
		}
	}

	public void ReSpawn(){
		transform.parent = null;
		// This is one hop below the start, so the forced upward hop below, which skips the limit
		// check, lands back on initialPosition.
		transform.position = this.initialPosition - Vector3.up*jumpDistance;
		GetComponent<Reubicador> ().SortingOrder = 30;
		LeanTween.cancel (gameObject);
		LeanTweenController.getInstance().Scale (gameObject, initialScale, 0.1f, LeanTweenType.linear);
		// A hop cut short by the death is ended first, so the forced hop runs and holds off the
		// buttons until it lands.
		jumping = false;
		MoveFrog (1f, true);
		SetRotation (frontRotation);
		lvlController.ActivateButtons (true);
		dying = false;
	}

	public void SinkFrog(bool reSpawn = true){
		GetComponent<Reubicador> ().SortingOrder = 2;
		LeanTweenController.getInstance().Scale (gameObject, Vector3.zero, 0.3f, LeanTweenType.linear);
		// The 0.3 second delay matches the shrink tween, so ReSpawn runs once the frog has
		// vanished.
		if(reSpawn)
			Invoke ("ReSpawn", 0.3f);
	}

	public void MoveFrog(float direction, bool force = false){
		if (jumping)
			return;

		jumping = true;
		transform.parent = null;
		// Detaches the frog from any parent and clears the level's attached platform before the
		// hop starts.
		lvlController.attachedPlatform = null;
		SetRotation (direction > 0 ? frontRotation : frontRotation-180);
		Vector3 nextPosition = GetNextPosition(direction, force);
	
		LeanTweenController.getInstance().MoveObjects (gameObject, nextPosition, 0.3f);
		GetComponent<Animator> ().SetBool ("Jumping", jumping);
		lvlController.AudioManager.PlayFX ("Jump");
		StartCoroutine (EndMove (0.3f, force, nextPosition != transform.position));
	}

	void SetRotation(float angle){
		transform.localEulerAngles = Vector3.forward*angle;
	}

	Vector3 GetNextPosition(float direction, bool force){
		Vector3 nextPosition = transform.position + Vector3.up * jumpDistance * direction;
		// For example, with a start y of 0, an upward hop from y 4.5 would reach 5.25, which is
		// above the limit, so the frog stays put but still plays the hop.
		if (!force)
			nextPosition = nextPosition.y > this.topLimit || nextPosition.y < this.bottomLimit?
				transform.position : nextPosition;

		return nextPosition;
	}

	IEnumerator EndMove(float delay, bool force, bool didMove = true){
		yield return new WaitForSeconds (delay);
		jumping = false;
		GetComponent<Animator> ().SetBool ("Jumping", false);
		// Forced hops, such as the respawn hop, report no landing.
		if(!force)
			lvlController.FrogMovedTo(CheckSittingObject());
	}

	GameObject CheckSittingObject(){
		// A zero direction makes RaycastAll return the colliders at the point itself. A hit with
		// an AnswerControllerLengua5b wins; otherwise the last other hit's object is returned, or
		// null when nothing is hit.
		RaycastHit2D[] raycastHit2D = Physics2D.RaycastAll (transform.position, Vector2.zero);
		RaycastHit2D raycastWhite = new RaycastHit2D ();
		raycastWhite = new RaycastHit2D ();
		for(int i=0; i<raycastHit2D.Length; i++){
			if(raycastHit2D [i].rigidbody.gameObject.GetComponent<AnswerControllerLengua5b> () != null)
				return raycastHit2D [i].rigidbody.gameObject;
			else 
				raycastWhite = raycastHit2D [i];
		}
		return raycastWhite.rigidbody != null ? raycastWhite.rigidbody.gameObject : null;
	}
}
