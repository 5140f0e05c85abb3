using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A group of matching cards of Ingles3b and the calendar post-it it fills: column (day) and row of
/// the post-it, and the time written beside its row.
/// </summary>
public class GroupCardsIngles3b
{
	//**********
	// GETTER AND SETTER
	//**********

	public int GroupCard { get; set; }

	// MyGroupCards[0] gives the post-it its text
	public List<CardsIngles3b> MyGroupCards { get; set; }

	// -1 keeps the group off the calendar
	public int ColumnCalendar { get; set; }

	public int IndexDataRow { get; set; }

	public string TextTime { get; set; }

	public GameObject GePostIt { get; set; }
}
