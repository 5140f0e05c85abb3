/*
 * Holds a text passage with its id, its question entries and a usado flag that starts false unless
 * the caller passes true.
 */
using System.Collections.Generic;
using UnityEngine;

public class JugadaTextoLengua4a
{

    public int id;
    public string texto;
    public bool usado;
    public List<JugadaRespuestasLengua4a> miListadoRespuestas;

    public JugadaTextoLengua4a(int idJugada, string texto, List<JugadaRespuestasLengua4a> milistadorespuestas, bool usado = false)
        {
            this.id = idJugada;
            this.texto = texto;
            // The list is stored by reference, so the caller's later changes show here.
            this.miListadoRespuestas = milistadorespuestas;
            this.usado = usado;
        }

}
