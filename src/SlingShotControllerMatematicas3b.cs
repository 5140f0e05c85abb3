using UnityEngine;

/// <summary>
/// Slingshot base of the duckling game. The player pulls the stone back from the base and lets it
/// go; the stone flies the opposite way, as far as it was pulled times power, and the duckling
/// under the landing point, if any, is the answer given to the level.
/// </summary>
public class SlingShotControllerMatematicas3b : MonoBehaviour {

	public LevelControllerMatematicas3b levelAnswersControllerMatematicas3b;

	// The landing mark is shown while aiming at difficulty 0, set by the level.
	public bool enableTarget;
	// Misses in a row (counted by the level at levels 3 and 4, cleared on a hit); from the second
	// one on the landing mark is shown as a help.
	public int failShoot;

	public GameObject geStone;
	public GameObject geTarget;
	public float maxPull = 1.5f;
	public float power = 4f;
	public float timeFlight = 0.5f;

	private Vector3 restPosition;
	private bool pulling;
	private bool flying;

	void Start () {
		restPosition = geStone.transform.position;
		geTarget.SetActive (false);
	}

	void OnEnable () {
		KeyListener.onLeftPressedWithGameObject += OnPress;
		KeyListener.onLeftMoved += OnMove;
		KeyListener.onLeftReleased += OnRelease;
	}

	void OnDisable () {
		KeyListener.onLeftPressedWithGameObject -= OnPress;
		KeyListener.onLeftMoved -= OnMove;
		KeyListener.onLeftReleased -= OnRelease;
	}

	/// <summary>
	/// A pull starts only on the base or on the stone, and not while a stone is flying.
	/// </summary>
	void OnPress (Vector3 touchPosition, GameObject touched) {
		if (flying || levelAnswersControllerMatematicas3b.waitToFinish || (touched != gameObject && touched != geStone)) {
			return;
		}
		pulling = true;
		levelAnswersControllerMatematicas3b.AudioManager.PlayFX ("Coger");
		OnMove (touchPosition);
	}

	void OnMove (Vector3 touchPosition) {
		if (!pulling) {
			return;
		}
		Vector3 pull = Vector3.ClampMagnitude (new Vector3 (touchPosition.x - restPosition.x, touchPosition.y - restPosition.y, 0), maxPull);
		geStone.transform.position = restPosition + pull;
		geTarget.transform.position = restPosition - pull * power;
		geTarget.SetActive (enableTarget || failShoot >= 2);
	}

	void OnRelease (Vector3 touchPosition) {
		if (!pulling) {
			return;
		}
		pulling = false;
		flying = true;
		geTarget.SetActive (false);
		Vector3 landing = restPosition - (geStone.transform.position - restPosition) * power;
		levelAnswersControllerMatematicas3b.AudioManager.PlayFX ("Soltar");
		LeanTween.move (geStone, landing, timeFlight).setOnComplete (() => Land (landing));
	}

	/// <summary>
	/// Only a duckling whose collider is still on counts; a stone landing on water is no answer.
	/// A new stone is then put in the band.
	/// </summary>
	void Land (Vector3 landing) {
		foreach (Collider2D hit in Physics2D.OverlapPointAll (landing)) {
			AnswerControllerMatematicas3b answer = hit.GetComponent<AnswerControllerMatematicas3b> ();
			if (answer != null) {
				levelAnswersControllerMatematicas3b.AudioManager.PlayFX ("Rebote");
				levelAnswersControllerMatematicas3b.OnClickButton (hit.gameObject, answer.answerindex);
				break;
			}
		}
		geStone.transform.position = restPosition;
		levelAnswersControllerMatematicas3b.AudioManager.PlayFX ("SacarPiedra");
		flying = false;
	}
}
