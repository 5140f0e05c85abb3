using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// On an answer word of Ingles4b: while the word is under the water line it lets out a bubble every
/// few tenths of a second, which rises to the surface and bursts there.
/// </summary>
public class BubblesIngles4b : MonoBehaviour
{
	public GameObject geBubble;
	public float timeBetweenBubbles = 0.3f;

	private List<GameObject> myListBubbles = new List<GameObject>();
	private float lastBubble;

	void Update()
	{
		LevelControllerIngles4b lvl = GetComponent<AnswerControllerIngles4b>().lvl;
		if (transform.position.y < lvl.waterLevelPosition && Time.time - lastBubble > timeBetweenBubbles)
		{
			lastBubble = Time.time;
			GameObject bubble = Instantiator.getInstance().InstantiateObjectAtPosition(geBubble, transform.position);
			myListBubbles.Add(bubble);
			float time = (lvl.waterLevelPosition - transform.position.y) * 0.5f;
			LeanTween.moveY(bubble, lvl.waterLevelPosition, time).setEase(LeanTweenType.easeInQuad);
			Instantiator.getInstance().DestroyGameObject(bubble, time);
		}
	}

	/// <summary>
	/// Removes the bubbles still rising, when the word leaves the water.
	/// </summary>
	public void DestroyCustomBubbles()
	{
		foreach (GameObject bubble in myListBubbles)
		{
			Instantiator.getInstance().DestroyGameObject(bubble, 0);
		}
		myListBubbles.Clear();
	}
}
