using UnityEngine;

/// <summary>
/// The stars of the end panel: ShowStars lights the first n, ResetStars hides them all.
/// </summary>
public class StarsManager : MonoBehaviour {

	public GameObject[] stars;

	public void ResetStars() {
		foreach (GameObject star in stars) {
			star.SetActive(false);
		}
	}

	/// <summary>
	/// nStars is the level result, 1 to 3, one star object each.
	/// </summary>
	public void ShowStars(int nStars) {
		for (int i = 0; i < nStars; i++) {
			stars[i].SetActive(true);
		}
	}
}
