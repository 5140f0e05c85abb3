/*
 * Lazily created singleton holding four lists of moves, fetched through getInstance.
 */
using System.Collections.Generic;

public class JugadasLevelTemplate
{
	private static JugadasLevelTemplate instance;

	public List<JugadaRespuestasGeneral> LevelMoves1 = new List<JugadaRespuestasGeneral>();
	public List<JugadaRespuestasGeneral> LevelMoves2 = new List<JugadaRespuestasGeneral>();
	public List<JugadaRespuestasGeneral> LevelMoves3 = new List<JugadaRespuestasGeneral>();
    public List<JugadaRespuestasGeneral> LevelMoves4 = new List<JugadaRespuestasGeneral>();

    public static JugadasLevelTemplate getInstance()
	{
		if (instance == null) {
			instance = new JugadasLevelTemplate();
		}
		return instance;
	}

	/// <summary>
	/// Replaces the shared instance with an empty one; references taken earlier from getInstance
	/// still point to the old lists.
	/// </summary>
	public void ResetJugadasLevel ()
	{
		instance = new JugadasLevelTemplate();
    }
}
