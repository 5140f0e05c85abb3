/*
 * After a delay, this object turns kinematic and is tweened 100 units sideways in its direction.
 * While kinematic it spins at a random rate, and entering a trigger named WaterSurface spawns a
 * splash and plays a sound.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(Rigidbody2D))]
public class BadObjectControllerLengua3b : MonoBehaviour
{
    float rotationVelocity;
    public int direction = 1;
    public float rotationMax = 50;

    LevelControllerLengua3b lvlController;
    // Use this for initialization
    void Start()
    {
        lvlController = GameObject.Find("Level").GetComponent<LevelControllerLengua3b>();
        // The spin rate is fixed once per object, anywhere between -rotationMax and rotationMax
        // degrees per second.
        rotationVelocity = Random.Range(-rotationMax, rotationMax);
        StartSwim(0.1f);
    }

    void FixedUpdate()
    {
        if (GetComponent<Rigidbody2D>().isKinematic)
        {
            transform.eulerAngles = new Vector3(0, 0, transform.eulerAngles.z + (rotationVelocity * Time.deltaTime));
        }
    }

    IEnumerator Swim(float delay)
    {
        yield return new WaitForSeconds(delay);
        GetComponent<Rigidbody2D>().isKinematic = true;
        // The tween duration is 50 / (level * 0.25): level 2 gives 100 seconds and level 4 gives
        // 50, so higher levels cross faster.
        LeanTweenController.getInstance().MoveObjects(gameObject, transform.position.x + 100 * direction, transform.position.y, 50 / (lvlController.level * 0.25f));
    }

    public void StartSwim(float delay)
    {
        StartCoroutine(Swim(delay));
    }

    public void StopSwim()
    {
        // Neither call resets isKinematic, so a stopped object keeps rotating in FixedUpdate.
        LeanTween.cancel(gameObject);
        StopAllCoroutines();
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.name.Contains("WaterSurface"))
        {
            // The splash takes the object's x and z but the surface's y, lasts 3 seconds, and is
            // turned -90 degrees about x.
            Instantiator.getInstance().InstantiateAndDestroyAtPosition(lvlController.splashEffect, new Vector3(transform.position.x, other.transform.position.y, transform.position.z),3f).transform.eulerAngles = Vector3.right * -90f;
            lvlController.AudioManager.PlayFX("Splash");
        }
    }
}
