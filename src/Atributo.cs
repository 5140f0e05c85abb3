/// <summary>
/// Name/value pair that serialises itself as a JSON object.
/// </summary>
public class Atributo 
{

	 public Atributo()
	{
	}
	 
	//**********
	// ATTRIBUTES
	//**********

	// nombre
	private string nombre;
	// valor
	private float valor;
	
	//**********
	// GETTER AND SETTER
	//**********
	public string Nombre
	{
		get { return nombre; }
		set { nombre = value; }
	}
	
	
	public float Valor
	{
		get { return valor; }
		set { valor = value; }
	}
	
	//**********
	// METHODS
	//**********
	
	public override string ToString() {
		// The name is inserted without escaping, so a quote or backslash in it produces invalid
		// JSON; valor uses the invariant culture's decimal format.
		string atributo = "{" +
				"\"nombre\"" + ":" + "\"" + this.nombre + "\"" +
				"," +
				"\"valor\"" + ": " + this.valor.ToString(System.Globalization.CultureInfo.InvariantCulture) + 
			"}";
		
		return atributo;
	}
}
