using System;
using UnityEngine;
using UnityEngine.Audio;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on a fresh engine with repeatable randomness. Objects are made as a scene
/// makes them: fields set first, Awake after.
/// </summary>
public abstract class GameTest {
	protected GameTest() {
		Engine.Reset();
		UnityEngine.Random.InitState(1);
		WindowOpener.windowOpened = false;
	}

	protected static T Make<T>(Action<T> setup = null, params Type[] with) where T : Component {
		T made = null;
		Engine.Build(() => {
			made = new GameObject(typeof(T).Name, with).AddComponent<T>();
			setup?.Invoke(made);
		});
		return made;
	}

	protected static GameObject Inactive(string name) {
		GameObject go = new GameObject(name);
		go.SetActive(false);
		return go;
	}

	protected static AudioSource Source(Component owner, float seconds = 1) {
		AudioSource source = owner.gameObject.AddComponent<AudioSource>();
		source.clip = AudioClip.Create("clip", (int)(seconds * 1000), 1, 1000, false);
		return source;
	}

	/// <summary>
	/// The lobby's AudioManager: Menu, Cave, Water and Space tracks and the named effects.
	/// </summary>
	protected static AudioManager Audio(params string[] effects) {
		return Make<AudioManager>(a => {
			a.audioMixer = new AudioMixer("Menu", "Level", "Pitch", "Music", "FX");
			a.menuVolume = "Menu";
			a.levelVolume = "Level";
			a.levelPitch = "Pitch";
			a.musicVolume = "Music";
			a.soundEffectsVolume = "FX";
			a.menuMusicAudioSource = a.gameObject.AddComponent<AudioSource>();
			a.levelMusicAudioSource = a.gameObject.AddComponent<AudioSource>();
			a.defaultTrack = "Menu";
			a.musicTracks = Array.ConvertAll(new[] { "Menu", "Cave", "Water", "Space" }, name => new AudioManager.SoundClip {
				name = name, volume = 1, audioClip = AudioClip.Create(name, 100000, 1, 1000, false) });
			a.soundEffects = Array.ConvertAll(effects, name => new AudioManager.SoundEffect { name = name, soundEffect = Source(a) });
		});
	}

	protected static float Mixer(string parameter) {
		AudioManager.instance.audioMixer.GetFloat(parameter, out float value);
		return value;
	}

	/// <summary>
	/// A LevelManager whose fail window starts closed.
	/// </summary>
	protected static GameObject FailWindow() {
		WindowOpener window = Make<WindowOpener>();
		window.gameObject.SetActive(false);
		Make<LevelManager>(l => l.failWindow = window.gameObject);
		return window.gameObject;
	}
}
