/*
 * Keeps a door's open and closed flags, plays its open and close animations and fades a highlight
 * on Brillo. The two flags make OpenDoor act only on a closed door and CloseDoor only on an open
 * one, so repeated calls do nothing; CloseDoor returns whether it started a close.
 */
using UnityEngine;
using System.Collections;

public class DoorControllerLengua5 : MonoBehaviour {

	bool openDoor;
	bool closeDoor = true;

    public GameObject GEDoor;
	public GameObject GEBurrowPosition;
	public GameObject GEPoster;

    public GameObject   Brillo;

    public int          doorAnswer;

    public void IniciarParpadeo(float Delay){
        StartCoroutine(IniciarParpadeoEn(Delay));
    }

    IEnumerator IniciarParpadeoEn(float Secs){
        yield return new WaitForSeconds(Secs);
        LeanTween.cancel(Brillo);
        LeanTween.alpha(Brillo,0.4f,0.2f);
        // The first tween dims to 0.4 over 0.2 s; the looping tween starts after that same 0.2 s
        // and ping-pongs toward full alpha.
        LeanTween.alpha(Brillo,1.0f,0.5f).setDelay(0.2f).setLoopPingPong();
    }

    public void PararParpadeo(){
        LeanTween.cancel(Brillo);
        LeanTween.alpha(Brillo,0f,0.3f);
    }


	public void OpenDoor(){
		if (!openDoor && closeDoor) {
			closeDoor = false;
			openDoor = true;
			GEDoor.GetComponent<Animation> ().Play ("OpenDoorLengua5");   
		}
	}

	public bool CloseDoor(float time = 0.1f){
		if (!closeDoor && openDoor) {
			openDoor = false;
			StartCoroutine(WaitForCloseDoor(time));
			return true;
		}
		return false;
	}

    /// <summary>
    /// Ignores the flags, so it also plays the close on a door that was never opened.
    /// </summary>
    public void ForceCloseDoor(){
        openDoor = false;
        StartCoroutine(WaitForCloseDoor(0.1f));
    }

	IEnumerator WaitForCloseDoor(float sec){
		yield return new WaitForSeconds (sec);
		GEDoor.GetComponent<Animation> ().Play ("CloseDoorLengua5");    
		// closeDoor turns true only after the delay, so OpenDoor stays blocked until the close
		// animation has started.
		closeDoor = true;
        openDoor = false;
	}
}
