/*
 * Holds a word answer's data and drives a falling item: Start makes it kinematic and finds a point
 * below the screen, and once its animation is on and it drops under that point, it is frozen and
 * reported to its level.
 */
using UnityEngine;
using UnityEngine.UI;

public class AnswerControllerIngles3 : MonoBehaviour
{
	public int answerindex;
	public string word;
	public bool moveRight;
	public bool small;
}

public class ItemControllerIngles3 : MonoBehaviour
{
		
	public Level1Ingles3 lvl1;
	Vector3 levelpos;
	Vector3 v;
	public bool changeG = false;
	public bool used = false;
	public bool startAnimation = false;
	public int rowShow = -1;
	public float variationPerSeconds = 0.05f;

	// Use this for initialization
	void Start ()
	{
		GameObject level = GameObject.Find ("fondo_level");
		levelpos = level.transform.position - Camera.main.transform.position;
		// A viewport y of -0.8 lies below the bottom edge, at the depth of fondo_level.
		v = Camera.main.ViewportToWorldPoint(new Vector3(0.5f, -0.8f, levelpos.z));
		GetComponent<Rigidbody2D> ().isKinematic = true;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (transform.position.y < v.y && startAnimation) {
			startAnimation = false;
			GetComponent<Rigidbody2D> ().isKinematic = true;
			lvl1.AnimationFruitsFinish (gameObject);
		}
	}

	public void CortarObjeto ()
	{
		lvl1.CheckIfCorrect (gameObject);
	}

}
