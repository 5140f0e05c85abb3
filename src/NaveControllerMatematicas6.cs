using UnityEngine;

/// <summary>
/// The ship of the space game. Gravity pulls it down and the jump button pushes it up; it stays
/// between 10% and 90% of the screen height. Flying into an answer bubble gives that answer to the
/// level (the bubbles do not burst on the ship).
/// </summary>
[RequireComponent(typeof(Rigidbody2D))]
public class NaveControllerMatematicas6 : MonoBehaviour {

	public LevelControllerMatematicas6 level;

	private float bottomLimit;
	private float topLimit;

	void Start () {
		bottomLimit = UtilsCustom.getInstance().ScreenPositionVP(0.5f, 0.1f, "fondo_level").y;
		topLimit = UtilsCustom.getInstance().ScreenPositionVP(0.5f, 0.9f, "fondo_level").y;
	}

	public void Jump (Vector2 force) {
		GetComponent<Rigidbody2D>().AddForce(force);
	}

	void Update () {
		if (transform.position.y < bottomLimit || transform.position.y > topLimit) {
			transform.position = new Vector3(transform.position.x, Mathf.Clamp(transform.position.y, bottomLimit, topLimit), transform.position.z);
			// Only the velocity past the limit goes, so a jump pushed in the same frame is kept.
			Vector2 velocity = GetComponent<Rigidbody2D>().velocity;
			GetComponent<Rigidbody2D>().velocity = new Vector2(velocity.x, transform.position.y > bottomLimit ? Mathf.Min(velocity.y, 0) : Mathf.Max(velocity.y, 0));
		}
	}

	void OnTriggerEnter2D (Collider2D other) {
		BubbleControllerMatematicas6 bubble = other.GetComponent<BubbleControllerMatematicas6>();
		if (bubble != null) {
			level.OnClickButton(bubble.gameObject, bubble.index);
		}
	}
}
