/// <summary>
/// Told by JugadasLevelsGeneral when the moves (questions) of the selected game are loaded.
/// </summary>
public interface JugadasLevelsGeneralInterface {
	void FinishLoadJugadasLevels();
}
