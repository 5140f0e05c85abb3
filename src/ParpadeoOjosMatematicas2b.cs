/*
 * Makes the attached Animator blink forever, firing "abrir" at once and then after a new random
 * 0-10 second wait each time.
 */
using UnityEngine;
using System.Collections;

public class ParpadeoOjosMatematicas2b : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		StartCoroutine (ParpadeaEn (0));
	}
	
	public void ResetParpadeoOjos ()
	{
		StartCoroutine (ParpadeaEn (Random.value * 10));
	}

	IEnumerator ParpadeaEn (float Segundos)
	{
		yield return new WaitForSeconds (Segundos);
		GetComponent<Animator>().SetTrigger("abrir");
		ResetParpadeoOjos ();
	}
}
