/*
 * Drives one mini enemy. It starts a rotation tween and a shooting loop, fires bullets at random
 * intervals and loses a life for each ship bullet that reaches it. At zero lives it plays a sound,
 * leaves an effect, tells the level through CalculateNextMiniEnemyShoot and is destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class MiniEnemyControllerMatematicas5b : MonoBehaviour {

    public int lifes;
    public float maxTimeToShoot = 1f;
    public Sprite[] sprites;
    public LevelControllerMatematicas5b level;
    public GameObject geEffectDie;
    public GameObject geEffectDanger;
    public GameObject geBulletMiniEnemy;
    public float minTimeToShoot;
    public bool canShoot;
    public virtual void Start () {
        //Rotate
        int randomRotation = (int)UtilsCustom.getInstance().ChooseRandomlyBetweenTwoObjects(10, -10);
        LeanTweenController.getInstance().RotateObjectWithPreviousRotation(gameObject, randomRotation, -randomRotation, Random.Range(0.5f, 1f));

        //Shoot
        StartCoroutine(WaitForShootBullet(Random.Range(minTimeToShoot, maxTimeToShoot)));
	}

    /// <summary>
    /// A strong enemy needs two hits and uses the second sprite, so sprites must hold at least two
    /// entries.
    /// </summary>
    public void SetStrongEnemy() {
        lifes = 2;
        gameObject.GetComponent<SpriteRenderer>().sprite = sprites[1];
    }

    public void Die() {
        level.audioManager.PlayFX("GolpeNave");
        Instantiate(geEffectDie, transform.position, Quaternion.identity);
        level.CalculateNextMiniEnemyShoot(gameObject);
        Destroy(gameObject);
    }

    public void StartShootBullet() {
        canShoot = true;
        StartCoroutine(WaitForShootBullet(Random.Range(minTimeToShoot, maxTimeToShoot)));
    }

    /// <summary>
    /// Each tick fires with a one in four chance, since integer Random.Range excludes 4 and only 0
    /// out of 0 to 3 fires. The loop reschedules itself while canShoot stays true; once canShoot is
    /// false it ends until StartShootBullet restarts it.
    /// </summary>
    void ShootBullet() {
        if (canShoot) {
            if (Random.Range(0, 4) == 0) {
                LeanTweenController.getInstance().ShootingAnimation(gameObject, transform.localScale, 0.04f, 0.1f);
                Vector3 positionBullet = new Vector3(transform.position.x, transform.position.y, transform.position.z);
                GameObject geInstantiateBullet = Instantiator.getInstance().InstantiateObjectAtPosition(geBulletMiniEnemy, positionBullet);
                // The bullet keeps a reference to this enemy as its shooter.
                geInstantiateBullet.GetComponent<ShipBulletControllerMatematicas5b>().miniEnemyControllerMatematicas5b = this;
                level.audioManager.PlayFX("bulletShoot");
            }
            StartCoroutine(WaitForShootBullet(Random.Range(minTimeToShoot, maxTimeToShoot)));
        }      
    }

    IEnumerator WaitForShootBullet(float sec) {
        yield return new WaitForSeconds(sec);
        ShootBullet();
    }

    public virtual void OnTriggerEnter2D(Collider2D collision) {
        // Only objects named GEShipBulletMatematicas5b(Clone) count as hits. The bullet is
        // destroyed and one life is taken, so a strong enemy shows the danger effect on the first
        // hit and dies on the second.
        if (collision.gameObject.name.Equals("GEShipBulletMatematicas5b(Clone)")) {
            Instantiator.getInstance().DestroyGameObjectByID(collision.gameObject.GetInstanceID(), 0);
            lifes--;
            if (lifes <= 0) {
                Die();
            }
            else {
                Instantiator.getInstance().InstantiateAndDestroyAtPosition(geEffectDanger, transform.position, 1.5f);
            }
        }
    }
}
