using UnityEngine;

/// <summary>
/// Speaks the English audios of a game, loading each clip from Resources by its audio id (the
/// preguntaaudio and respuestasaudios of the data file) when it is needed. One audio is spoken at
/// a time.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class AudiosInglesResourcesController : MonoBehaviour {

	//**********
	// ATTRIBUTES
	//**********

	// Resources folder of the clips; a clip is named by its id.
	public string pathAudios = "Sounds/Ingles/";

	/// <summary>
	/// A new audio cuts the one being spoken.
	/// </summary>
	public void startAudio(string id) {
		AudioSource source = GetComponent<AudioSource>();
		source.Stop();
		source.clip = Resources.Load(pathAudios + id) as AudioClip;
		source.Play();
	}

	/// <summary>
	/// Seconds the audio lasts; callers wait this long before the next one.
	/// </summary>
	public float LenghtAudio(string id) {
		return (Resources.Load(pathAudios + id) as AudioClip).length;
	}

	public void StopAudio() {
		GetComponent<AudioSource>().Stop();
	}

	public void PauseAudio() {
		GetComponent<AudioSource>().Pause();
	}

	/// <summary>
	/// Drops the loaded audio once it has been heard or the game ends.
	/// </summary>
	public void DeleteAudioToSpeak() {
		GetComponent<AudioSource>().clip = null;
	}
}
