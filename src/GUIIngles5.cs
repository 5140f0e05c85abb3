using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The button panel of Ingles5. Each button is named as its action and sends it to the level; the
/// label counts the moves, and pulses in a colour when they run high.
/// </summary>
public class GUIIngles5 : MonoBehaviour
{
	public enum actionButton
	{
		ZoomMore,
		ZoomLess,
		CenterCamera,
		ButtonGoStraightOn,
		ButtonGoToTheCorner,
		ButtonGoToEnd,
		ButtonTurnLeft,
		ButtonTurnRight,
		ButtonDone,
		ButtonResetMoves,
		ButtonUndoMove
	}

	public LevelControllerIngles5 levelControllerIngles5;
	public Text textMoves;

	void Start()
	{
		foreach (Button button in GetComponentsInChildren<Button>(true))
		{
			if (System.Enum.IsDefined(typeof(actionButton), button.name))
			{
				actionButton action = (actionButton)System.Enum.Parse(typeof(actionButton), button.name);
				GameObject geButton = button.gameObject;
				button.onClick.AddListener(() => levelControllerIngles5.OnClickButtonPanel(geButton, action));
			}
		}
		SetTextPanelMoves();
	}

	Button GetButton(actionButton action)
	{
		foreach (Button button in GetComponentsInChildren<Button>(true))
		{
			if (button.name.Equals(action.ToString()))
			{
				return button;
			}
		}
		return null;
	}

	public void EnableButtonDone(bool enable)
	{
		GetButton(actionButton.ButtonDone).interactable = enable;
	}

	/// <summary>
	/// The three walking buttons; the turns stay available.
	/// </summary>
	public void EnableButtonsMoves(bool enable)
	{
		GetButton(actionButton.ButtonGoStraightOn).interactable = enable;
		GetButton(actionButton.ButtonGoToTheCorner).interactable = enable;
		GetButton(actionButton.ButtonGoToEnd).interactable = enable;
	}

	public void EnableButtonResetMoves(bool enable)
	{
		GetButton(actionButton.ButtonResetMoves).interactable = enable;
	}

	public void EnableButtonUndoMove(bool enable)
	{
		GetButton(actionButton.ButtonUndoMove).interactable = enable;
	}

	public void SetTextPanelMoves()
	{
		textMoves.text = levelControllerIngles5.countMoves.ToString();
	}

	public void StartMoveLabelMoves(Color color)
	{
		LeanTween.cancel(textMoves.gameObject);
		textMoves.color = color;
		LeanTween.scale(textMoves.gameObject, Vector3.one * 1.2f, 0.3f).setLoopPingPong();
	}

	public void CancelMoveLabelMoves(Color color)
	{
		LeanTween.cancel(textMoves.gameObject);
		textMoves.transform.localScale = Vector3.one;
		textMoves.color = color;
	}
}
