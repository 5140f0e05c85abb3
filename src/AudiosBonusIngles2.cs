using UnityEngine;

/// <summary>
/// Speaks a word of the English bonus games (the name a person carries in Ingles1a) from the clips set
/// on the camera, each clip named as its word.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class AudiosBonusIngles2 : MonoBehaviour
{
	public AudioClip[] audiosLetras;

	/// <summary>
	/// A word with no clip is not spoken; a new word cuts the one being spoken.
	/// </summary>
	public void startAudioLetra(string letra)
	{
		foreach (AudioClip clip in audiosLetras)
		{
			if (clip != null && clip.name.ToUpper().Equals(letra.Trim().ToUpper()))
			{
				AudioSource source = GetComponent<AudioSource>();
				source.Stop();
				source.clip = clip;
				source.Play();
				return;
			}
		}
	}
}
