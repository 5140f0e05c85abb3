/*
 * Unity component holding a touchDetector reference; its keyboard activate and disable calls take
 * no action.
 */
using UnityEngine;
using UnityEngine.UI;

public class InputControllerKeyboard : MonoBehaviour {
	public GameObject touchDetector;
	
	// Use this for initialization
	void Start () {
	}
	
	public void ActivateKeyboard(GameObject input){
	}
	
	public void DisabledKeyboard(){
	}
}
