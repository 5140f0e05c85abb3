/*
 * Moves a basket back and forth between the level's left and right block x positions forever,
 * chaining LeanTween moves through completion callbacks. Outside levels 1 and 2 it also starts a
 * rotation tween between 310° and 50°. Each frame it pins the front sprite to a fixed local
 * offset.
 */
using UnityEngine;

public class BasketMoveControllerMatematicas3 : MonoBehaviour
{
	public bool waitChangeCamera;

	public TrailRenderer Estela;

	public LevelAnswersControllerMatematicas3Lv1 levelControllerMatemacias3a;

	public GameObject SpriteFront;

	private void Start()
	{
		RefreshPosition();
		Estela.sortingOrder = -4;
		if (levelControllerMatemacias3a.level != 1 && levelControllerMatemacias3a.level != 2)
		{
			// A random start picks the rotation direction: starting at 310 turns toward 50, or the
			// reverse.
			int num = Random.Range(0, 2);
			if (num == 1)
			{
				base.transform.eulerAngles = new Vector3(0f, 0f, 310f);
				LeanTweenController.getInstance().RotateObject(base.gameObject, 50f, levelControllerMatemacias3a.getActualDifficulty());
			}
			else
			{
				base.transform.eulerAngles = new Vector3(0f, 0f, 50f);
				LeanTweenController.getInstance().RotateObject(base.gameObject, 310f, levelControllerMatemacias3a.getActualDifficulty());
			}
		}
		int num2 = Random.Range(0, 2);
		// Full travel width; each full-width leg takes getActualDifficulty() seconds.
		float num3 = levelControllerMatemacias3a.vRightBlock.x - levelControllerMatemacias3a.vLeftBlock.x;
		if (num2 == 1)
		{
			// The first leg's time is scaled by the part of the width left to cover, so the speed
			// matches the later legs. For example, with width 10, difficulty 4 and 3 units to the
			// right edge, it takes 3 × 4 / 10 = 1.2 s.
			float num4 = (levelControllerMatemacias3a.vRightBlock.x - base.transform.position.x) * levelControllerMatemacias3a.getActualDifficulty() / num3;
			LeanTween.move(base.gameObject, new Vector3(levelControllerMatemacias3a.vRightBlock.x, base.transform.position.y, base.transform.position.z), num4).setOnComplete(FinishAnimationToRight);
		}
		else
		{
			float num5 = (base.transform.position.x - levelControllerMatemacias3a.vLeftBlock.x) * levelControllerMatemacias3a.getActualDifficulty() / num3;
			LeanTween.move(base.gameObject, new Vector3(levelControllerMatemacias3a.vLeftBlock.x, base.transform.position.y, base.transform.position.z), num5).setOnComplete(FinishAnimationToLeft);
		}
	}

	/// <summary>
	/// The two handlers call each other through setOnComplete, so the back-and-forth never stops on
	/// its own.
	/// </summary>
	private void FinishAnimationToLeft()
	{
		LeanTween.move(base.gameObject, new Vector3(levelControllerMatemacias3a.vRightBlock.x, base.transform.position.y, base.transform.position.z), levelControllerMatemacias3a.getActualDifficulty()).setOnComplete(FinishAnimationToRight);
	}

	private void FinishAnimationToRight()
	{
		LeanTween.move(base.gameObject, new Vector3(levelControllerMatemacias3a.vLeftBlock.x, base.transform.position.y, base.transform.position.z), levelControllerMatemacias3a.getActualDifficulty()).setOnComplete(FinishAnimationToLeft);
	}

	public void RefreshPosition()
	{
		waitChangeCamera = false;
	}

	private void Update()
	{
		// Forces SpriteFront back to local (0.11, -2.21, 0) whenever its y drifts, undoing changes
		// from parent tweens or other code.
		if (SpriteFront.transform.localPosition.y != -2.21f)
		{
			SpriteFront.transform.localPosition = new Vector3(0.11f, -2.21f, 0f);
		}
	}
}
