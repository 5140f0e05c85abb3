/*
 * Detects a fruit entering a hippo and plays a swallow animation. After 0.7 seconds it decides the
 * result by matching Throw.typeQuestion to the hippo's name, h1 to h4, where h4 counts only when
 * leveleasy is false. A match destroys the fruit and reports a correct answer. A mismatch plays a
 * vomit animation that sends the fruit back to the bag, then reports a failure. The control flag
 * blocks further fruit until 0.5 seconds after the verdict.
 */
using UnityEngine;
using System.Collections;

public class HipposTrigger : MonoBehaviour {
	public Throw thr;
	public Game2Lengua2a distr;
	public GameObject GOPensamiento;

	Animator animatorHippo;

	bool control;

	public GameObject TragarPoint;
	
	private GameObject actualFruit;

	// Use this for initialization
	void Start () {
		animatorHippo = GetComponent<Animator>();
	}

	void OnTriggerEnter2D (Collider2D col){
		if(control==false){
			// This name is the one creatingword gives each spawned fruit.
			if (col.transform.name == "fruit") {
				control = true;

				if(animatorHippo != null){
					animatorHippo.SetTrigger("Eat");
				}

				distr.PlayFX("Comer");
				
				actualFruit = col.gameObject;

				// The fruit shrinks over 0.4 seconds while moving for 0.7 seconds to TragarPoint;
				// comer waits the same 0.7 seconds.
				iTween.ScaleTo (col.gameObject, iTween.Hash ("scale", new Vector3 (0, 0, 0), "time", 0.4f, "onUpdate", "UpdateSize", "easeType", iTween.EaseType.easeOutSine));
				iTween.MoveTo (col.gameObject, iTween.Hash ("position", TragarPoint.transform.position, "time", 0.7f, "onUpdate", "UpdateSize", "easeType", iTween.EaseType.easeOutSine));
		
				StartCoroutine (comer(0.7f, col));
			}
		}
	}

	public void DesactivarPensamiento(){
		GOPensamiento.GetComponent<PensamientoHipopotamoLengua2>().Desactivar();
	}
	
	public void ActivarPensamiento(){
		GOPensamiento.GetComponent<PensamientoHipopotamoLengua2>().Activar();
	}

	IEnumerator comer(float sec, Collider2D col){

		if (col != null) {
			// Making the fruit kinematic and parenting it to the hippo lets it ride along with the
			// rotating group.
			col.transform.GetComponent<Rigidbody2D>().isKinematic = true;
		}
		if (col != null) {
			col.transform.parent = this.gameObject.transform;
		}

		yield return new WaitForSeconds(sec);

		// For example, typeQuestion 3 eaten by "h3" is correct, while the same fruit eaten by "h1"
		// falls through to vomit.
		if (thr.typeQuestion == 1 && this.gameObject.name == "h1") {
			if (actualFruit) Destroy (actualFruit);

			distr.CorrectFruit ();
		}else if (thr.typeQuestion == 2 && thr.typeQuestion < 48 && this.gameObject.name == "h2") {
			if (actualFruit) Destroy (actualFruit);

			distr.CorrectFruit ();
		} else if (thr.typeQuestion == 3 && thr.typeQuestion < 67 && this.gameObject.name == "h3") {
			if (actualFruit) Destroy (actualFruit);

			distr.CorrectFruit ();
		} else if(distr.leveleasy == false && thr.typeQuestion == 4 && this.gameObject.name == "h4") {
			if (actualFruit) Destroy (actualFruit);

			distr.CorrectFruit();
		}else {
			if(animatorHippo != null){
				animatorHippo.SetTrigger("Vomit");
			}
			if (col != null) {
				// Unparenting stops the fruit from rotating with the hippo. It then grows to 0.4
				// in 0.25 seconds and shrinks to zero from 0.25 to 0.75 seconds while flying to
				// the bag.
				col.transform.parent = null;
			}
			if (col != null) {
				col.transform.position = TragarPoint.transform.position; 
				iTween.ScaleTo (col.gameObject, iTween.Hash ("scale", new Vector3 (.4f, .4f, 0), "time", 0.25f, "onUpdate", "UpdateSize", "easeType", iTween.EaseType.easeOutSine));
				iTween.MoveTo (col.gameObject, iTween.Hash ("position", distr.bagpos.transform.position, "time", 0.5f, "onUpdate", "UpdateSize", "easeType", iTween.EaseType.easeOutSine));
				iTween.ScaleTo (col.gameObject, iTween.Hash ("scale", new Vector3 (0, 0, 0), "time", 0.5f, "delay",0.25f, "easeType", iTween.EaseType.easeOutSine));
				
				// FailFruit is delayed 0.5 seconds to match the flight back to the bag.
				StartCoroutine(FinishAnimationFail());
			}

			distr.PlayFX("Vomitar");

			thr.fruitout = false;
		}

		// This runs on both outcomes, so the hippo accepts a new fruit 0.5 seconds after its
		// verdict.
		StartCoroutine (SetControl ());
	}
	
	IEnumerator FinishAnimationFail(){
		yield return new WaitForSeconds(0.5f);
		
		distr.FailFruit();
	}

	IEnumerator SetControl(){
		yield return new WaitForSeconds (0.5f);
		control = false;
	}

}
