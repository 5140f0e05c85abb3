/*
 * Drives one falling word bubble. At start it reads the difficulty from the level object to set
 * its gravity and sizes its label; after that its trigger handler decides its fate. A player that
 * is not falling catches it and hands it to the player's GetWord. Ground or enemy contact spawns
 * particles and schedules removal after timeToDestroy seconds, and touching a higher bubble breaks
 * this one at once.
 */
using UnityEngine;
using System.Collections;

public class BurbujaControllerLengua1 : MonoBehaviour
{
	private bool destruir = false;
    public GameObject level;
    public float velocity;
    public GameObject destroyBallParticlesAir;
    public GameObject destroyBallParticlesGround;
	public string value=string.Empty;
	public int key=-1;
	public int timeToDestroy=3;
    private AudioManager audioManager;

	void Start () {
		float calculatedForce = 0;
		calculatedForce += level.GetComponent<LevelsControllerLengua1>().getActualDifficulty();
		// Each difficulty point adds 0.4 to the gravity scale: a velocity of 1 at difficulty 2
		// gives 1.8.
		velocity=velocity+calculatedForce*0.4f;
		GetComponent<Rigidbody2D>().gravityScale=velocity;
		gameObject.GetComponentInChildren<TextMesh>().text = value;

        // Labels of one character keep the prefab's text size.
        if (value.Length >= 3) gameObject.GetComponentInChildren<TextMesh>().characterSize= 0.06f;
        if (value.Length == 2) gameObject.GetComponentInChildren<TextMesh>().characterSize = 0.08f;

        audioManager = GameObject.Find("_AudioManager").GetComponent<AudioManager>();
	}

	void OnTriggerEnter2D(Collider2D other) {
		if(other.name.Contains("player")) {
            if (!other.gameObject.GetComponent<PlayerControlLengua1>().falling)
            {
                other.gameObject.GetComponent<PlayerControlLengua1>().GetWord(this.gameObject);
                audioManager.PlayFX("BurbujaRota");
                Destroy(this.gameObject);
            }
		} else if(other.name.Contains("Suelo") || other.name.Contains("enemy")) {
			if (other.name.Contains ("Suelo")) {
                Instantiate(destroyBallParticlesGround, new Vector3(transform.position.x, other.transform.position.y, transform.position.z), Quaternion.identity);
			} else {
				Instantiate (destroyBallParticlesAir, transform.position, Quaternion.identity);
			}
			
			// destruir makes sure repeated ground or enemy contacts start only one delayed
			// removal.
			if(!destruir && this.gameObject != null && level!=null) {
                StartCoroutine(WaitForDestroy());
				destruir = true;
			} 
		} else if(other.name.Contains("Burbuja")) {
			// When two bubbles overlap, only the lower one passes this check, so only it breaks;
			// at equal heights neither does.
			if (other.transform.position.y > transform.position.y) {
				Instantiate (destroyBallParticlesAir, transform.position, Quaternion.identity);
                audioManager.PlayFX("BurbujaRota");
                Destroy (this.gameObject);
			}
		}
	}

	IEnumerator WaitForDestroy() {
		yield return new WaitForSeconds(timeToDestroy);
		if(this.gameObject != null) {
            audioManager.PlayFX("BurbujaRota");
            Destroy(this.gameObject);
		}
	}
	
}
