/*
 * Clears whatever enters its trigger. An object named AsteroidMatematicas6 goes through its
 * controller's Die; anything else is destroyed directly.
 */
using UnityEngine;

public class DestroyBlockControllerMatematicas6 : MonoBehaviour
{

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (StringCompare.IsEqual(collision.gameObject.name, "AsteroidMatematicas6"))
            collision.GetComponent<AsteroidControllerMatematicas6>().Die();     
        else
            Destroy(collision.gameObject);
    }
}
