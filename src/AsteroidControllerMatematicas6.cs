/*
 * Controls one asteroid. On wake it picks a random sprite, and each physics step it adds a random
 * torque scaled by the level speed. A bullet contact knocks it right, costs one life, plays impact
 * feedback, removes the bullet and restores its speed after 0.3 seconds. Other objects, except the
 * ship, are destroyed through their own Die. Touching the ship destroys the asteroid and reports a
 * failed exercise to the level.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class AsteroidControllerMatematicas6 : MonoBehaviour
{
    public LevelControllerMatematicas6 level;
    public Sprite[] sprites;
    public GameObject GEAsteroid;
    public GameObject Estela;
    public GameObject GEEffectDie;
    public int lifes;

    void Awake()
    {
        transform.gameObject.GetComponent<SpriteRenderer>().sprite = sprites[Random.Range(0, sprites.Length)];
    }
    void FixedUpdate()
    {
        // A new torque from 0 to half of level.speed is added every FixedUpdate, so the spin keeps
        // building and builds faster at higher level speeds.
        transform.gameObject.GetComponent<Rigidbody2D>().AddTorque(Random.Range(0f, 0.5f * level.speed));
    }

    public void Die()
    {
        GameObject effect = Instantiate(GEEffectDie, this.transform.position, Quaternion.identity);
        Destroy(effect, 0.5f);
        Destroy(Estela);
        Destroy(this.gameObject);
        // The parent object is destroyed as well, so the asteroid is expected to sit under a
        // parent; Estela is removed on its own.
        Destroy(this.transform.parent.gameObject);
    }
    void OnTriggerEnter2D(Collider2D collision)
    {

        if (StringCompare.IsEqual(collision.gameObject.name, "BulletMatematicas6(Clone)"))
		{
            // Earlier tweens are cancelled first so a previous knockback does not fight the new
            // one.
            LeanTween.cancel(GEAsteroid);
            LeanTween.moveX(GEAsteroid, GEAsteroid.gameObject.transform.position.x + 0.05f, 0.3f);
            TakeDamage(1);

            //particulas
            level.audioManager.PlayFX("ImpactoMeteorito");
            Instantiate(level.ChispasGolpe, collision.gameObject.transform.position, Quaternion.identity);
            collision.gameObject.GetComponent<bulletControllerMatematicas6>().Die();
            // The delay matches the 0.3 s knockback tween, after which SpeedControllerMatematicas6
            // takes back the motion.
            StartCoroutine(SetVelocity(0.3f));
        }
        else if(!collision.gameObject.name.StartsWith("NaveMatematicas6"))
		{
            if (collision.gameObject.GetComponent<BubbleControllerMatematicas6>())
                collision.gameObject.GetComponent<BubbleControllerMatematicas6>().Die();
            else if (collision.gameObject.name.StartsWith("Enemy"))
                collision.gameObject.GetComponent<EnemyControllerMatematicas6>().Die();
            else if (collision.gameObject.name.StartsWith("Asteroid"))
                collision.gameObject.GetComponent<AsteroidControllerMatematicas6>().Die();
        }
        else
		{

			Instantiate(level.ParticulasGolpe, level.geShipInstantiated.transform.position, Quaternion.identity);
			Die();
            // Destroy is deferred to the end of the frame, so this.gameObject is still valid when
            // passed to FailExercise.
            level.FailExercise(this.gameObject);
        }
    }

    IEnumerator SetVelocity(float sec)
    {
		yield return new WaitForSeconds(sec);
        GEAsteroid.gameObject.GetComponent<SpeedControllerMatematicas6>().SetVelocity();
    }
        public void TakeDamage(int point)
    {
        // With lifes 3 and point 1, the third hit brings lifes to 0 and calls Die.
        lifes -= point;
        if (lifes <= 0)
        {
            Die();
        }
    }
}
