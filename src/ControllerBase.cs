/// <summary>
/// What the web controllers share: the HTTP status codes their callers compare against.
/// </summary>
public class ControllerBase
{
	// Error del servidor
	public const int ERROR_500 = 500;
}
