using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// Combo box of ComboBoxItem captions: the selected item's caption is shown in mainText, and
/// changing the selection tells OnSelectionChanged the new index.
/// </summary>
public class ComboBoxCustom : MonoBehaviour {
	public Text mainText;
	public ComboBoxItem[] Items;
	public event Action<int> OnSelectionChanged;
	private int selectedIndex;

	void Awake () {
		// A caption changed later (as the profile panel does) is shown at once.
		foreach (ComboBoxItem item in Items) {
			item.OnUpdate += Refresh;
		}
		Refresh ();
	}

	public int SelectedIndex {
		get { return selectedIndex; }
		set {
			bool changed = selectedIndex != value;
			selectedIndex = value;
			Refresh ();
			if (changed && OnSelectionChanged != null) {
				OnSelectionChanged (selectedIndex);
			}
		}
	}

	void Refresh () {
		mainText.text = Items [selectedIndex].Caption;
	}
}
