using UnityEngine;

/// <summary>
/// Destroys this object once it has passed screenMax, a viewport x (0 is the left edge, 1 the
/// right), going left (destroyLeft) or right (destroyRight). distance is its depth from the camera.
/// MovingClouds adds it to each cloud.
/// </summary>
public class AutoDestroyScreen : MonoBehaviour {

	public float distance;
	public float screenMax;
	public bool destroyLeft;
	public bool destroyRight;

	void Update() {
		float limitX = Camera.main.ViewportToWorldPoint(new Vector3(screenMax, 0, distance)).x;
		if ((destroyLeft && transform.position.x < limitX) || (destroyRight && transform.position.x > limitX)) {
			Destroy(gameObject);
		}
	}
}
