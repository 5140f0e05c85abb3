using UnityEngine;

/// <summary>
/// The surfer of Lengua5c: a press moves it up or down towards the pointer, at most maxSpeed, and
/// fires a shot forwards. Crashing into a building is reported to the level.
/// </summary>
public class SurfControllerLengua5c : MonoBehaviour
{
	//**********
	// ATTRIBUTES
	//**********

	public LevelControllerLengua5c lvlController;
	public GameObject geShoot;
	public float distance;
	public float maxSpeed;
	float targetY;
	bool waving;

	void OnEnable()
	{
		KeyListener.onLeftPressed += OnPress;
		KeyListener.onLeftMoved += OnMove;
	}

	void OnDisable()
	{
		KeyListener.onLeftPressed -= OnPress;
		KeyListener.onLeftMoved -= OnMove;
	}

	void Start()
	{
		targetY = transform.position.y;
	}

	void OnPress(Vector3 position)
	{
		if (!lvlController.startGame)
			return;
		OnMove(position);
		GameObject shoot = Instantiate(geShoot, transform.position, Quaternion.identity) as GameObject;
		shoot.name = "Disparo";
		lvlController.audioManager.PlayFX("Shoot");
	}

	void OnMove(Vector3 position)
	{
		// The surfer stays between a tenth and nine tenths of the screen height.
		float bottom = Camera.main.ViewportToWorldPoint(new Vector3(0f, 0.1f, distance)).y;
		float top = Camera.main.ViewportToWorldPoint(new Vector3(0f, 0.9f, distance)).y;
		targetY = Mathf.Clamp(position.y, bottom, top);
	}

	void Update()
	{
		// The wave sound plays while the surfer moves.
		if (waving != (transform.position.y != targetY))
		{
			waving = !waving;
			lvlController.audioManager.SetToggle("WaveMove", waving);
		}
		transform.position = new Vector3(transform.position.x, Mathf.MoveTowards(transform.position.y, targetY, maxSpeed * Time.deltaTime), transform.position.z);
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.name.Equals("GEBuilding"))
		{
			FailAnimation();
			lvlController.CrashBuilding();
		}
	}

	public void FailAnimation()
	{
		LeanTween.cancel(gameObject);
		LeanTween.rotateAround(gameObject, Vector3.forward, 360f, 0.5f);
	}
}
