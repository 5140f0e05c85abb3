/*
 * Draws a dotted path while the left mouse button or the custom controller's Take input is held,
 * mapping the pointer onto the background's plane and checking the collider under it. Touching a
 * head cube whose goToDraw and ontouch are set selects its answer index. After that, each new
 * point that is not over a door or an existing dot spawns a dot under GEGroupPositions. Reaching a
 * door with a head selected counts a finished head, stores the door's burrow position and hands
 * the door to the level controller. Releasing before a door calls DeleteAllPositions, and
 * RestartScript resets all state and destroys the dots.
 */
using UnityEngine;

public class LineFollowColliderLengua5 : MonoBehaviour
{
	//The prefab dot GameObject
	public GameObject DotPrefab;

	private Vector3 lastDotPosition;

	public bool lastPointExists;

	private Vector3 levelpos;

	/// <summary>
	/// -1 means no head is selected; dots are only made while this holds a head's answer index.
	/// </summary>
	int headAnwerIndex = -1;

	public bool drawline;

	GameObject geGroupsPositions;

	bool detectBurrow;

	bool deleteAllPositions;

	public Vector3 goToLastPosition;

	/// <summary>
	/// Counts the doors reached. Update keeps running while this is nonzero and differs from the
	/// level's answer total, even when drawline is off.
	/// </summary>
	int totalHeads;

	HeadFollowLineControllerLengua5 headFollowLineControllerLengua5Selected;


	// Use this for initialization
	void Start ()
	{
		GameObject backgroundCenter = GameObject.Find("fondo_level");
		this.levelpos = backgroundCenter.transform.position - Camera.main.transform.position;

		this.geGroupsPositions = GameObject.Find ("GEGroupPositions");

		// Looked up on this same object; without it Update does nothing.
		this.levelControllerLengua5 = GetComponent<LevelControllerLengua5>();

		this.goToLastPosition = Vector3.zero;


	}

	LevelControllerLengua5 levelControllerLengua5;

	bool ignorepoint;

	void Update ()
	{
		if (levelControllerLengua5 != null) {


			if (!levelControllerLengua5.waitToFinish) {
				if (this.drawline || (levelControllerLengua5.totalCountAnswers != totalHeads && totalHeads!=0)) {

					//If left button is pressed
					if (Input.GetMouseButton (0) || CustomController.getInstance ().playerInput.Take.IsPressed) {
						ignorepoint = false;
						//Get the world point where the mouse is
						var newDotPosition =  Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, 
                                                                              Input.mousePosition.y, 
                                                                               this.levelpos.z));
						//Make sure not to make multiple dots at once			
						if (this.lastDotPosition != newDotPosition) {
						

							Vector2 position = new Vector2 (newDotPosition.x, newDotPosition.y);

							if (Physics2D.OverlapPoint (position) != null) {
								if (Physics2D.OverlapPoint (position).transform.name.Equals ("GEDoorController") && headAnwerIndex != -1) {				
									detectBurrow = true;
									totalHeads++;
									headFollowLineControllerLengua5Selected.lastPointExists = true;
									goToLastPosition = Physics2D.OverlapPoint (position).gameObject.GetComponent<DoorControllerLengua5> ().GEBurrowPosition.transform.position;
									// Until every answer has reached a door, the selection and
									// burrow flag are cleared so another head can be dragged.
									// After the last one, detectBurrow stays true and no more dots
									// are made.
									if (levelControllerLengua5.totalCountAnswers != totalHeads) {					
										headAnwerIndex = -1;
										detectBurrow = false;
									}
									levelControllerLengua5.PararMarcarPuertas (headAnwerIndex, Physics2D.OverlapPoint (position).gameObject);
								} else if (Physics2D.OverlapPoint (position).transform.name.StartsWith ("Headcube") && Physics2D.OverlapPoint (position).GetComponent<HeadFollowLineControllerLengua5> () != null) {
									if (Physics2D.OverlapPoint (position).GetComponent<HeadFollowLineControllerLengua5> ().goToDraw && Physics2D.OverlapPoint (position).GetComponent<HeadFollowLineControllerLengua5> ().ontouch) {
										headFollowLineControllerLengua5Selected = Physics2D.OverlapPoint (position).GetComponent<HeadFollowLineControllerLengua5> ();

										headAnwerIndex = Physics2D.OverlapPoint (position).GetComponent<HeadFollowLineControllerLengua5> ().answerindex;
									}
								}
							
								// Points over a door or an existing dot never become new dots.
								if (Physics2D.OverlapPoint (position).transform.name.Equals ("GEDoorController") || Physics2D.OverlapPoint (position).transform.name.Equals ("GEPositionFollow")) {						
									ignorepoint = true;		
								}
							}

							if (detectBurrow == false) {
						
															
								if ((headAnwerIndex != -1) && ignorepoint == false) {
									this.MakeADot (newDotPosition);
								}			
							}

						}

					} else { 
						// On release, DeleteAllPositions runs once per stroke: it sets
						// deleteAllPositions, and MakeADot clears it again.
						if (detectBurrow == false && deleteAllPositions == false) {
							if ((headAnwerIndex != -1)) {
								DeleteAllPositions (headAnwerIndex);
							}			
						}
					}

				}
			}
		}
	}

	void MakeADot (Vector3 newDotPosition)
	{
			if (this.lastDotPosition != newDotPosition) {
		GameObject goPointsAux=(GameObject)GameObject.Instantiate (this.DotPrefab, newDotPosition, Quaternion.identity);
				goPointsAux.transform.parent = geGroupsPositions.transform;			
				goPointsAux.name = "GEPositionFollow";
				this.lastDotPosition = newDotPosition; //Update last dot position

			}
		deleteAllPositions = false;

	
	}

	public void DeleteAllPositions (int headanswerindexAux)
	{
		

		// Only resets the stroke flags and leaves drawline true; dots already placed stay in the
		// scene.
		deleteAllPositions = true;
		this.lastPointExists = false;
		detectBurrow = false;
		drawline = false;
		drawline = true;
	}

	public void RestartScript ()
	{
		totalHeads = 0;
		deleteAllPositions = false;
		this.lastPointExists = false;
		detectBurrow = false;		
		drawline = false;
		headAnwerIndex = -1;
		this.goToLastPosition = Vector3.zero;

		if (geGroupsPositions.transform.childCount > 0) {
			// Destroy is deferred to the end of the frame, so this loop still visits every child.
			foreach(Transform t in geGroupsPositions.transform)
			{
				Destroy (t.gameObject);
			}
		}
	}
}
