using System.Collections.Generic;

/// <summary>
/// One line of an Ingles5 map (MapsIngles5): its cells in order.
/// </summary>
public class InfoMapsCoordinatesXIngles5
{
	List<CellIngles5> coordinatesX = new List<CellIngles5>();

	public List<CellIngles5> CoordinatesX {
		get {
			return coordinatesX;
		}
		set {
			coordinatesX = value;
		}
	}
}
