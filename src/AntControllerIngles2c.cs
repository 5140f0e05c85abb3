using UnityEngine;

/// <summary>
/// An ant of Ingles2c: it walks in a straight line and turns round on whatever it bumps into; bumping
/// into the boring machine stuns the machine (TBMControllerIngles2c). When the round ends it runs off.
/// </summary>
public class AntControllerIngles2c : MonoBehaviour
{
	// pixels per second, 100 pixels a world unit
	private float velocity;
	private Vector3 direction;
	private bool escaping;

	void Start()
	{
		float angle = Random.Range(0f, 360f);
		direction = new Vector3(Mathf.Cos(angle * Mathf.Deg2Rad), Mathf.Sin(angle * Mathf.Deg2Rad), 0);
	}

	void Update()
	{
		if (!escaping)
		{
			transform.position += direction * velocity * 0.01f * Time.deltaTime;
			transform.eulerAngles = new Vector3(0, 0, Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg);
		}
	}

	public void SetVelocity(float velocity)
	{
		this.velocity = velocity;
	}

	void OnCollisionEnter2D(Collision2D coll)
	{
		direction = -direction;
		if (coll.gameObject.GetComponent<TBMControllerIngles2c>())
		{
			GameObject.Find("_AudioManager").GetComponent<AudioManager>().PlayFX("ant");
		}
	}

	/// <summary>
	/// Runs off the left of the screen and is removed there.
	/// </summary>
	public void EscapeAnt()
	{
		escaping = true;
		GetComponent<Collider2D>().enabled = false;
		LeanTween.moveX(gameObject, UtilsCustom.getInstance().ScreenPositionVP(-0.2f, 0.5f, "fondo_level").x, 1f);
		Instantiator.getInstance().DestroyGameObject(gameObject, 1f);
	}
}
