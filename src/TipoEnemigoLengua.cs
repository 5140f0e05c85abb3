/// <summary>
/// Kind of enemy in Lengua1: a walker only walks, a jumper (Saltarin) also jumps while grounded.
/// </summary>
public enum TipoEnemigoLengua
{
	Andarin,
	Saltarin
}
