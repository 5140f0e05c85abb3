using UnityEngine;

/// <summary>
/// Put on the text of Lengua4a once all its words have popped in; Init hands it the level.
/// </summary>
public class TextControllerLengua4a : MonoBehaviour
{
	public Level1Lengua4a lvlController;

	public void Init(Level1Lengua4a lvl)
	{
		lvlController = lvl;
	}
}
