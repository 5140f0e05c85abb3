using UnityEngine;

/// <summary>
/// On the pronoun and on the third heart of Ingles1a level 4: keeps the level that shows them.
/// </summary>
public class PlayPronounSoundsIngles1a : MonoBehaviour
{
	public LevelAnswersControllerIngles1aLv1 levelAnswerControllerIngles1aLv1;
}
