using System.Collections;
using UnityEngine;

/// <summary>
/// Asteroid controller.
/// </summary>
public class AsteroidController : MonoBehaviour
{
    /// <summary>
    /// The ge asteroid template.
    /// </summary>
    public GameObject geAsteroidTemplate;
    /// <summary>
    /// The minimum x.
    /// </summary>
    public float minX;
    /// <summary>
    /// The distance.
    /// </summary>
    private Vector3 distance;
    /// <summary>
    /// The max x.
    /// </summary>
    public float maxX = 1;
    /// <summary>
    /// The minimum velocity.
    /// </summary>
    public float minVel = 5;
    /// <summary>
    /// The max velocity.
    /// </summary>
    public float maxVel = 10;
    /// <summary>
    /// The time minimum instantiate sky.
    /// </summary>
    public float timeMinInstantiateSky = 0.5f;
    /// <summary>
    /// The time max instantiate sky.
    /// </summary>
    public float timeMaxInstantiateSky = 3f;
    /// <summary>
    /// The meteor.
    /// </summary>
    private bool meteor = true;
    /// <summary>
    /// The destroy meteor.
    /// </summary>
    public float destroyMeteor = 5;

    /// <summary>
    /// Start this instance.
    /// </summary>
	private void Start()
    {
        // Keeps the spawner's depth offset from the camera, so meteors are placed on the same
        // plane as the spawner.
        this.distance = this.transform.position - Camera.main.transform.position;
    }

    /// <summary>
    /// Update this instance.
    /// </summary>
    private void Update()
    {
        // The flag lets only one spawn coroutine wait at a time. The next one is scheduled only
        // after the previous meteor has been launched.
        if (this.meteor == true)
        {
            this.meteor = false;
            // The delay is a random value between the min and max times, for example 0.5 to 3
            // seconds.
            float sec = Random.Range(this.timeMinInstantiateSky, this.timeMaxInstantiateSky);

            StartCoroutine(this.Meteor(sec));
        }
    }

    /// <summary>
    /// Meteor the specified sec.
    /// </summary>
    /// <param name="sec">Sec.</param>
    private IEnumerator Meteor(float sec)
    {
        yield return new WaitForSeconds(sec);

        GameObject geMeteorInstantiate = Instantiator.getInstance().InstantiateObject(this.geAsteroidTemplate);
        // With an int range of 0 to 2, the result is 0 or 1, since the upper bound is exclusive.
        // This gives an even chance of going left or right.
        var meteorToLeft = Random.Range(0, 2);
        var randy = Random.Range(this.minX, this.maxX);
        var velocity = Random.Range(this.minVel, this.maxVel);

        // The x position is a viewport fraction from minX to maxX. Y is -0.2, so each meteor
        // starts just below the visible area.
        geMeteorInstantiate.transform.position = Camera.main.ViewportToWorldPoint(new Vector3(randy, -0.2f, this.distance.z));

        geMeteorInstantiate.GetComponent<Rigidbody2D>().isKinematic = false;

        if (meteorToLeft == 1)
        {
            // Flies diagonally, up and to the left. The stored velocity is reapplied every frame
            // by AsteroidVelocityController, which overrides the force.
            geMeteorInstantiate.GetComponent<Rigidbody2D>().AddForce(new Vector2(-1, 1) * velocity, ForceMode2D.Force);
            geMeteorInstantiate.GetComponent<AsteroidVelocityController>().velocity = new Vector2(-1, 1) * velocity;
        }
        else
        {
            geMeteorInstantiate.GetComponent<Rigidbody2D>().AddForce(new Vector2(1, 1) * velocity, ForceMode2D.Force);
            geMeteorInstantiate.GetComponent<AsteroidVelocityController>().velocity = new Vector2(1, 1) * velocity;
        }

        geMeteorInstantiate.GetComponent<Rigidbody2D>().angularVelocity = Random.Range(-100f, -50f);
        // Sorting order 19 keeps the trail drawn above lower background layers.
        geMeteorInstantiate.GetComponent<TrailRenderer>().sortingOrder = 19;

        Instantiator.getInstance().DestroyGameObject(geMeteorInstantiate, this.destroyMeteor);

        this.meteor = true;
    }
}
