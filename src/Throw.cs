using UnityEngine;

/// <summary>
/// The fruit of Lengua2a game 2, the sibling of ThrowLengua3: it is dragged from the bag on its
/// spring and flung on release. The hippos read its question type; a fruit that leaves the play
/// area is lost.
/// </summary>
public class Throw : ThrowLengua3
{
	public int typeQuestion;
	public Game2Lengua2a dist;
	public string answerText;
	// Set once thrown; a hippo clears it when it spits the fruit back.
	public bool fruitout;

	void Start () {
		// The hippo and area triggers hold no fruit of their own, so each new fruit hands itself to them.
		foreach (HipposTrigger hippo in FindObjectsOfType<HipposTrigger>())
			hippo.thr = this;
		foreach (DistributionTrigger area in FindObjectsOfType<DistributionTrigger>())
			area.thr = this;
		GetComponentInChildren<TextMesh>().text = answerText;
	}

	void Update () {
		if (levelout) {
			levelout = false;
			dist.FailFruit();
		}
		if (grabbing)
			prevpos = transform.position;
	}

	Vector2 TouchPosition () {
		Vector3 p = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, dist.levelpos.z));
		return new Vector2(p.x, p.y);
	}

	void OnMouseDown () {
		if (fruitout || dist.lvl1lengua2.waitToFinish)
			return;
		grabbing = true;
		prevpos = transform.position;
		GetComponent<SpringJoint2D>().connectedAnchor = TouchPosition();
		GetComponent<SpringJoint2D>().enabled = true;
	}

	void OnMouseDrag () {
		if (grabbing)
			GetComponent<SpringJoint2D>().connectedAnchor = TouchPosition();
	}

	void OnMouseUp () {
		if (!grabbing)
			return;
		grabbing = false;
		fruitout = true;
		GetComponent<SpringJoint2D>().enabled = false;
		// The fruit keeps the speed of the last frame of the drag.
		GetComponent<Rigidbody2D>().velocity = ((Vector2)transform.position - prevpos) / Time.deltaTime;
		dist.PlayFX("Lanzar");
	}
}
