/*
 * Lazily created shared holder for four lists of moves; ResetJugadasLevel replaces the instance,
 * so the next getInstance call returns empty lists while callers holding the old lists keep them.
 */
using UnityEngine;
using System.Collections.Generic;

public class JugadasLevelScience2a {

    public List<JugadaRespuestasGeneral> LevelMoves1 = new List<JugadaRespuestasGeneral>();
    public List<JugadaRespuestasGeneral> LevelMoves2 = new List<JugadaRespuestasGeneral>();
    public List<JugadaRespuestasGeneral> LevelMoves3 = new List<JugadaRespuestasGeneral>();
    public List<JugadaRespuestasGeneral> LevelMoves4 = new List<JugadaRespuestasGeneral>();

    private static JugadasLevelScience2a instance;
    
    public static JugadasLevelScience2a getInstance()
    {
        if (instance == null)
        {
            instance = new JugadasLevelScience2a();
        }
        return instance;
    }

    public void ResetJugadasLevel()
    {
        instance = new JugadasLevelScience2a();
    }
}
