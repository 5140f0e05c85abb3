/*
 * Holds a shop alert panel's subject and course texts and its buy, show-more and close buttons.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelAlertShopUI : MonoBehaviour
{
	public Text uiTextAlertDescriptionSubject;
	public Text uiTextAlertDescriptionCourse;
	public GameObject geButtonBuySubject;
	public GameObject geButtonBuyCourse;
	public GameObject geButtonShowMore;
	public GameObject geButtonClose;
}
