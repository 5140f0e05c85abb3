/*
 * Side borders push a ship entering them back with an impulse and show a short-lived localized
 * message for two seconds.
 */
using UnityEngine;

public class BordersIngles6b : MonoBehaviour {

	public GameObject ephemeralText;

	void OnTriggerEnter2D(Collider2D other)
	{
		if (!other.name.Contains("SpaceShip"))
			return;

		// With unit mass, an x velocity of 3 becomes -3; upward y is reversed the same way, while
		// downward y is pushed further down.
		other.GetComponent<Rigidbody2D> ().AddForce(new Vector2(other.GetComponent<Rigidbody2D> ().velocity.x * -2,
			                                                        other.GetComponent<Rigidbody2D> ().velocity.y * (other.GetComponent<Rigidbody2D> ().velocity.y > 0 ? -2 : 1)),
			                                            ForceMode2D.Impulse);
		GameObject ephemeral = Instantiate (ephemeralText, other.transform.position, Quaternion.identity) as GameObject;
		ephemeral.GetComponent<TextoEfimero> ().Inicializar (LTController.getInstance ().getText ("ingles6b_start"), 2f);
	}

}
