/*
 * Fires an Animator trigger, and optionally a sound, after random waits between minRandom and
 * maxRandom, repeating unless runOnce is set. Enabling restarts the cycle, and ManualTrigger fires
 * at once before restarting it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RandomTriggerAnimation : MonoBehaviour
{
    [Header( "Animation" )]
    public Animator animator;
    public string triggerName;
    int triggerHash;

    [Header( "Sound Effect" )]
    public bool playSoundEffect;
    public string soundEffectName;

    [Header( "Random" )]
    public float minRandom;
    public float maxRandom;
    public bool noDelayAtStart;
    public bool runOnce;

    private void OnEnable ()
    {
        // Stops any earlier loop so that only one cycle runs per component.
        StopAllCoroutines();
        // Recomputed on each enable, so a changed triggerName takes effect.
        triggerHash = Animator.StringToHash( triggerName );
        StartCoroutine( StartRandom() );
    }

    private IEnumerator StartRandom()
    {
        yield return null;
        do
        {
            // noDelayAtStart skips only one wait and is cleared on the field itself. Later enables
            // and manual restarts therefore wait first.
            if ( ! noDelayAtStart )
                yield return new WaitForSeconds( Random.Range( minRandom, maxRandom ) );
            else
                noDelayAtStart = false;

            animator.SetTrigger( triggerHash );

            if ( playSoundEffect )
                AudioManager.instance.PlaySoundEffect( soundEffectName );

        } while ( ! runOnce );
    }

    public void ManualTrigger ()
    {
        // Stops every coroutine on this component, not only the random loop.
        StopAllCoroutines();

        animator.SetTrigger( triggerHash );

        if ( playSoundEffect )
            AudioManager.instance.PlaySoundEffect( soundEffectName );

        // The restarted loop waits a full random delay before the next trigger.
        StartCoroutine( StartRandom() );
    }
}
