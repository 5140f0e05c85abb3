/*
 * Gives the bullet a single push at start, damages an Enemy1 clone it hits, and destroys itself on
 * any collision except with another bullet clone.
 */
using UnityEngine;

public class bulletControllerMatematicas6 : MonoBehaviour {
	public Vector2 force;
	public int damage;
	// Use this for initialization
	void Start () {
		GetComponent<Rigidbody2D> ().AddForce (force);
	}

	void OnCollisionEnter2D(Collision2D collision)
	{
		if(collision.gameObject.name.Equals("Enemy1Matematicas6(Clone)"))
		{
			//Hago daño al meteorito
			collision.gameObject.GetComponent<EnemyControllerMatematicas6>().TakeDamage(damage);
		}

		// Contacts between bullet clones are ignored, so overlapping shots keep flying.
		if(!collision.gameObject.name.Equals("BulletMatematicas6(Clone)"))
			Die ();
	}

	public void Die()
	{
		Destroy (this.gameObject);
	}
}
