/*
 * Holds the battle-result panel's level and outcome texts, close button, and each player's avatar,
 * name, school, correct, failed and score fields that ShowAlertResultBattle fills in.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelAlertResultBattleUI : MonoBehaviour
{
	public Text uiTextAlertLevel;
	public Text uiTextAlertResult;
	public Text uiTextButtonAlertClose;
	public GameObject geButtonAlertClose;

	[Header("User 1")]
	public Image imageUser1;
	public Text uiTextUser1NameUser;
	public Text uiTextUser1School;
	public Text uiTextUser1Rights;
	public Text uiTextUser1Fails;
	public Text uiTextUser1Score;

	[Header("User 2")]
	public Image imageUser2;
	public Text uiTextUser2NameUser;
	public Text uiTextUser2School;
	public Text uiTextUser2Rights;
	public Text uiTextUser2Fails;
	public Text uiTextUser2Score;
}
