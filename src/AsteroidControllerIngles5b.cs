using UnityEngine;

public class AsteroidControllerIngles5b : MonoBehaviour {

    public GameObject collisionParticles;
    public LevelControllerIngles5b lvlController;

    private float extraForce;

    // Start is called before the first frame update
    private void Start() {
        this.GetComponent<Rigidbody2D>().AddTorque(Random.Range(-5f, 5f));
        // The difficulty value is read once at Start, so later changes to the difficulty do not
        // affect asteroids already spawned.
        extraForce = lvlController.getActualDifficulty();
    }

    private void OnCollisionEnter2D(Collision2D col) {

        // Any body with a Rigidbody2D is repelled here, not only the player. Answers and other
        // asteroids carry one as well.
        if (col.gameObject.GetComponent<Rigidbody2D>()) { //Only when collides with player

            //Play vfx collision particles and repel player
            GameObject part = Instantiator.getInstance().InstantiateObjectAtPosition(collisionParticles,col.contacts[0].point);
            // The push follows the unnormalized offset between the two centres, so a farther
            // contact pushes harder. For example, an offset of 2 with extraForce 1 gives an
            // impulse of 2*1.5 = 3.
            col.gameObject.GetComponent<Rigidbody2D>().AddForce( (col.gameObject.transform.position - this.transform.position)*(0.5f + extraForce), ForceMode2D.Impulse);
            Instantiator.getInstance().DestroyGameObject(part, 0.5f);
            
        }
    }
}
