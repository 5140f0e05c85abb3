using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A bolin of the Ingles4c row. It hops between the row slots (positionList; slot 0 is the catapult
/// where the picked bolin waits, slots 1.. the row), and from the catapult into a burrow.
/// </summary>
public class BolinControllerIngles4c : MonoBehaviour
{
	// slot of the bolin: its place in the row, 0 at the catapult
	public int finalPosition;

	private List<GameObject> positionList;
	private float travelTime;
	private LevelControllerIngles4c lvl;

	/// <summary>
	/// "MOVE" sends a new bolin from the spawn point to its slot in the row.
	/// </summary>
	public void SetAction(string action, List<GameObject> positionList, int finalPosition, float travelTime, int level)
	{
		lvl = FindObjectOfType<LevelControllerIngles4c>();
		this.positionList = positionList;
		this.finalPosition = finalPosition;
		this.travelTime = travelTime;
		if (action.Equals("MOVE"))
		{
			JumpTo(positionList[finalPosition].transform.position, travelTime);
		}
	}

	void JumpTo(Vector3 position, float time)
	{
		lvl.AudioManager.PlayFX("JumpBolin");
		LeanTween.move(gameObject, position, time).setEase(LeanTweenType.easeOutQuad).setOnComplete(() => {
			lvl.AudioManager.PlayFX("LandBolin");
		});
	}

	/// <summary>
	/// The picked bolin leaves its slot for the catapult; the bolins behind it move up.
	/// </summary>
	public void SelectBolin()
	{
		// The level reads the slot left empty before the bolin takes the catapult.
		lvl.ReorganizaBolins();
		finalPosition = 0;
		JumpTo(positionList[0].transform.position, travelTime);
	}

	/// <summary>
	/// One slot forward in the row.
	/// </summary>
	public void NextPosition()
	{
		finalPosition--;
		JumpTo(positionList[finalPosition].transform.position, travelTime);
	}

	/// <summary>
	/// Back to the given slot at the end of the row.
	/// </summary>
	public void AddLastRow(int position)
	{
		finalPosition = position;
		JumpTo(positionList[position].transform.position, travelTime);
	}

	/// <summary>
	/// From the catapult into the chosen burrow, where the bolin disappears.
	/// </summary>
	public void GoBurrow(GameObject burrow)
	{
		JumpTo(burrow.transform.position, travelTime);
		LeanTween.scale(gameObject, Vector3.zero, travelTime).setDelay(travelTime);
		Instantiator.getInstance().DestroyGameObject(gameObject, travelTime * 2);
	}

	/// <summary>
	/// The bolin shakes its head.
	/// </summary>
	public void SadAnimation()
	{
		LeanTween.rotateZ(gameObject, 15f, 0.1f).setLoopPingPong().setRepeat(4);
	}
}
