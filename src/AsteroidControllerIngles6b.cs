/*
 * When the asteroid hits anything not named "SpaceShip", it leaves smoke particles for three
 * seconds and destroys itself.
 */
using UnityEngine;

public class AsteroidControllerIngles6b : MonoBehaviour {
	
	public GameObject smokeParticles;

	void OnCollisionEnter2D(Collision2D coll)
	{
		if (coll.gameObject.name.Contains ("SpaceShip")) {
			return;
		}

		Instantiator.getInstance ().InstantiateAndDestroyAtPosition (smokeParticles, transform.position, 3f);
		Instantiator.getInstance ().DestroyGameObject (gameObject);
	}
}
