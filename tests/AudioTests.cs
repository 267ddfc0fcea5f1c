/*
 * Tests AudioManager and the small audio components around it: each fact builds objects in a fresh
 * engine, steps frames, then reads mixer parameters and the playing state and playback time of
 * AudioSources. Every fact makes UserPrefs before anything else. Mixer values are checked as 0 for
 * full volume and -80 for silence.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AudioTests : GameTest {
	[Fact]
	public void Music() {
		Make<UserPrefs>();
		AudioManager audio = Audio();
		Engine.Frame();
		Assert.True(audio.menuMusicAudioSource.isPlaying);
		Assert.Equal("Menu", audio.menuMusicAudioSource.clip.name);

		Make<LevelAudioWatcher>(w => w.level = LevelSelect.Levels.WATER);
		Engine.Frames(60);
		// Midway through the crossfade. After 60 frames the level volume is expected near -40,
		// halfway from -80 to 0. After 121 more it is fully up and the menu is muted.
		Assert.InRange(Mixer("Level"), -41, -39);
		Engine.Frames(61);
		Assert.Equal(0, Mixer("Level"));
		Assert.Equal(-80, Mixer("Menu"));
		Assert.Equal("Water", audio.levelMusicAudioSource.clip.name);

		Make<LevelAudioWatcher>(w => w.isMenu = true);
		Engine.Frames(121);
		Assert.Equal(0, Mixer("Menu"));
		Assert.Equal(-80, Mixer("Level"));

		Make<LevelAudioWatcher>(w => w.level = 0);
		Engine.Frame();
		// Level 0 is expected to choose Cave, the second entry of musicTracks.
		Assert.Equal("Cave", audio.levelMusicAudioSource.clip.name);
	}

	[Fact]
	public void ReloadingTheSameLevelKeepsItsMusicRunning() {
		Make<UserPrefs>();
		AudioManager audio = Audio();
		Make<LevelAudioWatcher>(w => w.level = LevelSelect.Levels.SPACE);
		Engine.Frames(180);
		Make<LevelAudioWatcher>(w => w.level = LevelSelect.Levels.SPACE);
		Engine.Frame();
		// A second watcher for the same level must not restart its track, so playback is still
		// about 3 seconds in after 181 frames.
		Assert.InRange(audio.levelMusicAudioSource.time, 2.9f, 3.1f);
	}

	[Fact]
	public void SoundEffects() {
		Make<UserPrefs>();
		AudioManager audio = Audio("Door-opening", "Door-closing", "Button-click", "Roar");
		AudioSource opening = audio.soundEffects[0].soundEffect;
		SoundEffectTrigger trigger = Make<SoundEffectTrigger>();
		trigger.PlaySoundEffect("Door-opening");
		Engine.Frames(30);
		trigger.PlaySoundEffect("Door-opening");
		// Playing an effect that is still playing must not rewind it, so it stays at the 0.5 s
		// reached after 30 frames.
		Assert.InRange(opening.time, 0.49f, 0.51f);
		audio.StopSoundEffect("Door-opening");
		Assert.False(opening.isPlaying);
		trigger.PlaySoundEffect("Missing");
		// An unknown name only logs a warning, and the check includes the prefix that the stub
		// Debug adds.
		Assert.Contains("Warning: Sound effect Missing not found!", Engine.Log);

		MetalDoorSound door = Make<MetalDoorSound>(null, typeof(Animator));
		Button button = Make<ButtonSound>(null, typeof(Button)).GetComponent<Button>();
		Make<RandomTriggerSound>(r => { r.soundEffectName = "Roar"; r.noDelayAtStart = true; r.runOnce = true; });
		Engine.Frame();
		door.GetComponent<Animator>().SetBool(Animator.StringToHash("Open"), true);
		door.SendMessage("DoorTransition", 0);
		Assert.False(audio.soundEffects[1].soundEffect.isPlaying);
		// With Open set, transition 0 must leave the closing sound silent, and transition 1 must
		// restart the opening sound that was stopped above.
		door.SendMessage("DoorTransition", 1);
		Assert.True(opening.isPlaying);
		button.onClick.Invoke();
		Assert.True(audio.soundEffects[2].soundEffect.isPlaying);
		Engine.Frame();
		Assert.True(audio.soundEffects[3].soundEffect.isPlaying);
	}

	[Fact]
	public void MusicAndSoundSwitches() {
		UserPrefs prefs = Make<UserPrefs>();
		prefs.SetMusic(false);
		Audio();
		Sprite on = new Sprite(), off = new Sprite();
		MusicControl music = Make<MusicControl>(c => { c.image = c.gameObject.AddComponent<Image>(); c.onState = on; c.offState = off; });
		SoundControl sound = Make<SoundControl>(c => { c.image = c.gameObject.AddComponent<Image>(); c.onState = on; c.offState = off; });
		Engine.Frame();
		// Music was turned off in the prefs before the AudioManager was made. So one frame later
		// the music parameter is -80 and the music button shows its off sprite.
		Assert.Equal(-80, Mixer("Music"));
		Assert.Same(off, music.image.sprite);
		Assert.Same(on, sound.image.sprite);

		music.ChangeState();
		Assert.True(prefs.GetMusic());
		Assert.Same(on, music.image.sprite);
		Assert.Equal(0, Mixer("Music"));
		sound.ChangeState();
		Assert.Equal(-80, Mixer("FX"));
		AudioManager.instance.SetFX(true);
		Assert.Equal(0, Mixer("FX"));
		AudioManager.instance.SetMusic(false);
		Assert.Equal(-80, Mixer("Music"));
	}

	[Fact]
	public void ADestroyedAudioManagerNoLongerFollowsTheSwitches() {
		UserPrefs prefs = Make<UserPrefs>();
		AudioManager audio = Audio();
		Engine.Frame();
		Object.Destroy(audio.gameObject);
		Engine.Frame();
		prefs.SetMusic(false);
		// The mixer is read through the destroyed manager's own field, as the Mixer helper goes
		// through AudioManager.instance. Music stays at 0 after the pref is turned off.
		audio.audioMixer.GetFloat("Music", out float music);
		Assert.Equal(0, music);
	}

	[Fact]
	public void RandomAudio() {
		UserPrefs prefs = Make<UserPrefs>();
		AudioSource delayed = Make<RandomSoundDelay>(d => { d.minDelay = 1; d.maxDelay = 2; d.GetComponent<AudioSource>().clip = AudioClip.Create("a", 5000, 1, 1000, false); }).GetComponent<AudioSource>();
		RandomSoundFromMultiple multiple = Make<RandomSoundFromMultiple>(m => { m.soundEffects = new[] { Source(m), Source(m) }; m.minRandom = m.maxRandom = 1; });
		ParticleSoundEffect particles = Make<ParticleSoundEffect>(p => { p.particles = p.gameObject.AddComponent<ParticleSystem>(); p.soundEffects = new[] { Source(p) }; });
		prefs.SetJetpackSoundEffect(false);
		ParticleSoundEffect jetpack = Make<ParticleSoundEffect>(p => { p.particles = p.gameObject.AddComponent<ParticleSystem>(); p.soundEffects = new[] { Source(p) }; p.isJetpack = true; });
		// Neither random sound may play before one second. The one fixed at exactly 1 second has
		// played by frame 65, and the one delayed up to 2 seconds has played by frame 125.
		Engine.Frames(55);
		Assert.False(delayed.isPlaying);
		Assert.DoesNotContain(multiple.soundEffects, s => s.isPlaying);
		Engine.Frames(10);
		Assert.Contains(multiple.soundEffects, s => s.isPlaying);
		Engine.Frames(60);
		Assert.True(delayed.isPlaying);

		Assert.False(particles.soundEffects[0].isPlaying);
		particles.particles.Play();
		jetpack.particles.Play();
		Engine.Frame();
		Assert.True(particles.soundEffects[0].isPlaying);
		// The jetpack sound was turned off in the prefs before that component was made, so its
		// particles play in silence.
		Assert.False(jetpack.soundEffects[0].isPlaying);
	}
}
