/*
 * Moves a carrier holding a figure along the top of the view, keeps a shadow under the figure, and
 * lifts the carrier off screen once the figure is dropped or changed. Move sets a direction that
 * FixedUpdate applies as velocity to the point body until StopMove is called or a side limit is
 * reached. MoveMouse instead steps the point toward a given x. SetReubicadorSortingOrder picks the
 * figure's draw order and the shadow's height, and UPMove destroys the shadow and removes the
 * carrier.
 */
using UnityEngine;

public class GeometricControllerMatematicas6c : MonoBehaviour {
	public Transform point;
	public GameObject geFigure;
	public GameObject geShadow;
	private Vector3 limitLeftPoint;
	private Vector3 limitRightPoint;
	private bool flag;
	private float horizontal;
	private float speed = 2f;
	private float shadowPositionY;
	private LevelControllerMatematicas6c lvlController;

	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start () {
		lvlController = GameObject.Find ("Level").GetComponent<LevelControllerMatematicas6c>();
		// Side limits sit at 10% and 90% of the view width on the top edge; only their x values
		// are used.
		limitLeftPoint = Camera.main.ViewportToWorldPoint(new Vector3(0.1f, 1, 1));
		limitRightPoint = Camera.main.ViewportToWorldPoint(new Vector3(0.9f, 1, 1));
	}

	/// <summary>
	/// Fixeds the update.
	/// </summary>
	void FixedUpdate () {
		if(flag == true) {
			MoveFigure();
		}
		if (geShadow != null)
			MoveShadow ();
	}

	private void MoveShadow() {
		if (geFigure != null)
			geShadow.transform.position = new Vector3 (geFigure.transform.position.x, shadowPositionY, 1);
	}

	/// <summary>
	/// Moves the figure.
	/// </summary>
	private void MoveFigure() 
	{	
		// Any value other than -1, including the 0 sent when no side button is held, takes this
		// branch. With speed 2, a value of 1 gives velocity (2, 0) while the point is left of the
		// right limit.
		if (horizontal == -1) {
			if (point.position.x > limitLeftPoint.x) {
				point.GetComponent<Rigidbody2D> ().velocity = new Vector2 (horizontal * speed, 0);
			} else {
				StopMove ();
			}
		} else {
			if (point.position.x < limitRightPoint.x) {
				point.GetComponent<Rigidbody2D> ().velocity = new Vector2 (horizontal * speed, 0);
			} else {
				StopMove ();
			}
		}
		
		if (geShadow != null && geFigure != null) {
			if (geShadow.transform.position.x != geFigure.transform.position.x) {
				MoveShadow ();
			}
		}
	}

	/// <summary>
	/// Moves the specified horizontal.
	/// </summary>
	/// <param name="horizontal">Horizontal.</param>
	public void Move (int horizontal) {
		this.flag = true;
		this.horizontal = horizontal;  
	}

	/// <summary>
	/// Moves the mouse.
	/// </summary>
	/// <param name="pointX">Point x.</param>
	public void MoveMouse(float pointX) {
		point.GetComponent<Rigidbody2D> ().velocity = Vector2.zero;
		// A step of 4 units per second, so repeated calls glide the point and stop at pointX
		// without overshooting.
		float speed = 4 * Time.deltaTime;
		point.transform.position = Vector3.MoveTowards (point.transform.position, new Vector3 (pointX, point.transform.position.y, point.transform.position.z), speed);
	}

	/// <summary>
	/// Stops the move.
	/// </summary>
	public void StopMove () {
		this.flag = false;
		point.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
	}

	/// <summary>
	/// Drop the specified GEInstantiateLevel.
	/// </summary>
	/// <param name="GEInstantiateLevel">GE instantiate level.</param>
	public void Drop(GameObject GEInstantiateLevel) {
		geFigure.GetComponent<FigureControllerMatematicas6c>().Drop();
		// The shadow leaves the carrier, and the lift starts 0.2 s later.
		geShadow.transform.parent = transform.parent;
		Invoke ("UPMove", 0.2f);
	}

	/// <summary>
	/// Changes the figure.
	/// </summary>
	/// <param name="GEInstantiateLevel">GE instantiate level.</param>
	public void ChangeFigure(GameObject GEInstantiateLevel) {
		geShadow.transform.parent = transform.parent;
		Invoke ("UPMove", 0.2f);
	}

	/// <summary>
	/// Sets the reubicador sorting order.
	/// </summary>
	/// <param name="sortingOrder">Sorting order.</param>
	public void SetReubicadorSortingOrder (int sortingOrder) {
		int sorting = 0;

		if (geFigure != null) {
			// Levels 0, 1 and 2 give orders 10, 7 and 4, one below the container's 11, 8 and 5 at
			// the same stop. Any other value sets order 0 and keeps the old shadow height. The
			// shadow sits at 15% of the view height, or at 5% when ads are shown.
			if (sortingOrder == 0) {
				sorting = 10;
				Vector3 displacement = Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 0.15f, 1));
				if (SystemConfig.getInstance().ShowAds()) {
					displacement = Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 0.05f, 1));
				}
				shadowPositionY = displacement.y;
			}
			if (sortingOrder == 1) {
				sorting = 7;
				Vector3 displacement = Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 0.15f, 1));
				if (SystemConfig.getInstance().ShowAds()) {
					displacement = Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 0.05f, 1));
				}
				shadowPositionY = displacement.y;
			}
			if (sortingOrder == 2) {
				sorting = 4;
				Vector3 displacement = Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 0.15f, 1));
				if (SystemConfig.getInstance().ShowAds()) {
					displacement = Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 0.05f, 1));
				}
				shadowPositionY = displacement.y;
			}
			geFigure.GetComponent<Reubicador>().SortingOrder = sorting;
		}
	}
	
	/// <summary>
	/// Adds the shadow geometric figure.
	/// </summary>
	/// <param name="positionY">Position y.</param>
	public void AddShadowGeometricFigure(float positionY) {
		geShadow.transform.position = new Vector3 (geFigure.transform.position.x, shadowPositionY, 1);
	}
	
	/// <summary>
	/// Destroies the geometric.
	/// </summary>
	internal void DestroyGeometric() {
		Destroy (gameObject);
	}

	/// <summary>
	/// U up.
	/// </summary>
	public void UPMove () {
		Destroy (geShadow.gameObject);
		// The target is the view's horizontal centre, half a view height above the top edge; the
		// carrier destroys itself when the 2 s tween ends.
		Vector3 limitLeftPoint = Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 1.5f, 1));
		LeanTween.move (gameObject, limitLeftPoint, 2).setOnComplete(DestroyGeometric);
		lvlController.audioManager.PlayFX("clampsUpAndDownSound");
	}
}
