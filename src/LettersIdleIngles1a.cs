using UnityEngine;

/// <summary>
/// A letter of Ingles1a level 3: it rocks in place and, when the level asks, shrinks, jumps to a new
/// point and grows there, then asks the level for its next move.
/// </summary>
public class LettersIdleIngles1a : MonoBehaviour
{
	public LevelAnswersControllerIngles1aLv1 levelController;
	// 0 rocks to the left first, 1 to the right, so neighbouring letters move out of step
	public int InitialMove;
	// false once the letter is stopped (tapped or leaving); it then is not relocated again
	public bool isActive = true;

	void Start()
	{
		IdleMove();
	}

	void IdleMove()
	{
		LeanTween.rotateAroundLocal(gameObject, Vector3.forward, InitialMove == 0 ? 10f : -10f, 0.5f).setLoopPingPong();
	}

	/// <summary>
	/// The letter shrinks where it is, moves to the target once it is hidden and grows back there.
	/// </summary>
	public void RelocateAfterScale(Transform target)
	{
		Vector3 scale = transform.localScale;
		LeanTween.scale(gameObject, Vector3.zero, 0.25f).setOnComplete(() => {
			transform.position = target.position;
			transform.rotation = target.rotation;
			LeanTween.scale(gameObject, scale, 0.25f).setOnComplete(() => {
				IdleMove();
				levelController.ChangeLetterPosition(gameObject);
			});
		});
	}

	public void CancelLeantween()
	{
		isActive = false;
		LeanTween.cancel(gameObject);
	}
}
