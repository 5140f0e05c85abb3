/*
 * Steers a 2D snake head toward the last touched or clicked point, or, once SetPCController has
 * run, from CustomController axes or the mouse cursor. Each frame Update picks a speed, slerps the
 * z rotation toward a target angle and moves along local x. Holding input sets speed to 1.75 times
 * factorspeedSnake, and releasing it sets half. Trigger contacts pass answers and stars to the
 * level controller and kill the snake on blocks, walls or body cubes. onCube blocks repeated
 * deaths until WaitForRestoreTriggers clears it a second later.
 */
using System;
using UnityEngine;

public class HeadFollowLineControllerMatematicas2b : MonoBehaviour
{
	private float speed = 0.5f;

	public float factorspeedSnake = 0.5f;

	public float FactorRotacion = 2f;

	private bool movetoPoint;

	private float positionTargetX;

	private float positionTargetY;

	private bool NoSeEstaTocandoPantalla = true;

	private Vector3 target;

	public LevelControllerMatematicas2b levelControllerMatematicas2b;

	private bool touchScreen;

	private Vector3 levelpos;

	private float angle;

	public bool onCube;

	public bool PCController;

	private CustomController customController;

	private float lastTargetAngle;

	private Quaternion LastRotation = Quaternion.identity;

	private void Start()
	{
		GameObject gameObject = GameObject.Find("fondo_level");
		// Only the z of this background-to-camera offset is used later, as the depth for
		// ScreenToWorldPoint in ButtonClick.
		levelpos = gameObject.transform.position - Camera.main.transform.position;
		touchScreen = true;
		// Registers this object as the head with the level controller.
		levelControllerMatematicas2b.GEHeadSnake = base.gameObject;
		if (levelControllerMatematicas2b.level5Bonus)
		{
			factorspeedSnake = 0.8f;
		}
		PCController = false;
	}

	private void Update()
	{
		// Steering and movement stop completely while a bonus runs or the level is waiting to
		// finish.
		if (levelControllerMatematicas2b == null || levelControllerMatematicas2b.bonusactive || levelControllerMatematicas2b.waitToFinish)
		{
			return;
		}
		if (!PCController)
		{
			if (Input.GetMouseButton(0))
			{
				ButtonClick(pulsado: true);
			}
			else
			{
				// With factorspeedSnake 0.5, idle speed is 0.25; holding gives 0.5 + 0.375 =
				// 0.875.
				speed = 0.5f * factorspeedSnake;
				NoSeEstaTocandoPantalla = true;
			}
		}
		else
		{
			if (customController.playerInput.Take || Input.GetMouseButton(0) || customController.playerInput.Move.Up > 0.0)
			{
				speed = factorspeedSnake + factorspeedSnake * 0.75f;
			}
			else
			{
				speed = 0.5f * factorspeedSnake;
			}
			base.transform.Translate(Vector3.right * Time.deltaTime * speed);
			float num;
			if (CustomController.getInstance().playerInput.LastInputType != InControl.BindingSourceType.MouseBindingSource)
			{
				customController.ShowCustomCursor(show: false);
				// The turn amount is the negated Right value when Right is pushed, otherwise the
				// Left value, and it shifts the last target angle by twice that each frame.
				float num2 = ((!(customController.playerInput.Move.Right > 0.0)) ? customController.playerInput.Move.Left : ((float)(double)(0f - customController.playerInput.Move.Right)));
				num = lastTargetAngle + 2f * num2;
			}
			else
			{
				customController.ShowCustomCursor(show: true);
				Vector3 vector = customController.LastMousePosition;
				vector.z = base.transform.position.z;
				// The angle is measured from the head's screen position to the cursor and
				// converted from radians to degrees.
				Vector3 vector2 = Camera.main.WorldToScreenPoint(base.transform.position);
				vector.x -= vector2.x;
				vector.y -= vector2.y;
				num = Mathf.Atan2(vector.y, vector.x) * 57.29578f;
			}
			// Without held move input the target angle stays at its previous value, so the head
			// keeps its heading.
			if (!customController.playerInput.Move.IsPressed)
			{
				num = lastTargetAngle;
			}
			// The slerp fraction grows with speed, so the head turns faster while boosted.
			base.transform.rotation = Quaternion.Slerp(base.transform.rotation, Quaternion.Euler(0f, 0f, num), speed * 3f * FactorRotacion * Time.deltaTime);
			lastTargetAngle = num;
		}
		if (!PCController)
		{
			if (touchScreen && !movetoPoint)
			{
				movetoPoint = true;
			}
			if (!touchScreen && !movetoPoint)
			{
				base.transform.Translate(Vector3.forward * Time.deltaTime * speed);
			}
			if (movetoPoint && touchScreen)
			{
				Vector3 to = target - base.transform.position;
				to.z = 0f;
				to.Normalize();
				// When the finger is lifted, or the target lies exactly on the head, the rotation
				// is pinned to the last steered rotation.
				if (to != Vector3.zero && !NoSeEstaTocandoPantalla)
				{
					float z = Mathf.Atan2(to.y, to.x) * 57.29578f;
					base.transform.rotation = Quaternion.Slerp(base.transform.rotation, Quaternion.Euler(0f, 0f, z), speed * 2f * FactorRotacion * Time.deltaTime);
					LastRotation = base.transform.rotation;
				}
				else
				{
					base.transform.rotation = LastRotation;
				}
				base.transform.Translate(Vector3.right * Time.deltaTime * speed);
				// Arrival compares positions rounded to two decimals with the target rounded the
				// same way. A match clears both flags and ends the seek.
				if ((float)Math.Round(base.transform.position.x, 2) == positionTargetX && (float)Math.Round(base.transform.position.y, 2) == positionTargetY)
				{
					movetoPoint = false;
					touchScreen = false;
				}
			}
		}
	}

	private void OnTriggerEnter2D(Collider2D other)
	{
		if (other.gameObject.name.StartsWith("answer"))
		{
			levelControllerMatematicas2b.FinishAnswer(other.gameObject.transform.position, other.gameObject.GetComponent<SateliteControllerMatematicas2b>().answerindex);
			UnityEngine.Object.Destroy(other.gameObject);
		}
		if (other.gameObject.name.StartsWith("star"))
		{
			levelControllerMatematicas2b.BonusStar(other.gameObject.GetComponent<SateliteControllerMatematicas2b>().bonusType);
			UnityEngine.Object.Destroy(other.gameObject);
		}
		// onCube lets DieSnake run once per collision until RestoreTriggers resets it.
		if (other.gameObject.name.Contains("Block") || other.gameObject.name.EndsWith("Wall"))
		{
			if (!onCube)
			{
				onCube = true;
				levelControllerMatematicas2b.DieSnake(base.transform.position, true);
			}
		}
		// The body segment named cube[2] and segments marked Intocable never kill the head.
		if (other.gameObject.name.StartsWith("cube") && !other.gameObject.name.Equals("cube[2]") && !other.GetComponent<SnakeBodyMatematicas2b>().Intocable)
		{
			if (!onCube)
			{
				onCube = true;
				levelControllerMatematicas2b.DieSnake(base.transform.position, true);
			}
		}
	}

	public void WaitForRestoreTriggers()
	{
		StartCoroutine(RestoreTriggers(1f));
	}

	private System.Collections.IEnumerator RestoreTriggers(float sec)
	{
		yield return new WaitForSeconds(sec);
		onCube = false;
	}

	public void SetPCController()
	{
		PCController = true;
		// This expects a scene object named GECustomController with a CustomController component.
		customController = GameObject.Find("GECustomController").GetComponent<CustomController>();
		customController.showCustomCursor = false;
	}

	private void ButtonClick(bool pulsado = false)
	{
		NoSeEstaTocandoPantalla = false;
		Vector3 vector = Vector3.zero;
		if (!PCController)
		{
			vector = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, levelpos.z));
		}
		// Only a changed touch point replaces the target and re-arms touchScreen.
		if (!PCController && target != new Vector3(vector.x, vector.y, 0f))
		{
			target = new Vector3(vector.x, vector.y, 0f);
			positionTargetX = (float)Math.Round(target.x, 2);
			positionTargetY = (float)Math.Round(target.y, 2);
			touchScreen = true;
		}
		if (pulsado)
		{
			speed = factorspeedSnake + factorspeedSnake * 0.75f;
		}
		else
		{
			speed = 0.5f * factorspeedSnake;
		}
	}
}
