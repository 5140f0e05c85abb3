using UnityEngine;

/// <summary>
/// Background of Ingles4c: a random backdrop as in Ingles6c, and the burrows dressed to go with it.
/// </summary>
public class BackgroundEffectControllerIngles4c : BackgroundEffectIngles6c
{
	// the burrow sprite of each backdrop, in the order of backgrounds
	public Sprite[] burrowSprites;

	public void Init(GameObject burrows, GameObject initBurrow)
	{
		Sprite burrowSprite = burrowSprites[System.Array.IndexOf(backgrounds, background.sprite)];
		foreach (GameObject burrow in UtilsCustom.getInstance().GetGameObjectChilds(burrows))
		{
			burrow.GetComponent<SpriteRenderer>().sprite = burrowSprite;
		}
		initBurrow.GetComponent<SpriteRenderer>().sprite = burrowSprite;
	}
}
