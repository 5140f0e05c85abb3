using UnityEngine;

/// <summary>
/// Shakes this object about the place where the shake started: every timeBetweenSides seconds it
/// jumps to the other side, shakeOffset away. LeanTweenController adds it to start a shake,
/// updates it and destroys it to stop.
/// </summary>
public class ShakeBehaviour : MonoBehaviour {

	private Vector3 originalPosition;
	private Vector3 shakeOffset;
	private float timeBetweenSides;
	private float lastSideTime;
	private int side = 1;

	public void StartShake(Vector3 offset, float timeBetweenSidesAux) {
		originalPosition = transform.localPosition;
		UpdateShake(offset, timeBetweenSidesAux);
	}

	public void UpdateShake(Vector3 offset, float timeBetweenSidesAux) {
		shakeOffset = offset;
		timeBetweenSides = timeBetweenSidesAux;
	}

	void Update() {
		if (Time.time - lastSideTime >= timeBetweenSides) {
			lastSideTime = Time.time;
			side = -side;
			transform.localPosition = originalPosition + shakeOffset * side;
		}
	}
}
