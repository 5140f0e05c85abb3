using UnityEngine;

/// <summary>
/// Robot that flies in from startPosition to endPosition asking for a pizza (questionText) and waits
/// there. The level drops a pizza on it (PizzaOverMe) and answers with the right or wrong
/// animation; either way the robot is served and flies back out, and the level removes it.
/// </summary>
public class DeliveryBotControllerMatematicas4b : MonoBehaviour {

	public Transform startPosition, endPosition, pizzaPosition;
	// answerID: index of the right answer; moveID: id of the move it asks for.
	public int answerID, moveID;
	public string questionText;
	public bool getSomePizza;
	public float travelTime = 1f;

	LevelControllerMatematicas4b lvlController;

	void Start()
	{
		lvlController = GameObject.Find("Level").GetComponent<LevelControllerMatematicas4b>();
		GetComponentInChildren<TextMesh>().text = questionText;
		transform.position = startPosition.position;
		lvlController.AudioManager.SetToggle("Electricity", true);
		LeanTween.move(gameObject, endPosition.position, travelTime);
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.name.Contains("Pizza")) lvlController.PizzaOverMe(gameObject, true);
	}

	void OnTriggerExit2D(Collider2D other)
	{
		if (other.name.Contains("Pizza")) lvlController.PizzaOverMe(gameObject, false);
	}

	public void RightAnswerAnimation()
	{
		getSomePizza = true;
		LeanTween.moveY(gameObject, endPosition.position.y + 0.5f, 0.25f).setLoopPingPong().setRepeat(2).setOnComplete(Leave);
	}

	public void WrongAnswerAnimation()
	{
		getSomePizza = true;
		LeanTween.rotateZ(gameObject, 15f, 0.125f).setLoopPingPong().setRepeat(4).setOnComplete(Leave);
	}

	void Leave()
	{
		LeanTween.move(gameObject, startPosition.position, travelTime).setOnComplete(() => lvlController.DestroyDeliveryBot(gameObject, getSomePizza));
	}
}
