/*
 * Tracks which robot overlaps this trigger and reports it only while that robot's own door is
 * open. It tints its sprite green in that case and red otherwise.
 */
using UnityEngine;

public class doorDetectorControllerMates2 : MonoBehaviour {

	public GameObject touchedGE;
	
	void OnTriggerStay2D(Collider2D other){
		if(other.gameObject.name.Contains("Robot")){
			touchedGE = other.gameObject;
		}
	}
	void OnTriggerEnter2D(Collider2D other) {
		if(other.gameObject.name.Contains("Door")){
			touchedGE = null;
		}
	}
	/// <summary>
	/// Any exiting collider clears the field; a robot still inside is recorded again by the next
	/// OnTriggerStay2D.
	/// </summary>
	void OnTriggerExit2D() {
		touchedGE = null;
	}

	public GameObject GetTouchedGE(){
		if(touchedGE != null && isTouchingRight()){
			return touchedGE;
		}
		return null;
	}

	private bool isTouchingRight(){
		if(touchedGE!= null && touchedGE.name.Contains("Robot") && ! touchedGE.GetComponent<NuevoRobotMatematicas2>().GEDoor.GetComponent<StatusDoor>().ClosedDoor ){
		    return true;
		}
		return false;
	}
	void Update(){
		if(isTouchingRight()){
			GetComponent<SpriteRenderer>().color = Color.green;
		}
		else{
            GetComponent<SpriteRenderer>().color = Color.red;
        }


	  
	}

}
