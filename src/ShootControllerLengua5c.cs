/*
 * Moves a shot right at speed units per second, destroys it past the right screen edge, and on
 * touching anything named with "Building" spawns an impact effect and destroys it.
 */
using UnityEngine;

public class ShootControllerLengua5c : MonoBehaviour {

	public float speed = 0f;
	private float maxX;
	public GameObject effectChoque;

	// Use this for initialization
	void Start () 
	{
		// World x of the right viewport edge on the "fondo_level" plane.
		maxX = UtilsCustom.getInstance ().ScreenPositionVP (1f, 0f, "fondo_level").x;
	}

	// Update is called once per frame
	void Update () 
	{
		if (transform.position.x > maxX) {
			Destroy (gameObject);	
		}
		else {
			transform.position += new Vector3 (speed * Time.deltaTime, 0f, 0f);
		}
	}

	void OnTriggerEnter2D (Collider2D other) {
		if (other.gameObject.name.Contains ("Building")) {
            Instantiate (effectChoque, transform.position, Quaternion.identity);
			Destroy (gameObject);
		}
	}
}
