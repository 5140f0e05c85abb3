/*
 * Gives a floating answer bubble a random sprite and, on request, repeatedly spawns a short-lived
 * text label beside it. StartShowText starts the ShowText coroutine after a random delay under one
 * second, and each run re-queues itself unless textOnce is set. Because the coroutine is started
 * by its string name, StopShowText can stop it by that name.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

/*
 * This class controls all the bg bolines that serve as the floting answers
 */
public class AnswerControllerIngles5c : MonoBehaviour {

	public List<Sprite> bolinSprites = new List<Sprite>();
	public int answerID;

	public GameObject GETextoEfimero;
	GameObject GEInstantiatedTextoEfimero;
	public string text;
	public int numExercise;
	public bool textOnce = false;
	public LevelControllerIngles5c level;
	public int idBolin;
	public float tiempoDuracionTextoEfimero = 2.5f;
	public float tiempoSpawnTextoEfimero = 1f;
	public int posMarker;

    public bool showText = true;

    // Use this for initialization
    void Start () {
		// The integer Random.Range excludes its upper bound, so the index is always valid;
		// bolinSprites must not be empty.
		GetComponent<SpriteRenderer>().sprite = bolinSprites[(int)Random.Range(0,bolinSprites.Count)];
	}


	IEnumerator ShowText(object[] parmsAux){
		float sec = (float) parmsAux[0];

		yield return new WaitForSeconds (sec);

		// The label is offset up and to the right of the bubble.
		GEInstantiatedTextoEfimero = Instantiator.getInstance().InstantiateObjectAtPosition(GETextoEfimero, transform.position + new Vector3(.7f,.7f,.7f));
		GEInstantiatedTextoEfimero.GetComponent<TextoEfimeroIngles5c>().Inicializar(text,tiempoDuracionTextoEfimero,LeanTweenType.easeOutBack);
		// Integer Random.Range gives a whole-degree tilt from -10 to 9.
		GEInstantiatedTextoEfimero.transform.transform.eulerAngles = new Vector3(0, 0, Random.Range(-10, 10));
		GEInstantiatedTextoEfimero.transform.SetParent (level.transform);

		if (!textOnce) {
			// With the defaults, the next label comes 2.5 + 1 = 3.5 seconds later, so a label
			// fades before its successor appears.
			object[] parms = new object[]{ tiempoDuracionTextoEfimero + tiempoSpawnTextoEfimero};
			StartCoroutine ("ShowText",parms);
		}
	}

	public void StartShowText(){
        if (showText)
        {
			object[] parms = new object[]{ Random.Range(0,1f)};
			StartCoroutine ("ShowText",parms);
		}
    }

	public void StopShowText(){
		StopCoroutine ("ShowText");
	}

	public void SetCollider(bool enable){
		GetComponent<BoxCollider2D>().enabled = enable;
	}

}
