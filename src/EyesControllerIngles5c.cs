/*
 * Fires the "OpenEyes" animator trigger after random delays of 0 to 10 seconds, rescheduling
 * itself after each one for as long as the object runs coroutines.
 */
using UnityEngine;
using System.Collections;

public class EyesControllerIngles5c : MonoBehaviour {



	// Use this for initialization
	void Start () {

		ResetParpadeoOjos();
	}

	public void ResetParpadeoOjos()
	{
		StartCoroutine(ParpadeaEn(Random.value * 10));
	}

	IEnumerator ParpadeaEn(float Segundos)
	{
		yield return new WaitForSeconds(Segundos);

		GetComponent<Animator>().SetTrigger("OpenEyes");

		ResetParpadeoOjos();

	}
}
