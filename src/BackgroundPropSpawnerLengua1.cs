using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Drops answer bubbles from above the screen into the level's bubble container. values are the
/// answers of the question and value the position of the one to catch next.
/// </summary>
public class BackgroundPropSpawnerLengua1 : MonoBehaviour
{
	//**********
	// ATTRIBUTES
	//**********

	public GameObject burbuja;
	public float timeBetweenSpawns = 1.5f;
	public int timeToDestroyBall;
	public GameObject level;
	public List<object> values;
	public int value;
	public int nvl;

	void Start()
	{
		InvokeRepeating("Spawn", timeBetweenSpawns, timeBetweenSpawns);
	}

	void Spawn()
	{
		LevelsControllerLengua1 lvl = level.GetComponent<LevelsControllerLengua1>();
		if (values == null || values.Count == 0 || !lvl.startGame)
			return;

		// Every other bubble on average carries the answer expected next, the rest any answer of the
		// question.
		int index = (Random.value < 0.5f && value < values.Count) ? value : Random.Range(0, values.Count);
		float distance = (GameObject.Find("fondo_level").transform.position - Camera.main.transform.position).z;
		Vector3 position = Camera.main.ViewportToWorldPoint(new Vector3(Random.Range(0.1f, 0.9f), 1.1f, distance));

		GameObject geBurbuja = Instantiate(burbuja, position, Quaternion.identity) as GameObject;
		geBurbuja.transform.parent = lvl.burbujasContainer.transform;
		BurbujaControllerLengua1 burbujaController = geBurbuja.GetComponent<BurbujaControllerLengua1>();
		burbujaController.level = level;
		burbujaController.value = values[index].ToString();
		burbujaController.key = index;
		burbujaController.timeToDestroy = timeToDestroyBall;
	}
}
