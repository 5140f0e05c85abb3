/*
 * Drives one answer balloon. It picks random balloon and box sprites, bobs up and down with a
 * LeanTween loop, and drifts sideways from a physics impulse. When it meets a side limit or
 * another balloon it bounces back, either from its own collisions or from its box through
 * BoxAnswerIngles6c. A bullet hit passes this balloon and its answerIndex to the level controller,
 * which can then remove it, either with a falling copy or by floating it up.
 */
using UnityEngine;

public class BalloonControllerIngles6c : MonoBehaviour {

	public Sprite[] balloonSpriteList;
	public SpriteRenderer strBalloon;
	public GameObject geText;
	public GameObject geRope;

	public float speed;

	public int answerIndex;

	private LevelControllerIngles6c lvlController;

	/// <summary>
	/// Starts at 1, meaning rightward; MoveDirection flips it once for balloons spawned right of x
	/// = 0.
	/// </summary>
	private int direction = 1;

	#region Destroy sprite balloon

	public Sprite[] boxSpriteList;
	public SpriteRenderer strBox;
	public BoxCollider2D colliderBox;
	private Rigidbody2D rigidBody;

	private string[] soundDestroyed = new string[2] { "globoExplosion1", "globoExplosion2" };

	#endregion
	// Use this for initialization
	void Start () {
		lvlController = GameObject.Find ("Level").GetComponent<LevelControllerIngles6c> ();
		rigidBody = GetComponent<Rigidbody2D> ();
		ChangeColorBalloon ();
		ChangeColorBox();
		// Bobs the whole balloon up by 0.05 to 0.25 units and back, over 1 to 2 seconds per leg.
		LeanTween.moveY (this.gameObject, this.transform.position.y + Random.Range(0.05f, 0.25f), (1 + Random.value)).setLoopPingPong();
		MoveDirection ();
	}

	void Update ()
	{
		// Only a rightward x speed above speed is clamped; y is kept.
		if (rigidBody.velocity.x > speed) {
			rigidBody.velocity = new Vector2 (speed, rigidBody.velocity.y);
		}
	}

	/** Makes the balloon sprite float up and down */
	private void BalloonFloating ()
	{
		LeanTween.moveY (strBalloon.gameObject, this.transform.position.y - 0.01f, 1).setLoopPingPong ();
	}


	/** Changes the color of the balloon randomly from the list balloonSpriteList */
	private void ChangeColorBalloon ()
	{
		if (balloonSpriteList.Length > 0 && strBalloon != null) {
			strBalloon.sprite = balloonSpriteList [Random.Range (0, balloonSpriteList.Length)];
		}
	}

	/** Changes the color of the box randomly from the list boxSpriteList */
	private void ChangeColorBox ()
	{
		if (boxSpriteList.Length > 0) {
			strBox.sprite = boxSpriteList[Random.Range(0, boxSpriteList.Length)];
		}
	}

	/** Move the balloon to any direction left or right  */
	private void MoveDirection ()
	{
		// A balloon spawned at x = 2 gets direction -1 and heads left, and one at x = -2 keeps 1.
		if (transform.position.x > 0) {
			direction = direction * -1;
		}
		Vector3 scaleRope = geRope.transform.localScale;
		// The rope's x scale is multiplied by -direction, so it is mirrored to match the travel
		// direction.
		geRope.transform.transform.localScale = new Vector3 (scaleRope.x * -this.direction, scaleRope.y, scaleRope.z);
		// The impulse's y part reuses the current vertical velocity, so only x is a fixed push of
		// speed.
		GetComponent<Rigidbody2D> ().AddForce (new Vector2 (speed * direction, GetComponent<Rigidbody2D> ().velocity.y), ForceMode2D.Impulse);
	}

	private void OnCollisionEnter2D (Collision2D coll)
    {
		if (coll.gameObject.name.Equals ("limitRight")) {
			ChangeDirection (coll.gameObject);
		}
		if (coll.gameObject.name.Equals ("limitLeft")) {
			ChangeDirection (coll.gameObject);
		}
		if (coll.gameObject.GetComponent<BalloonControllerIngles6c> ()) {
			ChangeDirection (coll.gameObject);
		}
	}

	/** Change the direction of the baloon when it's called the function */
	public void ChangeDirection (GameObject geOther)
	{
		// The other object must have a Rigidbody2D. A still one, such as a limit, gets an impulse
		// away from the named limit. For a moving balloon, both are stopped and pushed apart with
		// equal and opposite impulses.
		if (geOther.GetComponent<Rigidbody2D> ().velocity.x == 0) {
			if (geOther.name.Equals ("limitRight")) {
				direction = -1;
			}
			if (geOther.name.Equals ("limitLeft")) {
				direction = 1;
			}
			GetComponent<Rigidbody2D> ().AddForce (new Vector2 (speed * direction, 0), ForceMode2D.Impulse);
		} else {
			// Zeroing both velocities first makes the impulses below set the new speeds instead of
			// adding to the old ones.
			GetComponent<Rigidbody2D> ().velocity = Vector3.zero;
			geOther.GetComponent<Rigidbody2D> ().velocity = Vector3.zero;
			Vector2 direction;
			// With this at x = 1 and the other at x = 3, this gets (-speed, 0) and the other gets
			// (speed, 0).
			if (transform.position.x < geOther.transform.position.x) {
				direction = new Vector2 (-speed, 0);
			} else {
				direction = new Vector2 (speed, 0);
			}
			GetComponent<Rigidbody2D> ().AddForce (direction, ForceMode2D.Impulse);
			geOther.GetComponent<Rigidbody2D> ().AddForce (-1*direction, ForceMode2D.Impulse);
		}
	}


	/// <summary>
	/// With failed set, a copy is left falling 20 units over 2 s and is then destroyed, and one of
	/// the two pop sounds plays. The copy has no circle collider and no child 0, and the box
	/// colliders on child 2 and its child 0 are off, so the child order matters. Either way, the
	/// original is removed through Instantiator.
	/// </summary>
	public void DestroyBalloon(bool failed = false)
	{
		if (failed) { 
			GameObject balloonEffect = (GameObject)Object.Instantiate (this.gameObject, this.transform.position, this.transform.rotation);
			Destroy(balloonEffect.GetComponent<CircleCollider2D>());
			balloonEffect.transform.GetChild (2).GetComponent<BoxCollider2D> ().enabled = false;
			balloonEffect.transform.GetChild (2).GetChild (0).GetComponent<BoxCollider2D> ().enabled = false;
			Destroy(balloonEffect.transform.GetChild (0).gameObject);
			LeanTween.cancel (balloonEffect);
			LeanTween.moveY (balloonEffect, this.transform.position.y - 20, 2f).setEase (LeanTweenType.easeInBack).setOnComplete (() => {
				Destroy(balloonEffect);
			});
			// Random.Range with ints 0 and 2 returns 0 or 1, the two indices of soundDestroyed.
			lvlController.AudioManager.PlayFX (soundDestroyed [Random.Range (0, 2)]);
		}
		// Stops this object's tweens, including the bobbing loop from Start, before it is removed.
		LeanTween.cancel (this.gameObject);
		Instantiator.getInstance ().DestroyGameObject (this.gameObject);
	}

	/// <summary>
	/// Raises the balloon 6 units over 1.5 s, then removes it with failed false, so no falling copy
	/// and no sound.
	/// </summary>
	public void UpAndDestroy()
	{
		LeanTween.cancel (gameObject);
		LeanTween.moveY (gameObject, this.transform.position.y + 6, 1.5f).setEase(LeanTweenType.easeInBack).setOnComplete (() => {
			DestroyBalloon();
		});
	}
	/** If any exit the limits the object will be not trigger them */
	private void OnTriggerExit2D (Collider2D other)
	{
		// After the balloon has passed out of a limit, its colliders stop being triggers, so later
		// contacts with limits arrive through OnCollisionEnter2D.
		if (other.name == "limitRight" || other.name == "limitLeft") {
			GetComponent<CircleCollider2D> ().isTrigger = false;
			colliderBox.isTrigger = false;
		}
	}

	/** If a bullet touches the balloon, the bullet is destroyed and the answer is selected */
	private void OnTriggerEnter2D (Collider2D other)
	{
		// The bullet is removed before the level controller gets this balloon and its answer
		// index.
		if (other.gameObject.GetComponent<BulletControllerIngles6c> ()) {
			other.gameObject.GetComponent<BulletControllerIngles6c> ().DestroyBullet ();
			lvlController.OnClickButton (this.gameObject, answerIndex);
        }
    }

	public void SetAnswerBalloon (Answer answer)
	{
		geText.GetComponent<TextMesh> ().text = answer.getAnswer ();
		// Fits the answer text to the text object's BoxCollider2D after it is set.
		UtilsCustom.getInstance ().WrapTextToCollider (geText.GetComponent<TextMesh> (), geText.GetComponent<BoxCollider2D> ());
		// This index is what a bullet hit reports to the level controller.
		this.answerIndex = answer.getAnswerIndex ();
	}
}
