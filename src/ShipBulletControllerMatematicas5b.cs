/*
 * Moves a bullet, used for both the ship's shots and the mini enemies' shots, with a single push
 * of force when it starts. A collision with a mini enemy bullet destroys both bullets, and
 * touching GEBottomEarth or GETop destroys this bullet.
 */
using UnityEngine;
public class ShipBulletControllerMatematicas5b : MonoBehaviour
{
    public Vector2 force;
    public ShipControllerMatematicas5b shipControllerMatematicas5b;
    public MiniEnemyControllerMatematicas5b miniEnemyControllerMatematicas5b;
    private void Start() {
        GetComponent<Rigidbody2D>().AddForce(force);
    }

    private void OnTriggerEnter2D(Collider2D collision) {
        if (StringCompare.IsEqual(collision.gameObject.name, "GEMiniEnemyBulletMatematicas5b(Clone)")) {
            Instantiator.getInstance().DestroyGameObject(collision.gameObject, 0);
            Instantiator.getInstance().DestroyGameObject(this.gameObject, 0);
        }

        //Choca cns suelo o con arriba
        if (StringCompare.IsEqual(collision.gameObject.name, "GEBottomEarth") || 
            StringCompare.IsEqual(collision.gameObject.name, "GETop")) {
            Instantiator.getInstance().DestroyGameObject(this.gameObject, 0);
        }       
    }
}
