/*
 * Handles one dropped figure: after Drop frees it from its joints, a hit on a container counts as
 * a delivery. A hit on the lower limit, or two seconds with no hit, counts as a failure. In each
 * case the carrier is raised and the level controller is told.
 */
using UnityEngine;

public class FigureControllerMatematicas6c : MonoBehaviour {

	private LevelControllerMatematicas6c lvlController;
	public DistanceJoint2D distJoin;
	private GeometricControllerMatematicas6c geoController;
	private bool flagCollision;

	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start () {
		lvlController = GameObject.Find ("Level").GetComponent<LevelControllerMatematicas6c>();
		// Cached here, so it still points to the carrier after Drop moves the figure to its
		// grandparent.
		geoController = gameObject.GetComponentInParent<GeometricControllerMatematicas6c>();
	}

	/// <summary>
	/// Raises the collision enter2 d event.
	/// </summary>
	/// <param name="coll">Coll.</param>
    private void OnCollisionEnter2D(Collision2D coll) {
        
		if (coll.gameObject.name == "StrContainer") {
			flagCollision = true;
			geoController.UPMove ();
			// Going kinematic stops gravity and forces from moving the figure while the container
			// takes it as a child.
			transform.GetComponent<Rigidbody2D> ().isKinematic = true;
			coll.transform.GetComponentInParent<ContainerControllerMatematicas6c> ().AddFigureInContainer (gameObject);
		}
		if (coll.gameObject.name == "LimitDown") {
            flagCollision = true;
			lvlController.FailExercise (gameObject);
			geoController.UPMove ();
			lvlController.MoveLeftContainers ();
			DestroyFigure ();
			Destroy(coll.gameObject);
            
        }
    }
	
	/// <summary>
	/// Destroies the figure.
	/// </summary>
	public void DestroyFigure () {
		Destroy (gameObject);
	}

	/// <summary>
	/// Drop the specified figure.
	/// </summary>
	public void Drop() {
		flagCollision = false;
		distJoin.enabled = false;
		GetComponent<Rigidbody2D> ().freezeRotation = false;
		transform.parent = transform.parent.parent;

		HingeJoint2D[] hinges = GetComponents<HingeJoint2D> ();
		foreach (HingeJoint2D hinge in hinges) {
			hinge.enabled = false;
		}

		// FailFigureContainer acts only if neither collision branch has set flagCollision within
		// those 2 s.
		Invoke("FailFigureContainer", 2);
	}

	private void FailFigureContainer () {
		if (!flagCollision) {
			transform.parent = transform;
			lvlController.FailExercise (gameObject);
			geoController.UPMove ();
			lvlController.MoveLeftContainers ();
			DestroyFigure ();
		}
	}
}
