/*
 * Positions a shadow under a body segment and reacts to two triggers. Each frame the shadow keeps
 * its starting offset plus a shift that grows with the segment's scale. When the segment enters
 * the burrow while jumping, its renderers are hidden, the tail reports the selected door, and a
 * right or wrong effect plays. The tail records and closes the chosen door on contact.
 */
using UnityEngine;


public class LetrisBodyLengua5 : MonoBehaviour {

    public bool tail;
	public LevelControllerLengua5 levelControllerLengua5;
	
	private GameObject GEDoorSelected;
	
	public GameObject Sombra;
	public Vector3 targetFinal;
	public Vector3 VariacionSombra;
	private Vector3 SombraInitPos;
	
	public bool Saltando;

	void Start () {
		SombraInitPos=Sombra.transform.position-transform.position;
		VariacionSombra=new Vector3(0,0,0);
	}

	void Update(){
		// Lerp clamps its t to 0–1, so scale 0.45 gives no shift and scale 0.95 shifts 1.5 right
		// and 1.5 down.
		Vector3 escalaTmp=new Vector3(Mathf.Lerp(0,3f,transform.localScale.x-0.45f) ,-Mathf.Lerp(0,3,transform.localScale.y-0.45f),0);
		Sombra.transform.position=transform.position+escalaTmp+SombraInitPos;

	}
	void OnTriggerEnter2D(Collider2D other) {
	
		if (other.gameObject.name.Equals("GEBurrowPosition")&&Saltando) {
			gameObject.GetComponent<Renderer>().enabled=false;

			if (transform.childCount > 0) {
				foreach (Transform child in transform) {
					if (child.gameObject.GetComponent<Renderer>() != null) {
						child.gameObject.GetComponent<Renderer>().enabled=false;

					}
				}
			
			}
			
			
			// Only the tail reports, so the answer is finished once per pass.
			if(tail){
					levelControllerLengua5.FinishCorrectAnswer(GEDoorSelected);
			}
			if(levelControllerLengua5.IsPuertaCorrecta()){
				Instantiate(levelControllerLengua5.GEEffectRightAnswer, other.gameObject.transform.position, Quaternion.Euler(0, 0, 0));
				levelControllerLengua5.AudioManager.PlayFX("Hit");
			}else{
				Instantiate(levelControllerLengua5.EfectoGolpePuerta, other.gameObject.transform.position, Quaternion.Euler(0, 0, 0));
				levelControllerLengua5.AudioManager.PlayFX("Golpe");
			}
		}
		if(other.gameObject.name.Equals("GEDoorController")&&other.gameObject==levelControllerLengua5.PuertaElegida && tail){
				
			// A segment that carries the head-follow component forces the door shut.
			if (GetComponent<HeadFollowLineControllerLengua5>() == null) {
				GEDoorSelected=other.gameObject;
				other.gameObject.GetComponent<DoorControllerLengua5>().CloseDoor(0.5f);
			}else{
				GEDoorSelected=other.gameObject;
				other.gameObject.GetComponent<DoorControllerLengua5>().ForceCloseDoor();
			}
		
	   }
	}
}
