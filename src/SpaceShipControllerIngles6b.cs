/*
 * Flies a lander ship. The input methods only set a force vector, and Update applies it at the
 * motor position each frame while playing is true. The particle emitters and the "Motor" sound
 * follow that force. playing starts false in Start and some caller must set it true. A collision
 * ends play and asks the level controller to explode, fail or accept the ship. StartBlink makes
 * the ship kinematic while it flashes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpaceShipControllerIngles6b : MonoBehaviour
{
	private float motorMaxForce;
	private float motorMaxForceDirection;

	public Transform motorPosition;
	public GameObject ExplossionParticles;

	public ParticleSystem leftSystem;
	public ParticleSystem rightSystem;
	public ParticleSystem bottomSystem;

	public LevelControllerIngles6b lvlController;
	public bool playing;

	/// <summary>
	/// Setting enabled on these module copies changes the emission of the particle systems they
	/// came from.
	/// </summary>
	ParticleSystem.EmissionModule peLeftSystem;
	ParticleSystem.EmissionModule peRightSystem;
	ParticleSystem.EmissionModule peBottomSystem;

	public bool maxVelocityAlert;

	private float lastVelocity;

	private Vector3 directionMouse;
	/// <summary>
	/// With gravityScale 1, motorMaxForce is 4000 and the side force is 2000; with 2, they are 8000
	/// and 4000.
	/// </summary>
	private float gravityRelation = 4000;

	private Vector2 actualForce = Vector2.zero;

	public float velocityLimit = 1.25f;

	private void Start ()
	{
		playing = false;
		// The difficulty sets gravity, and both motor forces scale with it, so thrust keeps the
		// same ratio to gravity.
		GetComponent<Rigidbody2D> ().gravityScale = lvlController.getActualDifficulty ();
		motorMaxForce = GetComponent<Rigidbody2D> ().gravityScale * gravityRelation;
		motorMaxForceDirection = GetComponent<Rigidbody2D> ().gravityScale * (gravityRelation * 0.5f);
		peLeftSystem = leftSystem.emission;
		peRightSystem = rightSystem.emission;
		peBottomSystem = bottomSystem.emission;
	}

	private void OnDisable ()
	{
		actualForce = Vector2.zero;
	}

	/** Methods related to accelerate the ship with the space bar or the mouse */
	#region Accelerate logic, call when press UP, Space or mouse is in the top part of the screen

	public void Accelerate ()
	{
		if (playing) {
			actualForce = new Vector2 (actualForce.x, motorMaxForce);
			lvlController.AudioManager.SetToggle ("Motor", true);
			peBottomSystem.enabled = true;
		}
	}

	public void StopAcceleration ()
	{
		if (playing) {
			// The motor sound stays on only if some force is still active after this release;
			// horizontal thrust keeps it running.
			actualForce = new Vector2 (actualForce.x, 0);
			lvlController.AudioManager.SetToggle ("Motor", !actualForce.Equals (Vector2.zero));
			peBottomSystem.enabled = false;
		}
	}

	public void MoveShip (float direction)
	{
		if (playing) {
			// Direction is expected as 1 or -1; 1 lights the left system, -1 the right, and any
			// other value neither.
			actualForce = new Vector2 (Mathf.Abs (motorMaxForceDirection) * direction, actualForce.y);
			lvlController.AudioManager.SetToggle ("Motor", true);
			peLeftSystem.enabled = direction == 1;
			peRightSystem.enabled = direction == -1;
		}
	}

	public void MoveShipMouse (float positionX)
	{
		if (playing) {
			// Only the x gap matters, with a 0.25 dead zone. The force's x is the raw gap, so a
			// target 3 units right gives a force of 3, not motorMaxForceDirection.
			Vector3 difference = new Vector3 (positionX, transform.position.y, transform.position.z) - transform.position;
			if (Mathf.Abs (difference.x) > 0.25f) {
				lvlController.AudioManager.SetToggle ("Motor", true);
			} else {
				lvlController.AudioManager.SetToggle ("Motor", false);
				peLeftSystem.enabled = false;
				peRightSystem.enabled = false;
			}
			if (difference.x > 0.25f) {
				peLeftSystem.enabled = true;
				peRightSystem.enabled = false;
			} else if (difference.x < -0.25f) {
				peLeftSystem.enabled = false;
				peRightSystem.enabled = true;
			}
			directionMouse = new Vector3 (positionX, transform.position.y, transform.position.z);
			actualForce = new Vector2 (difference.x, actualForce.y);
		}
	}

	public void StopShip ()
	{
		if (playing) {
			actualForce = new Vector2 (0, actualForce.y);
			lvlController.AudioManager.SetToggle ("Motor", !actualForce.Equals (Vector2.zero));
			peLeftSystem.enabled = false;
			peRightSystem.enabled = false;
		}
	}
	#endregion
	private void Update ()
	{
		if (playing) {
			CalculateAcceleration ();
			// Keeps the vertical speed of the last played frame for the landing check in
			// OnCollisionEnter2D.
			lastVelocity = Mathf.Abs (GetComponent<Rigidbody2D> ().velocity.y);
		}
	}
	/** Method to calculate de accelerations of the ship */
	private void CalculateAcceleration ()
	{
		// Scaling by deltaTime makes the push per frame; at 60 fps a force of 4000 adds about 66.7
		// per frame.
		GetComponent<Rigidbody2D> ().AddForceAtPosition (actualForce * Time.deltaTime, motorPosition.position);
	}



	private void OnCollisionEnter2D (Collision2D coll)
	{
		lvlController.AudioManager.SetToggle ("Motor", false);
		peLeftSystem.enabled = false;
		peRightSystem.enabled = false;
		playing = false;
		// The ship explodes if the alert is set past level 2, or the name has "Asteroid", or it
		// lacks "Landing". Otherwise, "FAIL" in the name, or a speed over velocityLimit past level
		// 2, fails: at level 3, 1.5 fails and 1.0 succeeds.
		if ((maxVelocityAlert && lvlController.level > 2) || (coll.gameObject.name.Contains ("Asteroid") || !coll.gameObject.name.Contains ("Landing"))) {
			Instantiator.getInstance ().InstantiateAndDestroyAtPosition (ExplossionParticles, transform.position, 1f);
			lvlController.KillSpaceShip (false, coll.gameObject);
		} else {
			if (coll.gameObject.name.Contains ("FAIL") || (lvlController.level > 2 && lastVelocity > velocityLimit)) {
				lvlController.KillSpaceShip (true);
			} else {
				lvlController.RightPosition (gameObject);
			}
		}
	}

	public void StartBlink (int nBlinks)
	{
		// Kinematic stops gravity and forces from moving the ship until Blink ends.
		GetComponent<Rigidbody2D> ().isKinematic = true;
		StartCoroutine (Blink (nBlinks));
	}

	/**
	 * Method responsible to make the ship blink 
	 * @parameter (nBlinks)-> int times to blink 
	 * @return IEnumerator
	 */
	IEnumerator Blink (int nBlinks)
	{
		int i = 0;
		while (i < nBlinks) {
			// Toggles child 0's renderer every 0.3 s, so 4 blinks take 1.2 s; after the loop it is
			// forced visible.
			transform.GetChild (0).GetComponent<Renderer> ().enabled = !transform.GetChild (0).GetComponent<Renderer> ().enabled;
			peLeftSystem.enabled = false;
			peRightSystem.enabled = false;
			yield return new WaitForSeconds (0.3f);
			i++;
		}
		transform.GetChild (0).GetComponent<Renderer> ().enabled = true;
		GetComponent<Rigidbody2D> ().isKinematic = false;
	}
}
