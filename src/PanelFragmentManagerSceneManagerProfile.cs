/*
 * PanelFragmentManagerSceneManagerProfile.cs
 * Common base class. It contains the common methods of the panels
 */
using UnityEngine;

/// <summary>
/// Base class for the profile scene panels. It does nothing by default; subclasses override only
/// the methods they need.
/// </summary>
public class PanelFragmentManagerSceneManagerProfile : MonoBehaviour {

	[Header("MENU MANAGER")]
	public MenuManagerUISceneManagerProfile menuManagerUISceneManagerProfile;

	public virtual void ShowPanel() {
	}

	public virtual void ShowPanel(object objectAux) {
	}

	public virtual void HidePanel() {
	}
}
