/*
 * Drives a fired projectile. It drops a shadow copy at its position every 0.1 s until it hits
 * something. It removes itself on its first collision with anything not named "GEHen", or 0.2 s
 * after its rigidbody comes to rest.
 */
using UnityEngine;
using System.Collections;

public class BulletIngles4 : MonoBehaviour {

    public GameObject GEShadow;
    public GameObject GEShockParticle;

    private bool destroy;

    /// <summary>
    /// Stays true until the first 0.1 s wait ends, so the rest check in Update cannot run on the
    /// bullet's first frames.
    /// </summary>
    private bool waiting = true;
    public LevelControllerIngles4 levelControllerIngles4;

    public int answerindex;

    private bool drawShadow = true;

    // Use this for initialization
    void Start () {
        StartCoroutine(WaitForShowShadow(0.1f));
    }

    // Update is called once per frame
    void Update () {
        // The destroy flag makes this branch run once, so only one destroy coroutine starts.
        if (!waiting && GetComponent<Rigidbody2D>().velocity == Vector2.zero && !destroy) {
            destroy = true;
            StartCoroutine(WaitForDestroyBullet(0.2f));
        }
    }

    IEnumerator WaitForShowShadow(float sec) {
        yield return new WaitForSeconds(sec);
        waiting = false;

        if (drawShadow) {
            Instantiate(GEShadow, gameObject.transform.position, Quaternion.identity);
            // The coroutine restarts itself, so shadows keep spawning until a collision clears
            // drawShadow.
            StartCoroutine(WaitForShowShadow(0.1f));
        }
    }

    private void OnCollisionEnter2D(Collision2D other)
    {
        // Collisions with GEHen are ignored, so the bullet does not end on the hen.
        if (!other.gameObject.name.Equals("GEHen"))
        {
            drawShadow = false;
            if (levelControllerIngles4 != null)
            {
                levelControllerIngles4.FinishedBullet();
            }
            Instantiate(GEShockParticle, gameObject.transform.position, Quaternion.identity);
            Destroy(gameObject);
        }
    }

    IEnumerator WaitForDestroyBullet(float sec)
    {
        yield return new WaitForSeconds(sec);
        Destroy(gameObject);
    }
}
