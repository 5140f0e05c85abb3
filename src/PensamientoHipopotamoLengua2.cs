/*
 * Animates a hippo's thought bubble made of three clouds. Start and Init read the camera's visible
 * world rectangle at the head's depth. Once Init has run, each frame the large cloud drifts toward
 * a marker while kept inside that rectangle, and the two smaller clouds are placed between the
 * head and the large cloud. Activar and Desactivar only show or hide the clouds and leave this
 * per-frame positioning on.
 */
using UnityEngine;

public class PensamientoHipopotamoLengua2 : MonoBehaviour {
	public GameObject NubeGrande;
	public GameObject NubeMedia;
	public GameObject NubeChica;
	public GameObject CabezaHipo;
	public GameObject MarcadorNube;
	/// <summary>
	/// Stays false until Init runs, so Update does nothing before then.
	/// </summary>
	private bool CalculateBorders = false;
	/// <summary>
	/// Screen edges in world units at the head's depth: left, right, top and bottom.
	/// </summary>
	private float Izq;
	private float Der;
	private float Arr;
	private float Abj;
	/// <summary>
	/// Fractions of the head-to-large-cloud offset; 0.2 puts a cloud 20% of the way from the head
	/// to the large cloud.
	/// </summary>
	public float SepNubeChica = 0.2f;
	public float SepNubeMedio = 0.2f;
	void Start () {
		float Dist = CabezaHipo.transform.position.z - Camera.main.transform.position.z;
		Vector3 ViewPoint = Camera.main.ViewportToWorldPoint(new Vector3(0.0f, 0.0f, Dist));
		Izq = ViewPoint.x;
		Abj = ViewPoint.y;
		ViewPoint = Camera.main.ViewportToWorldPoint(new Vector3(1.0f, 1.0f, Dist));
		Der = ViewPoint.x;
		Arr = ViewPoint.y;
	}

	public void Init(){
		// Recomputing here picks up any camera move or zoom since Start.
		float Dist = CabezaHipo.transform.position.z - Camera.main.transform.position.z;
		Vector3 ViewPoint = Camera.main.ViewportToWorldPoint(new Vector3(0.0f, 0.0f, Dist));
		Izq = ViewPoint.x;
		Abj = ViewPoint.y;
		ViewPoint = Camera.main.ViewportToWorldPoint(new Vector3(1.0f, 1.0f, Dist));
		Der = ViewPoint.x;
		Arr = ViewPoint.y;
		CalculateBorders = true;
		NubeMedia.GetComponent<Animation>().Play("GloboIdleLengua2");
		NubeChica.GetComponent<Animation>().Play("GloboIdleLengua2");
		NubeGrande.GetComponent<Animation>().Play("GloboIdleLengua2");
	}
	public void Desactivar(){
		NubeMedia.SetActive(false);
		NubeChica.SetActive(false);
		NubeGrande.SetActive(false);
	}

	public void Activar(){
		NubeMedia.SetActive(true);
		NubeChica.SetActive(true);
		NubeGrande.SetActive(true);
	}

	// Update is called once per frame
	void Update () {
		if (CalculateBorders){
			// The small and medium clouds use the large cloud's position from before this frame's
			// move.
			Vector3 pos = NubeGrande.transform.position - CabezaHipo.transform.position;
			Debug.DrawLine(MarcadorNube.transform.position,CabezaHipo.transform.position,Color.red);
			NubeChica.transform.position = CabezaHipo.transform.position + pos * SepNubeChica;
			NubeMedia.transform.position = CabezaHipo.transform.position + pos * SepNubeMedio;

			// Moves at most 0.005 units per frame. Each edge the cloud's bounds cross then nudges
			// it back by 0.01 along its own axes, which carry the 13-degree tilt, so it returns
			// inside over several frames.
			NubeGrande.transform.position = Vector3.MoveTowards(NubeGrande.transform.position, MarcadorNube.transform.position, 0.005f);
			if (NubeGrande.GetComponent<Renderer>().bounds.min.x < Izq){NubeGrande.transform.Translate(0.01f,0.0f,0.0f);}
			if (NubeGrande.GetComponent<Renderer>().bounds.max.x > Der){NubeGrande.transform.Translate(-0.01f,0.0f,0.0f);}
			if (NubeGrande.GetComponent<Renderer>().bounds.min.y < Abj){NubeGrande.transform.Translate(0.0f,0.01f,0.0f);}
			if (NubeGrande.GetComponent<Renderer>().bounds.max.y > Arr){NubeGrande.transform.Translate(0.0f,-0.01f,0.0f);}
			// Resets each cloud to a fixed 13-degree tilt every frame.
			NubeGrande.transform.eulerAngles = new Vector3(0,0,13);
			NubeChica.transform.eulerAngles = new Vector3(0,0,13);
			NubeMedia.transform.eulerAngles = new Vector3(0,0,13);
		}
	}
}
