/*
 * Drives an animal sprite's Animator from its parent's name: the text before "Ingles3c" becomes
 * the base trigger, and "Cough" and "Scared" are appended to it for the other animations. Start
 * sets off a self-rescheduling coroutine that fires the idle or cough trigger at random intervals.
 * It fires only while the Animator is still in the state recorded on the first run. Update
 * switches once to the scared animation when scared turns true. StopScaredAnimation undoes that
 * and restarts the matching loop, and StopAllAnimations freezes everything.
 */
using UnityEngine;
using System.Collections;

public class AnimalAnimatorControllerIngles3c : MonoBehaviour
{
	public bool cough;
	public bool scared;
	public string animalStr;
	int animatorIdleState;
	int animatorCoughState;
	bool entry;
	/// <summary>
	/// Scale restored after the scared ping-pong tween, whatever scale the object started with.
	/// </summary>
	private Vector3 originScale = new Vector3(0.7f,0.7f,1f);

	private void Start ()
	{
		if(transform.parent.name.Contains ("Ingles3c")){							
			int index = transform.parent.name.IndexOf ("Ingles3c");
			// For a parent named "CowIngles3c" this gives "Cow". Without the marker, nothing here
			// runs and no loop starts.
			animalStr = transform.parent.name.Substring (0, index); 

			GetComponent<Animator> ().SetTrigger(animalStr);		

			if (cough == false && scared == false) 
			{
				StartCoroutine (PlayNormalAnimation (Random.Range (0.5f, 5f), true));
			}

			if(cough == true)
			{
				StartCoroutine (PlayCoughAnimation (Random.Range (0.5f, 5f), true));
			}
		}		
	}

	void Update(){

		// entry makes the scared trigger and tween start once per scare; StopScaredAnimation
		// clears it.
		if(scared == true && entry == false){
			entry = true;
			StopAllCoroutines ();
			PlayScaredAnimation ();
		}
	}

	IEnumerator PlayNormalAnimation(float sec, bool firstTime = false){
		
		yield return new WaitForSeconds (sec);

		if(firstTime == true){
			animatorIdleState = GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).nameHash;
		}

		// Re-triggers only when the Animator is back in the state captured on the first run, so a
		// running animation is not restarted.
		if (animatorIdleState == GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).nameHash) {
			GetComponent<Animator> ().SetTrigger (animalStr);
		}

		// Each run schedules the next, so the loop ends only through StopAllCoroutines.
		StartCoroutine (PlayNormalAnimation (Random.Range (0.5f, 3.5f), false));
	}

	IEnumerator PlayCoughAnimation(float sec, bool firstTime = false){

		yield return new WaitForSeconds (sec);

		if(firstTime == true){
			animatorCoughState = GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).nameHash;
		}

		if (animatorCoughState == GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).nameHash) {
			GetComponent<Animator> ().SetTrigger (animalStr+"Cough");
		}			

		StartCoroutine (PlayCoughAnimation (Random.Range (0.5f, 3.5f), false));
	}

	void PlayScaredAnimation(){
		GetComponent<Animator> ().SetTrigger (animalStr+"Scared");
		LeanTween.scale (gameObject, transform.localScale * 1.1f, 0.2f).setLoopPingPong ();
	}

	public void StopScaredAnimation(){
		
		LeanTween.cancel (gameObject);

		GetComponent<Animator> ().SetTrigger (animalStr);

		scared = false;

		entry = false;

		transform.localScale = originScale;

		if (cough == true) {
			StartCoroutine (PlayCoughAnimation (Random.Range (0.5f, 3.5f), false));
		} else {
			StartCoroutine (PlayNormalAnimation (Random.Range (0.5f, 3.5f), false));
		}
	}

	public void StopAllAnimations(){		

		LeanTween.cancel (gameObject);
		LeanTween.cancel (transform.parent.gameObject);	

		DisabledDiseases ();

		StopAllCoroutines ();

		GetComponent<Animator> ().enabled = false;
	}		

	void DisabledDiseases(){

		foreach(Transform t in transform){
			LeanTween.cancel(t.gameObject);
			t.GetComponent<SpriteRenderer>().enabled = false;
		}
	}
}
