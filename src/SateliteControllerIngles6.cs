/*
 * Animates an answer satellite with a repeating pulse of its scale and with random impulses
 * whenever it slows down, sized by the level's current difficulty. An answerindex of -99 instead
 * makes it shrink, drift from one random push and spin. Hitting anything not named Head spawns a
 * spark and plays a sound.
 */
using UnityEngine;
using System.Collections;

public class SateliteControllerIngles6 : MonoBehaviour {

	public int answerindex;
	public int bonusType;
	public GameObject Chispazo;


	public LevelControllerIngles6 lvl;

	// Use this for initialization
	void Start () {

		if (answerindex == -99) {
			GetComponent<Rigidbody2D>().isKinematic = false;
			LeanTween.scale(this.gameObject, new Vector3(0.15f, 0.15f, 0.15f), 0.5f);
			GetComponent<Rigidbody2D>().AddForce(new Vector2(Random.Range(-3f, 3f), Random.Range(-3f, 3f)), ForceMode2D.Impulse);
		} else {

			this.StartScale ();
			// At difficulty 0 the body moves for 0.6 s and then freezes as kinematic; otherwise it
			// stays dynamic.
			if (lvl.getActualDifficulty () == 0f) {
				StartCoroutine (this.WaitForStopKinematic (0.6f));
			} else {
				GetComponent<Rigidbody2D> ().isKinematic = false;
			}
		}
	}

	IEnumerator WaitForStopKinematic(float sec){
		yield return new WaitForSeconds (sec);
		GetComponent<Rigidbody2D> ().isKinematic = true;
	}

	void FixedUpdate () {

		if (answerindex == -99) {
			GetComponent<Rigidbody2D>().AddTorque(0.15f);
		} else if(GetComponent<Rigidbody2D>().velocity.x < 0.1f){
			if(GetComponent<Rigidbody2D>().velocity.y < 0.1f){
				GetComponent<Rigidbody2D>().AddForce(new Vector2(Random.Range(-lvl.getActualDifficulty(), lvl.getActualDifficulty()), Random.Range(-lvl.getActualDifficulty(), lvl.getActualDifficulty())), ForceMode2D.Impulse);
			}
		}
	}

	/// <summary>
	/// Shrinks to 0.15 and then grows to 0.3 over 1 s; onCompleteScale waits 2 to 6 s and repeats.
	/// </summary>
	private void StartScale(){
		LeanTween.scale (this.gameObject, new Vector3 (0.15f, 0.15f, 0.15f), 0.5f).setEase (LeanTweenType.easeInBack);
		LTDescr scaleDescription = LeanTween.scale (this.gameObject, new Vector3 (0.3f, 0.3f, 1f), 0.5f).setDelay(0.5f).setEase(LeanTweenType.easeOutBack);
		scaleDescription.setOnComplete (onCompleteScale);
	}

	private void onCompleteScale(){
		StartCoroutine (this.WaitForStartScale (Random.Range (2, 7)));
	}

	IEnumerator WaitForStartScale(float sec){
		yield return new WaitForSeconds (sec);
		this.StartScale ();
	}

	void OnCollisionEnter2D(Collision2D Taponaso) {
		if ((!Taponaso.gameObject.name.Contains ("Head")) && (Chispazo != null)) {
			Instantiate (Chispazo, Taponaso.contacts [0].point, Quaternion.identity);
			lvl.AudioManager.PlayFX ("GolpeEstrella");
		}
	}
}
