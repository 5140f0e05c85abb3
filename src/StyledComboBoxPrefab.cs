using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Desenha o combo box
/// </summary>
public class StyledComboBoxPrefab : MonoBehaviour {
	public RectTransform menuItem; // Caso não tenham itens ou dados para colocar no combobox
	/// <summary>
	/// These fields only hold references; no code here reads or sets them.
	/// </summary>
	public RectTransform itemRoot;
	public CanvasGroup itemPanel;
}
