/*
 * Implements a draggable item on a blackboard. A press casts a point ray at the touch position; if
 * it hits this object, the spring joint is anchored there, the body becomes dynamic with heavy
 * drag, and SelectObject lifts its sorting order. A release away from any trigger snaps the item
 * back, shrinks it to zero and returns it to the selection machine. PushChip picks the nearest
 * hole within 10 units and, while the item is inside a trigger, gives it to that hole's board
 * controller and stops the machine. RestartPosition restores the position and scale saved at the
 * last press and sets resetposition, which blocks the release path until the item is selected
 * again.
 */
using System;
using UnityEngine;

public class ItemControllerMates4 : MonoBehaviour {
	public bool grabbing;
	private Vector2 touchPos;
	private SpringJoint2D spring;
	private RaycastHit2D hit;
	public bool ballout;
	private Transform pickobj;
	private Vector3 levelpos;
	public Vector2 startposition;
	private bool resetposition;
	public Level1Mates4 lvl1;
	public bool itemisontrigger;
	public GameObject ganchoPosition;
	private Vector3 initScale;
	private GameObject geSelectHole;
	public bool canTouch = true;

	// Use this for initialization
	void Start () {
		spring = this.gameObject.GetComponent<SpringJoint2D> ();
		GameObject fondo = GameObject.Find ("fondo_level");
		// The z offset between the background and the camera is used as the depth in
		// ScreenToWorldPoint, so touches map onto the level's plane.
		this.levelpos = fondo.transform.position - Camera.main.transform.position;
		this.transform.GetChild (0).GetComponent<SpriteRenderer> ().sortingOrder = 0;
		this.gameObject.GetComponent<SpriteRenderer> ().sortingOrder = 0;
	}

	public void Desaparecer(){
		// Only items that have no parent and whose spring joint is disabled shrink away.
		if (this.transform.parent == null && this.GetComponent<SpringJoint2D> ().enabled == false) {
			LeanTween.scale (this.gameObject, Vector3.zero, 0.5f).setEase (LeanTweenType.easeInBack);
		}
	}

	void OnMouseDown()
	{
		if (lvl1 != null && !lvl1.waitToFinish && canTouch) {
			RatonBajo ();
		}
	}

	public void SelectObject(){
		if (this.lvl1 != null) {
			this.lvl1.AudioManager.PlayFX ("CogerObjeto"); // sonido de feedback
		}
		// Clearing this lets OnMouseUp release the item again after a RestartPosition.
		this.resetposition = false;
		// Items whose names start with "Cable" keep their scale, and all others tween to 0.22.
		if (!this.gameObject.name.StartsWith ("Cable")) {
			LeanTween.scale (this.gameObject, new Vector3 (0.22f, 0.22f, 0.22f), 0.2f).setEase (LeanTweenType.easeInBack);
		}
		grabbing = true;
		this.transform.GetChild (0).GetComponent<SpriteRenderer> ().sortingOrder = 1;
		this.gameObject.GetComponent<SpriteRenderer> ().sortingOrder = 1;
	}

	private void RatonBajo()
	{
		//Calcula la posición de toque de la pantalla
		Vector3 tpos = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, levelpos.z));
		touchPos = new Vector2(tpos.x, tpos.y);
		// These are saved on every press, even when no grab starts, and OnMouseUp and
		// RestartPosition restore from them.
		startposition = this.transform.position;
		this.initScale = this.transform.lossyScale;
		if (!grabbing && !ballout && this.transform.parent.name.Contains("Blackboard") && !this.lvl1.MaquinaRecogeChips.GetComponent<MaquinaSeleccionMates4> ().isBusy && pickobj == null) {
			// Si no está cogiendo nada o no ha salido una pelota simulamos que ha tocado la bola y calculamos la posición
			hit = Physics2D.Raycast(touchPos, new Vector2(0, 0));
			// The match is by name, so any hit object with the same name as this one also passes.
			if (hit.rigidbody != null && hit.transform.name == this.gameObject.name) {	// SI ha tocado el mismo objeto
				if (hit.rigidbody.GetComponent<Rigidbody2D>()) {
					spring.connectedAnchor = touchPos;
					pickobj = hit.transform;
					hit.rigidbody.GetComponent<Rigidbody2D>().drag = 20;
					hit.rigidbody.GetComponent<Rigidbody2D>().isKinematic = false; //hace la bola normal
					this.SelectObject();
				}
			}
		}
	}
	void OnMouseUp(){
		// After RestartPosition, resetposition stays true, so the item is neither snapped back nor
		// handed to the machine until it is selected again.
		if (this.grabbing && !this.itemisontrigger && this.transform.parent.name.Contains("Blackboard") && !this.resetposition) {
			if (grabbing && pickobj!= null ) {
				if (this.lvl1 != null) {
					this.lvl1.AudioManager.PlayFX ("SoltarObjeto"); // sonido de feedback
				}
				// si esta cogiendo un objeto lo suelta
				hit.rigidbody.GetComponent<Rigidbody2D>().drag = 0;
				pickobj = null;
				spring.enabled = false; // desactiva el spring
				hit.rigidbody.GetComponent<Rigidbody2D>().isKinematic = true; //Hace la bola kinemática
				grabbing = false;
			}
			// Devuelve las variables a su valor original
			this.transform.GetChild (0).GetComponent<SpriteRenderer> ().sortingOrder = 0;
			this.gameObject.GetComponent<SpriteRenderer> ().sortingOrder = 0;
			this.gameObject.transform.position = this.startposition;
			LeanTween.scale(this.gameObject, Vector3.zero, 0.5f).setEase(LeanTweenType.easeInBack);
			this.lvl1.MaquinaRecogeChips.GetComponent<MaquinaSeleccionMates4> ().SetGanchoContent (this.gameObject, true);
		}
	}

	public bool PushChip(){
		// Holes 10 units or farther away are ignored. If none is closer, geSelectHole keeps the
		// value from an earlier call.
		float distancia = 10f;
		for (int i = 0; i < this.lvl1.myListHoles.Count; i++) {
			float d = Vector3.Distance (this.transform.position, this.lvl1.myListHoles [i].transform.position);
			if (d < distancia) {
				this.geSelectHole = this.lvl1.myListHoles [i];
				distancia = d;
			}
		}
		if (this.itemisontrigger && this.geSelectHole != null) {
			// Recoloca el sorting order del item para que entre y se vea con rayos
			this.transform.GetChild (0).GetComponent<SpriteRenderer> ().sortingOrder = -3;
			this.gameObject.GetComponent<SpriteRenderer> ().sortingOrder = -3;
			// While the hole's parent animation plays, the hand-off is skipped but the method
			// still returns true.
			if (!geSelectHole.transform.parent.GetComponent<Animation> ().isPlaying) {
				this.geSelectHole.GetComponentInChildren<BoardCablesControllerMates4> ().SelectHole (this.gameObject);
				this.lvl1.MaquinaRecogeChips.GetComponent<MaquinaSeleccionMates4> ().StopMachine (false);
			}
			return true;
		} else {
			return false;
		}
	}

	public void RestartPosition(){
		this.transform.parent = null;
		this.resetposition = true;
		this.gameObject.GetComponent<Rigidbody2D>().velocity = Vector3.zero; // Resetea la velocidad
		pickobj = null;
		grabbing = false;
		this.gameObject.transform.position = this.startposition;
		this.gameObject.transform.localScale = this.initScale;
		// The item is reparented to the blackboard so the "Blackboard" parent checks in the press
		// and release handlers pass again.
		this.transform.parent = this.lvl1.blackboard.transform;
		this.transform.GetChild (0).GetComponent<SpriteRenderer> ().sortingOrder = 0;
		this.gameObject.GetComponent<SpriteRenderer> ().sortingOrder = 0;
	}

	void OnTriggerStay2D(Collider2D other){
		// This is set on every physics step while any trigger overlaps, and one exit clears it
		// even if another trigger still overlaps.
		itemisontrigger = true;
	}

	void OnTriggerExit2D(Collider2D other){
		itemisontrigger = false;

	}
}
