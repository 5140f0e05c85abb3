/*
 * Keeps a table of slots for pizzas. pizzasInPosition maps each slot object to the pizza on it, or
 * to null when the slot is empty. AddPizza tweens a pizza into a random free slot and makes it a
 * child of that slot. When no slot is free, it first sends a pizza from a random slot to
 * exitPosition and clears that slot. The table's trigger collider is on only while the level
 * reports a pizza being dragged, and it tells the level when a pizza enters or leaves.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
public class TableControllerMatematicas4b : MonoBehaviour
{

	public GameObject[] positions;
	public GameObject exitPosition;
	private LevelControllerMatematicas4b lvlController;
	private Dictionary<GameObject, GameObject> pizzasInPosition;

	void Start()
	{
		lvlController = GameObject.Find("Level").GetComponent<LevelControllerMatematicas4b>();
		// Kinematic, so the table is not moved by physics while its trigger detects pizzas.
		GetComponent<Rigidbody2D>().isKinematic = true;
		this.InitPizzas();
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		// Reacts only to colliders whose name contains "Pizza".
		if (other.name.Contains("Pizza"))
		{
			this.lvlController.PizzaOverMe(this.gameObject, true);
		}
	}

	void OnTriggerExit2D(Collider2D other)
	{
		if (other.name.Contains("Pizza"))
		{
			this.lvlController.PizzaOverMe(this.gameObject, false);
		}
	}

	private void InitPizzas()
	{
		this.pizzasInPosition = new Dictionary<GameObject, GameObject>();
		foreach (GameObject position in this.positions)
		{
			this.pizzasInPosition.Add(position, null);
		}
	}

	public void AddPizza(GameObject pizza)
	{
		var position = GetRandomFreePosition();
		if (position)
		{
			this.pizzasInPosition[position] = pizza;
			this.MovePizza(pizza, position);
		}
		else
		{
			// The evicted pizza is moved out and its slot cleared before the recursive call, which
			// then finds that slot free; with no positions at all, this would recurse without end.
			position = GetRandomPosition();
			this.MovePizza(this.pizzasInPosition[position], this.exitPosition);
			this.RemovePizza(this.pizzasInPosition[position]);
			this.AddPizza(pizza);
		}
	}

	public bool RemovePizza(GameObject pizza)
	{
		var position = GetPizzaPosition(pizza);
		if (position)
		{
			this.pizzasInPosition[position] = null;
			return true;
		}
		return false;
	}

	public bool HasPizza(GameObject pizza)
	{
		// True when the pizza occupies any slot.
		return this.GetPizzaPosition(pizza) != null;
	}

	public void RecoverPizza(GameObject pizza)
	{
		// Sends a pizza back to the slot it still owns; a pizza that has no slot is left where it
		// is.
		var position = GetPizzaPosition(pizza);
		if (position)
		{
			this.MovePizza(pizza, position);
		}
	}

	private GameObject GetRandomPosition()
	{
		return this.positions[Random.Range(0, this.positions.Length - 1)];
	}

	private GameObject GetRandomFreePosition()
	{
		var freePositions = new List<GameObject>();
		foreach (var position in this.pizzasInPosition.Keys)
		{
			if (this.pizzasInPosition[position] == null)
			{
				freePositions.Add(position);
			}
		}
		return freePositions.Count > 0 ? freePositions[Random.Range(0, freePositions.Count - 1)] : null;
	}

	private GameObject GetPizzaPosition(GameObject pizza)
	{
		foreach (var position in this.pizzasInPosition.Keys)
		{
			if (this.pizzasInPosition[position] != null && this.pizzasInPosition[position].Equals(pizza))
			{
				return position;
			}
		}
		return null;
	}

	private void MovePizza(GameObject pizza, GameObject position)
	{
		// Parenting to the slot keeps the pizza with it; the tween then moves the pizza onto the
		// slot over one second.
		pizza.transform.parent = position.transform;
		pizza.transform.rotation = Quaternion.identity;
		LeanTweenController.getInstance().MoveObjects(pizza, position.transform.position.x, position.transform.position.y, 1f);
	}

	void Update()
	{
		// Re-evaluated every frame, so the trigger only reacts while a pizza is being dragged.
		GetComponent<Collider2D>().enabled = lvlController.isDraggingAPizza;
	}
}
