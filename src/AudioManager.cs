/*
 * Keeps one music and sound-effect player alive across scenes. Awake builds name-keyed lookups
 * from the inspector arrays. Start plays the default track on the menu source and, when a mixer is
 * assigned, applies the stored music and effects switches and subscribes to their change events.
 * Menu and level music play on two separate sources, and coroutines crossfade their mixer volume
 * parameters, so the menu source keeps playing silenced while a level track plays. Other scripts
 * reach it through the static instance and play or stop effects by name.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;

/// <summary>
/// Set in the inspector: the track and effect arrays, the two music sources, the mixer and the
/// names of its exposed parameters.
/// </summary>
public class AudioManager : MonoBehaviour {

	[System.Serializable]
	public class SoundEffect {
		public string name;
		public AudioSource soundEffect;
	}
	
	[System.Serializable]
	public class SoundClip {
		public string name;
		public float volume;
		public AudioClip audioClip;
	}

	[Header("Music")]
	public string defaultTrack;
	public AudioSource menuMusicAudioSource;
	public AudioSource levelMusicAudioSource;
	[Space]
	public AudioMixer audioMixer;
	/// <summary>
	/// These hold names of exposed mixer parameters, not values. menuVolume and levelVolume are
	/// faded between 0 and -80. musicVolume and soundEffectsVolume are set to 0 or -80 by the user
	/// switches.
	/// </summary>
	public string menuVolume;
	public string levelVolume;
	public string levelPitch;
	public string musicVolume;
	public string soundEffectsVolume;
	[Space]
	private Dictionary<string, SoundClip> musicTrackLibrary;
	public SoundClip[] musicTracks;

	[Header("Sound Effects")]
	private Dictionary<string, AudioSource> soundEffectLibrary;
	public SoundEffect[] soundEffects;

	/// <summary>
	/// Set by the first AudioManager to wake; any later copy destroys its own GameObject.
	/// </summary>
	public static AudioManager instance;

	private void Awake() {
        if (instance == null) {
			instance = this;
		} else if (instance != this) {
			Destroy(gameObject);
		}

		// Detaching is required because DontDestroyOnLoad only acts on root GameObjects.
		transform.parent = null;
		DontDestroyOnLoad(gameObject);

		musicTrackLibrary = new Dictionary<string, SoundClip>();
        for (int i = 0; i < musicTracks.Length; i++) {
			musicTrackLibrary.Add(musicTracks[i].name, musicTracks[i]);
		}

		soundEffectLibrary = new Dictionary<string, AudioSource>();
        for (int j = 0; j < soundEffects.Length; j++) {
			soundEffectLibrary.Add(soundEffects[j].name, soundEffects[j].soundEffect);
		}
	}

	private void Start() {
		menuMusicAudioSource.clip = musicTrackLibrary[defaultTrack].audioClip;
		menuMusicAudioSource.volume = musicTrackLibrary[defaultTrack].volume;
		menuMusicAudioSource.Play();
		if (audioMixer) {
			// The menu channel starts audible at 0 and the level channel silent at -80, so the
			// first menu-to-level crossfade starts from these values.
			audioMixer.SetFloat(menuVolume, 0);
			audioMixer.SetFloat(levelVolume, -80);
			audioMixer.SetFloat(levelPitch, 1);
			// The stored switches apply from the start, so music turned off stays off.
			DoMusicStateChanged(this, System.EventArgs.Empty);
			DoFXStateChanged(this, System.EventArgs.Empty);
			UserPrefs.instance.MusicStateChanged += DoMusicStateChanged;
			UserPrefs.instance.SoundStateChanged += DoFXStateChanged;
		}
	}

	public void SetMusic(bool music) {
		UserPrefs.instance.SetMusic(music);
	}

	public void SetFX(bool fx) {
		UserPrefs.instance.SetSound(fx);
	}

	/// <summary>
	/// Sets musicVolume to 0 when music is on and -80 when off. Runs once from Start and again on
	/// each change event.
	/// </summary>
	void DoMusicStateChanged(object sender, System.EventArgs e) {
		audioMixer.SetFloat(musicVolume, UserPrefs.instance.GetMusic() ? 0 : -80);
	}

	void DoFXStateChanged(object sender, System.EventArgs e) {
		audioMixer.SetFloat(soundEffectsVolume, UserPrefs.instance.GetSound() ? 0 : -80);
	}

	/// <summary>
	/// Counts the level track as playing when the level channel is above -5 and the level source
	/// holds that level's clip. Right after a fade to 0 this returns true; after a fade back to -80
	/// it returns false.
	/// </summary>
	public bool IsCurrentLevelMusicAlreadyPlaying(LevelSelect.Levels level) {
		SoundClip track = GetLevelTrack(level);
		float levelVol;
		audioMixer.GetFloat(levelVolume, out levelVol);
		return levelVol > -5 && levelMusicAudioSource.clip.Equals(track.audioClip);
	}

	/// <summary>
	/// To a level: loads and restarts the level track, then over 2 seconds fades menu to -80 and
	/// level to 0. Back to the menu: restarts the menu source only if it had stopped, then fades
	/// the other way.
	/// </summary>
	public void TransitionMenuLevel(bool fromMenuToLevel, LevelSelect.Levels level) {
		if (fromMenuToLevel) {
			SoundClip track = GetLevelTrack(level);
			levelMusicAudioSource.clip = track.audioClip;
			levelMusicAudioSource.volume = track.volume;
			levelMusicAudioSource.Play();

			FadeBetweenMixer(menuVolume, -80, levelVolume, 0, 2f);
		} else {
			if (!menuMusicAudioSource.isPlaying) {
				menuMusicAudioSource.Play();
			}
			FadeBetweenMixer(menuVolume, 0, levelVolume, -80, 2f);
		}
	}

	/// <summary>
	/// Starts one coroutine per parameter in the same frame. Earlier fades are not stopped, so
	/// overlapping transitions each keep writing their parameter until their own duration ends.
	/// </summary>
	public void FadeBetweenMixer(string mixer01, float targetVolume01, string mixer02, float targetVolume02, float duration) {
		StartCoroutine(StartFade(audioMixer, mixer02, duration, targetVolume02));
		StartCoroutine(StartFade(audioMixer, mixer01, duration, targetVolume01));
	}

	/// <summary>
	/// Reads the parameter once as the start value, then lerps by elapsed time. For example, from 0
	/// to -80 over 2 s, 0.5 s in it writes -20. Lerp clamps t at 1, so the last frame lands on the
	/// target. Scaled deltaTime means the fade does not advance while timeScale is 0.
	/// </summary>
	public IEnumerator StartFade(AudioMixer audioMixer, string exposedParam, float duration, float targetVolume) {
    	float currentTime = 0;
    	float currentVol;
    	audioMixer.GetFloat(exposedParam, out currentVol);
    	while (currentTime < duration) {
        	currentTime += Time.deltaTime;
        	float newVol = Mathf.Lerp(currentVol, targetVolume, currentTime / duration);
        	audioMixer.SetFloat(exposedParam, newVol);
        	yield return null;
    	}
    	yield break;
	}

	/// <summary>
	/// Each level maps to a fixed track name; any other value falls back to the cave track.
	/// </summary>
	public SoundClip GetLevelTrack(LevelSelect.Levels level) {
		switch (level) {
        	case LevelSelect.Levels.CAVE:
				return musicTrackLibrary["Cave"];
        	case LevelSelect.Levels.WATER:
				return musicTrackLibrary["Water"];
        	case LevelSelect.Levels.SPACE:
				return musicTrackLibrary["Space"];
        	default:
            	return musicTrackLibrary["Cave"];
        }
	}
	
	public void PlaySoundEffect(string name) {
		if (!soundEffectLibrary.ContainsKey(name)) {
			Debug.LogWarning("Sound effect " + name + " not found!");
			return;
		}

		AudioSource soundEffect = soundEffectLibrary[name];
		if (soundEffect == null) { return; }
		// A source that is still playing is not restarted, so repeated calls play one instance per
		// name.
		if (!soundEffect.isPlaying) {
			soundEffect.Play();
		}
	}
	
	public void StopSoundEffect(string name) {
		if (!soundEffectLibrary.ContainsKey(name)) {
			Debug.LogWarning("Sound effect " + name + " not found!");
			return;
		}

		AudioSource soundEffect = soundEffectLibrary[name];
		if (soundEffect == null) { return; }
		soundEffect.Stop();
	}

	void OnDestroy() {
		// Removing a handler that was never added, as when no mixer is set, does nothing for C#
		// events.
		UserPrefs.instance.MusicStateChanged -= DoMusicStateChanged;
		UserPrefs.instance.SoundStateChanged -= DoFXStateChanged;
	}
}
