/*
 * Holds the plays for four levels as one lazily created shared instance. Each level list starts
 * with one identical play. getInstance creates the instance on first use, and ResetJugadasLevel
 * swaps in a fresh one.
 */
using System.Collections.Generic;
using UnityEngine;

public class JugadasLevelScience1c 
{
    /// <summary>
    /// Null until getInstance first runs.
    /// </summary>
    static JugadasLevelScience1c instance;

    public List<JugadaRespuestasGeneral> LevelMoves1;
    public List<JugadaRespuestasGeneral> LevelMoves2;
    public List<JugadaRespuestasGeneral> LevelMoves3;
    public List<JugadaRespuestasGeneral> LevelMoves4;

    /// <summary>
    /// Each call builds new lists, so a reset instance is free of edits made to the old one's
    /// lists.
    /// </summary>
    public JugadasLevelScience1c()
    {
        LevelMoves1 = new List<JugadaRespuestasGeneral>()
        {
            new JugadaRespuestasGeneral(0, "I will learn programming", new List<System.Object>() { "will", "learn" }, new List<int>() { 0, 1 },new List<int>(), 0, new List<int>() , 0, -1)
        };
        LevelMoves2 = new List<JugadaRespuestasGeneral>()
        {
            new JugadaRespuestasGeneral(0, "I will learn programming", new List<System.Object>() { "will", "learn" }, new List<int>() { 0, 1 },new List<int>(), 0, new List<int>() , 0, -1)
        };
        LevelMoves3 = new List<JugadaRespuestasGeneral>()
        {
            new JugadaRespuestasGeneral(0, "I will learn programming", new List<System.Object>() { "will", "learn" }, new List<int>() { 0, 1 },new List<int>(), 0, new List<int>() , 0, -1)
        };
        LevelMoves4 = new List<JugadaRespuestasGeneral>()
        {
            new JugadaRespuestasGeneral(0, "I will learn programming", new List<System.Object>() { "will", "learn" }, new List<int>() { 0, 1 },new List<int>(), 0, new List<int>() , 0, -1)
        };
    }

    public static JugadasLevelScience1c getInstance()
    {
        if (instance == null)
        {
            instance = new JugadasLevelScience1c();
        }

        return instance;
    }

    /// <summary>
    /// Only the static reference changes: an object already fetched keeps its own lists, and later
    /// getInstance calls return the new one.
    /// </summary>
    public void ResetJugadasLevel()
    {
        instance = new JugadasLevelScience1c();
    }

}
