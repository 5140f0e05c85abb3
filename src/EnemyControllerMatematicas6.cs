/*
 * Represents an enemy. It picks a random sprite at start, loses lives through TakeDamage, and on
 * Die spawns a one-second effect, with the explosion sound played only left of the right screen
 * edge. A bullet entering its trigger is destroyed, but that contact itself does no damage here.
 */
using UnityEngine;
using System;
using UnityEngine.SceneManagement;

public class EnemyControllerMatematicas6 : MonoBehaviour
{
    public int enemyType;
    public int lifes;
    public Sprite[] sprites;
    public LevelControllerMatematicas6 level;
    public GameObject GEEffectDie;


	private float distance;
	private Vector3 right;
	// Start is called before the first frame update
	void Start()
    {
        gameObject.GetComponent<SpriteRenderer>().sprite = sprites[UnityEngine.Random.Range(0, sprites.Length)];
		GameObject gfondo_level = GameObject.Find("fondo_level");
		distance = (gfondo_level.transform.position - Camera.main.transform.position).z;
		// World point on the right viewport edge at fondo_level's depth; Die compares the enemy's
		// x against it.
		right = Camera.main.ViewportToWorldPoint(new Vector3(1, 0.5f, distance));
	}


    public void Die()
    {
		Vector3 p = this.transform.position;
		if(p.x < right.x)
         level.audioManager.PlayFX("Explosion");

        GameObject effect = Instantiate(GEEffectDie, this.transform.position, Quaternion.identity);
        Destroy(effect, 1f);
        Destroy(this.gameObject);
    }

    public void TakeDamage(int point)
    {
        // With lifes 2, two calls with point 1 reach 0 and call Die; any value at or below zero
        // counts.
        lifes -= point;
        if (lifes <= 0)
        {
            Die();
        }
    }
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.name.Equals("BulletMatematicas6(Clone)"))
        {
            collision.gameObject.GetComponent<bulletControllerMatematicas6>().Die();

        }
    }
}
