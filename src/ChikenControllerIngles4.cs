/*
 * Animates a chicken that idles by playing its body animation at random moments. It can be lifted
 * toward a ship position, shrinking and wobbling on the way, and then brought back down.
 * UploadChikenToOvni starts the lift by making the collider a trigger and turning gravity off.
 * ResetChikenToFloor starts the return: Update moves the chicken down until it reaches its start
 * height, and the idle loop restarts when it touches the object named "GEBottom". Every repeating
 * coroutine checks moveUploadChiken before it repeats.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ChikenControllerIngles4 : MonoBehaviour {

    private bool moveUploadChiken = false;
    private bool resetposition = false;
    public float uploadBaseSpeed = 0.15f;

    private Animation animationBody;
    public GameObject TextoEfimeroGO;

    private Vector3 initScale;
    private Vector3 initPosition;
    private Vector3 shipPosition;

    private float actualDifficulty;

    private bool Gritar;

	// Use this for initialization
	void Start () {
	    // Only a child named "GEChikenBody" supplies the Animation, so without one animationBody
	    // stays null.
	    if (gameObject.transform.childCount > 0){
            foreach (Transform child in gameObject.transform)
            {
                if (child.gameObject.name.Equals("GEChikenBody")){
                    animationBody = child.GetComponent<Animation>();
                }
            }
	    }
        initScale = transform.localScale;
        initPosition = transform.position;
        StartAnimationChiken();
	}

    void StartAnimationChiken(){
        // Each idle cycle waits a random 0 to 2 s before playing, so several chickens do not
        // animate in step.
        float time = Random.Range(0f, 2f);
        if (!moveUploadChiken){
            StartCoroutine(WaitForStartAnimationChiken(time));
        }
    }

    IEnumerator WaitForStartAnimationChiken(float sec)
    {
        yield return new WaitForSeconds(sec);
        // Rechecked after the wait because a lift may have started meanwhile; once
        // moveUploadChiken is true, the loop ends.
        if (!moveUploadChiken){
            animationBody.Play();
        } 
        if (!moveUploadChiken)
        {
            StartAnimationChiken();
        } 
    }

	// Update is called once per frame
	void Update () {
        // The scale shrinks from its initial value toward 0.025 as height goes from the start
        // height to the ship height, so halfway up gives a scale midway between them. Vector3.Lerp
        // clamps the fraction to 0..1, so at or below the start height the initial scale is kept.
        transform.localScale = Vector3.Lerp(initScale, new Vector3(0.025f, 0.025f, 0.025f), (transform.position.y - initPosition.y) / (shipPosition.y - initPosition.y));
        if (moveUploadChiken){
            Vector3 difPosition = shipPosition - transform.position;
            // Moves a fixed fraction of the remaining gap each second, so the chicken slows as it
            // nears the ship. Difficulty d multiplies the rate by (1 + d): with base 0.15 and
            // difficulty 1, it closes 0.3 of the gap per second.
            transform.position += difPosition * Time.deltaTime * (uploadBaseSpeed + (uploadBaseSpeed * actualDifficulty));

            if (!Gritar)
            {
                // Gritar blocks new coroutines while one is waiting, so at most one "Help!" text
                // appears per second during the lift.
                StartCoroutine(GritaEnUnRato());
            }
        }
        else if (transform.position.y > initPosition.y && resetposition){
            Vector3 difPosition = initPosition - transform.position;
            // The fall has a constant speed of 30 × uploadBaseSpeed units per second, which is 4.5
            // with the default, whatever the distance.
            transform.position += difPosition.normalized * Time.deltaTime * 30 * uploadBaseSpeed;
        } else {
            // Reached when idle, or when a return gets back to start height. It pins the chicken
            // at its start position every frame.
            transform.position = initPosition;
            resetposition = false;
        }
	}

    IEnumerator GritaEnUnRato()
    {
        Gritar = true;
        yield return new WaitForSeconds(1.0f);
        Gritar = false;
        // The text spawns up to 0.25 units left of and below the chicken and is shrunk to 30% of
        // its prefab scale.
        GameObject Obj = (GameObject)Instantiate(TextoEfimeroGO, transform.position - new Vector3(Random.value * 0.25f,Random.value * 0.25f, 0) , Quaternion.identity);
        Obj.transform.localScale = 0.3f * Obj.transform.localScale;
        Obj.GetComponent<TextoEfimero>().Inicializar("Help!", 0.5f);
    }

    public void UploadChikenToOvni(Vector3 shipPositionActual, float difficulty){
        shipPosition = shipPositionActual;
        actualDifficulty = difficulty;
        moveUploadChiken = true;
        // A trigger collider and zero gravity let the chicken rise through other colliders without
        // physics pushing it back.
        gameObject.GetComponent<BoxCollider2D>().isTrigger = true;
        gameObject.GetComponent<Rigidbody2D>().gravityScale = 0;
        resetposition = false;
        StartCoroutine(WaitForAnimationChikenUpload(0));
    }

    public void ResetChikenToFloor(){
        moveUploadChiken = false;
        resetposition = true;
        // Gravity stays at zero here, so the return is driven by Update rather than by physics.
        gameObject.GetComponent<BoxCollider2D>().isTrigger = false;
    }

    private void OnCollisionEnter2D(Collision2D other)
    {
        OnTriggerCollisionEnter2D(other.gameObject);
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        OnTriggerCollisionEnter2D(other.gameObject);
       
    }

    private void OnTriggerCollisionEnter2D(GameObject other)
    {
        // Counts only during a return; touching the floor while idle or while lifting does
        // nothing.
        if (other.gameObject.name.Equals("GEBottom") && resetposition)
        {
            resetposition = false;
            gameObject.GetComponent<Rigidbody2D>().gravityScale = 0;
            gameObject.GetComponent<Rigidbody2D>().velocity = Vector3.zero;
            gameObject.GetComponent<BoxCollider2D>().isTrigger = false;
            StopCoroutine("WaitForAnimationChikenUpload");
            // Landing stops any running rotation tweens and resets the tilt, so the chicken stands
            // upright before idling again.
            LeanTween.cancel(gameObject);
            transform.eulerAngles = Vector3.zero;
            if (!moveUploadChiken)
            {
                StartAnimationChiken();
            }
        }
    }

    IEnumerator WaitForAnimationChikenUpload(float sec){
        yield return new WaitForSeconds(sec);
        if (moveUploadChiken){
            // Each 0.4 s cycle tilts to 8.58° and then to 354.46° (that is, −5.54°), taking 0.2 s
            // for each.
            LeanTween.rotate(gameObject, new Vector3(0f, 0f, 8.58f), 0.2f);
            LeanTween.rotate(gameObject, new Vector3(0f, 0f, 354.46f), 0.2f).setDelay(0.2f);
        }
        if (moveUploadChiken){
            StartCoroutine(WaitForAnimationChikenUpload(0.4f));
        }
    }
}
