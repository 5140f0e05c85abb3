/*
 * Sends the bullet straight up at speed, raised to 6 when set to 5 or less, and removes it through
 * Instantiator once it leaves limitTop or a balloon calls DestroyBullet.
 */
using UnityEngine;

public class BulletControllerIngles6c : MonoBehaviour {

	private Instantiator instantiator;
	public float speed;
	/** Initialize de class. */
	void Start () {
		instantiator = Instantiator.getInstance();
		if (speed <= 5f) {
			speed = 6f;
		}
		GetComponent<Rigidbody2D> ().velocity = new Vector2 (0f, speed);
	}

		private void OnTriggerExit2D (Collider2D other)
	{
		if (other.gameObject.name == "limitTop") {
			DestroyBullet ();
		}
	}

	/** Destroys the bullet. */
    public void DestroyBullet ()
	{
		instantiator.DestroyGameObject (this.gameObject, 0f);
	}
}
