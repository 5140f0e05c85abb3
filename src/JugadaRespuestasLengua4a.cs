/*
 * Holds one question: an id, its text, its answer strings and the stored correct-answer index.
 */
using System.Collections.Generic;
using UnityEngine;

public class JugadaRespuestasLengua4a
{
    public int id;
    public string pregunta;
    public List<string> respuestas;
    public int indicerespuestacorrecta;

    public JugadaRespuestasLengua4a(int idJugada, string pregunta, List<string> respuestas, int indicerespuestacorrecta)
    {
        this.id = idJugada;
        this.pregunta = pregunta;
        this.indicerespuestacorrecta = indicerespuestacorrecta;
        // The caller's list is kept by reference, not copied.
        this.respuestas = respuestas;
    }
}
