/*
 * Controls a ball that the player launches from the floor with a drag-and-release gesture, by
 * touch or through a PC input wrapper. Pressing while on the floor freezes the ball at its last
 * contact point and spawns an aim arrow. Dragging turns and stretches the arrow toward the
 * pointer. Releasing gives an impulse and makes the ball's collider a trigger, so it passes
 * through scenery while rising. Basket triggers and the floor switch the ball's collider and the
 * basket colliders between solid and trigger, and set canScore.
 */
using System;
using InControl;
using UnityEngine;

public class BallControllerMatematicas3 : MonoBehaviour
{
	/// <summary>
	/// Offset from the camera to the level background; only its z is used, as the depth for
	/// screen-to-world conversion.
	/// </summary>
	private Vector3 levelpos;

	private bool onFloor = true;

	private Vector2 touchPos;

	public LevelAnswersControllerMatematicas3Lv1 lvl1;

	public GameObject geArrow;

	private GameObject Arrow;

	private float changey;

	private Vector2 mod;

	/// <summary>
	/// Two of the fields, n and Brillo's tween aside, n is never read in this class.
	/// </summary>
	private float n;

	public GameObject Brillo;

	public TrailRenderer Estela;

	public GameObject Explosion;

	private bool Quieto;

	public bool canScore;

	/// <summary>
	/// World position of the floor line at 22.5% of viewport height; used as the y threshold in
	/// Update and OnCollisionEnter2D.
	/// </summary>
	private Vector3 ground;

	private Vector3 borderXdown;

	private Vector3 borderXup;

	/// <summary>
	/// Where the ball last touched something; MouseC snaps the ball here when it is grabbed.
	/// </summary>
	private Vector3 collisionPosition;

	public bool PCController;

	public GameObject TopArrow;

	public GameObject BottomArrow;

	/// <summary>
	/// PC-only flag, set on grab and cleared on release, so a held direction drags rather than
	/// grabbing again.
	/// </summary>
	private bool pulsado;

	private void Awake()
	{
	}

	private void Start()
	{
		GameObject gameObject = GameObject.Find("fondo_level");
		levelpos = gameObject.transform.position - Camera.main.transform.position;
		// Pulses the glow's alpha to 0 and back in a loop; ActivarBrillo and DesactivarBrillo only
		// show and hide it.
		LeanTween.alpha(Brillo, 0f, 0.2f).setLoopPingPong();
		Estela.sortingOrder = -3;
		ground = UtilsCustom.getInstance().ScreenPositionVP(0f, 0.225f, "fondo_level");
		float num = 0.05f;
		// Side limits sit 5% in from each viewport edge (0.05 and 0.95).
		borderXdown = UtilsCustom.getInstance().ScreenPositionVP(num, 0.225f, "fondo_level");
		borderXup = UtilsCustom.getInstance().ScreenPositionVP(1f - num, 0.225f, "fondo_level");
		// Resets only if at least one basket is set; ResetColliders skips any basket left unset.
		if (lvl1.cesta0 != null || lvl1.cesta1 != null || lvl1.cesta2 != null)
		{
			ResetColliders();
		}
	}

	private void OnCollisionEnter2D(Collision2D col)
	{
		// Any collision clears onFloor; it is set again only when the contact is the floor.
		onFloor = false;
		if (col.transform.name.Contains("fondo-parte-inferior"))
		{
			Estela.enabled = false;
			onFloor = true;
			// Records the landing point only when the ball is above the floor object, so a grab
			// never snaps the ball below it.
			if (base.transform.position.y > col.transform.position.y)
			{
				collisionPosition = base.transform.position;
			}
			if (lvl1.cesta0 != null || lvl1.cesta1 != null || lvl1.cesta2 != null)
			{
				ResetColliders();
			}
		}
		// Hitting any of the three walls leaves the ball as a trigger, so it keeps flying through
		// scenery instead of bouncing again.
		if (col.transform.name.StartsWith("GELeft") || col.transform.name.StartsWith("GEUp") || col.transform.name.StartsWith("GERight"))
		{
			UnityEngine.Object.Instantiate(Explosion, col.contacts[0].point, Quaternion.identity);
			lvl1.AudioManager.PlayFX("Rebote");
			GetComponent<Collider2D>().isTrigger = true;
		}
		else if (col.transform.name.StartsWith("answerforeground") && !GetComponent<Collider2D>().isTrigger && base.transform.position.y > ground.y)
		{
			UnityEngine.Object.Instantiate(Explosion, col.contacts[0].point, Quaternion.identity);
			lvl1.AudioManager.PlayFX("Rebote");
		}
	}

	private void OnCollisionStay2D(Collision2D col)
	{
		collisionPosition = base.transform.position;
	}

	private void OnTriggerEnter2D(Collider2D col)
	{
		// Passing down into the floor trigger draws the ball and trail in front again and disables
		// scoring.
		if (StringCompare.IsEqual(col.transform.name, "fondo-parte-inferior"))
		{
			canScore = false;
			GetComponent<Renderer>().sortingOrder = 3;
			Estela.sortingOrder = 2;
		}
		else
		{
			if (!StringCompare.IsEqual(col.transform.name, "preCollider"))
			{
				return;
			}
			Vector2 velocity = GetComponent<Rigidbody2D>().velocity;
			// Only a falling ball is caught, so a ball rising through the basket passes straight
			// through.
			if (!(velocity.y < 0f))
			{
				return;
			}
			GetComponent<Collider2D>().isTrigger = false;
			GetComponent<Renderer>().sortingOrder = -2;
			Estela.sortingOrder = -3;
			canScore = true;
			// Walks from the preCollider's grandparent (the basket root) and makes its front and
			// entry colliders solid, so the ball can land in the basket; ResetColliders turns them
			// back into triggers.
			foreach (Transform item in col.transform.parent.transform.parent.transform)
			{
				if (StringCompare.IsEqual(item.name, "answerforeground"))
				{
					foreach (Transform item2 in item.transform)
					{
						if (StringCompare.IsEqual(item2.name, "collider"))
						{
							item2.GetComponent<Collider2D>().isTrigger = false;
						}
					}
				}
				if (StringCompare.IsEqual(item.name, "answerballenter"))
				{
					item.GetComponent<Collider2D>().isTrigger = false;
				}
			}
		}
	}

	private void OnTriggerExit2D(Collider2D col)
	{
		if (col.transform.name.Contains("fondo-parte-inferior"))
		{
			onFloor = false;
		}
	}

	private void Update()
	{
		// Safety net: a trigger ball that falls below the floor line or flies past a side limit
		// becomes solid again, so it cannot leave the play area.
		if (((base.transform.position.y < ground.y && GetComponent<Rigidbody2D>().velocity.y < 0f) || (base.transform.position.x < borderXdown.x && GetComponent<Rigidbody2D>().velocity.x < 0f) || (base.transform.position.x > borderXup.x && GetComponent<Rigidbody2D>().velocity.x > 0f)) && GetComponent<Collider2D>().isTrigger)
		{
			GetComponent<Collider2D>().isTrigger = false;
		}
		if (Quieto)
		{
			// While held, velocity is zeroed every frame in addition to the body being kinematic.
			GetComponent<Rigidbody2D>().velocity = new Vector2(0f, 0f);
		}
		if (PCController)
		{
			// On PC, any nonzero move input while on the floor counts as the press, and the Take
			// input counts as the release.
			if (onFloor && (lvl1.customController.playerInput.Move.X != 0f || lvl1.customController.playerInput.Move.Y != 0f) && !pulsado)
			{
				OnMouseDownCustom();
			}
			if (onFloor && pulsado)
			{
				OnMouseDragCustom();
			}
			if (lvl1.customController.playerInput.Take)
			{
				OnMouseUpCustom();
			}
		}
	}

	public void OnMouseDownCustom()
	{
		if (!lvl1.menuGames.touchPause && !lvl1.waitToFinish)
		{
			MouseC();
		}
	}

	private void MouseC()
	{
		if (!lvl1.menuGames.touchPause && onFloor)
		{
			pulsado = true;
			Quieto = true;
			GetComponent<Rigidbody2D>().isKinematic = true;
			// The ball is moved to collisionPosition, which is only as current as the last
			// collision callback.
			base.transform.position = collisionPosition;
			Arrow = UnityEngine.Object.Instantiate(geArrow);
			Arrow.transform.position = base.transform.position;
			Arrow.transform.localScale = Vector3.zero;
			// The arrow is parented to the ball, so MouseUC's Destroy removes it along with any
			// child.
			Arrow.transform.parent = base.gameObject.transform;
			ActivarBrillo();
			if (PCController)
			{
				TopArrow = GameObject.Find("TopArrow");
				BottomArrow = GameObject.Find("BottomArrow");
			}
		}
	}

	public void OnMouseDragCustom()
	{
		if (!lvl1.menuGames.touchPause && !lvl1.waitToFinish && Arrow != null)
		{
			MouseDC();
		}
	}

	private void MouseDC()
	{
		if (PCController)
		{
			Vector3 vector = Camera.main.ScreenToWorldPoint(new Vector3(lvl1.customController.LastMousePosition.x, lvl1.customController.LastMousePosition.y, levelpos.z));
			touchPos = new Vector2(vector.x, vector.y);
			mod = touchPos - (Vector2)base.gameObject.transform.position;
			// PC drags are halved. For example, a 4-unit pointer distance gives changey 2 on PC
			// but 4 by touch.
			changey = mod.magnitude * 0.5f;
			mod.Normalize();
		}
		else
		{
			Vector3 vector2 = Camera.main.ScreenToWorldPoint(new Vector3(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y, levelpos.z));
			touchPos = new Vector2(vector2.x, vector2.y);
			mod = touchPos - (Vector2)base.gameObject.transform.position;
			changey = mod.magnitude;
			mod.Normalize();
		}
		// Skips aiming when the converted point is infinite or NaN; changey is then left
		// unclamped.
		if (!float.IsNegativeInfinity(touchPos.y) && !float.IsPositiveInfinity(touchPos.y) && !float.IsNaN(touchPos.y))
		{
			// Atan2(dx, dy) measures the angle clockwise from straight up; 57.29578 converts
			// radians to degrees. For example, a pointer directly to the right gives 90°, so the
			// arrow's z rotation is -90 + 180 = 90.
			float num = Mathf.Atan2(touchPos.x - base.gameObject.transform.position.x, touchPos.y - base.gameObject.transform.position.y);
			float num2 = num * 57.29578f;
			// Caps the arrow length and the next impulse. A 4-unit touch drag becomes 3, giving an
			// impulse of 3 × 5 = 15 along mod.
			if (changey > 3f)
			{
				changey = 3f;
			}
			Arrow.transform.localScale = new Vector3(1f, changey, 1f);
			Arrow.gameObject.transform.eulerAngles = new Vector3(0f, 0f, 0f - num2 + 180f);
		}
	}

	public void OnMouseUpCustom()
	{
		// Quieto is true only between a successful grab and the release, so a release without a
		// grab does nothing.
		if (!lvl1.waitToFinish && Quieto)
		{
			MouseUC();
		}
	}

	private void MouseUC()
	{
		Quieto = false;
		GetComponent<Rigidbody2D>().isKinematic = false;
		// mod is a unit vector, so the impulse size is changey × 5, pointing from the ball toward
		// the pointer.
		base.transform.GetComponent<Rigidbody2D>().AddForce(mod * changey * 5f, ForceMode2D.Impulse);
		onFloor = false;
		Estela.enabled = true;
		// The launched ball becomes a trigger until a preCollider, a wall or the Update limits
		// make it solid.
		GetComponent<Collider2D>().isTrigger = true;
		GetComponent<Renderer>().sortingOrder = 3;
		Estela.sortingOrder = 2;
		if (PCController)
		{
			pulsado = false;
		}
		DesactivarBrillo();
		UnityEngine.Object.Destroy(Arrow);
	}

	private void ActivarBrillo()
	{
		Brillo.SetActive(true);
		lvl1.AudioManager.PlayFX("Coger");
	}

	private void DesactivarBrillo()
	{
		Brillo.SetActive(false);
		lvl1.AudioManager.PlayFX("Saltar");
	}

	/// <summary>
	/// Turns every basket's front and entry colliders back into triggers, so the next shot can pass
	/// through them while rising; unset baskets are skipped.
	/// </summary>
	private void ResetColliders()
	{
		System.Collections.Generic.List<GameObject> list = new System.Collections.Generic.List<GameObject>();
		list.Add(lvl1.cesta0);
		list.Add(lvl1.cesta1);
		list.Add(lvl1.cesta2);
		for (int i = 0; i < list.Count; i++)
		{
			if (list[i] == null)
			{
				continue;
			}
			foreach (Transform item in list[i].transform)
			{
				if (StringCompare.IsEqual(item.name, "answerforeground"))
				{
					foreach (Transform item2 in item.transform)
					{
						if (StringCompare.IsEqual(item2.name, "collider") && !item2.GetComponent<Collider2D>().isTrigger)
						{
							item2.GetComponent<Collider2D>().isTrigger = true;
						}
					}
				}
				if (StringCompare.IsEqual(item.name, "answerballenter") && !item.GetComponent<Collider2D>().isTrigger)
				{
					item.GetComponent<Collider2D>().isTrigger = true;
				}
			}
		}
	}
}
