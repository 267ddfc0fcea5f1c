/*
 * Plays a random one of its sources after a random wait between minRandom and maxRandom, repeating
 * unless runOnce is set. noDelayAtStart skips only the first wait and is then cleared for good.
 * Each enable restarts the loop, and so does ManualTrigger, after playing a sound immediately.
 */
using System.Collections;
using UnityEngine;

public class RandomSoundFromMultiple : MonoBehaviour
{
    [Header("Sound Effects")]
    public AudioSource[] soundEffects;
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
			soundEffects[Random.Range(0, soundEffects.Length)].Play();
		} while (!runOnce);
	}

    public void ManualTrigger() {
        StopAllCoroutines();
        soundEffects[Random.Range(0, soundEffects.Length)].Play();
        StartCoroutine(StartRandom());
    }
}
