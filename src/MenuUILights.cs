/*
 * Toggles a UI image between on and off sprites with a matching sound, taking its first state from
 * whichever sprite the image shows at start.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuUILights : MonoBehaviour
{
	public Image actualImage;

	private bool isOn;

	public Sprite onSprite;
	public Sprite offSprite;
	private GameObject geSoundManagerBackGround;

	// Use this for initialization
	void Start ()
	{
		geSoundManagerBackGround = GameObject.Find ("SoundManagerBackGround");
		// The state is read from the sprite instead of being stored, so the scene decides the
		// starting state.
		isOn = actualImage.sprite == onSprite;
	}

	/// <summary>
	/// Plays the off sound when switching off and the on sound when switching on, then flips the
	/// flag.
	/// </summary>
	public void SwitchLight ()
	{	
		if (isOn) {

			geSoundManagerBackGround.GetComponent<AudioManager> ().PlayFX ("Anterior");
			actualImage.sprite = offSprite;

		} else {

			geSoundManagerBackGround.GetComponent<AudioManager> ().PlayFX ("Siguiente");
			actualImage.sprite = onSprite;

		}

		isOn = !isOn;
	}
}
