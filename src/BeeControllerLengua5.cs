/*
 * Drives a moving enemy sprite that travels back and forth, faces the way it moves and carries two
 * shadow objects along with it. On Start it records each shadow's offset and asks
 * LeanTweenController for a ping-pong move toward a point 10 units to the left. Each frame, and
 * only while the level controller exists, is not waiting to finish and shows the Game screen,
 * RealUpdate flips the sprite and repositions the shadows. An enabled "Headcube" collider touching
 * it spawns the destroy effect, reports to the level controller and removes the object.
 */
using UnityEngine;

public class BeeControllerLengua5 : MonoBehaviour {

    public GameObject           GEEffectDestroy;

	public Vector3 				targetfinal;

	public bool                 bottom;

    public LevelControllerLengua5	levelControllerLengua5;

    public GameObject           SombraAla;
    /// <summary>
    /// Offset captured once in Start, so SombraAla keeps the same place relative to this object
    /// however it moves; DistSombraCuerpo does the same for SombraCuerpo.
    /// </summary>
    private Vector3             DistSombraAla;
    public GameObject           SombraCuerpo;
    private Vector3             DistSombraCuerpo;

    /// <summary>
    /// Position from the previous RealUpdate; comparing against it gives this frame's horizontal
    /// direction.
    /// </summary>
    Vector3                     posAnt;
    /// <summary>
    /// True while the sprite is turned 180 degrees about Y, so eulerAngles is written only when the
    /// direction changes.
    /// </summary>
    bool                        change;

    public bool                 pulsado;

	// Use this for initialization
	void Start () 
	{
        DistSombraCuerpo = SombraCuerpo.transform.position - transform.position;
        DistSombraAla = SombraAla.transform.position - transform.position;

        posAnt = gameObject.transform.position;

        LeanTweenController.getInstance().MoveObjectsPingPong (gameObject, gameObject.transform.position.x-10.0f, gameObject.transform.position.y, 15.0f);
	}

    /// <summary>
    /// Same effect-and-remove step as the trigger path, but the level controller is not notified.
    /// </summary>
    public void DestroyBee() {
        Instantiate(GEEffectDestroy, transform.position, Quaternion.identity);
        Destroy(gameObject);
    }
	
	// Update is called once per frame
	void Update () 
	{
        if (levelControllerLengua5 != null && !levelControllerLengua5.waitToFinish && levelControllerLengua5.menuGames.actualScreen == StatusMenuGames.Game) {
            RealUpdate();
        }
	}

    void RealUpdate(){
        // A smaller x than last frame means moving left and turns the sprite; an equal x counts as
        // not-left and turns it back.
        if (transform.position.x < posAnt.x) {
            if (change == false) {
                transform.eulerAngles = new Vector3 (0, 180, 0);
                change = true;
            }
        } else {
            if (change) {
                transform.eulerAngles = new Vector3 (0, 0, 0);
                change = false;
            }
        }
        posAnt = transform.position;

        SombraAla.transform.position = DistSombraAla + transform.position;
        SombraCuerpo.transform.position = DistSombraCuerpo + transform.position;
    }

	void OnTriggerEnter2D(Collider2D other){

        // A "Headcube" object counts only while its BoxCollider2D is enabled.
        if (other.gameObject.name.StartsWith("Headcube") && other.gameObject.GetComponent<BoxCollider2D>().enabled) {
            Instantiate(GEEffectDestroy, transform.position, Quaternion.identity);
            if (levelControllerLengua5 != null) {
                levelControllerLengua5.CrashBeeLetris ();
            }
            Destroy (this.gameObject);
        }
	}
}
