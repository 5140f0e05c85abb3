using UnityEngine;

/// <summary>
/// The stethoscope the child drags onto the patient. Dropped on a highlighted body part, that part
/// is the answer; dropped anywhere else it goes back to its place for the current question.
/// </summary>
public class StethoscopeControllerScience1a : MonoBehaviour {

	public LevelControllerScience1a lvlController;

	/// <summary>
	/// The part under the stethoscope's position is taken (only shown parts have an active
	/// collider) while the patient waits for an answer: the level's clock runs (PauseGameTime
	/// stops it at an answer, the next patient's start runs it again). The level frames the
	/// stethoscope again after an answer.
	/// </summary>
	public void CheckPosition()
	{
		bool waiting = lvlController.level5Bonus ? lvlController.startGame5LevelContinue : lvlController.startGame;
		foreach (Collider2D part in Physics2D.OverlapPointAll(transform.position)) {
			if (waiting && part.GetComponent<AnswerLevelScience1a>() != null) {
				lvlController.CheckAnswer(part.gameObject);
				return;
			}
		}
		float scale = lvlController.GetScaleStethoscope();
		LeanTween.moveLocal(gameObject, lvlController.GetPositionStethoscope(), 0.5f);
		LeanTween.scale(gameObject, new Vector3(scale, scale, 0), 0.5f);
	}
}
