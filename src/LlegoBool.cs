/// <summary>
/// The subjects as the store numbers them; the values are those of GamesManager.SubjectSelect.
/// </summary>
public class LlegoBool
{
	public enum Subject
	{
		Ingles = 1,
		Lenguaje = 2,
		Matematicas = 3
	}
}
