using UnityEngine;

/// <summary>
/// Mouth of the Pizz'o'matic for one ingredient type (its lane and screen index). An ingredient
/// that reaches an open hole falls in: its weight is added to the lane, or the machine breaks if it
/// is of another type.
/// </summary>
public class HoleControllerMatematicas4b : MonoBehaviour {

	public int type;

	LevelControllerMatematicas4b lvlController;

	void Start()
	{
		lvlController = GameObject.Find("Level").GetComponent<LevelControllerMatematicas4b>();
	}

	/// <summary>
	/// A closed hole has its collider off, so ingredients pass it by.
	/// </summary>
	public void ActivateHole(bool activate)
	{
		GetComponent<Collider2D>().enabled = activate;
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		IngredientControllerMatematicas4b ingredient = other.GetComponent<IngredientControllerMatematicas4b>();
		if (ingredient == null) return;

		ingredient.FallToHole();
		if (ingredient.type == type) lvlController.pizzomaticController.AddIngredientValue(type, ingredient.value, gameObject);
		else lvlController.pizzomaticController.AddedBadIngredient(gameObject);
	}
}
