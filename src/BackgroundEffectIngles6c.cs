/*
 * Shows a random one of the first four backgrounds sprites, index 0 to 3, on Awake.
 */
using UnityEngine;

public class BackgroundEffectIngles6c : MonoBehaviour {

	[Header("Sprites")]
	public Sprite[] backgrounds;

	int index;
	[Header("GameObjects")]
	public SpriteRenderer background;

	void Awake () {
		index = Random.Range(0,4);
		background.sprite = backgrounds[index];
	}
}
