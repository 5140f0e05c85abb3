using UnityEngine;
using InControl;

/// <summary>
/// The player's input for the PC and TV games: one object, GECustomController, kept across scenes.
/// Each frame it feeds the actions of playerInput from the keyboard (arrow keys move, space or return
/// take) and tells whether the last input came from the keys or the mouse. While the on-screen
/// keyboard is up (StartModeKeyboard) the keys write text and move nothing.
/// </summary>
public class CustomController : MonoBehaviour {

	static CustomController customController;

	/// <summary>
	/// The player's actions: four direction buttons, the take button and the stick they make.
	/// </summary>
	public class PlayerActions : PlayerActionSet {
		public PlayerAction Take = new PlayerAction();
		public PlayerAction Up = new PlayerAction();
		public PlayerAction Down = new PlayerAction();
		public PlayerAction Left = new PlayerAction();
		public PlayerAction Right = new PlayerAction();
		public PlayerTwoAxisAction Move = new PlayerTwoAxisAction();
	}

	//**********
	// ATTRIBUTES
	//**********

	public PlayerActions playerInput = new PlayerActions();

	// Cursor propio: si se ve y si se puede hacer click
	public bool showCustomCursor = true;
	public bool canClick = true;

	// Texturas del cursor (normal, click, sin click) y su tamaño
	Texture cursorNormal, cursorClick, cursorNoClick;
	int cursorWidth, cursorHeight;

	// Teclado en pantalla activo
	bool modeKeyboard;

	// Posicion del raton en el frame anterior, para saber si se ha movido
	Vector3 mousePositionBefore;

	public static CustomController getInstance() {
		if (customController == null) {
			GameObject gameObject = GameObject.Find ("GECustomController");

			if (gameObject == null) {
				gameObject = new GameObject ("GECustomController");
				gameObject.AddComponent<CustomController> ();
				DontDestroyOnLoad (gameObject);
			}

			customController = gameObject.GetComponent<CustomController> ();
		}
		return customController;
	}

	void Update () {
		bool keys = !modeKeyboard;
		bool up = keys && Input.GetKey (KeyCode.UpArrow);
		bool down = keys && Input.GetKey (KeyCode.DownArrow);
		bool left = keys && Input.GetKey (KeyCode.LeftArrow);
		bool right = keys && Input.GetKey (KeyCode.RightArrow);
		bool take = keys && (Input.GetKey (KeyCode.Space) || Input.GetKey (KeyCode.Return));

		playerInput.Up.SetState (up);
		playerInput.Down.SetState (down);
		playerInput.Left.SetState (left);
		playerInput.Right.SetState (right);
		playerInput.Take.SetState (take);
		playerInput.Move.Value = new Vector2 ((right ? 1 : 0) - (left ? 1 : 0), (up ? 1 : 0) - (down ? 1 : 0));

		// La ultima entrada: teclas si hay alguna pulsada, raton si se ha pulsado o movido
		if (up || down || left || right || take) {
			playerInput.LastInputType = BindingSourceType.KeyBindingSource;
		} else if (Input.GetMouseButton (0) || Input.mousePosition != mousePositionBefore) {
			playerInput.LastInputType = BindingSourceType.MouseBindingSource;
		}
		mousePositionBefore = Input.mousePosition;
	}

	public bool IsMobile() {
		return Application.isMobilePlatform;
	}

	/// <summary>
	/// True when the last input came from the keys.
	/// </summary>
	public bool IsKeyboardPressed() {
		return playerInput.LastInputType == BindingSourceType.KeyBindingSource;
	}

	public void StartModeKeyboard() {
		modeKeyboard = true;
	}

	public void StopModeKeyboard() {
		modeKeyboard = false;
	}

	public void ShowCustomCursor(bool show) {
		showCustomCursor = show;
	}

	public void SetCustomCursor(Texture normal, Texture click, Texture noClick, bool show, int width, int height) {
		cursorNormal = normal;
		cursorClick = click;
		cursorNoClick = noClick;
		cursorWidth = width;
		cursorHeight = height;
		showCustomCursor = show;
	}

	//**********
	// GETTER AND SETTER
	//**********

	public Vector3 LastMousePosition {
		get { return Input.mousePosition; }
	}
}
