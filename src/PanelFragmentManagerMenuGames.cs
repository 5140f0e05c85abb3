/*
 * PanelFragmentManagerMenuGames.cs
 * Common base class. It contains the common methods of the game menu panels
 */
using UnityEngine;

/// <summary>
/// Base class for the panels of _MenuGames (start, game, pause, solutions, end, rate). MenuGames
/// calls ShowPanel when it switches to a panel. It does nothing by default; subclasses override
/// only the methods they need.
/// </summary>
public class PanelFragmentManagerMenuGames : MonoBehaviour {

	[Header("MENU GAMES")]
	public MenuGames menuGames;

	public virtual void ShowPanel() {
	}

	public virtual void HidePanel() {
	}
}
