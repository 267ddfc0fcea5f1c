/*
 * Plays the attached AudioSource once, after a random delay between minDelay and maxDelay seconds.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class RandomSoundDelay : MonoBehaviour
{
    private AudioSource audioSource;
    public float minDelay;
    public float maxDelay;

    void Start()
    {
        audioSource = GetComponent<AudioSource>();
        audioSource.PlayDelayed(Random.Range(minDelay, maxDelay));
    }
}
