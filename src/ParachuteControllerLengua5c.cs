/*
 * Passes trigger contacts from objects whose name contains "Disparo" to the linked answer
 * controller's CollisionWithBullet.
 */
using UnityEngine;
using UnityEngine.UI;

public class ParachuteControllerLengua5c : MonoBehaviour
{

    public AnswerControllerLengua5c answerControllerLengua5c;

    void OnTriggerEnter2D (Collider2D other)
    {
        if (other.gameObject.name.Contains ("Disparo")) {
            answerControllerLengua5c.CollisionWithBullet (other.gameObject);
        }
    }
}
