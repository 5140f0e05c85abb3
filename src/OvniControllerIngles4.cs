/*
 * Controls one UFO. On Start it takes a target chicken from the level controller, sets its speed
 * from level and difficulty, and glides sideways above that chicken while rocking. When its
 * rounded x matches the target, it aims and fires a laser and passes its position to the chicken.
 * Touching the chicken destroys it, after which the UFO retargets or calls GoToHome. A bullet the
 * controller accepts as a hit turns the UFO into a smoking wreck that rises to GEBorderTop and is
 * destroyed there. Movement runs only while the controller shows the Game screen and is not
 * waiting to finish.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class OvniControllerIngles4 : MonoBehaviour {

	bool destroy;
	public GameObject GESmoke;
	public GameObject GEBeam;
	public GameObject GEEffectNothing;
	private Transform startMarker;
	private Transform endMarker;
	private float speed = 0.005F;
	private float startTime;
	private float journeyLength;
	private GameObject GEInstantiateSmoke;
	public LevelControllerIngles4 levelControllerIngles4;
	public GameObject GELaser;
	private int idLTlaser;
	private GameObject targetChiken;
	bool movetoChiken = false;
	/// <summary>
	/// Both x positions are rounded to two decimals so arrival can be detected by exact equality of
	/// the rounded values.
	/// </summary>
	private float positionOvniX;
	private float positionTargetX;
	private LTDescr MovimientoRotativo;
	bool finishGame;
	/// <summary>
	/// Half-range in degrees of the rocking tween, which swings between -2.5 and 2.5.
	/// </summary>
	float VariacionRot = 2.5F;
	/// <summary>
	/// Set after the first accepted hit so later bullets are only destroyed.
	/// </summary>
	bool death;
	// Use this for initialization
	void Start() {
		// startMarker is the live transform, not a snapshot, so each Lerp starts from the current
		// position and the motion eases out as the remaining gap shrinks.
		startMarker = this.gameObject.transform;
		endMarker = GameObject.Find("GEBorderTop").GetComponent<Transform>();
		if (levelControllerIngles4 != null) {
			targetChiken = levelControllerIngles4.GetPositionChiken();
		}
		//****	ADD BY DIFFICULTY
		if (levelControllerIngles4 != null) {
			// Sets a base speed per level, with other levels keeping 0.005. Difficulty then scales
			// it linearly: level 2 with difficulty 0.5 gives 0.03 + 0.015 = 0.045.
			switch (levelControllerIngles4.level) {
				case 1: speed = 0.005F; break;
				case 2: speed = 0.03F; break;
				case 3: speed = 0.03F; break;
				case 4: speed = 0.1F; break;
				case 5: speed = 0.3F; break;
			}
			speed = speed + (speed * levelControllerIngles4.difficulty);
		}
		GELaser.SetActive(false);
		GotoChiken();
	}

	/// <summary>
	/// Called when no chicken remains. Retargets to GEInstantiateOvnis2 at speed 0.4 and finishes
	/// the game, and after 1.2 seconds the controller is marked die and finished.
	/// </summary>
	public void GoToHome() {
		finishGame = true;
		targetChiken = GameObject.Find("GEInstantiateOvnis2"); ;
		speed = 0.4f;
		levelControllerIngles4.FinishGame();
		if (levelControllerIngles4 != null) {
			levelControllerIngles4.PauseGameTime(false);
		}
		
		StartCoroutine(WaitForAnimationFinishGame(1.2f));
	}



	private IEnumerator WaitForAnimationFinishGame(float sec) {
		yield return new WaitForSeconds(sec);
		if (levelControllerIngles4 != null) {
			levelControllerIngles4.ContinueGameTime();
			levelControllerIngles4.die = true;
			levelControllerIngles4.finished = true;
		}
	}

    /// <summary>
    /// Chooses one of three laser scales and offsets below the UFO; any other value leaves the
    /// laser as it is.
    /// </summary>
    public void SetTypeLaser(int laserScale) {
        switch (laserScale) {
			case 1: GELaser.transform.localScale = new Vector3(3, 3, 0); GELaser.transform.localPosition = new Vector3(0.5F, -15F, 0f); break;
			case 2: GELaser.transform.localScale = new Vector3(3, 3, 0); GELaser.transform.localPosition = new Vector3(0.5F, -14F, 0f); break;
			case 3: GELaser.transform.localScale = new Vector3(2, 2, 0); GELaser.transform.localPosition = new Vector3(0.15F, -6F, 0f); break;
        }
    }

	/// <summary>
	/// Restarts the glide by resetting the clock and the journey length to the chicken's x (0
	/// without a chicken). It captures rounded positions for the arrival test and creates the
	/// rocking tween once, resuming it on later calls.
	/// </summary>
	private void GotoChiken() {
		startTime = Time.time;
		float targetPositionX = 0f;
		if (targetChiken != null) {
			targetPositionX = targetChiken.transform.position.x;
		}
		journeyLength = Vector3.Distance(startMarker.position, new Vector3(targetPositionX, startMarker.position.y, startMarker.position.z));
		positionOvniX = (float)System.Math.Round(transform.position.x,2);
		positionTargetX = (float)System.Math.Round(targetChiken.transform.position.x, 2);
		transform.eulerAngles = new Vector3(0, 0, -VariacionRot);
		if (MovimientoRotativo == null) {
			MovimientoRotativo = LeanTween.rotateZ(gameObject, VariacionRot, 0.5f).setLoopPingPong();
		}else{
			MovimientoRotativo.resume();
		}
		
		movetoChiken = true;
		
	}

	void Update() {
		if (levelControllerIngles4 !=null && (!levelControllerIngles4.waitToFinish && levelControllerIngles4.menuGames.actualScreen == StatusMenuGames.Game))
        {
			RealUpdate();
		}
        
	}

	private void OnDestroy() {
		if (GEInstantiateSmoke != null) {
			Destroy(GEInstantiateSmoke);
		}
	}

	void RealUpdate() {
        if (destroy)
        {
			// The wreck rises at twice the current speed, using the border distance measured at
			// the hit.
			float distCovered = (Time.time - startTime) * speed * 2;
			float fracJourney = distCovered / journeyLength;
			transform.position = Vector3.Lerp(startMarker.position, endMarker.position, fracJourney);
			GEInstantiateSmoke.transform.position = transform.position;
		}

		if (movetoChiken && !destroy)
		{
			// Progress is elapsed time × speed / journeyLength, so speed 0.03 over 3 units reaches
			// 0.5 after 50 seconds.
			float distCovered = (Time.time - startTime) * speed;
			float fracJourney = distCovered / journeyLength;
			transform.position = Vector3.Lerp(startMarker.position, new Vector3(targetChiken.transform.position.x, startMarker.position.y, startMarker.position.z) , fracJourney);
			positionOvniX = (float)System.Math.Round(transform.position.x, 2);

			// On arrival the rocking pauses and the laser starts; on level 5 the game clock is
			// also resumed here.
			if(positionOvniX == positionTargetX && !destroy)
			{
				movetoChiken = false;
				MovimientoRotativo.pause();
				StartLaser();
                if (levelControllerIngles4.level == 5)
                {
                    levelControllerIngles4.ContinueGameTime();
				}
			}
		}
	}

	/// <summary>
	/// Rotates by the Atan2 angle minus 90 so the local +Y axis points at the chicken. It pulses
	/// the UFO scale by 2% and the laser alpha, and grows the laser's Y scale from zero to 1.1
	/// times the distance in 0.25 seconds.
	/// </summary>
	private void StartLaser() {
		GELaser.SetActive(true);
		transform.eulerAngles = new Vector3(0, 0, 0);
		GELaser.transform.localScale = new Vector3(GELaser.transform.localScale.x, 0, 0);
		Vector3 lookAt = targetChiken.transform.position - transform.position;
		lookAt.Normalize();
		float rot_z = Mathf.Atan2(lookAt.y, lookAt.x) * Mathf.Rad2Deg;
		transform.rotation = Quaternion.Euler(0f, 0f, rot_z - 90);
		LeanTween.scale(gameObject, transform.localScale * 1.02f, 0.3f).setLoopPingPong();
		idLTlaser = LeanTween.alpha(GELaser.gameObject, 1f, 0.5f).setLoopPingPong().setRepeat(-1).id;
		LeanTween.scaleY(GELaser.gameObject, Vector3.Distance(this.transform.position, targetChiken.transform.position) * 1.1f, 0.25f).setEase(LeanTweenType.easeOutCirc);


		if(targetChiken != null && targetChiken.GetComponent<ChikenControllerIngles4>() != null) {
			targetChiken.GetComponent<ChikenControllerIngles4>().UploadChikenToOvni(transform.position, levelControllerIngles4.difficulty);
		}
		if (levelControllerIngles4 != null) {
			levelControllerIngles4.AudioManager.SetToggle("EatingChicken", true);
		}

	}

    /// <summary>
    /// Both physics callbacks share one handler, and both are ignored once the game is finishing.
    /// </summary>
    private void OnCollisionEnter2D(Collision2D other) {
		if (!finishGame) {
			OnTriggerOnCollisionEnter2D(other.gameObject);
		}
	}

    private void OnTriggerEnter2D(Collider2D other) {
		if (!finishGame) {
			OnTriggerOnCollisionEnter2D(other.gameObject);
		}
	}

	private void OnTriggerOnCollisionEnter2D(GameObject other) {
		// A bullet is destroyed on every contact. It counts only while the controller accepts eggs
		// and the UFO is not dead, and EnterEggOvni decides between a hit and a GEEffectNothing
		// miss.
		if (other.gameObject.name.Equals("GEBulletIngles4")) {
			Destroy(other.gameObject);
            if (levelControllerIngles4 != null && !levelControllerIngles4.canReceiveEggs) {
				return;
            }
			if (!death) {
                if (levelControllerIngles4 != null) {
					levelControllerIngles4.cogido = false;
				}
				if (levelControllerIngles4 != null)
				{
					
					if (levelControllerIngles4.EnterEggOvni(other)) {
						if (!destroy) {
							levelControllerIngles4.AudioEggBreak();
							// The hit restarts the clock and measures the way to GEBorderTop for
							// the destroy branch of RealUpdate. It also resets the chicken, stops
							// the laser tweens and fades the laser out.
							startTime = Time.time;
							journeyLength = Vector3.Distance(startMarker.position, endMarker.position);
							Instantiate(GEBeam, transform.position, Quaternion.Euler(270, 0, 0));
							GEInstantiateSmoke = Instantiate(GESmoke, transform.position, Quaternion.Euler(180, 0, 0)) as GameObject;
							levelControllerIngles4.AudioManager.PlayFX("OvniHit");
							levelControllerIngles4.AudioManager.SetToggle("EatingChicken", false);

                            if (targetChiken != null)
                            {
								targetChiken.GetComponent<ChikenControllerIngles4>().ResetChikenToFloor();
							}
							LeanTween.pause(idLTlaser);
							LeanTween.cancel(GELaser);
							LeanTween.cancel(this.gameObject);
							LeanTween.alpha(GELaser.gameObject, 0f, 0.3f);

							speed = 0.05F;
							destroy = true;
							StartCoroutine(WaitForAnimationDestroy(0.3f));
						}
						death = true;
					}
					else {
						GameObject objEffect = Instantiate(GEEffectNothing, transform.position, Quaternion.Euler(270, 0, 0)) as GameObject;
						objEffect.transform.parent = levelControllerIngles4.transform;
					}
				}
				
			}
		}

		// Reaching the top border removes both the smoke and the UFO.
		if (other.gameObject.name.Equals(endMarker.name)) {
			Destroy(GEInstantiateSmoke);
			Destroy(gameObject);
		}

		// Touching the target chicken destroys it and asks the controller for another; with none
		// left, GoToHome runs instead.
		if (other.gameObject != null && other.gameObject.name.Equals(targetChiken.name)) {
			Destroy(targetChiken);
			if(levelControllerIngles4 != null) {
				levelControllerIngles4.RemoveChiken();
				targetChiken = levelControllerIngles4.GetPositionChiken();
				levelControllerIngles4.AudioManager.SetToggle("EatingChicken", false);
			}
			LeanTween.pause(idLTlaser);
			LeanTween.cancel(GELaser);
			LeanTween.alpha(GELaser.gameObject, 1f, 0.1f);
			GELaser.SetActive(false);

			if(targetChiken != null) {
				GotoChiken();
			}else {
				GoToHome();
			}
        }
	}


	/// <summary>
	/// Wobbles between 8.58 and 354.46 degrees, then restarts itself, so the wobble repeats every
	/// 0.4 seconds while the object exists.
	/// </summary>
	private IEnumerator WaitForAnimationDestroy(float sec) {
		yield return new WaitForSeconds(sec);
			LeanTween.rotate(gameObject, new Vector3(0, 0, 8.58f), 0.2f);
			LeanTween.rotate(gameObject, new Vector3(0, 0, 354.46f), 0.2f).setDelay(0.2f);

			StartCoroutine(WaitForAnimationDestroy(0.4f));

	}

}
