/*
 * Fires the "abrir" trigger at once, then repeatedly at one random 3–13 second interval.
 */
using UnityEngine;

public class EyesAnimationIngles2b : MonoBehaviour {

	// Use this for initialization
	void Start () {
		InvokeRepeating("Blink", 0 , Random.value*10 + 3);
	}

	void Blink ()
	{
		GetComponent<Animator>().SetTrigger("abrir");
	}
}
