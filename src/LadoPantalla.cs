/// <summary>
/// Side of the screen where NubePensamientoController opens its thought bubble.
/// </summary>
public enum LadoPantalla {Izquierda, Derecha}
