/*
 * Drives one answer container that slides in from the right, then shuttles between three depth
 * stops taken from the children of a positions object, growing and shrinking to each stop's scale.
 * SetAtributes must be called once the container is placed: it fills the label or figure sprite
 * and calls Init, which starts the tween chain. Each frame, Update works out the current stop from
 * the local y scale. It opens the colliders and turns the bulb green only while that stop equals
 * the chosen one, and reorders sprites so nearer stops draw on top. A figure landing in it is
 * reported to the level controller, after which the containers are sent left.
 */
using UnityEngine;
using System.Collections.Generic;

public class ContainerControllerMatematicas6c : MonoBehaviour {

	public GameObject geometrics;
	private List<GameObject> posTempList;
	
	public GameObject bulb;
	private UtilsCustom utils;
	private Answer answer;
	
	private Vector3 scale1,scale2, scale3;
	private Vector3[] scaleList;
	
	private Vector3 position1, position2, position3;
	private Vector3[] positionList;
	
	public GameObject geText;
	public GameObject geStrFigure;
	public GameObject grStrContainer;
	/// <summary>
	/// Index of the current stop, 0 to 2; NextPosition steps it, and the Comprobate checks shadow
	/// it with a local of the same name.
	/// </summary>
	private int i;
	private int initPosition;
	/// <summary>
	/// Stop index at which this container accepts figures; it is set by SetAtributes and defaults
	/// to 0.
	/// </summary>
	private int scaleColliderActive;
	/// <summary>
	/// Keeps Update from reading the scale list until Init has run.
	/// </summary>
	private bool flagColliderActive;
	
	private BoxCollider2D colliderCustom;
	private PolygonCollider2D polygonCollider;
	private float travelTime = 1.5f;

	private LevelControllerMatematicas6c lvlController;
	private GameObject geFigureTemp;

	void Awake() {
		utils = UtilsCustom.getInstance();
		flagColliderActive = false;
		colliderCustom = grStrContainer.GetComponent<BoxCollider2D>();
		polygonCollider = GetComponent<PolygonCollider2D>();
	}
	
	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start () {
		lvlController = GameObject.Find("Level").GetComponent<LevelControllerMatematicas6c>();
		// The difficulty value becomes the base tween duration, replacing the 1.5 default.
		travelTime = lvlController.getActualDifficulty();
	}
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update () {
		if (flagColliderActive) {
			// Only the chosen stop opens the box collider, and the polygon collider copies its
			// state so both accept or refuse together.
			if (PositionOfFigure() == scaleColliderActive) {
				colliderCustom.enabled = true;
				bulb.GetComponent<SpriteRenderer>().color = Color.green;
			} else {
				colliderCustom.enabled = false;
				bulb.GetComponent<SpriteRenderer>().color = Color.red;
			}
			polygonCollider.enabled = colliderCustom.enabled;
		}
		ChangeReubicadorSortingOrder();
	}
	
	/// <summary>
	/// Positions the of figure.
	/// </summary>
	/// <returns>The index of the current position, or -1 if none matches.</returns>
	int PositionOfFigure() {
		// Checks run in order, so where the stop 0 and stop 1 ranges overlap the result is 0. With
		// marker scales 1.0, 0.8 and 0.6 the ranges are 0.87 to 1.0, 0.68 to 0.88 and 0.6 to 0.67,
		// so a scale of 0.675 matches none and gives -1.
		if (ComprobatePosition0()) {
			return 0;
		} else if (ComprobatePosition1()) {
			return 1;
		} else if (ComprobatePosition2()) {
			return 2;
		}
		return -1;
	}
	
	/// <summary>
	/// Comprobates the position0.
	/// </summary>
	/// <returns><c>true</c>, if position0 comprobate, <c>false</c> otherwise.</returns>
	bool ComprobatePosition0() {
		float i = transform.localScale.y;
		if (i <= scaleList[0].y && i >= scaleList[1].y+0.07) {
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Comprobates the position1.
	/// </summary>
	/// <returns><c>true</c>, if position1 comprobate, <c>false</c> otherwise.</returns>
	bool ComprobatePosition1() {
		float i = transform.localScale.y;
		if (i <= scaleList[1].y+0.08 && i >= scaleList[2].y+0.08) {
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Comprobates the position2.
	/// </summary>
	/// <returns><c>true</c>, if position2 comprobate, <c>false</c> otherwise.</returns>
	bool ComprobatePosition2() {
		float i = transform.localScale.y;
		if (i <= scaleList[2].y + 0.07 && i>= scaleList[2].y) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Sets the atributes.
	/// </summary>
	/// <param name="gePos">Ge position.</param>
	/// <param name="index">Index.</param>
	/// <param name="answer">Answer.</param>
	/// <param name="scaleColliderActive">Scale collider active.</param>
	public void SetAtributes(GameObject gePos, int index, Answer answer, int scaleColliderActive = 0, bool isFigureAnswer = false) {
		this.scaleColliderActive = scaleColliderActive;
		this.i = index;
		name += index;
		
		if (answer != null) {
			this.answer = answer;
			if (isFigureAnswer) {
				geText.SetActive(false);
				SetFigureAnswer(geStrFigure, answer.getAnswer());
				
			} else {
				geStrFigure.SetActive(false);
				geText.GetComponent<TextMesh>().text = answer.getAnswer();
				
				if (geText.GetComponent<TextMesh>().text == "Falso") {
					geText.GetComponent<TextMesh>().text = "  Falso  ";
				}
				
				utils.WrapTextToCollider(geText.GetComponent<TextMesh>(), geText.GetComponent<BoxCollider2D>(), 0);
			}
		}
		
		// The positions object must hold at least three child markers, read in order as stops 0, 1
		// and 2.
		posTempList = utils.GetGameObjectChilds(gePos.gameObject);
		Init ();
	}

	/// <summary>
	/// Sets the figure answer.
	/// </summary>
	/// <param name="geStrFigure">Ge string figure.</param>
	/// <param name="p">P.</param>
	private void SetFigureAnswer(GameObject geStrFigure, string p) {
		SpriteRenderer spriteFigure = geStrFigure.GetComponent<SpriteRenderer>();
		if (spriteFigure) {
			
			// The answer string must parse as an integer that is a valid child index of
			// geometrics; int.Parse throws otherwise, and GetChild throws when the index is out of
			// range.
			Transform childTransform = geometrics.transform.GetChild(int.Parse(p));
			
			Sprite childSprite = childTransform.GetComponent<SpriteRenderer>().sprite;
			
			geStrFigure.GetComponent<SpriteRenderer>().sprite = childSprite;
		}
	}
	
	/// <summary>
	/// Init this instance.
	/// </summary>
	void Init() {
		if (posTempList != null){			
			scale1 = posTempList[0].transform.localScale;
			scale2 = posTempList[1].transform.localScale;
			scale3 = posTempList[2].transform.localScale;			
			scaleList = new Vector3[]{ scale1,scale2,scale3};			
			position1 = posTempList[0].transform.position;
			position2 = posTempList[1].transform.position;
			position3 = posTempList[2].transform.position;
			positionList = new Vector3[]{ position1, position2, position3 };			
			// The int overload excludes the upper bound, so the container starts at stop 0 or 1.
			initPosition = Random.Range(0,2);
			
			i = initPosition;
			
			// Starts 10 units right of the chosen stop and slides in over twice the travel time,
			// then begins the vertical loop.
			gameObject.transform.position = new Vector3(positionList[initPosition].x + 10,positionList[initPosition].y, positionList[initPosition].z);
			LeanTween.moveX (gameObject, positionList [initPosition].x, travelTime *2).setOnComplete (MoveVertical);
			
			gameObject.transform.localScale = scaleList[initPosition];
			// Travel time shrinks by 0.1 per starting index; starting at stop 1 turns 1.5 into
			// 1.4.
			travelTime -= i * 0.1f;
		} else {
			Debug.Log("No se setearon, gePositions");
		}
		flagColliderActive = true;
	}
	
	/// <summary>
	/// Moves the vertical.
	/// </summary>
	public void MoveVertical () {
		// Each completed leg schedules the next, so the loop runs until MoveVerticalCancel cancels
		// the tweens on this object.
		int h =  NextPosition();
		LeanTween.scale (gameObject,scaleList[h],travelTime);
		LeanTween.move(gameObject,positionList[h],travelTime).setOnComplete(MoveVertical);
	}
	
	/// <summary>
	/// Moves the vertical cancel.
	/// </summary>
	public void MoveVerticalCancel () {
		LeanTween.cancel (gameObject);
	}
	
	/// <summary>
	/// Moves the left area.
	/// </summary>
	public void MoveLeftArea() {
		// Slides 11 units left after a 0.5 s pause, then destroys the container.
		float x = transform.position.x + -11f;
		LeanTween.moveX(gameObject, x, travelTime*2).setDelay(0.5f).setOnComplete(DestroyContainer);
	}
	
	private bool flag = true;
	
	/// <summary>
	/// Whether the container is moving forward through the positions.
	/// </summary>
	bool fordward() {
		// Direction flips to backward on reaching stop 2 and to forward on reaching stop 0, giving
		// the order 0, 1, 2, 1, 0, 1.
		if (i == 2 && flag == true) {
			flag = false;
		}
		if (i == 0 && flag == false) {
			flag = true;
		}
		return flag;
	}
	
	/// <summary>
	/// Nexts the position.
	/// </summary>
	/// <returns>The position.</returns>
	int NextPosition() {
		int h;

		if (fordward ()) {
			// Changes the field i itself, so the returned value is also the new current stop.
			h = i += 1;
		} else {
			h = i -= 1;
		}
		return h;
	}
	
	/// <summary>
	/// Destroies the container.
	/// </summary>
	void DestroyContainer() {
		Instantiator.getInstance().DestroyGameObject(gameObject, 0);
	}
	
	/// <summary>
	/// Changes the reubicador sorting order.
	/// </summary>
	public void ChangeReubicadorSortingOrder() {
		// Nearer stops draw higher: stop 0 uses 11, stop 1 uses 8 and stop 2 uses 5, with text and
		// figure one above. A result of -1 leaves the orders unchanged.
		switch (PositionOfFigure()) {
			case 0:
				grStrContainer.GetComponent<Reubicador>().SortingOrder = 11;
				bulb.GetComponent<SpriteRenderer>().sortingOrder = 11;
                geText.GetComponent<Reubicador>().SortingOrder = 12;
				geStrFigure.GetComponent<Reubicador>().SortingOrder = 12;
				break;
			case 1:
				grStrContainer.GetComponent<Reubicador>().SortingOrder = 8;
				bulb.GetComponent<SpriteRenderer>().sortingOrder = 8;
				geText.GetComponent<Reubicador>().SortingOrder = 9;
				geStrFigure.GetComponent<Reubicador>().SortingOrder = 9;
				break;
			case 2:
				grStrContainer.GetComponent<Reubicador>().SortingOrder = 5;
				bulb.GetComponent<SpriteRenderer>().sortingOrder = 5;
				geText.GetComponent<Reubicador>().SortingOrder = 6;
				geStrFigure.GetComponent<Reubicador>().SortingOrder = 6;
				break;
		}
	}
	
	/// <summary>
	/// Adds the figure in container.
	/// </summary>
	/// <param name="geFigure">Ge figure.</param>
	public void AddFigureInContainer(GameObject geFigure) {
        geFigureTemp = geFigure;
        lvlController.OnClickButton(geFigureTemp, answer.getAnswerIndex());

        geFigure.transform.parent = this.transform;
		Vector3 localScale = transform.localScale;
		// Scaling to the current scale changes nothing visible; the tween only waits a 0.3 s delay
		// plus 0.3 s before MoveLeftContainers runs.
		LeanTween.scale(gameObject, new Vector3(localScale.x,localScale.y,localScale.z), 0.3f).setDelay(0.3f).setOnComplete(MoveLeftContainers);
	}
	
	private void MoveLeftContainers() {
		lvlController.MoveLeftContainers();
	}
}
