/*
 * Plays the "Parpadeo" animator state after a random wait of 0 to 10 seconds, then schedules the
 * next blink the same way, without end.
 */
using UnityEngine;
using System.Collections;

public class ParpadeoOjos : MonoBehaviour {

	// Use this for initialization
	void Start ()
    {
        ResetParpadeoOjos();
    }

    void ResetParpadeoOjos()
    {
        StartCoroutine(ParpadeaEn(Random.value * 10));
    }

    IEnumerator ParpadeaEn(float Segundos)
    {
        yield return new WaitForSeconds(Segundos);
        GetComponent<Animator>().Play("Parpadeo");
        ResetParpadeoOjos();
    }
}
