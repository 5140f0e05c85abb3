using UnityEngine;

/// <summary>
/// Speaks the English audios of a game from the clips set on the camera, indexed by the audio ids
/// of the game's data file (preguntaaudio, respuestasaudios). One audio is spoken at a time; the
/// last question can be repeated.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class AudiosInglesController : MonoBehaviour {

	//**********
	// ATTRIBUTES
	//**********

	public AudioClip[] audios;

	// id of the last question spoken, -1 before the first one
	private int ultimaPregunta = -1;

	public void startAudioPregunta(int id) {
		ultimaPregunta = id;
		Speak(id);
	}

	public float LenghtAudioPregunta(int id) {
		return audios[id].length;
	}

	public void startAudioRespuesta(int id) {
		Speak(id);
	}

	/// <summary>
	/// Speaks the answer at once, as startAudioRespuesta.
	/// </summary>
	public void startAudioRespuestawWithoutTime(int id) {
		startAudioRespuesta(id);
	}

	public float LenghtAudioRespuesta(int id) {
		return audios[id].length;
	}

	public void RepetirUltimaPregunta() {
		if (ultimaPregunta >= 0) {
			startAudioPregunta(ultimaPregunta);
		}
	}

	/// <summary>
	/// Drops the audio that was being spoken, once it has been heard or the game ends.
	/// </summary>
	public void DeleteAudioToSpeak() {
		GetComponent<AudioSource>().Stop();
		GetComponent<AudioSource>().clip = null;
	}

	public void PauseAllAudios() {
		GetComponent<AudioSource>().Pause();
	}

	// A new audio cuts the one being spoken.
	void Speak(int id) {
		AudioSource source = GetComponent<AudioSource>();
		source.Stop();
		source.clip = audios[id];
		source.Play();
	}
}
