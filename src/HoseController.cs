using UnityEngine;

/// <summary>
/// Aims the hose and its spray at the pointer every frame; Fire and StopFire turn the water, splash
/// and looping sound on and off.
/// </summary>
public class HoseController : MonoBehaviour
{
	public AudioManager AudioManager;
	public AudioClip chorroAguaSound;
	public GameObject geEfectoSalpicadura;
	GameObject geInstantiatedEfectoSalpicadura;
	public GameObject geInstantiatedManguera;
	public GameObject geInstantitedLiquid;
	ParticleSystem lps;

	float distance;

	public bool limits = false;
	public float limitsL = 90f;
	public float limitsR = -90;

	// Use this for initialization
	void Start ()
	{
		distance = UtilsCustom.getInstance ().GetCameraDistance ("fondo_level");
		lps = geInstantitedLiquid.GetComponent<ParticleSystem> ();
		geInstantiatedEfectoSalpicadura = Instantiator.getInstance ().InstantiateObject (geEfectoSalpicadura);

		this.AudioManager = GameObject.Find ("_AudioManager").GetComponent<AudioManager> ();
		this.AudioManager.AddToggle ("SoltarAgua", chorroAguaSound, 1f);
	}
	
	// Update is called once per frame
	void Update (){
		MovingHose();
	}

	//Metodo que calcula el angulo que desplaza el chorro de agua para que salga cuando el dedo este presionando encima de la pantalla
	private void MovingHose()
	{
		Vector3 mouseClicked = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, distance));
		Vector2 mousePosition = new Vector2(mouseClicked.x, mouseClicked.y);
		float vx = mousePosition.x - geInstantiatedManguera.transform.position.x;
		float vy = mousePosition.y - geInstantiatedManguera.transform.position.y;

		// Atan2 takes (x, y) here rather than (y, x), so the angle is measured from straight up: a
		// pointer directly above the hose gives 0, one to the right gives +90 degrees.
		float angle = Mathf.Atan2(vx, vy);

		float yAngle = -angle*Mathf.Rad2Deg;

		// limitsL and limitsR are z rotations in degrees, with limitsL the upper bound; with the
		// defaults, a pointer straight to the right (-90) stays at -90 and anything past it is
		// held there.
		if (limits) {
			if(-yAngle > limitsL){
				geInstantiatedManguera.transform.eulerAngles = new Vector3(0f, 0f, limitsL);
			}else if(-yAngle < limitsR){
				geInstantiatedManguera.transform.eulerAngles = new Vector3(0f, 0f, limitsR);
			}else{
				geInstantiatedManguera.transform.eulerAngles = new Vector3(0f, 0f, -yAngle);
			}

		} else {
			geInstantiatedManguera.transform.eulerAngles = new Vector3(0f, 0f, -yAngle);
		}

		float rAngle = Mathf.Atan2 (vx, vy)*Mathf.Rad2Deg;
		
		Vector3 newPos = new Vector3 (mousePosition.x, mousePosition.y, 0.0f);
		
		// The spray's distance to the pointer, at z 0, sets how long each particle lives, so the
		// stream ends near the pointer.
		float liquidDistance = Vector3.Distance(newPos, geInstantitedLiquid.transform.position);

		// One spare slot; GetParticles returns how many it really filled, and only that many are
		// written back.
		ParticleSystem.Particle[] particles = new ParticleSystem.Particle[lps.particleCount + 1];
		int count = lps.GetParticles(particles);
		for (int i = 0; i < count; i++) {
			// Lifetime = distance / speed, e.g. 6 units at speed 3 gives 2 seconds. A start speed
			// of 0 gives an infinite lifetime.
			particles[i].startLifetime = ((liquidDistance)/ (lps.startSpeed));
		}
		lps.SetParticles (particles, count);
		geInstantiatedEfectoSalpicadura.transform.position = mouseClicked;
		
		// Uses the same angle as the hose, turned by -90 and 90 so the particle emitter lines up
		// with the nozzle.
		geInstantitedLiquid.transform.eulerAngles = new Vector3 (rAngle -90, 90, 0);
	}

	//Metodo para atrapar el click para que de comienzo a la animacion y la caida del agua
	public void Fire()
	{
		this.AudioManager.SetToggle ("SoltarAgua", true);
		lps.Play(true);
		geInstantiatedEfectoSalpicadura.GetComponent<ParticleEmitter> ().emit = true;
	}

	//Metodo para atrapar la tecla arriba cuando se deja de oprimir y la caida del agua queda quieta
	public void StopFire()
	{
		// Start may not have run yet when this is called, so the particle system can still be
		// null.
		if (lps != null){
			lps.Stop();
		}
		if (this.AudioManager != null){
			this.AudioManager.SetToggle ("SoltarAgua", false);
		}
		if (geInstantiatedEfectoSalpicadura != null){
			geInstantiatedEfectoSalpicadura.GetComponent<ParticleEmitter> ().emit = false;
		}
	}
}
