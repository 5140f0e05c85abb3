/*
 * Moves a 2D physics object by pointer drags and by movement input. Pointer path: KeyListener
 * events reach OnTouch, which acts only on the Game screen and only for this object; it snaps the
 * object to the touch and turns on the spring joint anchored there. OnMove then moves the anchor,
 * and OnRelease turns the spring off and, unless OnTouchEnded returns true, makes the body
 * kinematic. OnTouchPC handles stick, keyboard and mouse-move input, either by stepping the
 * transform directly or, in acceleration mode, by ramping speed through Move. Both paths share
 * isDragging, so either one can end a drag started by the other.
 */
using UnityEngine;

[RequireComponent(typeof(SpringJoint2D))]
[RequireComponent(typeof(Rigidbody2D))]
public class DragableController : MonoBehaviour {
	protected SpringJoint2D spring2d;
	protected Rigidbody2D rigid2d;
	/// <summary>
	/// Shared by both input paths; OnMove and OnRelease return at once while it is false.
	/// </summary>
	protected bool isDragging;

	/// <summary>
	/// When true and the last input came from the mouse, OnTouchPC makes the object follow the
	/// cursor with no press held; DisabledDragable resets it to false.
	/// </summary>
	protected bool noClickDragable = false;

	/// <summary>
	/// Input direction reduced to -1, 0 or 1 on each axis with a 0.1 dead zone; OnTouchPC writes it
	/// only while dragging.
	/// </summary>
	public Vector2 lastDirection = new Vector2 (); 
	/// <summary>
	/// When true, OnTouchPC ignores move input unless a keyboard key is pressed, and hides the
	/// custom cursor while one is.
	/// </summary>
	public bool onlyKeyboard = false;
	public MenuGames menuGames;

	/// <summary>
	/// A blocked axis keeps the current transform coordinate on the pointer paths; in OnTouchPC its
	/// input component is set to zero instead.
	/// </summary>
	[Header("BLOCK AXIS")]
	public bool blockAxisX;
	public bool blockAxisY;

	[Header("MODE ACCELERATION")]
	public bool modeAcceleration;
	/// <summary>
	/// Per-device multipliers on direction times deltaTime; for example, full right keyboard input
	/// at 60 fps moves 1 * (1/60) * 0.015 = 0.00025 units in one frame.
	/// </summary>
	public float speedMouse = 0.05f;
	public float speedKeyboard = 0.015f;
	public float speedJoystick = 0.02f;
	/// <summary>
	/// Current ramped speed used by Move, kept between 0 and maxSpeed.
	/// </summary>
	public float speed;
	public bool canMove = true;
	/// <summary>
	/// Also caps MouseMoveWithoutClick, which moves at maxSpeed * 0.35 units per second.
	/// </summary>
	public float maxSpeed = 2f;
	public float factorAcceleration = 2f;
	public float factorDeceleration = 2f;
	/// <summary>
	/// Keeps the last non-zero direction across frames, so Move can keep decelerating along it
	/// after input stops.
	/// </summary>
	protected Vector3 movement;
    /// <summary>
    /// Depth passed to ScreenToWorldPoint so mouse points land on the z = 0 plane; a camera at z =
    /// -10 gives 10.
    /// </summary>
    private float cameraDistance;

	/// <summary>
	/// Overridable hooks, called after a drag starts, moves or ends. The base versions return
	/// false. Only OnTouchEnded's result is used: returning true skips making the body kinematic on
	/// release.
	/// </summary>
	public virtual bool OnTouchStarted (Vector3 touchPosition) {
		return false;
	}

	public virtual bool OnTouchDragged (Vector3 touchPosition) {
		return false;
	}

	public virtual bool OnTouchEnded (Vector3 touchPosition) {
		return false;
	}

	/// <summary>
	/// KeyListener events are static, so each subscription here has a matching removal in
	/// OnDisable.
	/// </summary>
	protected virtual void OnEnable() {
		KeyListener.onLeftPressedWithGameObject 	+= OnTouch;
		KeyListener.onLeftMoved 					+= OnMove;
		KeyListener.onLeftReleased 					+= OnRelease;
	}

	protected virtual void OnDisable () {
		KeyListener.onLeftPressedWithGameObject 	-= OnTouch;
		KeyListener.onLeftMoved 					-= OnMove;
		KeyListener.onLeftReleased 					-= OnRelease;
	}

	/// <summary>
	/// The spring stays off until a pointer press. A damping ratio of 1 pulls the body to the
	/// anchor without oscillation, and a frequency of 8 makes the spring stiff.
	/// </summary>
	protected virtual void Start () {
		rigid2d = this.gameObject.GetComponent<Rigidbody2D> ();
		spring2d = this.gameObject.GetComponent<SpringJoint2D> ();
		spring2d.enabled = false;
		spring2d.distance = 0.2f;
		spring2d.dampingRatio = 1f;
		spring2d.frequency = 8f;

		// OnTouch reads menuGames.actualScreen, so a MenuGames object must exist in the scene.
		menuGames = FindObjectOfType (typeof(MenuGames)) as MenuGames;
		cameraDistance = (Vector3.zero - Camera.main.transform.position).z;
	}

	/// <summary>
	/// Drops the pointer subscriptions but leaves the component enabled, so OnTouchPC still works.
	/// Disabling and re-enabling the component subscribes it again through OnEnable.
	/// </summary>
	public void DisabledDragable()
	{		
		KeyListener.onLeftPressedWithGameObject 	-= OnTouch;
		KeyListener.onLeftMoved 					-= OnMove;
		KeyListener.onLeftReleased 					-= OnRelease;

		this.noClickDragable = false;
		this.onlyKeyboard = false;
	}

	protected virtual void Update () {

	}

	protected void OnTouch (Vector3 touchPosition, GameObject objectTouched) {
		
		// Presses are ignored outside the Game screen and on any other object.
		if(menuGames.actualScreen == StatusMenuGames.Game) {
			if(objectTouched != null && objectTouched.transform.Equals(gameObject.transform)){
				spring2d.connectedAnchor = touchPosition;

				float positionX = touchPosition.x;
				float positionY = touchPosition.y;
				if(blockAxisX) {
					positionX = transform.position.x;
				}
				if(blockAxisY) {
					positionY = transform.position.y;
				}
				// Placing the object on the touch point first means the spring starts almost
				// unstretched instead of yanking the body.
				transform.position = new Vector3(positionX, positionY, touchPosition.z);

				// High drag damps the spring pull, and the body must be non-kinematic for joint
				// forces to move it.
				rigid2d.drag = 20f;
				rigid2d.isKinematic = false;
				spring2d.enabled = true;

				isDragging = true;

				OnTouchStarted(touchPosition);
			}
		}
	}
    
    /// <summary>
    /// Steps toward the cursor by at most maxSpeed * 0.35 * deltaTime; with maxSpeed 2 at 60 fps
    /// that is 0.7 / 60, about 0.0117 units per frame.
    /// </summary>
    private void MouseMoveWithoutClick()
    {
		Vector3 mousePosition =  Camera.main.ScreenToWorldPoint(new Vector3(CustomController.getInstance().LastMousePosition.x, CustomController.getInstance().LastMousePosition.y, cameraDistance));
        float positionX = mousePosition.x;
        float positionY = mousePosition.y;
        if (blockAxisX)
        {
            positionX = transform.position.x;
        }
        if (blockAxisY)
        {
            positionY = transform.position.y;
        }
        float step = (this.maxSpeed * 0.35f) * Time.deltaTime;

		transform.position = Vector3.MoveTowards (transform.position, new Vector3(positionX, positionY, mousePosition.z), step);
    }

	/// <summary>
	/// Moves only the spring's anchor; the physics step then pulls the body after it.
	/// </summary>
	protected void OnMove (Vector3 touchPosition) {
		if(isDragging == false) {
    		return;
    	}

		float positionX = touchPosition.x;
		float positionY = touchPosition.y;
		if(blockAxisX) {
			positionX = transform.position.x;
		}
		if(blockAxisY) {
			positionY = transform.position.y;
		}
    	spring2d.connectedAnchor = new Vector3(positionX, positionY, touchPosition.z);

		OnTouchDragged(touchPosition);
	}

	/// <summary>
	/// Drag and spring are reset before the hook runs, so an override sees the released state.
	/// </summary>
	protected void OnRelease (Vector3 touchPosition) {
		if(isDragging == false) {
    		return;
    	}

		rigid2d.drag = 0f;
		spring2d.enabled = false;
		isDragging = false;

		if(OnTouchEnded(touchPosition)) {
			return;
		}

		// A kinematic body is no longer moved by physics, so the object stays where it was
		// released.
		rigid2d.isKinematic = true;
	}

	/// <summary>
	/// Handles non-pointer input once per call. The first non-zero input starts a drag without
	/// moving. Later input moves the object or notifies OnTouchDragged, and input falling back to
	/// zero ends the drag unless the last input was the mouse.
	/// </summary>
	public void OnTouchPC() {	
		// Control with joystick to mouse
		if(modeAcceleration && CustomController.getInstance().playerInput.LastInputType != InControl.BindingSourceType.MouseBindingSource) {	
			float posiX = CustomController.getInstance().playerInput.Move.Value.x;
			float posiY = CustomController.getInstance().playerInput.Move.Value.y;
			if(blockAxisX) {
				posiX = 0;
			}
			if(blockAxisY) {
				posiY = 0;
			}
			Move(posiX, posiY);
		}

        if (CustomController.getInstance().playerInput.LastInputType == InControl.BindingSourceType.MouseBindingSource && noClickDragable)
        {
            MouseMoveWithoutClick();
        }

        // Touch inputs
        if (CustomController.getInstance().playerInput.Move.Value.x != 0 || CustomController.getInstance().playerInput.Move.Value.y != 0)
        {
			if((!CustomController.getInstance().IsKeyboardPressed()) && onlyKeyboard) {
				return;
			} else if (CustomController.getInstance().IsKeyboardPressed() && onlyKeyboard) {
				CustomController.getInstance().showCustomCursor = false;
			} else if (!CustomController.getInstance().IsKeyboardPressed() && onlyKeyboard) {
				CustomController.getInstance().showCustomCursor = true;
			}

			// Start touch
            if (!isDragging)
            {
                isDragging = true;

                rigid2d.drag = 0f;
                spring2d.enabled = false;
                rigid2d.isKinematic = false;
                OnTouchStarted(this.transform.position);
            }
            else
            {
                // Quantizes each axis: an x of 0.5 gives 1, -0.3 gives -1, and 0.05 gives 0.
                float posiX = 0;
                if (CustomController.getInstance().playerInput.Move.Value.x > 0.1f)
                {
                    posiX = 1;
                }
                else if(CustomController.getInstance().playerInput.Move.Value.x < -0.1f)
                {
                    posiX = -1;
                }

                float posiY = 0;
                if (CustomController.getInstance().playerInput.Move.Value.y > 0.1f)
                {
                    posiY = 1;
                }
                else if (CustomController.getInstance().playerInput.Move.Value.y < -0.1f)
                {
                    posiY = -1;
                }

				lastDirection =  new Vector2(posiX, posiY);

				// Stick and keyboard input replaces the quantized values with raw analog values;
				// mouse input keeps the quantized ones.
				if(CustomController.getInstance().playerInput.LastInputType != InControl.BindingSourceType.MouseBindingSource) {
					posiX = CustomController.getInstance().playerInput.Move.Value.x;
					posiY = CustomController.getInstance().playerInput.Move.Value.y;	
				}

                // When moving diagonally for mouse or keyboard the speed is corrected
				if(posiX != 0 && posiY != 0) {
					if(CustomController.getInstance().playerInput.LastInputType == InControl.BindingSourceType.MouseBindingSource || CustomController.getInstance().IsKeyboardPressed()) {
						// Correct distance in diagonal
						posiX *= 0.7f;
						posiY *= 0.7f;
					}
				}

				// Turns the values into per-second rates before the device multiplier is applied.
				posiX *= Time.deltaTime;
                posiY *= Time.deltaTime;

				if(blockAxisX) {
					posiX = 0;
				}
				if(blockAxisY) {
					posiY = 0;
				}
            
                if (canMove)
                {
					// Input that is zero after axis blocking, for example pushing only along a
					// blocked axis, counts as no input and releases a non-mouse drag.
					if(posiX != 0 || posiY != 0) {
						// The movement is direct for the keyboard
						if (CustomController.getInstance().IsKeyboardPressed())
						{
							// Mode acceleration ?
							if(!modeAcceleration) {
								// In acceleration mode the position comes from Move, so only the
								// hook is called here.
								this.transform.position = this.transform.position + new Vector3(posiX, posiY, 0) * speedKeyboard;
							}
							OnTouchDragged(this.transform.position + new Vector3(posiX, posiY, 0) * speedKeyboard);
						}
						else if (CustomController.getInstance().playerInput.LastInputType == InControl.BindingSourceType.MouseBindingSource)
						{
							// Mouse input always steps directly, whether or not acceleration mode
							// is on.
							this.transform.position = this.transform.position + new Vector3(posiX, posiY, 0) * speedMouse;

							OnTouchDragged(this.transform.position + new Vector3(posiX, posiY, 0) * speedMouse);
						}
						else if (CustomController.getInstance().playerInput.LastInputType == InControl.BindingSourceType.DeviceBindingSource)						
						{
							// Mode acceleration ?
							if(!modeAcceleration) {
								this.transform.position = this.transform.position + new Vector3(posiX, posiY, 0) * speedJoystick;
							}
							OnTouchDragged(this.transform.position + new Vector3(posiX, posiY, 0) * speedJoystick);
						}
					} else {
						// Return to idle position
						if(isDragging && CustomController.getInstance().playerInput.LastInputType != InControl.BindingSourceType.MouseBindingSource) {
							OnRelease(this.transform.position);				
						}
					}
                }
            }
        }
        else
        {
			// End Touch
			if(isDragging && CustomController.getInstance().playerInput.LastInputType != InControl.BindingSourceType.MouseBindingSource) {
				OnRelease(this.transform.position);				
			}
        }
	}

	/// <summary>
	/// Ramps speed up by factorAcceleration per second to maxSpeed, and down 1.5 times faster to 0.
	/// With factorDeceleration 2 at 60 fps, speed drops 0.05 each frame. The step length is speed *
	/// deltaTime along the normalized last direction.
	/// </summary>
	private void Move(float positionX, float positionY) {		
		if (positionX != 0f || positionY != 0f) {
			movement.Set (positionX, positionY, 0f);
			speed = Mathf.Min (speed + factorAcceleration * Time.deltaTime, maxSpeed);
		} else {
			speed = Mathf.Max (speed - factorDeceleration * Time.deltaTime * 1.5f, 0f);
		}
			
		// Normalizing undoes the previous frame's scaling, so the stored direction survives frames
		// with no input.
		movement = movement.normalized * speed * Time.deltaTime;

		GetComponent<Rigidbody2D>().MovePosition (transform.position + movement);
	}
}
