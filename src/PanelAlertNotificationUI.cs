/*
 * Holds the description, title and close button of a notification panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelAlertNotificationUI : MonoBehaviour
{
	public Text uiTextAlertDescription;
	public Text uiTextAlertTitle;
	public GameObject geButtonClose;
}
