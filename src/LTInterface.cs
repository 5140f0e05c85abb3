/// <summary>
/// Told by LTController when the texts of the chosen language are loaded.
/// </summary>
public interface LTInterface {
	void FinishLoadLT(bool error, int operation);
}
