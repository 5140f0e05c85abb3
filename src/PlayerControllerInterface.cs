/// <summary>
/// Told by PlayerController when an operation (loading the saved data) has finished.
/// </summary>
public interface PlayerControllerInterface
{
	void FinishOperationPlayerController(int operation);
}
