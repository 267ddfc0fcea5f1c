// The start: plays the engine's part on the stand-in from stubs/. It lists the build's scenes,
// creates the first scene's objects with their inspector values, picks the level named on the
// command line as the level button does, and runs frames until the next scene has loaded.
using System;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;

/// <summary>
/// Main lists seven scenes and loads the lobby at once, so CreateLobby runs inside that call and
/// fills the static fields that Main reads afterwards. After one frame it picks a level from the
/// first argument, or from an empty string when there is none. It then runs frames and, once the
/// final animator has had Open false for ClosingSeconds of real time, sends FinalAnimationFinished
/// one time. When the active scene is no longer the lobby, it prints the scene, the prefs and the
/// music, then quits. It returns 0 only if a quit was requested and 1 if 3600 frames pass without
/// one.
/// </summary>
public static class Program {
	// The closing animation's length; its last frame raises the event that ends the transition.
	const float ClosingSeconds = 1f;

	/// <summary>
	/// CreateLobby sets these three fields, so they stay null until the lobby scene has been built.
	/// </summary>
	static LevelSelect levelSelect;
	static GameObject sceneDelegate;
	static Animator finalAnimator;

	public static int Main(string[] args) {
		Engine.AddScene(HandleScenes.LOBBY_SCENE, "MainMenu", CreateLobby);
		Engine.AddScene(1, "CharacterSelect", () => { });
		Engine.AddScene(2, "LevelSelect", () => { });
		Engine.AddScene((int)LevelSelect.Levels.CAVE, "Cave", () => { });
		Engine.AddScene((int)LevelSelect.Levels.WATER, "Water", () => { });
		Engine.AddScene((int)LevelSelect.Levels.SPACE, "Space", () => { });
		Engine.AddScene(7, "Comic", () => { });
		SceneManager.LoadScene(HandleScenes.LOBBY_SCENE);

		// This frame runs Start on the lobby's behaviours before the level is picked.
		Engine.Frame();
		levelSelect.SelectLevel(args.Length > 0 ? args[0] : "");

		// A minute of frames at most: a scene that never loads ends the run with an error.
		float closing = 0;
		for (int frame = 0; frame < 3600 && !Engine.QuitRequested; frame++) {
			Engine.Frame();
			// An Open that was never set reads as false, so timing can begin on the first frame of
			// the loop. At 1/60 s a frame, closing reaches about 1 after some 60 frames. After
			// that the check on closing is false and the addition is skipped, so the message goes
			// out once.
			if (!finalAnimator.GetBool("Open") && closing < ClosingSeconds && (closing += Time.unscaledDeltaTime) >= ClosingSeconds)
				sceneDelegate.SendMessage("FinalAnimationFinished");

			Scene scene = SceneManager.GetActiveScene();
			if (scene.buildIndex != HandleScenes.LOBBY_SCENE) {
				AudioManager audio = AudioManager.instance;
				// The level source is reported if it is playing; otherwise the menu source is
				// reported.
				AudioSource music = audio.levelMusicAudioSource.isPlaying ? audio.levelMusicAudioSource : audio.menuMusicAudioSource;
				Console.WriteLine("Scene: " + scene.buildIndex + " " + scene.name);
				Console.WriteLine("Level: " + UserPrefs.instance.GetLevel());
				Console.WriteLine("Quality: " + UserPrefs.instance.GetQuality());
				Console.WriteLine("Music: " + (music.isPlaying ? music.clip.name : "none"));
				Application.Quit();
			}
		}
		return Engine.QuitRequested ? 0 : 1;
	}

	static void CreateLobby() {
		new GameObject("UserPrefs").AddComponent<UserPrefs>();

		AudioManager audio = new GameObject("AudioManager").AddComponent<AudioManager>();
		// The mixer exposes just these five names, and a SetFloat with any other name returns
		// false.
		audio.audioMixer = new AudioMixer("MenuVolume", "LevelVolume", "LevelPitch", "MusicVolume", "SoundEffectsVolume");
		audio.menuVolume = "MenuVolume";
		audio.levelVolume = "LevelVolume";
		audio.levelPitch = "LevelPitch";
		audio.musicVolume = "MusicVolume";
		audio.soundEffectsVolume = "SoundEffectsVolume";
		audio.menuMusicAudioSource = audio.gameObject.AddComponent<AudioSource>();
		audio.levelMusicAudioSource = audio.gameObject.AddComponent<AudioSource>();
		audio.defaultTrack = "Menu";
		audio.musicTracks = new[] { Track("Menu"), Track("Cave"), Track("Water"), Track("Space") };
		audio.soundEffects = new[] { Effect(audio, "Button-click"), Effect(audio, "Portal") };

		GameObject transition = new GameObject("Transition");
		transition.AddComponent<HandleScenes>().animator = transition.AddComponent<Animator>();
		GameObject finalTransition = new GameObject("FinalTransition");
		HandleScenesWithFinalAnim final = finalTransition.AddComponent<HandleScenesWithFinalAnim>();
		// One Animator serves as both animator and finalAnimator, and Main polls its Open bool.
		final.animator = final.finalAnimator = finalAnimator = finalTransition.AddComponent<Animator>();
		sceneDelegate = new GameObject("TransitionEvents");
		sceneDelegate.AddComponent<HandleScenesDelegate>();

		new GameObject("HandleWindow").AddComponent<HandleWindow>();
		GameObject screen = new GameObject("AdjustScreen");
		screen.AddComponent<ExtendedFPSDisplay>();
		screen.AddComponent<AdjustScreen>().howMuchCutResolution = AdjustScreen.AdjustResolution.CutQuater;
		levelSelect = new GameObject("LevelSelect").AddComponent<LevelSelect>();
	}

	static AudioManager.SoundClip Track(string name) {
		// 44100 × 180 samples at 44100 Hz make a 180-second clip, so a started track stays
		// isPlaying for three real minutes.
		return new AudioManager.SoundClip { name = name, volume = 1, audioClip = AudioClip.Create(name, 44100 * 180, 2, 44100, false) };
	}

	static AudioManager.SoundEffect Effect(AudioManager audio, string name) {
		// Each effect gets its own AudioSource on the manager's object.
		AudioSource source = audio.gameObject.AddComponent<AudioSource>();
		// 22050 samples at 44100 Hz make a 0.5-second clip.
		source.clip = AudioClip.Create(name, 22050, 2, 44100, false);
		return new AudioManager.SoundEffect { name = name, soundEffect = source };
	}
}
