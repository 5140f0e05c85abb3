/*
 * Records one move within a play (fails, hits, time and extra attributes) and turns it into
 * JSON-style text through ToString. Partida embeds that text in its own output.
 */
using System.Collections.Generic;

public class Jugada 
{
	 public Jugada()
	{
	}
	 
	//**********
	// ATTRIBUTES
	//**********

	// descripcion de la jugada
	private string descripcion;
	
	// "fallos"
	private float fallos;
	
	// "tiempoEjercicio"
	private float tiempoEjercicio;
	
	// "acierto"
	private float acierto;
	
	// "atributos"
	private List<Atributo> atributos = new List<Atributo>();

	//**********
	// GETTER AND SETTER
	//**********
	
	public float Fallos
	{
		get { return fallos; }
		set { fallos = value; }
	}
	
	
	public float TiempoEjercicio
	{
		get { return tiempoEjercicio; }
		set { tiempoEjercicio = value; }
	}
	
	
	public float Acierto
	{
		get { return acierto; }
		set { acierto = value; }
	}
	
	
	public List<Atributo> Atributos
	{
		get { return atributos; }
		set { atributos = value; }
	}

    public string Descripcion
    {
        get { return descripcion; }
        set { descripcion = value; }
    }

	//**********
	// METHODS
	//**********
	
	/**
 	* pasa un objeto a su representación JSON
 	*/
	public override string ToString() {
		// Numbers are written as quoted strings in the current culture's format, so the decimal
		// separator may be a comma. descripcion is inserted unescaped.
		string jugada = "{" + 
			"\"descripcion\"" + ":" + "\"" + this.descripcion + "\"" + "," +
			"\"fallos\"" + ":" + "\"" + this.fallos + "\"" + "," +
			"\"acierto\"" + ":" + "\"" + this.acierto + "\"" + "," +
			"\"tiempoEjercicio\"" + ":" + "\"" + this.tiempoEjercicio + "\"" + "," +
               
            "\"atributos\"" + ": [";
        
		// A comma goes only between entries: two attributes give "[{...},{...}]" and an empty list
		// gives "[]".
		for (int i = 0; i < atributos.Count; i++) {
			jugada += atributos[i].ToString();
			if (i < atributos.Count -1) {
				jugada += ",";
			}
		}
		jugada += "]" + 
		"}";
		
		return jugada;
	}
}
