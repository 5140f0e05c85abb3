using UnityEngine;

/// <summary>
/// A stand of the Lengua2b crowd: it plays the crowd sounds through the level's AudioManager and
/// turns the people angry after a miss.
/// </summary>
public class StepsController : MonoBehaviour
{
	LevelAnswersControllerLengua2b lvlController;

	void Start()
	{
		lvlController = GameObject.Find("Level").GetComponent<LevelAnswersControllerLengua2b>();
	}

	public void GoalPostSound()
	{
		lvlController.AudioManager.PlayFX("Poste");
	}

	public void FailSound()
	{
		lvlController.AudioManager.PlayFX("Fail");
	}

	public void ShootSound()
	{
		lvlController.AudioManager.PlayFX("Chut");
	}

	public void AngryPeopleSound()
	{
		lvlController.AudioManager.PlayFX("Abucheo");
	}

	public void AnimationAngryPeople()
	{
		GetComponent<Animator>().SetBool("Angry", true);
	}

	public void AnimationCancel()
	{
		GetComponent<Animator>().SetBool("Angry", false);
	}
}
