/*
 * Holds the input-field alert's title, description, pin field and OK/cancel buttons and labels
 * that ShowAlertInputField fills.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelAlertInputFieldUI : MonoBehaviour
{
	public Text uiTextAlertTitle;
	public Text uiTextAlertDescription;
	public InputField uiInputFieldPin;
	public GameObject geButtonAlertOK;
	public GameObject geButtonAlertCancel;
	public Text uiTextAlertOK;
	public Text uiTextAlertCancel;
}
