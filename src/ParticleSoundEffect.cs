/*
 * While the particles emit, plays a random source every frame. With playToTheEnd, a source that is
 * still playing is not restarted. For a jetpack, the stored preference, read once at Start, can
 * switch all of this off.
 */
using UnityEngine;

public class ParticleSoundEffect : MonoBehaviour {
	public ParticleSystem particles;
	public AudioSource[] soundEffects;
	public bool playToTheEnd = false;
	public bool isJetpack = false;
	private bool soundEffectEnabled = true;

    void Start() {
		if (isJetpack) {
			soundEffectEnabled = UserPrefs.instance.GetJetpackSoundEffect();
		}
    }

    void Update()
    {
		if (!soundEffectEnabled) { return; }
        if (particles.isEmitting) {
			int random = Random.Range(0, soundEffects.Length);
			if (playToTheEnd) {
				if (!soundEffects[random].isPlaying) {
					soundEffects[random].Play();
				}
			} else {
				soundEffects[random].Play();
			}
		}
    }
}
