/*
 * Lets inspector events play an AudioManager effect by name.
 */
using UnityEngine;

public class SoundEffectTrigger : MonoBehaviour {

    public void PlaySoundEffect(string soundEffectName) {
        AudioManager.instance.PlaySoundEffect(soundEffectName);
    }
}
