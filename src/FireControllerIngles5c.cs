/*
 * Grows and fades in every child sprite of this object as a flame. Update runs only while burning
 * is true, which Start sets. Each frame it raises each child's alpha by burningVal times the frame
 * time and its scale by 0.15 of that amount. Growth stops once any flame reaches full alpha.
 * StopBurning halts growth and applies a single shrinking step of the same size.
 */
using UnityEngine;

/*
 * It controls the spite-based fire animation.
 */
public class FireControllerIngles5c : MonoBehaviour {

	public bool burning = false;
	public float burningVal;
	// Use this for initialization
	void Start () {
		burning = true;
	}

	// Update is called once per frame
	void Update () {

		if (burning) {
			
			foreach (Transform flame in transform) {
				float alpha;

				// For example, with burningVal 0.5 and a 0.02 s frame, alpha rises by 0.01 and
				// each scale axis by 0.0015.
				alpha = flame.GetComponent<SpriteRenderer> ().color.a + burningVal * Time.deltaTime;
				flame.GetComponent<SpriteRenderer> ().color = new Color (flame.GetComponent<SpriteRenderer> ().color.r, flame.GetComponent<SpriteRenderer> ().color.g, flame.GetComponent<SpriteRenderer> ().color.b, alpha);

				float scale;
				scale = burningVal * .15f * Time.deltaTime;
				flame.transform.localScale = new Vector3 (flame.transform.localScale.x + scale, flame.transform.localScale.y + scale, flame.transform.localScale.z + scale);

				// The flag is cleared inside the loop, so the remaining flames still take this
				// frame's step.
				if (flame.GetComponent<SpriteRenderer> ().color.a >= 1f) {
					burning = false;
				}
			
			}
		}
	}

	public void StopBurning(){
		burning = false;
		foreach (Transform flame in transform) {
			float alpha;
			alpha = flame.GetComponent<SpriteRenderer> ().color.a - burningVal * Time.deltaTime;
			flame.GetComponent<SpriteRenderer> ().color = new Color (flame.GetComponent<SpriteRenderer> ().color.r, flame.GetComponent<SpriteRenderer> ().color.g, flame.GetComponent<SpriteRenderer> ().color.b, alpha);


			float scale;
			scale = burningVal * .15f * Time.deltaTime;
			flame.transform.localScale = new Vector3 (flame.transform.localScale.x - scale, flame.transform.localScale.y - scale, flame.transform.localScale.z - scale);

			if (flame.GetComponent<SpriteRenderer> ().color.a >= 1f) {
				burning = false;
			}
		}
	}

	public bool IsBurning(){
		// Returns true as soon as any child is fully transparent, and false when there are no
		// children.
		foreach (Transform flame in transform) {
			if (flame.GetComponent<SpriteRenderer>().color.a <= 0) {
				return true;
			}
		}
		return false;
	}
}
