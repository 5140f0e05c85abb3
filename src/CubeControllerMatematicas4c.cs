/*
 * Runs a selectable cube that pulses in scale forever and, only after StartClick, reports clicks
 * on itself with its cube index to LevelControllerMatematicas4c; StopClick detaches it.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
public class CubeControllerMatematicas4c : MonoBehaviour
{

	public LevelControllerMatematicas4c lvlController;

	public int cube;

	void Start()
	{
		CubeMovement();
	}

	public void StartClick()
	{
		// Start does not subscribe, so the cube ignores clicks until this is called.
		KeyListener.onLeftPressedWithGameObject += OnClick;
	}

	public void StopClick()
	{
		KeyListener.onLeftPressedWithGameObject -= OnClick;
	}

	void OnClick(Vector3 position, GameObject clickedObject)
	{
		if (clickedObject == null || !clickedObject.transform.Equals(transform))
		{
			return;
		}
		lvlController.OnClickButtonCubes(gameObject, cube);
	}

	public void CubeMovement()
	{
		// Ping-pongs the scale to 0.25 and back forever, with a random start delay so cubes pulse
		// out of step.
		LeanTween.scale(this.gameObject,
			new Vector3(.25f, .25f, 1f), 1f)
			.setDelay(Random.Range(.2f, 1f))
			.setEase(LeanTweenType.easeInQuad)
			.setLoopPingPong();
	}
}
