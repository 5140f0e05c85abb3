/*
 * Moves one enemy sideways on each physics step in the direction its x scale faces, and Saltarin
 * enemies also jump. The enemy is removed by a shrink tween when its autodestruccion countdown
 * runs out or it hits a wall. Linecasts with mask 29 from its position to child marker points
 * trigger TakeDamage, which pushes enemy and player by vectors built from their positions, while
 * WaitForMove halts walking for half a second. Flip and WaitToBeReadyToFlip share readyToFlip, so
 * collisions cannot flip it again within 0.5 seconds.
 */
using System;
using UnityEngine;
using System.Collections;


public class EnemyLengua1 : MonoBehaviour
{
    private Transform frontCheck;
	private Transform backCheck;
	private Transform groundCheck;
	private Transform suelo;
	private bool readyToFlip;

	public int direction;
	public GameObject player;
	public float moveSpeed=2f;
	public float minJumpForce;
	public float maxJumpForce;
	private float jumpForce;
	public bool isGrounded;
	public TipoEnemigoLengua Tipo;
    public AudioManager AudioManager;
    public GameObject destroyBallParticlesAir;
    public GameObject destroyParticle;
	private bool canMove = true;
    public float autodestruccion = 10;

    void Awake() {
		frontCheck = transform.Find ("frontCheck").transform;
		backCheck = transform.Find ("backCheck").transform;
		groundCheck = transform.Find ("groundCheck").transform;
		suelo = GameObject.Find ("Suelo").transform;
        destroyParticle = GameObject.Find("Level").GetComponent<LevelsControllerLengua1>().failParticle;
		// The value is uniform between minJumpForce and maxJumpForce and stays fixed for this
		// enemy's life.
		jumpForce=minJumpForce+UnityEngine.Random.value*(maxJumpForce-minJumpForce);
		readyToFlip=true;
	}

	void Start () {
		player=GameObject.Find ("player2dLengua1(Clone)");

		if (direction==1) {
			Flip ();
		}

        AudioManager = GameObject.Find("_AudioManager").GetComponent<AudioManager>();
    }

    void FixedUpdate () {
		// Grounded means the groundCheck marker has dropped below the Suelo object's y.
		isGrounded = groundCheck.position.y < suelo.position.y;
		bool front = Physics2D.Linecast(transform.position, groundCheck.position, 29);
		// checkingBack casts toward frontCheck and checkingFront toward backCheck; a hit on either
		// counts the same.
		bool checkingBack = Physics2D.Linecast(transform.position, frontCheck.position, 29);
		bool checkingFront = Physics2D.Linecast(transform.position, backCheck.position, 29);

        autodestruccion -= Time.deltaTime;
        if (autodestruccion < 0) { DestruirEnemigo(); }else
        if ((checkingBack ||checkingFront) && player != null) {
			// This runs on every physics step in which a cast still hits, not once per contact.
			TakeDamage ();
			StartCoroutine (WaitForMove());
		} else if(canMove) {
			GetComponent<Rigidbody2D> ().velocity = new Vector2 (transform.localScale.x * moveSpeed, GetComponent<Rigidbody2D> ().velocity.y);
		}

		if (Tipo == TipoEnemigoLengua.Saltarin) {
			if (isGrounded || front) {
				// Force is added on each physics step while the condition holds, so one jump can
				// build up over several steps.
				GetComponent<Rigidbody2D> ().AddForce (Vector2.up * jumpForce);
                AudioManager.PlayFX("SaltoEnemigo");
			}
		}
	}
    void DestruirEnemigo()
    {
        canMove = false;
        // Setting canMove to false stops walking at once, but the object is destroyed only when
        // the 0.25 s tween finishes.
        LeanTween.scale(gameObject, Vector3.zero, 0.25f).setEase(LeanTweenType.easeInBack).setOnComplete(() =>
        {
            Instantiate(destroyParticle, transform.position, Quaternion.identity);
            Destroy(this.gameObject);
        });

    }

	public void Flip () {
		Vector3 newScale = transform.localScale;
		newScale.x *= -1;
		transform.localScale = newScale;

		StartCoroutine (WaitToBeReadyToFlip ());
	}

	IEnumerator WaitToBeReadyToFlip() {
		readyToFlip = false;
		yield return new WaitForSeconds(0.5f);
		readyToFlip = true;
	}

    public void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.name.Contains("Wall"))
        {
            DestruirEnemigo();
        }

        if(readyToFlip) {
			if (other.gameObject.name.StartsWith ("enemy") || other.gameObject.name.StartsWith ("player")) {
				Flip ();
			}
		}
	}

	public void TakeDamage() {
		if (player == null) {
			player = GameObject.Find("player2dLengua1(Clone)");
		}

		Vector3 normalVelocity = transform.position - player.transform.position + Vector3.up * 2;
		// With the enemy at (3,0) and the player at (1,0), normalVelocity is (2,2,0), giving (4,8)
		// here or (12,8) when direction is 1.
		Vector3 finalImpulse = (normalVelocity * 2 + -Vector3.right * 2)*2;
			
			if(direction==1) {
			finalImpulse = (normalVelocity * 2 + Vector3.right * 2)*2;
			}

		GetComponent<Rigidbody2D> ().velocity = finalImpulse;

		if (player.GetComponent<PlayerControlLengua1> () != null) {
                // The player's vector uses the opposite horizontal sign: in the example above it
                // is (4,8) for direction 1 and (12,8) otherwise.
                normalVelocity= direction == 1 ? (normalVelocity * 2 + -Vector3.right * 2) * 2: (normalVelocity * 2 + Vector3.right * 2) * 2;
                player.GetComponent<PlayerControlLengua1>().TakeDamage(normalVelocity);
            }
            AudioManager.PlayFX ("ColisionBicho");
    }

	IEnumerator WaitForMove() {
		canMove = false;
		yield return new WaitForSeconds(0.5f);
		canMove = true;
	}
}
