using UnityEngine;

/// <summary>
/// Comes from where it was made to a fallen or wrong pizza, carries it back there and takes it out
/// of the game together with itself.
/// </summary>
public class CleanerBotControllerMatematicas4b : MonoBehaviour {

	public GameObject pizzaToClean;
	public float travelTime = 1f;

	LevelControllerMatematicas4b lvlController;
	Vector3 homePosition;

	void Start()
	{
		lvlController = GameObject.Find("Level").GetComponent<LevelControllerMatematicas4b>();
		homePosition = transform.position;
		LeanTween.move(gameObject, pizzaToClean.transform.position, travelTime).setOnComplete(TakePizza);
	}

	/// <summary>
	/// The pizza may be gone already (another cleaner took it), then the bot just goes home.
	/// </summary>
	void TakePizza()
	{
		if (pizzaToClean != null) {
			LeanTween.cancel(pizzaToClean);
			pizzaToClean.transform.parent = transform;
		}
		LeanTween.move(gameObject, homePosition, travelTime).setOnComplete(() => {
			if (pizzaToClean != null) lvlController.DestroyPizza(pizzaToClean);
			Instantiator.getInstance().DestroyGameObject(gameObject);
		});
	}
}
