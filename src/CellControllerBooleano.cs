using UnityEngine;

/// <summary>
/// Holds the school years as numbered in the games catalogue (1 = first of primary), which the
/// store compares with GamesManager.CourseSelect.
/// </summary>
public class CellControllerBooleano : MonoBehaviour {
	public enum Course
	{
		Uno = 1,
		Dos,
		Tres,
		Cuatro,
		Cinco,
		Seis
	}
}
