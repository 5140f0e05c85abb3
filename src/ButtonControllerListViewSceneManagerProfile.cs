/*
 * Forwards this button's click to the profile panel, together with the profile, edit flag and
 * parent object assigned to the button.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonControllerListViewSceneManagerProfile : MonoBehaviour
{
	public PanelProfileSceneManagerProfile panelProfileSceneManagerProfile;

	public Enano enanoSelected;

	public bool buttonEdit;

	public GameObject geButtonFather;

	// Use this for initialization
	void Start ()
	{
		GetComponent<Button> ().onClick.AddListener (() => {
			panelProfileSceneManagerProfile.OnClickItemListview (enanoSelected, buttonEdit, geButtonFather);
		});
	}

}
