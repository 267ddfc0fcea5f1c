/*
 * Uses the same timing loop as RandomSoundFromMultiple but plays a named AudioManager effect. That
 * method skips an effect that is still playing, so a trigger landing during playback produces no
 * sound.
 */
using System.Collections;
using UnityEngine;

public class RandomTriggerSound : MonoBehaviour
{
   [Header("Sound Effect")]
    public string soundEffectName;
    [Header("Random")]
    public float minRandom;
    public float maxRandom;
    public bool noDelayAtStart;
    public bool runOnce;

	private void OnEnable() {
        StopAllCoroutines();
		StartCoroutine(StartRandom());
	}

	private IEnumerator StartRandom() {
		yield return null;
		do {
			if (!noDelayAtStart) {
				yield return new WaitForSeconds(Random.Range(minRandom, maxRandom));
			} else {
				noDelayAtStart = false;
			}
			AudioManager.instance.PlaySoundEffect(soundEffectName);
		} while (!runOnce);
	}

    public void ManualTrigger() {
        StopAllCoroutines();
        AudioManager.instance.PlaySoundEffect(soundEffectName);
        StartCoroutine(StartRandom());
    }
}
