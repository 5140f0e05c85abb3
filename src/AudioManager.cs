using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The sound of a scene (on SoundManagerBackGround and _AudioManager): effects kept by name and played
/// once on FXSource, looping sounds ("toggles") each on its own AudioSource and switched on and off by
/// name, and one music track on the object's first AudioSource. Effects and toggles sound only while
/// SystemConfig.SoundFXActivos, the music only while MusicaActiva, and nothing while ForceSilence.
/// </summary>
public class AudioManager : MonoBehaviour {

	//**********
	// ATTRIBUTES
	//**********

	public AudioSource FXSource;
	AudioSource musicSource;

	// Efectos: clip y volumen por nombre
	Dictionary<string, AudioClip> fxClips = new Dictionary<string, AudioClip>();
	Dictionary<string, float> fxVolumes = new Dictionary<string, float>();

	// Sonidos en bucle por nombre, y los que estan encendidos
	Dictionary<string, AudioSource> toggles = new Dictionary<string, AudioSource>();
	HashSet<string> togglesOn = new HashSet<string>();

	MenuGames _menuGames;
	bool englishGame;

	void Awake () {
		// La musica suena en el primer AudioSource del objeto, el que pausan los niveles
		musicSource = GetComponent<AudioSource> ();
		if (musicSource == null) {
			musicSource = gameObject.AddComponent<AudioSource> ();
		}
		musicSource.loop = true;
		FXSource = gameObject.AddComponent<AudioSource> ();
	}

	bool SoundOn() {
		return SystemConfig.getInstance ().SoundFXActivos && !SystemConfig.getInstance ().ForceSilence;
	}

	bool MusicOn() {
		return SystemConfig.getInstance ().MusicaActiva && !SystemConfig.getInstance ().ForceSilence;
	}

	public void AddFX(string name, AudioClip clip, float volume = 1f) {
		fxClips [name] = clip;
		fxVolumes [name] = volume;
	}

	public void PlayFX(string name) {
		if (SoundOn () && fxClips.ContainsKey (name)) {
			FXSource.PlayOneShot (fxClips [name], fxVolumes [name]);
		}
	}

	public void StopFX() {
		FXSource.Stop ();
	}

	public void AddToggle(string name, AudioClip clip, float volume = 1f) {
		if (!toggles.ContainsKey (name)) {
			toggles [name] = gameObject.AddComponent<AudioSource> ();
		}
		toggles [name].clip = clip;
		toggles [name].volume = volume;
		toggles [name].loop = true;
	}

	public void SetToggle(string name, bool on = true) {
		if (!toggles.ContainsKey (name)) {
			return;
		}
		if (!on) {
			togglesOn.Remove (name);
			toggles [name].Stop ();
		} else {
			togglesOn.Add (name);
			if (SoundOn () && !toggles [name].isPlaying) {
				toggles [name].Play ();
			}
		}
	}

	/// <summary>
	/// A new track replaces the current one; the same track keeps playing.
	/// </summary>
	public void AddMusica(AudioClip clip) {
		if (musicSource.clip != clip) {
			musicSource.Stop ();
			musicSource.clip = clip;
		}
	}

	public void PlayMusica() {
		if (MusicOn () && !musicSource.isPlaying) {
			musicSource.Play ();
		}
	}

	/// <summary>
	/// Plays the music without looking at the settings; the caller has checked them.
	/// </summary>
	public void ForcePlayMusica() {
		musicSource.Play ();
	}

	public void PauseMusica() {
		musicSource.Pause ();
	}

	public void FadeOutMusica(float seconds) {
		StartCoroutine (FadeOut (seconds));
	}

	IEnumerator FadeOut(float seconds) {
		float volume = musicSource.volume;
		for (float t = 0; t < seconds; t += Time.deltaTime) {
			musicSource.volume = volume * (1 - t / seconds);
			yield return null;
		}
		musicSource.Stop ();
		musicSource.volume = volume;
	}

	/// <summary>
	/// Stops everything; the toggles keep their state so CheckSoundAndMusic can restart them.
	/// </summary>
	public void StopAllSounds() {
		FXSource.Stop ();
		musicSource.Stop ();
		foreach (AudioSource source in toggles.Values) {
			source.Stop ();
		}
	}

	/// <summary>
	/// Restarts the music and the toggles that are on, as the settings allow.
	/// </summary>
	public void CheckSoundAndMusic() {
		PlayMusica ();
		foreach (string name in togglesOn) {
			if (SoundOn () && !toggles [name].isPlaying) {
				toggles [name].Play ();
			}
		}
	}

	/// <summary>
	/// Ends the level's sounds: stops the effects and removes the toggles. The music and the effects
	/// already added stay.
	/// </summary>
	public void Destroy() {
		FXSource.Stop ();
		foreach (AudioSource source in toggles.Values) {
			UnityEngine.Object.Destroy (source);
		}
		toggles.Clear ();
		togglesOn.Clear ();
	}

	public void SetAsEnglishGame(bool isEnglish) {
		englishGame = isEnglish;
	}

	//**********
	// GETTER AND SETTER
	//**********

	/// <summary>
	/// The game menu of the scene; its Siguiente and Anterior sounds become this manager's effects.
	/// </summary>
	public MenuGames menuGames {
		get { return _menuGames; }
		set {
			_menuGames = value;
			AddFX ("Siguiente", value.SiguienteSound);
			AddFX ("Anterior", value.AnteriorSound);
		}
	}
}
