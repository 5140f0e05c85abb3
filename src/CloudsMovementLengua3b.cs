/*
 * Every 10 seconds, starts a 10-second drift by a random offset of up to one unit sideways and up
 * to 0.2 upward.
 */
using UnityEngine;

public class CloudsMovementLengua3b : MonoBehaviour {

	// Use this for initialization
	void Start () {
		InvokeRepeating ("MoveCloud", 0, 10);
	}
	
	void MoveCloud(){
		LeanTweenController.getInstance().MoveObjects(this.gameObject,this.transform.position.x + Random.Range(-1f,1f), this.transform.position.y + Random.Range(0,0.2f),10);
	}
}
