using System.Collections.Generic;
using System;

/// <summary>
/// A single play session, filled by MetricsController and serialised to JSON by ToString.
/// </summary>
public class Partida 
{
	 public Partida()
	{
	}
	 
	//**********
	// ATTRIBUTES
	//**********
	// Atributos de la partida
	private List<Atributo> atributos;
	// Jugadas realizadas en la partida
	private List<Jugada> jugadas;
	// id enano
	private int enano;
	// juego en el que se realizó una partida
	private string juego;
	// id del padre del enano que realiza la acción
	private int padre = 0;
	// conexion
	private string conexion;
	// descripcion
	private string descripcion;
	/// <summary>
	/// Counters are floats, so whole values such as 3 serialise as "3" while fractions use the
	/// current culture's decimal separator.
	/// </summary>
	private int nivel;
	private float estrellas;
	private float tiempoReferencia;
	private float score;
	private float tiempoUsado;
	private float ultimoEjercicio;
	private float fallos;
	private float aciertos;
	private float ejercicioReferencia;
	
	//**********
	// GETTER AND SETTER
	//**********

	public float Estrellas
	{
		get { return estrellas; }
		set { estrellas = value; }
	}
	
	
	public float TiempoReferencia
	{
		get { return tiempoReferencia; }
		set { tiempoReferencia = value; }
	}
	
	
	public float Score
	{
		get { return score; }
		set { score = value; }
	}
	
	
	public float TiempoUsado
	{
		get { return tiempoUsado; }
		set { tiempoUsado = value; }
	}
	
	
	
	public float UltimoEjercicio
	{
		get { return ultimoEjercicio; }
		set { ultimoEjercicio = value; }
	}
	
	
	public float Fallos
	{
		get { return fallos; }
		set { fallos = value; }
	}
	
	
	public float Aciertos
	{
		get { return aciertos; }
		set { aciertos = value; }
	}

	public float EjercicioReferencia
	{
		get { return ejercicioReferencia; }
		set { ejercicioReferencia = value; }
	}


	
    /**
     * Obtiene la lista de atributos asociados a la partida 
     */
    public List<Atributo> Atributos
	{
		get { return atributos; }
		set { atributos = value; }
	}

	/**
	 * Obtiene la lista de jugadas realizadas en la partida 
	 */
	public List<Jugada> Jugadas
	{
		get { return jugadas; }
		set { jugadas = value; }
	}
	/**
	 * obtiene el id del enano que realiza la accion 
	 */
	public int Enano
	{
		get { return enano; }
		set { enano = value; }
	}
	/**
	 * obtiene el id del padre del enano que realiza 
	 * la accion
	 */
	public int Padre
	{
		get { return padre; }
		set { padre = value; }
	}
	/**
	 *  obtiene el juego
	 */
	public string Juego
	{
		get { return juego; }
		set { juego = value; }
	}
	/***
	 * Obtiene la fecha y hora
	 */
	public string Conexion
	{
		get { return conexion; }
		set { conexion = value; }
	}
	/***
	 * Obtiene la descripcion
	 */
	public string Descripcion
	{
		get { return descripcion; }
		set { descripcion = value; }
	}
	/***
	 * Obtiene el nivel
	 */
	public int Nivel
	{
		get { return nivel; }
		set { nivel = value; }
	}

	//**********
	// METHODS
	//**********
	
	/**
	 * Serialize Object to JSON format
	 */
	public override string ToString() {
		// Enano and nivel are written as bare numbers, the measures as quoted strings; text fields
		// are not escaped.
		string partida = "{" +
            "\"descripcion\"" + ":" + "\"" + this.descripcion + "\"" + "," +

            "\"enano\"" + ": " + this.Enano + ", " +
            "\"juego\""+ ": \"" + this.Juego + "\"," + 
            "\"nivel\": " + this.Nivel + "," +
            "\"conexion\""+ ": \"" + this.Conexion + "\"," +

            "\"estrellas\"" + ": " + "\"" + this.estrellas + "\"" + "," +
            "\"tiempoReferencia\"" + ": " + "\"" + this.tiempoReferencia + "\"" + "," +
            "\"tiempoUsado\"" + ": " + "\"" + this.tiempoUsado + "\"" + "," +
            "\"score\"" + ": " + "\"" + this.score + "\"" + "," +
            "\"ultimoEjercicio\"" + ": " + "\"" + this.ultimoEjercicio + "\"" + "," +
            "\"fallos\"" + ": " + "\"" + this.fallos + "\"" + "," +
            "\"aciertos\"" + ": " + "\"" + this.aciertos + "\"" + "," +
            "\"ejercicioReferencia\"" + ": " + "\"" + this.ejercicioReferencia + "\"" + ", " +

            "\"atributos\"" + ": [";
        // Unlike jugadas below, atributos is not null-checked, so serialising before StartMetrics
        // has run throws.
        for (int i = 0; i < atributos.Count; i++) {
			partida += atributos[i].ToString();
			if (i < atributos.Count -1) {
				partida += ",";
			}
		}
		partida += "]";
		
		partida += ", "; 

		partida += "\"jugadas\"" + ": [";
		// A null move list serialises as an empty array.
		if (jugadas != null) {
			for (int i = 0; i < jugadas.Count; i++) {
				partida += jugadas[i].ToString();
				if (i < jugadas.Count -1) {
					partida += ",";
				}
			}
		}
		partida += "]" + 
		"}";
		return partida;
	}
}
