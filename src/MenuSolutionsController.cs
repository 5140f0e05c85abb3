using UnityEngine;

/// <summary>
/// Per-game settings of the solutions panel, set in the game's scene: whether each level shows a
/// hint, and its message or image. MenuGamesPanelSolutions copies them in its Awake.
/// </summary>
public class MenuSolutionsController : MonoBehaviour
{
	[Header("Solutions")]
	public bool noSolutions;
	public bool englishLanguage;
	public bool showSolutionsLevel1;
	public bool showSolutionsLevel2;
	public bool showSolutionsLevel3;
	public bool showSolutionsLevel4;
	public bool showSolutionsLevel5;
	[Header("Messages")]
	public string messagelevel1 = string.Empty;
	public string messagelevel2 = string.Empty;
	public string messagelevel3 = string.Empty;
	public string messagelevel4 = string.Empty;
	public string messagelevel5 = string.Empty;
	[Header("Images")]
	public Texture2D helpImagelevel1;
	public Texture2D helpImagelevel2;
	public Texture2D helpImagelevel3;
	public Texture2D helpImagelevel4;
	public Texture2D helpImagelevel5;
}
