/*
 * Holds per-level instruction strings, help images and copy-from indices for five levels as
 * Inspector fields, with no behaviour of its own.
 */
using UnityEngine;

public class MenuStartController : MonoBehaviour {

	/// <summary>
	/// These initializers are only defaults: values saved on a component in the Inspector replace
	/// them.
	/// </summary>
	public string[] messagelevel1 = new string[]{"INTRODUCCION AL INGLÉS","ELIGE LA RESPUESTA CORRECTA","HAZ LA SUMA CORRECTA","LA SUMA Y LA RESTA DEBEN TENER EL MISMO RESULTADO" };
	public string[] messagelevel2 = new string[]{""};
	public string[] messagelevel3 = new string[]{""};
	public string[] messagelevel4 = new string[]{""};
	
	[Header ("NIVEL 5:")]
	public string[] messagelevel5 = new string[]{"instruction_general_level5"};

	//Header 1: Level 1
	[Header ("NIVEL 1:")]
	public int level1_CopyInstructionsFrom = 0;
	public int level1_CopyImagesFrom = 0;
	public Texture2D[] helpImagelevel1;

	//Header 2: Level 2
	[Header ("NIVEL 2:")]
	public int level2_CopyInstructionsFrom = 0;
	public int level2_CopyImagesFrom = 0;
	public Texture2D[] helpImagelevel2;

	//Header 3: Level 3
	[Header ("NIVEL 3:")]
	public int level3_CopyInstructionsFrom = 0;
	public int level3_CopyImagesFrom = 0;
	public Texture2D[] helpImagelevel3;

	//Header 4: Level 4
	[Header ("NIVEL 4:")]
	public int level4_CopyInstructionsFrom = 0;
	public int level4_CopyImagesFrom = 0;
	public Texture2D[] helpImagelevel4;

	public Texture2D[] helpImagelevel5;
	public bool versionTranslator = false;

	void Awake () {
	}
}
