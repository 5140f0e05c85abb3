/*
 * Controls the player's spaceship for the asteroid quiz level: collisions, explosion effects,
 * motor effects and respawn. Start finds the level controller on the object named "Level", records
 * the start position, collects the explosion and motor particle systems and turns motor emission
 * off until SetFX enables it. Each frame the controller keeps the ship inside the screen limits.
 * Trigger contact with an "Asteroid" or "WRONG" object explodes the ship and reports to
 * KillSpaceShip. Contact with a "RIGHT" object reports a right answer and makes that answer
 * disappear.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[RequireComponent(typeof(Rigidbody2D))]
[RequireComponent(typeof(BoxCollider2D))]
public class SpaceShipControllerIngles5b : MonoBehaviour {

	public GameObject smokeParticles;
	public GameObject explosionParticles;
	public GameObject coolExplossion;
	/// <summary>
	/// Start position, restored by ReSpawn.
	/// </summary>
	private Vector3 initPosition;
	private LevelControllerIngles5b lvlController;
	private List<ParticleSystem> explosionSystem = new List<ParticleSystem>();
	public GameObject motorParticles;
	private List<ParticleSystem> motorParticleSystem = new List<ParticleSystem>();
	public Sprite[] spaceShips;

	void Start()
	{
		lvlController = GameObject.Find("Level").GetComponent<LevelControllerIngles5b>();
		initPosition = transform.position;
		explosionSystem.Add(explosionParticles.GetComponent<ParticleSystem>());
		// Only the first two sprites are used, so spaceShips needs at least two entries.
		GetComponent<SpriteRenderer>().sprite = UtilsCustom.getInstance().ChooseRandomlyBetweenTwoObjects(spaceShips[0],spaceShips[1]) as Sprite;
		foreach(ParticleSystem ps in explosionParticles.GetComponentsInChildren<ParticleSystem>())
		{
			explosionSystem.Add(ps);
		}

		ParticleSystem.EmissionModule emission;
		foreach(ParticleSystem ps in motorParticles.GetComponentsInChildren<ParticleSystem>())
		{
			motorParticleSystem.Add(ps);
			emission = ps.emission;
			emission.enabled = false;
		}
	}

	void Update()
	{
		lvlController.ReallocateFromLimits(this.gameObject);
	}
	void OnTriggerEnter2D(Collider2D other)
	{
		if(other.name.Contains("Asteroid") || other.name.Contains("WRONG"))
		{
			SetFX(false);
			// Pushes the hit object with half the ship's velocity as an impulse at the ship's
			// position.
			other.GetComponent<Rigidbody2D>().AddForceAtPosition(GetComponent<Rigidbody2D>().velocity*0.5f,transform.position,ForceMode2D.Impulse);
			StartCoroutine(ExplosionAnimation());
			// Passes false for an asteroid, meaning no failed answer, and true for a wrong answer.
			lvlController.KillSpaceShip(other.name.Contains("Asteroid")?false:true);
		}

		if(other.name.Contains("RIGHT"))
		{
			lvlController.RightPosition(this.gameObject);
			other.GetComponentInChildren<TextMesh>().color = Color.green;
			// Removing the rigidbody and disabling the collider stops the answer from moving and
			// from triggering again while it scales out.
			Destroy(other.GetComponent<Rigidbody2D>());
			other.GetComponent<Collider2D>().enabled = false;
			LeanTween.cancel(other.transform.GetChild(0).gameObject);
			LeanTweenController.getInstance().ScaleAndDissapear(other.gameObject,2);
			StartCoroutine(RightExplossionAnimation());
		}
	}

	/// <summary>
	/// The ship's collider stays off for 2.5 s. The effect is detached after 0.5 s so it stays
	/// where the answer was hit, then reattached at the ship's origin.
	/// </summary>
	IEnumerator RightExplossionAnimation()
	{
		GetComponent<Collider2D>().enabled = false;		
		coolExplossion.SetActive(true);
		coolExplossion.GetComponent<ParticleSystem>().Play();
		yield return new WaitForSeconds(0.5f);
		coolExplossion.transform.parent = null;
		yield return new WaitForSeconds(2f);
		GetComponent<Collider2D>().enabled = true;
		coolExplossion.SetActive(false);
		coolExplossion.transform.parent = transform;
		coolExplossion.transform.localPosition = Vector3.zero;
	}

	/// <summary>
	/// Hides and stops the ship and turns off motor particles, then plays the explosion systems
	/// three times, at 0, 0.5 and 0.7 s, before hiding them at 0.8 s.
	/// </summary>
	IEnumerator ExplosionAnimation()
	{
		GetComponent<Collider2D>().enabled = false;		
		GetComponent<SpriteRenderer>().enabled = false;
		GetComponent<Rigidbody2D>().velocity = Vector2.zero;
		explosionParticles.SetActive(true);
		motorParticles.SetActive(false);
		lvlController.AudioManager.PlayFX("Explossion");
		Instantiator.getInstance().InstantiateAndDestroyAtPosition(smokeParticles,transform.position,5);
		coolExplossion.transform.parent = null;
		foreach(ParticleSystem ps in explosionSystem)
		{
			ps.Play();
		}
		coolExplossion.SetActive(true);
		coolExplossion.GetComponent<ParticleSystem>().Play();
		yield return new WaitForSeconds(0.5f);
		foreach(ParticleSystem ps in explosionSystem)
		{
			ps.Play();
		}
		yield return new WaitForSeconds(0.2f);
		foreach(ParticleSystem ps in explosionSystem)
		{
			ps.Play();
		}
		yield return new WaitForSeconds(0.1f);
		explosionParticles.SetActive(false);
	}

	/// <summary>
	/// Resets position, collider, velocity and effect, then fades the sprite in from alpha 0 to 1
	/// over 1 s.
	/// </summary>
	public void ReSpawn()
	{
		motorParticles.SetActive(true);
		transform.position = initPosition;
		GetComponent<Collider2D>().enabled = true;
		coolExplossion.SetActive(false);
		coolExplossion.transform.parent = transform;
		coolExplossion.transform.localPosition = Vector3.zero;
		GetComponent<Rigidbody2D>().velocity = Vector3.zero;
		
		SpriteRenderer sp = GetComponent<SpriteRenderer>();
		sp.color = new Color(sp.color.r,sp.color.g,sp.color.b,0);
		sp.enabled = true;
		LeanTween.alpha(this.gameObject,1,1);
	}

	/// <summary>
	/// Switches the motor sound and the emission of every motor particle system together.
	/// </summary>
	public void SetFX(bool set)
	{
		lvlController.AudioManager.SetToggle("Motor",set);
		ParticleSystem.EmissionModule emission;
		foreach(ParticleSystem ps in motorParticleSystem)
		{
			emission = ps.emission;
			emission.enabled = set;
		}
	}
}
