/*
 * Holds the generic alert panel's texts, close button, two-option group and loading image, which
 * the error, two-button and loading alerts switch on and off differently.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelAlertUI : MonoBehaviour
{
	public Text uiTextAlertTitle;
	public Text uiTextAlertDescription;
	public Text uiButtonAlertClose;
	public GameObject gePanelOptions;
	public GameObject geButtonAlertClose;
	public GameObject geButtonAlertOption1;
	public GameObject geButtonAlertOption2;
	public GameObject geImageAlertLoading;
	public Text uiButtonAlertOption1;
	public Text uiButtonAlertOption2;
}
