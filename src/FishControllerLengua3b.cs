/*
 * Swims a fish back and forth between the level's left and right limits with a bobbing vertical
 * motion; each Swim coroutine schedules the next one when its crossing ends. While preSelected is
 * set (the hook sets it on overlap), a big-word object showing this fish's text exists and the
 * fish is clamped to the bottom limit. Clearing preSelected stops and drops that object, and
 * touching the water surface clears it with a splash.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(Rigidbody2D))]
public class FishControllerLengua3b : MonoBehaviour {

	public float swimSpeed=1.0f;
	public LevelControllerLengua3b lvlController;
	TextMesh GEAnswerText;
	public float initRotation;
	public int answerID;
	public GameObject bigWord;
	GameObject instantiatedBigWord;
	Vector3 initLocalScale;
	/// <summary>
	/// Set by the hook when the fish overlaps it, and cleared when they separate or when the fish
	/// hits the water surface.
	/// </summary>
	public bool preSelected;

	// Use this for initialization
	void Start () {
		GEAnswerText = GetComponentInChildren<TextMesh> ();
		transform.localEulerAngles = Vector3.up * initRotation;
		initLocalScale = transform.localScale;
		StartSwim (0);

		GetComponent<Animator> ().SetTrigger ("Start");
	}

	void StartAnim(){
		GetComponent<Animator> ().SetTrigger ("Start");
	}

	void FixedUpdate() {
		if (!preSelected) {
			if (instantiatedBigWord)
				instantiatedBigWord.GetComponent<BigWordControllerLengua1b> ().Stop ();
			instantiatedBigWord = null;
			return;
		}

		if (!instantiatedBigWord) {
			instantiatedBigWord = Instantiator.getInstance ().InstantiateObject (bigWord);
			instantiatedBigWord.GetComponent<BigWordControllerLengua1b> ().parent = this.transform;
			instantiatedBigWord.GetComponent<BigWordControllerLengua1b> ().text = GEAnswerText.text;
		}
		// Holds the fish at bottomLimit so that it can't sink below it while selected.
		transform.position = transform.position.y <= lvlController.bottomLimit ? new Vector3 (transform.position.x, lvlController.bottomLimit) : transform.position;

	}

	IEnumerator Swim(float delay) {

		yield return new WaitForSeconds (delay);

		// Kinematic while swimming; the hook makes the body non-kinematic while the fish is
		// attached.
		GetComponent<Rigidbody2D> ().isKinematic = true;

		// Always heads for the farther limit, so each swim crosses most of the width.
		float nextHorizontal = ChooseFarestPoint (lvlController.leftLimit, lvlController.rightLimit);

		float distance = nextHorizontal - transform.position.x;

		// Clears the earlier ping-pong tweens so that loops don't stack on each crossing.
		LeanTween.cancel (gameObject);

		LeanTween.scale (gameObject, initLocalScale * 0.9f, 1.5f).setLoopPingPong ().setDelay (Random.Range (0.2f, 1.5f));

		// Duration is |distance| / swimSpeed * 2, e.g. 4 units at speed 1 takes 8 s; the next Swim
		// waits the same 8 s.
		LeanTween.moveLocalX (gameObject, nextHorizontal, Mathf.Abs (distance) / swimSpeed * 2f);
		// Bobs 0.1 to 0.4 units up or down, with a period of 1.5 to 2.5 s shortened by difficulty.
		LeanTween.moveLocalY (gameObject, transform.localPosition.y + Random.Range (0.1f, 0.4f)*(Random.value>0.5f?-1 : 1), Random.Range (1.5f, 2.5f) - lvlController.difficulty).setLoopPingPong ();

		// Turns 180 degrees when heading left; the text is then reset to upright.
		transform.localEulerAngles = Vector3.up * (distance < 0 ? 180f + initRotation : initRotation);
		GEAnswerText.gameObject.transform.rotation = Quaternion.identity;

		StartSwim (Mathf.Abs (distance) / swimSpeed * 2f);
	}
	public void StartSwim( float delay){
		StartCoroutine (Swim (delay));
	}
	public void StopSwim(){
		LeanTween.cancel (gameObject);
		StopAllCoroutines ();
	}

	/// <summary>
	/// Returns whichever of x0 and x1 is farther from the current x; a tie returns x1.
	/// </summary>
	float ChooseFarestPoint (float x0, float x1) {
		return Mathf.Abs(x0 - this.transform.position.x) > Mathf.Abs(x1 - this.transform.position.x) ? x0 : x1;
	}
	float ChooseRandomBetween (float x, float y) {
		return x < y ? Random.Range (x, y) : Random.Range (y, x);
	}

	void OnTriggerEnter2D( Collider2D other){
		if(other.name.Contains("WaterSurface")){
			GameObject splash = Instantiator.getInstance ().InstantiateAndDestroyAtPosition (lvlController.splashEffect, new Vector3(transform.position.x, other.transform.position.y, transform.position.z), 3);
			splash.transform.eulerAngles = Vector3.right * -90;
			preSelected = false;
			lvlController.AudioManager.PlayFX ("Splash");
		}
	}
}
