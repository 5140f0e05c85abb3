using UnityEngine;

/// <summary>
/// The boring machine of Ingles2c, dragged by the player: it turns its drill towards the finger,
/// stays upright when pointing left, and rumbles ("tbm") while it is dragged.
/// </summary>
public class DragableIngles2c : DragableController
{
	public AudioManager audioManager;

	protected override void Start()
	{
		base.Start();
		audioManager = GameObject.Find("_AudioManager").GetComponent<AudioManager>();
	}

	public override bool OnTouchStarted(Vector3 touchPosition)
	{
		audioManager.SetToggle("tbm", true);
		return false;
	}

	public override bool OnTouchDragged(Vector3 touchPosition)
	{
		float angle = UtilsCustom.getInstance().GetAngleBetweenTwoPoints(transform.position, touchPosition);
		transform.rotation = Quaternion.Euler(Vector3.forward * angle);
		// Mirrored while the drill points to the left half, upright again when it points right.
		if ((Mathf.Cos(angle * Mathf.Deg2Rad) < 0) != (transform.localScale.y < 0))
		{
			Flip();
		}
		return true;
	}

	public override bool OnTouchEnded(Vector3 touchPosition)
	{
		audioManager.SetToggle("tbm", false);
		return false;
	}

	public void Flip()
	{
		transform.localScale = new Vector3(transform.localScale.x, -transform.localScale.y, transform.localScale.z);
	}

	/// <summary>
	/// Drops any drag in progress and stops the machine where it is.
	/// </summary>
	public void Reset()
	{
		isDragging = false;
		spring2d.enabled = false;
		rigid2d.velocity = Vector2.zero;
		rigid2d.angularVelocity = 0;
		rigid2d.isKinematic = true;
	}
}
